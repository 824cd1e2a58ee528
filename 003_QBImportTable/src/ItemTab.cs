/*
 * Shows sales item records in a grid that combines fields from a sales-items table and a
 * sales-data table, grouped by item name or by description. The constructor takes the host helper
 * from ActApplication.Current, sets up a lookup engine from its schema, and shows only one of two
 * search buttons depending on the tab type. It subscribes to the helper's TableSelected and
 * TableModified events, and both reload the grid. The grid's Load event runs FormatGrid, which
 * builds the columns through AddColumn and then sets captions, currency formats, grouping and a
 * row count per group.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QBImportTable.Classes;
using DorleTro.API.Manager;
using Act.Framework.MutableEntities;
using Act.UI;
using Button = System.Windows.Forms.Button;
using UserControl = System.Windows.Forms.UserControl;
using GridColumn = DevExpress.XtraGrid.Columns.GridColumn;


namespace QBImportTable
{
    public sealed partial class ItemTab : UserControl
    {
        private readonly PermissionItem permissions;
        private ActApplication actApplication;
        private LookupEngine lookupEngine;
        private readonly ItemTabType _itemTabType;
        private readonly bool _groupByDescription;
        public Button addButton;
        public Button deleteButton;
        public Button editButton;
        public BindingSource bindingSource1;
        public ToolStripMenuItem addNewPolicyToolStripMenuItem;
        public ToolStripMenuItem deletePolicyToolStripMenuItem;
        public ToolStripMenuItem makeRecordToolStripMenuItem;
        public Button LookupButton;
        public Button btn_SubFill;
        public Button btn_EditReplace;
        public Button btn_Copy;
        public Button btn_QuickExport;
        public Panel panel1;
        public LabelControl lbl_CurrentLookup;
        public GridControl policiesDataGridView;
        public GridView gridView;
        private IContainer components;
        public SimpleButton btnRefresh;
        private PopupMenu popupMenu;
        private BarButtonItem barButtonItem;
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private SvgImageBox svgImageBox;
        public SimpleButton btnLookupContacts;
        public SimpleButton btnSearchByName;

        public ItemTab(PermissionItem permissions, ItemTabType itemTabType, bool groupByDescription)
        {
            // The same helper instance supplies the UI application, the lookup schema and both
            // table events used below.
            ActHelper act = (ActHelper)ActApplication.Current;
            actApplication = act.UIApp;

            // Runs before the button Visible settings below, which need the designer-created
            // controls to exist.
            InitializeComponent();
            lookupEngine = new LookupEngine();
            lookupEngine.Init(act.LookupSchema);
            _itemTabType = itemTabType;
            _groupByDescription = groupByDescription;

            act.TableSelected += LeftNavTableSelected;

            // A List tab hides the contact lookup button; every other tab type hides the
            // search-by-name button instead.
            if (itemTabType == ItemTabType.List)
            {
                this.btnLookupContacts.Visible = false;
            }
            else
            {
                this.btnSearchByName.Visible = false;
            }

            // Table edits use the same handler as table selection, so either event reloads the
            // grid with false.
            act.TableModified += LeftNavTableSelected;
            this.permissions = permissions;
            // The first load passes true, as the refresh button does; the two event-driven reloads
            // pass false.
            LoadGridData(true);
        }

        void LeftNavTableSelected(object sender, EventArgs e)
        {
            LoadGridData(false);
        }
        private void policiesDataGridView_Load(object sender, EventArgs e)
        {
            FormatGrid();
        }
        private void FormatGrid()
        {
            // Descriptors come from two tables, so the grid mixes item-level and sale-level fields
            // by name.
            var items = (MutableEntityFieldDescriptor[])((ActHelper)ActApplication.Current).QSalesItemsTable.GetFieldDescriptors();
            var data = (MutableEntityFieldDescriptor[])((ActHelper)ActApplication.Current).QSalesDataTable.GetFieldDescriptors();

            // The call order fixes column indices: ItemName 0, Description 1, RecordNumber 2,
            // UnitPrice 3, SaleDate 4, Quantity 5, CommissionAmount 6, Amount 7. The index-based
            // settings below rely on all eight being found, since AddColumn skips a missing one
            // and later columns move up.
            AddColumn(items.FirstOrDefault(x => x.Definition?.Name == "ItemName"));
            AddColumn(items.FirstOrDefault(x => x.Definition?.Name == "Description"));
            AddColumn(data.FirstOrDefault(x => x.Definition?.Name == "RecordNumber"));
            AddColumn(data.FirstOrDefault(x => x.Definition?.Name == "UnitPrice"));
            AddColumn(data.FirstOrDefault(x => x.Definition?.Name == "SaleDate"));
            AddColumn(items.FirstOrDefault(x => x.Definition?.Name == "Quantity"));
            AddColumn(items.FirstOrDefault(x => x.Definition?.Name == "CommissionAmount"));
            AddColumn(items.FirstOrDefault(x => x.Definition?.Name == "Amount"));

            gridView.Columns[0].Caption = "Item";
            gridView.Columns[2].Caption = "Record Number";
            gridView.Columns[3].Caption = "Unit Price";

            // Format amount fields as currency
            gridView.Columns[6].DisplayFormat.FormatType = FormatType.Numeric;
            // "c2" is culture currency with two decimals; under en-US, 1234.5 displays as
            // $1,234.50.
            gridView.Columns[6].DisplayFormat.FormatString = "c2";
            gridView.Columns[7].DisplayFormat.FormatType = FormatType.Numeric;
            gridView.Columns[7].DisplayFormat.FormatString = "c2";

            GridColumn groupColumn = null;
            // Grouping by Description uses column 1; otherwise rows are grouped by the item column
            // 0.
            if (_groupByDescription == true)
            {
                gridView.Columns[1].GroupIndex = 0;
                groupColumn = gridView.Columns[1];
            }
            else
            {
                gridView.Columns[0].GroupIndex = 0;
                groupColumn = gridView.Columns[0];
            }

            // Add summary col on Amount field
            GridGroupSummaryItem item = new GridGroupSummaryItem(SummaryItemType.Count, "Amount", gridView.Columns[7], "Count: {0}");
            // Counts rows per group on the Amount column; a group of three sales shows "Count: 3".
            gridView.GroupSummary.Add(item);

            // Sort groups by the summary, descending
            GroupSummarySortInfo[] summaryInfos = new GroupSummarySortInfo[]
            {
                new GroupSummarySortInfo(item, groupColumn, ColumnSortOrder.Descending)
            };
            // Groups are ordered by that count, so a group with 5 rows is listed before one with
            // 2.
            gridView.GroupSummarySortInfo.ClearAndAddRange(summaryInfos);
        }
        private void AddColumn(MutableEntityFieldDescriptor field)
        {
            // Returns without adding anything when no descriptor with the requested name was
            // found.
            if (field == null)
            {
                return;
            }
            GridColumn column = new GridColumn();
            column.Visible = true;
            column.Name = "col" + field.Name + "Column";
            // FieldName binds the column to the data source member with the descriptor's name, and
            // the caption starts as the display name.
            column.FieldName = field.Name;
            column.Caption = field.DisplayName;
            gridView.Columns.Add(column);
        }
        private void refreshButton_Click(object sender, EventArgs e)
        {
            // Reloads with true, the same argument the constructor passes on first load.
            LoadGridData(true);
        }
    }
}
