/*
 * Static forwarders that each take untyped arguments, cast them to a concrete type and perform one
 * member access or call. They cover the QBFC invoice-line and item-query objects, DataGridView
 * rows and cells, DevExpress editors and appearance, Act contact lookups, and form layout setup.
 * Callers chain them, so one call's result feeds the next. For example, GetGridRows, then
 * GetGridRow, GetRowCells, GetCellByColumnName and GetCellValue go from a grid to one cell's
 * value. No helper keeps state. Every cast is a direct cast, so an argument of the wrong type
 * throws InvalidCastException at the helper.
 */
using Keystroke.InteropQBFC8;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Act.UI;
using Act.Framework;
using Act.Shared.Collections;
using Act.Framework.Contacts;

namespace QBImportTable
{
    public partial class CreateInvoice : XtraForm
    {
        /// <summary>
        /// Adds a new entry to the invoice's line list and returns it. GetInvoiceLineAdd then takes
        /// the line-add object out of that entry so its fields can be filled.
        /// </summary>
        internal static object AppendInvoiceLine(object e) => ((IORInvoiceLineAddList)e).Append();

        internal static object GetInvoiceLineAdd(object e) => ((IORInvoiceLineAdd)e).InvoiceLineAdd;

        internal static object GetGridRows(object e) => ((DataGridView)e).Rows;

        /// <summary>
        /// Indexes by position, so g must be between 0 and Count-1 (see GetRowCount). Otherwise
        /// DataGridViewRowCollection throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object GetGridRow(object e, int g) => ((DataGridViewRowCollection)e)[g];

        internal static object GetRowCells(object e) => ((DataGridViewRow)e).Cells;

        /// <summary>
        /// The column key is cast to string and looked up by column Name, not HeaderText. An
        /// unknown name makes the cell collection throw.
        /// </summary>
        internal static object GetCellByColumnName(object e, object g) => ((DataGridViewCellCollection)e)[(string)g];

        /// <summary>
        /// Returns the raw cell value, which is null for a cell that was never filled. The parse
        /// helpers below receive it as it is.
        /// </summary>
        internal static object GetCellValue(object e) => ((DataGridViewCell)e).Value;

        internal static object GetItemRef(object e) => ((IInvoiceLineAdd)e).ItemRef;

        internal static object GetLineDescription(object e) => ((IInvoiceLineAdd)e).Desc;

        internal static object GetRatePriceLevel(object e) => ((IInvoiceLineAdd)e).ORRatePriceLevel;

        /// <summary>
        /// Gives the rate element of the price-level choice. Its value is set through
        /// SetPriceTypeValue.
        /// </summary>
        internal static object GetPriceLevelRate(object e) => ((IORRatePriceLevel)e).Rate;

        internal static double ParseDouble(object e)
        {
            // Casts to string first, so only string input works. Parsing follows the current
            // culture: "12.5" gives 12.5 under en-US, a null string gives 0, and text that is not
            // a number throws FormatException.
            return Convert.ToDouble((string)e);
        }

        /// <summary>
        /// The QBFC field objects for price, quantity and amount each have their own SetValue. Each
        /// setter here takes a double already parsed by the caller.
        /// </summary>
        internal static void SetPriceTypeValue(object e, double g) => ((IQBPriceType)e).SetValue(g);

        internal static object GetLineQuantity(object e) => ((IInvoiceLineAdd)e).Quantity;

        internal static void SetQuantityValue(object e, double g) => ((IQBQuanType)e).SetValue(g);

        internal static object GetLineAmount(object e) => ((IInvoiceLineAdd)e).Amount;

        internal static void SetAmountValue(object e, double g) => ((IQBAmountType)e).SetValue(g);

        internal static object GetLineTaxAmount(object e) => ((IInvoiceLineAdd)e).TaxAmount;

        internal static object GetSalesTaxCodeRef(object e) => ((IInvoiceLineAdd)e).SalesTaxCodeRef;

        internal static int GetRowCount(object e) => ((DataGridViewRowCollection)e).Count;

        /// <summary>
        /// Case-sensitive ordinal comparison. A null first argument throws NullReferenceException,
        /// while a null second argument just gives false.
        /// </summary>
        internal static bool TextEquals(object e, object g) => ((string)e).Equals((string)g);

        /// <summary>
        /// Uses the current culture's casing rules. Combined with TrimText, it makes a case- and
        /// space-insensitive key, for example " svc " becoming "SVC".
        /// </summary>
        internal static object ToUpperText(object e) => ((string)e).ToUpper();

        internal static object TrimText(object e) => ((string)e).Trim();

        /// <summary>
        /// DataGridView reports -1 for the column or row header, so callers must check for it
        /// before indexing cells.
        /// </summary>
        internal static int GetEventColumnIndex(object e) => ((DataGridViewCellEventArgs)e).ColumnIndex;

        internal static int ParseInt(object e)
        {
            // Needs whole-number text: "3" gives 3, while "3.0" or "" throws FormatException. A
            // null string gives 0.
            return Convert.ToInt32((string)e);
        }

        internal static void SetCellValue(object e, object g) => ((DataGridViewCell)e).Value = g;

        internal static double ToDoubleValue(object e)
        {
            // Unlike ParseDouble, this accepts any IConvertible value, such as a boxed decimal
            // from a cell. Null gives 0.
            return Convert.ToDouble(e);
        }

        internal static object FormatText(object e, object g)
        {
            // Single-argument string.Format. For example, "{0:N2}" with 3.5 gives "3.50" under
            // en-US culture.
            return string.Format((string)e, g);
        }

        /// <summary>
        /// Often paired with GetEventColumnIndex to find the edited cell. The same -1 header rule
        /// applies.
        /// </summary>
        internal static int GetEventRowIndex(object e) => ((DataGridViewCellEventArgs)e).RowIndex;

        /// <summary>
        /// Positional counterpart of GetCellByColumnName. It depends on the grid's column order
        /// rather than column names.
        /// </summary>
        internal static object GetCellAt(object e, int g) => ((DataGridViewCellCollection)e)[g];

        internal static object GetItemServiceSalesPurchase(object e) => ((IItemServiceRet)e).ORSalesPurchase;

        /// <summary>
        /// Goes through the sales-or-purchase choice of a service item. The description and price
        /// helpers below read from the object this returns.
        /// </summary>
        internal static object GetSalesOrPurchase(object e) => ((IORSalesPurchase)e).SalesOrPurchase;

        internal static object GetSalesOrPurchaseDesc(object e) => ((ISalesOrPurchase)e).Desc;

        internal static object GetSalesOrPurchasePrice(object e) => ((ISalesOrPurchase)e).ORPrice;

        internal static object GetPrice(object e) => ((IORPrice)e).Price;

        /// <summary>
        /// Reads the number from a price field, for example the result of GetPrice, for use as a
        /// line rate.
        /// </summary>
        internal static double GetPriceTypeValue(object e) => ((IQBPriceType)e).GetValue();

        internal static object GetItemServiceListId(object e) => ((IItemServiceRet)e).ListID;

        internal static object GetItemServiceTaxCodeRef(object e) => ((IItemServiceRet)e).SalesTaxCodeRef;

        /// <summary>
        /// Tells whether a QBFC ID field holds a value. Callers can test a ListID or tax-code
        /// reference with it before reading it.
        /// </summary>
        internal static bool IsIdSet(object e) => ((IQBIDType)e).IsSet();

        /// <summary>
        /// The non-inventory, payment, other-charge, discount, subtotal, inventory and
        /// sales-tax-group helpers read the same kinds of fields from each item type's own result
        /// interface. This is because the QBFC item types share no common interface for them.
        /// </summary>
        internal static object GetNonInventorySalesPurchase(object e) => ((IItemNonInventoryRet)e).ORSalesPurchase;

        internal static object GetNonInventoryListId(object e) => ((IItemNonInventoryRet)e).ListID;

        internal static object GetNonInventoryTaxCodeRef(object e) => ((IItemNonInventoryRet)e).SalesTaxCodeRef;

        internal static object GetPaymentListId(object e) => ((IItemPaymentRet)e).ListID;

        internal static object GetOtherChargeListId(object e) => ((IItemOtherChargeRet)e).ListID;

        internal static object GetOtherChargeSalesPurchase(object e) => ((IItemOtherChargeRet)e).ORSalesPurchase;

        internal static object GetDiscountListId(object e) => ((IItemDiscountRet)e).ListID;

        internal static object GetDiscountItemDesc(object e) => ((IItemDiscountRet)e).ItemDesc;

        internal static object GetSubtotalListId(object e) => ((IItemSubtotalRet)e).ListID;

        internal static object GetSubtotalItemDesc(object e) => ((IItemSubtotalRet)e).ItemDesc;

        internal static object GetInventoryFullName(object e) => ((IItemInventoryRet)e).FullName;

        internal static object GetInventorySalesDesc(object e) => ((IItemInventoryRet)e).SalesDesc;

        internal static object GetInventorySalesPrice(object e) => ((IItemInventoryRet)e).SalesPrice;

        internal static object GetInventoryListId(object e) => ((IItemInventoryRet)e).ListID;

        internal static object GetInventoryTaxCodeRef(object e) => ((IItemInventoryRet)e).SalesTaxCodeRef;

        internal static object GetSalesTaxGroupListId(object e) => ((IItemSalesTaxGroupRet)e).ListID;

        /// <summary>
        /// Shows the form modally and blocks until it closes, returning the button result the form
        /// set.
        /// </summary>
        internal static DialogResult ShowDialogResult(object e) => ((Form)e).ShowDialog();

        internal static object GetActFramework(object e) => ((ActApplication)e).ActFramework;

        internal static object GetContacts(object e) => ((ActFramework)e).Contacts;

        /// <summary>
        /// Looks up Act contacts by their Guid IDs, sorted by the given criteria. The arrays are
        /// cast directly, so list types other than arrays throw.
        /// </summary>
        internal static object GetContactsById(object e, object g, object o) => ((ContactManager)e).GetContactsByID((SortCriteria[])g, (Guid[])o);

        /// <summary>
        /// Positional access into the returned contact list.
        /// </summary>
        internal static object GetContactAt(object e, int g) => ((ContactList)e)[g];

        internal static void DisposeComponent(object e) => ((Component)e).Dispose();

        /// <summary>
        /// Culture-sensitive search that returns -1 when the text is absent. Passing -1 to
        /// SubstringText as a start or length makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        internal static int IndexOfText(object e, object g) => ((string)e).IndexOf((string)g);

        internal static object SubstringText(object e, int g, int o) => ((string)e).Substring(g, o);

        internal static void DisposeObject(object e) => ((IDisposable)e).Dispose();

        /// <summary>
        /// Calls the form's protected Dispose(bool) overload, which is reachable because this
        /// helper is a member of CreateInvoice.
        /// </summary>
        internal static void DisposeForm(object e, bool g) => ((CreateInvoice)e).Dispose(g);

        /// <summary>
        /// Pauses layout while many child properties are set. ResumeControlLayout restarts it, and
        /// its flag decides whether pending layout runs at once.
        /// </summary>
        internal static void SuspendControlLayout(object e) => ((Control)e).SuspendLayout();

        internal static object GetDateEditProperties(object e) => ((DateEdit)e).Properties;

        internal static object GetDateEditVistaTimeProperties(object e) => ((RepositoryItemDateEdit)e).VistaTimeProperties;

        /// <summary>
        /// Starts batched initialization on a component that implements ISupportInitialize.
        /// </summary>
        internal static void BeginInitComponent(object e) => ((ISupportInitialize)e).BeginInit();

        internal static object GetTextEditProperties(object e) => ((TextEdit)e).Properties;

        internal static void SuspendFormLayout(object e) => ((XtraForm)e).SuspendLayout();

        /// <summary>
        /// Returns the same collection as GetControlChildren. Either one can supply the collection
        /// for AddControlToCollection.
        /// </summary>
        internal static object GetControlControls(object e) => ((Control)e).Controls;

        internal static void AddControlToCollection(object e, object g) => ((Control.ControlCollection)e).Add((Control)g);

        internal static void SetControlLocation(object e, Point g) => ((Control)e).Location = g;

        internal static void SetControlName(object e, object g) => ((Control)e).Name = (string)g;

        internal static void SetControlSize(object e, Size g) => ((Control)e).Size = g;

        internal static void SetControlTabIndex(object e, int g) => ((Control)e).TabIndex = g;

        internal static void SetGroupBoxTabStop(object e, bool g) => ((GroupBox)e).TabStop = g;

        /// <summary>
        /// Subscribes the given delegate with +=, so calling it twice attaches the handler twice.
        /// The same holds for the other Add*Changed, Add*Removed, Enter and Load helpers.
        /// </summary>
        internal static void AddControlClick(object e, object g) => ((Control)e).Click += (EventHandler)g;

        internal static void SetControlAutoSize(object e, bool g) => ((Control)e).AutoSize = g;

        internal static void SetControlVisible(object e, bool g) => ((Control)e).Visible = g;

        internal static void SetEditValue(object e, object g) => ((BaseEdit)e).EditValue = g;

        internal static object GetButtonEditButtons(object e) => ((RepositoryItemButtonEdit)e).Buttons;

        /// <summary>
        /// Appends several editor buttons at once. The argument must be an EditorButton array.
        /// </summary>
        internal static void AddEditorButtons(object e, object g) => ((EditorButtonCollection)e).AddRange((EditorButton[])g);

        internal static void AddControlTextChanged(object e, object g) => ((Control)e).TextChanged += (EventHandler)g;

        internal static void SetControlAnchor(object e, AnchorStyles g) => ((Control)e).Anchor = g;

        internal static void SetGridAutoSizeRowsMode(object e, DataGridViewAutoSizeRowsMode g) => ((DataGridView)e).AutoSizeRowsMode = g;

        internal static void SetGridColumnHeadersHeightSizeMode(object e, DataGridViewColumnHeadersHeightSizeMode g) => ((DataGridView)e).ColumnHeadersHeightSizeMode = g;

        internal static object GetGridColumns(object e) => ((DataGridView)e).Columns;

        /// <summary>
        /// Columns are added in array order, and that order decides the positions GetCellAt uses.
        /// </summary>
        internal static void AddGridColumns(object e, object g) => ((DataGridViewColumnCollection)e).AddRange((DataGridViewColumn[])g);

        internal static void AddGridCellValueChanged(object e, object g) => ((DataGridView)e).CellValueChanged += (DataGridViewCellEventHandler)g;

        internal static void AddGridRowsRemoved(object e, object g) => ((DataGridView)e).RowsRemoved += (DataGridViewRowsRemovedEventHandler)g;

        internal static void SetColumnHeaderText(object e, object g) => ((DataGridViewColumn)e).HeaderText = (string)g;

        internal static void SetColumnName(object e, object g) => ((DataGridViewColumn)e).Name = (string)g;

        internal static void SetColumnWidth(object e, int g) => ((DataGridViewColumn)e).Width = g;

        internal static void AddComboBoxItems(object e, object g) => ((DataGridViewComboBoxCell.ObjectCollection)e).AddRange((object[])g);

        /// <summary>
        /// DataGridViewBand is the base of both rows and columns, so this hides or shows either
        /// one.
        /// </summary>
        internal static void SetBandVisible(object e, bool g) => ((DataGridViewBand)e).Visible = g;

        internal static void AddControlEnter(object e, object g) => ((Control)e).Enter += (EventHandler)g;

        internal static void AddComboSelectedIndexChanged(object e, object g) => ((ComboBoxEdit)e).SelectedIndexChanged += (EventHandler)g;

        internal static object GetFormAppearance(object e) => ((XtraForm)e).Appearance;

        internal static Color GetDefaultControlColor()
        {
            // Supplies the system control color that is set as the form's back color.
            // SetAppearanceUseBackColor must be true for the DevExpress appearance to use it.
            return SystemColors.Control;
        }

        internal static void SetAppearanceBackColor(object e, Color g) => ((AppearanceObject)e).BackColor = g;

        internal static object GetAppearanceOptions(object e) => ((AppearanceObject)e).Options;

        internal static void SetAppearanceUseBackColor(object e, bool g) => ((AppearanceOptions)e).UseBackColor = g;

        internal static void SetAutoScaleDimensions(object e, SizeF g) => ((ContainerControl)e).AutoScaleDimensions = g;

        internal static void SetAutoScaleMode(object e, AutoScaleMode g) => ((ContainerControl)e).AutoScaleMode = g;

        internal static void SetFormClientSize(object e, Size g) => ((Form)e).ClientSize = g;

        internal static object GetControlChildren(object e) => ((Control)e).Controls;

        /// <summary>
        /// Does the same as SetControlName: it sets Control.Name.
        /// </summary>
        internal static void SetControlLabelName(object e, object g) => ((Control)e).Name = (string)g;

        internal static void AddFormLoad(object e, object g) => ((Form)e).Load += (EventHandler)g;

        /// <summary>
        /// Ends a SuspendControlLayout pause on the same control.
        /// </summary>
        internal static void ResumeControlLayout(object e, bool g) => ((Control)e).ResumeLayout(g);
    }
}
