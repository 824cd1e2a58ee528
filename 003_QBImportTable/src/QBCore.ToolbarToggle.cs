/*
 * Shows or hides ts_QSalesData by inverting its visibility on each ToolbarToggle call.
 */
using System.Windows.Forms;
using Act.UI;
using Act.Framework;
using Act.Shared;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using DevExpress.XtraEditors;
using Act.Shared.Collections;
using DevExpress.XtraBars;
using System.Timers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        public void ToolbarToggle(string dummy)
        {
            // No state is stored here, so two calls in a row bring back the starting visibility.
            ts_QSalesData.Visible = !ts_QSalesData.Visible;
        }
    }
}
