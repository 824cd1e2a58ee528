// Stand-in for the Act! UI host (Act.UI): the views the main window shows. Each view is a control
// named after its kind; a detail view holds the record's tabs in "ctlDetailContainer" /
// "tabControl", where plug-ins add their own tabs.
using System;
using System.Windows.Forms;

namespace Act.UI
{
    public interface IView
    {
        void RefreshView();
    }

    public interface IContactView : IView
    {
    }

    public interface IContactDetailView : IContactView
    {
    }

    public interface IContactListView : IContactView
    {
    }

    public interface ICompanyDetailView : IView
    {
    }

    public interface IGroupDetailView : IView
    {
    }

    public interface IOpportunityViewBase : IView
    {
    }

    public interface IOpportunityView : IOpportunityViewBase
    {
    }

    public interface IOpportunityDetailView : IOpportunityViewBase
    {
    }

    public delegate void ViewEventHandler(object sender, ViewEventArgs e);

    public partial class ViewEventArgs : EventArgs
    {
        public ViewEventArgs(IView view)
        {
            View = view;
        }

        public IView View { get; private set; }
    }

    /// <summary>
    /// A view of the main window: a panel named after the view, showing the current record's name.
    /// </summary>
    public abstract partial class ViewBase : UserControl, IView
    {
        private readonly Label caption;

        protected ViewBase(ActApplication application, string viewName)
        {
            Application = application;
            Name = viewName;
            caption = new Label { Name = "lblCaption", Dock = DockStyle.Top, Height = 24 };
            Controls.Add(caption);
            RefreshView();
        }

        protected ActApplication Application { get; private set; }

        protected abstract string RecordCaption();

        public virtual void RefreshView()
        {
            caption.Text = RecordCaption();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A record's detail view: its caption and its tabs.
    /// </summary>
    public abstract partial class DetailViewBase : ViewBase
    {
        protected DetailViewBase(ActApplication application, string viewName)
            : base(application, viewName)
        {
            Panel container = new Panel { Name = "ctlDetailContainer", Dock = DockStyle.Fill };
            TabControl tabs = new TabControl { Name = "tabControl", Dock = DockStyle.Fill };
            tabs.TabPages.Add(new TabPage("Notes") { Name = "tabNotes" });
            tabs.TabPages.Add(new TabPage("History") { Name = "tabHistory" });
            container.Controls.Add(tabs);
            Controls.Add(container);
            container.BringToFront();
        }

        public TabControl Tabs
        {
            get { return (TabControl)Controls["ctlDetailContainer"].Controls["tabControl"]; }
        }
    }

    public partial class ContactDetailView : DetailViewBase, IContactDetailView
    {
        public ContactDetailView(ActApplication application)
            : base(application, "ContactDetailView")
        {
        }

        protected override string RecordCaption()
        {
            return Application.ApplicationState.CurrentContact == null ? "" : Application.ApplicationState.CurrentContact.FullName;
        }
    }

    public partial class ContactListView : ViewBase, IContactListView
    {
        public ContactListView(ActApplication application)
            : base(application, "ContactListView")
        {
        }

        protected override string RecordCaption()
        {
            return Application.ApplicationState.CurrentContactList == null ? "" : Application.ApplicationState.CurrentContactList.Count + " contacts";
        }
    }

    public partial class CompanyDetailView : DetailViewBase, ICompanyDetailView
    {
        public CompanyDetailView(ActApplication application)
            : base(application, "CompanyDetailView")
        {
        }

        protected override string RecordCaption()
        {
            return Application.ApplicationState.CurrentCompany == null ? "" : Application.ApplicationState.CurrentCompany.ID.ToString();
        }
    }

    public partial class OpportunityDetailView : DetailViewBase, IOpportunityDetailView
    {
        public OpportunityDetailView(ActApplication application)
            : base(application, "OpportunityDetailView")
        {
        }

        protected override string RecordCaption()
        {
            return Application.ApplicationState.CurrentOpportunity == null ? "" : Application.ApplicationState.CurrentOpportunity.ID.ToString();
        }
    }

    public partial class OpportunityListView : ViewBase, IOpportunityView
    {
        public OpportunityListView(ActApplication application)
            : base(application, "OpportunityListView")
        {
        }

        protected override string RecordCaption()
        {
            return Application.ApplicationState.CurrentOpportunities == null ? "" : Application.ApplicationState.CurrentOpportunities.Count + " opportunities";
        }
    }

    /// <summary>
    /// The views by name, as RefreshView names them.
    /// </summary>
    public static partial class Views
    {
        public static IView Create(string viewName, ActApplication application)
        {
            switch (viewName)
            {
                case "ContactDetailView": return new ContactDetailView(application);
                case "ContactListView": return new ContactListView(application);
                case "CompanyDetailView": return new CompanyDetailView(application);
                case "OpportunityDetailView": return new OpportunityDetailView(application);
                case "OpportunityListView": return new OpportunityListView(application);
                default: return null;
            }
        }
    }
}
