namespace QBImportTable
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ContactLink : XtraForm
    {
        internal static void SetControlSize(object e, Size g) => ((Control)e).Size = g;
        internal static void SetControlTabIndex(object e, int g) => ((Control)e).TabIndex = g;
        internal static void AddTabPages(object e, object g) => ((DevExpress.XtraTab.XtraTabPageCollection)e).AddRange((DevExpress.XtraTab.XtraTabPage[])g);
        internal static object GetContainerControls(object e) => ((Control)e).Controls;
        internal static void AddControlToCollection(object e, object g) => ((Control.ControlCollection)e).Add((Control)g);
        internal static void SetTabPageVisible(object e, bool g) => ((DevExpress.XtraTab.XtraTabPage)e).PageVisible = g;
        internal static void SetTabPageSize(object e, Size g) => ((DevExpress.XtraTab.XtraTabPage)e).Size = g;
        internal static object GetScrollableAppearance(object e) => ((XtraScrollableControl)e).Appearance;
        internal static Color GetTransparentColor() => Color.Transparent;
        internal static void SetAppearanceBackColor(object e, Color g) => ((DevExpress.Utils.AppearanceObject)e).BackColor = g;
        internal static Color GetBlackColor() => Color.Black;
        internal static void SetAppearanceBackColor2(object e, Color g) => ((DevExpress.Utils.AppearanceObject)e).BackColor2 = g;
        internal static void SetAppearanceBorderColor(object e, Color g) => ((DevExpress.Utils.AppearanceObject)e).BorderColor = g;
        internal static object GetAppearanceOptions(object e) => ((DevExpress.Utils.AppearanceObject)e).Options;
        internal static void SetUseBackColor(object e, bool g) => ((DevExpress.Utils.AppearanceOptions)e).UseBackColor = g;
        internal static void SetUseBorderColor(object e, bool g) => ((DevExpress.Utils.AppearanceOptions)e).UseBorderColor = g;
        internal static void SetPanelBorderStyle(object e, DevExpress.XtraEditors.Controls.BorderStyles g) => ((PanelControl)e).BorderStyle = g;
        internal static void SetControlBackColor(object e, Color g) => ((Control)e).BackColor = g;
        internal static void SetGroupBoxTabStop(object e, bool g) => ((GroupBox)e).TabStop = g;
        internal static void AddControlClickHandler(object e, object g) => ((Control)e).Click += (EventHandler)g;
        internal static void SetAllowUserToAddRows(object e, bool g) => ((DataGridView)e).AllowUserToAddRows = g;
        internal static void SetAllowUserToDeleteRows(object e, bool g) => ((DataGridView)e).AllowUserToDeleteRows = g;
        internal static void SetAllowUserToResizeRows(object e, bool g) => ((DataGridView)e).AllowUserToResizeRows = g;
        internal static void SetAutoSizeColumnsMode(object e, DataGridViewAutoSizeColumnsMode g) => ((DataGridView)e).AutoSizeColumnsMode = g;
        internal static void SetColumnHeadersHeightSizeMode(object e, DataGridViewColumnHeadersHeightSizeMode g) => ((DataGridView)e).ColumnHeadersHeightSizeMode = g;
        internal static void AddDataGridViewColumns(object e, object g) => ((DataGridViewColumnCollection)e).AddRange((DataGridViewColumn[])g);
        internal static void SetMultiSelect(object e, bool g) => ((DataGridView)e).MultiSelect = g;
        internal static void SetGridReadOnly(object e, bool g) => ((DataGridView)e).ReadOnly = g;
        internal static void SetRowHeadersVisible(object e, bool g) => ((DataGridView)e).RowHeadersVisible = g;
        internal static void SetSelectionMode(object e, DataGridViewSelectionMode g) => ((DataGridView)e).SelectionMode = g;
        internal static void SetShowEditingIcon(object e, bool g) => ((DataGridView)e).ShowEditingIcon = g;
        internal static void SetColumnHeaderText(object e, object g) => ((DataGridViewColumn)e).HeaderText = (string)g;
        internal static void SetDataGridColumnName(object e, object g) => ((DataGridViewColumn)e).Name = (string)g;
        internal static void SetBandReadOnly(object e, bool g) => ((DataGridViewBand)e).ReadOnly = g;
        internal static void SetColumnWidth(object e, int g) => ((DataGridViewColumn)e).Width = g;
        internal static void SetBandVisible(object e, bool g) => ((DataGridViewBand)e).Visible = g;
        internal static void SetControlAutoSize(object e, bool g) => ((Control)e).AutoSize = g;
        internal static void SetControlFont(object e, object g) => ((Control)e).Font = (Font)g;
        internal static Color GetRedColor() => Color.Red;
        internal static void SetControlForeColor(object e, Color g) => ((Control)e).ForeColor = g;
        internal static void SetEditValue(object e, object g) => ((DevExpress.XtraEditors.BaseEdit)e).EditValue = g;
        internal static object GetButtonEditButtons(object e) => ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)e).Buttons;
        internal static void AddEditorButtons(object e, object g) => ((DevExpress.XtraEditors.Controls.EditorButtonCollection)e).AddRange((DevExpress.XtraEditors.Controls.EditorButton[])g);
        internal static void AddCellContentDoubleClickHandler(object e, object g) => ((DataGridView)e).CellContentDoubleClick += (DataGridViewCellEventHandler)g;
        internal static object GetComboBoxColumnItems(object e) => ((DataGridViewComboBoxColumn)e).Items;
        internal static void AddComboBoxCellItems(object e, object g) => ((DataGridViewComboBoxCell.ObjectCollection)e).AddRange((object[])g);
        internal static void SetBandResizable(object e, DataGridViewTriState g) => ((DataGridViewBand)e).Resizable = g;
        internal static void SetTextBoxColumnSortMode(object e, DataGridViewColumnSortMode g) => ((DataGridViewTextBoxColumn)e).SortMode = g;
        internal static void SetGridControlMainView(object e, object g) => ((DevExpress.XtraGrid.GridControl)e).MainView = (DevExpress.XtraGrid.Views.Base.BaseView)g;
        internal static object GetEditorRepositoryItems(object e) => ((DevExpress.XtraEditors.Container.EditorContainer)e).RepositoryItems;
        internal static void AddRepositoryItems(object e, object g) => ((DevExpress.XtraEditors.Repository.RepositoryItemCollection)e).AddRange((DevExpress.XtraEditors.Repository.RepositoryItem[])g);
        internal static object GetGridViewCollection(object e) => ((DevExpress.XtraGrid.GridControl)e).ViewCollection;
        internal static void AddViewRepositoryItems(object e, object g) => ((DevExpress.XtraGrid.Repository.ViewRepositoryCollection)e).AddRange((DevExpress.XtraGrid.Views.Base.BaseView[])g);
        internal static void AddControlMouseDoubleClickHandler(object e, object g) => ((Control)e).MouseDoubleClick += (MouseEventHandler)g;
        internal static object GetColumnViewColumns(object e) => ((DevExpress.XtraGrid.Views.Base.ColumnView)e).Columns;
        internal static void AddGridViewColumns(object e, object g) => ((DevExpress.XtraGrid.Columns.GridColumnCollection)e).AddRange((DevExpress.XtraGrid.Columns.GridColumn[])g);
        internal static void SetViewGridControl(object e, object g) => ((DevExpress.XtraGrid.Views.Base.BaseView)e).GridControl = (DevExpress.XtraGrid.GridControl)g;
        internal static void SetViewName(object e, object g) => ((DevExpress.XtraGrid.Views.Base.BaseView)e).Name = (string)g;
        internal static object GetGridViewBehaviorOptions(object e) => ((DevExpress.XtraGrid.Views.Grid.GridView)e).OptionsBehavior;
        internal static void SetAllowAddRows(object e, DevExpress.Utils.DefaultBoolean g) => ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior)e).AllowAddRows = g;
        internal static void SetAutoPopulateColumns(object e, bool g) => ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior)e).AutoPopulateColumns = g;
        internal static object GetGridViewCustomizationOptions(object e) => ((DevExpress.XtraGrid.Views.Grid.GridView)e).OptionsCustomization;
        internal static void SetAllowColumnMoving(object e, bool g) => ((DevExpress.XtraGrid.Views.Grid.GridOptionsCustomization)e).AllowColumnMoving = g;
        internal static void SetAllowColumnResizing(object e, bool g) => ((DevExpress.XtraGrid.Views.Grid.GridOptionsCustomization)e).AllowColumnResizing = g;
        internal static void SetAllowSort(object e, bool g) => ((DevExpress.XtraGrid.Views.Grid.GridOptionsCustomization)e).AllowSort = g;
        internal static object GetGridViewViewOptions(object e) => ((DevExpress.XtraGrid.Views.Grid.GridView)e).OptionsView;
        internal static void SetShowGroupPanel(object e, bool g) => ((DevExpress.XtraGrid.Views.Grid.GridOptionsView)e).ShowGroupPanel = g;
        internal static void AddViewDoubleClickHandler(object e, object g) => ((DevExpress.XtraGrid.Views.Base.BaseView)e).DoubleClick += (EventHandler)g;
        internal static void SetGridColumnCaption(object e, object g) => ((DevExpress.XtraGrid.Columns.GridColumn)e).Caption = (string)g;
        internal static void SetGridColumnFieldName(object e, object g) => ((DevExpress.XtraGrid.Columns.GridColumn)e).FieldName = (string)g;
        internal static void SetGridColumnName(object e, object g) => ((DevExpress.XtraGrid.Columns.GridColumn)e).Name = (string)g;
        internal static void SetGridColumnVisible(object e, bool g) => ((DevExpress.XtraGrid.Columns.GridColumn)e).Visible = g;
        internal static void SetGridColumnVisibleIndex(object e, int g) => ((DevExpress.XtraGrid.Columns.GridColumn)e).VisibleIndex = g;
        internal static void SetGridColumnEdit(object e, object g) => ((DevExpress.XtraGrid.Columns.GridColumn)e).ColumnEdit = (DevExpress.XtraEditors.Repository.RepositoryItem)g;
        internal static void SetRepositoryItemAutoHeight(object e, bool g) => ((DevExpress.XtraEditors.Repository.RepositoryItem)e).AutoHeight = g;
        internal static void SetRepositoryItemName(object e, object g) => ((DevExpress.XtraEditors.Repository.RepositoryItem)e).Name = (string)g;
        internal static void SetButtonEditTextEditStyle(object e, DevExpress.XtraEditors.Controls.TextEditStyles g) => ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)e).TextEditStyle = g;
        internal static object GetGridColumnOptions(object e) => ((DevExpress.XtraGrid.Columns.GridColumn)e).OptionsColumn;
        internal static void SetColumnAllowEdit(object e, bool g) => ((DevExpress.XtraGrid.Columns.OptionsColumn)e).AllowEdit = g;
        internal static void SetCheckEditCaption(object e, object g) => ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)e).Caption = (string)g;
        internal static void SetButtonUseVisualStyleBackColor(object e, bool g) => ((ButtonBase)e).UseVisualStyleBackColor = g;
        internal static void SetRadioButtonTabStop(object e, bool g) => ((RadioButton)e).TabStop = g;
        internal static void AddCellContentClickHandler(object e, object g) => ((DataGridView)e).CellContentClick += (DataGridViewCellEventHandler)g;
        internal static void SetAutoScaleDimensions(object e, System.Drawing.SizeF g) => ((ContainerControl)e).AutoScaleDimensions = g;
        internal static void SetAutoScaleMode(object e, AutoScaleMode g) => ((ContainerControl)e).AutoScaleMode = g;
        internal static void SetFormClientSize(object e, Size g) => ((Form)e).ClientSize = g;
        internal static object GetFormControls(object e) => ((Control)e).Controls;
        internal static void SetFormBorderStyle(object e, FormBorderStyle g) => ((Form)e).FormBorderStyle = g;
        internal static object GetFormIconOptions(object e) => ((DevExpress.XtraEditors.XtraForm)e).IconOptions;
        internal static void SetIconOptionsShowIcon(object e, bool g) => ((DevExpress.XtraEditors.FormIconOptions)e).ShowIcon = g;
        internal static void SetControlName2(object e, object g) => ((Control)e).Name = (string)g;
        internal static void AddFormClosingHandler(object e, object g) => ((Form)e).FormClosing += (FormClosingEventHandler)g;
        internal static void AddFormLoadHandler(object e, object g) => ((Form)e).Load += (EventHandler)g;
        internal static void EndComponentInit(object e) => ((ISupportInitialize)e).EndInit();
        internal static void ResumeControlLayout(object e, bool g) => ((Control)e).ResumeLayout(g);
        internal static void PerformControlLayout(object e) => ((Control)e).PerformLayout();
        internal static void ResumeFormLayout(object e, bool g) => ((DevExpress.XtraEditors.XtraForm)e).ResumeLayout(g);

        public struct ContactCache
        {
            public string Guid;
            public string QBAccountNumber;
            public string Company;
            public string Contact;
            public string MatchCrit;
        }

        public struct QBAccountCache
        {
            public bool SkipMe;
            public string QBAccountNumber;
            public string Company;
            public string Fullname;
            public string MatchCrit;
            public string Type;
            public string ParentGuid;
        }
    }
}
