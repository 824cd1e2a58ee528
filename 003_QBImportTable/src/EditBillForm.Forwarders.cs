using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DorleTro.Shared.Customers;
using DorleTro.Shared;
using Import2;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class EditBillForm
    {
        internal static void CloseForm(object form) => ((Form)form).Close();

    }
}
