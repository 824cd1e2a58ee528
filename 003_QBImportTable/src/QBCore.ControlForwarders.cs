/*
 * Gives the rest of QBCore thin static wrappers that take untyped object arguments, cast them to a
 * concrete WinForms, Infragistics explorer-bar, Act framework, QBFC session, license or logger
 * type, and perform exactly one member access or call. Results also come back as object, so
 * callers chain them: one wrapper's return value becomes the next wrapper's first argument, such
 * as groups collection to enumerator to current group to key. Only two members do more than one
 * step: InvokeStartupRoutine and EndQBSessionQuietly. No fields are declared here, so the wrappers
 * share no state of their own.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Entities;
using Act.Framework.PickLists;
using Act.Framework.Users;
using Act.UI;
using QBImportTable.Classes;
using QBImportTable.Utilities;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Every reference cast in these wrappers is a plain cast, so an argument of the wrong type
        /// throws InvalidCastException and a null target passes the cast but then throws
        /// NullReferenceException on the member access.
        /// </summary>
        internal static void SetControlEnabled(object e, bool g) => ((Control)e).Enabled = g;
        /// <summary>
        /// GetInstance is read as a static member with no arguments; the object it returns is what
        /// the license wrappers below expect as their first argument.
        /// </summary>
        internal static object GetLicenseManagerInstance() => QLicenseManager.GetInstance;
        internal static void RefreshLicenseExpiryDate(object e) => ((QLicenseManager)e).RefreshExpiryDate();
        internal static bool CheckLicenseExpirationValid(object e) => ((QLicenseManager)e).IsLicenseExpirationDateValid;
        internal static object GetLicenseKey(object e) => ((QLicenseManager)e).LicenseKey;
        internal static DateTime GetLicenseExpirationDate(object e) => ((QLicenseManager)e).LicenseExpirationDate;
        /// <summary>
        /// Local time, not UTC, so comparisons through IsDateOnOrBefore and IsDateBefore are
        /// against local clock values.
        /// </summary>
        internal static DateTime GetCurrentDateTime() => DateTime.Now;
        /// <summary>
        /// For two equal DateTime values this returns true while IsDateBefore returns false; only
        /// the Ticks are compared, not the Kind.
        /// </summary>
        internal static bool IsDateOnOrBefore(DateTime e, DateTime g)
                     => e <= g;
        /// <summary>
        /// Control.Invoke runs the delegate synchronously on the thread that owns the control's
        /// handle and returns the delegate's result; no arguments are passed, so the delegate must
        /// take none.
        /// </summary>
        internal static object InvokeOnControl(object e, object g)
                     => ((Control)e).Invoke((Delegate)g);
        internal static bool IsDateBefore(DateTime e, DateTime g)
                     => e < g;
        /// <summary>
        /// String concatenation treats a null operand as empty, so null pieces do not throw; only a
        /// non-string argument does, through the cast.
        /// </summary>
        internal static object ConcatThreeStrings(object e, object g, object o)
                     => (string)e + (string)g + (string)o;
        /// <summary>
        /// Timer resolves to the WinForms timer here; Stop has the same effect as setting Enabled
        /// to false, which IsTimerEnabled then reports.
        /// </summary>
        internal static void StopTimer(object e) => ((Timer)e).Stop();
        internal static bool IsTimerEnabled(object e) => ((Timer)e).Enabled;
        internal static object GetLoggerInstance()
                     => Logger.GetInstance;
        /// <summary>
        /// Uses the Log overload that takes a level; LogMessage below uses the single-argument
        /// overload.
        /// </summary>
        internal static void LogWithLevel(object e, object g, LogLevel level) => ((Logger)e).Log((string)g, level);
        internal static object GetExplorerBarGroups(object e)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar)e).Groups;
        internal static int GetDisposableCollectionCount(object e)
                     => ((Infragistics.Shared.DisposableObjectCollectionBase)e).Count;
        internal static void DisposeComponent2(object e) => ((Component)e).Dispose();
        internal static void UnsubscribeCurrentViewLoaded(object e, object g) => ((ActApplication)e).CurrentViewLoaded -= (EventHandler)g;
        internal static void LogMessage(object e, object g) => ((Logger)e).Log((string)g);
        /// <summary>
        /// Enumerating the groups takes four wrappers in order: get the enumerator, call
        /// MoveNextDisposable, read GetCurrentExplorerBarGroup only after it returned true, then
        /// release the enumerator with DisposeObject.
        /// </summary>
        internal static object GetExplorerBarGroupsEnumerator(object e)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroupsCollection)e).GetEnumerator();
        internal static object GetCurrentExplorerBarGroup(object e)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroupsCollection.UltraExplorerBarGroupEnumerator)e).Current;
        internal static object GetKeyedObjectKey(object e)
                     => ((Infragistics.Shared.KeyedSubObjectBase)e).Key;
        internal static int GetExplorerBarGroupIndex(object e)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup)e).Index;
        /// <summary>
        /// ToLower and StartsWith both use the current culture, so lowering a key before StartsWith
        /// gives a case-insensitive prefix test only when the prefix is also lower case.
        /// </summary>
        internal static object ToLowerText(object e)
                     => ((string)e).ToLower();
        internal static bool StringStartsWith(object e, object g) => ((string)e).StartsWith((string)g);
        internal static bool MoveNextDisposable(object e)
                     => ((Infragistics.Shared.DisposableObjectEnumeratorBase)e).MoveNext();
        internal static void DisposeObject(object e)
                     => ((IDisposable)e).Dispose();
        /// <summary>
        /// Removes the given group instance from the collection the first argument points to.
        /// </summary>
        internal static void RemoveExplorerBarGroup(object e, object g)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroupsCollection)e).Remove((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup)g);
        internal static void RefreshControl(object e)
                     => ((Control)e).Refresh();
        internal static void SetExplorerBarGroupVisible(object e, bool g)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup)e).Visible = g;
        internal static void SetExplorerBarGroupText(object e, object g)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup)e).Text = (string)g;
        internal static void SetKeyedObjectKey(object e, object g)
                     => ((Infragistics.Shared.KeyedSubObjectBase)e).Key = (string)g;
        /// <summary>
        /// Settings, then AppearancesSmall, then ActiveAppearance or HeaderAppearance are chained
        /// to reach an appearance that SetAppearanceImage can give the resource image from
        /// GetResourceItem.
        /// </summary>
        internal static object GetExplorerBarGroupSettings(object e)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup)e).Settings;
        internal static object GetGroupSettingsSmallAppearances(object e)
                       => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroupSettings)e).AppearancesSmall;
        internal static object GetGroupAppearancesActive(object e)
                       => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroupAppearances)e).ActiveAppearance;
        internal static object GetResourceItem()
                  => Properties.Resources.ExplorerGroupImage();
        internal static void SetAppearanceImage(object e, object g)
                  => ((Infragistics.Win.AppearanceBase)e).Image = g;
        internal static object GetGroupHeaderAppearance(object e)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroupAppearances)e).HeaderAppearance;
        /// <summary>
        /// Returns the index that the group collection's Add reports for the newly added group.
        /// </summary>
        internal static int AddExplorerBarGroup(object e, object g)
                     => ((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroupsCollection)e).Add((Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup)g);
        internal static object GetEventArgsGroup(object e)
                     => ((Infragistics.Win.UltraWinExplorerBar.GroupEventArgs)e).Group;
        internal static object GetActFramework(object e)
                     => ((ActApplication)e).ActFramework;
        internal static object GetCustomEntities(object e)
                     => ((ActFramework)e).CustomEntities;
        internal static object GetCustomSubEntities(object e, RecordType g)
                     => ((CustomEntityManager)e).GetCustomSubEntities(g);
        internal static void SetControlText(object e, object g)
                     => ((Control)e).Text = (string)g;
        /// <summary>
        /// A form must have TopLevel set to false before it can be added to another control's
        /// Controls collection; adding a top-level form there throws ArgumentException.
        /// </summary>
        internal static void SetFormTopLevel(object e, bool g) => ((Form)e).TopLevel = g;
        internal static void SetScrollableAutoScroll(object e, bool g) => ((ScrollableControl)e).AutoScroll = g;
        internal static void SetControlDock(object e, DockStyle g) => ((Control)e).Dock = g;
        internal static object GetControlControls(object e) => ((Control)e).Controls;
        internal static void AddControlToCollection(object e, object g) => ((Control.ControlCollection)e).Add((Control)g);
        internal static void SetFormBorderStyle(object e, FormBorderStyle g) => ((Form)e).FormBorderStyle = g;
        /// <summary>
        /// GetControlAt and RemoveControlAt throw ArgumentOutOfRangeException outside zero to Count
        /// minus one; after RemoveAt(0) on three controls, two remain and the old index 1 is now
        /// index 0.
        /// </summary>
        internal static object GetControlAt(object e, int g) => ((Control.ControlCollection)e)[g];
        /// <summary>
        /// Control.ControlCollection derives from ArrangedElementCollection, so this count works on
        /// the value returned by GetControlControls.
        /// </summary>
        internal static int GetArrangedElementCount(object e) => ((ArrangedElementCollection)e).Count;
        internal static void RemoveControlAt(object e, int g) => ((Control.ControlCollection)e).RemoveAt(g);
        internal static void SetControlWidth(object e, int g) => ((Control)e).Width = g;
        internal static void SetControlHeight(object e, int g) => ((Control)e).Height = g;
        /// <summary>
        /// Generic IEnumerator path: MoveNextEnumerator must return true before
        /// GetEnumeratorCurrent is read.
        /// </summary>
        internal static object GetArrangedElementsEnumerator(object e) => ((ArrangedElementCollection)e).GetEnumerator();
        internal static object GetEnumeratorCurrent(object e) => ((IEnumerator)e).Current;
        internal static bool MoveNextEnumerator(object e) => ((IEnumerator)e).MoveNext();
        internal static bool ControlCollectionContains(object e, object g)
                     => ((Control.ControlCollection)e).Contains((Control)g);
        /// <summary>
        /// WinForms throws ArgumentException when the given parent form is not an MDI container.
        /// </summary>
        internal static void SetFormMdiParent(object e, object g) => ((Form)e).MdiParent = (Form)g;
        internal static void BringControlToFront(object e) => ((Control)e).BringToFront();
        internal static object GetCurrentView(object e)
                     => ((ActApplication)e).CurrentView;
        /// <summary>
        /// Takes no input; the only work is the call to ViewLayoutHelper.ArrangeMdiViews.
        /// </summary>
        internal static void InvokeStartupRoutine()
        {
            ViewLayoutHelper.ArrangeMdiViews();
        }
        internal static object GetContacts(object e)
                     => ((ActFramework)e).Contacts;
        internal static object GetMutableFieldDescriptors(object e)
                     => ((MutableEntityManager)e).GetMutableEntityFieldDescriptors();
        internal static System.Drawing.Color GetGreenColor()
                    => System.Drawing.Color.Green;
        internal static void SetToolStripItemBackColor(object e, System.Drawing.Color g) => ((ToolStripItem)e).BackColor = g;
        internal static object GetApplicationState(object e)
                     => ((ActApplication)e).ApplicationState;
        internal static object GetCurrentContact(object e)
                     => ((ActApplicationState)e).CurrentContact;
        internal static object GetCurrentUser(object e)
                     => ((ActFramework)e).CurrentUser;
        internal static object GetUserContact(object e)
                     => ((User)e).Contact;
        internal static object GetPropertyDescriptorValue(object e, object g)
                     => ((PropertyDescriptor)e).GetValue(g);
        /// <summary>
        /// decimal.Parse uses the current culture, so "1,234.50" parses to 1234.50 under a culture
        /// with a comma group separator; non-numeric text throws FormatException and null throws
        /// ArgumentNullException.
        /// </summary>
        internal static decimal ParseDecimal(object e)
                     => decimal.Parse((string)e);
        internal static void SetToolStripItemText(object e, object g) => ((ToolStripItem)e).Text = (string)g;
        internal static bool IsDecimalGreater(decimal e, decimal g)
                     => e > g;
        internal static System.Drawing.Color GetRedColor()
                    => System.Drawing.Color.Red;
        internal static object GetProducts(object e)
                     => ((ActFramework)e).Products;
        internal static object GetEntityFieldDescriptors(object e)
                     => ((EntityManager)e).GetFieldDescriptors();
        internal static object GetMemberDisplayName(object e)
                     => ((MemberDescriptor)e).DisplayName;
        internal static bool AreStringsEqual(object e, object g)
                     => (string)e == (string)g;
        /// <summary>
        /// A QBFC exchange runs OpenConnection, then BeginSession, then CreateMsgSetRequest, and is
        /// closed with EndSession and then CloseConnection.
        /// </summary>
        internal static void OpenQBConnection(object e, object g, object o)
                     => ((IQBSessionManager)e).OpenConnection((string)g, (string)o);
        internal static void BeginQBSession(object e, object g, ENOpenMode o)
                     => ((IQBSessionManager)e).BeginSession((string)g, o);
        /// <summary>
        /// Casts to the concrete QBSessionManager rather than the interface, so any other
        /// IQBSessionManager implementation fails the cast.
        /// </summary>
        internal static double GetQBVersion(object e) => QBFCLatestVersion((QBSessionManager)e);
        internal static void EndQBSession(object e)
                     => ((IQBSessionManager)e).EndSession();
        internal static void CloseQBConnection(object e)
                     => ((IQBSessionManager)e).CloseConnection();
        /// <summary>Ends the session and closes the connection after a failed export, ignoring what
        /// either throws, since the failure may have come before the session was open.</summary>
        internal static void EndQBSessionQuietly(object e)
        {
            // A null session manager means nothing was created, so there is nothing to end or
            // close.
            if (e == null) return;
            // Each call sits in its own try so CloseConnection still runs when EndSession throws;
            // every exception from either is discarded.
            try { EndQBSession(e); } catch { }
            try { CloseQBConnection(e); } catch { }
        }
        /// <summary>
        /// The two shorts are passed on as the major and minor version numbers of the message set
        /// request.
        /// </summary>
        internal static object CreateQBMsgSetRequest(object e, object g, short o, short s)
                     => ((IQBSessionManager)e).CreateMsgSetRequest((string)g, o, s);
        internal static object GetPolicyFieldDescriptors(object e)
                     => ((CustomSubEntityManager<Policy>)e).GetCustomEntityFieldDescriptors();
        internal static object GetMemberName(object e)
                     => ((MemberDescriptor)e).Name;
        internal static object GetCustomEntityFields(object e)
                     => ((CustomEntity)e).CustomEntityFields;
        internal static object GetCustomEntityFieldName(object e)
                     => CustomEntityFieldName((string)e);
        /// <summary>
        /// Reads the collection's indexer that takes a field name and a bool together.
        /// </summary>
        internal static object GetMutableFieldByName(object e, object g, bool o)
                     => ((EntityFieldCollection)e)[(string)g, o];
        /// <summary>
        /// Throws IndexOutOfRangeException when the index is negative or not below GetStringLength.
        /// </summary>
        internal static char GetCharAt(object e, int g) => ((string)e)[g];
        internal static int GetStringLength(object e)
                     => ((string)e).Length;
        internal static object GetNewLine()
                     => Environment.NewLine;
        /// <summary>
        /// An empty search string throws ArgumentException, while a null replacement removes every
        /// occurrence.
        /// </summary>
        internal static object ReplaceText(object e, object g, object o) => ((string)e).Replace((string)g, (string)o);
        /// <summary>
        /// IndexOf returns -1 when the text is missing; feeding that to SubstringText throws, while
        /// "abc: def" gives 3, and SubstringText of 0 and 3 yields "abc".
        /// </summary>
        internal static int IndexOfText(object e, object g) => ((string)e).IndexOf((string)g);
        internal static object SubstringText(object e, int g, int o)
                     => ((string)e).Substring(g, o);
        internal static bool StringContains(object e, object g)
                     => ((string)e).Contains((string)g);
        internal static double ConvertToDouble(object e) => Convert.ToDouble((string)e);
        internal static object GetPickLists(object e)
                     => ((ActFramework)e).PickLists;
        internal static object GetPickList(object e, object g)
                     => ((PickListManager)e).GetPickList((string)g);
        internal static object GetPickListItems(object e)
                     => ((PickList)e).Items;
        internal static int GetCollectionBaseCount(object e)
                     => ((CollectionBase)e).Count;
        /// <summary>
        /// Creates a new pick list by name; callers first check GetPickList so the same name is
        /// not created twice.
        /// </summary>
        internal static object CreatePickList(object e, PickListType g, object o)
                     => ((PickListManager)e).CreatePickList(g, (string)o);
        /// <summary>
        /// Indexes the pick list item collection by position; GetPickListItemValue and
        /// GetPickListItemDescription then read the chosen item.
        /// </summary>
        internal static object GetPickListItemAt(object e, int g)
                     => ((PickListItemCollection)e)[g];
        internal static object GetPickListItemValue(object e)
                     => ((PickListItem)e).Value;
        internal static object GetPickListItemDescription(object e)
                     => ((PickListItem)e).Description;
        /// <summary>
        /// Passes the string to FieldFinder.FindContactField and returns its result unchanged.
        /// </summary>
        internal static object ConnectToEds(object e)
                     => PrivaNia.FieldFinder.FindContactField((string)e);
        internal static bool AreStringsNotEqual(object e, object g)
                     => (string)e != (string)g;
        /// <summary>
        /// StringBuilder.Append returns the same builder it was called on, so the result can be
        /// passed straight back in for the next append.
        /// </summary>
        internal static object AppendToStringBuilder(object e, object g)
                     => ((StringBuilder)e).Append((string)g);
        internal static object GetCustomEntityDisplayName(object e)
                     => ((CustomEntityDescriptor)e).DisplayName;
        internal static object GetTabPages(object e)
                     => ((TabControl)e).TabPages;
        /// <summary>
        /// Indexes the collection that GetTabPages returns, throwing when the index is outside its
        /// range.
        /// </summary>
        internal static object GetTabPageAt(object e, int g)
                     => ((TabControl.TabPageCollection)e)[g];
    }
}
