/*
 * Adds a contact string and a parent identifier to the members inherited from QbItemBase; both are
 * plain get/set fields with no checks.
 */
namespace DorleTro.Shared.Metadata
{
    /// <summary>
    /// Represents a customer.
    /// </summary>
    public class CustomerDto : QbItemBase
    {
        private string contact;

        // <summary>
        // Contact.
        // </summary>
        public string Contact
        {
            get => contact;
            set => contact = value;
        }

        private string parentId;

        // <summary>
        // Parent.
        // </summary>
        public string ParentId
        {
            get => parentId;
            set => parentId = value;
        }

        /// <summary>
        /// Both added fields start out null.
        /// </summary>
        public CustomerDto()
        {
        }
    }
}
