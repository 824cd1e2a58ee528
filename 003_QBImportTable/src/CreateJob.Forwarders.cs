using Act.Framework.Lookups;
using Act.UI;
using DevExpress.XtraEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class CreateJob
    {
        internal static object GetCurrentView(object e) => ((Act.UI.ActApplication)e).CurrentView;

    }
}
