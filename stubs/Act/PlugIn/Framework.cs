// Stand-in for the Act! SDK (Act.Framework): the session members the 003 plug-in calls beyond the
// base - its company and group lookups, the activity types, sales processes, preferences kept in
// the database file, the features the database's edition has, the OLE DB connection string of the
// database and the opportunity table's configuration.
namespace Act.Framework
{
    using System;
    using Act.Framework.Activities;
    using Act.Framework.Companies;
    using Act.Framework.Groups;
    using Act.Framework.Opportunities;
    using Act.Framework.Features;
    using Act.Framework.Preferences;

    public partial class ActFramework
    {
        internal CompanyList CurrentCompanyLookup;
        internal GroupList CurrentGroupLookup;

        public ActivityTypeManager Activities
        {
            get { RequireStore(); return new ActivityTypeManager(this); }
        }

        public StageManager StageManager
        {
            get { RequireStore(); return new StageManager(this); }
        }

        public PreferenceManager Preferences
        {
            get { RequireStore(); return new PreferenceManager(this); }
        }

        public FeatureManager Features
        {
            get { RequireStore(); return new FeatureManager(this); }
        }

        /// <summary>The OLE DB connection string of the database (its file, as the data source).</summary>
        public string CurrentACTOLEDB2
        {
            get
            {
                ActStore store = RequireStore();
                return "Provider=ACTOLEDB2.1;Data Source=" + System.IO.Path.GetFullPath(store.Path) + ";User ID=" + (CurrentUser == null ? "" : CurrentUser.Name) + ";Initial Catalog=" + store.Name;
            }
        }

        public DatabaseConfiguration Configuration
        {
            get { RequireStore(); return new DatabaseConfiguration(this); }
        }
    }

    /// <summary>The tables' descriptions.</summary>
    public partial class DatabaseConfiguration
    {
        private readonly ActFramework framework;

        internal DatabaseConfiguration(ActFramework framework)
        {
            this.framework = framework;
        }

        public Act.Framework.Entities.EntityManager OpportunitiesEntityDescriptor
        {
            get { return framework.Opportunities; }
        }
    }
}

namespace Act.Framework.Preferences
{
    /// <summary>The preferences kept in the database file (its &lt;Preferences&gt; element).</summary>
    public partial class PreferenceManager
    {
        internal PreferenceManager(ActFramework framework)
        {
            UserPreferencesDB = new DatabasePreferences(framework);
        }

        public DatabasePreferences UserPreferencesDB { get; private set; }
    }

    public partial class DatabasePreferences
    {
        private readonly ActFramework framework;

        internal DatabasePreferences(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The preference's value, or null when the file has none.</summary>
        public object GetDBPreference(string name)
        {
            string value;
            return framework.RequireStore().Preferences.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>Sets the preference and saves the file.</summary>
        public void SetUpdateGlobalPreferences(string name, string value)
        {
            ActStore store = framework.RequireStore();
            store.Preferences[name] = value;
            store.Save();
        }
    }
}

namespace Act.Framework.Features
{
    /// <summary>
    /// The features of the database's edition. A feature is on unless the file's preference
    /// "Feature.&lt;name&gt;" is "false".
    /// </summary>
    public partial class FeatureManager
    {
        public const string DataExchange_ExportToExcel_ListViewsOnly = "DataExchange_ExportToExcel_ListViewsOnly";

        private readonly ActFramework framework;

        internal FeatureManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public bool IsFeatureEnabled(string feature)
        {
            string value;
            return !(framework.RequireStore().Preferences.TryGetValue("Feature." + feature, out value)
                && string.Equals(value, "false", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
