namespace Act4Quote
{
    partial class ManageTemplates
    {
    }
}
