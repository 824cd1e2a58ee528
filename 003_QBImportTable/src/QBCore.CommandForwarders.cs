/*
 * Gives the rest of the QBCore plugin one-step helpers that each cast loosely typed object
 * arguments to a concrete Act framework, QBFC, WinForms, registry or plugin type and make one
 * call, property read or event change on it. Callers hold only object references and let each
 * helper do the cast, so a wrong runtime type surfaces as an InvalidCastException inside the
 * helper and a null argument as a NullReferenceException at the member access. NoInlining keeps
 * each helper as its own frame instead of letting the JIT fold it into its caller. The QBFC
 * helpers chain in order: create a message set, set its error attribute, append requests, send,
 * then walk the response list down to each detail. The Act helpers read or change entity data
 * before UpdateEntity saves it, and pair each event subscribe with an unsubscribe.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.Opportunities;
using Act.Framework.Roles;
using Act.Framework.Users;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.UI;
using Act.UI.Core;
using Microsoft.Win32;
using QBImportTable.Classes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QBImportTable;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using PrivaNia;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Act.Framework.MutableEntities;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Returns the control's Text boxed as object, so callers cast it back to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        /// <summary>
        /// TabCount is the number of pages in the TabControl's TabPages collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTabCount(object tabControl)
        {
            return ((TabControl)tabControl).TabCount;
        }

        /// <summary>
        /// Returns the application's UILayoutDesignerManager, which AddTabToLayout then takes as
        /// its manager argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutDesignerManager(object application)
        {
            return ((ActApplication)application).UILayoutDesignerManager;
        }

        /// <summary>
        /// Both casts run before anything is added, so a wrong type for either argument leaves the
        /// current layout unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTabToLayout(object manager, object tabPage)
        {
            ((UILayoutDesignerManager)manager).AddTabToCurrentLayout((TabPage)tabPage);
        }

        /// <summary>
        /// Shows the text with just an OK button and blocks the calling thread until the user
        /// closes the box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object text)
        {
            return System.Windows.Forms.MessageBox.Show((string)text);
        }

        /// <summary>
        /// The string indexer matches a direct child by its Name, not its Text, and yields null
        /// when none matches, so callers must check the result before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlByKey(object controls, object key)
        {
            return ((Control.ControlCollection)controls)[(string)key];
        }

        /// <summary>
        /// Unwraps the view carried by a ViewLoaded event argument; args must be a ViewEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventView(object args)
        {
            return ((ViewEventArgs)args).View;
        }

        /// <summary>
        /// Delegate removal matches target and method, so the handler must equal the one given to
        /// SubscribeViewLoaded; removing a handler that was never added does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnsubscribeViewLoaded(object application, object handler)
        {
            ((ActApplication)application).ViewLoaded -= (ViewEventHandler)handler;
        }

        /// <summary>
        /// Returns the folder path boxed as object so it can go straight into CombinePaths as its
        /// first part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpecialFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        /// <summary>
        /// If second is rooted, Path.Combine returns it and drops first; otherwise it joins them
        /// with a separator, so "Data" and "maps.json" give "Data\maps.json" on Windows. A null
        /// part throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePaths(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }

        /// <summary>
        /// Appends a HostQuery to the message set and returns that query; nothing is sent until
        /// SendRequests runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendHostQuery(object request)
        {
            return ((IMsgSetRequest)request).AppendHostQueryRq();
        }

        /// <summary>
        /// Sends every request appended so far in one call and returns the IMsgSetResponse that
        /// GetResponseList unpacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SendRequests(object sessionManager, object request)
        {
            return ((IQBSessionManager)sessionManager).DoRequests((IMsgSetRequest)request);
        }

        /// <summary>
        /// First step of the response walk: the list here, then GetResponseAt, then
        /// GetResponseDetail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResponseList(object response)
        {
            return ((IMsgSetResponse)response).ResponseList;
        }

        /// <summary>
        /// GetAt is zero-based, so a list of two responses is read at indexes 0 and 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResponseAt(object responseList, int index)
        {
            return ((IResponseList)responseList).GetAt(index);
        }

        /// <summary>
        /// Detail is the typed payload as object; for a host query it is what
        /// GetSupportedQbxmlVersions casts to IHostRet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResponseDetail(object response)
        {
            return ((IResponse)response).Detail;
        }

        /// <summary>
        /// Returns the host's list of supported qbXML version strings, read with GetStringCount and
        /// GetStringAt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSupportedQbxmlVersions(object hostRet)
        {
            return ((IHostRet)hostRet).SupportedQBXMLVersionList;
        }

        /// <summary>
        /// Zero-based: a loop runs from 0 to GetStringCount minus one, so a count of 3 gives
        /// indexes 0, 1 and 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStringAt(object list, int index)
        {
            return ((IBSTRList)list).GetAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringCount(object list)
        {
            return ((IBSTRList)list).Count;
        }

        /// <summary>
        /// Reads the sub-entity's contacts in the order set by sortCriteria, which must be a
        /// SortCriteria array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubEntityContacts(object subEntity, object sortCriteria)
        {
            return ((CustomSubEntity)subEntity).GetContacts((SortCriteria[])sortCriteria);
        }

        /// <summary>
        /// The cast needs a DataList&lt;IData&gt; or a subclass of it: generic classes don't vary
        /// by element type, so a list declared with another element type fails here even if its
        /// items implement IData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDataListCount(object list)
        {
            return ((DataList<IData>)list).Count;
        }

        /// <summary>
        /// Reads one contact from a ContactList by position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetContactAt(object contacts, int index)
        {
            return ((ContactList)contacts)[index];
        }

        /// <summary>
        /// Reads the Guid ID of any Act Entity; such IDs are what FindContactsById and
        /// FindOpportunitiesById take.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetEntityId(object entity)
        {
            return ((Entity)entity).ID;
        }

        /// <summary>
        /// ids must be exactly a Guid array; a List&lt;Guid&gt; or an object array fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindContactsById(object manager, object sortCriteria, object ids)
        {
            return ((ContactManager)manager).GetContactsByID((SortCriteria[])sortCriteria, (Guid[])ids);
        }

        /// <summary>
        /// Sets the sub-entity's contacts to the given ContactList; UpdateEntity is the helper that
        /// then calls Update on the entity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSubEntityContacts(object subEntity, object contacts)
        {
            ((CustomSubEntity)subEntity).SetContacts((ContactList)contacts);
        }

        /// <summary>
        /// Calls Update on any MutableEntity, closing edits made through SetSubEntityContacts or
        /// SetEntityField.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEntity(object entity)
        {
            ((MutableEntity)entity).Update();
        }

        /// <summary>
        /// The same element-type rule as GetDataListCount applies to DataList&lt;Policy&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPolicyCount(object policies)
        {
            return ((DataList<Policy>)policies).Count;
        }

        /// <summary>
        /// OpenSubKey(name) opens the subkey read-only and returns null when it doesn't exist, so
        /// the result needs a null check before it goes to GetRegistryValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenRegistrySubKey(object key, object name)
        {
            return ((RegistryKey)key).OpenSubKey((string)name);
        }

        /// <summary>
        /// GetValue returns null for a missing value name, otherwise a boxed value whose type
        /// follows the registry kind, such as string or int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRegistryValue(object key, object name)
        {
            return ((RegistryKey)key).GetValue((string)name);
        }

        /// <summary>
        /// Passes flag straight through to Initialize on the QLicenseManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeLicense(object manager, bool flag)
        {
            ((QLicenseManager)manager).Initialize(flag);
        }

        /// <summary>
        /// Reads IsActivated from the QLicenseManager passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLicenseActivated(object manager)
        {
            return ((QLicenseManager)manager).IsActivated;
        }

        /// <summary>
        /// Takes the same delegate type as SubscribeLicenseDeleted; calling this with a handler
        /// just before subscribing it leaves exactly one copy attached instead of stacking copies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnsubscribeLicenseDeleted(object manager, object handler)
        {
            ((QLicenseManager)manager).LicenseDeleted -= (QLicenseManager.LicenseDeletedEventHandler)handler;
        }

        /// <summary>
        /// Each call adds another copy, and a handler added twice runs twice per event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeLicenseDeleted(object manager, object handler)
        {
            ((QLicenseManager)manager).LicenseDeleted += (QLicenseManager.LicenseDeletedEventHandler)handler;
        }

        /// <summary>
        /// Returns only the message; the stack trace and any inner exception are not carried along.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        /// <summary>
        /// Returns the client object from Import2.SyncApiClient.Instance(), which StoreSessionValue
        /// then configures.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSessionToken()
        {
            return Import2.SyncApiClient.Instance();
        }

        /// <summary>
        /// Reads the user's Guid, the userId argument StoreSessionValue takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetUserId(object user)
        {
            return ((User)user).ID;
        }

        /// <summary>
        /// client must be an Import2.SyncApiClient such as the one from GetSessionToken; value is
        /// cast to string and handed with userId to Configure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StoreSessionValue(object client, object value, Guid userId)
        {
            ((Import2.SyncApiClient)client).Configure((string)value, userId);
        }

        /// <summary>
        /// A Form is a Component, so this also releases a form shown by ShowFormDialog, which
        /// closing a modal form does not dispose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object component)
        {
            ((Component)component).Dispose();
        }

        /// <summary>
        /// Returns whatever LoadConfig yields, boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadConfiguration(object configManager)
        {
            return ((ConfigManager)configManager).LoadConfig();
        }

        /// <summary>
        /// A hidden item keeps its place in its owner's collection and reappears when set back to
        /// true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemVisible(object item, bool visible)
        {
            ((ToolStripItem)item).Visible = visible;
        }

        /// <summary>
        /// Same matching rule as UnsubscribeViewLoaded, here for plain EventHandler delegates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnsubscribeCurrentContactChanged(object application, object handler)
        {
            ((ActApplication)application).CurrentContactChanged -= (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeCurrentContactChanged(object application, object handler)
        {
            ((ActApplication)application).CurrentContactChanged += (EventHandler)handler;
        }

        /// <summary>
        /// Unlike GetControlByKey, returns every match as a Control array (empty when none) and,
        /// with searchAllChildren true, searches nested children too; a null or empty name throws
        /// ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindControlsByName(object controls, object name, bool searchAllChildren)
        {
            return ((Control.ControlCollection)controls).Find((string)name, searchAllChildren);
        }

        /// <summary>
        /// Attaches the handler to the Infragistics explorer bar's GroupClick; handler must be a
        /// GroupClickEventHandler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeExplorerBarGroupClick(object explorerBar, object handler)
        {
            ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar)explorerBar).GroupClick += (Infragistics.Win.UltraWinExplorerBar.GroupClickEventHandler)handler;
        }

        /// <summary>
        /// Returns the user's Role for AreRolesEqual or AreRolesDifferent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUserRole(object user)
        {
            return ((User)user).Role;
        }

        /// <summary>
        /// Returns the framework's Roles property boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRoles(object framework)
        {
            return ((ActFramework)framework).Roles;
        }

        /// <summary>
        /// Casting both sides to Role makes != use Role's own operator when Role declares one;
        /// compared as plain objects it would only test reference inequality.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreRolesDifferent(object first, object second)
        {
            return (Role)first != (Role)second;
        }

        /// <summary>
        /// A disabled item stays visible but greyed and doesn't respond to clicks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemEnabled(object item, bool enabled)
        {
            ((ToolStripItem)item).Enabled = enabled;
        }

        /// <summary>
        /// arg is typed object, so this binds to the one-argument Format overload: "{0} rows" with
        /// 5 gives "5 rows", an array passed as arg fills only {0}, and "{1}" in format throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object arg)
        {
            return string.Format((string)format, arg);
        }

        /// <summary>
        /// Returns false rather than throwing for a null or malformed path or one the process can't
        /// access, and a true result can go stale before the file is opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return System.IO.File.Exists((string)path);
        }

        /// <summary>
        /// Adds the handler to ViewLoaded; UnsubscribeViewLoaded with the same delegate removes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeViewLoaded(object application, object handler)
        {
            ((ActApplication)application).ViewLoaded += (ViewEventHandler)handler;
        }

        /// <summary>
        /// The handler gets plain EventArgs, so the new view's name is read separately through
        /// GetCurrentViewName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeCurrentViewChanged(object application, object handler)
        {
            ((ActApplication)application).CurrentViewChanged += (EventHandler)handler;
        }

        /// <summary>
        /// Returns the framework's Opportunities property boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunities(object framework)
        {
            return ((ActFramework)framework).Opportunities;
        }

        /// <summary>
        /// handler must be an OpportunityManager.AddOpportunityEvent delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeAddOpportunity(object manager, object handler)
        {
            ((OpportunityManager)manager).AddOpportunity += (OpportunityManager.AddOpportunityEvent)handler;
        }

        /// <summary>
        /// LayoutChanging and LayoutChanged use different delegate types, so a handler built for
        /// one can't be passed to the other's helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeLayoutChanging(object state, object handler)
        {
            ((ActApplicationState)state).LayoutChanging += (ActApplicationState.LayoutChangingHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeLayoutChanged(object state, object handler)
        {
            ((ActApplicationState)state).LayoutChanged += (ActApplicationState.LayoutChangeHandler)handler;
        }

        /// <summary>
        /// LayoutLoaded shares LayoutChangeHandler with LayoutChanged; UnsubscribeLayoutLoaded
        /// removes it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SubscribeLayoutLoaded(object state, object handler)
        {
            ((ActApplicationState)state).LayoutLoaded += (ActApplicationState.LayoutChangeHandler)handler;
        }

        /// <summary>
        /// Runs LoadSalesDescriptors with no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunStartupTask()
        {
            LoadSalesDescriptors();
        }

        /// <summary>
        /// The same exact Guid array rule as FindContactsById applies to ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindOpportunitiesById(object manager, object sortCriteria, object ids)
        {
            return ((OpportunityManager)manager).GetOpportunitiesByID((SortCriteria[])sortCriteria, (Guid[])ids);
        }

        /// <summary>
        /// Reads one opportunity from an OpportunityList by position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunityAt(object opportunities, int index)
        {
            return ((OpportunityList)opportunities)[index];
        }

        /// <summary>
        /// Returns the field collection that SetEntityField writes into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEntityFields(object entity)
        {
            return ((MutableEntity)entity).Fields;
        }

        /// <summary>
        /// Writes value through the collection's two-key indexer with name and flag as given;
        /// UpdateEntity is the helper that then saves the entity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEntityField(object fields, object name, bool flag, object value)
        {
            ((EntityFieldCollection)fields)[(string)name, flag] = value;
        }

        /// <summary>
        /// Returns Name, not Text; GetControlByKey and FindControlsByName match on this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlName(object control)
        {
            return ((Control)control).Name;
        }

        /// <summary>
        /// items must be a Control array; the controls are added in array order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControls(object controls, object items)
        {
            ((Control.ControlCollection)controls).AddRange((Control[])items);
        }

        /// <summary>
        /// Index 0 is the front of the z-order, and docked controls are laid out from the back of
        /// that order, so moving a control changes which edge it claims first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlChildIndex(object controls, object control, int index)
        {
            ((Control.ControlCollection)controls).SetChildIndex((Control)control, index);
        }

        /// <summary>
        /// Looks up the permissions the plugin's ConfigItem holds for the given id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItemPermissions(object configItem, Guid id)
        {
            return ((QBImportTable.Classes.ConfigItem)configItem).GetPermissions(id);
        }

        /// <summary>
        /// Reads AllPermissions from the item that GetItemPermissions returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasAllPermissions(object permissions)
        {
            return ((PermissionItem)permissions).AllPermissions;
        }

        /// <summary>
        /// Mirror of AreRolesDifferent, with the same rule about Role's own operator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreRolesEqual(object first, object second)
        {
            return (Role)first == (Role)second;
        }

        /// <summary>
        /// Passes message and level to LogAndPrompt on the plugin Logger.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogWithPrompt(object logger, object message, Classes.LogLevel level)
        {
            ((Classes.Logger)logger).LogAndPrompt((string)message, level);
        }

        /// <summary>
        /// Runs Load_Maps with no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeMaps()
        {
            Load_Maps();
        }

        /// <summary>
        /// Reads the static DoNotShowPath from InstallationWizard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetDoNotShowPath()
        {
            return global::QBImportTable.InstallationWizard.DoNotShowPath;
        }

        /// <summary>
        /// Blocks until the form closes and returns the DialogResult it closed with.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowFormDialog(object form)
        {
            return ((Form)form).ShowDialog();
        }

        /// <summary>
        /// Revokes a command by its name string, undoing RegisterAppCommand for that name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnregisterCommand(object application, object command)
        {
            ((ActApplication)application).RevokeCommand((string)command);
        }

        /// <summary>
        /// First step of the command bar walk: explorer, then its CommandBarCollection, a bar by
        /// name or index, the bar's controls, then a control by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExplorer(object application)
        {
            return ((ActApplication)application).Explorer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandBarCollection(object explorer)
        {
            return ((Explorer)explorer).CommandBarCollection;
        }

        /// <summary>
        /// Finds a bar by name; GetCommandBarAt finds one by position instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindCommandBarByName(object commandBars, object name)
        {
            return ((CommandBars)commandBars)[(string)name];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandBarControls(object commandBar)
        {
            return ((CommandBar)commandBar).ControlCollection;
        }

        /// <summary>
        /// ContainsCommandBarControl tests the same name without fetching the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindCommandBarControlByName(object controls, object name)
        {
            return ((CommandBarControls)controls)[(string)name];
        }

        /// <summary>
        /// Removes a child from a parent control's sub-items; RemoveCommandBarControl removes from
        /// a bar's own control collection instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSubCommandBarControl(object parent, object child)
        {
            ((CommandBarControl)parent).RemoveSubItem((CommandBarControl)child);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveCommandBarControl(object controls, object control)
        {
            ((CommandBarControls)controls).Remove((CommandBarControl)control);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCommandBarDisplayStyle(object control, CommandBarControl.ItemDisplayStyle style)
        {
            ((CommandBarControl)control).DisplayStyle = style;
        }

        /// <summary>
        /// Returns the bool from RegisterCommand; handler must be a CommandHandler and command a
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RegisterAppCommand(object application, object command, object handler, RegisterType registerType)
        {
            return ((ActApplication)application).RegisterCommand((string)command, (CommandHandler)handler, registerType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSubCommandBarControl(object parent, object child)
        {
            ((CommandBarControl)parent).AddSubItem((CommandBarControl)child);
        }

        /// <summary>
        /// Returns the int that Add yields for the newly added control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddCommandBarControl(object controls, object control)
        {
            return ((CommandBarControls)controls).Add((CommandBarControl)control);
        }

        /// <summary>
        /// True for null or "", but false for whitespace such as " ".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyString(object value)
        {
            return string.IsNullOrEmpty((string)value);
        }

        /// <summary>
        /// Returns the start of the last match or -1 when none: "a.b.c" searched for "." gives 3; a
        /// null value throws NullReferenceException and a null search throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetLastIndexOfString(object value, object search)
        {
            return ((string)value).LastIndexOf((string)search);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnsubscribeLayoutLoaded(object state, object handler)
        {
            ((ActApplicationState)state).LayoutLoaded -= (ActApplicationState.LayoutChangeHandler)handler;
        }

        /// <summary>
        /// Returns the name of the view now shown, the value a CurrentViewChanged handler needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentViewName(object application)
        {
            return ((ActApplication)application).CurrentViewName;
        }

        /// <summary>
        /// Returns the current company, which GetCompanyContacts then reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentCompany(object state)
        {
            return ((ActApplicationState)state).CurrentCompany;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompanyContacts(object company, object sortCriteria)
        {
            return ((Company)company).GetContacts((SortCriteria[])sortCriteria);
        }

        /// <summary>
        /// Starts the QBFC chain through NewQBMsgSetRequest with the given version; attributes and
        /// requests are added to the returned set before SendRequests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateMsgSetRequest(object sessionManager, short Version)
        {
            return NewQBMsgSetRequest((QBSessionManager)sessionManager, Version);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRequestAttributes(object request)
        {
            return ((IMsgSetRequest)request).Attributes;
        }

        /// <summary>
        /// OnError decides whether the remaining requests in the set still run after one fails,
        /// such as roeContinue, or processing stops, such as roeStop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRequestOnError(object attributes, ENRqOnError onError)
        {
            ((IAttributesRqSet)attributes).OnError = onError;
        }

        /// <summary>
        /// Appends a TxnDisplayAdd request whose EntityRef and TxnDisplayAddType are filled in
        /// before SendRequests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendTxnDisplayAdd(object request)
        {
            return ((IMsgSetRequest)request).AppendTxnDisplayAddRq();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEntityRef(object displayAdd)
        {
            return ((ITxnDisplayAdd)displayAdd).EntityRef;
        }

        /// <summary>
        /// ListID is an IQBIDType, which SetIdValue fills with a string id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListId(object baseRef)
        {
            return ((IQBBaseRef)baseRef).ListID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIdValue(object id, object value)
        {
            ((IQBIDType)id).SetValue((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolStripItemText(object item)
        {
            return ((ToolStripItem)item).Text;
        }

        /// <summary>
        /// Returns the type holder that SetTxnDisplayAddType writes into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTxnDisplayAddType(object displayAdd)
        {
            return ((ITxnDisplayAdd)displayAdd).TxnDisplayAddType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTxnDisplayAddType(object addType, ENTxnDisplayAddType value)
        {
            ((IQBENTxnDisplayAddTypeType)addType).SetValue(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCommandBarControlText(object control, object text)
        {
            ((CommandBarControl)control).Text = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandBarAt(object commandBars, int index)
        {
            return ((CommandBars)commandBars)[index];
        }

        /// <summary>
        /// Type, CustomBar and Name are read from the same CommandBar, which GetCommandBarAt can
        /// supply by index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CommandBarType GetCommandBarType(object commandBar)
        {
            return ((CommandBar)commandBar).Type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCustomBar(object commandBar)
        {
            return ((CommandBar)commandBar).CustomBar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandBarName(object commandBar)
        {
            return ((CommandBar)commandBar).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandBarControlCommand(object control)
        {
            return ((CommandBarControl)control).Command;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContainsCommandBarControl(object controls, object name)
        {
            return ((CommandBarControls)controls).Contains((string)name);
        }

        /// <summary>
        /// Passes path as a string to FieldFinder.CompFed and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveCompanyFile(object path)
        {
            return FieldFinder.CompFed((string)path);
        }

        /// <summary>
        /// Reads ACTFieldType from a DBFieldDescriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FieldDataType GetFieldDataType(object descriptor)
        {
            return ((Act.Framework.ComponentModel.DBFieldDescriptor)descriptor).ACTFieldType;
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string, 42 for "42", and throws FormatException for
        /// text like "12a" and OverflowException beyond the Int32 range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ParseInt(object value)
        {
            return Convert.ToInt32((string)value);
        }
    }
}
