using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class SetMapping
    {
        internal string GetResourceString(int id)
        {
            return (string)StringResources.StringTable.Lookup(id);
        }

    }
}
