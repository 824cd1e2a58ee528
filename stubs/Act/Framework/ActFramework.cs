// Stand-in for the Act! SDK (Act.Framework): ActFramework, the session on one Act! database.
// LogOn opens the database file (see ActStore.cs for its format), checks the user and password,
// and makes the managers (Contacts, Companies, CustomEntities, ...) work on that file.
namespace Act.Framework
{
    using System;
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Framework.CustomEntities;
    using Act.Framework.Groups;
    using Act.Framework.Histories;
    using Act.Framework.Opportunities;
    using Act.Framework.PickLists;
    using Act.Framework.Roles;
    using Act.Framework.Users;

    public partial class ActFramework
    {
        internal ActStore Store { get; private set; }

        public ActFramework()
        {
        }

        public bool IsLoggedOn
        {
            get { return Store != null; }
        }

        /// <summary>The user signed on by LogOn.</summary>
        public User CurrentUser { get; private set; }

        /// <summary>
        /// Opens the database held in <paramref name="padFile"/> as <paramref name="userName"/>.
        /// A missing file throws FileNotFoundException; an unknown user or a wrong password throws
        /// InvalidLogonException; either way the framework stays logged off.
        /// </summary>
        public void LogOn(string padFile, string userName, string password)
        {
            ActStore store = ActStore.Open(padFile);
            UserRecord user = store.FindUser(userName);
            if (user == null || !string.Equals(user.Password, password ?? "", StringComparison.Ordinal))
            {
                throw new InvalidLogonException("Logon refused: no such user in this database, or the password does not match.");
            }

            Store = store;
            CurrentUser = new User(this, user);
            Opened(store);
        }

        partial void Opened(ActStore store);

        public void LogOff()
        {
            Store = null;
            CurrentUser = null;
            contacts = null;
            companies = null;
            customEntities = null;
            groups = null;
            opportunities = null;
            products = null;
            histories = null;
            pickLists = null;
            roles = null;
            users = null;
        }

        private ContactManager contacts;
        private CompanyManager companies;
        private CustomEntityManager customEntities;
        private GroupManager groups;
        private OpportunityManager opportunities;
        private ProductManager products;
        private HistoryManager histories;
        private PickListManager pickLists;
        private RoleManager roles;
        private UserManager users;

        public ContactManager Contacts { get { return contacts ?? (contacts = new ContactManager(this)); } }
        public CompanyManager Companies { get { return companies ?? (companies = new CompanyManager(this)); } }
        public CustomEntityManager CustomEntities { get { return customEntities ?? (customEntities = new CustomEntityManager(this)); } }
        public GroupManager Groups { get { return groups ?? (groups = new GroupManager(this)); } }
        public OpportunityManager Opportunities { get { return opportunities ?? (opportunities = new OpportunityManager(this)); } }
        public ProductManager Products { get { return products ?? (products = new ProductManager(this)); } }
        public HistoryManager Histories { get { return histories ?? (histories = new HistoryManager(this)); } }
        public PickListManager PickLists { get { return pickLists ?? (pickLists = new PickListManager(this)); } }
        public RoleManager Roles { get { return roles ?? (roles = new RoleManager(this)); } }
        public UserManager Users { get { return users ?? (users = new UserManager(this)); } }

        /// <summary>The open database; throws when nobody is logged on, as Act! does.</summary>
        internal ActStore RequireStore()
        {
            if (Store == null)
            {
                throw new NotLoggedOnException("Not logged on to an Act! database.");
            }
            return Store;
        }
    }

    /// <summary>Thrown by LogOn for an unknown user or a wrong password.</summary>
    public partial class InvalidLogonException : Exception
    {
        public InvalidLogonException(string message) : base(message)
        {
        }
    }

    /// <summary>Thrown when a manager is used on a framework that is not logged on.</summary>
    public partial class NotLoggedOnException : InvalidOperationException
    {
        public NotLoggedOnException(string message) : base(message)
        {
        }
    }
}
