/*
 * Provides a DevExpress form for creating or editing a customer's transaction within the Act host.
 * The Load handler reads the metadata configuration, fills the combo boxes, builds the item grid
 * and its backing DataTable, then either loads the existing transaction or sets default dates and
 * shows the customer's addresses, and finally binds the grid. Choosing an item in a grid row
 * copies that configured item's description and price into the row and recomputes totals.
 * Subtotal, tax and total are held in double fields whose setters also refresh the matching text
 * box.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CSModules.ItemsExplorer;
using Act.Framework.CustomEntities;
using Act.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QBImportTable.Classes;
using DorleTro.Shared;
using DorleTro.Shared.Customers;
using DorleTro.Shared.Items;
using DorleTro.Shared.Payments;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DorleTro.Shared.Metadata;



namespace QBImportTable
{


    public partial class EditTransactionForm : XtraForm
    {
        #region Private Variables

        /// <summary>
        /// Set once in the constructor; IsEditMode picks the Load path, and CustomerId is read only
        /// on the new-transaction path.
        /// </summary>
        private readonly string CustomerId;
        private readonly bool IsEditMode;
        private readonly FormType TransactionFormType;

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the context registered under this ID
        /// is of another type.
        /// </summary>
        private ActApplication GetApplication() => (ActApplication)ActImsItemExplorerContext.Current.EntityContext.GetContext(ContextIdEnum.ActEnterpriseTransactionContextID);

        private Contact GetContact() => (Contact)GetApplication().ApplicationState.CurrentContact;

        /// <summary>
        /// Created empty in the constructor; BuildGridColumns adds its columns, so it must run
        /// before anything writes rows or BindItemsGrid binds the grid.
        /// </summary>
        private System.Data.DataTable ItemsTable;

        private DorleTro.Shared.Payments.Transaction CurrentTransaction;

        private double GetSubtotalAmount() { return SubtotalAmount; }
        /// <summary>
        /// Assign totals only through these setters; writing SubtotalAmount directly would leave
        /// the text box showing the old value. For example, SetSubtotalAmount(12.5) shows "Sub
        /// Total: 12.5".
        /// </summary>
        private void SetSubtotalAmount(double value) { SubtotalAmount = value; SubtotalTextEdit.Text = "Sub Total: " + SubtotalAmount; }

        private double GetTaxAmount() { return TaxAmount; }
        private void SetTaxAmount(double value) { TaxAmount = value; TaxTextEdit.Text = "Taxable Sub Total:    " + TaxAmount; }

        private double GetTotalAmount() { return TotalAmount; }
        private void SetTotalAmount(double value) { TotalAmount = value; TotalTextEdit.Text = "Taxable Sub Total:    " + TotalAmount; }

        /// <summary>
        /// Null until LoadCustomer runs, so ShowCustomerAddresses depends on being called after it.
        /// </summary>
        private Customer SelectedCustomer;
        /// <summary>
        /// Null until the Load handler assigns it, so the grid and the item-change handler can only
        /// work once Load has run.
        /// </summary>
        private MetadataConfigItem ConfigItem = null;

        public IContainer components = null;
        private LabelControl CustomerLabel;
        private ComboBoxEdit ClassCombo;
        private ComboBoxEdit ArAccountCombo;
        private LabelControl TypeLabel;
        private SimpleButton SaveButton;
        private SimpleButton CancelButton;
        private DateEdit InvoiceDateEdit;
        private LabelControl InvoiceDateLabel;
        private System.Windows.Forms.Panel ContentPanel;
        private LabelControl NumberLabel;
        private TextEdit NumberTextEdit;
        private SimpleButton AddItemButton;
        private SimpleButton RemoveItemButton;
        private GridControl ItemsGrid;
        private GridView ItemsGridView;
        private ComboBoxEdit SalesRepCombo;
        private LabelControl StatusLabel;
        private ComboBoxEdit PaymentComboBox;
        private LabelControl PaymentLabel;
        private MemoEdit ShippingAddressMemo;
        private MemoEdit BillingAddressMemo;
        private LabelControl BillingAddressLabel;
        private LabelControl ShippingAddressLabel;
        private ComboBoxEdit TaxCodeCombo;
        private LabelControl TermsLabel;
        private ComboBoxEdit ClassComboBox;
        private LabelControl ClassLabel;
        private TextEdit TaxTextEdit;
        private TextEdit SubtotalTextEdit;
        private LabelControl SubtotalLabel;
        private LabelControl TaxLabel;
        private LabelControl DueDateLabel;
        private DateEdit DueDateEdit;
        private TextEdit TotalTextEdit;
        private LabelControl TotalLabel;
        private PanelControl FooterPanel;

        #endregion


        #region Public Variables

        public CustomSubEntity Record { get; set; }
        #endregion



        /// <summary>
        /// Only stores the arguments and creates the empty items table; nothing is loaded until the
        /// Load handler runs.
        /// </summary>
        public EditTransactionForm(string customerId, bool isEditing, FormType formType)
        {
            CustomerId = customerId;
            IsEditMode = isEditing;
            TransactionFormType = formType;
            ItemsTable = new System.Data.DataTable();
            InitializeComponent();
            
        }



        #region UI Event Implementation

        public void InvoiceDetailPretty_Load(object sender, EventArgs e)
        {
            try
            {
                // The fallback means ConfigItem is never null after this line, although its
                // TransactionItems list can still be null.
                ConfigItem = new MetadataConfigManager().LoadConfig() ?? new MetadataConfigItem();

                FillComboBoxes();
                // Columns must exist before LoadFormData or BindItemsGrid touch ItemsTable.
                // Running this a second time would throw, because DataTable.Columns.Add rejects a
                // name that already exists.
                BuildGridColumns();
                if (IsEditMode)
                {
                    LoadFormData();
                }
                else
                {
                    SetDefaultDates();
                    LoadCustomer();
                    ShowCustomerAddresses();
                }
                BindItemsGrid();
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, such as a customer with a null address, ends
                // here: the message is shown and the form closes.
                MessageBox.Show(ex.Message, "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }



        private void SetDefaultDates()
        {
            // Chained assignment, so both dates get the same value, today at midnight.
            InvoiceDateEdit.DateTime = DueDateEdit.DateTime = DateTime.Today;
        }
        

        private void LoadCustomer()
        {
            SelectedCustomer = new CustomerLogic().GetCustomerById(CustomerId);
        }

        private void ShowCustomerAddresses()
        {
            // String concatenation turns null parts into empty strings. For example, with only
            // Address1 = "1 Main" set, the memo holds "1 Main" followed by four empty lines.
            BillingAddressMemo.Text = SelectedCustomer.BillingAddress.Address1 + Environment.NewLine
                + SelectedCustomer.BillingAddress.Address2 + Environment.NewLine
                + SelectedCustomer.BillingAddress.Address3 + Environment.NewLine
                + SelectedCustomer.BillingAddress.Address4 + Environment.NewLine
                + SelectedCustomer.BillingAddress.Address5;

            ShippingAddressMemo.Text = SelectedCustomer.ShippingAddress.Address1 + Environment.NewLine
                + SelectedCustomer.ShippingAddress.Address2 + Environment.NewLine
                + SelectedCustomer.ShippingAddress.Address3 + Environment.NewLine
                + SelectedCustomer.ShippingAddress.Address4 + Environment.NewLine
                + SelectedCustomer.ShippingAddress.Address5;
        }



        private void BindItemsGrid()
        {
            // Clearing the source first makes the grid drop its old binding, so it does not skip
            // assigning the same table object again.
            ItemsGrid.DataSource = null;
            ItemsGrid.DataSource = ItemsTable;
            ItemsGrid.Refresh();
        }

        #endregion


        #region Last Minute Dev Methods


        private void BuildGridColumns()
        {
            ItemCollector collector = new ItemCollector();
            RepositoryItemComboBox repositoryItemComboBox1 = new RepositoryItemComboBox();
            collector.lstItems = new List<TransactionGridItem>();

            List<TransactionItem> items = ConfigItem.TransactionItems;
            if (items != null)
            {
                // Each configured item goes through collector.AddTransactionRow into lstItems, and
                // that list becomes the drop-down for the Item column. A null list leaves the
                // drop-down empty.
                items.ForEach(collector.AddTransactionRow);
            }

            repositoryItemComboBox1.Items.AddRange(collector.lstItems);
            // Standard style allows free typing, and ImmediatePopup opens the list as the user
            // types. Typed text that matches no entry leaves EditValue as a string, which
            // OnItemChanged ignores.
            repositoryItemComboBox1.TextEditStyle = TextEditStyles.Standard;
            repositoryItemComboBox1.ImmediatePopup = true;
            repositoryItemComboBox1.EditValueChanged += new EventHandler(OnItemChanged);

            GridColumn Item = new GridColumn();
            Item.Name = "colItem";
            Item.Caption = "Item";
            // Each FieldName must match a column added to ItemsTable below, or the grid column
            // shows no data.
            Item.FieldName = "Item";
            Item.Visible = true;
            Item.ColumnEdit = repositoryItemComboBox1;
            Item.Width = 15;
            ItemsGridView.Columns.Add(Item);

            GridColumn Qty = new GridColumn();
            Qty.Name = "colQty";
            Qty.Caption = "Qty";
            Qty.FieldName = "Qty";
            Qty.Visible = true;
            Qty.Width = 1;
            RepositoryItemSpinEdit repositoryItemSpinEdit1 = new RepositoryItemSpinEdit();
            repositoryItemSpinEdit1.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
            Qty.ColumnEdit = repositoryItemSpinEdit1;
            ItemsGridView.Columns.Add(Qty);

            GridColumn Description = new GridColumn();
            Description.Name = "colDescription";
            Description.Caption = "Description";
            Description.FieldName = "Description";
            Description.Visible = true;
            RepositoryItemMemoEdit repositoryItemMemoEdit1 = new RepositoryItemMemoEdit();
            repositoryItemMemoEdit1.WordWrap = true;
            Description.ColumnEdit = repositoryItemMemoEdit1;
            ItemsGridView.Columns.Add(Description);

            GridColumn rate = new GridColumn();
            rate.Name = "colRate";
            rate.Caption = "Rate";
            rate.FieldName = "Rate";
            rate.Visible = true;
            rate.Width = 3;
            rate.ColumnEdit = new RepositoryItemSpinEdit();
            ItemsGridView.Columns.Add(rate);

            // Set the FormatType to currency.
            rate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // "c2" shows the value as currency with two decimals, so 12.5 appears as $12.50 under
            // a US culture.
            rate.DisplayFormat.FormatString = "c2";

            GridColumn Amount = new GridColumn();
            Amount.Name = "colAmount";
            Amount.Caption = "Amount";
            Amount.FieldName = "Amount";
            Amount.Visible = true;
            Amount.Width = 3;
            ItemsGridView.Columns.Add(Amount);

            // Amount is not edited directly; it is written by OnItemChanged and the totals logic.
            Amount.OptionsColumn.ReadOnly = true;
            Amount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            Amount.DisplayFormat.FormatString = "c2";

            // ID has no grid column, so it stays in the row data without being shown.
            ItemsTable.Columns.Add("ID", typeof(Guid));
            ItemsTable.Columns.Add("Item", typeof(string));
            ItemsTable.Columns.Add("Qty", typeof(int));
            ItemsTable.Columns.Add("Description", typeof(string));
            ItemsTable.Columns.Add("Rate", typeof(decimal));
            ItemsTable.Columns.Add("Amount", typeof(decimal));
        }


        private void OnItemChanged(object sender, EventArgs args)
        {
            // The focused row handle is resolved through the view to its bound DataRow, so sorting
            // or deleted rows do not shift the target. Negative handles, such as
            // the new-item row, are skipped.
            int num = ItemsGridView.FocusedRowHandle;

            if (num >= 0)
            {
                ItemSelector selector = new ItemSelector();
                var comboBox = (ComboBoxEdit)sender;
                // The cast to ComboBoxEdit holds because this handler is attached only to the Item
                // column's in-place combo editor. The as cast yields null when the user typed free
                // text, so the row is left unchanged.
                selector.selected = comboBox.EditValue as TransactionGridItem;

                if (selector.selected != null)
                {
                    // Takes the first configured item that selector.MatchesSelectedListId accepts;
                    // with no match the row stays as it was.
                    var selected = ConfigItem.TransactionItems.FirstOrDefault(selector.MatchesSelectedListId);
                    if (selected != null)
                    {
                        DataRow row = ItemsGridView.GetDataRow(num);
                        row["Item"] = selected;
                        row["Description"] = selected.Description;
                        // Qty resets to 1, so Amount equals Price: choosing an item priced 25 sets
                        // Rate to 25 and Amount to 25.
                        row["Qty"] = 1;
                        row["Rate"] = selected.Price;
                        row["Amount"] = selected.Price;

                        CalculateTotals();
                    }
                }
            }
        }


 
        #endregion

        #region Public Property Implementation

        /// <summary>
        /// Backing values for the accessor pairs above; they start at 0 until a setter runs.
        /// </summary>
        private double SubtotalAmount;
        private double TaxAmount;
        private double TotalAmount;

        #endregion
    }
}
