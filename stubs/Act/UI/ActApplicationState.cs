// Stand-in for the Act! UI host (Act.UI): the current records of the main window and the layout
// events.
using System;
using System.ComponentModel;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;
using Act.UI.LayoutDesigner;

namespace Act.UI
{
    public partial class ActApplicationState
    {
        public delegate void LayoutChangingHandler(LayoutFileInfo layoutFileInfo, CancelEventArgs e);

        public delegate void LayoutChangeHandler(LayoutFileInfo layoutFileInfo);

        private readonly ActApplication application;
        private Contact currentContact;
        private Company currentCompany;

        internal ActApplicationState(ActApplication application)
        {
            this.application = application;
        }

        public Contact CurrentContact
        {
            get { return currentContact; }
            set
            {
                currentContact = value;
                application.OnCurrentContactChanged();
            }
        }

        public Company CurrentCompany
        {
            get { return currentCompany; }
            set
            {
                currentCompany = value;
                application.OnCurrentCompanyChanged();
            }
        }

        public Opportunity CurrentOpportunity { get; set; }

        public OpportunityList CurrentOpportunities { get; set; }

        /// <summary>
        /// The contacts of the current lookup.
        /// </summary>
        public ContactList CurrentContactList { get; private set; }

        /// <summary>
        /// The same, as the lookups pass it with the lookup they came from (which changes nothing
        /// here).
        /// </summary>
        public void SetCurrentContactList(ContactList contacts, object lookup)
        {
            SetCurrentContactList(contacts);
        }

        public void SetCurrentContactList(ContactList contacts)
        {
            CurrentContactList = contacts;
            if (contacts != null && contacts.Count > 0)
                CurrentContact = contacts[0];
        }

        public event LayoutChangingHandler LayoutChanging;

        public event LayoutChangeHandler LayoutChanged;

        public event LayoutChangeHandler LayoutLoaded;

        /// <summary>
        /// Makes the layout the current one, as choosing it in the layout list does.
        /// </summary>
        internal bool ChangeLayout(LayoutFileInfo layout)
        {
            CancelEventArgs args = new CancelEventArgs();
            LayoutChanging?.Invoke(layout, args);
            if (args.Cancel)
                return false;
            LayoutChanged?.Invoke(layout);
            LayoutLoaded?.Invoke(layout);
            return true;
        }
    }
}
