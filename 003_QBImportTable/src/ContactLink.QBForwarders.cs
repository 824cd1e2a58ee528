/*
 * Partial WinForms/DevExpress form that sets default values for its static filter settings,
 * switches a status label between two fixed texts, and supplies one-line forwarders typed on
 * object. Each forwarder casts its arguments to a concrete type and makes one call, covering file
 * paths and text I/O, tab, grid and progress-bar controls, background workers, logging, Act
 * contact lookups and a QuickBooks QBFC customer query. Among the QuickBooks forwarders are steps
 * for opening a connection, beginning a session, building and sending a request set, reading the
 * responses, and then ending the session and closing the connection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using PrivaNia;

using Act.UI;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using DevExpress.XtraGrid.Views.Base;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    using PrivaNia;

    public partial class ContactLink : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Runs once, before the class is first used, and gives the filter settings their defaults:
        /// no amount, and date and total filtering switched off. DStart and DEnd each read the
        /// clock separately, so they can differ by a few ticks.
        /// </summary>
        static ContactLink()
        {
            FilterAmount = 0;
            FilterDate = false;
            DStart = DateTime.Now;
            DEnd = DateTime.Now;
            FilterTotal = false;
        }

        /// <summary>
        /// Sets a fixed label text. Like any WinForms control property, this must be set on the UI
        /// thread, so code running in a worker needs InvokeOnControl to reach it.
        /// </summary>
        private void ShowPrimaryStatus()
		{
			this.lbl_status.Text = "Processing";
		}

        private void ShowSecondaryStatus()
		{
			this.lbl_status.Text = "Ready";
		}

        /// <summary>
        /// Every forwarder below casts its object arguments directly, so passing the wrong type
        /// throws InvalidCastException at the call site rather than failing later.
        /// </summary>
        internal static object GetFolderPath(System.Environment.SpecialFolder e) { return Environment.GetFolderPath(e); }
        internal static object CombinePath(object e, object g) { return Path.Combine((string)e, (string)g); }
        internal static bool IsRadioChecked(object e) { return ((RadioButton)e).Checked; }
        internal static void WriteTextLine(object e, object g) { ((TextWriter)e).WriteLine((string)g); }
        internal static object GetControlText(object e) { return ((Control)e).Text; }
        internal static void CloseWriter(object e) { ((TextWriter)e).Close(); }
        internal static object ReadTextLine(object e) { return ((TextReader)e).ReadLine(); }
        /// <summary>
        /// Unlike most forwarders, this one is an instance method, so it needs a form instance. A
        /// null source string throws NullReferenceException.
        /// </summary>
        internal object ReplaceText(object e, object g, object o) { return ((string)e).Replace((string)g, (string)o); }
        /// <summary>
        /// Uses string equality by value, which is ordinal and case-sensitive. Two nulls compare
        /// equal, and null never equals "".
        /// </summary>
        internal static bool StringEquals(object e, object g) { return (string)e == (string)g; }
        internal static void SetRadioChecked(object e, bool g) { ((RadioButton)e).Checked = g; }
        internal static void SetControlText(object e, object g) { ((Control)e).Text = (string)g; }
        internal static void CloseReader(object e) { ((TextReader)e).Close(); }
        internal static object GetTabPages(object e) { return ((DevExpress.XtraTab.XtraTabControl)e).TabPages; }
        internal static object GetTabPage(object e, int g) { return ((DevExpress.XtraTab.XtraTabPageCollection)e)[g]; }
        /// <summary>
        /// Works with any CollectionBase, including a tab page collection from GetTabPages.
        /// </summary>
        internal static int GetCollectionCount(object e) { return ((CollectionBase)e).Count; }
        internal static object GetTabControl(object e) { return ((DevExpress.XtraTab.XtraTabPageCollection)e).TabControl; }
        internal static void SetSelectedTabIndex(object e, int g) { ((DevExpress.XtraTab.XtraTabControl)e).SelectedTabPageIndex = g; }
        internal static void SetControlEnabled(object e, bool g) { ((Control)e).Enabled = g; }
        internal static object GetProgressBarProperties(object e) { return ((DevExpress.XtraEditors.MarqueeProgressBarControl)e).Properties; }
        internal static void SetProgressBarStopped(object e, bool g) { ((DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar)e).Stopped = g; }
        internal static void SetControlVisible(object e, bool g) { ((Control)e).Visible = g; }
        internal object GetGridRows(object e) { return ((DataGridView)e).Rows; }
        internal static void ClearGridRows(object e) { ((DataGridViewRowCollection)e).Clear(); }
        /// <summary>
        /// Suppresses view repainting until the matching EndViewUpdate. Each call must be paired,
        /// or the grid view stays frozen.
        /// </summary>
        internal static void BeginViewUpdate(object e) { ((BaseView)e).BeginUpdate(); }
        /// <summary>
        /// DoWork handlers run on a thread-pool thread, so they must reach controls through
        /// InvokeOnControl. Attach the handlers before StartWorker, because events raised earlier
        /// reach no handler.
        /// </summary>
        internal static void AddWorkerDoWorkHandler(object e, object g) { ((BackgroundWorker)e).DoWork += (DoWorkEventHandler)g; }
        internal static void AddWorkerCompletedHandler(object e, object g) { ((BackgroundWorker)e).RunWorkerCompleted += (RunWorkerCompletedEventHandler)g; }
        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if the worker is still busy from a
        /// previous run.
        /// </summary>
        internal static void StartWorker(object e) { ((BackgroundWorker)e).RunWorkerAsync(); }
        internal object GetLogger() { return QBImportTable.Classes.Logger.GetInstance; }
        internal void LogMessage(object e, object g) { ((QBImportTable.Classes.Logger)e).Log((string)g); }
        internal static void EndViewUpdate(object e) { ((BaseView)e).EndUpdate(); }
        /// <summary>
        /// Fills exactly two placeholders. For example, FormatString("{0} of {1}", 3, 10) gives "3
        /// of 10".
        /// </summary>
        internal static object FormatString(object e, object g, object o) { return string.Format((string)e, g, o); }
        /// <summary>
        /// Control.Invoke runs the delegate synchronously on the control's UI thread, blocking the
        /// calling worker until it returns.
        /// </summary>
        internal static object InvokeOnControl(object e, object g) { return ((Control)e).Invoke((Delegate)g); }
        internal static void SetGridDataSource(object e, object g) { ((DevExpress.XtraGrid.GridControl)e).DataSource = g; }
        internal object FindContactFieldByName(object e) { return FieldFinder.FindContactField((string)e); }
        internal static object GetApplicationState(object e) { return ((ActApplication)e).ApplicationState; }
        internal static object GetCurrentContactList(object e) { return ((ActApplicationState)e).CurrentContactList; }
        internal object GetActFramework(object e) { return ((ActApplication)e).ActFramework; }
        internal static object GetContactManager(object e) { return ((ActFramework)e).Contacts; }
        internal static object GetSortedContacts(object e, object g) { return ((ContactManager)e).GetContacts((SortCriteria[])g); }
        internal static object GetContactFieldDescriptor(object e, object g, FieldNameType o) { return ((ContactManager)e).GetContactFieldDescriptor((string)g, o); }
        /// <summary>
        /// Sorts the list in place by the given criteria, so indices fetched before the sort no
        /// longer point at the same items.
        /// </summary>
        internal static void SortDataList(object e, object g) { ((DataList<IData>)e).Sort((SortCriteria[])g); }
        internal static int GetDataListCount(object e) { return ((DataList<IData>)e).Count; }
        /// <summary>
        /// The index is zero-based, so valid values run from 0 to GetDataListCount minus 1.
        /// </summary>
        internal static object GetContactAt(object e, int g) { return ((Act.Framework.Contacts.ContactList)e)[g]; }
        internal static object GetPropertyValue(object e, object g) { return ((PropertyDescriptor)e).GetValue(g); }
        internal static bool StringNotEquals(object e, object g) { return (string)e != (string)g; }
        internal static object GetCompany(object e) { return ((Act.Framework.Contacts.Contact)e).Company; }
        internal static object GetFullName(object e) { return ((Act.Framework.Contacts.Contact)e).FullName; }
        internal static Guid GetEntityId(object e) { return ((Entity)e).ID; }
        internal static void OpenQBConnection(object e, object g, object o) { ((IQBSessionManager)e).OpenConnection((string)g, (string)o); }
        internal static void BeginQBSession(object e, object g, ENOpenMode o) { ((IQBSessionManager)e).BeginSession((string)g, o); }
        /// <summary>
        /// Passes the session manager and requested message version straight to
        /// QBCore.NewQBMsgSetRequest, which builds the request set.
        /// </summary>
        internal static object NewMsgSetRequest(object e, short Version) { return QBCore.NewQBMsgSetRequest((QBSessionManager)e, Version); }
        internal static object GetRequestAttributes(object e) { return ((IMsgSetRequest)e).Attributes; }
        /// <summary>
        /// Sets how the request set continues when one request in it fails.
        /// </summary>
        internal static void SetOnError(object e, ENRqOnError g) { ((IAttributesRqSet)e).OnError = g; }
        internal static object AppendCustomerQueryRequest(object e) { return ((IMsgSetRequest)e).AppendCustomerQueryRq(); }
        internal static object GetCustomerQuery(object e) { return ((ICustomerQuery)e).ORCustomerListQuery; }
        internal static object GetCustomerListFilter(object e) { return ((IORCustomerListQuery)e).CustomerListFilter; }
        internal static object GetFromModifiedDate(object e) { return ((ICustomerListFilter)e).FromModifiedDate; }
        /// <summary>
        /// Parses with the current culture. Text that is not a date throws FormatException, and
        /// null throws ArgumentNullException.
        /// </summary>
        internal static DateTime ParseDateTime(object e) { return DateTime.Parse((string)e); }
        internal static void SetDateTimeValue(object e, DateTime g, bool o) { ((IQBDateTimeType)e).SetValue(g, o); }
        internal static object GetToModifiedDate(object e) { return ((ICustomerListFilter)e).ToModifiedDate; }
        internal static DateTime GetCurrentDateTime() { return DateTime.Now; }
        internal static object GetActiveStatus(object e) { return ((ICustomerListFilter)e).ActiveStatus; }
        internal static void SetActiveStatusValue(object e, ENActiveStatus g) { ((IQBENActiveStatusType)e).SetValue(g); }
        internal static object GetNameFilter(object e) { return ((ICustomerListFilter)e).ORNameFilter; }
        internal static object GetNameRangeFilter(object e) { return ((IORNameFilter)e).NameRangeFilter; }
        internal static object GetFromName(object e) { return ((INameRangeFilter)e).FromName; }
        internal static void SetStringValue(object e, object g) { ((IQBStringType)e).SetValue((string)g); }
        internal static object GetToName(object e) { return ((INameRangeFilter)e).ToName; }
        internal static object GetIncludeRetElementList(object e) { return ((ICustomerQuery)e).IncludeRetElementList; }
        internal static void AddToList(object e, object g) { ((IBSTRList)e).Add((string)g); }
        /// <summary>
        /// Sends the whole request set in one call and returns the combined response set.
        /// </summary>
        internal static object SendRequests(object e, object g) { return ((IQBSessionManager)e).DoRequests((IMsgSetRequest)g); }
        internal static object GetResponseList(object e) { return ((IMsgSetResponse)e).ResponseList; }
        /// <summary>
        /// Start resumes without resetting, so elapsed time adds up across repeated start and stop
        /// calls on the same Stopwatch.
        /// </summary>
        internal static void StartStopwatch(object e) { ((Stopwatch)e).Start(); }
        /// <summary>
        /// Pair this with GetResponseCount. Indices run from 0 to Count minus 1.
        /// </summary>
        internal static object GetResponseAt(object e, int g) { return ((IResponseList)e).GetAt(g); }
        internal static object GetResponseDetail(object e) { return ((IResponse)e).Detail; }
        internal static object GetResponseType(object e) { return ((IResponse)e).Type; }
        internal static short GetResponseTypeValue(object e) { return ((IResponseType)e).GetValue(); }
        /// <summary>
        /// Pair this with GetCustomerRetCount to walk each returned customer record by a zero-based
        /// index.
        /// </summary>
        internal static object GetCustomerRetAt(object e, int g) { return ((ICustomerRetList)e).GetAt(g); }
        internal static object GetCustomerRetListId(object e) { return ((ICustomerRet)e).ListID; }
        internal static object GetIdValue(object e) { return ((IQBIDType)e).GetValue(); }
        internal static bool IsCheckEditChecked(object e) { return ((DevExpress.XtraEditors.CheckEdit)e).Checked; }
        internal static object GetParentRef(object e) { return ((ICustomerRet)e).ParentRef; }
        internal static object GetBaseRefListId(object e) { return ((IQBBaseRef)e).ListID; }
        /// <summary>
        /// Treats null and "" as empty, while a string of spaces such as " " counts as non-empty.
        /// </summary>
        internal static bool IsNullOrEmpty(object e) { return string.IsNullOrEmpty((string)e); }
        internal static object GetCompanyName(object e) { return ((ICustomerRet)e).CompanyName; }
        internal static object GetStringValue(object e) { return ((IQBStringType)e).GetValue(); }
        internal static object GetContactRef(object e) { return ((ICustomerRet)e).Contact; }
        internal static object GetCustomerName(object e) { return ((ICustomerRet)e).Name; }
        internal static object GetAccountNumber(object e) { return ((ICustomerRet)e).AccountNumber; }
        internal static object GetPhone(object e) { return ((ICustomerRet)e).Phone; }
        internal static object GetEmail(object e) { return ((ICustomerRet)e).Email; }
        internal static object GetExceptionMessage(object e) { return ((Exception)e).Message; }
        /// <summary>
        /// string.Concat treats null as empty, so ConcatStrings("Error: ", null) gives "Error: ".
        /// </summary>
        internal static object ConcatStrings(object e, object g) { return string.Concat((string)e, (string)g); }
        internal static void LogMessageWithLevel(object e, object g, QBImportTable.Classes.LogLevel level) { ((QBImportTable.Classes.Logger)e).Log((string)g, level); }
        internal static int GetCustomerRetCount(object e) { return ((ICustomerRetList)e).Count; }
        internal static int GetResponseCount(object e) { return ((IResponseList)e).Count; }
        internal static void StopStopwatch(object e) { ((Stopwatch)e).Stop(); }
        /// <summary>
        /// Once StopStopwatch has run, this value stays fixed until the stopwatch is started again.
        /// </summary>
        internal static long GetElapsedMilliseconds(object e) { return ((Stopwatch)e).ElapsedMilliseconds; }
        internal static void EndQBSession(object e) { ((IQBSessionManager)e).EndSession(); }
        internal static void CloseConnection(object e) { ((IQBSessionManager)e).CloseConnection(); }
        /// <summary>
        /// Shows a modal box that blocks the caller until the user closes it. With the single
        /// default button, the result is DialogResult.OK.
        /// </summary>
        internal static DialogResult ShowMessageBox(object e) { return MessageBox.Show((string)e); }
        /// <summary>
        /// Converts using the current culture, and a null string throws NullReferenceException.
        /// </summary>
        internal static object ToUpperCase(object e) { return ((string)e).ToUpper(); }
    }
}
