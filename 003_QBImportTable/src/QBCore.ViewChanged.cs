/*
 * Adds the plugin's toolbars, menu items and tab to the host application's views and keeps them in
 * step as the user moves between views. OnViewChanged is the entry point: each time the view
 * changes it removes two toolbar commands, and on the first contact detail view it does a one-time
 * setup. That setup places the tool strip, loads permissions, adds role-based menu items and
 * prepares the maps, and IsInitialized stops it from running again. The opportunity toolbar is
 * attached once under the IsBusy flag. UpdateToolStripVisibility then shows or hides the two tool
 * strips based on the active view's text.
 */
using QBImportTable.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Application = System.Windows.Forms.Application;
using Act.UI;
using Msg = System.Windows.Forms.MessageBox;
using DevExpress.XtraBars;
using QBImportTable.Forms;
using Act.Framework.Roles;
using Act.UI.Core;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateToolStripVisibility(object sender, EventArgs e)
        {
            // The view text is matched case-sensitively, so "customerdetailview" must appear in
            // lowercase in the view's ToString result; any exception, such as one from a null
            // ActiveView, just leaves the visibility unchanged.
            try
            {
                if (_act.ActiveView.ToString().Contains("customerdetailview") || _act.ActiveView.ToString().Contains("customerlineview"))
                {
                    toolStrip1.Visible = true;
                }
                else
                {
                    toolStrip1.Visible = false;
                }
            }
            catch (Exception) { }

            // This is a separate try block, so a failure while handling toolStrip1 does not stop
            // ts_QSalesData from being updated.
            try
            {
                if (_act.ActiveView.ToString().Contains("salesinvoicedetailview") || _act.ActiveView.ToString().Contains("vendorcreditdetailview"))
                {
                    ts_QSalesData.Visible = true;
                }
                else
                {
                    ts_QSalesData.Visible = false;
                }
            }
            catch (Exception) { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RebuildToolbar()
        {
            // The strip stays hidden after it is placed; UpdateToolStripVisibility decides when to
            // show it.
            toolStrip1.Visible = false;
            int count = _act.Controls.Count;
            int index = -1;

            try
            {
                for (int i = 0; i < count; i++)
                {
                    if (_act.Controls[i].Name == "ActToolStrip")
                    {
                        index = i;
                        break;
                    }
                }
            }
            catch
            {
                Msg.Show("Unable to locate the toolbar.");
            }

            try
            {
                // If the host has no "ActToolStrip", the menu strip's position is used instead; if
                // neither is found, index stays -1 and SetChildIndex moves the strip to the end of
                // the collection.
                if (index == -1)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (_act.Controls[i].Name == "ActMenuStrip")
                        {
                            index = i;
                            break;
                        }
                    }
                }

                _act.Controls.AddRange(new Control[] { toolStrip1 });
                // The new strip takes the found control's position in the host's control
                // collection, which shifts that control one place later.
                _act.Controls.SetChildIndex(toolStrip1, index);
            }
            catch
            {
                Msg.Show("Unable to place the toolbar.");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnViewChanged(object sender, ViewEventArgs e)
        {
            try
            {
                // The same two commands are also removed further down, so they are cleared on
                // every view change whether or not setup runs.
                RemoveMenuItemToolBar("Act!Toolbar.DTP");
                RemoveMenuItemToolBar("Act!Toolbar.QSales");
            }
            catch { }

            IContactDetailView cdv = e.View as IContactDetailView;

            // RebuildToolbar runs only until setup completes, so the strip is added to the host
            // controls just once.
            if (cdv != null && !IsInitialized)
            {
                RebuildToolbar();
            }

            try
            {
                IContactDetailView view = e.View as IContactDetailView;

                if (view != null && !IsInitialized)
                {
                    try
                    {
                        try
                        {
                            // A null permission result becomes an empty PermissionItem, so the
                            // checks below never see null.
                            Permission = (PermissionItem)GetItemPermissions(configItem, _act.ActFramework.CurrentUser.ID) ?? new PermissionItem();

                            // Users without every permission can create invoices only when their
                            // permission list contains 1.
                            if (!HasAllPermissions(Permission))
                                tsmi_CreateInvoice.Enabled = Permission.Permissions.Contains(1);

                            var currentRole = _act.ActFramework.CurrentUser.Role;
                            var roles = _act.ActFramework.Roles;

                            // Admin Rights
                            if (currentRole == roles.Role_Administrator)
                            {
                                AddMenuItem(true, null, "CK_Import", "{checkhistexcel}", CK_Import);
                                AddMenuItem(true, null, "Settings", "{settingsexcel}", OpenSettingsForm);
                                AddMenuItem(false, null, "Installation", "{tabinstallation}", OpenTabInstallForm);
                            }

                            AddMenuItem(true, null, "StartUp", "{startup}", ToolbarToggle);

                            if (currentRole == roles.Role_Administrator || currentRole == roles.Role_Manager)
                            {
                                AddMenuItem(false, null, "LinkWizard", "{linkmanagerexcel}", this.LinkWizard);
                            }

                            if (currentRole == roles.Role_Administrator || currentRole == roles.Role_Manager)
                            {
                                AddMenuItem(false, null, "LinkVendorWizard", "{linkvendorwizardexcel}", this.LinkVendorWizard);
                            }

                            if (currentRole == roles.Role_Administrator)
                            {
                                AddMenuItem(false, null, "InstallationWizard", "{tabinstallationexcel}", this.InstallationWizard);
                            }

                            // The AddOn item appears only when AddOn.exe exists in the folder
                            // returned by ReadRegistryString.
                            if (File.Exists(Path.Combine(ReadRegistryString(), "AddOn.exe")))
                            {
                                AddMenuItem(true, null, "AddOn", "{addon}", OpenAddOn);
                            }
                        }
                        catch (Exception ex) { logger.LogMessage(ex.Message, LogLevel.ERROR); }
                    }
                    catch { }

                    try
                    {
                        AttachToToolbar();
                    }
                    catch { }

                    // An exception here is caught by the outer block, which shows a message and
                    // leaves IsInitialized false, so setup is tried again on the next contact
                    // view.
                    SetupDescriptor();
                    InitializeMaps();
                    LoadCMapper();

                    // The flag is set before the wizard opens, so a wizard failure does not undo
                    // the completed setup.
                    IsInitialized = true;

                    //Installation Wizard
                    try
                    {
                        // The wizard opens at startup until the file at GetDoNotShowPath exists.
                        if (!File.Exists(GetDoNotShowPath()))
                        {
                            var wizard = new InstallationWizard();
                            wizard.ShowDialog();
                            wizard.Dispose();
                        }
                    }
                    catch { }
                }
            }
            catch
            {
                Msg.Show("Unable to prepare the contact view.");
            }

            try
            {
                try
                {
                    RemoveMenuItemToolBar("Act!Toolbar.DTP");
                    RemoveMenuItemToolBar("Act!Toolbar.QSales");
                }
                catch { }

                IOpportunityDetailView editingOpp = e.View as IOpportunityDetailView;
                // IsBusy makes sure the opportunity toolbar is attached only on the first
                // opportunity detail view.
                if (editingOpp != null && IsBusy == false)
                {
                    AttachToToolbarOpp();
                    IsBusy = true;
                }
            }
            catch { }

            // While a session is open, no tab is added to the contact view.
            if (IsSessionOpen)
                return;

            try
            {
                IContactDetailView detailView = e.View as IContactDetailView;
                if (detailView != null)
                {
                    AddTabToDetailView();
                }
            }
            catch { }
        }

        #region Tab Import
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenTabInstallForm(string obj)
        {
            // The form is shown modally and disposed when it closes.
            using (TabInstallForm frm = new TabInstallForm())
            {
                frm.ShowDialog();
            }
        }
        #endregion Tab Import

        #region Settings
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenSettingsForm(string obj)
        {
            using (SettingsForm frm = new SettingsForm())
            {
                frm.ShowDialog();
            }

        }
        #endregion Settings


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveMenuItemToolBar(string urn)
        {
            // The command is unregistered first, then its control is removed from both the main
            // menu and the toolbar; a failed lookup throws to the caller, and OnViewChanged
            // swallows that exception.
            UnregisterCommand(_act, urn);

            CommandBarControl menuControl = _act.Explorer.CommandBars["Act!MainMenu"].Controls[urn];
            // Menu items sit under a parent control, so the removal goes through the control found
            // by GetParentControlURN for this URN.
            _act.Explorer.CommandBars["Act!MainMenu"].Controls[GetParentControlURN(urn)].Controls.Remove(menuControl);

            CommandBarControl toolbarControl = _act.Explorer.CommandBars["Act!Toolbar"].Controls[urn];
            _act.Explorer.CommandBars["Act!Toolbar"].Controls.Remove(toolbarControl);
        }
    }
}
