/*
 * Records search query text as unchecked rows in the form's search table, and sets the shared
 * application reference once, before the type is first used.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.Export;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraWizard;
using QBImportTable;
using EVLEVAN.Logging;
using Act.Framework.CustomEntities;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using QBImportTable.Classes;
using Act.Framework;
using Act.UI;
using DorleTro.API.Manager;
using Newtonsoft.Json;
using Act.Framework.MutableEntities;

namespace QBImportTable.Forms
{
    public partial class ReportWizardForm : RibbonForm
    {
        /// <summary>
        /// Appends one row per call, with no check for duplicates, so a repeated query gets a
        /// second row.
        /// </summary>
        private void UpdateSearchTable(string query)
        {
            DataRow dr = searchTable.NewRow();

            dr[Res.DataTableColumnChecked] = false;
            dr[Res.DataTableColumnQueryText] = query;
            searchTable.Rows.Add(dr);
        }
        static ReportWizardForm()
        {
            // A failed cast here surfaces as TypeInitializationException when the type is first
            // used.
            _app = (ActApplication)GetActApplication();
        }
    }

}
