namespace QBImportTable
{
    public partial class CreateInvoice
    {
        // The contact fields the address labels read the city and the postal code from.
        private Act.Framework.Contacts.ContactFieldDescriptor QTAAz6ANDD;
        private Act.Framework.Contacts.ContactFieldDescriptor u6V2Hivp3c;
    }
}
