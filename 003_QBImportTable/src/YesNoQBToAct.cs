namespace QBImportTable
{
    /// <summary>
    /// Confirmation QBCore shows before the contact data sync runs (QuickBooks to Act!): the Act! to
    /// QuickBooks confirmation with its own message and caption. Yes returns DialogResult.Yes, No returns
    /// DialogResult.No.
    /// </summary>
    public partial class YesNoQBToAct : YesNoActToQB
    {
        public YesNoQBToAct()
        {
            this.lbl_Message.Text = "The customer data of QuickBooks will be written to Act! and replace the contact data there. Do you want to continue?";
            this.Name = "YesNoQBToAct";
            this.Text = "QuickBooks to Act!";
        }
    }
}
