using Act.Framework;
using Act.Framework.Contacts;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        /// <summary>
        /// The sales rep field under the name the sync code uses; the same field as fd_Rep.
        /// </summary>
        public ContactFieldDescriptor RepFieldDescriptor
        {
            get { return fd_Rep; }
            set { fd_Rep = value; }
        }

        /// <summary>
        /// True when a contact holding this QuickBooks id is already marked primary.
        /// </summary>
        public bool IsPrimaryContact(string qbId)
        {
            return DoesCustomerHavePrimaryContact(qbId);
        }

        /// <summary>
        /// What a lookup engine is bound with: the session's framework.
        /// </summary>
        public ActFramework LookupSchema
        {
            get { return ActFwk; }
        }
    }
}
