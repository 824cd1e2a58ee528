/*
 * A modal dialog where the user names an item, picks its ItemType and chooses income and expense
 * accounts from Metadata.ArAccounts. The caller sets Metadata and ItemName before showing it. Load
 * truncates the name, fills the combos and selects the first item type, which raises
 * cmbItemType_SelectedIndexChanged to rebuild the expense list for that type. Select checks that
 * all three values are non-empty, copies them into the public properties and returns OK, while
 * Cancel closes without copying anything.
 */
using System;
using System.Linq;
using DorleTro.Shared.Metadata;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DorleTro.Shared.Items;

namespace QBImportTable.Forms
{
    public partial class AccountSelectorForm : DevExpress.XtraEditors.XtraForm
    {
        public MetadataConfigItem Metadata { get; set; }
        public string IncomeAccountName { get; set; }
        public string ExpenseAccountName { get; set; }
        public string ItemName { get; set; }
        public ItemType ItemType { get; set; }

        public AccountSelectorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null or empty input is returned as is, and otherwise the first maxLength characters are
        /// kept; for example, a 40-character name with maxLength 31 becomes 31 characters, while a
        /// 10-character name is unchanged.
        /// </summary>
        public string Truncate(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Substring(0, Math.Min(value.Length, maxLength));
        }

        private void AccountSelectorForm_Load(object sender, EventArgs e)
        {
            // Thirty-one matches the MaxLength of tbItemName, so a longer preset name is cut the
            // same way typing would limit it.
            ItemName = Truncate(ItemName, 31);
            tbItemName.Text = ItemName;

            if (this.Metadata != null && this.Metadata.ArAccounts != null)
            {
                this.Metadata.ArAccounts.Where(x => x.AccountType == ArAccountType.Income).ForEach(a => this.cmbIncomeAccounts.Properties.Items.Add(a));
            }
            if (this.Metadata != null && this.Metadata.ArAccounts != null)
            {
                // This unfiltered list is short-lived, because the item type selection below
                // clears and refills it.
                this.Metadata.ArAccounts.ForEach(a => this.cmbExpenseAccounts.Properties.Items.Add(a));
            }

            foreach (ItemType itemType in Enum.GetValues(typeof(ItemType)))
            {
                cmbItemType.Properties.Items.Add(itemType.ToString());
            }
            // Moving from no selection to index 0 raises SelectedIndexChanged, so the expense list
            // and enabled states come from the handler.
            cmbItemType.SelectedIndex = 0;

            if (cmbIncomeAccounts.Properties.Items.Count > 0)
            {
                cmbIncomeAccounts.SelectedIndex = 0;
            }
            if (cmbExpenseAccounts.Properties.Items.Count > 0)
            {
                cmbExpenseAccounts.SelectedIndex = 0;
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            var incomeAccountName = (string)cmbIncomeAccounts.Text;
            var expenseAccountName = (string) cmbExpenseAccounts.Text;
            string itemName = (string)tbItemName.Text;

            if (string.IsNullOrEmpty(incomeAccountName))
            {
                System.Windows.Forms.MessageBox.Show("Please select an income account.", "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(expenseAccountName))
            {
                System.Windows.Forms.MessageBox.Show("Please select an expense account.", "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(itemName))
            {
                System.Windows.Forms.MessageBox.Show("Please enter an item name.", "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            ItemName = itemName;
            // The index maps back to the enum only while ItemType values run 0, 1, 2 and so on, in
            // the order Load added them.
            ItemType = (ItemType)cmbItemType.SelectedIndex;
            IncomeAccountName = incomeAccountName;
            ExpenseAccountName = expenseAccountName;

            // Setting DialogResult on a form shown modally closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No properties are copied here, so the caller sees only the values it set, plus the
            // ItemName truncated in Load.
            this.Close();
        }

        private void cmbItemType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first stops repeated type changes from adding duplicate accounts.
            cmbExpenseAccounts.EditValue = "";
            cmbExpenseAccounts.Properties.Items.Clear();

            // Indices 0, 6 and 7 enable both combos with all accounts; 1 and 2 disable the expense
            // combo; 3 and 8 disable both; 4 and 5 list only Expense-type accounts. Any other
            // index leaves the list empty and the enabled states as they were.
            switch (cmbItemType.SelectedIndex)
            {
                case 0:
                case 6:
                case 7:
                    cmbIncomeAccounts.Enabled = true;
                    cmbExpenseAccounts.Enabled = true;
                    lblAccountName.Text = "Expense Account";
                    if (this.Metadata != null && this.Metadata.ArAccounts != null)
                    {
                        this.Metadata.ArAccounts.ForEach(a => this.cmbExpenseAccounts.Properties.Items.Add(a));
                    }
                    break;

                case 1:
                case 2:
                    cmbIncomeAccounts.Enabled = true;
                    cmbExpenseAccounts.Enabled = false;
                    lblAccountName.Text = "Expense Account";
                    if (this.Metadata != null && this.Metadata.ArAccounts != null)
                    {
                        this.Metadata.ArAccounts.ForEach(a => this.cmbExpenseAccounts.Properties.Items.Add(a));
                    }
                    break;

                case 3:
                case 8:
                    cmbIncomeAccounts.Enabled = false;
                    cmbExpenseAccounts.Enabled = false;
                    lblAccountName.Text = "Expense Account";
                    if (this.Metadata != null && this.Metadata.ArAccounts != null)
                    {
                        this.Metadata.ArAccounts.ForEach(a => this.cmbExpenseAccounts.Properties.Items.Add(a));
                    }
                    break;

                case 4:
                case 5:
                    cmbIncomeAccounts.Enabled = true;
                    cmbExpenseAccounts.Enabled = true;
                    // The doubled ampersand shows as a single "&" in the label.
                    lblAccountName.Text = "Income && Expense Account(s)";
                    if (this.Metadata != null && this.Metadata.ArAccounts != null)
                    {
                        this.Metadata.ArAccounts.Where(x => x.AccountType == ArAccountType.Expense).ForEach(a => this.cmbExpenseAccounts.Properties.Items.Add(a));
                    }
                    break;
            }

            // When no account matched, nothing is selected, so Select rejects the empty expense
            // text.
            if (cmbExpenseAccounts.Properties.Items.Count > 0)
            {
                cmbExpenseAccounts.SelectedIndex = 0;
            }
        }
    }
}
