/*
 * Builds the field-mapping dialog: a two-column grid that pairs read-only QuickBooks field names
 * with an editable ACT! field combo column, and Close, Reset to Default and Detect Custom Fields
 * buttons wired to their click handlers and to SetMapping_Load. The Helpers region is a set of
 * thin wrappers that take and return object. Each wrapper casts its arguments to a concrete
 * WinForms, ACT! framework or QBFC type and makes a single call or property access. Rows, cells,
 * pick lists and QuickBooks session objects can therefore be passed around untyped. A wrong
 * argument type surfaces as an InvalidCastException inside the wrapper.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using Act.Framework.PickLists;

namespace QBImportTable
{
    public partial class SetMapping : DevExpress.XtraEditors.XtraForm
    {

        #region components and initialization

        //Dispose form.
        protected override void Dispose(bool disposing)
        {
            // The designer's components container may never have been created, so it is only
            // disposed when it exists. The child controls are released by the base Form.Dispose
            // call that follows.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Initialize.
        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QBImportTable.SetMapping));

            grid_FieldMapping = new System.Windows.Forms.DataGridView();
            QuickbooksField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ActField = new System.Windows.Forms.DataGridViewComboBoxColumn();
            btn_Close = new DevExpress.XtraEditors.SimpleButton();
            btn_ResetToDefault = new DevExpress.XtraEditors.SimpleButton();
            btn_DetectCustom = new DevExpress.XtraEditors.SimpleButton();
            label1 = new System.Windows.Forms.Label();

            ((System.ComponentModel.ISupportInitialize)this.grid_FieldMapping).BeginInit();
            this.SuspendLayout();

            // 
            // grid_FieldMapping
            // 
            this.grid_FieldMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_FieldMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.QuickbooksField,
            this.ActField});
            this.grid_FieldMapping.Location = new System.Drawing.Point(12, 102);
            this.grid_FieldMapping.MultiSelect = false;
            this.grid_FieldMapping.Name = "grid_FieldMapping";
            this.grid_FieldMapping.RowHeadersVisible = false;
            this.grid_FieldMapping.Size = new System.Drawing.Size(583, 304);
            this.grid_FieldMapping.TabIndex = 0;
            // 
            // QuickbooksField
            // 
            this.QuickbooksField.HeaderText = "Quickbooks field";
            this.QuickbooksField.Name = "QuickbooksField";
            this.QuickbooksField.ReadOnly = true;
            this.QuickbooksField.Width = 250;
            // 
            // ActField
            // 
            this.ActField.HeaderText = "ACT! field";
            this.ActField.Items.AddRange(new object[] {
            ""});
            this.ActField.Name = "ActField";
            this.ActField.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ActField.Width = 200;
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(520, 412);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "&Close";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btn_ResetToDefault
            // 
            this.btn_ResetToDefault.Location = new System.Drawing.Point(415, 412);
            this.btn_ResetToDefault.Name = "btn_ResetToDefault";
            this.btn_ResetToDefault.Size = new System.Drawing.Size(99, 23);
            this.btn_ResetToDefault.TabIndex = 2;
            this.btn_ResetToDefault.Text = "Reset to &Default";
            this.btn_ResetToDefault.Click += new System.EventHandler(this.btn_ResetToDefault_Click);
            // 
            // btn_DetectCustom
            // 
            this.btn_DetectCustom.Location = new System.Drawing.Point(12, 412);
            this.btn_DetectCustom.Name = "btn_DetectCustom";
            this.btn_DetectCustom.Size = new System.Drawing.Size(118, 23);
            this.btn_DetectCustom.TabIndex = 3;
            this.btn_DetectCustom.Text = "&Detect Custom Fields";
            this.btn_DetectCustom.Click += new System.EventHandler(this.btn_DetectCustom_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(583, 90);
            this.label1.TabIndex = 12;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // SetMapping
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 443);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_DetectCustom);
            this.Controls.Add(this.btn_ResetToDefault);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.grid_FieldMapping);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SetMapping";
            this.ShowInTaskbar = false;
            this.Text = "Map Act! and Quickbooks Fields *RING*";
            this.Load += new System.EventHandler(this.SetMapping_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid_FieldMapping)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Helpers

        internal object GetGridRows(object grid) => ((System.Windows.Forms.DataGridView)grid).Rows;

        /// <summary>
        /// Add(object[]) builds one row with values in column order, so a two-element array fills
        /// QuickbooksField and then ActField. It returns the new row's index.
        /// </summary>
        internal int AddGridRow(object rows, object values) => ((System.Windows.Forms.DataGridViewRowCollection)rows).Add((object[])values);

        internal object GetActFramework(object application) => ((Act.UI.ActApplication)application).ActFramework;

        internal static object GetContacts(object framework) => ((Act.Framework.ActFramework)framework).Contacts;

        /// <summary>
        /// Returns the ACT! contact field descriptors. Their DisplayName values from GetDisplayName
        /// are the kind of strings that fit the ActField combo items.
        /// </summary>
        internal static object GetContactFieldDescriptors(object contactManager) => ((Act.Framework.Contacts.ContactManager)contactManager).GetContactFieldDescriptors();

        internal static object GetDisplayName(object descriptor) => ((System.ComponentModel.MemberDescriptor)descriptor).DisplayName;

        internal static object GetComboItems(object column) => ((System.Windows.Forms.DataGridViewComboBoxColumn)column).Items;

        /// <summary>
        /// Returns the index at which the item was added to the combo column's item list.
        /// </summary>
        internal static int AddComboItem(object items, object item) => ((System.Windows.Forms.DataGridViewComboBoxCell.ObjectCollection)items).Add(item);

        /// <summary>
        /// With Sorted true, the combo column keeps its items in alphabetical order, so indexes
        /// returned by earlier adds may no longer match an item's position.
        /// </summary>
        internal static void SetComboSorted(object column, bool sorted) => ((System.Windows.Forms.DataGridViewComboBoxColumn)column).Sorted = sorted;

        internal static void ProcessPendingEvents()
        {
            // Pumps queued window messages so the dialog can repaint during a long loop. Click
            // handlers on this form can run before it returns.
            System.Windows.Forms.Application.DoEvents();
        }

        internal object GetPickLists(object framework) => ((Act.Framework.ActFramework)framework).PickLists;

        internal object GetPickList(object pickListManager, object name) => ((Act.Framework.PickLists.PickListManager)pickListManager).GetPickList((string)name);

        internal object GetPickListItems(object pickList) => ((Act.Framework.PickLists.PickList)pickList).Items;

        /// <summary>
        /// Throws ArgumentOutOfRangeException unless 0 &lt;= index &lt; Count. When removing
        /// several items in a loop, go from the end so later indexes stay valid.
        /// </summary>
        internal static void RemoveListItemAt(object collection, int index) => ((System.Collections.CollectionBase)collection).RemoveAt(index);

        /// <summary>
        /// Edits to a pick list's items are written back only through UpdatePickList.
        /// </summary>
        internal static void SavePickList(object pickListManager, object pickList) => ((Act.Framework.PickLists.PickListManager)pickListManager).UpdatePickList((Act.Framework.PickLists.PickList)pickList);

        internal int GetCount(object collection) => ((System.Collections.CollectionBase)collection).Count;

        internal object GetRow(object rows, int index) => ((System.Windows.Forms.DataGridViewRowCollection)rows)[index];

        internal object GetCells(object row) => ((System.Windows.Forms.DataGridViewRow)row).Cells;

        /// <summary>
        /// Looks up a cell by column Name, for example "ActField", not by header text.
        /// </summary>
        internal static object GetCellByName(object cells, object columnName) => ((System.Windows.Forms.DataGridViewCellCollection)cells)[(string)columnName];

        internal object GetCellValue(object cell) => ((System.Windows.Forms.DataGridViewCell)cell).Value;

        /// <summary>
        /// Both sides are cast to string, so two nulls compare equal, while null and "" do not. A
        /// non-string argument throws.
        /// </summary>
        internal bool AreEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static object GetTag(object band) => ((System.Windows.Forms.DataGridViewBand)band).Tag;

        internal object GetPickListItemAt(object items, int index) => ((Act.Framework.PickLists.PickListItemCollection)items)[index];

        internal object GetItemValue(object item) => ((Act.Framework.PickLists.PickListItem)item).Value;

        internal object GetCellAt(object cells, int index) => ((System.Windows.Forms.DataGridViewCellCollection)cells)[index];

        /// <summary>
        /// string.Concat treats null as empty, so ("", null) gives "" and (null, "x") gives "x".
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static void SetDescription(object item, object description) => ((Act.Framework.PickLists.PickListItem)item).Description = (string)description;

        internal object FindContactFieldByName(object fieldName)
        {
            return PrivaNia.FieldFinder.FindContactField((string)fieldName);
        }

        /// <summary>
        /// Only DBFieldDescriptor instances carry ACTFieldType; other descriptor types fail the
        /// cast.
        /// </summary>
        internal static Act.Framework.Database.FieldDataType GetFieldType(object descriptor) => ((Act.Framework.ComponentModel.DBFieldDescriptor)descriptor).ACTFieldType;

        internal int GetRowCount(object rows) => ((System.Windows.Forms.DataGridViewRowCollection)rows).Count;

        internal static object AddPickListItem(object items, object item) => ((Act.Framework.PickLists.PickListItemCollection)items).Add((Act.Framework.PickLists.PickListItem)item);

        internal static void SetCellValue(object cell, object value) => ((System.Windows.Forms.DataGridViewCell)cell).Value = value;

        internal static object GetComboItemAt(object items, int index) => ((System.Windows.Forms.DataGridViewComboBoxCell.ObjectCollection)items)[index];

        internal static int GetComboItemCount(object items) => ((System.Windows.Forms.DataGridViewComboBoxCell.ObjectCollection)items).Count;

        /// <summary>
        /// Ordinal and case-sensitive: "Cust Name" does not contain "name". A null value throws
        /// ArgumentNullException.
        /// </summary>
        internal bool ContainsText(object text, object value) => ((string)text).Contains((string)value);

        internal static object CreatePickList(object pickListManager, Act.Framework.PickLists.PickListType type, object name) => ((Act.Framework.PickLists.PickListManager)pickListManager).CreatePickList(type, (string)name);

        internal object GetItemDescription(object item) => ((Act.Framework.PickLists.PickListItem)item).Description;

        /// <summary>
        /// Replaces every occurrence. A null or empty oldValue throws.
        /// </summary>
        internal object ReplaceText(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);

        internal void SetTag(object band, object tag) => ((System.Windows.Forms.DataGridViewBand)band).Tag = tag;

        /// <summary>
        /// Same null and cast rules as AreEqual, with the result negated.
        /// </summary>
        internal bool AreNotEqual(object first, object second)
        {
            return (string)first != (string)second;
        }

        internal static void CloseForm(object form) => ((System.Windows.Forms.Form)form).Close();

        /// <summary>
        /// OpenConnection must come before BeginQBSession, and the session must end before
        /// CloseQBConnection.
        /// </summary>
        internal static void OpenQBConnection(object sessionManager, object appId, object appName) => ((Keystroke.InteropQBFC8.IQBSessionManager)sessionManager).OpenConnection((string)appId, (string)appName);

        internal static void BeginQBSession(object sessionManager, object companyFile, Keystroke.InteropQBFC8.ENOpenMode openMode) => ((Keystroke.InteropQBFC8.IQBSessionManager)sessionManager).BeginSession((string)companyFile, openMode);

        internal static object CreateMsgSetRequest(object sessionManager, short Version)
        {
            // Version is passed through to QBCore.NewQBMsgSetRequest unchanged.
            return QBCore.NewQBMsgSetRequest((Keystroke.InteropQBFC8.QBSessionManager)sessionManager, Version);
        }

        internal static object GetAttributes(object request) => ((Keystroke.InteropQBFC8.IMsgSetRequest)request).Attributes;

        /// <summary>
        /// Sets whether QuickBooks goes on to the remaining requests in the set after one fails.
        /// </summary>
        internal static void SetOnError(object attributes, Keystroke.InteropQBFC8.ENRqOnError onError) => ((Keystroke.InteropQBFC8.IAttributesRqSet)attributes).OnError = onError;

        /// <summary>
        /// The returned object is an IMsgSetResponse. Its ResponseList is read through
        /// GetResponseList and GetResponseAt.
        /// </summary>
        internal static object ExecuteXmlRequests(object sessionManager, object xmlRequest) => ((Keystroke.InteropQBFC8.IQBSessionManager)sessionManager).DoRequestsFromXMLString((string)xmlRequest);

        internal static object GetResponseList(object response) => ((Keystroke.InteropQBFC8.IMsgSetResponse)response).ResponseList;

        internal static void EndQBSession(object sessionManager) => ((Keystroke.InteropQBFC8.IQBSessionManager)sessionManager).EndSession();

        internal static void CloseQBConnection(object sessionManager) => ((Keystroke.InteropQBFC8.IQBSessionManager)sessionManager).CloseConnection();

        /// <summary>
        /// GetAt is zero-based, so valid indexes run from 0 to Count minus 1.
        /// </summary>
        internal static object GetResponseAt(object responseList, int index) => ((Keystroke.InteropQBFC8.IResponseList)responseList).GetAt(index);

        internal static object GetResponseDetail(object response) => ((Keystroke.InteropQBFC8.IResponse)response).Detail;

        internal static object GetResponseType(object response) => ((Keystroke.InteropQBFC8.IResponse)response).Type;

        /// <summary>
        /// Returns the response type as a short enum value, to be compared against the QBFC
        /// response type constants.
        /// </summary>
        internal static short GetResponseTypeValue(object responseType) => ((Keystroke.InteropQBFC8.IResponseType)responseType).GetValue();

        internal static object GetDataExtDefAt(object dataExtDefList, int index) => ((Keystroke.InteropQBFC8.IDataExtDefRetList)dataExtDefList).GetAt(index);

        #endregion
    }
}
