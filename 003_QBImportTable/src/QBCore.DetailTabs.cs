/*
 * Loads saved QuickBooks field mappings and adds QuickBooks tabs to the contact and company detail
 * layouts. Load_Maps reads the "Integration QuickBooks Settings" pick list, where each item's
 * value holds a setting name and its description holds the stored field reference. It turns each
 * reference into a ContactFieldDescriptor through ConnectToEds and stores it in the matching
 * static MapFD_ field. Layout-loaded and view-loaded events lead to AddTabToDetailView or
 * AddCompanyTabToDetailView. Each finds the custom sub-entity named by Settings_TableName, locates
 * the view's tab control, and adds "QuickBooks" and "QuickBooks Item" pages through the layout
 * designer. Most failures are caught and ignored.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.PickLists;

namespace QBImportTable
{
    public partial class QBCore : Act.UI.IPlugin
    {

        #region Public Methods

        /// <summary>
        /// Loads the mapped fields from the QuickBooks settings pick lists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Load_Maps()
        {
            // Make sure the settings pick list exists
            try
            {
                // Any exception while fetching the settings pick list or counting its items is
                // treated as the list being absent, and the catch below creates it.
                PickList plist = (PickList)GetPickList(GetPickLists(GetActFramework(_act)), "Integration QuickBooks Settings");

                // The loop has no body, so its only effect is to read the item count, which can
                // raise the exception handled below.
                for (int y = 0; y < GetCollectionBaseCount(GetPickListItems(plist)); y++)
                {
                }
            }
            catch
            {
                // The method returns right after creating the list, so no mappings are loaded on
                // this call and every MapFD_ field keeps its current value until a later call
                // finds the list.
                CreatePickList(GetPickLists(GetActFramework(_act)), PickListType.Text, "Integration QuickBooks Settings");
                return;
            }

            // Get Mapped UDF's which are non Bill To Address type!
            try
            {
                // Custom mappings are matched by substring with String.Contains, and no
                // empty-value check is made here; the per-item catch absorbs whatever the cast or
                // ConnectToEds throws for an item.
                PickList plistSettingsXML = (PickList)GetPickList(GetPickLists(GetActFramework(_act)), "Integration QuickBooks Settings");
                for (int l = 0; l < GetCollectionBaseCount(GetPickListItems(plistSettingsXML)); l++)
                {
                    try
                    {
                        // Both strings start empty so that an item whose value or description
                        // cannot be read falls through every name test below instead of aborting
                        // the loop.
                        string SettingName = "";
                        string SettingValue = "";
                        // The item value is the setting name, and the item description is the
                        // stored reference handed to ConnectToEds.
                        try { SettingName = GetPickListItemValue(GetPickListItemAt(GetPickListItems(plistSettingsXML), l)).ToString(); } catch { }
                        try { SettingValue = (string)GetPickListItemDescription(GetPickListItemAt(GetPickListItems(plistSettingsXML), l)); } catch { }

                        // The tests are independent ifs, not else-ifs, so one item can set several
                        // fields if its name contains more than one key.
                        if (SettingName.Contains("Map_Custom_1"))
                            MapFD_Custom1 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                        if (SettingName.Contains("Map_Custom_2"))
                            MapFD_Custom2 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                        if (SettingName.Contains("Map_Custom_3"))
                            MapFD_Custom3 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                        if (SettingName.Contains("Map_Custom_4"))
                            MapFD_Custom4 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                        if (SettingName.Contains("Map_Custom_5"))
                            MapFD_Custom5 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    }
                    catch { }
                }
            }
            catch { }

            // Get Mapped UDF's which are related to Bill To Address
            PickList plistBillSettings = (PickList)GetPickList(GetPickLists(GetActFramework(_act)), "Integration QuickBooks Settings");

            // This pass is not inside an outer try, so an exception from GetPickList or the item
            // count here propagates to the caller; only per-item failures are swallowed.
            for (int l = 0; l < GetCollectionBaseCount(GetPickListItems(plistBillSettings)); l++)
            {
                try
                {
                    string SettingName = "";
                    string SettingValue = "";
                    try { SettingName = GetPickListItemValue(GetPickListItemAt(GetPickListItems(plistBillSettings), l)).ToString(); } catch { }
                    try { SettingValue = (string)GetPickListItemDescription(GetPickListItemAt(GetPickListItems(plistBillSettings), l)); } catch { }

                    // Bill-to and contact mappings need an exact name and a non-empty value. For
                    // example, an item with value "Map_BillCity" and an empty description leaves
                    // MapFD_BillCity unchanged.
                    if (SettingName.Equals("Map_BillA1") && SettingValue != "")
                        MapFD_BillA1 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_BillA2") && SettingValue != "")
                        MapFD_BillA2 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_BillA3") && SettingValue != "")
                        MapFD_BillA3 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_BillA4") && SettingValue != "")
                        MapFD_BillA4 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_BillA5") && SettingValue != "")
                        MapFD_BillA5 = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_BillCity") && SettingValue != "")
                        MapFD_BillCity = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_BillState") && SettingValue != "")
                        MapFD_BillState = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_BillZip") && SettingValue != "")
                        MapFD_BillZip = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_BillCountry") && SettingValue != "")
                        MapFD_BillCountry = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_Phone") && SettingValue != "")
                        MapFD_Phone = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_Fax") && SettingValue != "")
                        MapFD_Fax = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_AltPhone") && SettingValue != "")
                        MapFD_AltPhone = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_Email") && SettingValue != "")
                        MapFD_Email = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_AltContact") && SettingValue != "")
                        MapFD_AltContact = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_Terms") && SettingValue != "")
                        MapFD_Terms = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_Rep") && SettingValue != "")
                        MapFD_Rep = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_AccountNumber") && SettingValue != "")
                        MapFD_AccountNumber = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                    if (SettingName.Equals("Map_CreditLimit") && SettingValue != "")
                        MapFD_CreditLimit = (ContactFieldDescriptor)ConnectToEds(SettingValue);
                }
                catch { }
            }
        }

        /// <summary>
        /// Convert Byte Array to String
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ByteArrayToString(byte[] arrInput)
        {
            // Writes each byte as two uppercase hex digits in array order. For example, {0x0A,
            // 0xFF} gives "0AFF", and an empty array gives "". A null array throws
            // NullReferenceException at arrInput.Length.
            int i;
            StringBuilder sOutput = new StringBuilder(arrInput.Length);
            for (i = 0; i < arrInput.Length; i++)
            {
                sOutput.Append(arrInput[i].ToString("X2"));
            }
            return sOutput.ToString();
        }

        /// <summary>
        /// Detects the Contact Detail layout and adds tabs to it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddTabToDetailView()
        {
            try
            {
                // Sub-entities are fetched for RecordType.Undefined, and the match below keeps
                // overwriting index, so the last descriptor whose display name equals
                // Settings_TableName wins.
                CustomEntityDescriptor[] cedscs = (CustomEntityDescriptor[])GetCustomSubEntities(GetCustomEntities(GetActFramework(_act)), RecordType.Undefined);
                int index = -1;
                for (int i = 0; i < cedscs.Length; i++)
                {
                    if (GetCustomEntityDisplayName(cedscs[i]).Equals(Settings_TableName)) index = i;
                }
                // Without the QuickBooks table no tabs are added, because both controls are bound
                // to that entity descriptor.
                if (index == -1) return;

                // If no tab control is found this is null, and the TabCount access below throws
                // inside the inner try, which swallows it, so nothing is added.
                TabControl tabACTTabControl = GetTabACTTabControl();

                if (_act != null)
                {
                    // Only a contact detail view qualifies; any other current view leaves the
                    // layout untouched.
                    Act.UI.IContactDetailView cp = GetCurrentView(_act) as Act.UI.IContactDetailView;
                    if (cp != null)
                    {
                        if (index != -1)
                        {
                            try
                            {
                                // Existing tabs are matched by exact title so that repeated layout
                                // loads do not add a second QuickBooks tab.
                                bool QBTab_Exists = false;
                                for (int a = 0; a < tabACTTabControl.TabCount; a++)
                                {
                                    if (tabACTTabControl.TabPages[a].Text.Equals("QuickBooks"))
                                    {
                                        QBTab_Exists = true;
                                        break;
                                    }
                                }

                                if (!QBTab_Exists)
                                {
                                    // QB Tab
                                    try
                                    {
                                        // The page is stored in the shared page field and then
                                        // replaced by the item page below, so afterwards it refers
                                        // to the "QuickBooks Item" page.
                                        page = new TabPage("QuickBooks");
                                        // The contact tab gets TabType.Detail and the current
                                        // Permission value, which are fixed when the control is
                                        // built.
                                        QBTab uct = new QBTab(_act, cedscs[index], QBImportTable.TabType.Detail, Permission);
                                        uct.Dock = DockStyle.Fill;
                                        page.Controls.Add(uct);

                                        // Each created control is also kept in HostedControls
                                        // alongside the layout.
                                        HostedControls.Add(uct);
                                        // Add tab to Contact layout
                                        try
                                        {
                                            // A failure to add the QuickBooks page is shown in a
                                            // message box, and the item tab is still attempted
                                            // afterwards.
                                            AddTabToLayout(GetLayoutDesignerManager(_act), page);
                                        }
                                        catch (System.Exception el) { MessageBox.Show(el.ToString()); }
                                        // Check if Item Tab was already added
                                        for (int a = 0; a < tabACTTabControl.TabCount; a++)
                                        {
                                            if (tabACTTabControl.TabPages[a].Text.Equals("QuickBooks Item"))
                                            {
                                                QBTab_Exists = true;
                                                break;
                                            }
                                        }

                                        // Item tab
                                        page = new TabPage("QuickBooks Item");
                                        // The item tab is added whenever the QuickBooks tab was
                                        // absent. Any exception from its construction or from
                                        // AddTabToLayout is caught by the catch that follows.
                                        QBItemTab uct2 = new QBItemTab(_act, cedscs[index]);
                                        uct2.Dock = DockStyle.Fill;
                                        page.Controls.Add(uct2);
                                        HostedControls.Add(uct2);
                                        AddTabToLayout(GetLayoutDesignerManager(_act), page);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Detects Company Information layout (custom entity) and adds a tab to it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCompanyTabToDetailView()
        {
            try
            {
                // The entity lookup matches AddTabToDetailView: the last sub-entity whose display
                // name equals Settings_TableName is used, and the method returns when there is
                // none.
                CustomEntityDescriptor[] cedscs = (CustomEntityDescriptor[])GetCustomSubEntities(GetCustomEntities(GetActFramework(_act)), RecordType.Undefined);

                int index = -1;
                for (int i = 0; i < cedscs.Length; i++)
                {
                    if (GetCustomEntityDisplayName(cedscs[i]).Equals(Settings_TableName)) index = i;
                }
                if (index == -1) return;

                TabControl tabACTTabControl = GetTabACTTabControl();

                if (_act != null)
                {
                    // Only a company detail view qualifies, and the company tabs use QBCTab and
                    // QBCItemTab.
                    Act.UI.ICompanyDetailView cp = GetCurrentView(_act) as Act.UI.ICompanyDetailView;
                    if (cp != null)
                    {
                        try
                        {
                            // Unlike the contact method, the two titles are checked separately, so
                            // a missing item tab is added even when a "QuickBooks" tab already
                            // exists.
                            bool QBTab_CompanyExists = false;
                            for (int a = 0; a < tabACTTabControl.TabCount; a++)
                            {
                                if (tabACTTabControl.TabPages[a].Text.Equals("QuickBooks"))
                                {
                                    QBTab_CompanyExists = true;
                                    break;
                                }
                            }

                            if (!QBTab_CompanyExists)
                            {
                                // QB Tab
                                TabPage qbPage = new TabPage("QuickBooks");
                                QBCTab uct = new QBCTab(_act, cedscs[index]);
                                uct.Dock = DockStyle.Fill;
                                qbPage.Controls.Add(uct);
                                // Add tab to Company layout
                                AddTabToLayout(GetLayoutDesignerManager(_act), qbPage);
                            }

                            // The tab control is scanned again after the first add, so the item
                            // check sees the current set of tab titles.
                            bool QBTab_CompanyItemExists = false;
                            for (int a = 0; a < tabACTTabControl.TabCount; a++)
                            {
                                if (tabACTTabControl.TabPages[a].Text.Equals("QuickBooks Item"))
                                {
                                    QBTab_CompanyItemExists = true;
                                    break;
                                }
                            }

                            if (!QBTab_CompanyItemExists)
                            {
                                // Item tab
                                TabPage itemPage = new TabPage("QuickBooks Item");
                                QBCItemTab uct2 = new QBCItemTab(_act, cedscs[index]);
                                uct2.Dock = DockStyle.Fill;
                                itemPage.Controls.Add(uct2);
                                AddTabToLayout(GetLayoutDesignerManager(_act), itemPage);
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Gets the tab control on the details view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TabControl GetTabACTTabControl()
        {
            try
            {
                // Follows a fixed path of child controls by name: current view, then
                // "ctlDetailContainer", then "tabControl". ControlCollection's string indexer
                // returns null for an unknown key, so any missing step yields null rather than an
                // exception.
                Control ctlContact = GetCurrentView(_act) as Control;
                if (ctlContact != null)
                {
                    Control ctlDetailContainer = ctlContact.Controls["ctlDetailContainer"];
                    if (ctlDetailContainer != null)
                    {
                        TabControl tcReturn = ctlDetailContainer.Controls["tabControl"] as TabControl;

                        if (tcReturn != null)
                        {
                            return tcReturn;
                        }
                    }
                }
            }
            catch { }

            // Null means the expected child controls were not found or the lookup threw, and
            // callers must handle this result.
            return null;
        }

        /// <summary>
        /// Clears IsSessionOpen when a layout is saved. MarkLayoutDirty below sets the same flag,
        /// so the two handlers together track whether a layout editing session has unsaved changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLayoutSaved(Act.UI.LayoutDesigner.LayoutFileInfo layoutFileInfo)
        {
            IsSessionOpen = false;
        }

        /// <summary>
        /// Sets IsSessionOpen and leaves the CancelEventArgs unchanged, so the event it handles is
        /// never cancelled here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MarkLayoutDirty(Act.UI.LayoutDesigner.LayoutFileInfo layoutFileInfo, System.ComponentModel.CancelEventArgs e)
        {
            IsSessionOpen = true;
        }

        /// <summary>
        /// Events fired on Layout load.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ApplicationState_LayoutLoaded(Act.UI.LayoutDesigner.LayoutFileInfo layoutFileInfo)
        {
            try
            {
                // Detail layouts get the contact tabs and CompanyInfo layouts get the company
                // tabs; any other layout type adds nothing. Both tests run independently, and each
                // target method checks the current view type itself.
                bool ind = (layoutFileInfo.layoutType == Act.UI.LayoutDesigner.LayoutType.Detail);
                if (ind)
                {
                    AddTabToDetailView();
                }

                bool indtype = (layoutFileInfo.layoutType == Act.UI.LayoutDesigner.LayoutType.CompanyInfo);
                if (indtype)
                {
                    AddCompanyTabToDetailView();
                }
            }
            catch { }
        }

        /// <summary>
        /// Event called when view is loaded (this is the Company View)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void actApplication_CViewLoaded(object sender, Act.UI.ViewEventArgs e)
        {
            try
            {
                // Views other than a company detail view are ignored, and the handler stays
                // subscribed until one appears.
                Act.UI.ICompanyDetailView cp = e.View as Act.UI.ICompanyDetailView;
                if (cp != null)
                {
                    // The handler unsubscribes itself before adding tabs, so tabs are added only
                    // for the first company detail view loaded; later loads rely on
                    // ApplicationState_LayoutLoaded.
                    UnsubscribeViewLoaded(_act, new Act.UI.ViewEventHandler(actApplication_CViewLoaded));
                    AddCompanyTabToDetailView();
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the full path of the file named by BypassFileQBtoACT inside the current user's
        /// roaming application data folder, built on each read.
        /// </summary>
        public string BypassPathActToQB
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), BypassFileQBtoACT); }
        }


        #endregion

    }
}
