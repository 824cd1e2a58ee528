/*
 * Computes a bill's subtotal, tax and grand total from its item and expense lines, and lists tax
 * per code in a small grid. CalculateTotals resets the totals and the taxTotalsByCode dictionary,
 * walks both tables, resolves each row's tax code through metadataTaxCode, then has refreshPivot
 * rebuild the grid from that dictionary. Other handlers blank zero tax amounts, remove the focused
 * item line, close the form and open detail views.
 */
namespace QBImportTable {
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;
  using System.Windows.Forms;
  using Act.Framework;
  using Act.Shared;
  using Act.Shared.Collections;
  using DevExpress.XtraBars;
  using DevExpress.XtraEditors;
  using DevExpress.XtraGrid.Views.Base;
  using DevExpress.XtraGrid.Views.Grid;
  using DorleTro.API.Manager;
  using DorleTro.Shared;
  using DorleTro.Shared.Metadata;

  public partial class EditBillForm: XtraForm {

    /// <summary>
    /// Rows with no tax code, or a code not in the metadata, add their amount untaxed. For example,
    /// an amount of 200 under a code at rate 7.5 adds 200 to SubTotal, 15 to TaxTotal and to that
    /// code's entry, and 215 to Total.
    /// </summary>
    public void CalculateTotals() {
      taxTotalsByCode=new Dictionary<string,double>();
      double total=0.0d;
      TaxTotal=0d;
      Total=0d;
      SubTotal=0d;

      if(billLinesTable!=null) {
        foreach(DataRow item in billLinesTable.Rows) {
          object itemValue=item[Fld.IT_NAME];
          String itemName=itemValue!=null?itemValue.ToString():null;
          double taxCodeRate=0.0;
          // Only a value boxed as decimal is read; null, DBNull or any other type counts as 0.
          double itemTotal=(double)((item[Fld.TOTAL_TAX] as decimal?) ?? 0m);
          String taxCode=item[Fld.IT_TAX_CODE] as String;

          // Unnamed lines and the subtotal marker line count in no total.
          if(String.IsNullOrEmpty(itemName)) {
            continue;
          }
          if(itemName.Trim().Equals(Fld.SUBTOTAL_ITEM)) {
            continue;
          }

          SubTotal+=itemTotal;

          if(String.IsNullOrEmpty(taxCode)) {
            total+=itemTotal;
            continue;
          }

          TaxCode taxCode2=metadataTaxCode(taxCode);
          if(taxCode2==null) {
            total+=itemTotal;
            continue;
          }

          // The key joins name and rate, so one code name with two rates gives two grid rows.
          String taxCodeKey=taxCode2.Name+String.Format(": {0}",taxCode2.SalesTaxRate);
          if(!taxTotalsByCode.ContainsKey(taxCodeKey)) {
            taxTotalsByCode.Add(taxCodeKey,0);
          }

          taxCodeRate=taxCode2.SalesTaxRate/100d;
          double taxItemTotal=itemTotal*taxCodeRate;

          taxTotalsByCode[taxCodeKey]+=taxItemTotal;
          itemTotal+=taxItemTotal;
          TaxTotal+=taxItemTotal;
          total+=itemTotal;
        }
      }

      if(expenseLinesTable!=null) {
        foreach(DataRow item in expenseLinesTable.Rows) {
          double taxCodeRate=0.0;
          // Here the amount must be boxed as double; anything else counts as 0.
          double itemTotal=(item[Fld.TOTAL_TAX] as double?) ?? 0d;
          String taxCode=item[Fld.TAX_CODE] as String;

          SubTotal+=itemTotal;

          if(String.IsNullOrEmpty(taxCode)) {
            total+=itemTotal;
            continue;
          }

          TaxCode taxCode2=metadataTaxCode(taxCode);
          if(taxCode2==null) {
            total+=itemTotal;
            continue;
          }

          String taxCodeKey=taxCode2.Name+String.Format(": {0}",taxCode2.SalesTaxRate);
          if(!taxTotalsByCode.ContainsKey(taxCodeKey)) {
            taxTotalsByCode.Add(taxCodeKey,0);
          }

          taxCodeRate=taxCode2.SalesTaxRate/100d;
          double taxItemTotal=itemTotal*taxCodeRate;

          taxTotalsByCode[taxCodeKey]+=taxItemTotal;
          itemTotal+=taxItemTotal;
          TaxTotal+=taxItemTotal;
          total+=itemTotal;
        }
      }

      Total=total;
      refreshPivot();
      // Processes pending window messages so the rebuilt grid redraws before control returns.
      Application.DoEvents();
    }

    private TaxCode metadataTaxCode(String taxCode) {
      // Matching on Name is exact and case-sensitive; the first match wins and null means none.
      return metadataLists.TaxCodes.FirstOrDefault(a => a.Name.Equals(taxCode));
    }

    private void refreshPivot() {
      // Clearing first leaves only the current dictionary's rows, each formatted to two decimals.
      taxTotalsGrid.Rows.Clear();
      foreach(String txt in taxTotalsByCode.Keys) {
        taxTotalsGrid.Rows.Add(txt, String.Format("{0:N2}", taxTotalsByCode[txt]));
      }
      taxTotalsGrid.AutoResizeColumns();
      taxTotalsGrid.Invalidate();
      taxTotalsGrid.Refresh();
    }

    private void viewItemTotals_CustomColumnDisplayText(object sender,CustomColumnDisplayTextEventArgs e) {
      if(!e.Column.FieldName.Equals(Fld.TAX_AMOUNT))
        return;
      if(e.Value==DBNull.Value)
        return;
      // Only zero shows blank; DBNull and nonzero values keep their normal text.
      if(Convert.ToDouble(e.Value)!=0d) {
        return;
      }
      e.DisplayText=String.Empty;
    }

    private void btnCancel_Click(object sender,EventArgs e) {
      CloseForm(true);
    }
    private void barButtonItem1_ItemClick(object sender,ItemClickEventArgs e) {
      HQManager.ShowTransactionDetail(this.Record,QSyncAPI.ActHelper.ActFwk,Contact.Id);
    }

    private void barButtonItem2_ItemClick(object sender,ItemClickEventArgs e) {
      HQManager.ShowItemDetail(this.Record,QSyncAPI.ActHelper.ActFwk);
    }

    private void btnRemoveItem_Click(object sender,EventArgs e) {
      // A negative index means no row is focused; the data source index gives the row's position
      // in billLinesTable.
      int itemPos=billLinesView.GetFocusedDataSourceRowIndex();
      if(itemPos<0)
        return;
      billLinesTable.Rows.RemoveAt(itemPos);
    }

    protected override void Dispose(bool disposing) {
      // formComponents is released only on explicit disposal, not during finalization.
      if(disposing&&(formComponents!=null)) {
        formComponents.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
