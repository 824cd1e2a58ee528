using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using PrivaNia;

namespace QBImportTable
{
    public partial class Import : Form
    {
        /// <summary>
        /// Works out sales, balance, aging and per-month totals from the sales sub-entities of
        /// CList[0] only. It then writes the same figures to every contact in CList and, when
        /// pref_CompanyLink is set, to one company. The caller groups CList by a shared QuickBooks
        /// internal ID and passes only non-empty lists. Almost every step sits in its own try with
        /// an empty catch, so a failing read or write is skipped quietly and the rest still runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TableTotal(CustomSubEntityManager<CustomSubEntity> SOManager, ContactList CList)
        {
            // Monthly buckets, where index 1 to 12 is January to December. SC1 is the current
            // calendar year, SV1 last year, SV2 two years back, SV3 three and SV4 four years back.
            // Sales older than four years reach only STotal.
            double SV4_1 = 0.00; double SV4_2 = 0.00; double SV4_3 = 0.00; double SV4_4 = 0.00; double SV4_5 = 0.00; double SV4_6 = 0.00; double SV4_7 = 0.00; double SV4_8 = 0.00; double SV4_9 = 0.00; double SV4_10 = 0.00; double SV4_11 = 0.00; double SV4_12 = 0.00;
            double SV3_1 = 0.00; double SV3_2 = 0.00; double SV3_3 = 0.00; double SV3_4 = 0.00; double SV3_5 = 0.00; double SV3_6 = 0.00; double SV3_7 = 0.00; double SV3_8 = 0.00; double SV3_9 = 0.00; double SV3_10 = 0.00; double SV3_11 = 0.00; double SV3_12 = 0.00;
            double SV2_1 = 0.00; double SV2_2 = 0.00; double SV2_3 = 0.00; double SV2_4 = 0.00; double SV2_5 = 0.00; double SV2_6 = 0.00; double SV2_7 = 0.00; double SV2_8 = 0.00; double SV2_9 = 0.00; double SV2_10 = 0.00; double SV2_11 = 0.00; double SV2_12 = 0.00;
            double SV1_1 = 0.00; double SV1_2 = 0.00; double SV1_3 = 0.00; double SV1_4 = 0.00; double SV1_5 = 0.00; double SV1_6 = 0.00; double SV1_7 = 0.00; double SV1_8 = 0.00; double SV1_9 = 0.00; double SV1_10 = 0.00; double SV1_11 = 0.00; double SV1_12 = 0.00;
            double SC1_1 = 0.00; double SC1_2 = 0.00; double SC1_3 = 0.00; double SC1_4 = 0.00; double SC1_5 = 0.00; double SC1_6 = 0.00; double SC1_7 = 0.00; double SC1_8 = 0.00; double SC1_9 = 0.00; double SC1_10 = 0.00; double SC1_11 = 0.00; double SC1_12 = 0.00;
            // STotal sums every counted sale of any year, and STothist only the current year.
            // TotalBalance adds the remaining balance of payments and counted sales alike. SVn_YTD
            // holds sales from n years back, up to today's calendar day in that year.
            double STotal = 0.00; double TotalBalance = 0.00; double STothist = 0.00; double CompanySTTotal = 0.00; double AvgAmtCalc = 0.00; double SV1_YTD = 0.00; double SV2_YTD = 0.00; double SV3_YTD = 0.00; double SV4_YTD = 0.00;
            double SV1_Total = 0.00; double SV2_Total = 0.00; double SV3_Total = 0.00; double SV4_Total = 0.00;
            double TotalH120 = 0.00;
            // Four optional fields looked up by name. A descriptor left null turns off its running
            // sales sum below, and its field writes later fail in both branches, so nothing is
            // written to it.
            ContactFieldDescriptor fddLastContactDate = null;
            ContactFieldDescriptor fddLastEmailDate = null;
            ContactFieldDescriptor fddLastPhoneDate = null;
            ContactFieldDescriptor fddTag = null;
            // The four lookups share one try, so if one throws, the ones after it are never tried
            // and stay null.
            try
            {
                fddLastContactDate = FieldFinder.FindContactField("LastContactDate");
                fddLastEmailDate = FieldFinder.FindContactField("LastEmailDate");
                fddLastPhoneDate = FieldFinder.FindContactField("LastPhoneDate");
                fddTag = FieldFinder.FindContactField("Tag");
            }
            catch { }
            // DateTime.Parse of 1/1/0001 is the "not set" sentinel for every date here. The
            // contact date fields are written only once a date has moved off it.
            DateTime LastPaymentDate = DateTime.Parse("1/1/0001");
            DateTime FirstPaymentDate;
            DateTime LastOrderDate;
            int ordercount = 0;
            try
            {
                #region Gather Totals from Custom Sales Order SubFile
                // Only the first contact's sub-entities are read. The other contacts in CList
                // share its ID and receive the same numbers.
                CustomEntityList<CustomSubEntity> SOentityList = SOManager.GetCustomSubEntities(CList[0], null);
                // With no sub-entities the method returns before any field is written, so values
                // from an earlier run stay as they are.
                if (SOentityList.Count < 1)
                {
                    return;
                }
                // C# requires the two dates declared without a value to be assigned before use;
                // all three dates start the loop at the sentinel.
                LastOrderDate = DateTime.Parse("1/1/0001");
                FirstPaymentDate = DateTime.Parse("1/1/0001");
                LastPaymentDate = DateTime.Parse("1/1/0001");
                // Aging buckets of unpaid balance by days past due date, filled below.
                double AmtH120 = 0.00;
                double AmtH91 = 0.00;
                double AmtH6190 = 0.00;
                double AmtH3160 = 0.00;
                double AmtH030 = 0.00;
                double APD_PaymentAmt = 0.00;
                // Running sales sums over the last 6, 13, 29 and 59 days. They are written to the
                // fields found as LastContactDate, LastEmailDate, LastPhoneDate and Tag.
                double SalesLast6Days = 0.00;
                double SalesLast13Days = 0.00;
                double SalesLast29Days = 0.00;
                double SalesLast59Days = 0.00;
                Company com = null;
                // Each entry has its own try, so an unreadable entry is dropped and the loop goes
                // on with the next one.
                for (int so = 0; so < SOentityList.Count; so++)
                {
                    try
                    {
                        // The type text is compared exactly and case-sensitively. Only Payment,
                        // Sales Order, Sales Receipt and Estimate are acted on; anything else is
                        // skipped.
                        string type = SOentityList[so].Fields[QBCore.qb_s_Type, true].ToString();
                        if (type == "Payment")
                        {
                            try
                            {
                                // A payment's remaining balance adds to TotalBalance even though
                                // the payment never counts as a sale.
                                TotalBalance += Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_BalanceRemaining, true].ToString());
                            }
                            catch { }
                            try
                            {
                                // LPD holds the stored date. LPDUnreadable records a failed read
                                // instead of letting the failure end the block.
                                DateTime LPD = DateTime.Parse("1/1/0001");
                                bool LPDUnreadable = false;
                                // Once a payment date has been taken, a later payment replaces it
                                // only when newer, and it brings its own amount with it.
                                if (LastPaymentDate != DateTime.Parse("1/1/0001"))
                                {
                                    if (LastPaymentDate < Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()))
                                    {
                                        LastPaymentDate = Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()); APD_PaymentAmt = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_Amount, true].ToString());
                                    }
                                    continue;
                                }
                                try
                                {
                                    // Before any date is taken, the stored last payment date of
                                    // the first contact is the bar: a payment newer than it is
                                    // taken, an older one is ignored.
                                    LPD = Convert.ToDateTime(QBCore.QB_LastPaymentDate.GetValue(CList[0]).ToString());
                                }
                                catch
                                {
                                    LPDUnreadable = true;
                                }
                                if (LPDUnreadable == false)
                                {
                                    if (LPD < Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()))
                                    {
                                        LastPaymentDate = Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()); APD_PaymentAmt = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_Amount, true].ToString());
                                    }
                                    continue;
                                }
                                // When the stored date cannot be read, this payment is taken as it
                                // is. Date and amount are read separately, so one can succeed
                                // without the other.
                                try { LastPaymentDate = Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()); } catch { }
                                try { APD_PaymentAmt = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_Amount, true].ToString()); } catch { }
                            }
                            catch { }
                            // Payments never reach the sales sums, order count, first and last
                            // dates or monthly totals below.
                            continue;
                        }
                        // A date that cannot be parsed throws here, and the entry is dropped
                        // before it is counted.
                        DateTime date = Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString());
                        // Without a readable due date the entry keeps DateTime.MaxValue. That is
                        // later than every aging cut-off, so its balance joins TotalBalance but no
                        // aging bucket.
                        DateTime duedate = DateTime.MaxValue;
                        try { duedate = Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_DueDate, true].ToString()); } catch { }
                        string isactive = "";
                        // An unreadable flag leaves isactive empty, which counts as active.
                        try { isactive = SOentityList[so].Fields[QBCore.qb_d_isActive, true].ToString(); } catch { }
                        try
                        {
                            if (((type == "Sales Order") || (type == "Sales Receipt")) || (type == "Estimate"))
                            {
                                // Inactive entries are left out unless pref_IncludePending is set.
                                if ((isactive == "False") && (QBCore.pref_IncludePending == false)) continue;
                                ordercount += 1;
                            }
                            else
                            {
                                continue;
                            }
                            // Estimates also feed LastPaymentDate and APD_PaymentAmt, by the same
                            // rule as payments. When no date has been taken yet and the stored one
                            // cannot be read, the estimate's own date and amount are taken and the
                            // estimate goes no further.
                            if (type == "Estimate")
                            {
                                bool SkipEstimateDateTest = false;
                                #region Last Payment Export for Prior Version
                                try
                                {
                                    DateTime LPD = DateTime.Parse("1/1/0001");
                                    bool LPDUnreadable = false;
                                    // A date already taken is replaced only by a newer estimate
                                    // date, and the estimate's amount comes with it.
                                    if (LastPaymentDate != DateTime.Parse("1/1/0001"))
                                    {
                                        if (LastPaymentDate < Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()))
                                        {
                                            LastPaymentDate = Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()); APD_PaymentAmt = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_Amount, true].ToString());
                                        }
                                        SkipEstimateDateTest = true;
                                    }
                                    if (SkipEstimateDateTest == false)
                                    {
                                        try
                                        {
                                            // The stored date is read from the first contact and
                                            // parsed from its text.
                                            LPD = Convert.ToDateTime(QBCore.QB_LastPaymentDate.GetValue(CList[0]).ToString());
                                        }
                                        catch
                                        {
                                            LPDUnreadable = true;
                                        }
                                        if (LPDUnreadable == false)
                                        {
                                            if (LPD < Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()))
                                            {
                                                LastPaymentDate = Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()); APD_PaymentAmt = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_Amount, true].ToString());
                                            }
                                            SkipEstimateDateTest = true;
                                        }
                                        else
                                        {
                                            try { LastPaymentDate = Convert.ToDateTime(SOentityList[so].Fields[QBCore.qb_s_Date, true].ToString()); } catch { }
                                            try { APD_PaymentAmt = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_Amount, true].ToString()); } catch { }
                                            continue;
                                        }
                                    }
                                }
                                catch { }
                                #endregion
                            }
                            try
                            {
                                // LastOrderDate keeps the newest counted date. FirstPaymentDate
                                // keeps the oldest, taking the first date it sees while still at
                                // the sentinel; it is later written to the first invoice date
                                // fields.
                                if (date > LastOrderDate) LastOrderDate = date;
                                if (FirstPaymentDate == DateTime.Parse("1/1/0001")) FirstPaymentDate = date;
                                if (FirstPaymentDate > date) FirstPaymentDate = date;
                            }
                            catch { }
                            // SO_Total is the value of this one sale, used by every sum below.
                            double SO_Total = 0;

                            // A sale's value is worked out one of three ways. With
                            // chk_IncludeSalesTax the full amount is used, and with
                            // SalesTotalBypass SalesTotalMod decides. Otherwise sales tax is taken
                            // off: an amount of 108.00 with tax 8.00 gives 100.00, and an
                            // unreadable tax counts as 0, giving 108.00.
                            if (QBCore.chk_IncludeSalesTax)
                            {
                                SO_Total = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_Amount, true].ToString());
                            }
                            else
                            {
                                if (QBCore.SalesTotalBypass)
                                {
                                    // SalesTotalMod receives the whole sub-entity, and its result
                                    // is used as it is.
                                    SO_Total = QBCore.SalesTotalMod(SOentityList[so]);

                                }
                                else
                                {
                                    // An unreadable amount throws here, and the entry is dropped
                                    // from the sums.
                                    SO_Total = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_Amount, true].ToString());
                                    double Salestax = 0;
                                    try { Salestax = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_SalesTax, true].ToString()); } catch { }
                                    SO_Total -= Salestax;
                                }


                            }

                            // Every counted sale adds to STotal, whatever its year.
                            STotal += SO_Total;
                            double BalanceRemaining = 0;
                            try { BalanceRemaining = Convert.ToDouble(SOentityList[so].Fields[QBCore.qb_s_BalanceRemaining, true].ToString()); } catch { }
                            // The balance of a counted sale adds to TotalBalance as well; an
                            // unreadable balance adds 0.
                            TotalBalance += BalanceRemaining;

                            // Each window sum runs only when its field was found. The cut-off is
                            // Now minus n days at the current clock time. Run on 30 June, a sale
                            // of 10 June lies outside the 6 and 13 day windows (24 and 17 June)
                            // but inside the 29 and 59 day ones (1 June and 2 May).
                            if (fddLastContactDate != null)
                                try { if (date >= DateTime.Now.AddDays(-6)) { SalesLast6Days += SO_Total; } } catch { }
                            if (fddLastEmailDate != null)
                                try { if (date >= DateTime.Now.AddDays(-13)) { SalesLast13Days += SO_Total; } } catch { }
                            if (fddLastPhoneDate != null)
                                try { if (date >= DateTime.Now.AddDays(-29)) { SalesLast29Days += SO_Total; } } catch { }
                            if (fddTag != null)
                                try { if (date >= DateTime.Now.AddDays(-59)) { SalesLast59Days += SO_Total; } } catch { }

                            // Year-to-date for n years back: the sale date moved forward n years
                            // must not be after now, and must fall in the current year. Run on 15
                            // March, a sale of 10 March last year moves to 10 March this year and
                            // joins SV1_YTD. One of 20 March last year moves past today and does
                            // not.
                            try
                            {
                                DateTime d1 = date.AddYears(1);
                                if ((d1 <= DateTime.Now) && (d1.Year == DateTime.Now.Year)) SV1_YTD += SO_Total;
                            }
                            catch { }
                            try
                            {
                                DateTime d1 = date.AddYears(2);
                                if ((d1 <= DateTime.Now) && (d1.Year == DateTime.Now.Year)) SV2_YTD += SO_Total;
                            }
                            catch { }
                            try
                            {
                                DateTime d1 = date.AddYears(3);
                                if ((d1 <= DateTime.Now) && (d1.Year == DateTime.Now.Year)) SV3_YTD += SO_Total;
                            }
                            catch { }
                            try
                            {
                                DateTime d1 = date.AddYears(4);
                                if ((d1 <= DateTime.Now) && (d1.Year == DateTime.Now.Year)) SV4_YTD += SO_Total;
                            }
                            catch { }
                            // Only unpaid balances are aged by due date, checked from the oldest
                            // bucket down. A balance due 100 days ago goes to AmtH91 and one due
                            // 45 days ago to AmtH3160; a due date still ahead of now matches no
                            // bucket.
                            try
                            {
                                if (BalanceRemaining != 0)
                                {
                                    // The first test takes every balance 120 or more days overdue,
                                    // so each later range only needs its own bounds. A boundary
                                    // goes to the older bucket: exactly 91 days overdue lands in
                                    // AmtH91.
                                    if (duedate <= DateTime.Now.AddDays(-120)) AmtH120 += BalanceRemaining;
                                    else if ((DateTime.Now.AddDays(-120) < duedate) && (duedate <= DateTime.Now.AddDays(-91))) AmtH91 += BalanceRemaining;
                                    else if ((DateTime.Now.AddDays(-91) < duedate) && (duedate <= DateTime.Now.AddDays(-61))) AmtH6190 += BalanceRemaining;
                                    else if ((DateTime.Now.AddDays(-61) < duedate) && (duedate <= DateTime.Now.AddDays(-31))) AmtH3160 += BalanceRemaining;
                                    else if ((DateTime.Now.AddDays(-31) < duedate) && (duedate <= DateTime.Now)) AmtH030 += BalanceRemaining;
                                }
                            }
                            catch { }
                            // Calendar-year buckets by the sale's year and month, e.g. a May sale
                            // two years before the current year adds to SV2_5 and SV2_Total.
                            if (date.Year == DateTime.Now.Year)
                            {    //this year
                                STothist += SO_Total;
                                // For the current year, STothist is the only total beside the
                                // month buckets.
                                if (date.Month == 1) SC1_1 += SO_Total;
                                else if (date.Month == 2) SC1_2 += SO_Total;
                                else if (date.Month == 3) SC1_3 += SO_Total;
                                else if (date.Month == 4) SC1_4 += SO_Total;
                                else if (date.Month == 5) SC1_5 += SO_Total;
                                else if (date.Month == 6) SC1_6 += SO_Total;
                                else if (date.Month == 7) SC1_7 += SO_Total;
                                else if (date.Month == 8) SC1_8 += SO_Total;
                                else if (date.Month == 9) SC1_9 += SO_Total;
                                else if (date.Month == 10) SC1_10 += SO_Total;
                                else if (date.Month == 11) SC1_11 += SO_Total;
                                else if (date.Month == 12) SC1_12 += SO_Total;
                            }
                            else if (date.Year == DateTime.Now.Year - 1)
                            { //last year
                                // Last year's sales also add to SV1_Total; the same holds for SV2
                                // to SV4 below.
                                SV1_Total += SO_Total;
                                if (date.Month == 1) SV1_1 += SO_Total;
                                else if (date.Month == 2) SV1_2 += SO_Total;
                                else if (date.Month == 3) SV1_3 += SO_Total;
                                else if (date.Month == 4) SV1_4 += SO_Total;
                                else if (date.Month == 5) SV1_5 += SO_Total;
                                else if (date.Month == 6) SV1_6 += SO_Total;
                                else if (date.Month == 7) SV1_7 += SO_Total;
                                else if (date.Month == 8) SV1_8 += SO_Total;
                                else if (date.Month == 9) SV1_9 += SO_Total;
                                else if (date.Month == 10) SV1_10 += SO_Total;
                                else if (date.Month == 11) SV1_11 += SO_Total;
                                else if (date.Month == 12) SV1_12 += SO_Total;
                            }
                            else if (date.Year == DateTime.Now.Year - 2)
                            { //two years ago
                                SV2_Total += SO_Total;
                                if (date.Month == 1) SV2_1 += SO_Total;
                                else if (date.Month == 2) SV2_2 += SO_Total;
                                else if (date.Month == 3) SV2_3 += SO_Total;
                                else if (date.Month == 4) SV2_4 += SO_Total;
                                else if (date.Month == 5) SV2_5 += SO_Total;
                                else if (date.Month == 6) SV2_6 += SO_Total;
                                else if (date.Month == 7) SV2_7 += SO_Total;
                                else if (date.Month == 8) SV2_8 += SO_Total;
                                else if (date.Month == 9) SV2_9 += SO_Total;
                                else if (date.Month == 10) SV2_10 += SO_Total;
                                else if (date.Month == 11) SV2_11 += SO_Total;
                                else if (date.Month == 12) SV2_12 += SO_Total;
                            }
                            else if (date.Year == DateTime.Now.Year - 3)
                            { //three years ago
                                SV3_Total += SO_Total;
                                if (date.Month == 1) SV3_1 += SO_Total;
                                else if (date.Month == 2) SV3_2 += SO_Total;
                                else if (date.Month == 3) SV3_3 += SO_Total;
                                else if (date.Month == 4) SV3_4 += SO_Total;
                                else if (date.Month == 5) SV3_5 += SO_Total;
                                else if (date.Month == 6) SV3_6 += SO_Total;
                                else if (date.Month == 7) SV3_7 += SO_Total;
                                else if (date.Month == 8) SV3_8 += SO_Total;
                                else if (date.Month == 9) SV3_9 += SO_Total;
                                else if (date.Month == 10) SV3_10 += SO_Total;
                                else if (date.Month == 11) SV3_11 += SO_Total;
                                else if (date.Month == 12) SV3_12 += SO_Total;
                            }
                            else if (date.Year == DateTime.Now.Year - 4)
                            { //four years ago
                                SV4_Total += SO_Total;
                                if (date.Month == 1) SV4_1 += SO_Total;
                                else if (date.Month == 2) SV4_2 += SO_Total;
                                else if (date.Month == 3) SV4_3 += SO_Total;
                                else if (date.Month == 4) SV4_4 += SO_Total;
                                else if (date.Month == 5) SV4_5 += SO_Total;
                                else if (date.Month == 6) SV4_6 += SO_Total;
                                else if (date.Month == 7) SV4_7 += SO_Total;
                                else if (date.Month == 8) SV4_8 += SO_Total;
                                else if (date.Month == 9) SV4_9 += SO_Total;
                                else if (date.Month == 10) SV4_10 += SO_Total;
                                else if (date.Month == 11) SV4_11 += SO_Total;
                                else if (date.Month == 12) SV4_12 += SO_Total;
                            }
                        }
                        catch { }
                    }
                    catch { }
                }
                com = null;
                try
                {
                    Guid[] comlistg = new Guid[1];
                    comlistg[0] = CList[0].CompanyID;
                    com = actApplication.ActFramework.Companies.GetCompaniesByID(null, comlistg)[0];
                }
                catch { }
                try
                {
                    com.Update();
                }
                catch { }
                // TotalH120 is the sum of all five buckets, so it holds everything past due: 250
                // due 100 days ago plus 80 due 45 days ago gives 330.
                TotalH120 = AmtH120 + AmtH91 + AmtH6190 + AmtH3160 + AmtH030;

                // Every contact in the group receives the same figures.
                for (int cc = 0; cc < CList.Count; cc++)
                {
                    CList[cc].Update();

                    try
                    {
                        // Last payment date and amount are written only when a date was taken in
                        // the loop; otherwise the stored values stay.
                        if (LastPaymentDate != DateTime.Parse("1/1/0001"))
                        {
                            try
                            {
                                QBCore.QB_LastPaymentDate.SetValue(CList[cc], LastPaymentDate);
                            }
                            catch { }
                            try
                            {
                                // The amount passes through decimal. The date write and this one
                                // can fail independently.
                                QBCore.QB_LastPaymentAmount.SetValue(CList[cc], Convert.ToDecimal(APD_PaymentAmt));
                            }
                            catch { }
                        }
                    }
                    catch { }

                    try
                    {
                        // The earliest counted sale date goes to fd_FirstInvoiceDate, if any sale
                        // was counted.
                        if (FirstPaymentDate != DateTime.Parse("1/1/0001"))
                        {
                            QBCore.fd_FirstInvoiceDate.SetValue(CList[cc], FirstPaymentDate);
                        }
                    }
                    catch { }
                    // Double division never throws. 1500 over 4 orders gives 375, but with no
                    // counted orders the result is NaN or infinite. Convert.ToDecimal then throws
                    // OverflowException in both branches below, and the average field is left
                    // unchanged.
                    AvgAmtCalc = STotal / ordercount;
                    try
                    {
                        // Each field follows one pattern: read the stored value, and write only
                        // when it differs as a decimal. If the read or conversion throws, as on an
                        // empty or non-numeric field, the write is tried anyway in the catch; a
                        // failing write is ignored. The field found as LastContactDate receives
                        // the 6-day sales sum.
                        if (Convert.ToDecimal(fddLastContactDate.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SalesLast6Days)) { fddLastContactDate.SetValue(CList[cc], Convert.ToDecimal(SalesLast6Days)); } }
                    catch { try { fddLastContactDate.SetValue(CList[cc], Convert.ToDecimal(SalesLast6Days)); } catch { } }
                    // The 13-day sum goes to the field found as LastEmailDate.
                    try { if (Convert.ToDecimal(fddLastEmailDate.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SalesLast13Days)) { fddLastEmailDate.SetValue(CList[cc], Convert.ToDecimal(SalesLast13Days)); } }
                    catch { try { fddLastEmailDate.SetValue(CList[cc], Convert.ToDecimal(SalesLast13Days)); } catch { } }
                    // The 29-day sum goes to the field found as LastPhoneDate.
                    try { if (Convert.ToDecimal(fddLastPhoneDate.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SalesLast29Days)) { fddLastPhoneDate.SetValue(CList[cc], Convert.ToDecimal(SalesLast29Days)); } }
                    catch { try { fddLastPhoneDate.SetValue(CList[cc], Convert.ToDecimal(SalesLast29Days)); } catch { } }
                    // The 59-day sum goes to the field found as Tag.
                    try { if (Convert.ToDecimal(fddTag.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SalesLast59Days)) { fddTag.SetValue(CList[cc], Convert.ToDecimal(SalesLast59Days)); } }
                    catch { try { fddTag.SetValue(CList[cc], Convert.ToDecimal(SalesLast59Days)); } catch { } }
                    // TotalBalance includes payment balances as well as sale balances.
                    try { if (Convert.ToDecimal(QBCore.fd_TotalBalance.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(TotalBalance)) { QBCore.fd_TotalBalance.SetValue(CList[cc], Convert.ToDecimal(TotalBalance)); } }
                    catch { try { QBCore.fd_TotalBalance.SetValue(CList[cc], Convert.ToDecimal(TotalBalance)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fd_AvgSaleAmt.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(AvgAmtCalc)) { QBCore.fd_AvgSaleAmt.SetValue(CList[cc], Convert.ToDecimal(AvgAmtCalc)); } }
                    catch { try { QBCore.fd_AvgSaleAmt.SetValue(CList[cc], Convert.ToDecimal(AvgAmtCalc)); } catch { } }
                    // STotal, across all years, goes to fd_TotalSales.
                    try { if (Convert.ToDecimal(QBCore.fd_TotalSales.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(STotal)) { QBCore.fd_TotalSales.SetValue(CList[cc], Convert.ToDecimal(STotal)); } }
                    catch { try { QBCore.fd_TotalSales.SetValue(CList[cc], Convert.ToDecimal(STotal)); } catch { } }
                    try
                    {
                        // LastOrderDate is written only when a sale was counted.
                        if (LastOrderDate != DateTime.Parse("1/1/0001"))
                        {
                            QBCore.dLastOrderDate.SetValue(CList[cc], LastOrderDate);
                        }
                    }
                    catch { }
                    // The five aging buckets go to fd_030 through fd_120, and their sum to fd_PDT.
                    try { if (Convert.ToDecimal(QBCore.fd_030.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(AmtH030)) { QBCore.fd_030.SetValue(CList[cc], Convert.ToDecimal(AmtH030)); } }
                    catch { try { QBCore.fd_030.SetValue(CList[cc], Convert.ToDecimal(AmtH030)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fd_3160.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(AmtH3160)) { QBCore.fd_3160.SetValue(CList[cc], Convert.ToDecimal(AmtH3160)); } }
                    catch { try { QBCore.fd_3160.SetValue(CList[cc], Convert.ToDecimal(AmtH3160)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fd_6190.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(AmtH6190)) { QBCore.fd_6190.SetValue(CList[cc], Convert.ToDecimal(AmtH6190)); } }
                    catch { try { QBCore.fd_6190.SetValue(CList[cc], Convert.ToDecimal(AmtH6190)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fd_91.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(AmtH91)) { QBCore.fd_91.SetValue(CList[cc], Convert.ToDecimal(AmtH91)); } }
                    catch { try { QBCore.fd_91.SetValue(CList[cc], Convert.ToDecimal(AmtH91)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fd_120.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(AmtH120)) { QBCore.fd_120.SetValue(CList[cc], Convert.ToDecimal(AmtH120)); } }
                    catch { try { QBCore.fd_120.SetValue(CList[cc], Convert.ToDecimal(AmtH120)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fd_PDT.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(TotalH120)) { QBCore.fd_PDT.SetValue(CList[cc], Convert.ToDecimal(TotalH120)); } }
                    catch { try { QBCore.fd_PDT.SetValue(CList[cc], Convert.ToDecimal(TotalH120)); } catch { } }
                    // Four years back: the SV4 months, total and YTD go to the fSTprev4 fields.
                    // The blocks after this do the same for three, two and one year back.
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_01.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_1)) { QBCore.fSTprev4_01.SetValue(CList[cc], Convert.ToDecimal(SV4_1)); } }
                    catch { try { QBCore.fSTprev4_01.SetValue(CList[cc], Convert.ToDecimal(SV4_1)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_02.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_2)) { QBCore.fSTprev4_02.SetValue(CList[cc], Convert.ToDecimal(SV4_2)); } }
                    catch { try { QBCore.fSTprev4_02.SetValue(CList[cc], Convert.ToDecimal(SV4_2)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_03.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_3)) { QBCore.fSTprev4_03.SetValue(CList[cc], Convert.ToDecimal(SV4_3)); } }
                    catch { try { QBCore.fSTprev4_03.SetValue(CList[cc], Convert.ToDecimal(SV4_3)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_04.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_4)) { QBCore.fSTprev4_04.SetValue(CList[cc], Convert.ToDecimal(SV4_4)); } }
                    catch { try { QBCore.fSTprev4_04.SetValue(CList[cc], Convert.ToDecimal(SV4_4)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_05.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_5)) { QBCore.fSTprev4_05.SetValue(CList[cc], Convert.ToDecimal(SV4_5)); } }
                    catch { try { QBCore.fSTprev4_05.SetValue(CList[cc], Convert.ToDecimal(SV4_5)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_06.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_6)) { QBCore.fSTprev4_06.SetValue(CList[cc], Convert.ToDecimal(SV4_6)); } }
                    catch { try { QBCore.fSTprev4_06.SetValue(CList[cc], Convert.ToDecimal(SV4_6)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_07.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_7)) { QBCore.fSTprev4_07.SetValue(CList[cc], Convert.ToDecimal(SV4_7)); } }
                    catch { try { QBCore.fSTprev4_07.SetValue(CList[cc], Convert.ToDecimal(SV4_7)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_08.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_8)) { QBCore.fSTprev4_08.SetValue(CList[cc], Convert.ToDecimal(SV4_8)); } }
                    catch { try { QBCore.fSTprev4_08.SetValue(CList[cc], Convert.ToDecimal(SV4_8)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_09.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_9)) { QBCore.fSTprev4_09.SetValue(CList[cc], Convert.ToDecimal(SV4_9)); } }
                    catch { try { QBCore.fSTprev4_09.SetValue(CList[cc], Convert.ToDecimal(SV4_9)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_10.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_10)) { QBCore.fSTprev4_10.SetValue(CList[cc], Convert.ToDecimal(SV4_10)); } }
                    catch { try { QBCore.fSTprev4_10.SetValue(CList[cc], Convert.ToDecimal(SV4_10)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_11.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_11)) { QBCore.fSTprev4_11.SetValue(CList[cc], Convert.ToDecimal(SV4_11)); } }
                    catch { try { QBCore.fSTprev4_11.SetValue(CList[cc], Convert.ToDecimal(SV4_11)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_12.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_12)) { QBCore.fSTprev4_12.SetValue(CList[cc], Convert.ToDecimal(SV4_12)); } }
                    catch { try { QBCore.fSTprev4_12.SetValue(CList[cc], Convert.ToDecimal(SV4_12)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_Total.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_Total)) { QBCore.fSTprev4_Total.SetValue(CList[cc], Convert.ToDecimal(SV4_Total)); } }
                    catch { try { QBCore.fSTprev4_Total.SetValue(CList[cc], Convert.ToDecimal(SV4_Total)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev4_YTD.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV4_YTD)) { QBCore.fSTprev4_YTD.SetValue(CList[cc], Convert.ToDecimal(SV4_YTD)); } }
                    catch { try { QBCore.fSTprev4_YTD.SetValue(CList[cc], Convert.ToDecimal(SV4_YTD)); } catch { } }

                    try { if (Convert.ToDecimal(QBCore.fSTprev3_01.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_1)) { QBCore.fSTprev3_01.SetValue(CList[cc], Convert.ToDecimal(SV3_1)); } }
                    catch { try { QBCore.fSTprev3_01.SetValue(CList[cc], Convert.ToDecimal(SV3_1)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_02.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_2)) { QBCore.fSTprev3_02.SetValue(CList[cc], Convert.ToDecimal(SV3_2)); } }
                    catch { try { QBCore.fSTprev3_02.SetValue(CList[cc], Convert.ToDecimal(SV3_2)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_03.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_3)) { QBCore.fSTprev3_03.SetValue(CList[cc], Convert.ToDecimal(SV3_3)); } }
                    catch { try { QBCore.fSTprev3_03.SetValue(CList[cc], Convert.ToDecimal(SV3_3)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_04.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_4)) { QBCore.fSTprev3_04.SetValue(CList[cc], Convert.ToDecimal(SV3_4)); } }
                    catch { try { QBCore.fSTprev3_04.SetValue(CList[cc], Convert.ToDecimal(SV3_4)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_05.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_5)) { QBCore.fSTprev3_05.SetValue(CList[cc], Convert.ToDecimal(SV3_5)); } }
                    catch { try { QBCore.fSTprev3_05.SetValue(CList[cc], Convert.ToDecimal(SV3_5)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_06.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_6)) { QBCore.fSTprev3_06.SetValue(CList[cc], Convert.ToDecimal(SV3_6)); } }
                    catch { try { QBCore.fSTprev3_06.SetValue(CList[cc], Convert.ToDecimal(SV3_6)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_07.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_7)) { QBCore.fSTprev3_07.SetValue(CList[cc], Convert.ToDecimal(SV3_7)); } }
                    catch { try { QBCore.fSTprev3_07.SetValue(CList[cc], Convert.ToDecimal(SV3_7)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_08.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_8)) { QBCore.fSTprev3_08.SetValue(CList[cc], Convert.ToDecimal(SV3_8)); } }
                    catch { try { QBCore.fSTprev3_08.SetValue(CList[cc], Convert.ToDecimal(SV3_8)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_09.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_9)) { QBCore.fSTprev3_09.SetValue(CList[cc], Convert.ToDecimal(SV3_9)); } }
                    catch { try { QBCore.fSTprev3_09.SetValue(CList[cc], Convert.ToDecimal(SV3_9)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_10.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_10)) { QBCore.fSTprev3_10.SetValue(CList[cc], Convert.ToDecimal(SV3_10)); } }
                    catch { try { QBCore.fSTprev3_10.SetValue(CList[cc], Convert.ToDecimal(SV3_10)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_11.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_11)) { QBCore.fSTprev3_11.SetValue(CList[cc], Convert.ToDecimal(SV3_11)); } }
                    catch { try { QBCore.fSTprev3_11.SetValue(CList[cc], Convert.ToDecimal(SV3_11)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_12.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_12)) { QBCore.fSTprev3_12.SetValue(CList[cc], Convert.ToDecimal(SV3_12)); } }
                    catch { try { QBCore.fSTprev3_12.SetValue(CList[cc], Convert.ToDecimal(SV3_12)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_Total.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_Total)) { QBCore.fSTprev3_Total.SetValue(CList[cc], Convert.ToDecimal(SV3_Total)); } }
                    catch { try { QBCore.fSTprev3_Total.SetValue(CList[cc], Convert.ToDecimal(SV3_Total)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev3_YTD.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV3_YTD)) { QBCore.fSTprev3_YTD.SetValue(CList[cc], Convert.ToDecimal(SV3_YTD)); } }
                    catch { try { QBCore.fSTprev3_YTD.SetValue(CList[cc], Convert.ToDecimal(SV3_YTD)); } catch { } }

                    try { if (Convert.ToDecimal(QBCore.fSTprev2_01.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_1)) { QBCore.fSTprev2_01.SetValue(CList[cc], Convert.ToDecimal(SV2_1)); } }
                    catch { try { QBCore.fSTprev2_01.SetValue(CList[cc], Convert.ToDecimal(SV2_1)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_02.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_2)) { QBCore.fSTprev2_02.SetValue(CList[cc], Convert.ToDecimal(SV2_2)); } }
                    catch { try { QBCore.fSTprev2_02.SetValue(CList[cc], Convert.ToDecimal(SV2_2)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_03.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_3)) { QBCore.fSTprev2_03.SetValue(CList[cc], Convert.ToDecimal(SV2_3)); } }
                    catch { try { QBCore.fSTprev2_03.SetValue(CList[cc], Convert.ToDecimal(SV2_3)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_04.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_4)) { QBCore.fSTprev2_04.SetValue(CList[cc], Convert.ToDecimal(SV2_4)); } }
                    catch { try { QBCore.fSTprev2_04.SetValue(CList[cc], Convert.ToDecimal(SV2_4)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_05.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_5)) { QBCore.fSTprev2_05.SetValue(CList[cc], Convert.ToDecimal(SV2_5)); } }
                    catch { try { QBCore.fSTprev2_05.SetValue(CList[cc], Convert.ToDecimal(SV2_5)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_06.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_6)) { QBCore.fSTprev2_06.SetValue(CList[cc], Convert.ToDecimal(SV2_6)); } }
                    catch { try { QBCore.fSTprev2_06.SetValue(CList[cc], Convert.ToDecimal(SV2_6)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_07.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_7)) { QBCore.fSTprev2_07.SetValue(CList[cc], Convert.ToDecimal(SV2_7)); } }
                    catch { try { QBCore.fSTprev2_07.SetValue(CList[cc], Convert.ToDecimal(SV2_7)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_08.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_8)) { QBCore.fSTprev2_08.SetValue(CList[cc], Convert.ToDecimal(SV2_8)); } }
                    catch { try { QBCore.fSTprev2_08.SetValue(CList[cc], Convert.ToDecimal(SV2_8)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_09.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_9)) { QBCore.fSTprev2_09.SetValue(CList[cc], Convert.ToDecimal(SV2_9)); } }
                    catch { try { QBCore.fSTprev2_09.SetValue(CList[cc], Convert.ToDecimal(SV2_9)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_10.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_10)) { QBCore.fSTprev2_10.SetValue(CList[cc], Convert.ToDecimal(SV2_10)); } }
                    catch { try { QBCore.fSTprev2_10.SetValue(CList[cc], Convert.ToDecimal(SV2_10)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_11.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_11)) { QBCore.fSTprev2_11.SetValue(CList[cc], Convert.ToDecimal(SV2_11)); } }
                    catch { try { QBCore.fSTprev2_11.SetValue(CList[cc], Convert.ToDecimal(SV2_11)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_12.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_12)) { QBCore.fSTprev2_12.SetValue(CList[cc], Convert.ToDecimal(SV2_12)); } }
                    catch { try { QBCore.fSTprev2_12.SetValue(CList[cc], Convert.ToDecimal(SV2_12)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_Total.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_Total)) { QBCore.fSTprev2_Total.SetValue(CList[cc], Convert.ToDecimal(SV2_Total)); } }
                    catch { try { QBCore.fSTprev2_Total.SetValue(CList[cc], Convert.ToDecimal(SV2_Total)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev2_YTD.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV2_YTD)) { QBCore.fSTprev2_YTD.SetValue(CList[cc], Convert.ToDecimal(SV2_YTD)); } }
                    catch { try { QBCore.fSTprev2_YTD.SetValue(CList[cc], Convert.ToDecimal(SV2_YTD)); } catch { } }

                    // Last year's fields carry no digit: SV1 goes to the fSTprev_ fields.
                    try { if (Convert.ToDecimal(QBCore.fSTprev_01.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_1)) { QBCore.fSTprev_01.SetValue(CList[cc], Convert.ToDecimal(SV1_1)); } }
                    catch { try { QBCore.fSTprev_01.SetValue(CList[cc], Convert.ToDecimal(SV1_1)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_02.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_2)) { QBCore.fSTprev_02.SetValue(CList[cc], Convert.ToDecimal(SV1_2)); } }
                    catch { try { QBCore.fSTprev_02.SetValue(CList[cc], Convert.ToDecimal(SV1_2)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_03.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_3)) { QBCore.fSTprev_03.SetValue(CList[cc], Convert.ToDecimal(SV1_3)); } }
                    catch { try { QBCore.fSTprev_03.SetValue(CList[cc], Convert.ToDecimal(SV1_3)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_04.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_4)) { QBCore.fSTprev_04.SetValue(CList[cc], Convert.ToDecimal(SV1_4)); } }
                    catch { try { QBCore.fSTprev_04.SetValue(CList[cc], Convert.ToDecimal(SV1_4)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_05.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_5)) { QBCore.fSTprev_05.SetValue(CList[cc], Convert.ToDecimal(SV1_5)); } }
                    catch { try { QBCore.fSTprev_05.SetValue(CList[cc], Convert.ToDecimal(SV1_5)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_06.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_6)) { QBCore.fSTprev_06.SetValue(CList[cc], Convert.ToDecimal(SV1_6)); } }
                    catch { try { QBCore.fSTprev_06.SetValue(CList[cc], Convert.ToDecimal(SV1_6)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_07.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_7)) { QBCore.fSTprev_07.SetValue(CList[cc], Convert.ToDecimal(SV1_7)); } }
                    catch { try { QBCore.fSTprev_07.SetValue(CList[cc], Convert.ToDecimal(SV1_7)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_08.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_8)) { QBCore.fSTprev_08.SetValue(CList[cc], Convert.ToDecimal(SV1_8)); } }
                    catch { try { QBCore.fSTprev_08.SetValue(CList[cc], Convert.ToDecimal(SV1_8)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_09.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_9)) { QBCore.fSTprev_09.SetValue(CList[cc], Convert.ToDecimal(SV1_9)); } }
                    catch { try { QBCore.fSTprev_09.SetValue(CList[cc], Convert.ToDecimal(SV1_9)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_10.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_10)) { QBCore.fSTprev_10.SetValue(CList[cc], Convert.ToDecimal(SV1_10)); } }
                    catch { try { QBCore.fSTprev_10.SetValue(CList[cc], Convert.ToDecimal(SV1_10)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_11.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_11)) { QBCore.fSTprev_11.SetValue(CList[cc], Convert.ToDecimal(SV1_11)); } }
                    catch { try { QBCore.fSTprev_11.SetValue(CList[cc], Convert.ToDecimal(SV1_11)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_12.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_12)) { QBCore.fSTprev_12.SetValue(CList[cc], Convert.ToDecimal(SV1_12)); } }
                    catch { try { QBCore.fSTprev_12.SetValue(CList[cc], Convert.ToDecimal(SV1_12)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_Total.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_Total)) { QBCore.fSTprev_Total.SetValue(CList[cc], Convert.ToDecimal(SV1_Total)); } }
                    catch { try { QBCore.fSTprev_Total.SetValue(CList[cc], Convert.ToDecimal(SV1_Total)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTprev_YTD.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SV1_YTD)) { QBCore.fSTprev_YTD.SetValue(CList[cc], Convert.ToDecimal(SV1_YTD)); } }
                    catch { try { QBCore.fSTprev_YTD.SetValue(CList[cc], Convert.ToDecimal(SV1_YTD)); } catch { } }
                    // Current year: the SC1 months go to fSTcur_01 through fSTcur_12.
                    try { if (Convert.ToDecimal(QBCore.fSTcur_01.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_1)) { QBCore.fSTcur_01.SetValue(CList[cc], Convert.ToDecimal(SC1_1)); } }
                    catch { try { QBCore.fSTcur_01.SetValue(CList[cc], Convert.ToDecimal(SC1_1)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_02.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_2)) { QBCore.fSTcur_02.SetValue(CList[cc], Convert.ToDecimal(SC1_2)); } }
                    catch { try { QBCore.fSTcur_02.SetValue(CList[cc], Convert.ToDecimal(SC1_2)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_03.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_3)) { QBCore.fSTcur_03.SetValue(CList[cc], Convert.ToDecimal(SC1_3)); } }
                    catch { try { QBCore.fSTcur_03.SetValue(CList[cc], Convert.ToDecimal(SC1_3)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_04.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_4)) { QBCore.fSTcur_04.SetValue(CList[cc], Convert.ToDecimal(SC1_4)); } }
                    catch { try { QBCore.fSTcur_04.SetValue(CList[cc], Convert.ToDecimal(SC1_4)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_05.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_5)) { QBCore.fSTcur_05.SetValue(CList[cc], Convert.ToDecimal(SC1_5)); } }
                    catch { try { QBCore.fSTcur_05.SetValue(CList[cc], Convert.ToDecimal(SC1_5)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_06.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_6)) { QBCore.fSTcur_06.SetValue(CList[cc], Convert.ToDecimal(SC1_6)); } }
                    catch { try { QBCore.fSTcur_06.SetValue(CList[cc], Convert.ToDecimal(SC1_6)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_07.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_7)) { QBCore.fSTcur_07.SetValue(CList[cc], Convert.ToDecimal(SC1_7)); } }
                    catch { try { QBCore.fSTcur_07.SetValue(CList[cc], Convert.ToDecimal(SC1_7)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_08.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_8)) { QBCore.fSTcur_08.SetValue(CList[cc], Convert.ToDecimal(SC1_8)); } }
                    catch { try { QBCore.fSTcur_08.SetValue(CList[cc], Convert.ToDecimal(SC1_8)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_09.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_9)) { QBCore.fSTcur_09.SetValue(CList[cc], Convert.ToDecimal(SC1_9)); } }
                    catch { try { QBCore.fSTcur_09.SetValue(CList[cc], Convert.ToDecimal(SC1_9)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_10.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_10)) { QBCore.fSTcur_10.SetValue(CList[cc], Convert.ToDecimal(SC1_10)); } }
                    catch { try { QBCore.fSTcur_10.SetValue(CList[cc], Convert.ToDecimal(SC1_10)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_11.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_11)) { QBCore.fSTcur_11.SetValue(CList[cc], Convert.ToDecimal(SC1_11)); } }
                    catch { try { QBCore.fSTcur_11.SetValue(CList[cc], Convert.ToDecimal(SC1_11)); } catch { } }
                    try { if (Convert.ToDecimal(QBCore.fSTcur_12.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(SC1_12)) { QBCore.fSTcur_12.SetValue(CList[cc], Convert.ToDecimal(SC1_12)); } }
                    catch { try { QBCore.fSTcur_12.SetValue(CList[cc], Convert.ToDecimal(SC1_12)); } catch { } }
                    // fSTcur_YTD receives STothist, the whole current-year sum. Only the years
                    // back use the moved-date YTD rule.
                    try
                    { if (Convert.ToDecimal(QBCore.fSTcur_YTD.GetValue(CList[cc]).ToString()) != Convert.ToDecimal(STothist)) { QBCore.fSTcur_YTD.SetValue(CList[cc], Convert.ToDecimal(STothist)); } }
                    catch { try { QBCore.fSTcur_YTD.SetValue(CList[cc], Convert.ToDecimal(STothist)); } catch { } }
                    CList[cc].Update();

                }

                // Company part. An exception not caught inside ends it at the catch below, after
                // the contacts have already been written.
                try
                {
                    Guid[] complistg1 = new Guid[1];
                    // The company is taken from the first contact in CList that passes the check;
                    // only one company is handled per call.
                    for (int cc1 = 0; cc1 < CList.Count; cc1++)
                    {
                        if (CList[cc1].CompanyID.ToString() != "")
                        {
                            complistg1[0] = new Guid(CList[cc1].CompanyID.ToString());
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // The lookup asks for one ID, and only the first result is used.
                    Company CoList = actApplication.ActFramework.Companies.GetCompaniesByID(null, complistg1)[0];
                    // A null company ends the method; the contacts keep what was written above.
                    if (CoList == null) return;
                    CoList.Update();
                    // pref_CompanyLink gates both the re-linking and every company field write;
                    // without it the company only gets Update.
                    if (QBCore.pref_CompanyLink)
                    {
                        try
                        {
                            // Re-linking: every contact of the company is given the company's
                            // QuickBooks internal ID.
                            ContactList ConList = CoList.GetContacts(null);
                            string QB_Ref = "";
                            try { QB_Ref = QBCore.fdC_QBInternalID.GetValue(CoList).ToString(); } catch { }
                            // An unreadable or empty company ID skips the re-linking; the company
                            // fields are still written.
                            if (QB_Ref != "")
                            {
                                bool SkipUpdateSOManager = false;
                                for (int c1 = 0; c1 < ConList.Count; c1++)
                                {
                                    ConList[c1].Update();
                                    // A contact with a different ID is overwritten. If reading its
                                    // ID throws, the catch writes the ID as well.
                                    try { if (QBCore.fd_QBInternalID.GetValue(ConList[c1]).ToString() != QB_Ref) { QBCore.fd_QBInternalID.SetValue(ConList[c1], QB_Ref); } else { 
                                      // This runs only for the first contact that already carries
                                      // the ID. Each of its sub-entities linked to a different
                                      // number of contacts than the company has is re-linked to
                                      // all of them, e.g. an order tied to 1 of 3 contacts becomes
                                      // tied to all 3.
                                      if (SkipUpdateSOManager == false) 
                                        { 
                                            SkipUpdateSOManager = true;
                                            CustomEntityList<CustomSubEntity> SOentityListC = SOManager.GetCustomSubEntities(ConList[c1], null);
                                            for (int c2 = 0; c2 < SOentityListC.Count; c2++) { try { if (SOentityListC[c2].GetContacts(null).Count != ConList.Count) { SOentityListC[c2].SetContacts(ConList); SOentityListC[c2].Update(); } } catch { } }
                                        } }
                                    }
                                    catch { QBCore.fd_QBInternalID.SetValue(ConList[c1], QB_Ref); }
                                    ConList[c1].Update();
                                }
                            }
                        }
                        catch { }

                        #region Company Update
                        #region Company level updates
                        {
                            try
                            {
                                // The company gets the same figures as the contacts. They are
                                // drawn from the first contact's sub-entities, not summed over all
                                // the company's contacts.
                                if (LastPaymentDate != DateTime.Parse("1/1/0001"))
                                {
                                    try
                                    {
                                        QBCore.QBC_LastPaymentDate.SetValue(CoList, LastPaymentDate);
                                    }
                                    catch { }
                                    try
                                    {
                                        QBCore.QBC_LastPaymentAmount.SetValue(CoList, Convert.ToDecimal(APD_PaymentAmt));
                                    }
                                    catch { }
                                }
                            }
                            catch { }

                            try
                            {
                                // The earliest counted sale date goes to the company's first
                                // invoice date.
                                if (FirstPaymentDate != DateTime.Parse("1/1/0001"))
                                {
                                    QBCore.fdC_FirstInvoiceDate.SetValue(CoList, FirstPaymentDate);
                                } }catch { }
                            #region try to update company
                            try
                            {
                                // Recomputed the same way as for the contacts; the division itself
                                // cannot throw.
                                AvgAmtCalc = STotal / ordercount;
                            }
                            catch { }
                            try
                            {
                                // Same read, compare and write-on-difference pattern as for the
                                // contacts.
                                if (Convert.ToDecimal(QBCore.fdC_TotalBalance.GetValue(CoList).ToString()) != Convert.ToDecimal(TotalBalance)) { QBCore.fdC_TotalBalance.SetValue(CoList, Convert.ToDecimal(TotalBalance)); }
                            }
                            catch { try { QBCore.fdC_TotalBalance.SetValue(CoList, Convert.ToDecimal(TotalBalance)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.fdC_AvgSaleAmt.GetValue(CoList).ToString()) != Convert.ToDecimal(AvgAmtCalc)) { QBCore.fdC_AvgSaleAmt.SetValue(CoList, Convert.ToDecimal(AvgAmtCalc)); } }
                            catch { try { QBCore.fdC_AvgSaleAmt.SetValue(CoList, Convert.ToDecimal(AvgAmtCalc)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.fdC_TotalSales.GetValue(CoList).ToString()) != Convert.ToDecimal(STotal)) { QBCore.fdC_TotalSales.SetValue(CoList, Convert.ToDecimal(STotal)); } }
                            catch { try { QBCore.fdC_TotalSales.SetValue(CoList, Convert.ToDecimal(STotal)); } catch { } }
                            try
                            {
                                QBCore.cdLastOrderDate.SetValue(CoList, LastOrderDate);
                            }
                            catch { }
                            #endregion
                            // The company aging fields take the same five buckets, with their sum
                            // in fdC_PDT.
                            try { if (Convert.ToDecimal(QBCore.fdC_030.GetValue(CoList).ToString()) != Convert.ToDecimal(AmtH030)) { QBCore.fdC_030.SetValue(CoList, Convert.ToDecimal(AmtH030)); } }
                            catch { try { QBCore.fdC_030.SetValue(CoList, Convert.ToDecimal(AmtH030)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.fdC_3160.GetValue(CoList).ToString()) != Convert.ToDecimal(AmtH3160)) { QBCore.fdC_3160.SetValue(CoList, Convert.ToDecimal(AmtH3160)); } }
                            catch { try { QBCore.fdC_3160.SetValue(CoList, Convert.ToDecimal(AmtH3160)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.fdC_6190.GetValue(CoList).ToString()) != Convert.ToDecimal(AmtH6190)) { QBCore.fdC_6190.SetValue(CoList, Convert.ToDecimal(AmtH6190)); } }
                            catch { try { QBCore.fdC_6190.SetValue(CoList, Convert.ToDecimal(AmtH6190)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.fdC_91.GetValue(CoList).ToString()) != Convert.ToDecimal(AmtH91)) { QBCore.fdC_91.SetValue(CoList, Convert.ToDecimal(AmtH91)); } }
                            catch { try { QBCore.fdC_91.SetValue(CoList, Convert.ToDecimal(AmtH91)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.fdC_120.GetValue(CoList).ToString()) != Convert.ToDecimal(AmtH120)) { QBCore.fdC_120.SetValue(CoList, Convert.ToDecimal(AmtH120)); } }
                            catch { try { QBCore.fdC_120.SetValue(CoList, Convert.ToDecimal(AmtH120)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.fdC_PDT.GetValue(CoList).ToString()) != Convert.ToDecimal(TotalH120)) { QBCore.fdC_PDT.SetValue(CoList, Convert.ToDecimal(TotalH120)); } }
                            catch { try { QBCore.fdC_PDT.SetValue(CoList, Convert.ToDecimal(TotalH120)); } catch { } }

                            try { if (Convert.ToDecimal(QBCore.cfSTTotal.GetValue(CoList).ToString()) != Convert.ToDecimal(CompanySTTotal)) { QBCore.cfSTTotal.SetValue(CoList, Convert.ToDecimal(CompanySTTotal)); } }
                            catch { try { QBCore.cfSTTotal.SetValue(CoList, Convert.ToDecimal(CompanySTTotal)); } catch { } }
                            // The cfST fields mirror the contact fST fields bucket for bucket,
                            // from four years back to the current year.
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_01.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_1)) { QBCore.cfSTprev4_01.SetValue(CoList, Convert.ToDecimal(SV4_1)); } }
                            catch { try { QBCore.cfSTprev4_01.SetValue(CoList, Convert.ToDecimal(SV4_1)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_02.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_2)) { QBCore.cfSTprev4_02.SetValue(CoList, Convert.ToDecimal(SV4_2)); } }
                            catch { try { QBCore.cfSTprev4_02.SetValue(CoList, Convert.ToDecimal(SV4_2)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_03.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_3)) { QBCore.cfSTprev4_03.SetValue(CoList, Convert.ToDecimal(SV4_3)); } }
                            catch { try { QBCore.cfSTprev4_03.SetValue(CoList, Convert.ToDecimal(SV4_3)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_04.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_4)) { QBCore.cfSTprev4_04.SetValue(CoList, Convert.ToDecimal(SV4_4)); } }
                            catch { try { QBCore.cfSTprev4_04.SetValue(CoList, Convert.ToDecimal(SV4_4)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_05.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_5)) { QBCore.cfSTprev4_05.SetValue(CoList, Convert.ToDecimal(SV4_5)); } }
                            catch { try { QBCore.cfSTprev4_05.SetValue(CoList, Convert.ToDecimal(SV4_5)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_06.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_6)) { QBCore.cfSTprev4_06.SetValue(CoList, Convert.ToDecimal(SV4_6)); } }
                            catch { try { QBCore.cfSTprev4_06.SetValue(CoList, Convert.ToDecimal(SV4_6)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_07.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_7)) { QBCore.cfSTprev4_07.SetValue(CoList, Convert.ToDecimal(SV4_7)); } }
                            catch { try { QBCore.cfSTprev4_07.SetValue(CoList, Convert.ToDecimal(SV4_7)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_08.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_8)) { QBCore.cfSTprev4_08.SetValue(CoList, Convert.ToDecimal(SV4_8)); } }
                            catch { try { QBCore.cfSTprev4_08.SetValue(CoList, Convert.ToDecimal(SV4_8)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_09.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_9)) { QBCore.cfSTprev4_09.SetValue(CoList, Convert.ToDecimal(SV4_9)); } }
                            catch { try { QBCore.cfSTprev4_09.SetValue(CoList, Convert.ToDecimal(SV4_9)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_10.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_10)) { QBCore.cfSTprev4_10.SetValue(CoList, Convert.ToDecimal(SV4_10)); } }
                            catch { try { QBCore.cfSTprev4_10.SetValue(CoList, Convert.ToDecimal(SV4_10)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_11.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_11)) { QBCore.cfSTprev4_11.SetValue(CoList, Convert.ToDecimal(SV4_11)); } }
                            catch { try { QBCore.cfSTprev4_11.SetValue(CoList, Convert.ToDecimal(SV4_11)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_12.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_12)) { QBCore.cfSTprev4_12.SetValue(CoList, Convert.ToDecimal(SV4_12)); } }
                            catch { try { QBCore.cfSTprev4_12.SetValue(CoList, Convert.ToDecimal(SV4_12)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_Total.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_Total)) { QBCore.cfSTprev4_Total.SetValue(CoList, Convert.ToDecimal(SV4_Total)); } }
                            catch { try { QBCore.cfSTprev4_Total.SetValue(CoList, Convert.ToDecimal(SV4_Total)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev4_YTD.GetValue(CoList).ToString()) != Convert.ToDecimal(SV4_YTD)) { QBCore.cfSTprev4_YTD.SetValue(CoList, Convert.ToDecimal(SV4_YTD)); } }
                            catch { try { QBCore.cfSTprev4_YTD.SetValue(CoList, Convert.ToDecimal(SV4_YTD)); } catch { } }

                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_01.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_1)) { QBCore.cfSTprev3_01.SetValue(CoList, Convert.ToDecimal(SV3_1)); } }
                            catch { try { QBCore.cfSTprev3_01.SetValue(CoList, Convert.ToDecimal(SV3_1)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_02.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_2)) { QBCore.cfSTprev3_02.SetValue(CoList, Convert.ToDecimal(SV3_2)); } }
                            catch { try { QBCore.cfSTprev3_02.SetValue(CoList, Convert.ToDecimal(SV3_2)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_03.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_3)) { QBCore.cfSTprev3_03.SetValue(CoList, Convert.ToDecimal(SV3_3)); } }
                            catch { try { QBCore.cfSTprev3_03.SetValue(CoList, Convert.ToDecimal(SV3_3)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_04.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_4)) { QBCore.cfSTprev3_04.SetValue(CoList, Convert.ToDecimal(SV3_4)); } }
                            catch { try { QBCore.cfSTprev3_04.SetValue(CoList, Convert.ToDecimal(SV3_4)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_05.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_5)) { QBCore.cfSTprev3_05.SetValue(CoList, Convert.ToDecimal(SV3_5)); } }
                            catch { try { QBCore.cfSTprev3_05.SetValue(CoList, Convert.ToDecimal(SV3_5)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_06.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_6)) { QBCore.cfSTprev3_06.SetValue(CoList, Convert.ToDecimal(SV3_6)); } }
                            catch { try { QBCore.cfSTprev3_06.SetValue(CoList, Convert.ToDecimal(SV3_6)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_07.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_7)) { QBCore.cfSTprev3_07.SetValue(CoList, Convert.ToDecimal(SV3_7)); } }
                            catch { try { QBCore.cfSTprev3_07.SetValue(CoList, Convert.ToDecimal(SV3_7)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_08.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_8)) { QBCore.cfSTprev3_08.SetValue(CoList, Convert.ToDecimal(SV3_8)); } }
                            catch { try { QBCore.cfSTprev3_08.SetValue(CoList, Convert.ToDecimal(SV3_8)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_09.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_9)) { QBCore.cfSTprev3_09.SetValue(CoList, Convert.ToDecimal(SV3_9)); } }
                            catch { try { QBCore.cfSTprev3_09.SetValue(CoList, Convert.ToDecimal(SV3_9)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_10.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_10)) { QBCore.cfSTprev3_10.SetValue(CoList, Convert.ToDecimal(SV3_10)); } }
                            catch { try { QBCore.cfSTprev3_10.SetValue(CoList, Convert.ToDecimal(SV3_10)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_11.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_11)) { QBCore.cfSTprev3_11.SetValue(CoList, Convert.ToDecimal(SV3_11)); } }
                            catch { try { QBCore.cfSTprev3_11.SetValue(CoList, Convert.ToDecimal(SV3_11)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_12.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_12)) { QBCore.cfSTprev3_12.SetValue(CoList, Convert.ToDecimal(SV3_12)); } }
                            catch { try { QBCore.cfSTprev3_12.SetValue(CoList, Convert.ToDecimal(SV3_12)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_Total.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_Total)) { QBCore.cfSTprev3_Total.SetValue(CoList, Convert.ToDecimal(SV3_Total)); } }
                            catch { try { QBCore.cfSTprev3_Total.SetValue(CoList, Convert.ToDecimal(SV3_Total)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev3_YTD.GetValue(CoList).ToString()) != Convert.ToDecimal(SV3_YTD)) { QBCore.cfSTprev3_YTD.SetValue(CoList, Convert.ToDecimal(SV3_YTD)); } }
                            catch { try { QBCore.cfSTprev3_YTD.SetValue(CoList, Convert.ToDecimal(SV3_YTD)); } catch { } }

                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_01.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_1)) { QBCore.cfSTprev2_01.SetValue(CoList, Convert.ToDecimal(SV2_1)); } }
                            catch { try { QBCore.cfSTprev2_01.SetValue(CoList, Convert.ToDecimal(SV2_1)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_02.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_2)) { QBCore.cfSTprev2_02.SetValue(CoList, Convert.ToDecimal(SV2_2)); } }
                            catch { try { QBCore.cfSTprev2_02.SetValue(CoList, Convert.ToDecimal(SV2_2)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_03.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_3)) { QBCore.cfSTprev2_03.SetValue(CoList, Convert.ToDecimal(SV2_3)); } }
                            catch { try { QBCore.cfSTprev2_03.SetValue(CoList, Convert.ToDecimal(SV2_3)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_04.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_4)) { QBCore.cfSTprev2_04.SetValue(CoList, Convert.ToDecimal(SV2_4)); } }
                            catch { try { QBCore.cfSTprev2_04.SetValue(CoList, Convert.ToDecimal(SV2_4)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_05.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_5)) { QBCore.cfSTprev2_05.SetValue(CoList, Convert.ToDecimal(SV2_5)); } }
                            catch { try { QBCore.cfSTprev2_05.SetValue(CoList, Convert.ToDecimal(SV2_5)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_06.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_6)) { QBCore.cfSTprev2_06.SetValue(CoList, Convert.ToDecimal(SV2_6)); } }
                            catch { try { QBCore.cfSTprev2_06.SetValue(CoList, Convert.ToDecimal(SV2_6)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_07.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_7)) { QBCore.cfSTprev2_07.SetValue(CoList, Convert.ToDecimal(SV2_7)); } }
                            catch { try { QBCore.cfSTprev2_07.SetValue(CoList, Convert.ToDecimal(SV2_7)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_08.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_8)) { QBCore.cfSTprev2_08.SetValue(CoList, Convert.ToDecimal(SV2_8)); } }
                            catch { try { QBCore.cfSTprev2_08.SetValue(CoList, Convert.ToDecimal(SV2_8)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_09.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_9)) { QBCore.cfSTprev2_09.SetValue(CoList, Convert.ToDecimal(SV2_9)); } }
                            catch { try { QBCore.cfSTprev2_09.SetValue(CoList, Convert.ToDecimal(SV2_9)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_10.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_10)) { QBCore.cfSTprev2_10.SetValue(CoList, Convert.ToDecimal(SV2_10)); } }
                            catch { try { QBCore.cfSTprev2_10.SetValue(CoList, Convert.ToDecimal(SV2_10)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_11.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_11)) { QBCore.cfSTprev2_11.SetValue(CoList, Convert.ToDecimal(SV2_11)); } }
                            catch { try { QBCore.cfSTprev2_11.SetValue(CoList, Convert.ToDecimal(SV2_11)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_12.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_12)) { QBCore.cfSTprev2_12.SetValue(CoList, Convert.ToDecimal(SV2_12)); } }
                            catch { try { QBCore.cfSTprev2_12.SetValue(CoList, Convert.ToDecimal(SV2_12)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_Total.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_Total)) { QBCore.cfSTprev2_Total.SetValue(CoList, Convert.ToDecimal(SV2_Total)); } }
                            catch { try { QBCore.cfSTprev2_Total.SetValue(CoList, Convert.ToDecimal(SV2_Total)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev2_YTD.GetValue(CoList).ToString()) != Convert.ToDecimal(SV2_YTD)) { QBCore.cfSTprev2_YTD.SetValue(CoList, Convert.ToDecimal(SV2_YTD)); } }
                            catch { try { QBCore.cfSTprev2_YTD.SetValue(CoList, Convert.ToDecimal(SV2_YTD)); } catch { } }

                            try { if (Convert.ToDecimal(QBCore.cfSTprev_01.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_1)) { QBCore.cfSTprev_01.SetValue(CoList, Convert.ToDecimal(SV1_1)); } }
                            catch { try { QBCore.cfSTprev_01.SetValue(CoList, Convert.ToDecimal(SV1_1)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_02.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_2)) { QBCore.cfSTprev_02.SetValue(CoList, Convert.ToDecimal(SV1_2)); } }
                            catch { try { QBCore.cfSTprev_02.SetValue(CoList, Convert.ToDecimal(SV1_2)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_03.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_3)) { QBCore.cfSTprev_03.SetValue(CoList, Convert.ToDecimal(SV1_3)); } }
                            catch { try { QBCore.cfSTprev_03.SetValue(CoList, Convert.ToDecimal(SV1_3)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_04.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_4)) { QBCore.cfSTprev_04.SetValue(CoList, Convert.ToDecimal(SV1_4)); } }
                            catch { try { QBCore.cfSTprev_04.SetValue(CoList, Convert.ToDecimal(SV1_4)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_05.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_5)) { QBCore.cfSTprev_05.SetValue(CoList, Convert.ToDecimal(SV1_5)); } }
                            catch { try { QBCore.cfSTprev_05.SetValue(CoList, Convert.ToDecimal(SV1_5)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_06.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_6)) { QBCore.cfSTprev_06.SetValue(CoList, Convert.ToDecimal(SV1_6)); } }
                            catch { try { QBCore.cfSTprev_06.SetValue(CoList, Convert.ToDecimal(SV1_6)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_07.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_7)) { QBCore.cfSTprev_07.SetValue(CoList, Convert.ToDecimal(SV1_7)); } }
                            catch { try { QBCore.cfSTprev_07.SetValue(CoList, Convert.ToDecimal(SV1_7)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_08.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_8)) { QBCore.cfSTprev_08.SetValue(CoList, Convert.ToDecimal(SV1_8)); } }
                            catch { try { QBCore.cfSTprev_08.SetValue(CoList, Convert.ToDecimal(SV1_8)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_09.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_9)) { QBCore.cfSTprev_09.SetValue(CoList, Convert.ToDecimal(SV1_9)); } }
                            catch { try { QBCore.cfSTprev_09.SetValue(CoList, Convert.ToDecimal(SV1_9)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_10.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_10)) { QBCore.cfSTprev_10.SetValue(CoList, Convert.ToDecimal(SV1_10)); } }
                            catch { try { QBCore.cfSTprev_10.SetValue(CoList, Convert.ToDecimal(SV1_10)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_11.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_11)) { QBCore.cfSTprev_11.SetValue(CoList, Convert.ToDecimal(SV1_11)); } }
                            catch { try { QBCore.cfSTprev_11.SetValue(CoList, Convert.ToDecimal(SV1_11)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_12.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_12)) { QBCore.cfSTprev_12.SetValue(CoList, Convert.ToDecimal(SV1_12)); } }
                            catch { try { QBCore.cfSTprev_12.SetValue(CoList, Convert.ToDecimal(SV1_12)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_Total.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_Total)) { QBCore.cfSTprev_Total.SetValue(CoList, Convert.ToDecimal(SV1_Total)); } }
                            catch { try { QBCore.cfSTprev_Total.SetValue(CoList, Convert.ToDecimal(SV1_Total)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTprev_YTD.GetValue(CoList).ToString()) != Convert.ToDecimal(SV1_YTD)) { QBCore.cfSTprev_YTD.SetValue(CoList, Convert.ToDecimal(SV1_YTD)); } }
                            catch { try { QBCore.cfSTprev_YTD.SetValue(CoList, Convert.ToDecimal(SV1_YTD)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_01.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_1)) { QBCore.cfSTcur_01.SetValue(CoList, Convert.ToDecimal(SC1_1)); } }
                            catch { try { QBCore.cfSTcur_01.SetValue(CoList, Convert.ToDecimal(SC1_1)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_02.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_2)) { QBCore.cfSTcur_02.SetValue(CoList, Convert.ToDecimal(SC1_2)); } }
                            catch { try { QBCore.cfSTcur_02.SetValue(CoList, Convert.ToDecimal(SC1_2)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_03.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_3)) { QBCore.cfSTcur_03.SetValue(CoList, Convert.ToDecimal(SC1_3)); } }
                            catch { try { QBCore.cfSTcur_03.SetValue(CoList, Convert.ToDecimal(SC1_3)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_04.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_4)) { QBCore.cfSTcur_04.SetValue(CoList, Convert.ToDecimal(SC1_4)); } }
                            catch { try { QBCore.cfSTcur_04.SetValue(CoList, Convert.ToDecimal(SC1_4)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_05.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_5)) { QBCore.cfSTcur_05.SetValue(CoList, Convert.ToDecimal(SC1_5)); } }
                            catch { try { QBCore.cfSTcur_05.SetValue(CoList, Convert.ToDecimal(SC1_5)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_06.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_6)) { QBCore.cfSTcur_06.SetValue(CoList, Convert.ToDecimal(SC1_6)); } }
                            catch { try { QBCore.cfSTcur_06.SetValue(CoList, Convert.ToDecimal(SC1_6)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_07.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_7)) { QBCore.cfSTcur_07.SetValue(CoList, Convert.ToDecimal(SC1_7)); } }
                            catch { try { QBCore.cfSTcur_07.SetValue(CoList, Convert.ToDecimal(SC1_7)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_08.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_8)) { QBCore.cfSTcur_08.SetValue(CoList, Convert.ToDecimal(SC1_8)); } }
                            catch { try { QBCore.cfSTcur_08.SetValue(CoList, Convert.ToDecimal(SC1_8)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_09.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_9)) { QBCore.cfSTcur_09.SetValue(CoList, Convert.ToDecimal(SC1_9)); } }
                            catch { try { QBCore.cfSTcur_09.SetValue(CoList, Convert.ToDecimal(SC1_9)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_10.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_10)) { QBCore.cfSTcur_10.SetValue(CoList, Convert.ToDecimal(SC1_10)); } }
                            catch { try { QBCore.cfSTcur_10.SetValue(CoList, Convert.ToDecimal(SC1_10)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_11.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_11)) { QBCore.cfSTcur_11.SetValue(CoList, Convert.ToDecimal(SC1_11)); } }
                            catch { try { QBCore.cfSTcur_11.SetValue(CoList, Convert.ToDecimal(SC1_11)); } catch { } }
                            try { if (Convert.ToDecimal(QBCore.cfSTcur_12.GetValue(CoList).ToString()) != Convert.ToDecimal(SC1_12)) { QBCore.cfSTcur_12.SetValue(CoList, Convert.ToDecimal(SC1_12)); } }
                            catch { try { QBCore.cfSTcur_12.SetValue(CoList, Convert.ToDecimal(SC1_12)); } catch { } }
                            // The company's current-year YTD field also receives STothist.
                            try
                            { if (Convert.ToDecimal(QBCore.cfSTcur_YTD.GetValue(CoList).ToString()) != Convert.ToDecimal(STothist)) { QBCore.cfSTcur_YTD.SetValue(CoList, Convert.ToDecimal(STothist)); } }
                            catch { try { QBCore.cfSTcur_YTD.SetValue(CoList, Convert.ToDecimal(STothist)); } catch { } }
                        }
                        #endregion

                        // The company is updated once, after all its field writes.
                        try { CoList.Update(); } catch { }
                        #endregion
                    }
                }
                catch { }
                #endregion
            }
            catch { }
        }
    }
}
