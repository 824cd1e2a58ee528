namespace QBImportTable.CustomForms
{
    /// <summary>
    /// Reactivation dialog QBCore opens when the licence expires within 31 days: the Import window's
    /// licence dialog (Licensing) under its own name and caption. Nothing here grants a licence.
    /// </summary>
    public partial class QBActivationForm : Licensing
    {
        public QBActivationForm()
        {
            this.Name = "QBActivationForm";
            this.Text = "Reactivate License";
        }
    }
}
