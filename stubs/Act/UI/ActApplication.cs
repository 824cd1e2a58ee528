// Stand-in for the Act! UI host (Act.UI): the main window the plug-ins live in. It logs on to a
// database file through the Framework stand-in, holds the current records, the tool and menu
// strips the plug-ins look up by name ("ActToolStrip", "ActMenuStrip"), the explorer bar
// ("view_parent_panel") and the view panel, shows views and raises the application's events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Act.Framework;
using Infragistics.Win.UltraWinExplorerBar;

namespace Act.UI
{
    /// <summary>
    /// A plug-in of the host: loaded with the main window, unloaded when it closes.
    /// </summary>
    public interface IPlugin
    {
        void OnLoad(ActApplication app);

        void OnUnLoad();
    }

    public delegate void CommandHandler(string command);

    public enum RegisterType
    {
        Replace,
        UseMethodName,
    }

    public partial class ActDatabaseInfo
    {
        public ActDatabaseInfo(string hostName, string databaseName)
        {
            HostName = hostName;
            DatabaseName = databaseName;
        }

        public string HostName { get; private set; }

        public string DatabaseName { get; private set; }
    }

    public partial class ActApplication : Form
    {
        private readonly Dictionary<string, CommandHandler> commands = new Dictionary<string, CommandHandler>();
        private readonly Panel viewPanel;
        private IView currentView;

        public ActApplication()
        {
            Instance = this;
            Name = "ActApplication";
            Text = "Act!";
            Size = new Size(1024, 768);
            ActFramework = new ActFramework();
            ApplicationState = new ActApplicationState(this);
            UILookupManager = new UILookupManager(this);
            UIContactManager = new Contacts.UIContactManager(this);
            UICompanyManager = new UICompanyManager(this);
            UIGroupManager = new UIGroupManager(this);
            UIOpportunityManager = new Opportunities.UIOpportunityManager(this);
            UILayoutDesignerManager = new UILayoutDesignerManager(this);
            InstallationFolder = AppDomain.CurrentDomain.BaseDirectory;

            viewPanel = new Panel { Name = "ViewPanel", Dock = DockStyle.Fill };
            UltraExplorerBar explorer = new UltraExplorerBar { Name = "view_parent_panel", Dock = DockStyle.Left, Width = 180 };
            ToolStrip toolStrip = new ToolStrip { Name = "ActToolStrip", Dock = DockStyle.Top };
            MenuStrip menuStrip = new MenuStrip { Name = "ActMenuStrip", Dock = DockStyle.Top };
            Controls.Add(viewPanel);
            Controls.Add(explorer);
            Controls.Add(toolStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            ExplorerBar = explorer;
            Explorer = new Core.Explorer();
            Explorer.CommandBarCollection.Add(new Core.CommandBar("Act!Toolbar", toolStrip, Core.CommandBarType.ToolBar, false));
            Explorer.CommandBarCollection.Add(new Core.CommandBar("Act!MainMenu", menuStrip, Core.CommandBarType.MenuBar, false));
            MenuBar = new Core.Explorer();
            MenuBar.CommandBarCollection.Add(new Core.CommandBar("Standard", toolStrip, Core.CommandBarType.ToolBar, false));
        }

        /// <summary>
        /// The main window of this process (the last one created).
        /// </summary>
        public static ActApplication Instance { get; private set; }

        public static ActApplication Current
        {
            get { return Instance; }
        }

        public ActFramework ActFramework { get; private set; }

        public ActApplicationState ApplicationState { get; private set; }

        public ActApplicationState State
        {
            get { return ApplicationState; }
        }

        /// <summary>
        /// The explorer bar on the window's left ("view_parent_panel").
        /// </summary>
        public UltraExplorerBar ExplorerBar { get; private set; }

        /// <summary>
        /// The window's command bars: the tool bar ("Standard") and the menu bar.
        /// </summary>
        public Core.Explorer Explorer { get; private set; }

        /// <summary>
        /// The bars by their tool bar names ("Standard").
        /// </summary>
        public Core.Explorer MenuBar { get; private set; }

        /// <summary>
        /// The server and name of the database logged on to.
        /// </summary>
        public ActDatabaseInfo Database
        {
            get { return new ActDatabaseInfo(ActFramework.CurrentHost, ActFramework.CurrentDatabase); }
        }

        public UILookupManager UILookupManager { get; private set; }

        public Contacts.UIContactManager UIContactManager { get; private set; }

        public UICompanyManager UICompanyManager { get; private set; }

        public UIGroupManager UIGroupManager { get; private set; }

        public Opportunities.UIOpportunityManager UIOpportunityManager { get; private set; }

        public UILayoutDesignerManager UILayoutDesignerManager { get; private set; }

        /// <summary>
        /// The folder the host is installed in.
        /// </summary>
        public string InstallationFolder { get; set; }

        /// <summary>
        /// The database file logged on to: its name and folder.
        /// </summary>
        public string BookName { get; private set; }

        public string Datapath { get; private set; }

        public bool isMDI
        {
            get { return IsMdiContainer; }
        }

        public bool IsRunning()
        {
            return !IsDisposed && ActFramework.IsLoggedOn;
        }

        /// <summary>
        /// The session's managers, as the views reach them.
        /// </summary>
        public ActContext Context
        {
            get { return new ActContext(ActFramework); }
        }

        public ApplicationWindow ApplicationWindow
        {
            get { return new ApplicationWindow(this); }
        }

        public event EventHandler CustomEntityDescriptorAdded;

        public event EventHandler CustomEntityDescriptorRemoved;

        /// <summary>
        /// Tells the plug-ins a custom table was added to or removed from the database.
        /// </summary>
        public void OnCustomEntityDescriptorsChanged(bool added)
        {
            (added ? CustomEntityDescriptorAdded : CustomEntityDescriptorRemoved)?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler AfterLogon;

        public event EventHandler BeforeLogoff;

        /// <summary>
        /// Logs on to the database file, as Act!'s logon dialog does, then tells the plug-ins.
        /// </summary>
        public void LogOn(string padFile, string userName, string password)
        {
            ActFramework.LogOn(padFile, userName, password);
            BookName = Path.GetFileName(padFile);
            Datapath = Path.GetDirectoryName(Path.GetFullPath(padFile));
            AfterLogon?.Invoke(this, EventArgs.Empty);
        }

        public void LogOff()
        {
            BeforeLogoff?.Invoke(this, EventArgs.Empty);
            ShowView(null);
            ActFramework.LogOff();
        }

        #region Commands

        public void RegisterCommandHandler(string urn, CommandHandler handler, RegisterType registerType)
        {
            if (registerType == RegisterType.Replace || !commands.ContainsKey(urn))
                commands[urn] = handler;
        }

        public void RemoveCommandHandler(string urn)
        {
            commands.Remove(urn);
        }

        public bool RegisterCommand(string urn, CommandHandler handler, RegisterType registerType)
        {
            if (registerType != RegisterType.Replace && commands.ContainsKey(urn))
                return false;
            commands[urn] = handler;
            return true;
        }

        public void RevokeCommand(string urn)
        {
            commands.Remove(urn);
        }

        /// <summary>
        /// Runs the handler registered for the command, as a menu or toolbar click does; false when
        /// none is registered.
        /// </summary>
        public bool ExecuteCommand(string urn)
        {
            CommandHandler handler;
            if (!commands.TryGetValue(urn, out handler))
                return false;
            handler(urn);
            return true;
        }

        public bool IsCommandRegistered(string urn)
        {
            return commands.ContainsKey(urn);
        }

        #endregion

        #region Views

        public event ViewEventHandler ViewLoaded;

        public event ViewEventHandler CViewLoaded;

        public event EventHandler CurrentViewLoaded;

        public event EventHandler CurrentViewChanged;

        public event EventHandler CurrentContactChanged;

        public event EventHandler CurrentCompanyChanged;

        public event EventHandler CompanyChanged;

        public IView CurrentView
        {
            get { return currentView; }
        }

        public IView ActiveView
        {
            get { return currentView; }
        }

        public string CurrentViewName
        {
            get { return currentView == null ? "" : currentView.ToString(); }
        }

        /// <summary>
        /// The record the current view shows.
        /// </summary>
        public object ActiveItem
        {
            get
            {
                if (currentView is ICompanyDetailView)
                    return ApplicationState.CurrentCompany;
                if (currentView is IOpportunityDetailView)
                    return ApplicationState.CurrentOpportunity;
                return ApplicationState.CurrentContact;
            }
        }

        public Act.Framework.Contacts.Contact ActiveContact
        {
            get { return ApplicationState.CurrentContact; }
        }

        /// <summary>
        /// Puts the view in the view panel and raises the view events.
        /// </summary>
        public void ShowView(IView view)
        {
            viewPanel.Controls.Clear();
            currentView = view;
            Control control = view as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                viewPanel.Controls.Add(control);
            }
            CurrentViewChanged?.Invoke(this, EventArgs.Empty);
            if (view == null)
                return;
            ViewEventArgs args = new ViewEventArgs(view);
            ViewLoaded?.Invoke(this, args);
            CViewLoaded?.Invoke(this, args);
            CurrentViewLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the view of that name again (a new view of the same kind, on the current record).
        /// </summary>
        public void RefreshView(string viewName)
        {
            IView view = Views.Create(viewName, this);
            if (view != null)
                ShowView(view);
            else
                currentView?.RefreshView();
        }

        internal void OnCurrentContactChanged()
        {
            CurrentContactChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnCurrentCompanyChanged()
        {
            CurrentCompanyChanged?.Invoke(this, EventArgs.Empty);
            CompanyChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}

namespace Act.UI
{
    public partial class ActContext
    {
        private readonly ActFramework framework;

        internal ActContext(ActFramework framework)
        {
            this.framework = framework;
        }

        public Act.Framework.Contacts.ContactManager ContactManager
        {
            get { return framework.Contacts; }
        }

        public Act.Framework.CustomEntities.CustomEntityManager EntityManager
        {
            get { return framework.CustomEntities; }
        }

        public Act.Framework.PickLists.PickListManager PickListManager
        {
            get { return framework.PickLists; }
        }
    }

    /// <summary>
    /// The main window as the views see it: showing a set of contacts.
    /// </summary>
    public partial class ApplicationWindow
    {
        private readonly ActApplication application;

        internal ApplicationWindow(ActApplication application)
        {
            this.application = application;
        }

        public void ShowContactList()
        {
            application.UIContactManager.ShowListView();
        }

        public void ShowContacts(Act.Framework.Contacts.ContactList contacts)
        {
            application.UIContactManager.ShowContactList(contacts);
        }
    }
}
