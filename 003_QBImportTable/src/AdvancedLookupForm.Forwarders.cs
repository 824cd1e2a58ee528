/*
 * Static forwarders for AdvancedLookupForm that take their receiver and arguments mostly as
 * object, cast them to a concrete Act framework, WinForms, ADO.NET or DevExpress type, and perform
 * one member access, call or event subscription. They hold no fields and share no state, so no
 * call depends on another having run first, though members of WinForms and DevExpress controls are
 * still meant to be touched on the UI thread. The helpers fall into groups. One group walks from
 * ActApplication to ActFramework, then to the contact, company, group and lookup managers, and
 * fetches lists by sort order or by Guid. Another group builds a DataTable from columns and rows
 * and drives a progress bar while pumping messages. The last group sets up controls, editors and
 * the form itself.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.UI;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Groups;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace QBImportTable
{
    public partial class AdvancedLookupForm : Form
    {
        /// <summary>
        /// The global:: prefix makes Startup.Bootstrapper resolve from the root namespace, so a
        /// Startup name inside QBImportTable cannot shadow it.
        /// </summary>
        internal static void InvokeStartup()
        {
            global::Startup.Bootstrapper.WarmUp();
        }

        /// <summary>
        /// Takes no input and has no side effects. Every call returns true, just as AlwaysFalse
        /// below always returns false.
        /// </summary>
        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Unlike most helpers here, it returns the typed ParentEntity rather than object. A target
        /// of the wrong type throws InvalidCastException. A null target passes the cast but throws
        /// NullReferenceException on the member access, as it does for most object receivers below.
        /// </summary>
        internal static ParentEntity GetParentEntity(object target)
        {
            return (((CustomEntityDescriptor)target)).ParentEntity;
        }

        /// <summary>
        /// First hop of the navigation chain. GetCustomEntities, GetContactManager, GetLookups,
        /// GetCompanies and GetGroups each take the ActFramework returned here.
        /// </summary>
        internal static object GetActFramework(object target)
        {
            return ((ActApplication)target).ActFramework;
        }

        internal static object GetCustomEntities(object target)
        {
            return ((ActFramework)target).CustomEntities;
        }

        /// <summary>
        /// The generic argument must match exactly. A generic class built over one type argument is
        /// a distinct type from the same class over another, so a manager over any type other than
        /// Policy fails this cast.
        /// </summary>
        internal static object GetCustomEntityFieldDescriptors7(object target)
        {
            return ((CustomSubEntityManager<Policy>)target).GetCustomEntityFieldDescriptors();
        }

        /// <summary>
        /// For the base MemberDescriptor behaviour, DisplayName falls back to Name when no
        /// DisplayNameAttribute is present. GetMemberName below returns Name directly.
        /// </summary>
        internal static object GetDisplayName(object target)
        {
            return ((System.ComponentModel.MemberDescriptor)target).DisplayName;
        }

        /// <summary>
        /// Casting null to string succeeds, and string == compares by value with two nulls counted
        /// as equal, so null inputs never throw here. The comparison is ordinal and case-sensitive:
        /// "Policy" against "policy" gives false.
        /// </summary>
        internal static bool AreStringsEqual(object target, object arg1)
        {
            return (((string)target) == (((string)arg1)));
        }

        internal static object GetMemberName(object target)
        {
            return ((System.ComponentModel.MemberDescriptor)target).Name;
        }

        internal static object GetContactManager(object target)
        {
            return ((ActFramework)target).Contacts;
        }

        /// <summary>
        /// The SortCriteria array is handed through as the same reference, and its order decides
        /// the order of the returned contacts.
        /// </summary>
        internal static object FetchContactsSorted(object target, object arg1)
        {
            return ((ContactManager)target).GetContacts(((SortCriteria[])arg1));
        }

        /// <summary>
        /// Only a DataList&lt;IData&gt; passes this cast. GetPolicyCount exists because
        /// DataList&lt;Policy&gt; is a different constructed type, which the note above also
        /// explains.
        /// </summary>
        internal static int GetDataListCount(object target)
        {
            return ((DataList<IData>)target).Count;
        }

        internal static object GetCompanyAt(object target, int arg1)
        {
            return ((CompanyList)target)[arg1];
        }

        internal static object FetchCompanyContacts(object target, object arg1)
        {
            return ((Company)target).GetContacts(((SortCriteria[])arg1));
        }

        internal static object GetContactAt(object target, int arg1)
        {
            return ((ContactList)target)[arg1];
        }

        /// <summary>
        /// The ...ById helpers below take arrays of Guid values like the one returned here.
        /// </summary>
        internal static System.Guid GetEntityId(object target)
        {
            return ((Entity)target).ID;
        }

        /// <summary>
        /// Sort criteria come first and the Guid array second. FetchCompaniesById and
        /// FetchGroupsById use the same argument order.
        /// </summary>
        internal static object FetchContactsById(object target, object arg1, object arg2)
        {
            return ((ContactManager)target).GetContactsByID(((SortCriteria[])arg1), ((System.Guid[])arg2));
        }

        internal static object GetUILookupManager(object target)
        {
            return ((ActApplication)target).UILookupManager;
        }

        /// <summary>
        /// Hands a ContactList to the manager from GetUILookupManager and returns nothing.
        /// FetchLookupContacts, by contrast, returns a list.
        /// </summary>
        internal static void ShowContactLookup(object target, object arg1)
        {
            ((UILookupManager)target).LookupContactsAndShowView(((ContactList)arg1));
        }

        internal static void SetControlVisible(object target, bool arg1)
        {
            ((System.Windows.Forms.Control)target).Visible = arg1;
        }

        internal static void SetControlEnabled(object target, bool arg1)
        {
            ((System.Windows.Forms.Control)target).Enabled = arg1;
        }

        /// <summary>
        /// The only helper here whose receiver is an int. The int goes to
        /// IdLookup.Resolver.Resolve, and whatever comes back is returned as object.
        /// </summary>
        internal static object ResolveLookup(int target)
        {
            return IdLookup.Resolver.Resolve(target);
        }

        internal static object GetLookups(object target)
        {
            return ((ActFramework)target).Lookups;
        }

        internal static object ResolveCriteriaColumn(object target, object arg1)
        {
            return ((LookupManager)target).GetCriteriaColumn(((ContactFieldDescriptor)arg1));
        }

        /// <summary>
        /// The Criteria array and both flags are passed through in their given order. Both flags
        /// are bool, so swapping arg2 and arg3 compiles silently but changes what the lookup is
        /// asked to do.
        /// </summary>
        internal static object ReplaceContactLookup(object target, object arg1, bool arg2, bool arg3)
        {
            return ((LookupManager)target).LookupContactsReplace(((Criteria[])arg1), arg2, arg3);
        }

        internal static object FetchLookupContacts(object target, object arg1)
        {
            return ((ContactLookup)target).GetContacts(((SortCriteria[])arg1));
        }

        /// <summary>
        /// DevExpress keeps Maximum and Step on the RepositoryItemProgressBar reached through
        /// Properties, while Position lives on the control itself. SetProgressMaximum,
        /// SetProgressStep and GetProgressStep need the object returned here. SetProgressPosition
        /// and AdvanceProgressStep need the control.
        /// </summary>
        internal static object GetProgressBarProperties(object target)
        {
            return ((ProgressBarControl)target).Properties;
        }

        internal static void SetProgressMaximum(object target, int arg1)
        {
            ((RepositoryItemProgressBar)target).Maximum = arg1;
        }

        internal static void SetProgressStep(object target, int arg1)
        {
            ((RepositoryItemProgressBar)target).Step = arg1;
        }

        internal static void SetProgressPosition(object target, int arg1)
        {
            ((ProgressBarControl)target).Position = arg1;
        }

        internal static object GetTableColumns(object target)
        {
            return ((DataTable)target).Columns;
        }

        /// <summary>
        /// DataColumnCollection.Add(string) creates a string-typed column with that name and
        /// returns it. A name already present in the table throws DuplicateNameException.
        /// </summary>
        internal static object AddColumnByName(object target, object arg1)
        {
            return ((DataColumnCollection)target).Add(((string)arg1));
        }

        internal static object GetColumnAt(object target, int arg1)
        {
            return ((DataColumnCollection)target)[arg1];
        }

        /// <summary>
        /// Setting PrimaryKey makes the columns unique and non-null. It throws if rows already
        /// present hold duplicate or null keys. Later AddRowValues calls that repeat a key throw
        /// ConstraintException.
        /// </summary>
        internal static void SetPrimaryKeyColumns(object target, object arg1)
        {
            ((DataTable)target).PrimaryKey = ((DataColumn[])arg1);
        }

        internal static int GetProgressStep(object target)
        {
            return ((RepositoryItemProgressBar)target).Step;
        }

        /// <summary>
        /// PerformStep advances Position by Step. Example: after Maximum 200, Step 1 and Position
        /// 0, two hundred calls bring the bar to its maximum.
        /// </summary>
        internal static void AdvanceProgressStep(object target)
        {
            ((ProgressBarControl)target).PerformStep();
        }

        /// <summary>
        /// DoEvents runs queued window messages, so the progress bar repaints mid-loop. Queued
        /// clicks and other handlers can also run before the calling loop finishes.
        /// </summary>
        internal static void ProcessPendingEvents()
        {
            System.Windows.Forms.Application.DoEvents();
        }

        internal static int GetPolicyCount(object target)
        {
            return ((DataList<Policy>)target).Count;
        }

        internal static object GetControlText(object target)
        {
            return ((System.Windows.Forms.Control)target).Text;
        }

        internal static object GetTableRows(object target)
        {
            return ((DataTable)target).Rows;
        }

        /// <summary>
        /// Add(object[]) builds a new row from the values in column order and appends it. An array
        /// longer than the column count throws ArgumentException. A shorter array leaves the
        /// remaining columns at their default values.
        /// </summary>
        internal static object AddRowValues(object target, object arg1)
        {
            return ((DataRowCollection)target).Add(((object[])arg1));
        }

        internal static object GetCustomEntityFields(object target)
        {
            return ((CustomEntity)target).CustomEntityFields;
        }

        /// <summary>
        /// The name and the bool flag are passed to the collection's two-argument indexer exactly
        /// as given.
        /// </summary>
        internal static object GetFieldByName(object target, object arg1, bool arg2)
        {
            return ((EntityFieldCollection)target)[((string)arg1), arg2];
        }

        /// <summary>
        /// ToUpper follows the current culture's casing rules, so the same text can upper-case
        /// differently under different cultures.
        /// </summary>
        internal static object ToUpperText(object target)
        {
            return ((string)target).ToUpper();
        }

        /// <summary>
        /// Returns local time with Kind Local. IsDateOnOrBefore compares ticks only and ignores
        /// Kind.
        /// </summary>
        internal static System.DateTime GetCurrentDateTime()
        {
            return System.DateTime.Now;
        }

        /// <summary>
        /// Convert.ToDateTime returns DateTime.MinValue for null and parses strings with the
        /// current culture. Text it cannot parse throws FormatException; a type it cannot convert
        /// throws InvalidCastException.
        /// </summary>
        internal static System.DateTime ConvertToDateTime(object target)
        {
            return System.Convert.ToDateTime(target);
        }

        internal static bool AreStringsDifferent(object target, object arg1)
        {
            return (((string)target) != (((string)arg1)));
        }

        internal static bool GetCheckState(object target)
        {
            return ((DevExpress.XtraEditors.CheckEdit)target).Checked;
        }

        internal static System.DateTime GetSelectedDate(object target)
        {
            return ((DevExpress.XtraEditors.DateEdit)target).DateTime;
        }

        /// <summary>
        /// The comparison is inclusive, so equal values return true. Example: 09:30 on a day
        /// against midnight of that same day is false, because the time part counts.
        /// </summary>
        internal static bool IsDateOnOrBefore(System.DateTime target, System.DateTime arg1)
        {
            return target <= arg1;
        }

        /// <summary>
        /// string.Contains is ordinal and case-sensitive. It returns true for an empty argument and
        /// throws ArgumentNullException for a null one.
        /// </summary>
        internal static bool TextContains(object target, object arg1)
        {
            return ((string)target).Contains(((string)arg1));
        }

        internal static object GetRowAt(object target, int arg1)
        {
            return ((DataRowCollection)target)[arg1];
        }

        /// <summary>
        /// Returns the boxed cell value by column index. An empty cell comes back as DBNull.Value
        /// rather than null, so a direct string cast of it throws.
        /// </summary>
        internal static object GetRowValueAt(object target, int arg1)
        {
            return ((DataRow)target)[arg1];
        }

        /// <summary>
        /// InternalDataCollectionBase is the common base of DataColumnCollection and
        /// DataRowCollection, so this one helper counts both columns and rows.
        /// </summary>
        internal static int GetCollectionCount(object target)
        {
            return ((InternalDataCollectionBase)target).Count;
        }

        /// <summary>
        /// Blocks until the box is dismissed. With this one-argument overload, the only button
        /// shown is OK.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowMessage(object target)
        {
            return System.Windows.Forms.MessageBox.Show(((string)target));
        }

        /// <summary>
        /// Close raises FormClosing, which a handler can cancel. A form shown modelessly is also
        /// disposed, while a modal form is only hidden.
        /// </summary>
        internal static void CloseForm(object target)
        {
            ((System.Windows.Forms.Form)target).Close();
        }

        internal static object GetCompanies(object target)
        {
            return ((ActFramework)target).Companies;
        }

        internal static object FetchCompaniesById(object target, object arg1, object arg2)
        {
            return ((CompanyManager)target).GetCompaniesByID(((SortCriteria[])arg1), ((System.Guid[])arg2));
        }

        /// <summary>
        /// Takes a CompanyList, such as one from FetchCompaniesById. LookupGroupList below does the
        /// same for a GroupList.
        /// </summary>
        internal static object LookupCompanyList(object target, object arg1)
        {
            return ((LookupManager)target).LookupCompanies(((CompanyList)arg1));
        }

        internal static object GetUICompanyManager(object target)
        {
            return ((ActApplication)target).UICompanyManager;
        }

        internal static void ShowCompanyListView(object target)
        {
            ((UICompanyManager)target).ShowListView();
        }

        internal static object GetGroups(object target)
        {
            return ((ActFramework)target).Groups;
        }

        internal static object FetchGroupsById(object target, object arg1, object arg2)
        {
            return ((GroupManager)target).GetGroupsByID(((SortCriteria[])arg1), ((System.Guid[])arg2));
        }

        internal static object LookupGroupList(object target, object arg1)
        {
            return ((LookupManager)target).LookupGroups(((GroupList)arg1));
        }

        internal static object GetUIGroupManager(object target)
        {
            return ((ActApplication)target).UIGroupManager;
        }

        internal static void ShowGroupListView(object target)
        {
            ((UIGroupManager)target).ShowListView();
        }

        internal static object GetApplicationState(object target)
        {
            return ((ActApplication)target).ApplicationState;
        }

        internal static object GetCurrentContactList(object target)
        {
            return ((ActApplicationState)target).CurrentContactList;
        }

        /// <summary>
        /// Guid equality compares all 128 bits, so Guid.Empty equals only another Guid.Empty.
        /// </summary>
        internal static bool AreGuidsEqual(System.Guid target, System.Guid arg1)
        {
            return target == arg1;
        }

        internal static object FetchSubEntityContacts(object target, object arg1)
        {
            return ((CustomSubEntity)target).GetContacts(((SortCriteria[])arg1));
        }

        /// <summary>
        /// A target that does not implement IDisposable throws InvalidCastException rather than
        /// being skipped.
        /// </summary>
        internal static void DisposeObject(object target)
        {
            ((System.IDisposable)target).Dispose();
        }

        /// <summary>
        /// The protected Dispose(bool) is reachable because this helper is declared inside
        /// AdvancedLookupForm. Passing true releases managed components as well as unmanaged
        /// resources.
        /// </summary>
        internal static void DisposeForm(object target, bool arg1)
        {
            ((AdvancedLookupForm)target).Dispose(arg1);
        }

        /// <summary>
        /// SuspendLayout nests: layout stays suspended until one ResumeLayout call has been made
        /// for each suspension. PauseControlLayout below makes the same call.
        /// </summary>
        internal static void SuspendControlLayout(object target)
        {
            ((System.Windows.Forms.Control)target).SuspendLayout();
        }

        /// <summary>
        /// BeginInit defers an editor's initialization processing until a matching EndInit on the
        /// same object.
        /// </summary>
        internal static void BeginComponentInit(object target)
        {
            ((System.ComponentModel.ISupportInitialize)target).BeginInit();
        }

        internal static object GetTextEditProperties(object target)
        {
            return ((DevExpress.XtraEditors.TextEdit)target).Properties;
        }

        internal static object GetComboBoxProperties(object target)
        {
            return ((DevExpress.XtraEditors.ComboBoxEdit)target).Properties;
        }

        internal static object GetCheckEditProperties(object target)
        {
            return ((DevExpress.XtraEditors.CheckEdit)target).Properties;
        }

        internal static object GetDateEditProperties(object target)
        {
            return ((DevExpress.XtraEditors.DateEdit)target).Properties;
        }

        /// <summary>
        /// Reads the time-editing settings from the RepositoryItemDateEdit that
        /// GetDateEditProperties returns, not from the DateEdit control.
        /// </summary>
        internal static object GetVistaTimeProperties(object target)
        {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)target).VistaTimeProperties;
        }

        internal static void PauseControlLayout(object target)
        {
            ((System.Windows.Forms.Control)target).SuspendLayout();
        }

        /// <summary>
        /// Returns the same collection as GetFormControls, and AddChildControl takes it as its
        /// target.
        /// </summary>
        internal static object GetChildControls(object target)
        {
            return ((System.Windows.Forms.Control)target).Controls;
        }

        /// <summary>
        /// Adding a control that already has a parent removes it from that parent's collection
        /// first.
        /// </summary>
        internal static void AddChildControl(object target, object arg1)
        {
            ((System.Windows.Forms.Control.ControlCollection)target).Add(((System.Windows.Forms.Control)arg1));
        }

        internal static void SetControlLocation(object target, System.Drawing.Point arg1)
        {
            ((System.Windows.Forms.Control)target).Location = arg1;
        }

        internal static void SetControlName(object target, object arg1)
        {
            ((System.Windows.Forms.Control)target).Name = (((string)arg1));
        }

        internal static void SetControlSize(object target, System.Drawing.Size arg1)
        {
            ((System.Windows.Forms.Control)target).Size = arg1;
        }

        internal static void SetControlTabIndex(object target, int arg1)
        {
            ((System.Windows.Forms.Control)target).TabIndex = arg1;
        }

        /// <summary>
        /// Only accepts a GroupBox, unlike the Control-typed setters around it.
        /// </summary>
        internal static void SetGroupBoxTabStop(object target, bool arg1)
        {
            ((System.Windows.Forms.GroupBox)target).TabStop = arg1;
        }

        internal static void SetControlText(object target, object arg1)
        {
            ((System.Windows.Forms.Control)target).Text = (((string)arg1));
        }

        internal static System.Drawing.Color GetDodgerBlueColor()
        {
            return System.Drawing.Color.DodgerBlue;
        }

        /// <summary>
        /// The colour is stored on the repository item, as is StartColor in SetProgressStartColor,
        /// not on the ProgressBarControl.
        /// </summary>
        internal static void SetProgressEndColor(object target, System.Drawing.Color arg1)
        {
            ((DevExpress.XtraEditors.Repository.RepositoryItemBaseProgressBar)target).EndColor = arg1;
        }

        internal static void ApplyProgressViewStyle(object target, DevExpress.XtraEditors.Controls.ProgressViewStyle arg1)
        {
            ((DevExpress.XtraEditors.Repository.RepositoryItemBaseProgressBar)target).ProgressViewStyle = arg1;
        }

        internal static System.Drawing.Color GetRoyalBlueColor()
        {
            return System.Drawing.Color.RoyalBlue;
        }

        internal static void SetProgressStartColor(object target, System.Drawing.Color arg1)
        {
            ((DevExpress.XtraEditors.Repository.RepositoryItemBaseProgressBar)target).StartColor = arg1;
        }

        internal static void SetButtonVisualStyle(object target, bool arg1)
        {
            ((System.Windows.Forms.ButtonBase)target).UseVisualStyleBackColor = arg1;
        }

        /// <summary>
        /// Subscribes with +=, so each call attaches the handler again and it runs once per
        /// attachment. A null handler is accepted and adds nothing.
        /// </summary>
        internal static void AddClickHandler(object target, object arg1)
        {
            ((System.Windows.Forms.Control)target).Click += (((System.EventHandler)arg1));
        }

        /// <summary>
        /// When clicked, a button whose DialogResult is not None closes a modally shown form and
        /// passes that value on as the form's result.
        /// </summary>
        internal static void SetDialogResult(object target, System.Windows.Forms.DialogResult arg1)
        {
            ((System.Windows.Forms.Button)target).DialogResult = arg1;
        }

        internal static void SetEditValue(object target, object arg1)
        {
            ((DevExpress.XtraEditors.BaseEdit)target).EditValue = arg1;
        }

        internal static object GetEditButtons(object target)
        {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)target).Buttons;
        }

        /// <summary>
        /// AddRange appends in array order after any buttons already present. AddComboBoxItems
        /// below behaves the same way for combo items.
        /// </summary>
        internal static void AddEditorButtons(object target, object arg1)
        {
            ((DevExpress.XtraEditors.Controls.EditorButtonCollection)target).AddRange(((DevExpress.XtraEditors.Controls.EditorButton[])arg1));
        }

        internal static object GetComboBoxItems(object target)
        {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)target).Items;
        }

        internal static void AddComboBoxItems(object target, object arg1)
        {
            ((DevExpress.XtraEditors.Controls.ComboBoxItemCollection)target).AddRange(((object[])arg1));
        }

        internal static void SetCheckCaption(object target, object arg1)
        {
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)target).Caption = (((string)arg1));
        }

        /// <summary>
        /// The Enter key clicks the AcceptButton through IButtonControl.PerformClick.
        /// SetCancelButton below wires Escape the same way.
        /// </summary>
        internal static void SetAcceptButton(object target, object arg1)
        {
            ((System.Windows.Forms.Form)target).AcceptButton = (((System.Windows.Forms.IButtonControl)arg1));
        }

        /// <summary>
        /// With AutoScaleMode set, the form rescales by the ratio of current to recorded
        /// dimensions. Example: recorded 6 by 13 and current 12 by 26 doubles sizes.
        /// </summary>
        internal static void SetAutoScaleDimensions(object target, System.Drawing.SizeF arg1)
        {
            ((System.Windows.Forms.ContainerControl)target).AutoScaleDimensions = arg1;
        }

        internal static void SetAutoScaleMode(object target, System.Windows.Forms.AutoScaleMode arg1)
        {
            ((System.Windows.Forms.ContainerControl)target).AutoScaleMode = arg1;
        }

        internal static void SetCancelButton(object target, object arg1)
        {
            ((System.Windows.Forms.Form)target).CancelButton = (((System.Windows.Forms.IButtonControl)arg1));
        }

        /// <summary>
        /// ClientSize excludes the border and title bar, so the form's outer size depends on
        /// FormBorderStyle.
        /// </summary>
        internal static void SetClientSize(object target, System.Drawing.Size arg1)
        {
            ((System.Windows.Forms.Form)target).ClientSize = arg1;
        }

        internal static object GetFormControls(object target)
        {
            return ((System.Windows.Forms.Control)target).Controls;
        }

        internal static void SetFormBorderStyle(object target, System.Windows.Forms.FormBorderStyle arg1)
        {
            ((System.Windows.Forms.Form)target).FormBorderStyle = arg1;
        }

        /// <summary>
        /// Performs the same Name assignment as SetControlName.
        /// </summary>
        internal static void SetFormName(object target, object arg1)
        {
            ((System.Windows.Forms.Control)target).Name = (((string)arg1));
        }

        internal static void SetShowIcon(object target, bool arg1)
        {
            ((System.Windows.Forms.Form)target).ShowIcon = arg1;
        }
    }
}
