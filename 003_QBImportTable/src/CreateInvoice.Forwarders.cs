using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class CreateInvoice
    {
        internal static void EndInitComponent(object target) => ((ISupportInitialize)target).EndInit();

    }
}
