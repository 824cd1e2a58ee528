// Stand-in for the Act! UI host (Act.UI.LayoutDesigner): the layout files of each record type and
// the current layout. A layout file is a text file the plug-in may copy and change; its kind comes
// from its extension (.cly contact, .mly company, .gly group, .oly opportunity).
using System.Collections.Generic;
using System.IO;

namespace Act.UI.LayoutDesigner
{
    public enum LayoutType
    {
        Contact,
        Company,
        Group,
        Opportunity,
        Detail,
        CompanyInfo,
    }

    public partial class LayoutFileInfo
    {
        public string fileName;

        public LayoutType layoutType;

        public static LayoutFileInfo CreateLayoutFileInfo(string fileName)
        {
            LayoutType type;
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".mly": type = LayoutType.Company; break;
                case ".gly": type = LayoutType.Group; break;
                case ".oly": type = LayoutType.Opportunity; break;
                default: type = LayoutType.Contact; break;
            }
            return new LayoutFileInfo { fileName = fileName, layoutType = type };
        }
    }
}

namespace Act.UI
{
    using System.Collections.Generic;
    using System.IO;
    using Act.UI.LayoutDesigner;

    public partial class UILayoutDesignerManager
    {
        private readonly ActApplication application;
        private readonly Dictionary<LayoutType, LayoutFileInfo> current = new Dictionary<LayoutType, LayoutFileInfo>();

        internal UILayoutDesignerManager(ActApplication application)
        {
            this.application = application;
        }

        /// <summary>
        /// The layout files found in the database's folder.
        /// </summary>
        public List<LayoutFileInfo> AvailableLayouts { get; private set; } = new List<LayoutFileInfo>();

        public LayoutFileInfo GetCurrentLayout(LayoutType type)
        {
            LayoutFileInfo layout;
            return current.TryGetValue(type, out layout) ? layout : null;
        }

        public void SetCurrentLayout(LayoutFileInfo layout)
        {
            if (application.ApplicationState.ChangeLayout(layout))
                current[layout.layoutType] = layout;
        }

        public void RefreshAvailableLayouts()
        {
            AvailableLayouts = new List<LayoutFileInfo>();
            if (application.Datapath == null || !Directory.Exists(application.Datapath))
                return;
            foreach (string file in Directory.GetFiles(application.Datapath))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".cly" || ext == ".mly" || ext == ".gly" || ext == ".oly")
                    AvailableLayouts.Add(LayoutFileInfo.CreateLayoutFileInfo(file));
            }
        }

        public void RefreshLayoutLists()
        {
            RefreshAvailableLayouts();
        }

        /// <summary>
        /// Adds the page to the tabs of the detail view on show.
        /// </summary>
        public void AddTabToCurrentLayout(System.Windows.Forms.TabPage tabPage)
        {
            DetailViewBase view = application.CurrentView as DetailViewBase;
            if (view != null && !view.Tabs.TabPages.Contains(tabPage))
                view.Tabs.TabPages.Add(tabPage);
        }
    }
}
