namespace QBImportTable
{
    public partial class CreateInvoice
    {
        // The contact fields the address labels read the city and the postal code from.
        private Act.Framework.Contacts.ContactFieldDescriptor cityField;
        private Act.Framework.Contacts.ContactFieldDescriptor postalCodeField;
    }
}
