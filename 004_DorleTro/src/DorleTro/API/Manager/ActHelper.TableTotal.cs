/*
 * Rolls up the sales records stored as custom sub-entities under the first contact of a list. They
 * become sales, balance, aging, sales-window and per-month totals, which are written to every
 * contact in the list and, when pref_CompanyLink is set, to a company found through the list.
 * TableTotal works in three passes: one loop over the records fills local accumulators, a second
 * loop writes them to each contact, and a final block resolves the company, aligns its child
 * contacts' QB internal ID and sub-entity links, and writes the same figures plus an outstanding
 * total. UpdateDecimalField is the shared writer and skips the write when IsDecimalNotEqual
 * reports the stored value as equal. Progress goes out through progressMessageHandler, and any
 * error that no inner catch swallows is logged once by the outer catch, which stops the remaining
 * work.
 */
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
        /// <summary>
        /// NoInlining stops the JIT from inlining this method, so it always runs as its own call
        /// frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TableTotal(ContactList CList)
        {
            // The outer catch receives whatever the inner handlers let through, logs it at ERROR
            // level and ends the method. Writes done before the failure stay, and later ones are
            // skipped.
            try
            {
                // Copying the event handler to a local before the null check means a subscriber
                // removed on another thread between the check and the call cannot cause a
                // NullReferenceException. Every progress message below uses the same pattern.
                ProgressMessageEventHandler handler1 = progressMessageHandler;
                if (handler1 != null)
                {
                    handler1("Retrieving History data");
                }

                // The first contact is fetched again by its entity ID from the framework's contact
                // store instead of being used as passed in. That fetched copy is the one whose
                // sub-entities and stored last payment date are read, and whose company is looked
                // up after the scan.
                Contact first = (Contact)GetContactAt(FetchContactsById(ReadContacts(ActFwk), new SortCriteria[0], new Guid[] { ReadEntityId(GetContactAt(CList, 0)) }), 0);
                // noDate, now minus 999 days, is the start value of pmtDt, MinOrder and MaxNext12,
                // and later checks compare against it by equality to tell whether a value was ever
                // set. MaxNext12 only moves to a later date, so a record dated more than 999 days
                // ago can never raise it.
                DateTime noDate = DateTime.Now.AddDays(-999);
                double InvoiceTotal = 0;
                double PastDue = 0;
                // CurrentTotal takes the BalanceRemaining of payment records as well as of counted
                // sale records, while totalOutstanding takes only the sale records. Contacts and
                // the company get CurrentTotal as their total balance, and only the company also
                // gets totalOutstanding.
                double CurrentTotal = 0;
                double totalOutstanding = 0;
                double avgSaleAmt = 0;
                // avgSaleCnt counts the sale records that pass the type and status filter, and it
                // is the divisor for the average sale amount written later.
                int avgSaleCnt = 0;
                DateTime MinOrder = noDate;
                DateTime MaxNext12 = noDate;
                // Aging buckets hold the BalanceRemaining of counted sale records, sorted by how
                // long ago the due date passed. PastDue is computed as their sum after the scan.
                var agingThirty = 0.0;
                var agingSixy = 0.0;
                var agingNinety = 0.0;
                var agingOneTwenty = 0.0;
                var agingOneTwentyPlus = 0.0;
                var salesLast7 = 0.0;
                var salesLast14 = 0.0;
                var salesLast30 = 0.0;
                var salesLast60 = 0.0;
                // Twelve month sums and a year total are kept for the current calendar year and
                // for each of the four years before it. The Prev, Prev2, Prev3 and Prev4 suffixes
                // give the number of years back.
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
                // For one to four years back, YTDtoDatePrev to YTDtoDatePrev4 hold only the sales
                // up to the same calendar point as now, so they line up with the current year so
                // far.
                var YTDtoDatePrev = 0.0;
                var YTDtoDatePrev2 = 0.0;
                var YTDtoDatePrev3 = 0.0;
                var YTDtoDatePrev4 = 0.0;
                // pmtDt and pmtAmt carry the latest payment found that is newer than the contact's
                // stored last payment date. They stay at noDate and 0 until such a record is seen,
                // and the last payment fields are written only when pmtDt has moved.
                DateTime pmtDt = noDate;
                double pmtAmt = 0;
                // These four descriptors are optional: while one is null, the matching window sum
                // is never accumulated and stays at 0.
                ContactFieldDescriptor salesLast7_fld = null;
                ContactFieldDescriptor salesLast14_fld = null;
                ContactFieldDescriptor salesLast30_fld = null;
                ContactFieldDescriptor salesLast60_fld = null;

                try
                {
                    // If any lookup or cast throws, the rest of the block is skipped, so the
                    // descriptors after the failing one stay null as well. For example, a failure
                    // on the 14-day name leaves the 14, 30 and 60-day sums at 0 even if those
                    // fields exist.
                    salesLast7_fld = (ContactFieldDescriptor)ConvertFromFed("Sales Last 7 days");
                    salesLast14_fld = (ContactFieldDescriptor)ConvertFromFed("Sales Last 14 days");
                    salesLast30_fld = (ContactFieldDescriptor)ConvertFromFed("Sales Last 30 days");
                    salesLast60_fld = (ContactFieldDescriptor)ConvertFromFed("Sales Last 60 days");
                }
                catch { }

                // The records summed below are the custom sub-entities that QSalesDataTable holds
                // for the first contact.
                var subs = QSalesDataTable.GetCustomSubEntities(first, null);

                // A null result or a zero count ends the method with only a progress message. No
                // contact or company field is written, and the values already stored on them stay
                // as they are.
                if (subs != null && CountCustomSubEntities(subs) > 0)
                {
                    ProgressMessageEventHandler handler2 = progressMessageHandler;
                    if (handler2 != null)
                    {
                        // The message reports CountCustomSubEntityRecords, the same count that
                        // bounds the loop below.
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

                // The record count is read again on every pass. Each record runs in its own try,
                // so one bad record is dropped without stopping the others, but anything it
                // already added to a total before throwing stays.
                for (var i = 0; i < CountCustomSubEntityRecords(subs); i++)
                {
                    try
                    {
                        // The type string decides the whole path. Payment records feed the last
                        // payment values and CurrentTotal, Standard, VendorCredit and Invoice
                        // records feed the sales totals, and every other type is skipped. A type
                        // field that reads as null throws on ToString and goes to the per-record
                        // catch.
                        var transType = GetFieldByName(ReadEntityFields(subs[i]), qb_s_Type, true).ToString();

                        // The comparison is against the enum member's name as text, so the stored
                        // type must match that name exactly, case included.
                        if (transType == DorleTro.Shared.Payments.TransactionType.Payment.ToString())
                        {
                            try
                            {
                                // The payment's remaining balance is added before any date
                                // handling, so it counts even when the payment's date or amount
                                // later fails to parse.
                                CurrentTotal = CurrentTotal + double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_BalanceRemaining, true).ToString());
                            }
                            catch { }
                            // An exception in this block, for instance from an unparsable date or
                            // amount, is swallowed and skips the continue. The record then falls
                            // through to the checks below, where either its date parse or its
                            // Payment type keeps it out of the sales totals.
                            try
                            {
                                // Once pmtDt holds a value, a payment replaces it only when its
                                // date is later, so pmtDt ends as the latest payment date and
                                // pmtAmt as that payment's amount. Example: payments met in the
                                // order day 10, day 25, day 5 leave pmtDt at day 25 with the
                                // day-25 amount.
                                if (pmtDt != noDate)
                                {
                                    if (pmtDt < DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString()))
                                    {
                                        pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                        pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                    }
                                    // Every payment that gets through this block without an
                                    // exception continues to the next record here or below, so
                                    // payments never reach the sales totals.
                                    continue;
                                }
                                // This part is reached only while pmtDt is still noDate. The
                                // contact's stored last payment date then decides whether this
                                // payment counts as newer.
                                try
                                {
                                    var dt1 = DateTime.Now;
                                    var flagged = false;

                                    try
                                    {
                                        // A stored date that is null, empty or unparsable throws
                                        // here and sets flagged, which leads to the unconditional
                                        // branch below.
                                        dt1 = DateTime.Parse(GetDescriptorValue(QB_LastPaymentDate, first).ToString());

                                    }
                                    catch
                                    {
                                        flagged = true;
                                    }

                                    // With a readable stored date, this payment is taken only if
                                    // it is later. If it is not, pmtDt stays at noDate, so the
                                    // next payment is tested against the stored date again and not
                                    // against this one.
                                    if (flagged == false)
                                    {
                                        if (dt1 < DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString()))
                                        {
                                            pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                            pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                        }
                                        continue;
                                    }
                                    // With no usable stored date, the first payment met is taken
                                    // as it is, and the later-date rule above applies to all that
                                    // follow. Date and amount are set in separate tries, so one
                                    // can change while the other keeps its previous value.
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
                        // rStatus stays empty when reading the active flag throws, and becomes
                        // null when the field read returns null. Both count as active in the test
                        // below, which only matches the exact text False.
                        var rStatus = "";
                        try
                        {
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

                                // SKIP 1 marks an inactive sale skipped because pending records
                                // are excluded. SKIP 2 below marks any type outside the three sale
                                // types, including payments that fell through.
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

                        // For Invoice records the same last-payment rule used for payments runs
                        // again, this time taking the invoice's own date and amount into pmtDt and
                        // pmtAmt. Unlike a payment, the invoice then goes on to the sales totals.
                        if (transType == DorleTro.Shared.Payments.TransactionType.Invoice.ToString())
                        {
                            var isPmtEarlier = false;
                            // Any exception in this block is swallowed and the invoice still
                            // continues to the date and amount steps below.
                            try
                            {
                                var midDate = DateTime.Now;
                                var midFlag = false;


                                // isPmtEarlier only steers control here. It is set when pmtDt was
                                // already set or the stored date was readable, and it keeps the
                                // fallback branch from running in those cases.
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
                                    if (midFlag == false)
                                    {
                                        // As with payments, a readable stored date that is not
                                        // earlier than this invoice leaves pmtDt at noDate, so the
                                        // next payment or invoice is checked against the stored
                                        // date again.
                                        if (midDate < DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString()))
                                        {
                                            pmtDt = DateTime.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Date, true).ToString());
                                            pmtAmt = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                                        }
                                        isPmtEarlier = true;
                                    }
                                    else if (!isPmtEarlier)
                                    {
                                        // With neither a prior pmtDt nor a readable stored date,
                                        // the invoice's date and amount are taken without a check,
                                        // each in its own try.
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

                        // MinOrder takes the first counted record's date and then the earliest
                        // one. MaxNext12 takes the latest date that is later than noDate. Both run
                        // before the amount is parsed, so a record whose amount fails still moves
                        // these dates.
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

                        // TInvAmount is the sale value used for every sales total below. An amount
                        // that fails to parse throws to the per-record catch, so the record adds
                        // nothing to InvoiceTotal, the balances or any window, year or month sum.
                        var TInvAmount = 0.0;


                        // With chk_IncludeSalesTax set, the gross Amount field is used. Otherwise
                        // the net total is used, and a null net total reads as 0 instead of
                        // throwing.
                        if (chk_IncludeSalesTax == true)
                        {
                            TInvAmount = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Amount, true).ToString());
                        }
                        else
                        {
                            TInvAmount = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_Net_Total, true)?.ToString() ?? "0");
                        }
                        InvoiceTotal = InvoiceTotal + TInvAmount;

                        // Balance is read separately from the sales amount. An unparsable
                        // balance counts as 0.
                        double TBalance = 0;
                        try { TBalance = double.Parse(GetFieldByName(ReadEntityFields(subs[i]), qb_s_BalanceRemaining, true).ToString()); } catch { }
                        // totalOutstanding and CurrentTotal both take the same TBalance here, so
                        // for sale records the two move together. They differ only by the payment
                        // balances added earlier to CurrentTotal.
                        totalOutstanding = totalOutstanding + TBalance;
                        CurrentTotal = CurrentTotal + TBalance;

                        // Each window sum runs only when its descriptor resolved. The cutoff is
                        // midnight today minus N-1 days, so today counts as one of the N days: for
                        // the 7-day window run on a Friday, records from the previous Saturday
                        // onward count. There is no upper bound, so records dated after now also
                        // count.
                        if (salesLast7_fld != null)
                        {
                            try
                            {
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

                        // The record is moved forward one year and kept when it lands in the
                        // current year and not after now. This picks last year's sales from that
                        // year's start up to the same point as today. Example: with now in month
                        // 3, a record from month 2 of last year counts and one from month 4 does
                        // not. DateTime.AddYears turns the 29th of February into the 28th in a
                        // non-leap target year.
                        try
                        {
                            var next12 = dt.AddYears(1);
                            if ((next12.Year == DateTime.Now.Year) && (next12 <= DateTime.Now))
                            {
                                YTDtoDatePrev = YTDtoDatePrev + TInvAmount;
                            }
                        }
                        catch { }

                        // Same test with a two-year shift for YTDtoDatePrev2. The next two blocks
                        // use three and four years for Prev3 and Prev4.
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

                        // Aging places each non-zero balance by its due date, checking the oldest
                        // band first so each balance lands in exactly one bucket. A balance due 45
                        // days ago fails the -120, -91 and -61 tests and passes -31, so it goes to
                        // agingSixy; one due 100 days ago goes to agingOneTwenty. A future due
                        // date, or the MaxValue left by a missing one, fits no bucket. Negative
                        // balances are non-zero and are bucketed too.
                        try
                        {
                            if (TBalance != 0)
                            {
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

                        // Monthly sums go by the record's calendar year compared with the current
                        // year. The current year and the four before it each have their own chain,
                        // and records from earlier years or from a later year add to no month or
                        // year total. YTDmonthTotal takes every record of the current year,
                        // including any dated after today.
                        if (dt.Year == DateTime.Now.Year)
                        {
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
                            // The earlier-year chains mirror the current-year one. Every month
                            // value from 1 to 12 hits exactly one branch, so each year total
                            // equals the sum of its twelve months.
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

                // The company of the first contact is fetched and passed to UpdateEntity before
                // any figures are written. A failed lookup or update is swallowed and the method
                // goes on to the contacts.
                Company firstCompany = null;

                try
                {
                    Guid[] companyIds = new Guid[1];
                    companyIds[0] = ReadContactCompanyId(first);

                    firstCompany = (Company)GetCompanyAt(FetchCompaniesById(ReadCompanies(ActFwk), null, companyIds), 0);
                }
                catch { }

                try
                {
                    UpdateEntity(firstCompany);
                }
                catch { }

                // From here on nothing is read from the records again: the contact and company
                // writes below only use the accumulated locals.
                ProgressMessageEventHandler tempHandleInvH = progressMessageHandler;
                if (tempHandleInvH != null)
                {
                    tempHandleInvH("Updating Main: Acct");
                }

                // PastDue sums only the five aging buckets, so balances not yet due appear in
                // CurrentTotal but not in PastDue. Example: buckets of 100, 50, 0, 0 and 25 give
                // 175.
                PastDue = agingThirty + agingSixy + agingNinety + agingOneTwenty + agingOneTwentyPlus;


                // Each contact is fetched again by ID. That fetch and the final UpdateEntity sit
                // outside any inner try, so an exception in either ends the loop and skips the
                // company step through the outer catch.
                for (var i = 0; i < CountDataItems(CList); i++)
                {
                    Contact contact = (Contact)GetContactAt(FetchContactsById(ReadContacts(ActFwk), new SortCriteria[0], new Guid[] { ReadEntityId(GetContactAt(CList, i)) }), 0);

                    ProgressMessageEventHandler tempHandle = progressMessageHandler;
                    if (tempHandle != null)
                    {
                        tempHandle("Syncing Contact: Acct" + "\n" + contact?.ToString());
                    }
                    try
                    {
                        // Last payment date and amount are written only when a newer payment or
                        // invoice moved pmtDt during the scan. Otherwise the stored values stay,
                        // including the stored date used as the comparison base.
                        if (pmtDt != noDate)
                        {
                            try
                            {
                                SetDescriptorValue(QB_LastPaymentDate, contact, pmtDt);
                            }
                            catch { }
                            try
                            {
                                // The amount goes through ConvertDoubleToDecimal, the same
                                // conversion UpdateDecimalField uses for its writes.
                                SetDescriptorValue(QB_LastPaymentAmount, contact, ConvertDoubleToDecimal(pmtAmt));
                            }
                            catch { }
                        }
                    }
                    catch { }

                    try
                    {
                        // The first invoice date is written only when at least one record reached
                        // the date step of the scan.
                        if (MinOrder != noDate)
                        {
                            SetDescriptorValue(fd_FirstInvoiceDate, contact, MinOrder);
                        }
                    }
                    catch { }

                    // Dividing doubles does not throw. avgSaleCnt is raised before any amount is
                    // added, so when it is 0 InvoiceTotal is 0 too and the result is NaN, which
                    // goes to UpdateDecimalField like any other value. Example: InvoiceTotal 900
                    // over 3 counted sales gives 300.
                    avgSaleAmt = InvoiceTotal / avgSaleCnt;

                    // The window descriptors may be null here. Any exception this causes is
                    // swallowed inside UpdateDecimalField, so it cannot stop the remaining writes.
                    UpdateDecimalField(salesLast7_fld, contact, salesLast7);
                    UpdateDecimalField(salesLast14_fld, contact, salesLast14);
                    UpdateDecimalField(salesLast30_fld, contact, salesLast30);
                    UpdateDecimalField(salesLast60_fld, contact, salesLast60);
                    // The contact's total balance is CurrentTotal, which includes payment
                    // balances. totalOutstanding is not written to contacts.
                    UpdateDecimalField(fd_TotalBalance, contact, CurrentTotal);
                    UpdateDecimalField(fd_AvgSaleAmt, contact, avgSaleAmt);
                    UpdateDecimalField(fd_TotalSales, contact, InvoiceTotal);
                    try
                    {
                        if (MaxNext12 != noDate)
                        {
                            // The last order date is written only when some record dated later
                            // than noDate was counted.
                            SetDescriptorValue(dLastOrderDate, contact, MaxNext12);
                        }
                    }
                    catch { }
                    // agingOneTwenty, the band due 91 to 120 days ago, goes to fd_91, and the band
                    // due 120 or more days ago goes to fd_120.
                    UpdateDecimalField(fd_030, contact, agingThirty);
                    UpdateDecimalField(fd_3160, contact, agingSixy);
                    UpdateDecimalField(fd_6190, contact, agingNinety);
                    UpdateDecimalField(fd_91, contact, agingOneTwenty);
                    UpdateDecimalField(fd_120, contact, agingOneTwentyPlus);
                    UpdateDecimalField(fd_PDT, contact, PastDue);
                    // Per-year fields are written oldest year first. For each earlier year, the
                    // _Total field gets the full-year sum and the _YTD field the sum up to today's
                    // calendar point.
                    UpdateDecimalField(fSTprev4_01, contact, YTDmonth1Prev4);
                    UpdateDecimalField(fSTprev4_02, contact, YTDmonth2Prev4);
                    UpdateDecimalField(fSTprev4_03, contact, YTDmonth3Prev4);
                    UpdateDecimalField(fSTprev4_04, contact, YTDmonth4Prev4);
                    UpdateDecimalField(fSTprev4_05, contact, YTDmonth5Prev4);
                    UpdateDecimalField(fSTprev4_06, contact, YTDmonth6Prev4);
                    UpdateDecimalField(fSTprev4_07, contact, YTDmonth7Prev4);
                    UpdateDecimalField(fSTprev4_08, contact, YTDmonth8Prev4);
                    UpdateDecimalField(fSTprev4_09, contact, YTDmonth9Prev4);
                    UpdateDecimalField(fSTprev4_10, contact, YTDmonth10Prev4);
                    UpdateDecimalField(fSTprev4_11, contact, YTDmonth11Prev4);
                    UpdateDecimalField(fSTprev4_12, contact, YTDmonth12Prev4);
                    UpdateDecimalField(fSTprev4_Total, contact, YTDmonthTotalPrev4);
                    UpdateDecimalField(fSTprev4_YTD, contact, YTDtoDatePrev4);
                    UpdateDecimalField(fSTprev3_01, contact, YTDmonth1Prev3);
                    UpdateDecimalField(fSTprev3_02, contact, YTDmonth2Prev3);
                    UpdateDecimalField(fSTprev3_03, contact, YTDmonth3Prev3);
                    UpdateDecimalField(fSTprev3_04, contact, YTDmonth4Prev3);
                    UpdateDecimalField(fSTprev3_05, contact, YTDmonth5Prev3);
                    UpdateDecimalField(fSTprev3_06, contact, YTDmonth6Prev3);
                    UpdateDecimalField(fSTprev3_07, contact, YTDmonth7Prev3);
                    UpdateDecimalField(fSTprev3_08, contact, YTDmonth8Prev3);
                    UpdateDecimalField(fSTprev3_09, contact, YTDmonth9Prev3);
                    UpdateDecimalField(fSTprev3_10, contact, YTDmonth10Prev3);
                    UpdateDecimalField(fSTprev3_11, contact, YTDmonth11Prev3);
                    UpdateDecimalField(fSTprev3_12, contact, YTDmonth12Prev3);
                    UpdateDecimalField(fSTprev3_Total, contact, YTDmonthTotalPrev3);
                    UpdateDecimalField(fSTprev3_YTD, contact, YTDtoDatePrev3);
                    UpdateDecimalField(fSTprev2_01, contact, YTDmonth1Prev2);
                    UpdateDecimalField(fSTprev2_02, contact, YTDmonth2Prev2);
                    UpdateDecimalField(fSTprev2_03, contact, YTDmonth3Prev2);
                    UpdateDecimalField(fSTprev2_04, contact, YTDmonth4Prev2);
                    UpdateDecimalField(fSTprev2_05, contact, YTDmonth5Prev2);
                    UpdateDecimalField(fSTprev2_06, contact, YTDmonth6Prev2);
                    UpdateDecimalField(fSTprev2_07, contact, YTDmonth7Prev2);
                    UpdateDecimalField(fSTprev2_08, contact, YTDmonth8Prev2);
                    UpdateDecimalField(fSTprev2_09, contact, YTDmonth9Prev2);
                    UpdateDecimalField(fSTprev2_10, contact, YTDmonth10Prev2);
                    UpdateDecimalField(fSTprev2_11, contact, YTDmonth11Prev2);
                    UpdateDecimalField(fSTprev2_12, contact, YTDmonth12Prev2);
                    UpdateDecimalField(fSTprev2_Total, contact, YTDmonthTotalPrev2);
                    UpdateDecimalField(fSTprev2_YTD, contact, YTDtoDatePrev2);
                    UpdateDecimalField(fSTprev_01, contact, YTDmonth1Prev);
                    UpdateDecimalField(fSTprev_02, contact, YTDmonth2Prev);
                    UpdateDecimalField(fSTprev_03, contact, YTDmonth3Prev);
                    UpdateDecimalField(fSTprev_04, contact, YTDmonth4Prev);
                    UpdateDecimalField(fSTprev_05, contact, YTDmonth5Prev);
                    UpdateDecimalField(fSTprev_06, contact, YTDmonth6Prev);
                    UpdateDecimalField(fSTprev_07, contact, YTDmonth7Prev);
                    UpdateDecimalField(fSTprev_08, contact, YTDmonth8Prev);
                    UpdateDecimalField(fSTprev_09, contact, YTDmonth9Prev);
                    UpdateDecimalField(fSTprev_10, contact, YTDmonth10Prev);
                    UpdateDecimalField(fSTprev_11, contact, YTDmonth11Prev);
                    UpdateDecimalField(fSTprev_12, contact, YTDmonth12Prev);
                    UpdateDecimalField(fSTprev_Total, contact, YTDmonthTotalPrev);
                    UpdateDecimalField(fSTprev_YTD, contact, YTDtoDatePrev);
                    // The current year has no _Total field here: fSTcur_YTD receives
                    // YTDmonthTotal, the sum of all current-year records.
                    UpdateDecimalField(fSTcur_01, contact, YTDmonth1);
                    UpdateDecimalField(fSTcur_02, contact, YTDmonth2);
                    UpdateDecimalField(fSTcur_03, contact, YTDmonth3);
                    UpdateDecimalField(fSTcur_04, contact, YTDmonth4);
                    UpdateDecimalField(fSTcur_05, contact, YTDmonth5);
                    UpdateDecimalField(fSTcur_06, contact, YTDmonth6);
                    UpdateDecimalField(fSTcur_07, contact, YTDmonth7);
                    UpdateDecimalField(fSTcur_08, contact, YTDmonth8);
                    UpdateDecimalField(fSTcur_09, contact, YTDmonth9);
                    UpdateDecimalField(fSTcur_10, contact, YTDmonth10);
                    UpdateDecimalField(fSTcur_11, contact, YTDmonth11);
                    UpdateDecimalField(fSTcur_12, contact, YTDmonth12);
                    UpdateDecimalField(fSTcur_YTD, contact, YTDmonthTotal);
                    // UpdateEntity runs once per contact after all its fields are set.
                    UpdateEntity(contact);
                    ProgressMessageEventHandler tempHandle2 = progressMessageHandler;
                    if (tempHandle2 != null)
                    {
                        tempHandle2("Sync Complete: Cont");
                    }
                }

                try
                {
                    // The company comes from the first contact in CList whose company ID text is
                    // not empty, which need not be the first contact. Exceptions during the search
                    // are swallowed, and the lookup below still runs with whatever the array
                    // holds.
                    Guid[] companyIds = new Guid[1];
                    try
                    {
                        for (var i = 0; i < CountDataItems(CList); i++)
                        {
                            if (ReadContactCompanyId(GetContactAt(CList, i)).ToString() != "")
                            {
                                companyIds[0] = new Guid(ReadContactCompanyId(GetContactAt(CList, i)).ToString());
                                break;
                            }
                        }
                    }
                    catch { }
                    // This lookup is outside the inner tries, so a failure here goes to the catch
                    // that ends the whole company step without logging.
                    Company company = (Company)GetCompanyAt(FetchCompaniesById(ReadCompanies(ActFwk), null, companyIds), 0);

                    // A missing company returns here, after every contact has already been
                    // written.
                    if (company == null)
                    {
                        return;
                    }


                    // Everything below, including the company's own figures, is written only when
                    // pref_CompanyLink is set.
                    if (pref_CompanyLink == true)
                    {
                        UpdateEntity(company);
                        try
                        {
                            // The child contact pass depends on the company's QB internal ID. When
                            // that ID can't be read or is empty, no child contact is touched and
                            // only the company figures below are written.
                            ContactList childC = (ContactList)FetchCompanyContacts(company, null);
                            var childCompIDb = "";
                            try
                            {
                                childCompIDb = GetDescriptorValue(fdC_QBInternalID, company).ToString();
                            }
                            catch
                            {
                            }

                            if (childCompIDb != "")
                            {
                                // updated limits the sub-entity relinking to one child: the first
                                // one whose QB internal ID already equals the company's.
                                bool updated = false;

                                for (int childCCount = 0; childCCount < CountDataItems(childC); childCCount++)
                                {
                                    UpdateEntity(GetContactAt(childC, childCCount));
                                    try
                                    {
                                        // A child whose ID differs is given the company's ID. If
                                        // reading the child's ID throws, the catch below sets it
                                        // as well.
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

                                                // The matched child's sales sub-entities are linked
                                                // to all of the company's contacts. Only counts are
                                                // compared, so a record already linked to as many
                                                // contacts as the company has is left as it is,
                                                // whichever contacts those are.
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
                                        SetDescriptorValue(fd_QBInternalID, GetContactAt(childC, childCCount), childCompIDb);
                                    }

                                    // UpdateEntity is called on each child both before and after
                                    // its ID check.
                                    UpdateEntity(GetContactAt(childC, childCCount));

                                }
                            }
                        }
                        catch
                        {
                        }

                        // Company last payment fields follow the same rule as the contacts': they
                        // are written only when pmtDt moved during the scan.
                        try
                        {
                            if (pmtDt != noDate)
                            {
                                try
                                {
                                    SetDescriptorValue(QBC_LastPaymentDate, company, pmtDt);
                                }
                                catch { }
                                try
                                {
                                    SetDescriptorValue(QBC_LastPaymentAmount, company, ConvertDoubleToDecimal(pmtAmt));
                                }
                                catch { }
                            }
                        }
                        catch { }

                        try
                        {
                            if (MinOrder != noDate)
                            {
                                // As on the contacts, the first invoice date is written only when
                                // MinOrder was set from a record.
                                SetDescriptorValue(fdC_FirstInvoiceDate, company, MinOrder);
                            }
                        }
                        catch { }
                        try
                        {
                            // avgSaleAmt is computed again from the same inputs, so the company
                            // gets the same value as the contacts.
                            avgSaleAmt = InvoiceTotal / avgSaleCnt;
                        }
                        catch { }
                        UpdateDecimalField(fdC_TotalBalance, company, CurrentTotal);
                        UpdateDecimalField(fdC_AvgSaleAmt, company, avgSaleAmt);
                        UpdateDecimalField(fdC_TotalSales, company, InvoiceTotal);
                        try
                        {
                            // As on the contact side, the company's last order date is written
                            // only when at least one record was counted.
                            if (MaxNext12 != noDate)
                            {
                                SetDescriptorValue(cdLastOrderDate, company, MaxNext12);
                            }
                        }
                        catch { }
                        UpdateDecimalField(fdC_030, company, agingThirty);
                        UpdateDecimalField(fdC_3160, company, agingSixy);
                        UpdateDecimalField(fdC_6190, company, agingNinety);
                        UpdateDecimalField(fdC_91, company, agingOneTwenty);
                        UpdateDecimalField(fdC_120, company, agingOneTwentyPlus);
                        UpdateDecimalField(fdC_PDT, company, PastDue);
                        // The company is the only entity that gets totalOutstanding, the balance
                        // of counted sale records without payment balances.
                        UpdateDecimalField(cfSTTotal, company, totalOutstanding);
                        UpdateDecimalField(cfSTprev4_01, company, YTDmonth1Prev4);
                        UpdateDecimalField(cfSTprev4_02, company, YTDmonth2Prev4);
                        UpdateDecimalField(cfSTprev4_03, company, YTDmonth3Prev4);
                        UpdateDecimalField(cfSTprev4_04, company, YTDmonth4Prev4);
                        UpdateDecimalField(cfSTprev4_05, company, YTDmonth5Prev4);
                        UpdateDecimalField(cfSTprev4_06, company, YTDmonth6Prev4);
                        UpdateDecimalField(cfSTprev4_07, company, YTDmonth7Prev4);
                        UpdateDecimalField(cfSTprev4_08, company, YTDmonth8Prev4);
                        UpdateDecimalField(cfSTprev4_09, company, YTDmonth9Prev4);
                        UpdateDecimalField(cfSTprev4_10, company, YTDmonth10Prev4);
                        UpdateDecimalField(cfSTprev4_11, company, YTDmonth11Prev4);
                        UpdateDecimalField(cfSTprev4_12, company, YTDmonth12Prev4);
                        UpdateDecimalField(cfSTprev4_Total, company, YTDmonthTotalPrev4);
                        UpdateDecimalField(cfSTprev4_YTD, company, YTDtoDatePrev4);
                        UpdateDecimalField(cfSTprev3_01, company, YTDmonth1Prev3);
                        UpdateDecimalField(cfSTprev3_02, company, YTDmonth2Prev3);
                        UpdateDecimalField(cfSTprev3_03, company, YTDmonth3Prev3);
                        UpdateDecimalField(cfSTprev3_04, company, YTDmonth4Prev3);
                        UpdateDecimalField(cfSTprev3_05, company, YTDmonth5Prev3);
                        UpdateDecimalField(cfSTprev3_06, company, YTDmonth6Prev3);
                        UpdateDecimalField(cfSTprev3_07, company, YTDmonth7Prev3);
                        UpdateDecimalField(cfSTprev3_08, company, YTDmonth8Prev3);
                        UpdateDecimalField(cfSTprev3_09, company, YTDmonth9Prev3);
                        UpdateDecimalField(cfSTprev3_10, company, YTDmonth10Prev3);
                        UpdateDecimalField(cfSTprev3_11, company, YTDmonth11Prev3);
                        UpdateDecimalField(cfSTprev3_12, company, YTDmonth12Prev3);
                        UpdateDecimalField(cfSTprev3_Total, company, YTDmonthTotalPrev3);
                        UpdateDecimalField(cfSTprev3_YTD, company, YTDtoDatePrev3);
                        UpdateDecimalField(cfSTprev2_01, company, YTDmonth1Prev2);
                        UpdateDecimalField(cfSTprev2_02, company, YTDmonth2Prev2);
                        UpdateDecimalField(cfSTprev2_03, company, YTDmonth3Prev2);
                        UpdateDecimalField(cfSTprev2_04, company, YTDmonth4Prev2);
                        UpdateDecimalField(cfSTprev2_05, company, YTDmonth5Prev2);
                        UpdateDecimalField(cfSTprev2_06, company, YTDmonth6Prev2);
                        UpdateDecimalField(cfSTprev2_07, company, YTDmonth7Prev2);
                        UpdateDecimalField(cfSTprev2_08, company, YTDmonth8Prev2);
                        UpdateDecimalField(cfSTprev2_09, company, YTDmonth9Prev2);
                        UpdateDecimalField(cfSTprev2_10, company, YTDmonth10Prev2);
                        UpdateDecimalField(cfSTprev2_11, company, YTDmonth11Prev2);
                        UpdateDecimalField(cfSTprev2_12, company, YTDmonth12Prev2);
                        UpdateDecimalField(cfSTprev2_Total, company, YTDmonthTotalPrev2);
                        UpdateDecimalField(cfSTprev2_YTD, company, YTDtoDatePrev2);
                        UpdateDecimalField(cfSTprev_01, company, YTDmonth1Prev);
                        UpdateDecimalField(cfSTprev_02, company, YTDmonth2Prev);
                        UpdateDecimalField(cfSTprev_03, company, YTDmonth3Prev);
                        UpdateDecimalField(cfSTprev_04, company, YTDmonth4Prev);
                        UpdateDecimalField(cfSTprev_05, company, YTDmonth5Prev);
                        UpdateDecimalField(cfSTprev_06, company, YTDmonth6Prev);
                        UpdateDecimalField(cfSTprev_07, company, YTDmonth7Prev);
                        UpdateDecimalField(cfSTprev_08, company, YTDmonth8Prev);
                        UpdateDecimalField(cfSTprev_09, company, YTDmonth9Prev);
                        UpdateDecimalField(cfSTprev_10, company, YTDmonth10Prev);
                        UpdateDecimalField(cfSTprev_11, company, YTDmonth11Prev);
                        UpdateDecimalField(cfSTprev_12, company, YTDmonth12Prev);
                        UpdateDecimalField(cfSTprev_Total, company, YTDmonthTotalPrev);
                        UpdateDecimalField(cfSTprev_YTD, company, YTDtoDatePrev);
                        UpdateDecimalField(cfSTcur_01, company, YTDmonth1);
                        UpdateDecimalField(cfSTcur_02, company, YTDmonth2);
                        UpdateDecimalField(cfSTcur_03, company, YTDmonth3);
                        UpdateDecimalField(cfSTcur_04, company, YTDmonth4);
                        UpdateDecimalField(cfSTcur_05, company, YTDmonth5);
                        UpdateDecimalField(cfSTcur_06, company, YTDmonth6);
                        UpdateDecimalField(cfSTcur_07, company, YTDmonth7);
                        UpdateDecimalField(cfSTcur_08, company, YTDmonth8);
                        UpdateDecimalField(cfSTcur_09, company, YTDmonth9);
                        UpdateDecimalField(cfSTcur_10, company, YTDmonth10);
                        UpdateDecimalField(cfSTcur_11, company, YTDmonth11);
                        UpdateDecimalField(cfSTcur_12, company, YTDmonth12);
                        UpdateDecimalField(cfSTcur_YTD, company, YTDmonthTotal);
                        // A single UpdateEntity saves all company fields at the end. An exception
                        // here is swallowed by the surrounding catch and is not logged.
                        UpdateEntity(company);
                    }
                }
                catch { }
            }
            catch (Exception ex)
            {
                // Only errors that get past every inner catch reach this log line, and they end
                // the method.
                LogWithLevel(logger, "Error Sending Data:" + ReadExceptionMessage(ex), ApiLogLevel.ERROR);
            }
        }

        /// <summary>
        /// Writes value to the field only when IsDecimalNotEqual reports the stored value as
        /// different, so unchanged fields cause no write. If reading, parsing or comparing the
        /// stored value throws, for instance on a null or unreadable field, the value is written
        /// without a check. A failure of that write is swallowed as well, so no exception ever
        /// leaves this method.
        /// </summary>
        private void UpdateDecimalField(object descriptor, object entity, double value)
        {
            try
            {
                // The new value is converted with ConvertDoubleToDecimal before the comparison, so
                // the comparison and the write use the same converted value.
                if (IsDecimalNotEqual(ParseDecimal(GetDescriptorValue(descriptor, entity).ToString()), ConvertDoubleToDecimal(value)))
                {
                    SetDescriptorValue(descriptor, entity, ConvertDoubleToDecimal(value));
                }
            }
            catch
            {
                try
                {
                    // Fallback write, reached when the stored value couldn't be read, parsed or
                    // compared.
                    SetDescriptorValue(descriptor, entity, ConvertDoubleToDecimal(value));
                }
                catch { }
            }
        }
    }
}
