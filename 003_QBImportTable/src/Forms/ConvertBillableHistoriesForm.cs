/*
 * Lets the user pick a period, lists Act histories of the configured billable activity types that
 * have no opportunity yet, and turns chosen ones into opportunities. Refresh runs SetDates and
 * then FillHistories. An SQL query returns history IDs, each ID is loaded as a History and
 * filtered, and the resulting list becomes the grid's data source. Convert reads that same list,
 * either all of it or the grid selection, and groups the histories by contact. It then creates one
 * opportunity per contact, optionally placed in the configured stage, and links each history with
 * a priced product line through AddHistoryToOpportunity. The histories field is shared state, so
 * Convert and the unbound Activity column only see what the last Refresh loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Act.Framework.Users;
using Act.UI;
using QBImportTable.Classes;

namespace QBImportTable.Forms
{
    public class ConvertBillableHistoriesForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Supplies the mapped activity types (history type, product, rate) and the process and
        /// stage names used by the load and convert steps.
        /// </summary>
        private readonly ConfigItem config;

        /// <summary>
        /// Period bounds written by SetDates and read by FillHistories; until the first Refresh
        /// both hold the construction time.
        /// </summary>
        private DateTime fromDate, toDate;
        ActApplication actApp;

        /// <summary>
        /// Filtered result of the last Refresh; it is the grid's data source and the row list that
        /// the unbound column handler indexes into.
        /// </summary>
        private List<History> histories;
        /// <summary>
        /// Rebuilt on each Convert; maps every contact to the selected histories that list it.
        /// </summary>
        Dictionary<Contact, List<History>> contactHistories;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.RadioButton rbLastDays;
        private DevExpress.XtraEditors.LabelControl lblDays;
        private DevExpress.XtraEditors.SpinEdit spinDays;
        private System.Windows.Forms.RadioButton rbDateRange;
        private System.Windows.Forms.RadioButton rbLastMonth;
        private System.Windows.Forms.RadioButton rbWeekToDate;
        private DevExpress.XtraEditors.LabelControl lblTo;
        private DevExpress.XtraEditors.DateEdit dtTo;
        private DevExpress.XtraEditors.DateEdit dtFrom;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraGrid.GridControl gridHistories;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewHistories;
        private DevExpress.XtraEditors.LabelControl lblResultsCaption;
        private DevExpress.XtraEditors.LabelControl lblResults;
        private DevExpress.XtraEditors.SimpleButton btnConvert;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.LabelControl lblStatus;
        private DevExpress.XtraEditors.LabelControl lblConvert;
        private System.Windows.Forms.RadioButton rbConvertAll;
        private System.Windows.Forms.RadioButton rbConvertSelected;
        private System.Windows.Forms.CheckBox chkSkipUserContacts;

        #region constractors, and initialize methods
        public ConvertBillableHistoriesForm(ConfigItem config)
        {
            fromDate = DateTime.Now;
            toDate = DateTime.Now;

            actApp = ActApplication.Instance;

            this.config = config;

            InitializeComponent();
        }

        /// <summary>
        /// Recomputes the period and reloads the grid. The finally block restores the button even
        /// when the query or load throws, and in that case the exception message is shown.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
			try
			{
                btnRefresh.Text = "Refreshing";
                btnRefresh.Enabled = false;
                SetDates();
                FillHistories();
			}
			catch (Exception ex)
			{
                MessageBox.Show(ex.Message);
			}
            finally
            {
                btnRefresh.Text = "Refresh";
                btnRefresh.Enabled = true;
            }
        }

        private void FillHistories()
        {
			// With no mapped types the OR list built below would be empty, leaving "()" in the
			// SQL, so the load stops here.
			if (config.QBillingSettings.MappedActivityTypes.Count == 0)
			{
                MessageBox.Show("Please verify the mapped Activity Types in the Quicken Settings.", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //search for histories
            QBImportTable.Classes.LookupEngine eng = new QBImportTable.Classes.LookupEngine();
            eng.Initialize(actApp.ActFramework);
            // Picks IDs present in BillableItemHistories whose history row has no opportunity ID,
            // then adds the type and period filters.
            string sSQL = " SELECT bih.id FROM BillableItemHistories as bih JOIN Histories as h ON bih.Id = h.Id\n" +
                "WHERE (h.OpportunityId IS NULL) AND (";

            // Adds one equality test per mapped type, joined by OR. For example, maps with type
            // ids 4 and 9 produce "AND ((h.HistoryTypeId = 4) OR (h.HistoryTypeId = 9))".
            for (int i = 0; i < config.QBillingSettings.MappedActivityTypes.Count; i++)
            {
                QBImportTable.Classes.ActivityMap map = config.QBillingSettings.MappedActivityTypes[i];
                sSQL += String.Format("(h.HistoryTypeId = {0})", map.HistoryId);
                if (i != config.QBillingSettings.MappedActivityTypes.Count - 1)
                    sSQL += " OR ";
            }

            // The period filter uses the ISO 8601 format (date, time and milliseconds) and BETWEEN,
            // so both ends are included. A toDate of 23:59:59 keeps its seconds.
            sSQL += ")\nAND (h.StartTime BETWEEN '" + fromDate.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "' AND '" + toDate.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "')\n";

            // The first column of the first result table holds each history ID as a Guid.
            DataTable dt = eng.LookupRecordsWithQuery(sSQL).Tables[0];
            IEnumerable<Guid> guidList = dt.AsEnumerable().Select(x => x.Field<Guid>(0));

            List<Guid> ids = (guidList == null) ? null : guidList.ToList();
            histories = new List<History>();
            bool bSkipUserContacts = chkSkipUserContacts.Checked;
            // Each ID is loaded through the Act framework one at a time, and IDs that no longer
            // resolve to a history are skipped.
            foreach (Guid id in ids)
            {
                //get the history
                History history = GetHistory(id);
                if (history == null)
                    continue;

                // already linked to an opportunity
                if (history.OpportunityList != null && history.OpportunityList.Count > 0)
                    continue;

                // Re-checks the loaded history's type against the maps. An unmapped history is
                // dropped, but only after the user-contact test.
                bool bFoundMatch = config.QBillingSettings.MappedActivityTypes.Any(x => x.HistoryId == history.HistoryTypeID);

                // When the box is checked, a history with exactly one contact is skipped if that
                // contact's ID equals any Act user's ID. Histories with zero or several contacts
                // are kept.
                if (bSkipUserContacts && history.ContactList != null && history.ContactList.Count == 1)
                {
                    Guid contactId = history.ContactList[0].ID;
                    if (((IEnumerable<User>)actApp.ActFramework.Users.GetUsers()).FirstOrDefault(x => x.ID == contactId) != null)
                        continue;
                }

                if (!bFoundMatch)
                    continue;
                histories.Add(history);
            }
            // The count label and the grid both reflect the filtered list, not the raw query rows.
            lblResults.Text = histories.Count.ToString();
            BindGrid();
        }

        /// <summary>
        /// Fetches one history through a static text filter on its ID, with no sort. Returns the
        /// first match, or null when the result is null or empty.
        /// </summary>
        private History GetHistory(Guid a)
        {
            HistoryList hlResult = (HistoryList)actApp.ActFramework.Histories.GetHistories(new HistorySortCriteria[] { }, new IFilterCriteria[] { new StaticTextFilterCriteria(String.Format("ID = '{0}'", a)) });
            if (hlResult == null || hlResult.Count == 0)
                return null;
            return hlResult[0];
        }

        /// <summary>
        /// Binds the shared list itself, so grid rows resolve back to the same History objects that
        /// Convert and the unbound column read.
        /// </summary>
        private void BindGrid()
        {
            gridHistories.DataSource = histories;
        }
        #endregion

        #region dates

        /// <summary>
        /// Only the checked option's rule applies, and if none is checked the previous bounds stay.
        /// "Last N days" subtracts the spin value truncated to int, so 3 gives now minus three days
        /// up to now. "Last Week" is a rolling seven days. "Range" takes both editors' values as
        /// they stand, including their time parts.
        /// </summary>
        private void SetDates()
        {
            //get the date range
            if (rbLastDays.Checked == true)
            {
                fromDate = DateTime.Now.AddDays(-(int)spinDays.Value);
                toDate = DateTime.Now;
            }
            else if (rbWeekToDate.Checked == true)
            {
                fromDate = DateTime.Now.AddDays(-7);
                toDate = DateTime.Now;
            }
            else if (rbLastMonth.Checked == true)
            {
                fromDate = new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month, 1, 0, 0, 0);
                // The last day comes from the first of the current month minus one day. When the
                // current month is March, that gives 28 or 29 February at 23:59:59. In January,
                // AddMonths(-1) gives December of the prior year and the day resolves to 31.
                toDate = new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1).Day, 23, 59, 59);
            }
            else if (rbDateRange.Checked == true)
            {
                fromDate = dtFrom.DateTime;
                toDate = dtTo.DateTime;
            }
        }
        #endregion

        /// <summary>
        /// Columns are set up before any data is bound, and the range editors default to the last
        /// 24 hours.
        /// </summary>
        private void ConvertBillableHistoriesForm_Load(object sender, EventArgs e)
        {
            SetupGrid();
            dtFrom.DateTime = DateTime.Now.AddDays(-1);
            dtTo.DateTime = DateTime.Now;

            ContactList contacts = actApp.ApplicationState.CurrentContactList;
            if (contacts != null && contacts.Count == 0)
            {
                MessageBox.Show("Please select a future date for the to date", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Close();
            }
        }

        /// <summary>
        /// Auto-population is off, so only these six columns appear. Activity is unbound and filled
        /// by CustomUnboundColumnData, while the others bind by field name to History properties.
        /// </summary>
        private void SetupGrid()
        {
            gridViewHistories.OptionsBehavior.AutoPopulateColumns = false;
            gridViewHistories.OptionsDetail.EnableMasterViewMode = false;

            GridColumn col = new GridColumn();
            col.Name = "Activity";
            col.FieldName = "Activity";
            col.Caption = "Activity";
            col.Visible = true;
            col.UnboundDataType = typeof(string);
            gridViewHistories.Columns.Add(col);

            GridColumn col2 = new GridColumn();
            col2.Name = "colStartTime";
            col2.FieldName = "StartTime";
            col2.Caption = "Date";
            col2.Visible = true;
            gridViewHistories.Columns.Add(col2);

            GridColumn col3 = new GridColumn();
            col3.Name = "colType";
            col3.FieldName = "HistoryType";
            col3.Caption = "Type";
            col3.Visible = true;
            gridViewHistories.Columns.Add(col3);

            GridColumn col4 = new GridColumn();
            col4.Name = "colProduct";
            col4.FieldName = "Product";
            col4.Caption = "Product";
            col4.Visible = true;
            gridViewHistories.Columns.Add(col4);

            GridColumn col5 = new GridColumn();
            col5.Name = "colRegarding";
            col5.FieldName = "Regarding";
            col5.Caption = "Regarding";
            col5.Visible = true;
            gridViewHistories.Columns.Add(col5);

            GridColumn col6 = new GridColumn();
            col6.Name = "colOppCreated";
            col6.FieldName = "OppCreated";
            col6.Caption = "Opportunity Created";
            col6.Visible = true;
            gridViewHistories.Columns.Add(col6);

            // Index 1 is StartTime, shown as the current UI culture's short date plus short time.
            // Index 0, Activity, becomes the first group level, so rows are grouped by that text.
            gridViewHistories.Columns[1].DisplayFormat.FormatType = FormatType.DateTime;
            gridViewHistories.Columns[1].DisplayFormat.FormatString = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern + " " +
                CultureInfo.CurrentUICulture.DateTimeFormat.ShortTimePattern;
            gridViewHistories.Columns[0].GroupIndex = 0;
        }

        private void gridViewHistories_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
        }

        /// <summary>
        /// Collects the histories to convert and asks for confirmation. It then creates one
        /// opportunity per contact and attaches that contact's histories, each with one product
        /// line.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            //get the rows selected for the export
            List<History> selectedHistories;
            // "All" uses the full list from the last Refresh. "Selected" maps each selected row
            // handle back to its History and skips any handle that yields none.
            if (rbConvertAll.Checked == true)
                selectedHistories = histories;
            else
            {
                selectedHistories = new List<History>();
                int[] rowHandles;
                rowHandles = gridViewHistories.GetSelectedRows();
                if (rowHandles == null || rowHandles.Length == 0)
                {
                    MessageBox.Show("Please select at least 1 record");
                    return;
                }
                for (int i = 0; i < rowHandles.Length; i++)
                {
                    History h = gridViewHistories.GetRow(rowHandles[i]) as History;
                    if (h != null)
                        selectedHistories.Add(h);
                }
            }
            // Catches "All" when the list is empty or was never loaded.
            if (selectedHistories == null || selectedHistories.Count == 0)
            {
                MessageBox.Show("Please select at least 1 record");
                return;
            }
            if (MessageBox.Show("Convert " + selectedHistories.Count.ToString() + " histories to opportunities?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            btnConvert.Enabled = false;
            btnConvert.Text = "Converting...";
            lblStatus.Text = "";
            lblStatus.Visible = true;
            try
			{
                lblStatus.Visible = true;
                //build a list of opps. create a new opp for each
                contactHistories = new Dictionary<Contact, List<History>>();
                // Process and stage are matched by name, and the last match wins. The stage is
                // searched only inside the found process, so a missing process leaves the
                // opportunity's stage unset.
                Process proc = null;
                Stage stage = null;
                ((IEnumerable<Process>)actApp.ActFramework.StageManager.ActiveProcesses).ToList().ForEach(p =>
                {
                    if (p.Name == config.QBillingSettings.ProcessName)
                        proc = p;
                });
                if (proc != null)
                {
                    ((IEnumerable<Stage>)proc.Stages).ToList().ForEach(x =>
                    {
                        if (x.Name == config.QBillingSettings.StageName)
                            stage = x;
                    });
                }

                // A history listing two contacts goes into both contacts' lists, so it is
                // processed once per contact.
                foreach (History h in selectedHistories)
                {
                    if (h.ContactList != null)
                    {
                        foreach (Contact cont in h.ContactList)
                        {
                            if (contactHistories.Keys.Contains(cont))
                                contactHistories[cont].Add(h);
                            else
                                contactHistories.Add(cont, new List<History>() { h });
                        }
                    }
                }
                List<Guid> updatedOpportunityIDs = new List<Guid>();
                // The product list is loaded once and shared by every AddHistoryToOpportunity
                // call.
                ProductList lstProducts = (ProductList)actApp.ActFramework.Products.GetProducts((SortCriteria[])null);
                foreach (Contact cont in contactHistories.Keys)
                {
                    List<History> hList = contactHistories[cont];
                    // Creates one opportunity per contact, named with today's short date, closing
                    // today and linked to that contact only. Update saves it before histories and
                    // products reference it, and its ID is kept for the results view.
                    Opportunity opp = actApp.ActFramework.Opportunities.CreateOpportunity();
                    opp.Name = "Billable Activities " + DateTime.Now.ToShortDateString();
                    if (stage != null)
                        opp.Stage = stage;
                    opp.EstimatedCloseDate = DateTime.Now;
                    opp.UpdateContacts(new Guid[] { cont.ID }, new Guid[] { });
                    opp.Update();
                    updatedOpportunityIDs.Add(opp.ID);

                    hList.ForEach(h => AddHistoryToOpportunity(opp, h, lstProducts));
                    lblStatus.Text = updatedOpportunityIDs.Count.ToString() + " opportunities created";
                }
                // On Yes, the new opportunities are fetched by ID and set as the current set of
                // the opportunity list view, and the form closes.
                if (MessageBox.Show(string.Format("{0} new opportunities have been created.  View the import results?", updatedOpportunityIDs.Count), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    OpportunityList oppsReturned = (OpportunityList)actApp.ActFramework.Opportunities.GetOpportunitiesByID((SortCriteria[])null, (IFilterCriteria[])null, updatedOpportunityIDs.ToArray());
                    actApp.UIOpportunityManager.ShowListView();
                    actApp.ApplicationState.CurrentOpportunities = oppsReturned;
                    Close();
                }

            }
			catch (Exception ex)
			{
                MessageBox.Show(ex.Message);
			}
            // Runs after success or after a caught error. Opportunities saved before an error stay
            // in the database.
            btnConvert.Enabled = true;
            btnConvert.Text = "Convert to Opportunities";
            lblStatus.Visible = false;
        }

        /// <summary>
        /// First replaces the history's opportunity list with this single opportunity and saves it.
        /// If a map exists for the history type, it then adds an opportunity product from the
        /// mapped product and rate. Without a map the history stays linked but gets no product
        /// line.
        /// </summary>
        private void AddHistoryToOpportunity(Opportunity opp, History h, ProductList lstProducts)
        {
            OpportunityManager oppManager = actApp.ActFramework.Opportunities;
            h.OpportunityList = oppManager.GetOpportunityAsOpportunityList(opp);
            h.Update();

            QBImportTable.Classes.ActivityMap map = config.QBillingSettings.MappedActivityTypes.FirstOrDefault(x => x.HistoryId == h.HistoryTypeID);
            if (map == null)
                return;

            //find product by its id
            Product prod = (Product)((IEnumerable<IData>)lstProducts).FirstOrDefault(x => x.ID == map.ProductId);

            // The line is one unit at the mapped rate with no discount, so a rate of 75 gives
            // price 75 and total 75. Cost and item number come from the product, and the name is
            // the history's short start date followed by its type name.
            OpportunityProduct oppProduct = ((CustomSubEntityManager<OpportunityProduct>)actApp.ActFramework.Products.OpportunityProductManager).CreateCustomEntity();
            oppProduct.Cost = prod.Cost;
            oppProduct.SetOpportunities(oppManager.GetOpportunityAsOpportunityList(opp));
            oppProduct.Price = map.Rate;
            oppProduct.Quantity = decimal.One;
            oppProduct.ItemNumber = prod.ItemNumber;
            oppProduct.Name = h.StartTime.ToShortDateString() + " " + h.HistoryType.Name;
            oppProduct.Total = map.Rate;
            oppProduct.Discount = decimal.Zero;
            oppProduct.Update();
        }

        /// <summary>
        /// Fills the unbound Activity column from the contact summary of the History at the row's
        /// list-source index, which works because the grid is bound to that same list. A null
        /// summary shows as empty.
        /// </summary>
        private void gridViewHistories_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {

            //Activity
            if (e.Column.Name == "Activity")
            {
                e.Value = histories[e.ListSourceRowIndex].ContactSummary?.ToString();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Releases designer-held components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Click, Load and grid events. The grid is read-only with
        /// multi-select. The day spinner starts at 1 with a maximum of 9999, and "Last N days" and
        /// "All" start checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.lblTo = new DevExpress.XtraEditors.LabelControl();
            this.dtTo = new DevExpress.XtraEditors.DateEdit();
            this.dtFrom = new DevExpress.XtraEditors.DateEdit();
            this.rbDateRange = new System.Windows.Forms.RadioButton();
            this.rbLastMonth = new System.Windows.Forms.RadioButton();
            this.rbWeekToDate = new System.Windows.Forms.RadioButton();
            this.lblDays = new DevExpress.XtraEditors.LabelControl();
            this.spinDays = new DevExpress.XtraEditors.SpinEdit();
            this.rbLastDays = new System.Windows.Forms.RadioButton();
            this.gridHistories = new DevExpress.XtraGrid.GridControl();
            this.gridViewHistories = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblResultsCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblResults = new DevExpress.XtraEditors.LabelControl();
            this.btnConvert = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblConvert = new DevExpress.XtraEditors.LabelControl();
            this.rbConvertAll = new System.Windows.Forms.RadioButton();
            this.rbConvertSelected = new System.Windows.Forms.RadioButton();
            this.chkSkipUserContacts = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHistories)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.chkSkipUserContacts);
            this.groupControl1.Controls.Add(this.btnRefresh);
            this.groupControl1.Controls.Add(this.lblTo);
            this.groupControl1.Controls.Add(this.dtTo);
            this.groupControl1.Controls.Add(this.dtFrom);
            this.groupControl1.Controls.Add(this.rbDateRange);
            this.groupControl1.Controls.Add(this.rbLastMonth);
            this.groupControl1.Controls.Add(this.rbWeekToDate);
            this.groupControl1.Controls.Add(this.lblDays);
            this.groupControl1.Controls.Add(this.spinDays);
            this.groupControl1.Controls.Add(this.rbLastDays);
            this.groupControl1.Location = new System.Drawing.Point(12, 13);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(690, 86);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Date Range";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(283, 58);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 9;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(558, 35);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(10, 13);
            this.lblTo.TabIndex = 8;
            this.lblTo.Text = "to";
            // 
            // dtTo
            // 
            this.dtTo.EditValue = null;
            this.dtTo.Location = new System.Drawing.Point(574, 32);
            this.dtTo.Name = "dtTo";
            this.dtTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtTo.Size = new System.Drawing.Size(100, 20);
            this.dtTo.TabIndex = 7;
            // 
            // dtFrom
            // 
            this.dtFrom.EditValue = null;
            this.dtFrom.Location = new System.Drawing.Point(452, 32);
            this.dtFrom.Name = "dtFrom";
            this.dtFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtFrom.Size = new System.Drawing.Size(100, 20);
            this.dtFrom.TabIndex = 6;
            // 
            // rbDateRange
            // 
            this.rbDateRange.AutoSize = true;
            this.rbDateRange.Location = new System.Drawing.Point(385, 33);
            this.rbDateRange.Name = "rbDateRange";
            this.rbDateRange.Size = new System.Drawing.Size(61, 17);
            this.rbDateRange.TabIndex = 5;
            this.rbDateRange.TabStop = true;
            this.rbDateRange.Text = "Range";
            this.rbDateRange.UseVisualStyleBackColor = true;
            // 
            // rbLastMonth
            // 
            this.rbLastMonth.AutoSize = true;
            this.rbLastMonth.Location = new System.Drawing.Point(283, 33);
            this.rbLastMonth.Name = "rbLastMonth";
            this.rbLastMonth.Size = new System.Drawing.Size(78, 17);
            this.rbLastMonth.TabIndex = 4;
            this.rbLastMonth.Text = "Last Month";
            this.rbLastMonth.UseVisualStyleBackColor = true;
            // 
            // rbWeekToDate
            // 
            this.rbWeekToDate.AutoSize = true;
            this.rbWeekToDate.Location = new System.Drawing.Point(193, 33);
            this.rbWeekToDate.Name = "rbWeekToDate";
            this.rbWeekToDate.Size = new System.Drawing.Size(75, 17);
            this.rbWeekToDate.TabIndex = 3;
            this.rbWeekToDate.Text = "Last Week";
            this.rbWeekToDate.UseVisualStyleBackColor = true;
            // 
            // lblDays
            // 
            this.lblDays.Location = new System.Drawing.Point(141, 35);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(23, 13);
            this.lblDays.TabIndex = 2;
            this.lblDays.Text = "days";
            // 
            // spinDays
            // 
            this.spinDays.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinDays.Location = new System.Drawing.Point(58, 32);
            this.spinDays.Name = "spinDays";
            this.spinDays.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinDays.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.spinDays.Size = new System.Drawing.Size(77, 20);
            this.spinDays.TabIndex = 1;
            // 
            // rbLastDays
            // 
            this.rbLastDays.AutoSize = true;
            this.rbLastDays.Checked = true;
            this.rbLastDays.Location = new System.Drawing.Point(7, 33);
            this.rbLastDays.Name = "rbLastDays";
            this.rbLastDays.Size = new System.Drawing.Size(45, 17);
            this.rbLastDays.TabIndex = 0;
            this.rbLastDays.TabStop = true;
            this.rbLastDays.Text = "Last";
            this.rbLastDays.UseVisualStyleBackColor = true;
            // 
            // gridHistories
            // 
            this.gridHistories.Location = new System.Drawing.Point(12, 128);
            this.gridHistories.MainView = this.gridViewHistories;
            this.gridHistories.Name = "gridHistories";
            this.gridHistories.Size = new System.Drawing.Size(690, 275);
            this.gridHistories.TabIndex = 3;
            this.gridHistories.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHistories});
            // 
            // gridViewHistories
            // 
            this.gridViewHistories.GridControl = this.gridHistories;
            this.gridViewHistories.Name = "gridViewHistories";
            this.gridViewHistories.OptionsBehavior.ReadOnly = true;
            this.gridViewHistories.OptionsSelection.MultiSelect = true;
            this.gridViewHistories.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewHistories_CustomUnboundColumnData);
            this.gridViewHistories.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewHistories_CustomColumnDisplayText);
            // 
            // lblResultsCaption
            // 
            this.lblResultsCaption.Location = new System.Drawing.Point(12, 109);
            this.lblResultsCaption.Name = "lblResultsCaption";
            this.lblResultsCaption.Size = new System.Drawing.Size(45, 13);
            this.lblResultsCaption.TabIndex = 4;
            this.lblResultsCaption.Text = "Results:";
            // 
            // lblResults
            // 
            this.lblResults.Location = new System.Drawing.Point(63, 109);
            this.lblResults.Name = "lblResults";
            this.lblResults.Size = new System.Drawing.Size(6, 13);
            this.lblResults.TabIndex = 5;
            this.lblResults.Text = "0";
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(474, 409);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(147, 23);
            this.btnConvert.TabIndex = 6;
            this.btnConvert.Text = "Convert to Opportunities";
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(627, 409);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(323, 414);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(16, 13);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "...";
            this.lblStatus.Visible = false;
            // 
            // lblConvert
            // 
            this.lblConvert.Location = new System.Drawing.Point(439, 109);
            this.lblConvert.Name = "lblConvert";
            this.lblConvert.Size = new System.Drawing.Size(98, 13);
            this.lblConvert.TabIndex = 12;
            this.lblConvert.Text = "Convert histories:";
            // 
            // rbConvertAll
            // 
            this.rbConvertAll.AutoSize = true;
            this.rbConvertAll.Checked = true;
            this.rbConvertAll.Location = new System.Drawing.Point(543, 107);
            this.rbConvertAll.Name = "rbConvertAll";
            this.rbConvertAll.Size = new System.Drawing.Size(36, 17);
            this.rbConvertAll.TabIndex = 13;
            this.rbConvertAll.TabStop = true;
            this.rbConvertAll.Text = "All";
            this.rbConvertAll.UseVisualStyleBackColor = true;
            // 
            // rbConvertSelected
            // 
            this.rbConvertSelected.AutoSize = true;
            this.rbConvertSelected.Location = new System.Drawing.Point(585, 107);
            this.rbConvertSelected.Name = "rbConvertSelected";
            this.rbConvertSelected.Size = new System.Drawing.Size(113, 17);
            this.rbConvertSelected.TabIndex = 14;
            this.rbConvertSelected.Text = "Selected Only";
            this.rbConvertSelected.UseVisualStyleBackColor = true;
            // 
            // chkSkipUserContacts
            // 
            this.chkSkipUserContacts.AutoSize = true;
            this.chkSkipUserContacts.Location = new System.Drawing.Point(7, 61);
            this.chkSkipUserContacts.Name = "chkSkipUserContacts";
            this.chkSkipUserContacts.Size = new System.Drawing.Size(232, 17);
            this.chkSkipUserContacts.TabIndex = 10;
            this.chkSkipUserContacts.Text = "Skip histories of user contact records";
            this.chkSkipUserContacts.UseVisualStyleBackColor = true;
            // 
            // ConvertBillableHistoriesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 444);
            this.Controls.Add(this.rbConvertSelected);
            this.Controls.Add(this.rbConvertAll);
            this.Controls.Add(this.lblConvert);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.lblResults);
            this.Controls.Add(this.lblResultsCaption);
            this.Controls.Add(this.gridHistories);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertBillableHistoriesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert Billable Histories";
            this.Load += new System.EventHandler(this.ConvertBillableHistoriesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHistories)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
