using System;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI;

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

        /// <summary>
        /// The Act! window the session runs in.
        /// </summary>
        public ActApplication UIApp
        {
            get { return ActApplication.Current; }
        }

        /// <summary>
        /// The contacts of the Act! window's current lookup.
        /// </summary>
        public ContactList CurrentContactList
        {
            get { return UIApp?.ApplicationState.CurrentContactList; }
        }

        /// <summary>
        /// Raised for the sales tabs when a custom table is selected or changed in the Act! window;
        /// nothing in this library raises them.
        /// </summary>
        public event EventHandler TableSelected;
        public event EventHandler TableModified;

        /// <summary>
        /// The helper bound to an Act! window: the plug-in's tabs reach the helper through the
        /// current application.
        /// </summary>
        public static explicit operator ActHelper(ActApplication application)
        {
            return Instance;
        }
    }
}
