/*
 * A partial Import form holding a contact lookup by QuickBooks internal ID, an email-settings
 * button handler, two empty change handlers and a long set of static forwarders. Each forwarder
 * takes its target as object, casts it to a concrete WinForms, DevExpress, System.IO, registry,
 * Act or QuickBooks SDK type, and does one property set, event subscription or method call.
 * Callers can therefore pass untyped references, but a wrong type fails only at run time, as an
 * InvalidCastException at the cast. Forwarders that return values hand them back as object or as a
 * plain value type.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using DevExpress.XtraEditors;
using System.Data;
using System.ComponentModel;
using Act.UI;
using Act.Framework.Lookups;

namespace QBImportTable
{
    public partial class Import : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds a single criterion comparing the QuickBooks internal ID column with ID, runs a
        /// contact lookup with it, and returns the resulting contact list.
        /// </summary>
        public Act.Framework.Contacts.ContactList ActCustomerLookupByID(string ID)
        {
            // The column is found through the lookup helpers by the field name
            // QBCore.fd_QBInternalID, then cast to CriteriaColumn.
            CriteriaColumn AccoundID = (CriteriaColumn)GetCriteriaColumn(GetLookups(GetActFramework(actApplication)), QBCore.fd_QBInternalID);
            ContactLookup Customerlookup;
            Act.Framework.Contacts.ContactList customerList;
            Criteria[] cra;

            // A one-element criteria array, so the only condition is that the column equals ID.
            cra = new Act.Framework.Lookups.Criteria[1] { (new Criteria(LogicalOperator.End, 0, 0, AccoundID, OperatorEnum.EqualTo, ID)) };
            // The framework and lookups are fetched again here rather than reused from the column
            // step; the two true flags pass straight through to LookupContactsWithReplace.
            Customerlookup = (ContactLookup)LookupContactsWithReplace(GetLookups(GetActFramework(actApplication)), cra, true, true);

            // The lookup result is cast to ContactList; null is passed as the second argument.
            customerList = (Act.Framework.Contacts.ContactList)GetLookupContacts(Customerlookup, null);
            return customerList;

        }

        /// <summary>
        /// ShowDialog blocks until EmailSettings closes, so the settings are handled entirely
        /// inside that dialog before this handler continues.
        /// </summary>
        public void btn_EmailSettings_Click(object sender, System.EventArgs e)
        {
            EmailSettings oES;
            bool updtSettings;

            oES = new EmailSettings();
            updtSettings = oES.ShowDialog() == DialogResult.OK;

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed
            // explicitly here.
            oES.Dispose();
        }

        private void OnMultiJobChanged(object sender, EventArgs e)
        {
        }

        private void OnGroupBox4Changed(object sender, EventArgs e)
        {
        }

        internal static object GetSpecialFolderPath(Environment.SpecialFolder e){
            return Environment.GetFolderPath(e);
        }
        /// <summary>
        /// Both arguments must be strings; if g is a rooted path, Path.Combine returns g and
        /// ignores e.
        /// </summary>
        internal static object CombinePaths(object e, object g){
            return Path.Combine((string)e, (string)g);
        }
        internal static bool IsRadioChecked(object e) => ((System.Windows.Forms.RadioButton)e).Checked;
        internal static void WriteLineToWriter(object e, object g) => ((System.IO.TextWriter)e).WriteLine((string)g);
        internal static bool IsCheckBoxChecked(object e) => ((System.Windows.Forms.CheckBox)e).Checked;
        internal static object GetControlText(object e) => ((System.Windows.Forms.Control)e).Text;
        internal static bool IsCheckEditChecked(object e) => ((DevExpress.XtraEditors.CheckEdit)e).Checked;
        internal static void WriteBoolLine(object e, bool g) => ((System.IO.TextWriter)e).WriteLine(g);
        internal static void CloseWriter(object e) => ((System.IO.TextWriter)e).Close();
        /// <summary>
        /// ReadLine returns null once the reader reaches the end of its input, which callers can
        /// use to end a read loop.
        /// </summary>
        internal static object ReadReaderLine(object e) => ((System.IO.TextReader)e).ReadLine();
        /// <summary>
        /// Replaces every occurrence, case-sensitively; an empty search string makes string.Replace
        /// throw ArgumentException.
        /// </summary>
        internal static object ReplaceText(object e, object g, object o) => ((string)e).Replace((string)g, (string)o);
        /// <summary>
        /// String equality here compares values ordinally and case-sensitively; two nulls compare
        /// equal, and null never equals "".
        /// </summary>
        internal static bool AreStringsEqual(object e, object g) {
            return (String)e == (string)g;
        }
        internal static void SetRadioChecked(object e, bool g) => ((System.Windows.Forms.RadioButton)e).Checked = (bool)g;
        internal static void SetCheckBoxChecked(object e, bool g) => ((System.Windows.Forms.CheckBox)e).Checked = (bool)g;
        internal static void SetCheckEditChecked(object e, bool g) => ((DevExpress.XtraEditors.CheckEdit)e).Checked = (bool)g;
        internal static void SetControlText(object e, object g) => ((System.Windows.Forms.Control)e).Text = (string)g;
        internal static void CloseReader(object e) => ((System.IO.TextReader)e).Close();       
        internal static void DisposeContainer(object e) => ((System.ComponentModel.Container)e).Dispose();
        internal static void DisposeForm(object e, bool g) => ((System.Windows.Forms.Form)e).Dispose();
        internal static object GetCheckEditProperties(object e) => ((DevExpress.XtraEditors.CheckEdit)e).Properties;
        /// <summary>
        /// BeginInit and EndInit are meant to bracket a control's property setup, with
        /// SuspendControlLayout and ResumeControlLayout around the same block; layout suspension is
        /// counted, so each suspend needs its own resume before layout runs again.
        /// </summary>
        internal static void BeginInitControl(object e) => ((System.ComponentModel.ISupportInitialize)e).BeginInit();
        internal static void SuspendControlLayout(object e) => ((System.Windows.Forms.Control)e).SuspendLayout();
        internal static object GetTextEditProperties(object e) => ((DevExpress.XtraEditors.TextEdit)e).Properties;
        /// <summary>
        /// Performs the same call as SuspendControlLayout.
        /// </summary>
        internal static void SuspendLayoutForControl(object e) => ((System.Windows.Forms.Control)e).SuspendLayout();
        internal static void SetButtonDialogResult(object e, System.Windows.Forms.DialogResult g) => ((System.Windows.Forms.Button)e).DialogResult = (System.Windows.Forms.DialogResult)g;
        internal static void SetControlLocation(object e, System.Drawing.Point g) => ((System.Windows.Forms.Control)e).Location = (System.Drawing.Point)g;
        internal static void SetControlName(object e, object g) => ((System.Windows.Forms.Control)e).Name = (string)g;
        internal static void SetControlSize(object e, System.Drawing.Size g) => ((System.Windows.Forms.Control)e).Size = (System.Drawing.Size)g;
        internal static void SetControlTabIndex(object e, int g) => ((System.Windows.Forms.Control)e).TabIndex = (int)g;
        /// <summary>
        /// g must be an EventHandler delegate or the cast throws; the handler stays attached for
        /// the control's lifetime.
        /// </summary>
        internal static void AddControlClickHandler(object e, object g) => ((System.Windows.Forms.Control)e).Click += (System.EventHandler)g;
        internal static void SetBaseEditValue(object e, object g) => ((DevExpress.XtraEditors.BaseEdit)e).EditValue = g;
        internal static void SetRepositoryCaption(object e, object g) => ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)e).Caption = (string)g;
        /// <summary>
        /// Returns the Controls collection as object; AddControlToCollection casts it back before
        /// adding a child.
        /// </summary>
        internal static object GetControlChildren(object e) => ((System.Windows.Forms.Control)e).Controls;
        internal static void AddControlToCollection(object e, object g) => ((System.Windows.Forms.Control.ControlCollection)e).Add((System.Windows.Forms.Control)g);
        internal static void SetGroupBoxTabStop(object e, bool g) => ((System.Windows.Forms.GroupBox)e).TabStop = (bool)g;
        internal static void SetControlAutoSize(object e, bool g) => ((System.Windows.Forms.Control)e).AutoSize = (bool)g;
        internal static void SetButtonBaseVisualStyle(object e, bool g) => ((System.Windows.Forms.ButtonBase)e).UseVisualStyleBackColor = (bool)g;
        internal static void SetRadioTabStop(object e, bool g) => ((System.Windows.Forms.RadioButton)e).TabStop = (bool)g;
        internal static void AddCheckBoxCheckedHandler(object e, object g) => ((System.Windows.Forms.CheckBox)e).CheckedChanged += (System.EventHandler)g;
        internal static void SetTabControlSelectedIndex(object e, int g) => ((System.Windows.Forms.TabControl)e).SelectedIndex = (int)g;
        internal static void SetTabPageLocation(object e, System.Drawing.Point g) => ((System.Windows.Forms.TabPage)e).Location = (System.Drawing.Point)g;
        internal static void SetControlPadding(object e, System.Windows.Forms.Padding g) => ((System.Windows.Forms.Control)e).Padding = (System.Windows.Forms.Padding)g;
        internal static void SetTabPageTabIndex(object e, int g) => ((System.Windows.Forms.TabPage)e).TabIndex = (int)g;
        internal static void SetTabPageVisualStyle(object e, bool g) => ((System.Windows.Forms.TabPage)e).UseVisualStyleBackColor = (bool)g;
        internal static void SetRepositoryBorderStyle(object e, DevExpress.XtraEditors.Controls.BorderStyles g) => ((DevExpress.XtraEditors.Repository.RepositoryItem)e).BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)g;
        internal static void AddControlEnterHandler(object e, object g) => ((System.Windows.Forms.Control)e).Enter += (System.EventHandler)g;
        internal static void SetBaseControlToolTip(object e, object g) => ((DevExpress.XtraEditors.BaseControl)e).ToolTip = (string)g;
        internal static void AddCheckEditCheckedHandler(object e, object g) => ((DevExpress.XtraEditors.CheckEdit)e).CheckedChanged += (System.EventHandler)g;
        internal static void SetFormAutoScaleBaseSize(object e, System.Drawing.Size g) => ((System.Windows.Forms.Form)e).AutoScaleBaseSize = (System.Drawing.Size)g;
        /// <summary>
        /// Pressing Esc on the form clicks the button passed here; together with
        /// SetButtonDialogResult, a modal form then closes with that result.
        /// </summary>
        internal static void SetFormCancelButton(object e, object g) => ((System.Windows.Forms.Form)e).CancelButton = (System.Windows.Forms.IButtonControl)g;
        internal static void SetFormClientSize(object e, System.Drawing.Size g) => ((System.Windows.Forms.Form)e).ClientSize = (System.Drawing.Size)g;
        internal static object GetControlChildCollection(object e) => ((System.Windows.Forms.Control)e).Controls;
        internal static void SetFormBorderStyle(object e, System.Windows.Forms.FormBorderStyle g) => ((System.Windows.Forms.Form)e).FormBorderStyle = (System.Windows.Forms.FormBorderStyle)g;
        internal static void SetControlDisplayName(object e, object g) => ((System.Windows.Forms.Control)e).Name = (string)g;
        internal static void SetFormShowIcon(object e, bool g) => ((System.Windows.Forms.Form)e).ShowIcon = (bool)g;
        /// <summary>
        /// FormClosing needs a FormClosingEventHandler; a plain EventHandler fails the cast.
        /// </summary>
        internal static void AddFormClosingHandler(object e, object g) => ((System.Windows.Forms.Form)e).FormClosing += (System.Windows.Forms.FormClosingEventHandler)g;
        internal static void AddFormLoadHandler(object e, object g) => ((System.Windows.Forms.Form)e).Load += (System.EventHandler)g;
        internal static void EndInitControl(object e) => ((System.ComponentModel.ISupportInitialize)e).EndInit();
        /// <summary>
        /// ResumeLayout(false) lifts the suspension without running pending layout, which
        /// PerformControlLayout can then force once.
        /// </summary>
        internal static void ResumeControlLayout(object e, bool g) => ((System.Windows.Forms.Control)e).ResumeLayout((bool)g);
        internal static void PerformControlLayout(object e) => ((System.Windows.Forms.Control)e).PerformLayout();
        internal static void ResumePanelLayout(object e, bool g) => ((System.Windows.Forms.Control)e).ResumeLayout((bool)g);
        internal static System.Windows.Forms.DialogResult ShowMessageBox(object e) => MessageBox.Show((string)e);
        internal static System.DateTime GetCurrentTime() => System.DateTime.Now;
        /// <summary>
        /// OpenSubKey returns null when the key does not exist, whereas CreateSubKey opens an
        /// existing key or creates it; each opened key should be passed to CloseRegistryKey.
        /// </summary>
        internal static object OpenRegistrySubKey(object e, object g) => ((Microsoft.Win32.RegistryKey)e).OpenSubKey((string)g);
        internal static object CreateRegistrySubKey(object e, object g) => ((Microsoft.Win32.RegistryKey)e).CreateSubKey((string)g);
        internal static void CloseRegistryKey(object e) => ((Microsoft.Win32.RegistryKey)e).Close();
        /// <summary>
        /// With o true the key is opened writable, which SetRegistryValue needs; without it, writes
        /// throw.
        /// </summary>
        internal static object OpenRegistrySubKeyWritable(object e, object g, bool o) => ((Microsoft.Win32.RegistryKey)e).OpenSubKey((string)g, o);
        /// <summary>
        /// GetValue returns null when the named value is missing.
        /// </summary>
        internal static object GetRegistryValue(object e, object g) => ((Microsoft.Win32.RegistryKey)e).GetValue((string)g);
        internal static bool IsNullOrEmptyString(object e) => System.String.IsNullOrEmpty((string)e);
        internal static void SetRegistryValue(object e, object g, object o) => ((Microsoft.Win32.RegistryKey)e).SetValue((string)g, (object)o);
        /// <summary>
        /// long.Parse throws on null, on text that is not a number, and on values beyond the long
        /// range.
        /// </summary>
        internal static long ParseLong(object e) => long.Parse((string)e);
        /// <summary>
        /// Subtracts g from e, so the span is positive when e is later; 10:30 minus 10:00 gives
        /// 00:30:00.
        /// </summary>
        internal static System.TimeSpan GetDateDifference(System.DateTime e, System.DateTime g) => (System.DateTime)e - (System.DateTime)g;
        internal static object GetCurrentView(object e) => ((Act.UI.ActApplication)e).CurrentView;
        internal static void RefreshActView(object e) => ((Act.UI.IView)e).RefreshView();
        internal static void LoadQBMaps() => QBCore.Load_Maps();
        internal static void CloseForm(object e) => ((System.Windows.Forms.Form)e).Close();
        /// <summary>
        /// Returns -1 when the character is absent, which GetSubstring cannot take as a length.
        /// With "C:\dir\file.txt" and '\\' it returns 6, and GetSubstring(s, 0, 6) gives "C:\dir".
        /// </summary>
        internal static int GetLastIndexOfChar(object e, char g) => ((string)e).LastIndexOf((char)g);
        internal static int GetStringLength(object e) => ((string)e).Length;
        internal static object GetSubstring(object e, int g, int o) => ((string)e).Substring((int)g, (int)o);
        /// <summary>
        /// Passes the application's ActFramework to AllowLaunchAdmin and returns its verdict;
        /// IsLaunchAllowed does the same with AllowLaunch.
        /// </summary>
        internal static bool IsLaunchAdminAllowed(object e) => DorleTro.API.Manager.SharedFunctions.AllowLaunchAdmin(((Act.UI.ActApplication)e).ActFramework);
        internal static System.Windows.Forms.DialogResult ShowMessageBoxWithButtons(object e, object g, System.Windows.Forms.MessageBoxButtons o, System.Windows.Forms.MessageBoxIcon s) => MessageBox.Show((string)e, (string)g, (MessageBoxButtons)o, (MessageBoxIcon)s);
        /// <summary>
        /// The shown form is not disposed when it closes; DisposeComponent or DisposeForm does that
        /// afterwards.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowFormDialog(object e) => ((System.Windows.Forms.Form)e).ShowDialog();
        internal static void DisposeComponent(object e) => ((System.ComponentModel.Component)e).Dispose();
        internal static bool IsLaunchAllowed(object e) => DorleTro.API.Manager.SharedFunctions.AllowLaunch(((Act.UI.ActApplication)e).ActFramework);
        /// <summary>
        /// Sets the described property on component g to value o.
        /// </summary>
        internal static void SetPropertyDescriptorValue(object e, object g, object o) => ((System.ComponentModel.PropertyDescriptor)e).SetValue((object)g, (object)o);
        /// <summary>
        /// For a null string these Convert calls return DateTime.MinValue, 0 and 0 rather than
        /// throwing; malformed text throws FormatException, and parsing uses the current culture.
        /// </summary>
        internal static System.DateTime ConvertToDateTime(object e) => System.Convert.ToDateTime((string)e);
        internal static int ConvertToInt(object e) => System.Convert.ToInt32((string)e);
        internal static decimal ConvertToDecimal(object e) => System.Convert.ToDecimal((string)e);
        /// <summary>
        /// OpenConnection must come before BeginQBSession, since a session is begun on an open
        /// connection.
        /// </summary>
        internal static void OpenQBConnection(object e, object g, object o) => ((Keystroke.InteropQBFC8.IQBSessionManager)e).OpenConnection((string)g, (string)o);
        internal static void BeginQBSession(object e, object g, Keystroke.InteropQBFC8.ENOpenMode o) => ((Keystroke.InteropQBFC8.IQBSessionManager)e).BeginSession((string)g, (Keystroke.InteropQBFC8.ENOpenMode)o);
        /// <summary>
        /// The QBXML version travels as a short into QBCore.NewQBMsgSetRequest along with the
        /// session manager.
        /// </summary>
        internal static object CreateQBMsgSetRequest(object e, short Version) => QBCore.NewQBMsgSetRequest((Keystroke.InteropQBFC8.QBSessionManager)e, (short)Version);
        internal static object GetRequestAttributes(object e) => ((Keystroke.InteropQBFC8.IMsgSetRequest)e).Attributes;
        /// <summary>
        /// OnError goes on the request's attribute set obtained through GetRequestAttributes and
        /// decides how the message set behaves when one request fails.
        /// </summary>
        internal static void SetRequestOnError(object e, Keystroke.InteropQBFC8.ENRqOnError g) => ((Keystroke.InteropQBFC8.IAttributesRqSet)e).OnError = g;
        /// <summary>
        /// Appends a customer query to the message set and returns it; GetCustomerListQuery then
        /// reaches its list filter.
        /// </summary>
        internal static object AppendCustomerQuery(object e) => ((Keystroke.InteropQBFC8.IMsgSetRequest)e).AppendCustomerQueryRq();
        internal static object GetCustomerListQuery(object e) => ((Keystroke.InteropQBFC8.ICustomerQuery)e).ORCustomerListQuery;
    }
}
