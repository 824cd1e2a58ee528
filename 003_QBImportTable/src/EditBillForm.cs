using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Newtonsoft.Json;
using QBImportTable.Classes;
using DorleTro.API.Manager;
using DorleTro.Shared.Customers;
using DorleTro.Shared.Metadata;
using DorleTro.Shared.Payments;

namespace QBImportTable
{
    public partial class EditBillForm : XtraForm
    {
        private string _id;
        private readonly string _customerId;
        private bool _saveItems = false;
        private DataTable _dataTable;
        private DataTable _dataTableTransLines;

        public Transaction ConvertedTransaction { get; set; }
        public Act.Framework.CustomEntities.CustomSubEntity Record { get; set; }
        private Act.UI.ActApplication ActApplication => this.UIApplication as Act.UI.ActApplication;
        public Act.Framework.Contacts.Contact Contact { get; set; }
        private Customer _customerRecord;
        private MetadataConfigItem _settingsConfig;
        private double _balance = 0.00;
        private double _subTotalValue;
        private double _amountDueValue;
        private double _taxTotalValue;

        /// <summary>
        /// Assign through this property rather than the backing field, so the text box stays in
        /// step. The text uses the current culture's default double format with no rounding, e.g.
        /// 12.5 shows as "12.5".
        /// </summary>
        private double _subTotal
        {
            get { return _subTotalValue; }
            set
            {
                _subTotalValue = value;
                txtSubTotal.Text = string.Format("{0}", _subTotalValue);
            }
        }

        /// <summary>
        /// Same rule as _subTotal: setting the value also rewrites txtAmountDue.
        /// </summary>
        private double _amountDue
        {
            get { return _amountDueValue; }
            set
            {
                _amountDueValue = value;
                txtAmountDue.Text = string.Format("{0}", _amountDueValue);
            }
        }

        /// <summary>
        /// Same rule as _subTotal: setting the value also rewrites txtTaxTotal.
        /// </summary>
        private double _taxTotal
        {
            get { return _taxTotalValue; }
            set
            {
                _taxTotalValue = value;
                txtTaxTotal.Text = string.Format("{0}", _taxTotalValue);
            }
        }

        private ConfigItem _initSettings;
        private List<TransactionGridItem> _accountsList;

        private Transaction _transaction;

        private Dictionary<string, double> _billAmountDue = new Dictionary<string, double>();

        private LabelControl labelControl1;
        private ComboBoxEdit comboBoxEdit1;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private DateEdit txtBillInvoiceDate;
        private LabelControl labelControl2;
        private Panel panel1;
        private LabelControl labelControl3;
        private TextEdit textEdit1;
        private SimpleButton simpleButton3;
        private SimpleButton simpleButton4;
        private GridControl gridBill;
        private GridView gridViewBill;
        private ComboBoxEdit comboBoxEdit2;
        private LabelControl labelControl4;
        private MemoEdit memoAddress;
        private LabelControl labelControl5;
        private TextEdit txtSubTotal;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private DateEdit txtDueDate;
        private TextEdit txtTaxTotal;
        private LabelControl labelControl8;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private TextEdit txtAmountDue;
        private LabelControl labelControl9;
        private Panel panel2;
        private LabelControl labelControl10;
        private SimpleButton simpleButton5;
        private PopupMenu popupMenu1;
        private BarButtonItem barButtonItem1;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private System.ComponentModel.IContainer components;
        private BarButtonItem barButtonItem2;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private XtraTabPage xtraTabPage2;
        private TextEdit textEdit2;
        private SimpleButton simpleButton6;
        private SimpleButton simpleButton7;
        private GridControl gridTransLines;
        private GridView gridViewTransLines;

        /// <summary>
        /// The tables are created before InitializeComponent, so they exist before any bindings or
        /// handlers use them. isEditing is kept as _saveItems.
        /// </summary>
        public EditBillForm(string customerId, bool isEditing)
        {
            _customerId = customerId;
            _saveItems = isEditing;
            _dataTable = new DataTable();
            _dataTableTransLines = new DataTable();
            InitializeComponent();
        }

        #region

        public void InvoiceDetailPretty_Load(object sender, EventArgs e)
        {
            // All control setup waits for the form's Load event instead of running in the
            // constructor.
            SetUpControls();
        }

        private void SetFonts()
        {
            // Each date editor gets its own call to FontHelper.DefaultFont.
            txtBillInvoiceDate.Font = FontHelper.DefaultFont();
            txtDueDate.Font = FontHelper.DefaultFont();
        }

        #endregion
        #region Set up data

        /// <summary>
        /// Retrieves the customer information based on a given Id.
        /// </summary>
        /// <exception cref="Exception">Thrown when the Id argument is null or when the customer is not found.</exception>
        private void GetCustomer()
        {
            // Check if the Id argument is null or empty
            if (string.IsNullOrEmpty(_customerId))
            {
                // Callers get a plain Exception, so a missing id and a missing customer can only
                // be told apart by the message.
                throw new Exception("Id argument can not be null.");
            }

            // Get the customer record based on the Id
            _customerRecord = (Customer)_settingsConfig.GetConfigEntityById(ConfigHelper.SearchByCustomer, _customerId);

            // Check if the customer record is null
            if (_customerRecord == null)
            {
                // A lookup that returns null stops setup here instead of leaving _customerRecord
                // empty for later steps.
                throw new Exception($"No customer found with id: {_customerId}");
            }
        }

        /// <summary>
        /// Assigns values to various controls based on the information in the Contact object.
        /// </summary>
        private void SetUpAddress()
        {
            // Check if the Contact object is not null
            if (Contact != null)
            {
                // Get the billing address of the customer record
                FillAddress(Contact, _customerRecord.BillingAddress);
            }
        }

        /// <summary>
        /// Fills the given address from the Contact fields and shows it in the address box.
        /// </summary>
        private void FillAddress(Act.Framework.Contacts.Contact contact, Address address)
        {
            // A new Address made here is local only. The customer record's BillAddress stays null,
            // and the values are only shown in the memo.
            if (address == null)
            {
                address = new Address();
            }

            // Set the values of the Address fields from the Contact object
            // Using the Map Field Descriptors to get the corresponding values for each address field
            address.Address1 = ActHelper.Instance.MapFD_BillA1?.GetValue(contact)?.ToString();
            address.Address2 = ActHelper.Instance.MapFD_BillA2?.GetValue(contact)?.ToString();
            address.Address3 = ActHelper.Instance.MapFD_BillA3?.GetValue(contact)?.ToString();
            address.Address4 = ActHelper.Instance.MapFD_BillA4?.GetValue(contact)?.ToString();
            address.Address5 = ActHelper.Instance.MapFD_BillA5?.GetValue(contact)?.ToString();

            // The five parts are always joined in order, one per line, with blank lines kept for
            // empty parts.
            memoAddress.Text = address.Address1 + Environment.NewLine
                + address.Address2 + Environment.NewLine
                + address.Address3 + Environment.NewLine
                + address.Address4 + Environment.NewLine
                + address.Address5;
        }
        #endregion
        #region set up the Address UI with data binding

        /// <summary>
        /// Sets up the data binding for the controls on the form, to synchronize the displayed data with the corresponding data source.
        /// </summary>
        private void SetControlDataBinding()
        {
            // Create a BindingSource to wrap the _dataTable and allow easy data binding to controls
            var source = new BindingSource(_dataTable, "");

            // Clearing the source first makes the grid rebind and rebuild its view, even when the
            // same table is assigned again.
            gridBill.DataSource = null;
            gridBill.DataSource = source;

            // Create a BindingSource to wrap the _dataTableTransLines and allow easy data binding to controls
            var Recsource = new BindingSource(_dataTableTransLines, "");

            // This grid is cleared first for the same reason as the bill grid.
            gridTransLines.DataSource = null;
            gridTransLines.DataSource = Recsource;
        }

        #endregion

        #region Add Columns To Grid

        /// <summary>
        /// Adds a new GridColumn to the specified GridView control.
        /// </summary>
        /// <param name="view">The GridView control where the column will be added.</param>
        /// <param name="columnName">The name of the column to be added.</param>
        /// <param name="caption">The caption or display text for the new column.</param>
        /// <param name="width">The width of the new column. Set to -1 to use default width.</param>
        private void AddColumn(GridView view, string columnName, string caption, int width)
        {
            int position;
            var columns = view.Columns;
            var newColumn = new GridColumn();
            newColumn.Name = columnName;
            newColumn.Caption = caption;
            newColumn.FieldName = columnName;
            newColumn.Visible = true;

            // Add returns the index of the new column, and that index is used to set the width.
            position = columns.Add(newColumn);
            // Only -1 or lower keeps the grid's default width. A width of 0 is applied as given.
            if (width > -1)
            {
                view.Columns[position].Width = width;
            }
        }

        /// <summary>
        /// Adds a new combo box GridColumn to the specified GridView with the given name, caption, list of items, and width.
        /// </summary>
        /// <param name="view">The GridView to which the column should be added.</param>
        /// <param name="columnName">The name of the new GridColumn.</param>
        /// <param name="caption">Not used; the column caption is taken from typeName.</param>
        /// <param name="typeName">The caption or display text for the new GridColumn.</param>
        /// <param name="items">The list of TransactionGridItem objects representing the values for the GridColumn.</param>
        /// <param name="width">The width of the new GridColumn. If not specified or less than 0, the default width will be used.</param>
        private void AddColumn(GridView view, string columnName, string caption, string typeName, List<TransactionGridItem> items, int width)
        {
            RepositoryItemComboBox repositoryItemComboBox = new RepositoryItemComboBox();
            // Point(int) takes the low 16 bits as X and the high 16 bits as Y, so 300 gives a
            // minimum popup size of 300 by 0.
            repositoryItemComboBox.PopupFormMinSize = new System.Drawing.Size(new System.Drawing.Point(300));
            repositoryItemComboBox.TextEditStyle = TextEditStyles.Standard;
            repositoryItemComboBox.AllowNullInput = DefaultBoolean.True;
            repositoryItemComboBox.NullText = "";
            // This later assignment replaces the Standard style set above. The cell can only be
            // picked from the list, not typed into.
            repositoryItemComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
            repositoryItemComboBox.Items.AddRange(items);
            // Sorting orders the items by their display text, so the blank entry's place follows
            // that order rather than the order it was added in.
            repositoryItemComboBox.Sorted = true;


            int position = view.Columns.Add(new GridColumn()
            {
                Name = columnName,
                Caption = typeName,
                FieldName = columnName,
                Visible = true,
                ColumnEdit = repositoryItemComboBox
            });

            // Same width rule as the plain column: any value from 0 up overrides the default.
            if (width > -1)
            {
                view.Columns[position].Width = width;
            }
        }

        /// <summary>
        /// Adds a new column of a lookup edit repository item to the specified GridView control.
        /// </summary>
        /// <param name="view">The GridView control where the column will be added.</param>
        /// <param name="columnName">The name of the column to be added.</param>
        /// <param name="caption">The caption or display text for the new column.</param>
        /// <param name="items">The list of items to populate the lookup edit repository item.</param>
        /// <param name="width">The width of the new column. Set to -1 to use default width.</param>
        private void AddColumn(GridView view, string columnName, string caption, List<TransactionGridItem> items, int width)
        {
            RepositoryItemLookUpEdit repositoryItemLookUpEdit = new RepositoryItemLookUpEdit();
            // The lookup column's field name is columnName, so columnName must match a property of
            // TransactionGridItem for the popup to show values.
            repositoryItemLookUpEdit.Columns.Add(new LookUpColumnInfo(columnName, caption));
            repositoryItemLookUpEdit.DataSource = items;
            repositoryItemLookUpEdit.PopupFormMinSize = new System.Drawing.Size(new System.Drawing.Point(300));
            repositoryItemLookUpEdit.TextEditStyle = TextEditStyles.Standard;
            repositoryItemLookUpEdit.AllowNullInput = DefaultBoolean.True;
            repositoryItemLookUpEdit.NullText = "";
            // Typed text filters the popup to entries that begin with it.
            repositoryItemLookUpEdit.PopupFilterMode = PopupFilterMode.StartsWith;
            // The popup is sorted by its first and only column, the one added above.
            repositoryItemLookUpEdit.SortColumnIndex = 0;


            int position = view.Columns.Add(new GridColumn()
            {
                Name = columnName,
                Caption = caption,
                FieldName = columnName,
                Visible = true,
                ColumnEdit = repositoryItemLookUpEdit
            });

            if (width > -1)
            {
                view.Columns[position].Width = width;
            }
        }

        /// <summary>
        /// Converts a list of objects of a generic type to a list of TransactionGridItem objects.
        /// </summary>
        /// <typeparam name="T">The type of the input objects.</typeparam>
        /// <param name="inputList">The list of objects to be converted.</param>
        /// <returns>A list of TransactionGridItem objects.</returns>
        private List<TransactionGridItem> ConvertToTransactionGridItemList<T>(List<T> inputList)
        {
            // The result list is created before the null check, so callers always get a list and
            // never null.
            List<TransactionGridItem> result = new List<TransactionGridItem>();
            if (inputList == null)
            {
                return result;
            }
         
            // A blank entry with a fresh Id but no ListId or Number always goes first, so each
            // list offers an empty choice. A null input returns an empty list without this entry.
            result.Add(new TransactionGridItem()
            {
                Id = Guid.NewGuid(),
               
            });
           
            // Items that are not ArAccount, TaxCode or CustomerDto are still added, keeping
            // TransactionGridItem's default Id, ListId and Number.
            foreach (T item in inputList)
            {
                TransactionGridItem gridItem = new TransactionGridItem();
                if (item is ArAccount account)
                {
                    // A fresh Guid is made on every conversion, so Ids are not stable between
                    // calls. ListId is the value that ties a row to its source item.
                    gridItem.Id = Guid.NewGuid();
                    gridItem.ListId = account.ListId;
                    gridItem.Number = account.Name;
                }
                else if (item is TaxCode taxCode)
                {
                    gridItem.Id = Guid.NewGuid();
                    gridItem.ListId = taxCode.ListId;
                    gridItem.Number = taxCode.Name;
                }
                else if (item is CustomerDto customer)
                {
                    gridItem.Id = Guid.NewGuid();
                    gridItem.ListId = customer.ListId;
                    gridItem.Number = customer.Name;
                }
               
                result.Add(gridItem);
            }

            return result;
        }
        #endregion
    }
}
