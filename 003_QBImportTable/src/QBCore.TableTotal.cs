/*
 * Rolls up the transaction rows stored as Policy sub-entities of the first contact in a list into
 * sales, balance, aging and last-payment figures, and writes them onto each contact in the list
 * and, when company linking is on, onto that contact's company. One pass over the rows sorts each
 * one by its type. Payments feed the balance and the last-payment date and amount. Sales receipts,
 * invoices and credit memos feed the sales totals, rolling windows, monthly buckets for the
 * current and four previous years, and aging buckets; other types are skipped. The totals live in
 * locals during the pass and are then copied field by field, with each write skipped when the
 * stored value already matches. Failures are swallowed at almost all steps, so a bad row, field or
 * descriptor leaves only its own figure unchanged, and the company step can also copy the
 * company's internal ID onto its contacts and relink one contact's rows to all of them.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using System;
using System.Runtime.CompilerServices;
using Keystroke.InteropQBFC8;
using System.Windows.Forms;
using Microsoft.SqlServer.Server;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DorleTro.Shared;
using PrivaNia;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Net.Http;
using Newtonsoft.Json;


using Act.UI;


namespace QBImportTable
{
public partial class QBCore : IPlugin
{
      [MethodImpl(MethodImplOptions.NoInlining)]
public void TableTotal(CustomSubEntityManager<Policy> SOManager, ContactList CList) {
// Sums BalanceRemaining over payment rows and over sales rows that pass the type and pending
// filters. Rows of any other type, and pending rows that are excluded, add nothing.
double TotalBalance = 0;

// Sales by month for the year four calendar years before the current one. _Total collects the
// whole year. _YTD collects only rows whose date, moved forward four years, is not after now,
// which gives a same-point-in-year figure. The prev3, prev2 and prev (one year back) groups below
// follow this layout.
double prev4_01 = 0;
double prev4_02 = 0;
double prev4_03 = 0;
double prev4_04 = 0;
double prev4_05 = 0;
double prev4_06 = 0;
double prev4_07 = 0;
double prev4_08 = 0;
double prev4_09 = 0;
double prev4_10 = 0;
double prev4_11 = 0;
double prev4_12 = 0;
double prev4_YTD = 0;
double prev4_Total = 0;

double prev3_01 = 0;
double prev3_02 = 0;
double prev3_03 = 0;
double prev3_04 = 0;
double prev3_05 = 0;
double prev3_06 = 0;
double prev3_07 = 0;
double prev3_08 = 0;
double prev3_09 = 0;
double prev3_10 = 0;
double prev3_11 = 0;
double prev3_12 = 0;
double prev3_YTD = 0;
double prev3_Total = 0;

double prev2_01 = 0;
double prev2_02 = 0;
double prev2_03 = 0;
double prev2_04 = 0;
double prev2_05 = 0;
double prev2_06 = 0;
double prev2_07 = 0;
double prev2_08 = 0;
double prev2_09 = 0;
double prev2_10 = 0;
double prev2_11 = 0;
double prev2_12 = 0;
double prev2_YTD = 0;
double prev2_Total = 0;

double prev_01 = 0;
double prev_02 = 0;
double prev_03 = 0;
double prev_04 = 0;
double prev_05 = 0;
double prev_06 = 0;
double prev_07 = 0;
double prev_08 = 0;
double prev_09 = 0;
double prev_10 = 0;
double prev_11 = 0;
double prev_12 = 0;
double prev_YTD = 0;
double prev_Total = 0;

// Current-year sales by month. cur_YTD takes every current-year row that reaches the buckets, so
// it equals the sum of cur_01 to cur_12, and that sum includes rows dated later this year.
double cur_01 = 0;
double cur_02 = 0;
double cur_03 = 0;
double cur_04 = 0;
double cur_05 = 0;
double cur_06 = 0;
double cur_07 = 0;
double cur_08 = 0;
double cur_09 = 0;
double cur_10 = 0;
double cur_11 = 0;
double cur_12 = 0;
double cur_YTD = 0;

double allSalesTotal = 0;
// Sum of sale_amt1 over each counted sales row of any year. This includes rows more than four
// years old or dated in a later year, which no yearly bucket receives.
double TotalSales = 0;
double fAvgSalesAmt = 0;
// Both are set to the unset marker at the start of the outer try, before any read.
// FirstInvoiceDate ends as the earliest counted sales date and LastOrderDate as the latest.
DateTime FirstInvoiceDate, LastOrderDate;

// Incremented as soon as a row passes the type and pending filters, before its amount is read. A
// row later dropped by a failed amount parse, or a credit memo taken by the fallback branch,
// therefore still raises the divisor of the average.
int TotalSales_Count = 0;

// Amount of the row chosen as the latest payment. It is updated together with DT_Date1 and written
// only when DT_Date1 has left the marker.
double temp = 0;


// Descriptors for the rolling-window contact fields. A null one disables that window's
// accumulation in the loop and its write later, because GetValue on null throws and the fallback
// write throws too.
ContactFieldDescriptor fdt_Last7 = null;
ContactFieldDescriptor fdt_Last14 = null;
ContactFieldDescriptor fdt_Last30 = null;
ContactFieldDescriptor fdt_Last60 = null;

try
{
   // The four lookups share one try. If one throws, it and each lookup after it stay null: a
   // failure on the 14-day field also leaves the 30- and 60-day descriptors null, while the 7-day
   // one is kept.
   fdt_Last7 = FieldFinder.FindContactField(GetString(63612));
   fdt_Last14 = FieldFinder.FindContactField(GetString(63638));
   fdt_Last30 = FieldFinder.FindContactField(GetString(63666));
   fdt_Last60 = FieldFinder.FindContactField(GetString(63694));
}
catch
{}


// A time-only string parses onto today's date, so this is 00:30 today. The method uses that value
// as an unset marker for DT_Date1, FirstInvoiceDate and LastOrderDate, and parses it afresh at
// each comparison. DT_Date1 itself tracks the latest payment date for the run.
DateTime DT_Date1 = DateTime.Parse("12:30:00AM");

try
{
   // Only the first contact's rows are read, and each contact in CList later receives totals built
   // from them.
   CustomEntityList<Policy> qbtl = SOManager.GetCustomSubEntities(CList[0], null);
   // With no rows the method returns before any write. All stored figures on the contacts and the
   // company then stay as they were instead of being reset to zero.
   if (qbtl.Count < 1)
      return;

   LastOrderDate = DateTime.Parse("12:30:00AM");
   FirstInvoiceDate = DateTime.Parse("12:30:00AM");


    // Remaining balances of counted sales rows, split by how long ago the due date passed.
    // Balances not yet due, or with no readable due date, land in none of these.
    double due_0_30 = 0;
    double due_31_60 = 0;
    double due_61_90 = 0;
    double due_91_120 = 0;
    double due_Over120 = 0;

    // Sales in the last 7, 14, 30 and 60 days. The windows nest: a sale inside the 7-day window
    // also counts in the three wider ones, provided their descriptors were found.
    double sales_Last7 = 0;
    double sales_Last14 = 0;
    double sales_Last30 = 0;
    double sales_Last60 = 0;

    Company Oldcompany;

    // Each row is classified by the exact, case-sensitive text of its type field. Any exception
    // not caught lower down reaches the per-row catch and drops only that row.
    for (int i = 0; i < qbtl.Count; i++)
   {
      try
      {
         // A row whose type cannot be read throws here and is skipped entirely.
         string _tbl = qbtl[i].Fields[qb_s_Type, true].ToString();

         // Payment rows add their balance and may become the latest payment. Each path through
         // this block ends in continue unless an exception escapes to its catch. Even then, the
         // type test further down skips payments, so they never enter the sales totals.
         if (_tbl == "Payment")
         {
            //Total Balance
            try
            {
               try
               {
                  // A balance that does not parse is skipped for this payment only; the date
                  // tracking below still runs.
                  TotalBalance += Convert.ToDouble(qbtl[i].Fields[qb_s_BalanceRemaining, true].ToString());
               }
               catch
               { }


               try
               {
                    DateTime DT_CLP = DateTime.Parse("12:30:00AM");

                   bool boo = false;
// Once DT_Date1 holds a real date, the tracking becomes a running maximum over the remaining
// payment and credit-memo rows. For example, with DT_Date1 five days ago, a payment from two days
// ago replaces it and puts its amount in temp, while one from eight days ago changes nothing.
if(DT_Date1 != DateTime.Parse("12:30:00AM") ){
if(DT_Date1 < Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString())){
                    DT_Date1 = Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString());

                     temp = Convert.ToDouble(qbtl[i].Fields[qb_s_Amount, true].ToString());
}
                        
    continue;
}
else{
                  try
                  {
                     // While DT_Date1 is still unset, the first contact's stored last-payment date
                     // is the baseline. A read or conversion failure, such as an empty field, sets
                     // boo and takes the branch that accepts the row without comparison.
                     DT_CLP = Convert.ToDateTime(QB_LastPaymentDate.GetValue(CList[0]).ToString());
                  }
                  catch
                  { boo = true; }

                  // With a readable stored date, a payment is taken only if it is later. Otherwise
                  // DT_Date1 stays at the marker and the next payment is again compared with the
                  // stored date. Example: stored date ten days ago, then payments from twenty,
                  // five and two days ago in that order. The first is ignored, the second sets
                  // DT_Date1, and the third replaces it through the running-maximum branch,
                  // leaving two days ago and that row's amount.
                  if (boo == false)
                  {
                     if (DT_CLP < Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString()))
                     {
                        DT_Date1 = Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString());

                        temp = Convert.ToDouble(qbtl[i].Fields[qb_s_Amount, true].ToString());
                     }


                     continue;
                  }
                  else
                  {
                     
                        // With no usable stored date, the first payment seen is taken outright.
                        // The date and amount are guarded separately, so a bad amount still keeps
                        // the date, and later rows then go through the running-maximum branch.
                        try
                        {
                           DT_Date1 = Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString());
                        }
                        catch
                        { }

                        try
                        {
                           temp = Convert.ToDouble(qbtl[i].Fields[qb_s_Amount, true].ToString());
                        }
                        catch
                        { }
                      
                      continue;
                  }
}

               }
               catch
               { }
            }
            catch
            { }
         }




         // The date must parse. A failure here throws to the per-row catch, which drops the row
         // from all totals, even when it is a sale. A missing due date puts the balance in no
         // aging bucket.
         DateTime DT_DueDate = DateTime.MaxValue;
         try { DT_DueDate = Convert.ToDateTime(qbtl[i].Fields[qb_s_DueDate, true].ToString()); } catch { }
         DateTime DT_Date = Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString());

// Holds the row's status text, or an empty string when the field cannot be read; in that case the
// row is treated as not pending.
String isactive= "";
try{
   isactive =  qbtl[i].Fields[qb_d_isActive, true].ToString();
}
catch{}
         // Only sales receipts, invoices and credit memos go on. Every other type, payments
         // included, continues here, and a non-payment row of another type does not add its
         // balance either.
         if ((_tbl == "SalesReceipt" || _tbl == "Invoice") || _tbl == "CreditMemo")
         {


// Pending rows are skipped unless pref_IncludePending is on. A skipped row adds to no total, the
// balance included.
if(isactive == "Pending" && !pref_IncludePending)
continue;


            TotalSales_Count ++;
         }
         else
            continue;


         try
         {
            // Credit memos take part in last-payment tracking, with the same rules as payments,
            // before being counted as sales.
            if (_tbl == "CreditMemo")
            {
               bool boo = false;
               try
               {
                  DateTime LP = DateTime.Parse("12:30:00AM");
                  bool huh = false;

                  // With DT_Date1 already set, this is the running maximum, and boo marks that the
                  // stored-date check is not needed.
                  if (DT_Date1 != DateTime.Parse("12:30:00AM"))
                  {
                     if (DT_Date1 < Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString()))
                     {
                        DT_Date1 = Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString());

                        temp = Convert.ToDouble(qbtl[i].Fields[qb_s_Amount, true].ToString());
                     }

                     boo = true;
                  }



                  if (boo == false)
                  {
                     try
                     {
                        // With DT_Date1 unset, the memo is compared with the first contact's
                        // stored last-payment date. A failed read sets huh and takes the fallback.
                        LP = Convert.ToDateTime(QB_LastPaymentDate.GetValue(CList[0]).ToString());
                     }
                     catch
                     { huh = true; }

                     if (huh == false)
                     {
                        // The memo is taken only when it is later than the stored date. Either way
                        // boo ends true and the memo goes on to the sales totals.
                        if (LP < Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString()))
                        {
                           DT_Date1 = Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString());

                           temp = Convert.ToDouble(qbtl[i].Fields[qb_s_Amount, true].ToString());
                        }

                        boo = true;
                     }
                     else
                     {if (boo == false)
                     {
                        // This fallback runs when no stored date can be read: the memo becomes the
                        // latest payment outright. The continue below then skips its sales amount,
                        // dates and balance, although TotalSales_Count has already counted it.
                        try
                        {
                           DT_Date1 = Convert.ToDateTime(qbtl[i].Fields[qb_s_Date, true].ToString());
                        }
                        catch
                        { }

                        try
                        {
                           temp = Convert.ToDouble(qbtl[i].Fields[qb_s_Amount, true].ToString());
                        }
                        catch
                        { }

                        continue;
                     }}
                  }

               }
               catch
               { }
            }
         }
         catch
         { }


// LastOrderDate starts at the unset marker. The first sale seen replaces it, and after that only
// later dates replace it.
if (LastOrderDate == DateTime.Parse("12:30:00AM") || DT_Date > LastOrderDate)
{LastOrderDate = DT_Date;}


// FirstInvoiceDate tracks the earliest date among rows that reach this point, which includes
// receipts and credit memos as well as invoices. The first such row replaces the marker, and each
// earlier date replaces it after that. Example: rows dated 40, 90 and 10 days ago leave 90 days
// ago.
if(FirstInvoiceDate == DateTime.Parse("12:30:00AM"))
FirstInvoiceDate = DT_Date;

if(FirstInvoiceDate > DT_Date)
FirstInvoiceDate = DT_Date;


// Two settings choose a row's sales amount. With chk_IncludeSalesTax the full amount is used.
// Otherwise the amount minus its sales tax is used, unless SalesTotalBypass is set, in which case
// SalesTotalMod supplies the value. A failed amount parse throws to the per-row catch after the
// count and date updates above have already happened.
double sale_amt1 = 0;
         if (chk_IncludeSalesTax)
{
   sale_amt1 = Convert.ToDouble(qbtl[i].Fields[qb_s_Amount, true].ToString());
}
else
{
         if(SalesTotalBypass == false){
         // Example: an amount of 108 with sales tax 8 gives 100. A tax that cannot be read counts
         // as 0, which gives 108.
         sale_amt1 = Convert.ToDouble(qbtl[i].Fields[qb_s_Amount, true].ToString());

         double t2 = 0;
         try
         {
            t2 = Convert.ToDouble(qbtl[i].Fields[qb_s_SalesTax, true].ToString());
         }
         catch
         {}

          sale_amt1 -= t2;
            }

 else{
   sale_amt1 = SalesTotalMod(qbtl[i]);
}
}
TotalSales += sale_amt1;


         // A remaining balance that does not parse counts as 0.
         double temmp = 0;
         try { temmp = Convert.ToDouble(qbtl[i].Fields[qb_s_BalanceRemaining, true].ToString()); } catch { }
         TotalBalance += temmp;

         // Each window adds the row's sale amount when its date is at or after now minus N days.
         // The cutoff keeps the current time of day, and dates without a time parse to midnight.
         // At 15:00, a sale dated six days back is before that day's 15:00 cutoff and falls
         // outside the 7-day window, while one dated five days back is inside. Rows dated in the
         // future fall in every window.
         if (fdt_Last7 != null)
         {
            try
            {
               if (DT_Date >= DateTime.Now.AddDays(-6))
                  sales_Last7 += sale_amt1;
            }
            catch
            { }
         }

         if (fdt_Last14 != null)
         {
            try
            {
               // The 14-day window subtracts 13 days, with the same one-less offset as the others:
               // 6 for 7, 29 for 30 and 59 for 60.
               if (DT_Date >= DateTime.Now.AddDays(-13))
                  sales_Last14 += sale_amt1;
            }
            catch
            { }
         }

         if (fdt_Last30 != null)
         {
            try
            {
               if (DT_Date >= DateTime.Now.AddDays(-29))
                  sales_Last30 += sale_amt1;
            }
            catch
            { }
         }

         if (fdt_Last60 != null)
         {
            try
            {
               if (DT_Date >= DateTime.Now.AddDays(-59))
                  sales_Last60 += sale_amt1;
            }
            catch
            { }
         }


         try
         {
            // For last year's YTD, the row's date is moved forward one year, and the row counts
            // only if that date lands in the current year and not after now. Example: a sale from
            // March of last year counts from the same day in March this year onward. A sale from
            // November of last year does not count while now is in October. A Feb 29 date moves to
            // Feb 28.
            DateTime py = DT_Date.AddYears(1);
            if (py <= DateTime.Now)
               if (py.Year == DateTime.Now.Year)
                  prev_YTD += sale_amt1;
         }
         catch
         { }

         try
         {
            // Same rule for two years back: a sale from two calendar years ago counts toward
            // prev2_YTD once its date, shifted by two years, is not after now.
            DateTime py2 = DT_Date.AddYears(2);
            if (py2 <= DateTime.Now)
               if (py2.Year == DateTime.Now.Year)
                  prev2_YTD += sale_amt1;
         }
         catch
         { }

         try
         {
            // Three-year shift for prev3_YTD. The catch covers AddYears throwing when a date near
            // DateTime.MaxValue would pass the largest date.
            DateTime py3 = DT_Date.AddYears(3);
            if (py3 <= DateTime.Now)
               if (py3.Year == DateTime.Now.Year)
                  prev3_YTD += sale_amt1;
         }
         catch
         { }

         try
         {
            // Four-year shift for prev4_YTD, the oldest group.
            DateTime py4 = DT_Date.AddYears(4);
            if (py4 <= DateTime.Now)
               if (py4.Year == DateTime.Now.Year)
                  prev4_YTD += sale_amt1;
         }
         catch
         { }


         try
         {
            // Aging applies to any nonzero balance, so negative balances are bucketed too. The
            // bands compare the due date with now minus 120, 91, 61 and 31 days, and each band
            // includes its more recent boundary. Example: a due date 45 days ago is after now
            // minus 61 and at or before now minus 31, so it lands in due_31_60. A due date exactly
            // 91 days ago, to the same time, lands in due_91_120.
            if (temmp != 0)
            {
               // A due date after now matches no band, and neither does the DateTime.MaxValue
               // default for a missing due date.
               if (DT_DueDate <= DateTime.Now.AddDays(-120))
                  due_Over120 += temmp;
               else if (DateTime.Now.AddDays(-120) < DT_DueDate && DT_DueDate <= DateTime.Now.AddDays(-91))
                  due_91_120 += temmp;
               else if (DateTime.Now.AddDays(-91) < DT_DueDate && DT_DueDate <= DateTime.Now.AddDays(-61))
                  due_61_90 += temmp;
               else if (DateTime.Now.AddDays(-61) < DT_DueDate && DT_DueDate <= DateTime.Now.AddDays(-31))
                  due_31_60 += temmp;
               else if (DateTime.Now.AddDays(-31) < DT_DueDate && DT_DueDate <= DateTime.Now)
                  due_0_30 += temmp;
            }
         }
         catch
         { }


        

         // The row's year is matched against the current year and the four before it, and a row
         // outside that span adds to TotalSales only. Each matched row adds to exactly one month
         // and to its year's total.
         if (DT_Date.Year == DateTime.Now.Year)
         {
            cur_YTD += sale_amt1;

            if (DT_Date.Month == 1)
               cur_01 += sale_amt1;
            else if (DT_Date.Month == 2)
               cur_02 += sale_amt1;
            else if (DT_Date.Month == 3)
               cur_03 += sale_amt1;
            else if (DT_Date.Month == 4)
               cur_04 += sale_amt1;
            else if (DT_Date.Month == 5)
               cur_05 += sale_amt1;
            else if (DT_Date.Month == 6)
               cur_06 += sale_amt1;
            else if (DT_Date.Month == 7)
               cur_07 += sale_amt1;
            else if (DT_Date.Month == 8)
               cur_08 += sale_amt1;
            else if (DT_Date.Month == 9)
               cur_09 += sale_amt1;
            else if (DT_Date.Month == 10)
               cur_10 += sale_amt1;
            else if (DT_Date.Month == 11)
               cur_11 += sale_amt1;
            else if (DT_Date.Month == 12)
               cur_12 += sale_amt1;


         }
         else if (DT_Date.Year == DateTime.Now.Year - 1)
         {
            // prev_Total takes the whole of last year regardless of today's date, while prev_YTD,
            // filled above, stops at today's point in that year. Example: sales of 100 in February
            // and 50 in November of last year give prev_Total 150, and prev_YTD 100 while now lies
            // between those months.
            prev_Total += sale_amt1;


            if (DT_Date.Month == 1)
               prev_01 += sale_amt1;
            else if (DT_Date.Month == 2)
               prev_02 += sale_amt1;
            else if (DT_Date.Month == 3)
               prev_03 += sale_amt1;
            else if (DT_Date.Month == 4)
               prev_04 += sale_amt1;
            else if (DT_Date.Month == 5)
               prev_05 += sale_amt1;
            else if (DT_Date.Month == 6)
               prev_06 += sale_amt1;
            else if (DT_Date.Month == 7)
               prev_07 += sale_amt1;
            else if (DT_Date.Month == 8)
               prev_08 += sale_amt1;
            else if (DT_Date.Month == 9)
               prev_09 += sale_amt1;
            else if (DT_Date.Month == 10)
               prev_10 += sale_amt1;
            else if (DT_Date.Month == 11)
               prev_11 += sale_amt1;
            else if (DT_Date.Month == 12)
               prev_12 += sale_amt1;

         }
         else if (DT_Date.Year == DateTime.Now.Year - 2)
         {
            // Two years back: prev2_Total and the prev2 months, with the same layout as last year.
            prev2_Total += sale_amt1;


            if (DT_Date.Month == 1)
               prev2_01 += sale_amt1;
            else if (DT_Date.Month == 2)
               prev2_02 += sale_amt1;
            else if (DT_Date.Month == 3)
               prev2_03 += sale_amt1;
            else if (DT_Date.Month == 4)
               prev2_04 += sale_amt1;
            else if (DT_Date.Month == 5)
               prev2_05 += sale_amt1;
            else if (DT_Date.Month == 6)
               prev2_06 += sale_amt1;
            else if (DT_Date.Month == 7)
               prev2_07 += sale_amt1;
            else if (DT_Date.Month == 8)
               prev2_08 += sale_amt1;
            else if (DT_Date.Month == 9)
               prev2_09 += sale_amt1;
            else if (DT_Date.Month == 10)
               prev2_10 += sale_amt1;
            else if (DT_Date.Month == 11)
               prev2_11 += sale_amt1;
            else if (DT_Date.Month == 12)
               prev2_12 += sale_amt1;

         }
         else if (DT_Date.Year == DateTime.Now.Year - 3)
         {
            // Three years back, the same layout.
            prev3_Total += sale_amt1;


            if (DT_Date.Month == 1)
               prev3_01 += sale_amt1;
            else if (DT_Date.Month == 2)
               prev3_02 += sale_amt1;
            else if (DT_Date.Month == 3)
               prev3_03 += sale_amt1;
            else if (DT_Date.Month == 4)
               prev3_04 += sale_amt1;
            else if (DT_Date.Month == 5)
               prev3_05 += sale_amt1;
            else if (DT_Date.Month == 6)
               prev3_06 += sale_amt1;
            else if (DT_Date.Month == 7)
               prev3_07 += sale_amt1;
            else if (DT_Date.Month == 8)
               prev3_08 += sale_amt1;
            else if (DT_Date.Month == 9)
               prev3_09 += sale_amt1;
            else if (DT_Date.Month == 10)
               prev3_10 += sale_amt1;
            else if (DT_Date.Month == 11)
               prev3_11 += sale_amt1;
            else if (DT_Date.Month == 12)
               prev3_12 += sale_amt1;

         }
         else if (DT_Date.Year == DateTime.Now.Year - 4)
         {
            // Four years back, the oldest year kept. Older rows reach no bucket.
            prev4_Total += sale_amt1;


            if (DT_Date.Month == 1)
               prev4_01 += sale_amt1;
            else if (DT_Date.Month == 2)
               prev4_02 += sale_amt1;
            else if (DT_Date.Month == 3)
               prev4_03 += sale_amt1;
            else if (DT_Date.Month == 4)
               prev4_04 += sale_amt1;
            else if (DT_Date.Month == 5)
               prev4_05 += sale_amt1;
            else if (DT_Date.Month == 6)
               prev4_06 += sale_amt1;
            else if (DT_Date.Month == 7)
               prev4_07 += sale_amt1;
            else if (DT_Date.Month == 8)
               prev4_08 += sale_amt1;
            else if (DT_Date.Month == 9)
               prev4_09 += sale_amt1;
            else if (DT_Date.Month == 10)
               prev4_10 += sale_amt1;
            else if (DT_Date.Month == 11)
               prev4_11 += sale_amt1;
            else if (DT_Date.Month == 12)
               prev4_12 += sale_amt1;

         }

      }
      catch
      {}
   }



   // The first contact's company is fetched by ID and Update is called on it. A failed lookup
   // leaves Oldcompany null, and the Update call then throws into its own empty catch.
   Oldcompany = null;
   try
{
    Guid[] Ids = new Guid[1];
    Ids[0] = CList[0].CompanyID;
    Oldcompany = _act.ActFramework.Companies.GetCompaniesByID(null, Ids)[0];
}
   catch{}

   try
   {
      Oldcompany.Update();
   }
   catch
   { }



   // Sum of the five aging buckets. Example: 100 in 0-30, 50 in 31-60 and 25 over 120 give 175.
   // All five bands require a due date at or before now, so a balance not yet due is left out.
   double PastDueTotal = due_0_30 + due_31_60 + due_61_90 + due_91_120 + due_Over120;
   // Each contact in CList gets the same figures, all derived from CList[0]'s rows; nothing here
   // is computed per contact.
   for (int i = 0; i < CList.Count; i++)
   {
      // Update is called on each contact before its fields are set and again after them.
      CList[i].Update();


      try
      {
         // The last payment date and amount are written only when a row moved DT_Date1 off the
         // marker. Otherwise the stored values are kept, which also happens when no payment is
         // later than the stored date.
         if (DT_Date1 != DateTime.Parse("12:30:00AM"))
         {
            try
            {
               QB_LastPaymentDate.SetValue(CList[i], DT_Date1);
            }
            catch
            { }

            try
            {
               QB_LastPaymentAmount.SetValue(CList[i], Convert.ToDecimal(temp));
            }
            catch
            { }
         }
      }
      catch
      { }


      try
      {
         // The first sales date is written without comparison, and only when at least one row
         // reached the date updates.
         if (FirstInvoiceDate != DateTime.Parse("12:30:00AM"))
         {
            fd_FirstInvoiceDate.SetValue(CList[i], FirstInvoiceDate);
         }
      }
      catch
      { }



      // Average sale = TotalSales / TotalSales_Count in double arithmetic; invoices of 100 and 50
      // give 75. With no counted rows, 0/0 gives NaN instead of throwing. Convert.ToDecimal then
      // throws on NaN, so both the compare and the fallback write fail and the stored average is
      // left unchanged. The value is recomputed inside the loop but is the same for each contact.
      fAvgSalesAmt = TotalSales / TotalSales_Count;

      try
      {
         // The pattern used for each numeric field below is to read the stored value, convert it
         // to decimal, and write the new value only when it differs. If the read or the conversion
         // fails, for instance on an empty field or a null descriptor, the catch writes
         // unconditionally. A failure of that write is swallowed too, which leaves the field as it
         // was.
         if (Convert.ToDecimal(fdt_Last7.GetValue(CList[i]).ToString()) != Convert.ToDecimal(sales_Last7))
         {
            fdt_Last7.SetValue(CList[i], Convert.ToDecimal(sales_Last7));
         }
      }
      catch { try { fdt_Last7.SetValue(CList[i], Convert.ToDecimal(sales_Last7)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fdt_Last14.GetValue(CList[i]).ToString()) != Convert.ToDecimal(sales_Last14))
         {
            fdt_Last14.SetValue(CList[i], Convert.ToDecimal(sales_Last14));
         }
      }
      catch { try { fdt_Last14.SetValue(CList[i], Convert.ToDecimal(sales_Last14)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fdt_Last30.GetValue(CList[i]).ToString()) != Convert.ToDecimal(sales_Last30))
         {
            fdt_Last30.SetValue(CList[i], Convert.ToDecimal(sales_Last30));
         }
      }
      catch { try { fdt_Last30.SetValue(CList[i], Convert.ToDecimal(sales_Last30)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fdt_Last60.GetValue(CList[i]).ToString()) != Convert.ToDecimal(sales_Last60))
         {
            fdt_Last60.SetValue(CList[i], Convert.ToDecimal(sales_Last60));
         }
      }
      catch { try { fdt_Last60.SetValue(CList[i], Convert.ToDecimal(sales_Last60)); } catch { } }

      try
      {
         // The balance total includes payment balances as well as sales balances, as summed in the
         // loop.
         if (Convert.ToDecimal(fd_TotalBalance.GetValue(CList[i]).ToString()) != Convert.ToDecimal(TotalBalance))
         {
            fd_TotalBalance.SetValue(CList[i], Convert.ToDecimal(TotalBalance));
         }
      }
      catch { try { fd_TotalBalance.SetValue(CList[i], Convert.ToDecimal(TotalBalance)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fd_AvgSaleAmt.GetValue(CList[i]).ToString()) != Convert.ToDecimal(fAvgSalesAmt))
         {
            fd_AvgSaleAmt.SetValue(CList[i], Convert.ToDecimal(fAvgSalesAmt));
         }
      }
      catch
      {
         try { fd_AvgSaleAmt.SetValue(CList[i], Convert.ToDecimal(fAvgSalesAmt)); } catch { }
      }



      try
      {
         // Convert.ToDecimal of a double keeps at most 15 significant digits, so the comparison
         // uses that rounded value.
         if (Convert.ToDecimal(fd_TotalSales.GetValue(CList[i]).ToString()) != Convert.ToDecimal(TotalSales))
         {
            fd_TotalSales.SetValue(CList[i], Convert.ToDecimal(TotalSales));
         }
      }
      catch { try { fd_TotalSales.SetValue(CList[i], Convert.ToDecimal(TotalSales)); } catch { } }


      try
      {
         // The last order date is written without comparison whenever at least one sale moved it
         // off the marker.
         if (LastOrderDate != DateTime.Parse("12:30:00AM"))
         {
            dLastOrderDate.SetValue(CList[i], LastOrderDate);
         }
      }
      catch
      { }

      try
      {
         // Aging fields in band order: fd_030 for 0-30, fd_3160 for 31-60, fd_6190 for 61-90,
         // fd_91 for 91-120 and fd_120 for over 120 days past due.
         if (Convert.ToDecimal(fd_030.GetValue(CList[i]).ToString()) != Convert.ToDecimal(due_0_30))
         {
            fd_030.SetValue(CList[i], Convert.ToDecimal(due_0_30));
         }
      }
      catch { try { fd_030.SetValue(CList[i], Convert.ToDecimal(due_0_30)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fd_3160.GetValue(CList[i]).ToString()) != Convert.ToDecimal(due_31_60))
         {
            fd_3160.SetValue(CList[i], Convert.ToDecimal(due_31_60));
         }
      }
      catch { try { fd_3160.SetValue(CList[i], Convert.ToDecimal(due_31_60)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fd_6190.GetValue(CList[i]).ToString()) != Convert.ToDecimal(due_61_90))
         {
            fd_6190.SetValue(CList[i], Convert.ToDecimal(due_61_90));
         }
      }
      catch { try { fd_6190.SetValue(CList[i], Convert.ToDecimal(due_61_90)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fd_91.GetValue(CList[i]).ToString()) != Convert.ToDecimal(due_91_120))
         {
            fd_91.SetValue(CList[i], Convert.ToDecimal(due_91_120));
         }
      }
      catch { try { fd_91.SetValue(CList[i], Convert.ToDecimal(due_91_120)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fd_120.GetValue(CList[i]).ToString()) != Convert.ToDecimal(due_Over120))
         {
            fd_120.SetValue(CList[i], Convert.ToDecimal(due_Over120));
         }
      }
      catch { try { fd_120.SetValue(CList[i], Convert.ToDecimal(due_Over120)); } catch { } }

      try
      {
         // The past-due total was computed once, before this loop.
         if (Convert.ToDecimal(fd_PDT.GetValue(CList[i]).ToString()) != Convert.ToDecimal(PastDueTotal))
         {
            fd_PDT.SetValue(CList[i], Convert.ToDecimal(PastDueTotal));
         }
      }
      catch { try { fd_PDT.SetValue(CList[i], Convert.ToDecimal(PastDueTotal)); } catch { } }


      try
      {
         // The monthly fields start four years back and run January to December, followed by that
         // year's total and YTD. The three-, two- and one-year groups and then the current year
         // follow in the same order.
         if (Convert.ToDecimal(fSTprev4_01.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_01))
         {
            fSTprev4_01.SetValue(CList[i], Convert.ToDecimal(prev4_01));
         }
      }
      catch { try { fSTprev4_01.SetValue(CList[i], Convert.ToDecimal(prev4_01)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_02.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_02))
         {
            fSTprev4_02.SetValue(CList[i], Convert.ToDecimal(prev4_02));
         }
      }
      catch { try { fSTprev4_02.SetValue(CList[i], Convert.ToDecimal(prev4_02)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_03.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_03))
         {
            fSTprev4_03.SetValue(CList[i], Convert.ToDecimal(prev4_03));
         }
      }
      catch { try { fSTprev4_03.SetValue(CList[i], Convert.ToDecimal(prev4_03)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_04.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_04))
         {
            fSTprev4_04.SetValue(CList[i], Convert.ToDecimal(prev4_04));
         }
      }
      catch { try { fSTprev4_04.SetValue(CList[i], Convert.ToDecimal(prev4_04)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_05.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_05))
         {
            fSTprev4_05.SetValue(CList[i], Convert.ToDecimal(prev4_05));
         }
      }
      catch { try { fSTprev4_05.SetValue(CList[i], Convert.ToDecimal(prev4_05)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_06.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_06))
         {
            fSTprev4_06.SetValue(CList[i], Convert.ToDecimal(prev4_06));
         }
      }
      catch { try { fSTprev4_06.SetValue(CList[i], Convert.ToDecimal(prev4_06)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_07.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_07))
         {
            fSTprev4_07.SetValue(CList[i], Convert.ToDecimal(prev4_07));
         }
      }
      catch { try { fSTprev4_07.SetValue(CList[i], Convert.ToDecimal(prev4_07)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_08.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_08))
         {
            fSTprev4_08.SetValue(CList[i], Convert.ToDecimal(prev4_08));
         }
      }
      catch { try { fSTprev4_08.SetValue(CList[i], Convert.ToDecimal(prev4_08)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_09.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_09))
         {
            fSTprev4_09.SetValue(CList[i], Convert.ToDecimal(prev4_09));
         }
      }
      catch { try { fSTprev4_09.SetValue(CList[i], Convert.ToDecimal(prev4_09)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_10.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_10))
         {
            fSTprev4_10.SetValue(CList[i], Convert.ToDecimal(prev4_10));
         }
      }
      catch { try { fSTprev4_10.SetValue(CList[i], Convert.ToDecimal(prev4_10)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_11.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_11))
         {
            fSTprev4_11.SetValue(CList[i], Convert.ToDecimal(prev4_11));
         }
      }
      catch { try { fSTprev4_11.SetValue(CList[i], Convert.ToDecimal(prev4_11)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_12.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_12))
         {
            fSTprev4_12.SetValue(CList[i], Convert.ToDecimal(prev4_12));
         }
      }
      catch { try { fSTprev4_12.SetValue(CList[i], Convert.ToDecimal(prev4_12)); } catch { } }

      try
      {
         // prev4_Total covers the whole year four years back; prev4_YTD, next, covers only its
         // part up to today's point in the year.
         if (Convert.ToDecimal(fSTprev4_Total.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_Total))
         {
            fSTprev4_Total.SetValue(CList[i], Convert.ToDecimal(prev4_Total));
         }
      }
      catch { try { fSTprev4_Total.SetValue(CList[i], Convert.ToDecimal(prev4_Total)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev4_YTD.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev4_YTD))
         {
            fSTprev4_YTD.SetValue(CList[i], Convert.ToDecimal(prev4_YTD));
         }
      }
      catch { try { fSTprev4_YTD.SetValue(CList[i], Convert.ToDecimal(prev4_YTD)); } catch { } }

      try
      {
         // Three years back, months first, then total and YTD.
         if (Convert.ToDecimal(fSTprev3_01.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_01))
         {
            fSTprev3_01.SetValue(CList[i], Convert.ToDecimal(prev3_01));
         }
      }
      catch { try { fSTprev3_01.SetValue(CList[i], Convert.ToDecimal(prev3_01)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_02.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_02))
         {
            fSTprev3_02.SetValue(CList[i], Convert.ToDecimal(prev3_02));
         }
      }
      catch { try { fSTprev3_02.SetValue(CList[i], Convert.ToDecimal(prev3_02)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_03.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_03))
         {
            fSTprev3_03.SetValue(CList[i], Convert.ToDecimal(prev3_03));
         }
      }
      catch { try { fSTprev3_03.SetValue(CList[i], Convert.ToDecimal(prev3_03)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_04.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_04))
         {
            fSTprev3_04.SetValue(CList[i], Convert.ToDecimal(prev3_04));
         }
      }
      catch { try { fSTprev3_04.SetValue(CList[i], Convert.ToDecimal(prev3_04)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_05.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_05))
         {
            fSTprev3_05.SetValue(CList[i], Convert.ToDecimal(prev3_05));
         }
      }
      catch { try { fSTprev3_05.SetValue(CList[i], Convert.ToDecimal(prev3_05)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_06.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_06))
         {
            fSTprev3_06.SetValue(CList[i], Convert.ToDecimal(prev3_06));
         }
      }
      catch { try { fSTprev3_06.SetValue(CList[i], Convert.ToDecimal(prev3_06)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_07.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_07))
         {
            fSTprev3_07.SetValue(CList[i], Convert.ToDecimal(prev3_07));
         }
      }
      catch { try { fSTprev3_07.SetValue(CList[i], Convert.ToDecimal(prev3_07)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_08.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_08))
         {
            fSTprev3_08.SetValue(CList[i], Convert.ToDecimal(prev3_08));
         }
      }
      catch { try { fSTprev3_08.SetValue(CList[i], Convert.ToDecimal(prev3_08)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_09.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_09))
         {
            fSTprev3_09.SetValue(CList[i], Convert.ToDecimal(prev3_09));
         }
      }
      catch { try { fSTprev3_09.SetValue(CList[i], Convert.ToDecimal(prev3_09)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_10.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_10))
         {
            fSTprev3_10.SetValue(CList[i], Convert.ToDecimal(prev3_10));
         }
      }
      catch { try { fSTprev3_10.SetValue(CList[i], Convert.ToDecimal(prev3_10)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_11.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_11))
         {
            fSTprev3_11.SetValue(CList[i], Convert.ToDecimal(prev3_11));
         }
      }
      catch { try { fSTprev3_11.SetValue(CList[i], Convert.ToDecimal(prev3_11)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_12.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_12))
         {
            fSTprev3_12.SetValue(CList[i], Convert.ToDecimal(prev3_12));
         }
      }
      catch { try { fSTprev3_12.SetValue(CList[i], Convert.ToDecimal(prev3_12)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_Total.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_Total))
         {
            fSTprev3_Total.SetValue(CList[i], Convert.ToDecimal(prev3_Total));
         }
      }
      catch { try { fSTprev3_Total.SetValue(CList[i], Convert.ToDecimal(prev3_Total)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev3_YTD.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev3_YTD))
         {
            fSTprev3_YTD.SetValue(CList[i], Convert.ToDecimal(prev3_YTD));
         }
      }
      catch { try { fSTprev3_YTD.SetValue(CList[i], Convert.ToDecimal(prev3_YTD)); } catch { } }


      try
      {
         // Two years back, in the same order.
         if (Convert.ToDecimal(fSTprev2_01.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_01))
         {
            fSTprev2_01.SetValue(CList[i], Convert.ToDecimal(prev2_01));
         }
      }
      catch { try { fSTprev2_01.SetValue(CList[i], Convert.ToDecimal(prev2_01)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_02.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_02))
         {
            fSTprev2_02.SetValue(CList[i], Convert.ToDecimal(prev2_02));
         }
      }
      catch { try { fSTprev2_02.SetValue(CList[i], Convert.ToDecimal(prev2_02)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_03.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_03))
         {
            fSTprev2_03.SetValue(CList[i], Convert.ToDecimal(prev2_03));
         }
      }
      catch { try { fSTprev2_03.SetValue(CList[i], Convert.ToDecimal(prev2_03)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_04.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_04))
         {
            fSTprev2_04.SetValue(CList[i], Convert.ToDecimal(prev2_04));
         }
      }
      catch { try { fSTprev2_04.SetValue(CList[i], Convert.ToDecimal(prev2_04)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_05.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_05))
         {
            fSTprev2_05.SetValue(CList[i], Convert.ToDecimal(prev2_05));
         }
      }
      catch { try { fSTprev2_05.SetValue(CList[i], Convert.ToDecimal(prev2_05)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_06.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_06))
         {
            fSTprev2_06.SetValue(CList[i], Convert.ToDecimal(prev2_06));
         }
      }
      catch { try { fSTprev2_06.SetValue(CList[i], Convert.ToDecimal(prev2_06)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_07.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_07))
         {
            fSTprev2_07.SetValue(CList[i], Convert.ToDecimal(prev2_07));
         }
      }
      catch { try { fSTprev2_07.SetValue(CList[i], Convert.ToDecimal(prev2_07)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_08.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_08))
         {
            fSTprev2_08.SetValue(CList[i], Convert.ToDecimal(prev2_08));
         }
      }
      catch { try { fSTprev2_08.SetValue(CList[i], Convert.ToDecimal(prev2_08)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_09.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_09))
         {
            fSTprev2_09.SetValue(CList[i], Convert.ToDecimal(prev2_09));
         }
      }
      catch { try { fSTprev2_09.SetValue(CList[i], Convert.ToDecimal(prev2_09)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_10.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_10))
         {
            fSTprev2_10.SetValue(CList[i], Convert.ToDecimal(prev2_10));
         }
      }
      catch { try { fSTprev2_10.SetValue(CList[i], Convert.ToDecimal(prev2_10)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_11.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_11))
         {
            fSTprev2_11.SetValue(CList[i], Convert.ToDecimal(prev2_11));
         }
      }
      catch { try { fSTprev2_11.SetValue(CList[i], Convert.ToDecimal(prev2_11)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_12.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_12))
         {
            fSTprev2_12.SetValue(CList[i], Convert.ToDecimal(prev2_12));
         }
      }
      catch { try { fSTprev2_12.SetValue(CList[i], Convert.ToDecimal(prev2_12)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_Total.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_Total))
         {
            fSTprev2_Total.SetValue(CList[i], Convert.ToDecimal(prev2_Total));
         }
      }
      catch { try { fSTprev2_Total.SetValue(CList[i], Convert.ToDecimal(prev2_Total)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev2_YTD.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev2_YTD))
         {
            fSTprev2_YTD.SetValue(CList[i], Convert.ToDecimal(prev2_YTD));
         }
      }
      catch { try { fSTprev2_YTD.SetValue(CList[i], Convert.ToDecimal(prev2_YTD)); } catch { } }

      try
      {
         // Last year, in the same order.
         if (Convert.ToDecimal(fSTprev_01.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_01))
         {
            fSTprev_01.SetValue(CList[i], Convert.ToDecimal(prev_01));
         }
      }
      catch { try { fSTprev_01.SetValue(CList[i], Convert.ToDecimal(prev_01)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_02.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_02))
         {
            fSTprev_02.SetValue(CList[i], Convert.ToDecimal(prev_02));
         }
      }
      catch { try { fSTprev_02.SetValue(CList[i], Convert.ToDecimal(prev_02)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_03.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_03))
         {
            fSTprev_03.SetValue(CList[i], Convert.ToDecimal(prev_03));
         }
      }
      catch { try { fSTprev_03.SetValue(CList[i], Convert.ToDecimal(prev_03)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_04.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_04))
         {
            fSTprev_04.SetValue(CList[i], Convert.ToDecimal(prev_04));
         }
      }
      catch { try { fSTprev_04.SetValue(CList[i], Convert.ToDecimal(prev_04)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_05.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_05))
         {
            fSTprev_05.SetValue(CList[i], Convert.ToDecimal(prev_05));
         }
      }
      catch { try { fSTprev_05.SetValue(CList[i], Convert.ToDecimal(prev_05)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_06.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_06))
         {
            fSTprev_06.SetValue(CList[i], Convert.ToDecimal(prev_06));
         }
      }
      catch { try { fSTprev_06.SetValue(CList[i], Convert.ToDecimal(prev_06)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_07.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_07))
         {
            fSTprev_07.SetValue(CList[i], Convert.ToDecimal(prev_07));
         }
      }
      catch { try { fSTprev_07.SetValue(CList[i], Convert.ToDecimal(prev_07)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_08.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_08))
         {
            fSTprev_08.SetValue(CList[i], Convert.ToDecimal(prev_08));
         }
      }
      catch { try { fSTprev_08.SetValue(CList[i], Convert.ToDecimal(prev_08)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_09.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_09))
         {
            fSTprev_09.SetValue(CList[i], Convert.ToDecimal(prev_09));
         }
      }
      catch { try { fSTprev_09.SetValue(CList[i], Convert.ToDecimal(prev_09)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_10.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_10))
         {
            fSTprev_10.SetValue(CList[i], Convert.ToDecimal(prev_10));
         }
      }
      catch { try { fSTprev_10.SetValue(CList[i], Convert.ToDecimal(prev_10)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_11.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_11))
         {
            fSTprev_11.SetValue(CList[i], Convert.ToDecimal(prev_11));
         }
      }
      catch { try { fSTprev_11.SetValue(CList[i], Convert.ToDecimal(prev_11)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_12.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_12))
         {
            fSTprev_12.SetValue(CList[i], Convert.ToDecimal(prev_12));
         }
      }
      catch { try { fSTprev_12.SetValue(CList[i], Convert.ToDecimal(prev_12)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_Total.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_Total))
         {
            fSTprev_Total.SetValue(CList[i], Convert.ToDecimal(prev_Total));
         }
      }
      catch { try { fSTprev_Total.SetValue(CList[i], Convert.ToDecimal(prev_Total)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTprev_YTD.GetValue(CList[i]).ToString()) != Convert.ToDecimal(prev_YTD))
         {
            fSTprev_YTD.SetValue(CList[i], Convert.ToDecimal(prev_YTD));
         }
      }
      catch { try { fSTprev_YTD.SetValue(CList[i], Convert.ToDecimal(prev_YTD)); } catch { } }

      try
      {
         // Current year's months, then cur_YTD, which equals their sum.
         if (Convert.ToDecimal(fSTcur_01.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_01))
         {
            fSTcur_01.SetValue(CList[i], Convert.ToDecimal(cur_01));
         }
      }
      catch { try { fSTcur_01.SetValue(CList[i], Convert.ToDecimal(cur_01)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_02.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_02))
         {
            fSTcur_02.SetValue(CList[i], Convert.ToDecimal(cur_02));
         }
      }
      catch { try { fSTcur_02.SetValue(CList[i], Convert.ToDecimal(cur_02)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_03.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_03))
         {
            fSTcur_03.SetValue(CList[i], Convert.ToDecimal(cur_03));
         }
      }
      catch { try { fSTcur_03.SetValue(CList[i], Convert.ToDecimal(cur_03)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_04.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_04))
         {
            fSTcur_04.SetValue(CList[i], Convert.ToDecimal(cur_04));
         }
      }
      catch { try { fSTcur_04.SetValue(CList[i], Convert.ToDecimal(cur_04)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_05.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_05))
         {
            fSTcur_05.SetValue(CList[i], Convert.ToDecimal(cur_05));
         }
      }
      catch { try { fSTcur_05.SetValue(CList[i], Convert.ToDecimal(cur_05)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_06.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_06))
         {
            fSTcur_06.SetValue(CList[i], Convert.ToDecimal(cur_06));
         }
      }
      catch { try { fSTcur_06.SetValue(CList[i], Convert.ToDecimal(cur_06)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_07.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_07))
         {
            fSTcur_07.SetValue(CList[i], Convert.ToDecimal(cur_07));
         }
      }
      catch { try { fSTcur_07.SetValue(CList[i], Convert.ToDecimal(cur_07)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_08.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_08))
         {
            fSTcur_08.SetValue(CList[i], Convert.ToDecimal(cur_08));
         }
      }
      catch { try { fSTcur_08.SetValue(CList[i], Convert.ToDecimal(cur_08)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_09.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_09))
         {
            fSTcur_09.SetValue(CList[i], Convert.ToDecimal(cur_09));
         }
      }
      catch { try { fSTcur_09.SetValue(CList[i], Convert.ToDecimal(cur_09)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_10.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_10))
         {
            fSTcur_10.SetValue(CList[i], Convert.ToDecimal(cur_10));
         }
      }
      catch { try { fSTcur_10.SetValue(CList[i], Convert.ToDecimal(cur_10)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_11.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_11))
         {
            fSTcur_11.SetValue(CList[i], Convert.ToDecimal(cur_11));
         }
      }
      catch { try { fSTcur_11.SetValue(CList[i], Convert.ToDecimal(cur_11)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_12.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_12))
         {
            fSTcur_12.SetValue(CList[i], Convert.ToDecimal(cur_12));
         }
      }
      catch { try { fSTcur_12.SetValue(CList[i], Convert.ToDecimal(cur_12)); } catch { } }

      try
      {
         if (Convert.ToDecimal(fSTcur_YTD.GetValue(CList[i]).ToString()) != Convert.ToDecimal(cur_YTD))
         {
            fSTcur_YTD.SetValue(CList[i], Convert.ToDecimal(cur_YTD));
         }
      }
      catch { try { fSTcur_YTD.SetValue(CList[i], Convert.ToDecimal(cur_YTD)); } catch { } }

      // Second Update for this contact, after all its writes.
      CList[i].Update();


   }


   try
   {
      // Array elements default to Guid.Empty, so if no contact has a company ID, the lookup below
      // is made with Guid.Empty.
      Guid[] Ids = new Guid[1];


      try
      {
         // The first contact in list order with a non-empty company ID decides the company. Later
         // contacts are not checked, even if they name a different company.
         for (int i = 0; i < CList.Count; i++)
         {
            if (CList[i].CompanyID != Guid.Empty)
            {

               Ids[0] = new Guid(CList[i].CompanyID.ToString());
               break;
            }
         }
      }
      catch
      {

      }

      // If the lookup returns no element, [0] throws into the outer catch; the contact writes
      // above are already done by then.
      Company company = _act.ActFramework.Companies.GetCompaniesByID(null, Ids)[0];

      // A null company ends the method after the contact writes.
      if (company == null)
         return;

      // Everything below, including all company figures, runs only when pref_CompanyLink is set;
      // without it the company is not touched.
      if (pref_CompanyLink)
      {
         company.Update();
         try
         {
            // The company's own contact list, which can differ from CList. It drives the ID sync
            // and the relinking below.
            ContactList assigners = company.GetContacts(null);
            string CusID = "";

            try
            {
               // The company's internal ID. If it cannot be read or is empty, the sync and the
               // relink are skipped.
               CusID = fdC_QBInternalID.GetValue(company).ToString();
            }
            catch { }


            if (CusID != "")
            {

               bool wok = false;


               // Each company contact gets CusID: a different or unreadable value is overwritten,
               // and a contact whose value already matched becomes a candidate for relinking.
               for (int i = 0; i < assigners.Count; i++)
               {
                  assigners[i].Update();

                  try
                  {
                     if (fd_QBInternalID.GetValue(assigners[i]).ToString() != CusID)
                     {
                        fd_QBInternalID.SetValue(assigners[i], CusID);
                     }
                     else
                     {
                        // wok limits the relink to the first contact whose ID already matched
                        // CusID before this pass; contacts that were just given the ID do not
                        // trigger it. Each of that contact's Policy rows is linked to the full
                        // company contact list.
                        if(wok == false){
                        wok = true;
                         CustomEntityList<Policy> ct = SOManager.GetCustomSubEntities(assigners[i], null);
                        for (int i2 = 0; i2 < ct.Count; i2++)
                        {
                           try
                           {
                              // A row is relinked only when its contact count differs from the
                              // company's. Only the counts are compared, not which contacts are
                              // linked.
                              if (ct[i2].GetContacts(null).Count != assigners.Count)
                              {
                                 ct[i2].SetContacts(assigners);
                                 ct[i2].Update();
                              }
                           }
                           catch
                           { }
                        }
}
                     }
                  }
                  catch
                  {
                     // A read failure on the contact's ID field writes CusID. This write is
                     // outside any inner try, so if it throws, the enclosing catch ends the
                     // remaining sync for all contacts, while the company figures below still run.
                     fd_QBInternalID.SetValue(assigners[i], CusID);
                  }

                  // Update again on this contact after its ID change.
                  assigners[i].Update();
               }
            }

         }
         catch
         { }

         try
         {
            // Company last payment, with the same marker rule as for the contacts.
            if (DT_Date1 != DateTime.Parse("12:30:00AM"))
            {
               try
               {
                  QBC_LastPaymentDate.SetValue(company, DT_Date1);
               }
               catch
               { }

               try
               {
                  QBC_LastPaymentAmount.SetValue(company, Convert.ToDecimal(temp));
               }
               catch
               { }
            }
         }
         catch
         { }



         try
         {
            if (FirstInvoiceDate != DateTime.Parse("12:30:00AM"))
            {
               // Company first sales date, with the same rule as for the contacts.
               fdC_FirstInvoiceDate.SetValue(company, FirstInvoiceDate);
            }
         }
         catch
         { }

         try
         {
            // Recomputed from the same inputs, so it equals the contacts' average. Double division
            // does not throw, so this catch is not reached even when the count is 0.
            fAvgSalesAmt = TotalSales / TotalSales_Count;
         }
         catch
         {}

         try
         {
            // Company totals use the same read, compare, write and fallback pattern as the contact
            // fields.
            if (Convert.ToDecimal(fdC_TotalBalance.GetValue(company).ToString()) != Convert.ToDecimal(TotalBalance))
            {
               fdC_TotalBalance.SetValue(company, Convert.ToDecimal(TotalBalance));
            }
         }
         catch { try { fdC_TotalBalance.SetValue(company, Convert.ToDecimal(TotalBalance)); } catch { } }

         try
         {
            if (Convert.ToDecimal(fdC_AvgSaleAmt.GetValue(company).ToString()) != Convert.ToDecimal(fAvgSalesAmt))
            {
               fdC_AvgSaleAmt.SetValue(company, Convert.ToDecimal(fAvgSalesAmt));
            }
         }
         catch
         {
            try { fdC_AvgSaleAmt.SetValue(company, Convert.ToDecimal(fAvgSalesAmt)); } catch { }
         }



         try
         {
            if (Convert.ToDecimal(fdC_TotalSales.GetValue(company).ToString()) != Convert.ToDecimal(TotalSales))
            {
               fdC_TotalSales.SetValue(company, Convert.ToDecimal(TotalSales));
            }
         }
         catch { try { fdC_TotalSales.SetValue(company, Convert.ToDecimal(TotalSales)); } catch { } }


         try
         {
            // As for contacts, the company's last order date is written only when at least one
            // sale moved it off the unset marker.
            if (LastOrderDate != DateTime.Parse("12:30:00AM"))
               cdLastOrderDate.SetValue(company, LastOrderDate);
         }
         catch
         { }

         try
         {
            // Company aging fields, in the same band order as on the contacts.
            if (Convert.ToDecimal(fdC_030.GetValue(company).ToString()) != Convert.ToDecimal(due_0_30))
            {
               fdC_030.SetValue(company, Convert.ToDecimal(due_0_30));
            }
         }
         catch { try { fdC_030.SetValue(company, Convert.ToDecimal(due_0_30)); } catch { } }

         try
         {
            if (Convert.ToDecimal(fdC_3160.GetValue(company).ToString()) != Convert.ToDecimal(due_31_60))
            {
               fdC_3160.SetValue(company, Convert.ToDecimal(due_31_60));
            }
         }
         catch { try { fdC_3160.SetValue(company, Convert.ToDecimal(due_31_60)); } catch { } }

         try
         {
            if (Convert.ToDecimal(fdC_6190.GetValue(company).ToString()) != Convert.ToDecimal(due_61_90))
            {
               fdC_6190.SetValue(company, Convert.ToDecimal(due_61_90));
            }
         }
         catch { try { fdC_6190.SetValue(company, Convert.ToDecimal(due_61_90)); } catch { } }

         try
         {
            if (Convert.ToDecimal(fdC_91.GetValue(company).ToString()) != Convert.ToDecimal(due_91_120))
            {
               fdC_91.SetValue(company, Convert.ToDecimal(due_91_120));
            }
         }
         catch { try { fdC_91.SetValue(company, Convert.ToDecimal(due_91_120)); } catch { } }

         try
         {
            if (Convert.ToDecimal(fdC_120.GetValue(company).ToString()) != Convert.ToDecimal(due_Over120))
            {
               fdC_120.SetValue(company, Convert.ToDecimal(due_Over120));
            }
         }
         catch { try { fdC_120.SetValue(company, Convert.ToDecimal(due_Over120)); } catch { } }

         try
         {
            // Past-due total, the sum of the five bands.
            if (Convert.ToDecimal(fdC_PDT.GetValue(company).ToString()) != Convert.ToDecimal(PastDueTotal))
            {
               fdC_PDT.SetValue(company, Convert.ToDecimal(PastDueTotal));
            }
         }
         catch { try { fdC_PDT.SetValue(company, Convert.ToDecimal(PastDueTotal)); } catch { } }
         

         try
         {
            if (Convert.ToDecimal(cfSTTotal.GetValue(company).ToString()) != Convert.ToDecimal(allSalesTotal))
            {
               cfSTTotal.SetValue(company, Convert.ToDecimal(allSalesTotal));
            }
         }
         catch { try { cfSTTotal.SetValue(company, Convert.ToDecimal(allSalesTotal)); } catch { } }


         try
         {
            // Company monthly fields run from four years back through three, two and one year back
            // to the current year, each year with its total and YTD. They use the same values that
            // were written to the contacts.
            if (Convert.ToDecimal(cfSTprev4_01.GetValue(company).ToString()) != Convert.ToDecimal(prev4_01))
            {
               cfSTprev4_01.SetValue(company, Convert.ToDecimal(prev4_01));
            }
         }
         catch { try { cfSTprev4_01.SetValue(company, Convert.ToDecimal(prev4_01)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_02.GetValue(company).ToString()) != Convert.ToDecimal(prev4_02))
            {
               cfSTprev4_02.SetValue(company, Convert.ToDecimal(prev4_02));
            }
         }
         catch { try { cfSTprev4_02.SetValue(company, Convert.ToDecimal(prev4_02)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_03.GetValue(company).ToString()) != Convert.ToDecimal(prev4_03))
            {
               cfSTprev4_03.SetValue(company, Convert.ToDecimal(prev4_03));
            }
         }
         catch { try { cfSTprev4_03.SetValue(company, Convert.ToDecimal(prev4_03)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_04.GetValue(company).ToString()) != Convert.ToDecimal(prev4_04))
            {
               cfSTprev4_04.SetValue(company, Convert.ToDecimal(prev4_04));
            }
         }
         catch { try { cfSTprev4_04.SetValue(company, Convert.ToDecimal(prev4_04)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_05.GetValue(company).ToString()) != Convert.ToDecimal(prev4_05))
            {
               cfSTprev4_05.SetValue(company, Convert.ToDecimal(prev4_05));
            }
         }
         catch { try { cfSTprev4_05.SetValue(company, Convert.ToDecimal(prev4_05)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_06.GetValue(company).ToString()) != Convert.ToDecimal(prev4_06))
            {
               cfSTprev4_06.SetValue(company, Convert.ToDecimal(prev4_06));
            }
         }
         catch { try { cfSTprev4_06.SetValue(company, Convert.ToDecimal(prev4_06)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_07.GetValue(company).ToString()) != Convert.ToDecimal(prev4_07))
            {
               cfSTprev4_07.SetValue(company, Convert.ToDecimal(prev4_07));
            }
         }
         catch { try { cfSTprev4_07.SetValue(company, Convert.ToDecimal(prev4_07)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_08.GetValue(company).ToString()) != Convert.ToDecimal(prev4_08))
            {
               cfSTprev4_08.SetValue(company, Convert.ToDecimal(prev4_08));
            }
         }
         catch { try { cfSTprev4_08.SetValue(company, Convert.ToDecimal(prev4_08)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_09.GetValue(company).ToString()) != Convert.ToDecimal(prev4_09))
            {
               cfSTprev4_09.SetValue(company, Convert.ToDecimal(prev4_09));
            }
         }
         catch { try { cfSTprev4_09.SetValue(company, Convert.ToDecimal(prev4_09)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_10.GetValue(company).ToString()) != Convert.ToDecimal(prev4_10))
            {
               cfSTprev4_10.SetValue(company, Convert.ToDecimal(prev4_10));
            }
         }
         catch { try { cfSTprev4_10.SetValue(company, Convert.ToDecimal(prev4_10)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_11.GetValue(company).ToString()) != Convert.ToDecimal(prev4_11))
            {
               cfSTprev4_11.SetValue(company, Convert.ToDecimal(prev4_11));
            }
         }
         catch { try { cfSTprev4_11.SetValue(company, Convert.ToDecimal(prev4_11)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_12.GetValue(company).ToString()) != Convert.ToDecimal(prev4_12))
            {
               cfSTprev4_12.SetValue(company, Convert.ToDecimal(prev4_12));
            }
         }
         catch { try { cfSTprev4_12.SetValue(company, Convert.ToDecimal(prev4_12)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_Total.GetValue(company).ToString()) != Convert.ToDecimal(prev4_Total))
            {
               cfSTprev4_Total.SetValue(company, Convert.ToDecimal(prev4_Total));
            }
         }
         catch { try { cfSTprev4_Total.SetValue(company, Convert.ToDecimal(prev4_Total)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev4_YTD.GetValue(company).ToString()) != Convert.ToDecimal(prev4_YTD))
            {
               cfSTprev4_YTD.SetValue(company, Convert.ToDecimal(prev4_YTD));
            }
         }
         catch { try { cfSTprev4_YTD.SetValue(company, Convert.ToDecimal(prev4_YTD)); } catch { } }

         try
         {
            // Three years back on the company, months first, then total and YTD.
            if (Convert.ToDecimal(cfSTprev3_01.GetValue(company).ToString()) != Convert.ToDecimal(prev3_01))
            {
               cfSTprev3_01.SetValue(company, Convert.ToDecimal(prev3_01));
            }
         }
         catch { try { cfSTprev3_01.SetValue(company, Convert.ToDecimal(prev3_01)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_02.GetValue(company).ToString()) != Convert.ToDecimal(prev3_02))
            {
               cfSTprev3_02.SetValue(company, Convert.ToDecimal(prev3_02));
            }
         }
         catch { try { cfSTprev3_02.SetValue(company, Convert.ToDecimal(prev3_02)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_03.GetValue(company).ToString()) != Convert.ToDecimal(prev3_03))
            {
               cfSTprev3_03.SetValue(company, Convert.ToDecimal(prev3_03));
            }
         }
         catch { try { cfSTprev3_03.SetValue(company, Convert.ToDecimal(prev3_03)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_04.GetValue(company).ToString()) != Convert.ToDecimal(prev3_04))
            {
               cfSTprev3_04.SetValue(company, Convert.ToDecimal(prev3_04));
            }
         }
         catch { try { cfSTprev3_04.SetValue(company, Convert.ToDecimal(prev3_04)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_05.GetValue(company).ToString()) != Convert.ToDecimal(prev3_05))
            {
               cfSTprev3_05.SetValue(company, Convert.ToDecimal(prev3_05));
            }
         }
         catch { try { cfSTprev3_05.SetValue(company, Convert.ToDecimal(prev3_05)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_06.GetValue(company).ToString()) != Convert.ToDecimal(prev3_06))
            {
               cfSTprev3_06.SetValue(company, Convert.ToDecimal(prev3_06));
            }
         }
         catch { try { cfSTprev3_06.SetValue(company, Convert.ToDecimal(prev3_06)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_07.GetValue(company).ToString()) != Convert.ToDecimal(prev3_07))
            {
               cfSTprev3_07.SetValue(company, Convert.ToDecimal(prev3_07));
            }
         }
         catch { try { cfSTprev3_07.SetValue(company, Convert.ToDecimal(prev3_07)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_08.GetValue(company).ToString()) != Convert.ToDecimal(prev3_08))
            {
               cfSTprev3_08.SetValue(company, Convert.ToDecimal(prev3_08));
            }
         }
         catch { try { cfSTprev3_08.SetValue(company, Convert.ToDecimal(prev3_08)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_09.GetValue(company).ToString()) != Convert.ToDecimal(prev3_09))
            {
               cfSTprev3_09.SetValue(company, Convert.ToDecimal(prev3_09));
            }
         }
         catch { try { cfSTprev3_09.SetValue(company, Convert.ToDecimal(prev3_09)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_10.GetValue(company).ToString()) != Convert.ToDecimal(prev3_10))
            {
               cfSTprev3_10.SetValue(company, Convert.ToDecimal(prev3_10));
            }
         }
         catch { try { cfSTprev3_10.SetValue(company, Convert.ToDecimal(prev3_10)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_11.GetValue(company).ToString()) != Convert.ToDecimal(prev3_11))
            {
               cfSTprev3_11.SetValue(company, Convert.ToDecimal(prev3_11));
            }
         }
         catch { try { cfSTprev3_11.SetValue(company, Convert.ToDecimal(prev3_11)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_12.GetValue(company).ToString()) != Convert.ToDecimal(prev3_12))
            {
               cfSTprev3_12.SetValue(company, Convert.ToDecimal(prev3_12));
            }
         }
         catch { try { cfSTprev3_12.SetValue(company, Convert.ToDecimal(prev3_12)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_Total.GetValue(company).ToString()) != Convert.ToDecimal(prev3_Total))
            {
               cfSTprev3_Total.SetValue(company, Convert.ToDecimal(prev3_Total));
            }
         }
         catch { try { cfSTprev3_Total.SetValue(company, Convert.ToDecimal(prev3_Total)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev3_YTD.GetValue(company).ToString()) != Convert.ToDecimal(prev3_YTD))
            {
               cfSTprev3_YTD.SetValue(company, Convert.ToDecimal(prev3_YTD));
            }
         }
         catch { try { cfSTprev3_YTD.SetValue(company, Convert.ToDecimal(prev3_YTD)); } catch { } }


         try
         {
            // Two years back on the company, in the same order.
            if (Convert.ToDecimal(cfSTprev2_01.GetValue(company).ToString()) != Convert.ToDecimal(prev2_01))
            {
               cfSTprev2_01.SetValue(company, Convert.ToDecimal(prev2_01));
            }
         }
         catch { try { cfSTprev2_01.SetValue(company, Convert.ToDecimal(prev2_01)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_02.GetValue(company).ToString()) != Convert.ToDecimal(prev2_02))
            {
               cfSTprev2_02.SetValue(company, Convert.ToDecimal(prev2_02));
            }
         }
         catch { try { cfSTprev2_02.SetValue(company, Convert.ToDecimal(prev2_02)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_03.GetValue(company).ToString()) != Convert.ToDecimal(prev2_03))
            {
               cfSTprev2_03.SetValue(company, Convert.ToDecimal(prev2_03));
            }
         }
         catch { try { cfSTprev2_03.SetValue(company, Convert.ToDecimal(prev2_03)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_04.GetValue(company).ToString()) != Convert.ToDecimal(prev2_04))
            {
               cfSTprev2_04.SetValue(company, Convert.ToDecimal(prev2_04));
            }
         }
         catch { try { cfSTprev2_04.SetValue(company, Convert.ToDecimal(prev2_04)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_05.GetValue(company).ToString()) != Convert.ToDecimal(prev2_05))
            {
               cfSTprev2_05.SetValue(company, Convert.ToDecimal(prev2_05));
            }
         }
         catch { try { cfSTprev2_05.SetValue(company, Convert.ToDecimal(prev2_05)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_06.GetValue(company).ToString()) != Convert.ToDecimal(prev2_06))
            {
               cfSTprev2_06.SetValue(company, Convert.ToDecimal(prev2_06));
            }
         }
         catch { try { cfSTprev2_06.SetValue(company, Convert.ToDecimal(prev2_06)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_07.GetValue(company).ToString()) != Convert.ToDecimal(prev2_07))
            {
               cfSTprev2_07.SetValue(company, Convert.ToDecimal(prev2_07));
            }
         }
         catch { try { cfSTprev2_07.SetValue(company, Convert.ToDecimal(prev2_07)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_08.GetValue(company).ToString()) != Convert.ToDecimal(prev2_08))
            {
               cfSTprev2_08.SetValue(company, Convert.ToDecimal(prev2_08));
            }
         }
         catch { try { cfSTprev2_08.SetValue(company, Convert.ToDecimal(prev2_08)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_09.GetValue(company).ToString()) != Convert.ToDecimal(prev2_09))
            {
               cfSTprev2_09.SetValue(company, Convert.ToDecimal(prev2_09));
            }
         }
         catch { try { cfSTprev2_09.SetValue(company, Convert.ToDecimal(prev2_09)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_10.GetValue(company).ToString()) != Convert.ToDecimal(prev2_10))
            {
               cfSTprev2_10.SetValue(company, Convert.ToDecimal(prev2_10));
            }
         }
         catch { try { cfSTprev2_10.SetValue(company, Convert.ToDecimal(prev2_10)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_11.GetValue(company).ToString()) != Convert.ToDecimal(prev2_11))
            {
               cfSTprev2_11.SetValue(company, Convert.ToDecimal(prev2_11));
            }
         }
         catch { try { cfSTprev2_11.SetValue(company, Convert.ToDecimal(prev2_11)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_12.GetValue(company).ToString()) != Convert.ToDecimal(prev2_12))
            {
               cfSTprev2_12.SetValue(company, Convert.ToDecimal(prev2_12));
            }
         }
         catch { try { cfSTprev2_12.SetValue(company, Convert.ToDecimal(prev2_12)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_Total.GetValue(company).ToString()) != Convert.ToDecimal(prev2_Total))
            {
               cfSTprev2_Total.SetValue(company, Convert.ToDecimal(prev2_Total));
            }
         }
         catch { try { cfSTprev2_Total.SetValue(company, Convert.ToDecimal(prev2_Total)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev2_YTD.GetValue(company).ToString()) != Convert.ToDecimal(prev2_YTD))
            {
               cfSTprev2_YTD.SetValue(company, Convert.ToDecimal(prev2_YTD));
            }
         }
         catch { try { cfSTprev2_YTD.SetValue(company, Convert.ToDecimal(prev2_YTD)); } catch { } }

         try
         {
            // Last year on the company, in the same order.
            if (Convert.ToDecimal(cfSTprev_01.GetValue(company).ToString()) != Convert.ToDecimal(prev_01))
            {
               cfSTprev_01.SetValue(company, Convert.ToDecimal(prev_01));
            }
         }
         catch { try { cfSTprev_01.SetValue(company, Convert.ToDecimal(prev_01)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_02.GetValue(company).ToString()) != Convert.ToDecimal(prev_02))
            {
               cfSTprev_02.SetValue(company, Convert.ToDecimal(prev_02));
            }
         }
         catch { try { cfSTprev_02.SetValue(company, Convert.ToDecimal(prev_02)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_03.GetValue(company).ToString()) != Convert.ToDecimal(prev_03))
            {
               cfSTprev_03.SetValue(company, Convert.ToDecimal(prev_03));
            }
         }
         catch { try { cfSTprev_03.SetValue(company, Convert.ToDecimal(prev_03)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_04.GetValue(company).ToString()) != Convert.ToDecimal(prev_04))
            {
               cfSTprev_04.SetValue(company, Convert.ToDecimal(prev_04));
            }
         }
         catch { try { cfSTprev_04.SetValue(company, Convert.ToDecimal(prev_04)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_05.GetValue(company).ToString()) != Convert.ToDecimal(prev_05))
            {
               cfSTprev_05.SetValue(company, Convert.ToDecimal(prev_05));
            }
         }
         catch { try { cfSTprev_05.SetValue(company, Convert.ToDecimal(prev_05)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_06.GetValue(company).ToString()) != Convert.ToDecimal(prev_06))
            {
               cfSTprev_06.SetValue(company, Convert.ToDecimal(prev_06));
            }
         }
         catch { try { cfSTprev_06.SetValue(company, Convert.ToDecimal(prev_06)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_07.GetValue(company).ToString()) != Convert.ToDecimal(prev_07))
            {
               cfSTprev_07.SetValue(company, Convert.ToDecimal(prev_07));
            }
         }
         catch { try { cfSTprev_07.SetValue(company, Convert.ToDecimal(prev_07)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_08.GetValue(company).ToString()) != Convert.ToDecimal(prev_08))
            {
               cfSTprev_08.SetValue(company, Convert.ToDecimal(prev_08));
            }
         }
         catch { try { cfSTprev_08.SetValue(company, Convert.ToDecimal(prev_08)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_09.GetValue(company).ToString()) != Convert.ToDecimal(prev_09))
            {
               cfSTprev_09.SetValue(company, Convert.ToDecimal(prev_09));
            }
         }
         catch { try { cfSTprev_09.SetValue(company, Convert.ToDecimal(prev_09)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_10.GetValue(company).ToString()) != Convert.ToDecimal(prev_10))
            {
               cfSTprev_10.SetValue(company, Convert.ToDecimal(prev_10));
            }
         }
         catch { try { cfSTprev_10.SetValue(company, Convert.ToDecimal(prev_10)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_11.GetValue(company).ToString()) != Convert.ToDecimal(prev_11))
            {
               cfSTprev_11.SetValue(company, Convert.ToDecimal(prev_11));
            }
         }
         catch { try { cfSTprev_11.SetValue(company, Convert.ToDecimal(prev_11)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_12.GetValue(company).ToString()) != Convert.ToDecimal(prev_12))
            {
               cfSTprev_12.SetValue(company, Convert.ToDecimal(prev_12));
            }
         }
         catch { try { cfSTprev_12.SetValue(company, Convert.ToDecimal(prev_12)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_Total.GetValue(company).ToString()) != Convert.ToDecimal(prev_Total))
            {
               cfSTprev_Total.SetValue(company, Convert.ToDecimal(prev_Total));
            }
         }
         catch { try { cfSTprev_Total.SetValue(company, Convert.ToDecimal(prev_Total)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTprev_YTD.GetValue(company).ToString()) != Convert.ToDecimal(prev_YTD))
            {
               cfSTprev_YTD.SetValue(company, Convert.ToDecimal(prev_YTD));
            }
         }
         catch { try { cfSTprev_YTD.SetValue(company, Convert.ToDecimal(prev_YTD)); } catch { } }

         try
         {
            // Current year's months on the company, then cur_YTD.
            if (Convert.ToDecimal(cfSTcur_01.GetValue(company).ToString()) != Convert.ToDecimal(cur_01))
            {
               cfSTcur_01.SetValue(company, Convert.ToDecimal(cur_01));
            }
         }
         catch { try { cfSTcur_01.SetValue(company, Convert.ToDecimal(cur_01)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_02.GetValue(company).ToString()) != Convert.ToDecimal(cur_02))
            {
               cfSTcur_02.SetValue(company, Convert.ToDecimal(cur_02));
            }
         }
         catch { try { cfSTcur_02.SetValue(company, Convert.ToDecimal(cur_02)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_03.GetValue(company).ToString()) != Convert.ToDecimal(cur_03))
            {
               cfSTcur_03.SetValue(company, Convert.ToDecimal(cur_03));
            }
         }
         catch { try { cfSTcur_03.SetValue(company, Convert.ToDecimal(cur_03)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_04.GetValue(company).ToString()) != Convert.ToDecimal(cur_04))
            {
               cfSTcur_04.SetValue(company, Convert.ToDecimal(cur_04));
            }
         }
         catch { try { cfSTcur_04.SetValue(company, Convert.ToDecimal(cur_04)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_05.GetValue(company).ToString()) != Convert.ToDecimal(cur_05))
            {
               cfSTcur_05.SetValue(company, Convert.ToDecimal(cur_05));
            }
         }
         catch { try { cfSTcur_05.SetValue(company, Convert.ToDecimal(cur_05)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_06.GetValue(company).ToString()) != Convert.ToDecimal(cur_06))
            {
               cfSTcur_06.SetValue(company, Convert.ToDecimal(cur_06));
            }
         }
         catch { try { cfSTcur_06.SetValue(company, Convert.ToDecimal(cur_06)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_07.GetValue(company).ToString()) != Convert.ToDecimal(cur_07))
            {
               cfSTcur_07.SetValue(company, Convert.ToDecimal(cur_07));
            }
         }
         catch { try { cfSTcur_07.SetValue(company, Convert.ToDecimal(cur_07)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_08.GetValue(company).ToString()) != Convert.ToDecimal(cur_08))
            {
               cfSTcur_08.SetValue(company, Convert.ToDecimal(cur_08));
            }
         }
         catch { try { cfSTcur_08.SetValue(company, Convert.ToDecimal(cur_08)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_09.GetValue(company).ToString()) != Convert.ToDecimal(cur_09))
            {
               cfSTcur_09.SetValue(company, Convert.ToDecimal(cur_09));
            }
         }
         catch { try { cfSTcur_09.SetValue(company, Convert.ToDecimal(cur_09)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_10.GetValue(company).ToString()) != Convert.ToDecimal(cur_10))
            {
               cfSTcur_10.SetValue(company, Convert.ToDecimal(cur_10));
            }
         }
         catch { try { cfSTcur_10.SetValue(company, Convert.ToDecimal(cur_10)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_11.GetValue(company).ToString()) != Convert.ToDecimal(cur_11))
            {
               cfSTcur_11.SetValue(company, Convert.ToDecimal(cur_11));
            }
         }
         catch { try { cfSTcur_11.SetValue(company, Convert.ToDecimal(cur_11)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_12.GetValue(company).ToString()) != Convert.ToDecimal(cur_12))
            {
               cfSTcur_12.SetValue(company, Convert.ToDecimal(cur_12));
            }
         }
         catch { try { cfSTcur_12.SetValue(company, Convert.ToDecimal(cur_12)); } catch { } }

         try
         {
            if (Convert.ToDecimal(cfSTcur_YTD.GetValue(company).ToString()) != Convert.ToDecimal(cur_YTD))
            {
               cfSTcur_YTD.SetValue(company, Convert.ToDecimal(cur_YTD));
            }
         }
         catch { try { cfSTcur_YTD.SetValue(company, Convert.ToDecimal(cur_YTD)); } catch { } }

         // Update on the company after its writes, paired with the call made before the ID sync.
         company.Update();
      }
   }
   catch
   {}
}
catch
{}

}


}

}
