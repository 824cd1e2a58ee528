/*
 * Static helpers that each cast untyped object arguments to a concrete type and do one thing with
 * it: read or write one property, subscribe one event handler, or make one call. The targets are
 * WinForms controls, DevExpress editors and tab controls, a BackgroundWorker, customer and address
 * records, and the SyncApiClient. The groups cover building the form's layout, copying a
 * customer's fields into editors and back, running work in the background, and vetoing editor
 * changes. No member keeps state. A wrong argument type throws InvalidCastException at the cast,
 * and a null receiver throws NullReferenceException on the member access.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using Import2;
using DorleTro.Shared;
using DorleTro.Shared.Customers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class EditCustomerForm : XtraForm
    {
        internal static object LoadSessionData()
        {
            // The client comes back as object and is later cast back by LookupCustomer and
            // SaveCustomer, so only a SyncApiClient may be passed to those two.
            return SyncApiClient.Instance();
        }

        internal static void SetControlEnabled(object control, bool enabled) => ((Control)control).Enabled = enabled;

        internal static void ShowControl(object control) => ((Control)control).Show();

        /// <summary>
        /// The handler must be a DoWorkEventHandler or the cast throws. Subscribe it before
        /// StartWorkerAsync, or the worker runs with no work to do.
        /// </summary>
        internal static void AddWorkerDoWorkHandler(object worker, object handler) => ((BackgroundWorker)worker).DoWork += (DoWorkEventHandler)handler;

        /// <summary>
        /// RunWorkerCompleted fires once DoWork returns or throws, so this handler is where errors
        /// from the work surface.
        /// </summary>
        internal static void AddWorkerCompletedHandler(object worker, object handler) => ((BackgroundWorker)worker).RunWorkerCompleted += (RunWorkerCompletedEventHandler)handler;

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if the worker is still busy from an
        /// earlier start.
        /// </summary>
        internal static void StartWorkerAsync(object worker) => ((BackgroundWorker)worker).RunWorkerAsync();

        internal static void HideControl(object control) => ((Control)control).Hide();

        /// <summary>
        /// The cast succeeds because RunWorkerCompletedEventArgs derives from
        /// AsyncCompletedEventArgs. Error is null when DoWork finished without throwing and
        /// otherwise holds the thrown exception.
        /// </summary>
        internal static object GetAsyncError(object args) => ((AsyncCompletedEventArgs)args).Error;

        /// <summary>
        /// Check GetAsyncError for null before calling this, since a null exception makes the
        /// property read throw.
        /// </summary>
        internal static object GetExceptionMessage(object exception) => ((Exception)exception).Message;

        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Returns the button the user pressed, for example DialogResult.Yes when the buttons
            // are YesNo.
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        internal static void CloseForm(object form) => ((Form)form).Close();

        internal static object ConcatStrings(object first, object second)
        {
            // string.Concat treats a null argument as empty, so "Edit " plus null yields "Edit ".
            return string.Concat((string)first, (string)second);
        }

        internal static object GetItemName(object item) => ((QbItemBase)item).Name;

        internal static void SetControlText(object control, object text) => ((Control)control).Text = (string)text;

        internal static double GetCustomerBalance(object customer) => ((Customer)customer).Balance;

        /// <summary>
        /// Converting a double to decimal throws OverflowException for NaN, infinity or magnitudes
        /// beyond decimal's range. An ordinary balance such as 125.5 becomes 125.5m.
        /// </summary>
        internal static decimal ToDecimal(double value)
        {
            return (decimal)value;
        }

        internal static void SetSpinEditValue(object spinEdit, decimal value) => ((SpinEdit)spinEdit).Value = value;

        internal static object GetCompanyName(object customer) => ((Customer)customer).CompanyName;

        internal static object GetSalutation(object customer) => ((Customer)customer).Salutation;

        internal static object GetFirstName(object customer) => ((Customer)customer).FirstName;

        internal static object GetMiddleName(object customer) => ((Customer)customer).MiddleName;

        internal static object GetLastName(object customer) => ((Customer)customer).LastName;

        internal static object GetJobDescription(object customer) => ((Customer)customer).JobDesc;

        internal static object GetPhone(object customer) => ((Customer)customer).Phone;

        internal static object GetAltPhone(object customer) => ((Customer)customer).AltPhone;

        internal static object GetFax(object customer) => ((Customer)customer).Fax;

        internal static object GetEmail(object customer) => ((Customer)customer).Email;

        internal static object GetAltContact(object customer) => ((Customer)customer).AltContact;

        internal static object GetSalesTaxCode(object customer) => ((Customer)customer).SalesTaxCode;

        internal static object GetSalesTaxCountry(object customer) => ((Customer)customer).SalesTaxCountry;

        internal static object GetSalesTaxNumber(object customer) => ((Customer)customer).SalesTaxNumber;

        internal static object GetCustomerType(object customer) => ((Customer)customer).CustomerType;

        internal static object GetSalesRep(object customer) => ((Customer)customer).SalesRep;

        internal static object GetBillingAddress(object customer) => ((Customer)customer).BillingAddress;

        internal static object GetAddress1(object address) => ((Address)address).Address1;

        /// <summary>
        /// The result is the platform line break, "\r\n" on Windows. It serves as the separator
        /// placed between address lines before they are joined into one memo text.
        /// </summary>
        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }

        internal static object GetAddress2(object address) => ((Address)address).Address2;

        internal static object GetAddress3(object address) => ((Address)address).Address3;

        internal static object GetAddress4(object address) => ((Address)address).Address4;

        internal static object GetAddress5(object address) => ((Address)address).Address5;

        /// <summary>
        /// The strings are joined with no separator, and null elements count as empty. For example,
        /// {"1 Main St", NewLine, "Suite 4"} becomes two lines. A null array throws
        /// ArgumentNullException.
        /// </summary>
        internal static object ConcatStringArray(object values)
        {
            return string.Concat((string[])values);
        }

        internal static object GetCity(object address) => ((Address)address).City;

        internal static object GetCountry(object address) => ((Address)address).Country;

        internal static object GetNote(object address) => ((Address)address).Note;

        internal static object GetState(object address) => ((Address)address).State;

        internal static object GetPostalCode(object address) => ((Address)address).PostalCode;

        internal static object GetShippingAddress(object customer) => ((Customer)customer).ShippingAddress;

        internal static bool IsCustomerActive(object customer) => ((Customer)customer).IsActive;

        internal static void SetCheckEditChecked(object checkEdit, bool isChecked) => ((CheckEdit)checkEdit).Checked = isChecked;

        /// <summary>
        /// The list id is passed as a string key to the client, and the result comes back untyped
        /// for the Customer getters above.
        /// </summary>
        internal static object LookupCustomer(object client, object listId) => ((SyncApiClient)client).GetCustomer((string)listId);

        internal static object GetControlText(object control) => ((Control)control).Text;

        internal static void SetItemName(object item, object name) => ((QbItemBase)item).Name = (string)name;

        internal static decimal GetSpinEditValue(object spinEdit) => ((SpinEdit)spinEdit).Value;

        /// <summary>
        /// A decimal with more significant digits than a double holds is rounded, so a value read
        /// back from a spin editor may differ in its last digits.
        /// </summary>
        internal static double ToDouble(decimal value)
        {
            return (double)value;
        }

        internal static void SetCustomerBalance(object customer, double balance) => ((Customer)customer).Balance = balance;

        internal static void SetCompanyName(object customer, object value) => ((Customer)customer).CompanyName = (string)value;

        internal static void SetSalutation(object customer, object value) => ((Customer)customer).Salutation = (string)value;

        internal static void SetFirstName(object customer, object value) => ((Customer)customer).FirstName = (string)value;

        internal static void SetMiddleName(object customer, object value) => ((Customer)customer).MiddleName = (string)value;

        internal static void SetLastName(object customer, object value) => ((Customer)customer).LastName = (string)value;

        internal static void SetJobDescription(object customer, object value) => ((Customer)customer).JobDesc = (string)value;

        internal static void SetPhone(object customer, object value) => ((Customer)customer).Phone = (string)value;

        internal static void SetAltPhone(object customer, object value) => ((Customer)customer).AltPhone = (string)value;

        internal static void SetFax(object customer, object value) => ((Customer)customer).Fax = (string)value;

        internal static void SetEmail(object customer, object value) => ((Customer)customer).Email = (string)value;

        internal static void SetAltContact(object customer, object value) => ((Customer)customer).AltContact = (string)value;

        internal static void SetSalesTaxCountry(object customer, object value) => ((Customer)customer).SalesTaxCountry = (string)value;

        internal static void SetSalesTaxNumber(object customer, object value) => ((Customer)customer).SalesTaxNumber = (string)value;

        internal static bool GetCheckEditChecked(object checkEdit) => ((CheckEdit)checkEdit).Checked;

        internal static void SetIsActive(object customer, bool isActive) => ((Customer)customer).IsActive = isActive;

        /// <summary>
        /// With RemoveEmptyEntries, "A\r\n\r\nB" split on NewLine gives {"A", "B"}. With None it
        /// gives {"A", "", "B"}, so the option decides whether blank memo lines become empty
        /// fields.
        /// </summary>
        internal static object SplitString(object text, object separators, StringSplitOptions options) => ((string)text).Split((string[])separators, options);

        internal static void SetAddress1(object address, object value) => ((Address)address).Address1 = (string)value;

        internal static void SetCity(object address, object value) => ((Address)address).City = (string)value;

        internal static void SetCountry(object address, object value) => ((Address)address).Country = (string)value;

        internal static void SetNote(object address, object value) => ((Address)address).Note = (string)value;

        internal static void SetState(object address, object value) => ((Address)address).State = (string)value;

        internal static void SetPostalCode(object address, object value) => ((Address)address).PostalCode = (string)value;

        /// <summary>
        /// ListId and EditSequence are read from the loaded item so they can be handed unchanged to
        /// SaveCustomer.
        /// </summary>
        internal static object GetListId(object item) => ((QbItemBase)item).ListId;

        internal static object GetEditSequence(object item) => ((QbItemBase)item).EditSequence;

        /// <summary>
        /// The customer, its list id and its edit sequence are cast and passed to UpdateCustomer in
        /// that order. Swapping the two strings still compiles, since both are plain strings.
        /// </summary>
        internal static void SaveCustomer(object client, object customer, object listId, object editSequence) => ((SyncApiClient)client).UpdateCustomer((Customer)customer, (string)listId, (string)editSequence);

        /// <summary>
        /// NewValue is the value the editor is about to take, boxed. It may be null or a
        /// non-string, for example a decimal from a spin editor.
        /// </summary>
        internal static object GetNewValue(object args) => ((ChangingEventArgs)args).NewValue;

        internal static bool IsNullOrEmptyText(object text)
        {
            // The cast throws if the value is not a string, so only pass values from text editors
            // here. Both null and "" return true.
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// In an EditValueChanging handler, setting Cancel to true keeps the editor's previous
        /// value and discards the new one.
        /// </summary>
        internal static void SetCancel(object args, bool cancel) => ((CancelEventArgs)args).Cancel = cancel;

        internal static void DisposeObject(object disposable) => ((IDisposable)disposable).Dispose();

        /// <summary>
        /// Calls the form's Dispose(bool) overload. Passing true releases the managed components as
        /// well as unmanaged resources, following the Component dispose pattern.
        /// </summary>
        internal static void DisposeForm(object form, bool disposing) => ((EditCustomerForm)form).Dispose(disposing);

        internal static void BeginInitialize(object component) => ((ISupportInitialize)component).BeginInit();

        /// <summary>
        /// SuspendLayout defers layout work until a matching ResumeLayout, so the many size and
        /// location sets below do not each trigger a relayout.
        /// </summary>
        internal static void SuspendControlLayout(object control) => ((Control)control).SuspendLayout();

        internal static object GetMemoProperties(object memoEdit) => ((MemoEdit)memoEdit).Properties;

        internal static object GetTextProperties(object textEdit) => ((TextEdit)textEdit).Properties;

        internal static object GetSpinProperties(object spinEdit) => ((SpinEdit)spinEdit).Properties;

        internal static object GetCheckProperties(object checkEdit) => ((CheckEdit)checkEdit).Properties;

        internal static void SuspendFormLayout(object form) => ((XtraForm)form).SuspendLayout();

        internal static void SetTabHeaderLocation(object tabControl, TabHeaderLocation location) => ((XtraTabControl)tabControl).HeaderLocation = location;

        internal static void SetTabHeaderOrientation(object tabControl, TabOrientation orientation) => ((XtraTabControl)tabControl).HeaderOrientation = orientation;

        internal static void SetControlLocation(object control, Point location) => ((Control)control).Location = location;

        internal static void SetControlName(object control, object name) => ((Control)control).Name = (string)name;

        internal static void SetSelectedTabPage(object tabControl, object tabPage) => ((XtraTabControl)tabControl).SelectedTabPage = (XtraTabPage)tabPage;

        internal static void SetControlSize(object control, Size size) => ((Control)control).Size = size;

        internal static void SetControlTabIndex(object control, int tabIndex) => ((Control)control).TabIndex = tabIndex;

        internal static object GetTabPages(object tabControl) => ((XtraTabControl)tabControl).TabPages;

        /// <summary>
        /// Pages are appended in array order, which is the order the tabs appear in.
        /// </summary>
        internal static void AddTabPages(object tabPages, object pages) => ((XtraTabPageCollection)tabPages).AddRange((XtraTabPage[])pages);

        internal static object GetControls(object control) => ((Control)control).Controls;

        /// <summary>
        /// Adding the control to the collection makes the owning control its parent.
        /// </summary>
        internal static void AddControl(object controls, object control) => ((Control.ControlCollection)controls).Add((Control)control);

        internal static void SetTabPageSize(object tabPage, Size size) => ((XtraTabPage)tabPage).Size = size;

        internal static void SetEditValue(object edit, object value) => ((BaseEdit)edit).EditValue = value;

        /// <summary>
        /// LinesCount sets how many text lines the memo editor shows, which also governs its
        /// height.
        /// </summary>
        internal static void SetMemoLinesCount(object properties, int linesCount) => ((RepositoryItemMemoEdit)properties).LinesCount = linesCount;

        internal static void SetMemoScrollBars(object properties, ScrollBars scrollBars) => ((RepositoryItemMemoEdit)properties).ScrollBars = scrollBars;

        internal static void SetMemoWordWrap(object properties, bool wordWrap) => ((RepositoryItemMemoEdit)properties).WordWrap = wordWrap;

        /// <summary>
        /// The handler must be a ChangingEventHandler. It runs before the editor commits a new
        /// value, and it works together with GetNewValue and SetCancel to veto input.
        /// </summary>
        internal static void AddEditValueChangingHandler(object edit, object handler) => ((BaseEdit)edit).EditValueChanging += (ChangingEventHandler)handler;

        /// <summary>
        /// NullText is what the editor displays while its EditValue is null.
        /// </summary>
        internal static void SetRepositoryNullText(object properties, object nullText) => ((RepositoryItem)properties).NullText = (string)nullText;
    }
}
