using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using DorleTro.Shared.Payments;
using System;
using System.Runtime.CompilerServices;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TableTotal(ContactList CList)
        {
            try
            {
                ProgressMessageEventHandler handler1 = progressMessageHandler;
                if (handler1 != null)
                {
                    handler1("Retrieving History data");
                }

                // Only the first contact in CList is re-fetched here, and only its history records
                // drive every total below. The other contacts in the list only receive the
                // results.
                Contact first = (Contact)GetContactAt(FetchContactsById(ReadContacts(ActFwk), new SortCriteria[0], new Guid[] { ReadEntityId(GetContactAt(CList, 0)) }), 0);
                // Sentinel meaning "no date yet". It is compared by equality, and every later
                // DateTime.Now is a different value, so only a variable still holding this exact
                // value matches. A real transaction dated at this instant is not expected.
                DateTime noDate = DateTime.Now.AddDays(-999);
                double InvoiceTotal = 0;
                double PastDue = 0;
                double CurrentTotal = 0;
                double totalOutstanding = 0;
                double avgSaleAmt = 0;
                int avgSaleCnt = 0;
                DateTime MinOrder = noDate;
                DateTime MaxNext12 = noDate;
                var agingThirty = 0.0;
                var agingSixy = 0.0;
                var agingNinety = 0.0;
                var agingOneTwenty = 0.0;
                var agingOneTwentyPlus = 0.0;
                var salesLast7 = 0.0;
                var salesLast14 = 0.0;
                var salesLast30 = 0.0;
                var salesLast60 = 0.0;
                var YTDmonth1 = 0.0;
                var YTDmonth2 = 0.0;
                var YTDmonth3 = 0.0;
                var YTDmonth4 = 0.0;
                var YTDmonth5 = 0.0;
                var YTDmonth6 = 0.0;
                var YTDmonth7 = 0.0;
                var YTDmonth8 = 0.0;
                var YTDmonth9 = 0.0;
                var YTDmonth10 = 0.0;
                var YTDmonth11 = 0.0;
                var YTDmonth12 = 0.0;
                var YTDmonth1Prev = 0.0;
                var YTDmonth2Prev = 0.0;
                var YTDmonth3Prev = 0.0;
                var YTDmonth4Prev = 0.0;
                var YTDmonth5Prev = 0.0;
                var YTDmonth6Prev = 0.0;
                var YTDmonth7Prev = 0.0;
                var YTDmonth8Prev = 0.0;
                var YTDmonth9Prev = 0.0;
                var YTDmonth10Prev = 0.0;
                var YTDmonth11Prev = 0.0;
                var YTDmonth12Prev = 0.0;
                var YTDmonthTotal = 0.0;
                var YTDmonthTotalPrev = 0.0;
                var YTDmonthTotalPrev2 = 0.0;
                var YTDmonth1Prev2 = 0.0;
                var YTDmonth2Prev2 = 0.0;
                var YTDmonth3Prev2 = 0.0;
                var YTDmonth4Prev2 = 0.0;
                var YTDmonth5Prev2 = 0.0;
                var YTDmonth6Prev2 = 0.0;
                var YTDmonth7Prev2 = 0.0;
                var YTDmonth8Prev2 = 0.0;
                var YTDmonth9Prev2 = 0.0;
                var YTDmonth10Prev2 = 0.0;
                var YTDmonth11Prev2 = 0.0;
                var YTDmonth12Prev2 = 0.0;
                var YTDmonthTotalPrev3 = 0.0;
                var YTDmonth1Prev3 = 0.0;
                var YTDmonth2Prev3 = 0.0;
                var YTDmonth3Prev3 = 0.0;
                var YTDmonth4Prev3 = 0.0;
                var YTDmonth5Prev3 = 0.0;
                var YTDmonth6Prev3 = 0.0;
                var YTDmonth7Prev3 = 0.0;
                var YTDmonth8Prev3 = 0.0;
                var YTDmonth9Prev3 = 0.0;
                var YTDmonth10Prev3 = 0.0;
                var YTDmonth11Prev3 = 0.0;
                var YTDmonth12Prev3 = 0.0;
                var YTDmonthTotalPrev4 = 0.0;
                var YTDmonth1Prev4 = 0.0;
                var YTDmonth2Prev4 = 0.0;
                var YTDmonth3Prev4 = 0.0;
                var YTDmonth4Prev4 = 0.0;
                var YTDmonth5Prev4 = 0.0;
                var YTDmonth6Prev4 = 0.0;
                var YTDmonth7Prev4 = 0.0;
                var YTDmonth8Prev4 = 0.0;
                var YTDmonth9Prev4 = 0.0;
                var YTDmonth10Prev4 = 0.0;
                var YTDmonth11Prev4 = 0.0;
                var YTDmonth12Prev4 = 0.0;
                var YTDtoDatePrev = 0.0;
                var YTDtoDatePrev2 = 0.0;
                var YTDtoDatePrev3 = 0.0;
                var YTDtoDatePrev4 = 0.0;
                DateTime pmtDt = noDate;
                double pmtAmt = 0;
                ContactFieldDescriptor salesLast7_fld = null;
                ContactFieldDescriptor salesLast14_fld = null;
                ContactFieldDescriptor salesLast30_fld = null;
                ContactFieldDescriptor salesLast60_fld = null;

                try
                {
                    salesLast7_fld = (ContactFieldDescriptor)ConvertFromFed("Sales Last 7 days");
                    salesLast14_fld = (ContactFieldDescriptor)ConvertFromFed("Sales Last 14 days");
                    salesLast30_fld = (ContactFieldDescriptor)ConvertFromFed("Sales Last 30 days");
                    salesLast60_fld = (ContactFieldDescriptor)ConvertFromFed("Sales Last 60 days");
                }
                catch { }

                var subs = QSalesDataTable.GetCustomSubEntities(first, null);

                if (subs != null && CountCustomSubEntities(subs) > 0)
                {
                    ProgressMessageEventHandler handler2 = progressMessageHandler;
                    if (handler2 != null)
                    {
                        handler2("Sub Entities: Acct" + "\n" + CountCustomSubEntityRecords(subs).ToString());
                    }
                }
                else
                {
                    ProgressMessageEventHandler handler10 = progressMessageHandler;
                    if (handler10 != null)
                    {
                        handler10("No Sub Entities: Acct" + "\n" + first?.ToString());
                    }
                    return;
                }

                for (var i = 0; i < CountCustomSubEntityRecords(subs); i++)
                {
                    try
                    {
                        // The type is compared as the string form of the TransactionType enum
                        // members. A stored value with different casing or spelling matches no
                        // branch and is dropped at the type filter below.
                        var transType = GetFieldByName(ReadEntityFields(subs[i]), qb_s_Type, true).ToString();

                        // The payment branch only tracks the latest payment and adds its remaining
                        // balance to CurrentTotal. Every path that reaches a continue keeps the
                        // payment out of the sales totals. If a parse throws first, the swallowed
                        // exception lets the record fall through, and the type filter below then
                        // skips it as "SKIP 2".
                        if (transType == DorleTro.Shared.Payments.TransactionType.Payment.ToString())
                        {
                            try
                            {
                                // The payment balance goes into CurrentTotal only, not
                                // totalOutstanding. That is why the contact balance and the
                                // company-only cfSTTotal can differ by the sum of payment
                                // balances.
                                CurrentTotal = CurrentTotal + double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_BalanceRemaining, true).ToString());
                            }
                            catch { }
                            try
                            {
                                // Once a payment date has been taken, later payments replace it
                                // only when strictly newer. Their amount travels with the date, so
                                // pmtAmt always belongs to pmtDt.
                                if (pmtDt != noDate)
                                {
                                    if (pmtDt < DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString()))
                                    {
                                        pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                        pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                    }
                                    continue;
                                }
                                // No payment date has been taken yet. The stored Last Payment Date
                                // on the contact sets the bar: a record is taken only when it is
                                // newer than what is already saved. While the stored date is
                                // newer, pmtDt stays at the sentinel and the next payment is
                                // tested against the stored date again.
                                try
                                {
                                    var dt1 = DateTime.Now;
                                    var flagged = false;

                                    try
                                    {
                                        dt1 = DateTime.Parse(GetDescriptorValue(QB_LastPaymentDate, first).ToString());

                                    }
                                    catch
                                    {
                                        // An unreadable or empty stored date means nothing has
                                        // been saved to beat. The first payment record seen is
                                        // then taken outright, whatever its date.
                                        flagged = true;
                                    }

                                    if (flagged == false)
                                    {
                                        if (dt1 < DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString()))
                                        {
                                            pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                            pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                        }
                                        continue;
                                    }
                                    try
                                    {
                                        pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                    }
                                    catch { }
                                    try
                                    {
                                        pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                    }
                                    catch { }

                                    continue;
                                }
                                catch { }
                            }
                            catch { }

                        }

                        // The date must parse for every non-payment record. A failure throws to
                        // the per-record catch and drops the record from every total, including
                        // avgSaleCnt. A missing due date puts the balance in no aging bucket.
                        DateTime dtInvT = DateTime.MaxValue;
                        try { dtInvT = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_DueDate, true).ToString()); } catch { }
                        var dt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                        var rStatus = "";
                        try
                        {
                            // A missing field leaves rStatus null, which does not equal "False",
                            // so the record is counted as active.
                            rStatus = GetFieldByName(ReadEntityFields(subs[i]), qb_d_isActive, true)?.ToString();
                        }
                        catch { }

                        // Only Standard, VendorCredit and Invoice records count as sales. Inactive ones
                        // are skipped unless pref_IncludePending is set. avgSaleCnt is incremented
                        // here, before the amount is parsed, so a record whose amount fails to
                        // parse still raises the count.
                        if (transType == DorleTro.Shared.Payments.TransactionType.Standard.ToString() || transType == DorleTro.Shared.Payments.TransactionType.VendorCredit.ToString() || transType == DorleTro.Shared.Payments.TransactionType.Invoice.ToString())
                        {
                            if (rStatus == "False" && (!pref_IncludePending))
                            {

                                LogMessage(logger, "SKIP 1");
                                continue;

                            }
                            else
                            {
                                avgSaleCnt++;
                            }
                        }
                        else
                        {
                            LogMessage(logger, "SKIP 2");
                            continue;
                        }

                        // Invoices go through the same last-payment selection as payments. Their
                        // dates and amounts can therefore become the written Last Payment Date and
                        // Amount.
                        if (transType == DorleTro.Shared.Payments.TransactionType.Invoice.ToString())
                        {
                            var isPmtEarlier = false;
                            try
                            {
                                var midDate = DateTime.Now;
                                var midFlag = false;


                                // When a date is already held, the invoice replaces it only if
                                // strictly newer, then falls through and is counted in the totals.
                                if (pmtDt != noDate)
                                {
                                    if (pmtDt < DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString()))
                                    {
                                        pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                        pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                    }
                                    isPmtEarlier = true;
                                }
                                if (!isPmtEarlier)
                                {
                                    try
                                    {
                                        midDate = DateTime.Parse(GetDescriptorValue(QB_LastPaymentDate, first).ToString());

                                    }
                                    catch
                                    {
                                        midFlag = true;
                                    }
                                    // A readable stored date: the invoice replaces it only if
                                    // newer, then is counted in the totals either way.
                                    if (midFlag == false)
                                    {
                                        if (midDate < DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString()))
                                        {
                                            pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                            pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                        }
                                        isPmtEarlier = true;
                                    }
                                    else if (!isPmtEarlier)
                                    {
                                        try
                                        {
                                            pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                        }
                                        catch { }
                                        try
                                        {
                                            pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                        }
                                        catch { }
                                        isPmtEarlier = true;
                                    }
                                }

                            }
                            catch { }
                        }

                        // MinOrder and MaxNext12 track the earliest and latest transaction date
                        // among counted records. The sentinel check stops the past sentinel from
                        // winning as the minimum.
                        if (MinOrder == noDate)
                        {
                            MinOrder = dt;
                        }

                        if (MinOrder > dt)
                        {
                            MinOrder = dt;
                        }

                        if (dt > MaxNext12)
                        {
                            MaxNext12 = dt;
                        }

                        var TInvAmount = 0.0;


                        // The sales amount is the gross qb_s_Amount when chk_IncludeSalesTax is
                        // set, otherwise the net total. A null net total counts as 0.
                        if (chk_IncludeSalesTax == true)
                        {
                            TInvAmount = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                        }
                        else
                        {
                            // A null net field parses "0" rather than throwing, so such a record
                            // still counts toward totals and balance with zero sales.
                            TInvAmount = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Net_Total, true)?.ToString() ?? "0");
                        }
                        InvoiceTotal = InvoiceTotal + TInvAmount;

                        // Balance is read separately from the sales amount. An unparsable
                        // balance counts as 0.
                        double TBalance = 0;
                        try { TBalance = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_BalanceRemaining, true).ToString()); } catch { }
                        totalOutstanding = totalOutstanding + TBalance;
                        CurrentTotal = CurrentTotal + TBalance;

                        // Each recent-sales window is summed only when its field descriptor was
                        // found above. A missing field leaves that sum at 0.
                        if (salesLast7_fld != null)
                        {
                            try
                            {
                                // The window starts at midnight six days before today, so it
                                // covers 7 calendar days including today. For example, on 10 Jun
                                // it covers 4–10 Jun. The 14, 30 and 60 windows follow the same
                                // n-1 rule.
                                if (dt >= DateTime.Now.Date.AddDays(-6))
                                {
                                    salesLast7 = salesLast7 + TInvAmount;
                                }
                            }
                            catch { }
                        }

                        if (salesLast14_fld != null)
                        {
                            try
                            {
                                if (dt >= DateTime.Now.Date.AddDays(-13))
                                {
                                    salesLast14 = salesLast14 + TInvAmount;
                                }
                            }
                            catch { }
                        }

                        if (salesLast30_fld != null)
                        {
                            try
                            {
                                if (dt >= DateTime.Now.Date.AddDays(-29))
                                {
                                    salesLast30 = salesLast30 + TInvAmount;
                                }
                            }
                            catch { }
                        }

                        if (salesLast60_fld != null)
                        {
                            try
                            {
                                if (dt >= DateTime.Now.Date.AddDays(-59))
                                {
                                    salesLast60 = salesLast60 + TInvAmount;
                                }
                            }
                            catch { }
                        }

                        // Same-period prior-year sales: a record counts when its date moved
                        // forward one year lands in the current year, on or before now. For
                        // example, now = 15 Mar 2024: 10 Mar 2023 counts (10 Mar 2024), 20 Mar
                        // 2023 does not. AddYears clamps 29 Feb to 28 Feb in non-leap years.
                        try
                        {
                            var next12 = dt.AddYears(1);
                            if ((next12.Year == DateTime.Now.Year) && (next12 <= DateTime.Now))
                            {
                                YTDtoDatePrev = YTDtoDatePrev + TInvAmount;
                            }
                        }
                        catch { }

                        // Same rule as above, shifted two years. The blocks for three and four
                        // years back follow the same pattern.
                        try
                        {
                            var next12 = dt.AddYears(2);
                            if ((next12.Year == DateTime.Now.Year) && (next12 <= DateTime.Now))
                            {
                                YTDtoDatePrev2 = YTDtoDatePrev2 + TInvAmount;
                            }
                        }
                        catch { }

                        try
                        {
                            var next12 = dt.AddYears(3);
                            if ((next12.Year == DateTime.Now.Year) && (next12 <= DateTime.Now))
                            {
                                YTDtoDatePrev3 = YTDtoDatePrev3 + TInvAmount;
                            }
                        }
                        catch { }

                        try
                        {
                            var next12 = dt.AddYears(4);
                            if ((next12.Year == DateTime.Now.Year) && (next12 <= DateTime.Now))
                            {
                                YTDtoDatePrev4 = YTDtoDatePrev4 + TInvAmount;
                            }
                        }
                        catch { }

                        // Aging uses the due date and the remaining balance, not the sale amount.
                        // The checks run oldest first, so each balance lands in exactly one
                        // bucket. A due date in the future lands in none.
                        try
                        {
                            if (TBalance != 0)
                            {
                                // Bucket edges are measured from the current time of day, not
                                // midnight. A due date exactly 120 days ago at an earlier hour
                                // goes into the 120+ bucket.
                                if (dtInvT <= DateTime.Now.AddDays(-120))
                                {
                                    agingOneTwentyPlus = agingOneTwentyPlus + TBalance;
                                }
                                else if (dtInvT <= DateTime.Now.AddDays(-91))
                                {
                                    agingOneTwenty = agingOneTwenty + TBalance;
                                }
                                else if (dtInvT <= DateTime.Now.AddDays(-61))
                                {
                                    agingNinety = agingNinety + TBalance;
                                }
                                else if (dtInvT <= DateTime.Now.AddDays(-31))
                                {
                                    agingSixy = agingSixy + TBalance;
                                }
                                else if (dtInvT <= DateTime.Now)
                                {
                                    agingThirty = agingThirty + TBalance;
                                }
                            }
                        }
                        catch { }

                        // Monthly buckets cover the current calendar year and the four before it.
                        // Older records still count in InvoiceTotal, balances and aging, but in no
                        // monthly field.
                        if (dt.Year == DateTime.Now.Year)
                        {
                            // YTDmonthTotal is the full current calendar year up to now. The
                            // prior-year totals are whole years, and the same-period figures are
                            // the YTDtoDatePrev values.
                            YTDmonthTotal = YTDmonthTotal + TInvAmount;
                            if (dt.Month == 1)
                            {
                                YTDmonth1 = YTDmonth1 + TInvAmount;
                            }
                            else if (dt.Month == 2)
                            {
                                YTDmonth2 = YTDmonth2 + TInvAmount;
                            }
                            else if (dt.Month == 3)
                            {
                                YTDmonth3 = YTDmonth3 + TInvAmount;
                            }
                            else if (dt.Month == 4)
                            {
                                YTDmonth4 = YTDmonth4 + TInvAmount;
                            }
                            else if (dt.Month == 5)
                            {
                                YTDmonth5 = YTDmonth5 + TInvAmount;
                            }
                            else if (dt.Month == 6)
                            {
                                YTDmonth6 = YTDmonth6 + TInvAmount;
                            }
                            else if (dt.Month == 7)
                            {
                                YTDmonth7 = YTDmonth7 + TInvAmount;
                            }
                            else if (dt.Month == 8)
                            {
                                YTDmonth8 = YTDmonth8 + TInvAmount;
                            }
                            else if (dt.Month == 9)
                            {
                                YTDmonth9 = YTDmonth9 + TInvAmount;
                            }
                            else if (dt.Month == 10)
                            {
                                YTDmonth10 = YTDmonth10 + TInvAmount;
                            }
                            else if (dt.Month == 11)
                            {
                                YTDmonth11 = YTDmonth11 + TInvAmount;
                            }
                            else if (dt.Month == 12)
                            {
                                YTDmonth12 = YTDmonth12 + TInvAmount;
                            }

                        }
                        else if (dt.Year == DateTime.Now.Year - 1)
                        {
                            YTDmonthTotalPrev = YTDmonthTotalPrev + TInvAmount;
                            if (dt.Month == 1)
                            {
                                YTDmonth1Prev = YTDmonth1Prev + TInvAmount;
                            }
                            else if (dt.Month == 2)
                            {
                                YTDmonth2Prev = YTDmonth2Prev + TInvAmount;
                            }
                            else if (dt.Month == 3)
                            {
                                YTDmonth3Prev = YTDmonth3Prev + TInvAmount;
                            }
                            else if (dt.Month == 4)
                            {
                                YTDmonth4Prev = YTDmonth4Prev + TInvAmount;
                            }
                            else if (dt.Month == 5)
                            {
                                YTDmonth5Prev = YTDmonth5Prev + TInvAmount;
                            }
                            else if (dt.Month == 6)
                            {
                                YTDmonth6Prev = YTDmonth6Prev + TInvAmount;
                            }
                            else if (dt.Month == 7)
                            {
                                YTDmonth7Prev = YTDmonth7Prev + TInvAmount;
                            }
                            else if (dt.Month == 8)
                            {
                                YTDmonth8Prev = YTDmonth8Prev + TInvAmount;
                            }
                            else if (dt.Month == 9)
                            {
                                YTDmonth9Prev = YTDmonth9Prev + TInvAmount;
                            }
                            else if (dt.Month == 10)
                            {
                                YTDmonth10Prev = YTDmonth10Prev + TInvAmount;
                            }
                            else if (dt.Month == 11)
                            {
                                YTDmonth11Prev = YTDmonth11Prev + TInvAmount;
                            }
                            else if (dt.Month == 12)
                            {
                                YTDmonth12Prev = YTDmonth12Prev + TInvAmount;
                            }
                        }
                        else if (dt.Year == DateTime.Now.Year - 2)
                        {
                            YTDmonthTotalPrev2 = YTDmonthTotalPrev2 + TInvAmount;
                            if (dt.Month == 1)
                            {
                                YTDmonth1Prev2 = YTDmonth1Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 2)
                            {
                                YTDmonth2Prev2 = YTDmonth2Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 3)
                            {
                                YTDmonth3Prev2 = YTDmonth3Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 4)
                            {
                                YTDmonth4Prev2 = YTDmonth4Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 5)
                            {
                                YTDmonth5Prev2 = YTDmonth5Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 6)
                            {
                                YTDmonth6Prev2 = YTDmonth6Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 7)
                            {
                                YTDmonth7Prev2 = YTDmonth7Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 8)
                            {
                                YTDmonth8Prev2 = YTDmonth8Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 9)
                            {
                                YTDmonth9Prev2 = YTDmonth9Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 10)
                            {
                                YTDmonth10Prev2 = YTDmonth10Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 11)
                            {
                                YTDmonth11Prev2 = YTDmonth11Prev2 + TInvAmount;
                            }
                            else if (dt.Month == 12)
                            {
                                YTDmonth12Prev2 = YTDmonth12Prev2 + TInvAmount;
                            }
                        }
                        else if (dt.Year == DateTime.Now.Year - 3)
                        {
                            YTDmonthTotalPrev3 = YTDmonthTotalPrev3 + TInvAmount;
                            if (dt.Month == 1)
                            {
                                YTDmonth1Prev3 = YTDmonth1Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 2)
                            {
                                YTDmonth2Prev3 = YTDmonth2Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 3)
                            {
                                YTDmonth3Prev3 = YTDmonth3Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 4)
                            {
                                YTDmonth4Prev3 = YTDmonth4Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 5)
                            {
                                YTDmonth5Prev3 = YTDmonth5Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 6)
                            {
                                YTDmonth6Prev3 = YTDmonth6Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 7)
                            {
                                YTDmonth7Prev3 = YTDmonth7Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 8)
                            {
                                YTDmonth8Prev3 = YTDmonth8Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 9)
                            {
                                YTDmonth9Prev3 = YTDmonth9Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 10)
                            {
                                YTDmonth10Prev3 = YTDmonth10Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 11)
                            {
                                YTDmonth11Prev3 = YTDmonth11Prev3 + TInvAmount;
                            }
                            else if (dt.Month == 12)
                            {
                                YTDmonth12Prev3 = YTDmonth12Prev3 + TInvAmount;
                            }
                        }
                        else if (dt.Year == DateTime.Now.Year - 4)
                        {
                            YTDmonthTotalPrev4 = YTDmonthTotalPrev4 + TInvAmount;
                            if (dt.Month == 1)
                            {
                                YTDmonth1Prev4 = YTDmonth1Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 2)
                            {
                                YTDmonth2Prev4 = YTDmonth2Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 3)
                            {
                                YTDmonth3Prev4 = YTDmonth3Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 4)
                            {
                                YTDmonth4Prev4 = YTDmonth4Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 5)
                            {
                                YTDmonth5Prev4 = YTDmonth5Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 6)
                            {
                                YTDmonth6Prev4 = YTDmonth6Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 7)
                            {
                                YTDmonth7Prev4 = YTDmonth7Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 8)
                            {
                                YTDmonth8Prev4 = YTDmonth8Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 9)
                            {
                                YTDmonth9Prev4 = YTDmonth9Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 10)
                            {
                                YTDmonth10Prev4 = YTDmonth10Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 11)
                            {
                                YTDmonth11Prev4 = YTDmonth11Prev4 + TInvAmount;
                            }
                            else if (dt.Month == 12)
                            {
                                YTDmonth12Prev4 = YTDmonth12Prev4 + TInvAmount;
                            }
                        }
                    }
                    catch { }
                }

                // The company of the first contact is fetched and saved before any values are
                // written. Failures are swallowed, so a missing company does not stop the contact
                // updates.
                Company taxCInner = null;

                try
                {
                    Guid[] partialComp1 = new Guid[1];
                    partialComp1[0] = ReadContactCompanyId(first);

                    taxCInner = (Company)GetCompanyAt(FetchCompaniesById(ReadCompanies(ActFwk), null, partialComp1), 0);
                }
                catch { }

                try
                {
                    UpdateEntity(taxCInner);
                }
                catch { }

                ProgressMessageEventHandler tempHandleInvH = progressMessageHandler;
                if (tempHandleInvH != null)
                {
                    tempHandleInvH("Updating Main: Acct");
                }

                // PastDue is the sum of the five aging buckets. Balances not yet due are therefore
                // excluded, while CurrentTotal includes them.
                PastDue = agingThirty + agingSixy + agingNinety + agingOneTwenty + agingOneTwentyPlus;


                // Every contact in CList gets the same figures computed from the first contact's
                // history. Each contact is re-fetched by id, so writes go to a freshly loaded
                // record.
                for (var i = 0; i < CountDataItems(CList); i++)
                {
                    Contact areaCont = (Contact)GetContactAt(FetchContactsById(ReadContacts(ActFwk), new SortCriteria[0], new Guid[] { ReadEntityId(GetContactAt(CList, i)) }), 0);

                    ProgressMessageEventHandler tempHandle = progressMessageHandler;
                    if (tempHandle != null)
                    {
                        tempHandle("Syncing Contact: Acct" + "\n" + areaCont?.ToString());
                    }
                    try
                    {
                        // The last payment is written only when one was selected this run.
                        // Otherwise the stored values are left unchanged.
                        if (pmtDt != noDate)
                        {
                            try
                            {
                                SetDescriptorValue(QB_LastPaymentDate, areaCont, pmtDt);
                            }
                            catch { }
                            try
                            {
                                SetDescriptorValue(QB_LastPaymentAmount, areaCont, ConvertDoubleToDecimal(pmtAmt));
                            }
                            catch { }
                        }
                    }
                    catch { }

                    try
                    {
                        // The first order date is written only when at least one record was
                        // counted.
                        if (MinOrder != noDate)
                        {
                            SetDescriptorValue(fd_FirstInvoiceDate, areaCont, MinOrder);
                        }
                    }
                    catch { }

                    // The average is total sales over counted records, which include records whose
                    // amount later failed to parse.
                    avgSaleAmt = InvoiceTotal / avgSaleCnt;

                    UpdateDecimalField(salesLast7_fld, areaCont, salesLast7);
                    UpdateDecimalField(salesLast14_fld, areaCont, salesLast14);
                    UpdateDecimalField(salesLast30_fld, areaCont, salesLast30);
                    UpdateDecimalField(salesLast60_fld, areaCont, salesLast60);
                    // CurrentTotal here includes payment balances. The company side writes
                    // totalOutstanding as well.
                    UpdateDecimalField(fd_TotalBalance, areaCont, CurrentTotal);
                    UpdateDecimalField(fd_AvgSaleAmt, areaCont, avgSaleAmt);
                    UpdateDecimalField(fd_TotalSales, areaCont, InvoiceTotal);
                    try
                    {
                        // The last order date is written only when at least one record was
                        // counted.
                        if (MaxNext12 != noDate)
                        {
                            SetDescriptorValue(dLastOrderDate, areaCont, MaxNext12);
                        }
                    }
                    catch { }
                    UpdateDecimalField(fd_030, areaCont, agingThirty);
                    UpdateDecimalField(fd_3160, areaCont, agingSixy);
                    UpdateDecimalField(fd_6190, areaCont, agingNinety);
                    UpdateDecimalField(fd_91, areaCont, agingOneTwenty);
                    UpdateDecimalField(fd_120, areaCont, agingOneTwentyPlus);
                    UpdateDecimalField(fd_PDT, areaCont, PastDue);
                    UpdateDecimalField(fSTprev4_01, areaCont, YTDmonth1Prev4);
                    UpdateDecimalField(fSTprev4_02, areaCont, YTDmonth2Prev4);
                    UpdateDecimalField(fSTprev4_03, areaCont, YTDmonth3Prev4);
                    UpdateDecimalField(fSTprev4_04, areaCont, YTDmonth4Prev4);
                    UpdateDecimalField(fSTprev4_05, areaCont, YTDmonth5Prev4);
                    UpdateDecimalField(fSTprev4_06, areaCont, YTDmonth6Prev4);
                    UpdateDecimalField(fSTprev4_07, areaCont, YTDmonth7Prev4);
                    UpdateDecimalField(fSTprev4_08, areaCont, YTDmonth8Prev4);
                    UpdateDecimalField(fSTprev4_09, areaCont, YTDmonth9Prev4);
                    UpdateDecimalField(fSTprev4_10, areaCont, YTDmonth10Prev4);
                    UpdateDecimalField(fSTprev4_11, areaCont, YTDmonth11Prev4);
                    UpdateDecimalField(fSTprev4_12, areaCont, YTDmonth12Prev4);
                    UpdateDecimalField(fSTprev4_Total, areaCont, YTDmonthTotalPrev4);
                    UpdateDecimalField(fSTprev4_YTD, areaCont, YTDtoDatePrev4);
                    UpdateDecimalField(fSTprev3_01, areaCont, YTDmonth1Prev3);
                    UpdateDecimalField(fSTprev3_02, areaCont, YTDmonth2Prev3);
                    UpdateDecimalField(fSTprev3_03, areaCont, YTDmonth3Prev3);
                    UpdateDecimalField(fSTprev3_04, areaCont, YTDmonth4Prev3);
                    UpdateDecimalField(fSTprev3_05, areaCont, YTDmonth5Prev3);
                    UpdateDecimalField(fSTprev3_06, areaCont, YTDmonth6Prev3);
                    UpdateDecimalField(fSTprev3_07, areaCont, YTDmonth7Prev3);
                    UpdateDecimalField(fSTprev3_08, areaCont, YTDmonth8Prev3);
                    UpdateDecimalField(fSTprev3_09, areaCont, YTDmonth9Prev3);
                    UpdateDecimalField(fSTprev3_10, areaCont, YTDmonth10Prev3);
                    UpdateDecimalField(fSTprev3_11, areaCont, YTDmonth11Prev3);
                    UpdateDecimalField(fSTprev3_12, areaCont, YTDmonth12Prev3);
                    UpdateDecimalField(fSTprev3_Total, areaCont, YTDmonthTotalPrev3);
                    UpdateDecimalField(fSTprev3_YTD, areaCont, YTDtoDatePrev3);
                    UpdateDecimalField(fSTprev2_01, areaCont, YTDmonth1Prev2);
                    UpdateDecimalField(fSTprev2_02, areaCont, YTDmonth2Prev2);
                    UpdateDecimalField(fSTprev2_03, areaCont, YTDmonth3Prev2);
                    UpdateDecimalField(fSTprev2_04, areaCont, YTDmonth4Prev2);
                    UpdateDecimalField(fSTprev2_05, areaCont, YTDmonth5Prev2);
                    UpdateDecimalField(fSTprev2_06, areaCont, YTDmonth6Prev2);
                    UpdateDecimalField(fSTprev2_07, areaCont, YTDmonth7Prev2);
                    UpdateDecimalField(fSTprev2_08, areaCont, YTDmonth8Prev2);
                    UpdateDecimalField(fSTprev2_09, areaCont, YTDmonth9Prev2);
                    UpdateDecimalField(fSTprev2_10, areaCont, YTDmonth10Prev2);
                    UpdateDecimalField(fSTprev2_11, areaCont, YTDmonth11Prev2);
                    UpdateDecimalField(fSTprev2_12, areaCont, YTDmonth12Prev2);
                    UpdateDecimalField(fSTprev2_Total, areaCont, YTDmonthTotalPrev2);
                    UpdateDecimalField(fSTprev2_YTD, areaCont, YTDtoDatePrev2);
                    UpdateDecimalField(fSTprev_01, areaCont, YTDmonth1Prev);
                    UpdateDecimalField(fSTprev_02, areaCont, YTDmonth2Prev);
                    UpdateDecimalField(fSTprev_03, areaCont, YTDmonth3Prev);
                    UpdateDecimalField(fSTprev_04, areaCont, YTDmonth4Prev);
                    UpdateDecimalField(fSTprev_05, areaCont, YTDmonth5Prev);
                    UpdateDecimalField(fSTprev_06, areaCont, YTDmonth6Prev);
                    UpdateDecimalField(fSTprev_07, areaCont, YTDmonth7Prev);
                    UpdateDecimalField(fSTprev_08, areaCont, YTDmonth8Prev);
                    UpdateDecimalField(fSTprev_09, areaCont, YTDmonth9Prev);
                    UpdateDecimalField(fSTprev_10, areaCont, YTDmonth10Prev);
                    UpdateDecimalField(fSTprev_11, areaCont, YTDmonth11Prev);
                    UpdateDecimalField(fSTprev_12, areaCont, YTDmonth12Prev);
                    UpdateDecimalField(fSTprev_Total, areaCont, YTDmonthTotalPrev);
                    UpdateDecimalField(fSTprev_YTD, areaCont, YTDtoDatePrev);
                    UpdateDecimalField(fSTcur_01, areaCont, YTDmonth1);
                    UpdateDecimalField(fSTcur_02, areaCont, YTDmonth2);
                    UpdateDecimalField(fSTcur_03, areaCont, YTDmonth3);
                    UpdateDecimalField(fSTcur_04, areaCont, YTDmonth4);
                    UpdateDecimalField(fSTcur_05, areaCont, YTDmonth5);
                    UpdateDecimalField(fSTcur_06, areaCont, YTDmonth6);
                    UpdateDecimalField(fSTcur_07, areaCont, YTDmonth7);
                    UpdateDecimalField(fSTcur_08, areaCont, YTDmonth8);
                    UpdateDecimalField(fSTcur_09, areaCont, YTDmonth9);
                    UpdateDecimalField(fSTcur_10, areaCont, YTDmonth10);
                    UpdateDecimalField(fSTcur_11, areaCont, YTDmonth11);
                    UpdateDecimalField(fSTcur_12, areaCont, YTDmonth12);
                    UpdateDecimalField(fSTcur_YTD, areaCont, YTDmonthTotal);
                    // Each contact is saved once, after all of its fields are set. A throw before
                    // this point aborts the remaining contacts through the outer catch.
                    UpdateEntity(areaCont);
                    ProgressMessageEventHandler tempHandle2 = progressMessageHandler;
                    if (tempHandle2 != null)
                    {
                        tempHandle2("Sync Complete: Cont");
                    }
                }

                try
                {
                    Guid[] partialComp1 = new Guid[1];
                    try
                    {
                        // A Guid's ToString never yields an empty string. The first contact that
                        // can be read therefore supplies the company id; the loop moves on only if
                        // reading throws.
                        for (var i = 0; i < CountDataItems(CList); i++)
                        {
                            if (ReadContactCompanyId(GetContactAt(CList, i)).ToString() != "")
                            {
                                partialComp1[0] = new Guid(ReadContactCompanyId(GetContactAt(CList, i)).ToString());
                                break;
                            }
                        }
                    }
                    catch { }
                    // If no id was found, the array still holds Guid.Empty.
                    Company c_areaComp = (Company)GetCompanyAt(FetchCompaniesById(ReadCompanies(ActFwk), null, partialComp1), 0);

                    // With no company, the method ends here and nothing below is written.
                    if (c_areaComp == null)
                    {
                        return;
                    }


                    // Company rollup and child-contact linking run only when pref_CompanyLink is
                    // set.
                    if (pref_CompanyLink == true)
                    {
                        UpdateEntity(c_areaComp);
                        try
                        {
                            ContactList childC = (ContactList)FetchCompanyContacts(c_areaComp, null);
                            var childCompIDb = "";
                            try
                            {
                                childCompIDb = GetDescriptorValue(fdC_QBInternalID, c_areaComp).ToString();
                            }
                            catch
                            {
                            }

                            // Child contacts are aligned to the company's internal id only when
                            // the company has one. An unreadable id leaves the string empty and
                            // skips the alignment.
                            if (childCompIDb != "")
                            {
                                bool updated = false;

                                for (int childCCount = 0; childCCount < CountDataItems(childC); childCCount++)
                                {
                                    UpdateEntity(GetContactAt(childC, childCCount));
                                    try
                                    {
                                        // A contact whose internal id differs is set to the
                                        // company's id. Only the first contact that already
                                        // matches triggers re-linking of the history records.
                                        if (GetDescriptorValue(fd_QBInternalID, GetContactAt(childC, childCCount))
                                            .ToString() != childCompIDb)
                                        {
                                            SetDescriptorValue(fd_QBInternalID, GetContactAt(childC, childCCount), childCompIDb);
                                        }
                                        else
                                        {
                                            if (updated == false)
                                            {
                                                updated = true;

                                                // That contact's history records are reassigned to
                                                // the full set of company contacts whenever their
                                                // linked-contact count differs from it. Only the
                                                // counts are compared, not the members.
                                                var subs2 =
                                                    QSalesDataTable.GetCustomSubEntities(
                                                        (Contact)GetContactAt(childC, childCCount), null);

                                                for (var i = 0; i < CountCustomSubEntityRecords(subs2); i++)
                                                {
                                                    try
                                                    {
                                                        if (CountDataItems(FetchCustomSubEntityContacts(subs2[i], null)) !=
                                                            CountDataItems(childC))
                                                        {
                                                            AssignCustomSubEntityContacts(subs2[i], childC);
                                                            UpdateEntity(subs2[i]);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // An unreadable internal id is treated as a mismatch and
                                        // overwritten with the company's id.
                                        SetDescriptorValue(fd_QBInternalID, GetContactAt(childC, childCCount), childCompIDb);
                                    }

                                    // Each child contact is saved before and after the id check.
                                    // The edits above are saved by this second call.
                                    UpdateEntity(GetContactAt(childC, childCCount));

                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // The company receives the same last payment, first order and totals
                            // as the contacts, from the same computed values.
                            if (pmtDt != noDate)
                            {
                                try
                                {
                                    SetDescriptorValue(QBC_LastPaymentDate, c_areaComp, pmtDt);
                                }
                                catch { }
                                try
                                {
                                    SetDescriptorValue(QBC_LastPaymentAmount, c_areaComp, ConvertDoubleToDecimal(pmtAmt));
                                }
                                catch { }
                            }
                        }
                        catch { }

                        try
                        {
                            if (MinOrder != noDate)
                            {
                                SetDescriptorValue(fdC_FirstInvoiceDate, c_areaComp, MinOrder);
                            }
                        }
                        catch { }
                        try
                        {
                            avgSaleAmt = InvoiceTotal / avgSaleCnt;
                        }
                        catch { }
                        UpdateDecimalField(fdC_TotalBalance, c_areaComp, CurrentTotal);
                        UpdateDecimalField(fdC_AvgSaleAmt, c_areaComp, avgSaleAmt);
                        UpdateDecimalField(fdC_TotalSales, c_areaComp, InvoiceTotal);
                        try
                        {
                            // As on the contact side, the company's last order date is written
                            // only when at least one record was counted.
                            if (MaxNext12 != noDate)
                            {
                                SetDescriptorValue(cdLastOrderDate, c_areaComp, MaxNext12);
                            }
                        }
                        catch { }
                        UpdateDecimalField(fdC_030, c_areaComp, agingThirty);
                        UpdateDecimalField(fdC_3160, c_areaComp, agingSixy);
                        UpdateDecimalField(fdC_6190, c_areaComp, agingNinety);
                        UpdateDecimalField(fdC_91, c_areaComp, agingOneTwenty);
                        UpdateDecimalField(fdC_120, c_areaComp, agingOneTwentyPlus);
                        UpdateDecimalField(fdC_PDT, c_areaComp, PastDue);
                        // The company also gets totalOutstanding, the sales-record balances
                        // without the payment balances.
                        UpdateDecimalField(cfSTTotal, c_areaComp, totalOutstanding);
                        UpdateDecimalField(cfSTprev4_01, c_areaComp, YTDmonth1Prev4);
                        UpdateDecimalField(cfSTprev4_02, c_areaComp, YTDmonth2Prev4);
                        UpdateDecimalField(cfSTprev4_03, c_areaComp, YTDmonth3Prev4);
                        UpdateDecimalField(cfSTprev4_04, c_areaComp, YTDmonth4Prev4);
                        UpdateDecimalField(cfSTprev4_05, c_areaComp, YTDmonth5Prev4);
                        UpdateDecimalField(cfSTprev4_06, c_areaComp, YTDmonth6Prev4);
                        UpdateDecimalField(cfSTprev4_07, c_areaComp, YTDmonth7Prev4);
                        UpdateDecimalField(cfSTprev4_08, c_areaComp, YTDmonth8Prev4);
                        UpdateDecimalField(cfSTprev4_09, c_areaComp, YTDmonth9Prev4);
                        UpdateDecimalField(cfSTprev4_10, c_areaComp, YTDmonth10Prev4);
                        UpdateDecimalField(cfSTprev4_11, c_areaComp, YTDmonth11Prev4);
                        UpdateDecimalField(cfSTprev4_12, c_areaComp, YTDmonth12Prev4);
                        UpdateDecimalField(cfSTprev4_Total, c_areaComp, YTDmonthTotalPrev4);
                        UpdateDecimalField(cfSTprev4_YTD, c_areaComp, YTDtoDatePrev4);
                        UpdateDecimalField(cfSTprev3_01, c_areaComp, YTDmonth1Prev3);
                        UpdateDecimalField(cfSTprev3_02, c_areaComp, YTDmonth2Prev3);
                        UpdateDecimalField(cfSTprev3_03, c_areaComp, YTDmonth3Prev3);
                        UpdateDecimalField(cfSTprev3_04, c_areaComp, YTDmonth4Prev3);
                        UpdateDecimalField(cfSTprev3_05, c_areaComp, YTDmonth5Prev3);
                        UpdateDecimalField(cfSTprev3_06, c_areaComp, YTDmonth6Prev3);
                        UpdateDecimalField(cfSTprev3_07, c_areaComp, YTDmonth7Prev3);
                        UpdateDecimalField(cfSTprev3_08, c_areaComp, YTDmonth8Prev3);
                        UpdateDecimalField(cfSTprev3_09, c_areaComp, YTDmonth9Prev3);
                        UpdateDecimalField(cfSTprev3_10, c_areaComp, YTDmonth10Prev3);
                        UpdateDecimalField(cfSTprev3_11, c_areaComp, YTDmonth11Prev3);
                        UpdateDecimalField(cfSTprev3_12, c_areaComp, YTDmonth12Prev3);
                        UpdateDecimalField(cfSTprev3_Total, c_areaComp, YTDmonthTotalPrev3);
                        UpdateDecimalField(cfSTprev3_YTD, c_areaComp, YTDtoDatePrev3);
                        UpdateDecimalField(cfSTprev2_01, c_areaComp, YTDmonth1Prev2);
                        UpdateDecimalField(cfSTprev2_02, c_areaComp, YTDmonth2Prev2);
                        UpdateDecimalField(cfSTprev2_03, c_areaComp, YTDmonth3Prev2);
                        UpdateDecimalField(cfSTprev2_04, c_areaComp, YTDmonth4Prev2);
                        UpdateDecimalField(cfSTprev2_05, c_areaComp, YTDmonth5Prev2);
                        UpdateDecimalField(cfSTprev2_06, c_areaComp, YTDmonth6Prev2);
                        UpdateDecimalField(cfSTprev2_07, c_areaComp, YTDmonth7Prev2);
                        UpdateDecimalField(cfSTprev2_08, c_areaComp, YTDmonth8Prev2);
                        UpdateDecimalField(cfSTprev2_09, c_areaComp, YTDmonth9Prev2);
                        UpdateDecimalField(cfSTprev2_10, c_areaComp, YTDmonth10Prev2);
                        UpdateDecimalField(cfSTprev2_11, c_areaComp, YTDmonth11Prev2);
                        UpdateDecimalField(cfSTprev2_12, c_areaComp, YTDmonth12Prev2);
                        UpdateDecimalField(cfSTprev2_Total, c_areaComp, YTDmonthTotalPrev2);
                        UpdateDecimalField(cfSTprev2_YTD, c_areaComp, YTDtoDatePrev2);
                        UpdateDecimalField(cfSTprev_01, c_areaComp, YTDmonth1Prev);
                        UpdateDecimalField(cfSTprev_02, c_areaComp, YTDmonth2Prev);
                        UpdateDecimalField(cfSTprev_03, c_areaComp, YTDmonth3Prev);
                        UpdateDecimalField(cfSTprev_04, c_areaComp, YTDmonth4Prev);
                        UpdateDecimalField(cfSTprev_05, c_areaComp, YTDmonth5Prev);
                        UpdateDecimalField(cfSTprev_06, c_areaComp, YTDmonth6Prev);
                        UpdateDecimalField(cfSTprev_07, c_areaComp, YTDmonth7Prev);
                        UpdateDecimalField(cfSTprev_08, c_areaComp, YTDmonth8Prev);
                        UpdateDecimalField(cfSTprev_09, c_areaComp, YTDmonth9Prev);
                        UpdateDecimalField(cfSTprev_10, c_areaComp, YTDmonth10Prev);
                        UpdateDecimalField(cfSTprev_11, c_areaComp, YTDmonth11Prev);
                        UpdateDecimalField(cfSTprev_12, c_areaComp, YTDmonth12Prev);
                        UpdateDecimalField(cfSTprev_Total, c_areaComp, YTDmonthTotalPrev);
                        UpdateDecimalField(cfSTprev_YTD, c_areaComp, YTDtoDatePrev);
                        UpdateDecimalField(cfSTcur_01, c_areaComp, YTDmonth1);
                        UpdateDecimalField(cfSTcur_02, c_areaComp, YTDmonth2);
                        UpdateDecimalField(cfSTcur_03, c_areaComp, YTDmonth3);
                        UpdateDecimalField(cfSTcur_04, c_areaComp, YTDmonth4);
                        UpdateDecimalField(cfSTcur_05, c_areaComp, YTDmonth5);
                        UpdateDecimalField(cfSTcur_06, c_areaComp, YTDmonth6);
                        UpdateDecimalField(cfSTcur_07, c_areaComp, YTDmonth7);
                        UpdateDecimalField(cfSTcur_08, c_areaComp, YTDmonth8);
                        UpdateDecimalField(cfSTcur_09, c_areaComp, YTDmonth9);
                        UpdateDecimalField(cfSTcur_10, c_areaComp, YTDmonth10);
                        UpdateDecimalField(cfSTcur_11, c_areaComp, YTDmonth11);
                        UpdateDecimalField(cfSTcur_12, c_areaComp, YTDmonth12);
                        UpdateDecimalField(cfSTcur_YTD, c_areaComp, YTDmonthTotal);
                        // One save after all company fields are set. Any throw before this point
                        // is swallowed by the catch around this block, so nothing staged on the
                        // company is saved in that case.
                        UpdateEntity(c_areaComp);
                    }
                }
                catch { }
            }
            catch (Exception ex)
            {
                // Only failures outside the inner catches reach this log. Per-record and per-field
                // failures are silent.
                LogWithLevel(logger, "Error Sending Data:" + ReadExceptionMessage(ex), ApiLogLevel.ERROR);
            }
        }

        /// <summary>
        /// Writes value as a decimal only when it differs from the stored value, so unchanged
        /// fields are not touched. When the stored value cannot be read or parsed (null, empty, or
        /// a missing field), the write is attempted anyway. A null descriptor ends in the swallowed
        /// second failure.
        /// </summary>
        private void UpdateDecimalField(object descriptor, object entity, double value)
        {
            try
            {
                if (IsDecimalNotEqual(ParseDecimal(GetDescriptorValue(descriptor, entity).ToString()), ConvertDoubleToDecimal(value)))
                {
                    SetDescriptorValue(descriptor, entity, ConvertDoubleToDecimal(value));
                }
            }
            catch
            {
                try
                {
                    SetDescriptorValue(descriptor, entity, ConvertDoubleToDecimal(value));
                }
                catch { }
            }
        }
    }
}
