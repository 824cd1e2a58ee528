// Stand-in for the Act! UI host (Act.UI): the UI managers that show lookups, lists and records in
// the main window.
using Act.Framework.Contacts;
using Act.Framework.Opportunities;

namespace Act.UI
{
    public partial class UILookupManager
    {
        private readonly ActApplication application;

        internal UILookupManager(ActApplication application)
        {
            this.application = application;
        }

        /// <summary>
        /// Makes the contacts the current lookup.
        /// </summary>
        public void LookupContacts(ContactList contacts)
        {
            application.ApplicationState.SetCurrentContactList(contacts);
        }

        /// <summary>
        /// Makes the contacts the current lookup and shows them: one in its detail view, more in
        /// the list view.
        /// </summary>
        public void LookupContactsAndShowView(ContactList contacts)
        {
            LookupContacts(contacts);
            application.RefreshView(contacts != null && contacts.Count == 1 ? "ContactDetailView" : "ContactListView");
        }
    }
}

namespace Act.UI.Contacts
{
    public partial class UIContactManager
    {
        private readonly ActApplication application;

        internal UIContactManager(ActApplication application)
        {
            this.application = application;
        }

        public void ShowContactList(ContactList contacts)
        {
            application.ApplicationState.SetCurrentContactList(contacts);
            ShowListView();
        }

        public void ShowListView()
        {
            application.RefreshView("ContactListView");
        }

        public void ShowContact(Contact contact)
        {
            application.ApplicationState.CurrentContact = contact;
            ShowDetailView();
        }

        public void ShowDetailView()
        {
            application.RefreshView("ContactDetailView");
        }
    }
}

namespace Act.UI
{
    public partial class UICompanyManager
    {
        private readonly ActApplication application;

        internal UICompanyManager(ActApplication application)
        {
            this.application = application;
        }

        public void ShowDetailView()
        {
            application.RefreshView("CompanyDetailView");
        }

        /// <summary>
        /// Shows the companies of the current lookup (the list of the contacts' companies).
        /// </summary>
        public void ShowListView()
        {
            application.RefreshView("CompanyDetailView");
        }

        public void ShowCompanyList()
        {
            ShowListView();
        }
    }
}

namespace Act.UI
{
    public partial class UIGroupManager
    {
        private readonly ActApplication application;

        internal UIGroupManager(ActApplication application)
        {
            this.application = application;
        }

        /// <summary>
        /// Shows the contacts of the current lookup as the group list.
        /// </summary>
        public void ShowListView()
        {
            application.RefreshView("ContactListView");
        }

        public void ShowGroupList()
        {
            ShowListView();
        }
    }
}

namespace Act.UI.Opportunities
{
    public partial class UIOpportunityManager
    {
        private readonly ActApplication application;

        internal UIOpportunityManager(ActApplication application)
        {
            this.application = application;
        }

        public void ShowOpportunity(Opportunity opportunity)
        {
            application.ApplicationState.CurrentOpportunity = opportunity;
            application.RefreshView("OpportunityDetailView");
        }

        public void ShowListView()
        {
            application.RefreshView("OpportunityListView");
        }
    }
}
