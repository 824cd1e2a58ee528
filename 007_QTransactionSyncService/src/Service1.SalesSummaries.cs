/*
 * Rolls the transaction sub-entities of the first contact in a list up into sales, balance and
 * aging figures. It then writes those figures to every contact in the list and, when isQBConnected
 * is set, to the company those contacts belong to. One pass over the entities fills local
 * accumulators: lifetime sales, monthly sales for the current year and the four before it,
 * year-to-date comparisons, 7/14/30/60-day totals, open balances split into due-date aging
 * buckets, and first, last and latest-credit dates. The write phase reads each stored field,
 * compares it as a decimal with the computed value and sets it only when they differ, falling back
 * to an unconditional set when the stored value can't be read. Catch-all blocks wrap almost every
 * step, so a missing field, unreadable value or failed lookup skips that step silently instead of
 * ending the run.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using Keystroke.InteropQBFC8;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Aggregates the sub-entities that manager returns for contacts[0] and copies the results
        /// to each contact in contacts and to one company. contacts must hold at least one entry:
        /// an empty list throws when contacts[0] is first read inside the outer try, and nothing is
        /// written. The method returns nothing and reports no failure to its caller, apart from
        /// what the three field lookups just below may throw.
        /// </summary>
        void UpdateContactSalesSummaries(Act.Framework.CustomEntities.CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> manager, Act.Framework.Contacts.ContactList contacts)
        {
            // These three lookups sit outside every try block, so an exception from
            // FindContactField or FindCompanyField here reaches the caller. The contact field and
            // the company field on the next line are found with the same resource string, and both
            // later receive dblBalance.
            Act.Framework.Contacts.ContactFieldDescriptor fieldDescriptorBalance = FindContactField(LocalizedStrings.StringResourceLookup.GetString(16868));
            Act.Framework.Companies.CompanyFieldDescriptor fieldDescriptorCompanyQIwC = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(16868));
            // The company field found here supplies the match value that is copied onto each of
            // the company's contacts near the end; when it is empty or can't be read, that linking
            // step is skipped.
            Act.Framework.Companies.CompanyFieldDescriptor fieldDescriptorCompanyMatch = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(6722));
            // Monthly sales for the calendar year before the current one, chosen by dtDate.Year ==
            // DateTime.Now.Year - 1. Each of these twelve values goes to one contact field and one
            // company field. A value of zero is written as well, so a month with no sales clears
            // any figure left from an earlier run.
            double dblcv_Jan = 0;
            double dblcv_Feb = 0;
            double dblcv_Mar = 0;
            double dblcv_April = 0;
            double dblcv_May = 0;
            double dblcv_June = 0;
            double dblcv_July = 0;
            double dblcv_Aug = 0;
            double dblcv_Sep = 0;
            double dblcv_Oct = 0;
            double dblcv_Nov = 0;
            double dblcv_Dec = 0;

            // Monthly sales for DateTime.Now.Year - 2; a sale in month m of that year adds to the
            // matching dblcw_ variable and to dblcw_Total.
            double dblcw_Jan = 0;
            double dblcw_Feb = 0;
            double dblcw_Mar = 0;
            double dblcw_April = 0;
            double dblcw_May = 0;
            double dblcw_June = 0;
            double dblcw_July = 0;
            double dblcw_Aug = 0;
            double dblcw_Sep = 0;
            double dblcw_Oct = 0;
            double dblcw_Nov = 0;
            double dblcw_Dec = 0;

            // Monthly sales for DateTime.Now.Year - 3.
            double dblcx_Jan = 0;
            double dblcx_Feb = 0;
            double dblcx_Mar = 0;
            double dblcx_April = 0;
            double dblcx_May = 0;
            double dblcx_June = 0;
            double dblcx_July = 0;
            double dblcx_Aug = 0;
            double dblcx_Sep = 0;
            double dblcx_Oct = 0;
            double dblcx_Nov = 0;
            double dblcx_Dec = 0;

            // Monthly sales for DateTime.Now.Year - 4. Sales older than this reach only the
            // lifetime total and, if recent enough, the day windows, never a month variable.
            double dblcy_Jan = 0;
            double dblcy_Feb = 0;
            double dblcy_Mar = 0;
            double dblcy_April = 0;
            double dblcy_May = 0;
            double dblcy_June = 0;
            double dblcy_July = 0;
            double dblcy_Aug = 0;
            double dblcy_Sep = 0;
            double dblcy_Oct = 0;
            double dblcy_Nov = 0;
            double dblcy_Dec = 0;

            // Monthly sales for the current calendar year. Only year and month are compared, so an
            // entity dated later this year also adds to its month here.
            double dblcz_Jan = 0;
            double dblcz_Feb = 0;
            double dblcz_Mar = 0;
            double dblcz_April = 0;
            double dblcz_May = 0;
            double dblcz_June = 0;
            double dblcz_July = 0;
            double dblcz_Aug = 0;
            double dblcz_Sep = 0;
            double dblcz_Oct = 0;
            double dblcz_Nov = 0;
            double dblcz_Dec = 0;

            // Yearly totals. The same amount is added to a total and to exactly one of its twelve
            // months, so each total equals the sum of its months. Example: 40 in March and 60 in
            // May of the previous year give dblcv_Total 100.
            double dblcv_Total = 0;
            double dblcw_Total = 0;
            double dblcx_Total = 0;
            double dblcy_Total = 0;
            double dblcz_Total = 0;
            // Year-to-date sums for one to four years back: an entity counts when its date, moved
            // forward by that many years, falls in the current year and not after now. The current
            // year has no such variable.
            double dblcv_ToDate = 0;
            double dblcw_ToDate = 0;
            double dblcx_ToDate = 0;
            double dblcy_ToDate = 0;
            double dblCompanyBalanceDue = 0;


            // Earliest and latest dates of counted entities (Invoice, SalesReceipt, CreditMemo).
            // dtlastTransaction, with a lower-case l, differs from dtLastTransaction below only in
            // that letter; this one is set for every counted entity, the other only by credits.
            DateTime dtfirstTransaction;
            DateTime dtlastTransaction;
            // Count of entities that passed the type and active filters, used as the divisor of
            // the average sale. It is incremented before the amount is parsed, so an entity whose
            // amount fails to parse is counted but adds nothing to the sales totals.
            int intTransactionCount = 0;
            // Date and amount of the newest CreditCardCredit or CreditMemo that beats the
            // contact's stored last-transaction date. The 1/1/1900 value marks not set; that
            // string parses the same whether the culture puts the month or the day first.
            double dblLastTransaction = 0;
            DateTime dtLastTransaction = DateTime.Parse("1/1/1900");
            // Descriptors for the 7-, 14-, 30- and 60-day sales fields. A null descriptor both
            // skips accumulation for that window and makes the later write fail silently.
            Act.Framework.Contacts.ContactFieldDescriptor sevendayComparison = null;
            Act.Framework.Contacts.ContactFieldDescriptor fourteendayComparison = null;
            Act.Framework.Contacts.ContactFieldDescriptor thirtydayComparison = null;
            Act.Framework.Contacts.ContactFieldDescriptor sixtydayComparison = null;
            // The four lookups share one try, so if an earlier lookup throws, the later ones are
            // never attempted and stay null; one failing lookup can switch off several windows.
            try
            {
                sevendayComparison = FindContactField(LocalizedStrings.StringResourceLookup.GetString(20038));
                fourteendayComparison = FindContactField(LocalizedStrings.StringResourceLookup.GetString(20064));
                thirtydayComparison = FindContactField(LocalizedStrings.StringResourceLookup.GetString(20092));
                sixtydayComparison = FindContactField(LocalizedStrings.StringResourceLookup.GetString(20120));
            }
            catch
            {

            }
            // Everything from here to the end of the method sits in this try. An exception no
            // inner block catches ends the method, keeping whatever writes were already made.
            try
            {
                // Only the first contact's sub-entities feed the totals; the other contacts in the
                // list receive the same figures without their own entities being read. The second
                // argument is passed as null.
                Act.Framework.CustomEntities.CustomEntityList<Act.Framework.CustomEntities.CustomSubEntity> customSubEntities = manager.GetCustomSubEntities(contacts[0],null);
                // With no entities the method returns before touching any field, so values stored
                // by an earlier run stay as they were.
                if (customSubEntities.Count < 1)
                    return;
                // Both dates start at the marker, so the first counted entity sets both of them.
                dtlastTransaction = DateTime.Parse("1/1/1900");
                dtfirstTransaction = DateTime.Parse("1/1/1900");

                // Aging buckets for non-zero remaining balances, chosen by how far the due date
                // lies before now. dblCurrent covers due dates from just after 31 days ago up to
                // now; a balance due in the future falls into none of them.
                double dbl_30to60 = 0;
                double dbl_60to90 = 0;
                double dbl_90to120 = 0;
                double dbl_120Plus = 0;
                double dblCurrent = 0;
                // dblBalance adds every readable remaining balance, including CreditCardCredit
                // ones, while the open-invoice figure written later is the sum of the five
                // buckets. Example: 100 due 40 days ago and 50 due in 10 days give dblBalance 150
                // but a bucket sum of 100, all in dbl_30to60.
                double dblOpenInvoices = 0;
                // Windowed sales totals, each filled only when its descriptor was found.
                double dblLastWeekTotal = 0;
                double dblLast2WeekTotal = 0;
                double dblLast30DayTotal = 0;
                double dblLast60DayTotal = 0;
                double dblBalance = 0;
                // dblSalesTotal is the lifetime sum of the per-entity sale amount with no year
                // limit; dblAverageSale is that sum divided by intTransactionCount.
                double dblSalesTotal = 0;
                double dblAverageSale = 0;
                // Assigned after the loop from the first contact's company ID; a failed lookup
                // leaves it null.
                Act.Framework.Companies.Company company = null;
                // Each pass has its own catch-all, so a malformed entity is dropped without
                // stopping the loop. Entity order changes no total; it only decides which of two
                // credits with the same date wins dtLastTransaction, since only a strictly later
                // date replaces it.
                for (int i = 0; i < customSubEntities.Count; i++)
                {

                    try
                    {
                        // The Type field is read and turned into a string; if it is missing, this
                        // pass's catch drops the entity. The comparisons below match exact,
                        // case-sensitive strings.
                        string strTransactionType = customSubEntities[i].Fields[qb_s_Type, true].ToString();
                        // CreditCardCredit entities add to dblBalance and may become the last
                        // transaction; the continue at the end of this branch keeps them out of
                        // the count, sales totals, day windows, year buckets and aging buckets.
                        if (strTransactionType == "CreditCardCredit")
                        {
                            try
                            {
                                // The credit's remaining balance is added as stored, with no
                                // change of sign; an unreadable value adds nothing.
                                dblBalance += Convert.ToDouble(customSubEntities[i].Fields[qb_s_BalanceRemaining, true].ToString());
                            }
                            catch
                            {

                            }
                            try
                            {
                                // dtCCLD receives the last-transaction date already stored on
                                // contacts[0].
                                DateTime dtCCLD = DateTime.Parse("1/1/1900");
                                bool booliserror = false;
                                // Once an earlier credit has set dtLastTransaction, later credits
                                // are compared only with it, not with the stored contact date.
                                // Example: with a credit from 20 days ago already taken, a credit
                                // from 10 days ago replaces it and one from 30 days ago does not.
                                if (dtLastTransaction != DateTime.Parse("1/1/1900"))
                                {
                                    // Date and amount are parsed by separate calls; if the date
                                    // parses and the amount throws, dtLastTransaction has already
                                    // moved while dblLastTransaction keeps the earlier amount.
                                    if(dtLastTransaction < Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString()))
                                    {
                                        dtLastTransaction = Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString());
                                        dblLastTransaction = Convert.ToDouble(customSubEntities[i].Fields[qb_s_Amount, true].ToString());
                                    }
                                    
                                    // Skips to the next entity directly from inside the try; the
                                    // catch below is not involved.
                                    continue;
                                }
                                
                                // The contact's stored date is the baseline: with no credit taken
                                // yet, a credit is taken only when strictly newer than the date
                                // the contact already shows.
                                try
                                {
                                    dtCCLD = Convert.ToDateTime(contact_QboLastTransactionDate.GetValue(contacts[0]).ToString());
                                }
                                catch
                                {
                                    booliserror = true;
                                }
                                // Stored date readable: the credit is taken only if it is newer.
                                // If it is not, dtLastTransaction stays at the marker, so the next
                                // credit reads the stored date again and is tested the same way.
                                if (booliserror == false)
                                {
                                    if (dtCCLD < Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString()))
                                    {
                                        dtLastTransaction = Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString());
                                        dblLastTransaction = Convert.ToDouble(customSubEntities[i].Fields[qb_s_Amount, true].ToString());
                                    }
                                    continue;
                                }
                                else
                                {
                                    // Stored date missing or unreadable: the first credit reaching
                                    // here is taken with no comparison, and later credits then
                                    // compete with it through the branch above.
                                    try
                                    {
                                        // Date and amount sit in separate try blocks so that a
                                        // failure parsing one does not stop the other.
                                        dtLastTransaction = Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString());
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        dblLastTransaction = Convert.ToDouble(customSubEntities[i].Fields[qb_s_Amount, true].ToString());
                                    }
                                    catch
                                    {

                                    }
                                }

                            }
                            catch
                            {

                            }
                            // Ends this entity's handling whichever path ran above.
                            continue;
                        }
                        // Date and due date are parsed before the type filter. If the date is
                        // missing or unreadable, the outer catch drops the entity entirely, so it
                        // reaches no count, total or bucket. A missing due date puts the balance in
                        // no aging bucket.
                        DateTime dtDate = Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString());
                        // DateTime.MaxValue lies after any DateTime.Now, and every aging range
                        // ends at or before now, so an unreadable due date keeps the balance out
                        // of all five buckets.
                        DateTime dtDueDate = DateTime.MaxValue;
                        try { dtDueDate = Convert.ToDateTime(customSubEntities[i].Fields[qb_s_DueDate, true].ToString()); } catch { }
                        // An empty string is the fallback when the active flag can't be read, and
                        // only the exact string "0" excludes an entity, so an entity without the
                        // flag is counted.
                        string strIsActive = "";
                        try
                        {
                            strIsActive = customSubEntities[i].Fields[qb_d_isActive, true].ToString();
                        }
                        catch
                        {

                        }
                        // Only these three types reach the totals; any other type value is skipped
                        // here without touching any figure.
                        if (strTransactionType == "Invoice" || strTransactionType == "SalesReceipt" || strTransactionType == "CreditMemo")
                        {
                            // PendingInvoice lets inactive entities back in: when it is true, an
                            // entity flagged "0" is counted like any other.
                            if (strIsActive == "0" && PendingInvoice == false)
                                continue;
                            else
                            {
                                intTransactionCount++;
                            }
                        }
                        else
                            continue;

                        // CreditMemo entities also compete for the last-transaction date and
                        // amount by the same rules as card credits, but unlike them they then go
                        // on to the totals below.
                        if (strTransactionType == "CreditMemo")
                        {

                            // booliserror sits outside the try so the else branch can see it;
                            // boolstop stands in for the continue statements of the card-credit
                            // branch, so that the memo still reaches the totals.
                            bool booliserror = false;
                            try
                            {
                                DateTime dtCCLD = DateTime.Parse("1/1/1900");
                                bool boolstop = false;
                                // A credit has already set the last transaction: compare with it
                                // and skip the stored-date check.
                                if (dtLastTransaction != DateTime.Parse("1/1/1900"))
                                {
                                    if (dtLastTransaction < Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString()))
                                    {
                                        dtLastTransaction = Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString());
                                        dblLastTransaction = Convert.ToDouble(customSubEntities[i].Fields[qb_s_Amount, true].ToString());
                                    }
                                    boolstop = true;   
                                }
                                // Reached only while dtLastTransaction is still the marker.
                                if (boolstop == false)
                                {
                                    try
                                    {
                                        // An empty or non-date stored value throws and sends the
                                        // memo to the else branch below.
                                        dtCCLD = Convert.ToDateTime(contact_QboLastTransactionDate.GetValue(contacts[0]).ToString());
                                    }
                                    catch
                                    {
                                        booliserror = true;
                                    }
                                    // Stored date readable: the memo replaces the last transaction
                                    // only when strictly newer than it.
                                    if (booliserror == false)
                                    {
                                        if (dtCCLD < Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString()))
                                        {
                                            dtLastTransaction = Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString());
                                            dblLastTransaction = Convert.ToDouble(customSubEntities[i].Fields[qb_s_Amount, true].ToString());
                                        }
                                        boolstop = true;
                                    }
                                    else
                                    {
                                        // Always true at this point, since this branch is entered
                                        // only with boolstop false.
                                        if (boolstop == false)
                                        {
                                            try
                                            {
                                                dtLastTransaction = Convert.ToDateTime(customSubEntities[i].Fields[qb_s_Date, true].ToString());
                                            }
                                            catch
                                            {

                                            }
                                            try
                                            {
                                                dblLastTransaction = Convert.ToDouble(customSubEntities[i].Fields[qb_s_Amount, true].ToString());
                                            }
                                            catch
                                            {

                                            }
                                            // This continue skips everything below: the memo was
                                            // already counted in intTransactionCount but adds
                                            // nothing to the dates, sales totals, balance or
                                            // buckets. It is taken only when the stored date is
                                            // unreadable and no credit has set dtLastTransaction
                                            // yet.
                                            continue;
                                        }
                                    }
                                }

                            }
                            catch
                            {
                            }

                        }

                        // dtlastTransaction is the latest dated counted entity; it later goes to
                        // the last-sale fields, not to the last-transaction fields.
                        if (dtDate > dtlastTransaction)
                        {
                            dtlastTransaction = dtDate;
                        }

                        // The marker check lets the first counted entity set the earliest date;
                        // the next check then keeps the smaller of the two.
                        if (dtfirstTransaction == DateTime.Parse("1/1/1900"))
                            dtfirstTransaction = dtDate;
                        if (dtfirstTransaction > dtDate)
                            dtfirstTransaction = dtDate;
                        // dblSalesTax holds the sale amount that every total below uses, despite
                        // its name. With IncludeSalesTax it is the stored Amount as is; with
                        // SalesTotalBypass it is whatever SalesTotalMod returns; otherwise it is
                        // Amount minus SalesTax.
                        double dblSalesTax = 0;
                        if (IncludeSalesTax == true)
                        {
                            // An unreadable Amount throws to this pass's catch after the count and
                            // the first and last dates have already been updated.
                            dblSalesTax = Convert.ToDouble(customSubEntities[i].Fields[qb_s_Amount, true].ToString());
                        }
                        else
                        {
                            if (SalesTotalBypass)
                            {
                                // SalesTotalMod receives the whole entity, and its result is used
                                // with no further adjustment here.
                                dblSalesTax = SalesTotalMod(customSubEntities[i]);
                            }
                            else
                            {
                                // Example: Amount 108 and SalesTax 8 give 100; a missing or
                                // unreadable SalesTax subtracts 0, so 108 is used.
                                dblSalesTax = Convert.ToDouble(customSubEntities[i].Fields[qb_s_Amount, true].ToString());
                                double dblTaxAmount = 0;
                                try
                                {
                                    dblTaxAmount = Convert.ToDouble(customSubEntities[i].Fields[qb_s_SalesTax, true].ToString());
                                }
                                catch
                                {

                                }
                                // Amounts are added as stored, so a memo stored with a negative
                                // amount lowers every total it reaches.
                                dblSalesTax -= dblTaxAmount;
                            }
                            
                        }
                        // An entity whose BalanceRemaining fails to parse counts a balance of 0.
                        dblSalesTotal += dblSalesTax;
                        // The same remaining balance goes into dblOpenInvoices and dblBalance and
                        // then into at most one aging bucket below.
                        double dblBalanceRemaining = 0;
                        try { dblBalanceRemaining = Convert.ToDouble(customSubEntities[i].Fields[qb_s_BalanceRemaining, true].ToString()); } catch { }
                        dblOpenInvoices += dblBalanceRemaining;
                        dblBalance += dblBalanceRemaining;
                        // The if covers the whole try statement after it. The window keeps the
                        // current time of day: a sale stored at midnight six calendar days ago is
                        // earlier than now minus 6 days, so in practice today and the five days
                        // before it count.
                        if(sevendayComparison != null)
                        try
                        {
                            if(dtDate >= DateTime.Now.AddDays(-6))
                            dblLastWeekTotal += dblSalesTax;
                        }
                        catch
                        {
                        }
                        
                        // Fourteen-day window with the same rule. Example at noon: a sale stored
                        // at midnight 13 days ago is excluded, one 12 days ago is included.
                        if(fourteendayComparison != null)
                        try
                        {
                            if(dtDate >= DateTime.Now.AddDays(-13))
                            dblLast2WeekTotal += dblSalesTax;
                        }
                        catch
                        {
                        }
                        // Thirty-day window: dtDate on or after now minus 29 days.
                        if (thirtydayComparison != null)
                        try
                        {
                            if(dtDate >= DateTime.Now.AddDays(-29))
                            dblLast30DayTotal += dblSalesTax;
                        }
                        catch
                        {
                        }
                        // Sixty-day window: dtDate on or after now minus 59 days. The windows
                        // overlap, so a sale from two days ago adds to all four.
                        if (sixtydayComparison != null)
                        try
                        {
                            if(dtDate >= DateTime.Now.AddDays(-59))
                            dblLast60DayTotal += dblSalesTax;
                        }
                        catch
                        {
                        }
                        // Year-to-date comparison one year back: the sale's date is moved forward
                        // one year and counts if the result lies in the current year and not after
                        // now. Example: if today is in June, a sale from May of last year counts,
                        // one from July of last year does not, and one from two years ago lands in
                        // last year and fails the year test.
                        try
                        {
                            // AddYears keeps month and day and turns 29 February into 28 February
                            // when the target year is not a leap year.
                            DateTime dtJan = dtDate.AddYears(1);
                            if(dtJan <= DateTime.Now && dtJan.Year == DateTime.Now.Year)
                            dblcv_ToDate += dblSalesTax;
                        }
                        catch
                        {
                        }
                        // Two-year shift: picks sales from DateTime.Now.Year - 2 up to today's
                        // month and day, the same year the dblcw_ month variables cover.
                        try
                        {
                            DateTime dtJan = dtDate.AddYears(2);
                            if(dtJan <= DateTime.Now && dtJan.Year == DateTime.Now.Year)
                            dblcw_ToDate += dblSalesTax;
                        }
                        catch
                        {
                        }
                        // Three-year shift, matching the dblcx_ year.
                        try
                        {
                            DateTime dtJan = dtDate.AddYears(3);
                            if(dtJan <= DateTime.Now && dtJan.Year == DateTime.Now.Year)
                            dblcx_ToDate += dblSalesTax;
                        }
                        catch
                        {
                        }
                        // Four-year shift, matching the dblcy_ year; no shift is tried for the
                        // current year.
                        try
                        {
                            DateTime dtJan = dtDate.AddYears(4);
                            if(dtJan <= DateTime.Now && dtJan.Year == DateTime.Now.Year)
                            dblcy_ToDate += dblSalesTax;
                        }
                        catch
                        {
                        }

                        // Zero balances are skipped; any other balance, negative ones included,
                        // goes to the first range its due date fits. Ranges: on or before now
                        // minus 120 days; then up to now minus 91; then up to now minus 61; then
                        // up to now minus 31; then up to now. Example: due 45 days ago fits the
                        // fourth range and adds to dbl_30to60; due exactly 91 days ago adds to
                        // dbl_90to120.
                        try
                        {
                            if (dblBalanceRemaining != 0)
                            {
                                if (dtDueDate <= DateTime.Now.AddDays(-120))
                                    dbl_120Plus += dblBalanceRemaining;
                                else if (DateTime.Now.AddDays(-120) < dtDueDate && dtDueDate <= DateTime.Now.AddDays(-91))
                                    dbl_90to120 += dblBalanceRemaining;
                                else if (DateTime.Now.AddDays(-91) < dtDueDate && dtDueDate <= DateTime.Now.AddDays(-61))
                                    dbl_60to90 += dblBalanceRemaining;
                                else if (DateTime.Now.AddDays(-61) < dtDueDate && dtDueDate <= DateTime.Now.AddDays(-31))
                                    dbl_30to60 += dblBalanceRemaining;
                                else if (DateTime.Now.AddDays(-31) < dtDueDate && dtDueDate <= DateTime.Now)
                                    dblCurrent += dblBalanceRemaining;
                            }
                        }
                        catch
                        {

                        }


                        // Only the calendar year of dtDate is compared with the current year. Each
                        // entity adds to at most one yearly total and one month; entities more
                        // than four years old or dated in a future year reach neither.
                        if (dtDate.Year == DateTime.Now.Year)
                        {
                            // Current-year entity: its amount goes to dblcz_Total and to the month
                            // chosen by dtDate.Month.
                            dblcz_Total += dblSalesTax;
                            // Month runs 1 to 12, so exactly one branch matches; a date in March,
                            // for example, adds to dblcz_Mar.
                            if (dtDate.Month == 1)
                                dblcz_Jan += dblSalesTax;
                            else if (dtDate.Month == 2)
                                dblcz_Feb += dblSalesTax;
                            else if (dtDate.Month == 3)
                                dblcz_Mar += dblSalesTax;
                            else if (dtDate.Month == 4)
                                dblcz_April += dblSalesTax;
                            else if (dtDate.Month == 5)
                                dblcz_May += dblSalesTax;
                            else if (dtDate.Month == 6)
                                dblcz_June += dblSalesTax;
                            else if (dtDate.Month == 7)
                                dblcz_July += dblSalesTax;
                            else if (dtDate.Month == 8)
                                dblcz_Aug += dblSalesTax;
                            else if (dtDate.Month == 9)
                                dblcz_Sep += dblSalesTax;
                            else if (dtDate.Month == 10)
                                dblcz_Oct += dblSalesTax;
                            else if (dtDate.Month == 11)
                                dblcz_Nov += dblSalesTax;
                            else if (dtDate.Month == 12)
                                dblcz_Dec += dblSalesTax;
                        }
                        else if (dtDate.Year == DateTime.Now.Year - 1)
                        {
                            // Entity from the previous calendar year; after the year turns, the
                            // same entity lands in the dblcw_ variables on the next run, because
                            // every year bucket is relative to the current date.
                            dblcv_Total += dblSalesTax;
                            if (dtDate.Month == 1)
                                dblcv_Jan += dblSalesTax;
                            else if (dtDate.Month == 2)
                                dblcv_Feb += dblSalesTax;
                            else if (dtDate.Month == 3)
                                dblcv_Mar += dblSalesTax;
                            else if (dtDate.Month == 4)
                                dblcv_April += dblSalesTax;
                            else if (dtDate.Month == 5)
                                dblcv_May += dblSalesTax;
                            else if (dtDate.Month == 6)
                                dblcv_June += dblSalesTax;
                            else if (dtDate.Month == 7)
                                dblcv_July += dblSalesTax;
                            else if (dtDate.Month == 8)
                                dblcv_Aug += dblSalesTax;
                            else if (dtDate.Month == 9)
                                dblcv_Sep += dblSalesTax;
                            else if (dtDate.Month == 10)
                                dblcv_Oct += dblSalesTax;
                            else if (dtDate.Month == 11)
                                dblcv_Nov += dblSalesTax;
                            else if (dtDate.Month == 12)
                                dblcv_Dec += dblSalesTax;


                        }
                        else if (dtDate.Year == DateTime.Now.Year - 2)
                        {
                            // Entity from two years back.
                            dblcw_Total += dblSalesTax;
                            if (dtDate.Month == 1)
                                dblcw_Jan += dblSalesTax;
                            else if (dtDate.Month == 2)
                                dblcw_Feb += dblSalesTax;
                            else if (dtDate.Month == 3)
                                dblcw_Mar += dblSalesTax;
                            else if (dtDate.Month == 4)
                                dblcw_April += dblSalesTax;
                            else if (dtDate.Month == 5)
                                dblcw_May += dblSalesTax;
                            else if (dtDate.Month == 6)
                                dblcw_June += dblSalesTax;
                            else if (dtDate.Month == 7)
                                dblcw_July += dblSalesTax;
                            else if (dtDate.Month == 8)
                                dblcw_Aug += dblSalesTax;
                            else if (dtDate.Month == 9)
                                dblcw_Sep += dblSalesTax;
                            else if (dtDate.Month == 10)
                                dblcw_Oct += dblSalesTax;
                            else if (dtDate.Month == 11)
                                dblcw_Nov += dblSalesTax;
                            else if (dtDate.Month == 12)
                                dblcw_Dec += dblSalesTax;
                        }
                        else if (dtDate.Year == DateTime.Now.Year - 3)
                        {
                            // Entity from three years back.
                            dblcx_Total += dblSalesTax;
                            if (dtDate.Month == 1)
                                dblcx_Jan += dblSalesTax;
                            else if (dtDate.Month == 2)
                                dblcx_Feb += dblSalesTax;
                            else if (dtDate.Month == 3)
                                dblcx_Mar += dblSalesTax;
                            else if (dtDate.Month == 4)
                                dblcx_April += dblSalesTax;
                            else if (dtDate.Month == 5)
                                dblcx_May += dblSalesTax;
                            else if (dtDate.Month == 6)
                                dblcx_June += dblSalesTax;
                            else if (dtDate.Month == 7)
                                dblcx_July += dblSalesTax;
                            else if (dtDate.Month == 8)
                                dblcx_Aug += dblSalesTax;
                            else if (dtDate.Month == 9)
                                dblcx_Sep += dblSalesTax;
                            else if (dtDate.Month == 10)
                                dblcx_Oct += dblSalesTax;
                            else if (dtDate.Month == 11)
                                dblcx_Nov += dblSalesTax;
                            else if (dtDate.Month == 12)
                                dblcx_Dec += dblSalesTax;
                        }
                        else if (dtDate.Year == DateTime.Now.Year - 4)
                        {
                            // Entity from four years back, the oldest year that has monthly
                            // figures.
                            dblcy_Total += dblSalesTax;
                            if (dtDate.Month == 1)
                                dblcy_Jan += dblSalesTax;
                            else if (dtDate.Month == 2)
                                dblcy_Feb += dblSalesTax;
                            else if (dtDate.Month == 3)
                                dblcy_Mar += dblSalesTax;
                            else if (dtDate.Month == 4)
                                dblcy_April += dblSalesTax;
                            else if (dtDate.Month == 5)
                                dblcy_May += dblSalesTax;
                            else if (dtDate.Month == 6)
                                dblcy_June += dblSalesTax;
                            else if (dtDate.Month == 7)
                                dblcy_July += dblSalesTax;
                            else if (dtDate.Month == 8)
                                dblcy_Aug += dblSalesTax;
                            else if (dtDate.Month == 9)
                                dblcy_Sep += dblSalesTax;
                            else if (dtDate.Month == 10)
                                dblcy_Oct += dblSalesTax;
                            else if (dtDate.Month == 11)
                                dblcy_Nov += dblSalesTax;
                            else if (dtDate.Month == 12)
                                dblcy_Dec += dblSalesTax;

                        }



                    }
                    catch
                    {
                    }

                }
                // Looks up the company of contacts[0] by ID, passing null as the first argument
                // and a one-element ID array. An empty result throws on index 0 and leaves company
                // null.
                try
                {
                    Guid[] aryGuid = new Guid[1];
                    aryGuid[0] = contacts[0].CompanyID;
                    Act.Framework.Companies.Company[] companies = actFramework.Companies.GetCompaniesByID(null, aryGuid);
                    company = companies[0];
                }
                catch
                {

                }
                try
                {
                    // company may still be null here; the resulting exception is swallowed, and
                    // the company is looked up again before its fields are written.
                    company.Update();
                }
                catch
                {

                }
                // Open-invoice figure for contacts and company: the sum of the five buckets. It
                // leaves out balances due in the future and CreditCardCredit balances, so it can
                // differ from dblBalance.
                double dblAgingTotal = dblCurrent + dbl_30to60 + dbl_60to90 + dbl_90to120 + dbl_120Plus;
                // Every contact in the list receives the same figures; Update is called on each
                // one before and after its fields are set.
                for (int i = 0; i < contacts.Count; i++)
                {
                    // This call sits outside any inner try, so an exception here ends the method
                    // through the outer catch, skipping the remaining contacts and the company.
                    contacts[i].Update();
                    try
                    {

                        // Last-transaction fields are written only when a credit set
                        // dtLastTransaction, and with no compare; otherwise they keep their stored
                        // values.
                        if (dtLastTransaction != DateTime.Parse("1/1/1900"))
                        {
                            try
                            {
                                contact_QboLastTransactionDate.SetValue(contacts[i], dtLastTransaction);
                            }
                            catch
                            {
                            }
                             try
                            {
                                
                                // Convert.ToDecimal(double) keeps at most 15 significant digits,
                                // so tiny floating-point remainders in a summed amount are rounded
                                // away before storing.
                                contact_QboLastTransactionAmount.SetValue(contacts[i], Convert.ToDecimal(dblLastTransaction));
                            }
                            catch
                            {
                            }
                        }

                    }
                    catch
                    {
                    }

                    try
                    {

                        // First-transaction date is written only when a counted entity set it,
                        // again without comparing with the stored value.
                        if (dtfirstTransaction != DateTime.Parse("1/1/1900"))
                        {

                            contact_FirstTransactionDate.SetValue(contacts[i], dtfirstTransaction);

                        }
                    }
                    catch
                    {
                    }


                    // Double arithmetic: with no counted entities this is 0/0, which gives NaN
                    // instead of throwing. Convert.ToDecimal then throws OverflowException in both
                    // the compare and the fallback write of the average-sale field, leaving it
                    // unchanged. The value is the same on every pass of this loop.
                    dblAverageSale = dblSalesTotal / intTransactionCount;



                    // Compare-then-set: the stored value is parsed as a decimal and written only
                    // when it differs from the new one. Decimal equality ignores trailing zeros,
                    // so a stored "12.50" and a computed 12.5 are equal and nothing is written.
                    try
                    {
                        if (Convert.ToDecimal(sevendayComparison.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblLastWeekTotal))
                        {
                            sevendayComparison.SetValue(contacts[i], Convert.ToDecimal(dblLastWeekTotal));
                        }
                    }
                    catch
                    {
                        // Fallback write for a null, empty or non-numeric stored value. A null
                        // descriptor makes this SetValue throw as well, and that second failure is
                        // swallowed.
                        try
                        {
                            sevendayComparison.SetValue(contacts[i], Convert.ToDecimal(dblLastWeekTotal));
                        }
                        catch
                        {
                        }
                    }
                    // Fourteen-day total written with the same compare-then-set rule; with a null
                    // descriptor both attempts fail silently.
                    try
                    {
                        if (Convert.ToDecimal(fourteendayComparison.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblLast2WeekTotal))
                        {
                            fourteendayComparison.SetValue(contacts[i], Convert.ToDecimal(dblLast2WeekTotal));
                        }
                    }
                    catch
                    {
                        try
                        {
                            fourteendayComparison.SetValue(contacts[i], Convert.ToDecimal(dblLast2WeekTotal));
                        }
                        catch
                        {
                        }
                    }
                    // Thirty-day total. Example: two sales of 25 and 75 within the window make
                    // 100; if the field already reads "100.00", no write happens.
                    try
                    {
                        if (Convert.ToDecimal(thirtydayComparison.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblLast30DayTotal))
                        {
                            thirtydayComparison.SetValue(contacts[i], Convert.ToDecimal(dblLast30DayTotal));
                        }
                    }
                    catch
                    {
                        try
                        {
                            thirtydayComparison.SetValue(contacts[i], Convert.ToDecimal(dblLast30DayTotal));
                        }
                        catch
                        {
                        }
                    }
                    // Sixty-day total; a window with no sales writes 0 over any non-zero stored
                    // value.
                    try
                    {
                        if (Convert.ToDecimal(sixtydayComparison.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblLast60DayTotal))
                        {
                            sixtydayComparison.SetValue(contacts[i], Convert.ToDecimal(dblLast60DayTotal));
                        }
                    }
                    catch
                    {
                        try
                        {
                            sixtydayComparison.SetValue(contacts[i], Convert.ToDecimal(dblLast60DayTotal));
                        }
                        catch
                        {
                        }
                    }
                    // dblBalance, card-credit balances included, goes to the contact field looked
                    // up at the start of the method.
                    try
                    {
                        if (Convert.ToDecimal(fieldDescriptorBalance.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblBalance))
                        {
                            fieldDescriptorBalance.SetValue(contacts[i], Convert.ToDecimal(dblBalance));
                        }
                    }
                    catch
                    {
                        try
                        {
                            fieldDescriptorBalance.SetValue(contacts[i], Convert.ToDecimal(dblBalance));
                        }
                        catch
                        {
                        }
                    }
                    // Average sale, with the NaN case above leaving the field as it was.
                    try
                    {
                        if (Convert.ToDecimal(contact_AverageSale.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblAverageSale))
                        {
                            contact_AverageSale.SetValue(contacts[i], Convert.ToDecimal(dblAverageSale));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_AverageSale.SetValue(contacts[i], Convert.ToDecimal(dblAverageSale));
                        }
                        catch
                        {
                        }
                    }
                    // Lifetime sales total across all years, not only the five with monthly
                    // figures.
                    try
                    {
                        if (Convert.ToDecimal(contact_SalesTotal.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblSalesTotal))
                        {
                            contact_SalesTotal.SetValue(contacts[i], Convert.ToDecimal(dblSalesTotal));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_SalesTotal.SetValue(contacts[i], Convert.ToDecimal(dblSalesTotal));
                        }
                        catch
                        {
                        }
                    }
                    // Latest counted sale date, written without compare whenever at least one
                    // counted entity set it.
                    try
                    {
                        if (dtlastTransaction != DateTime.Parse("1/1/1900"))
                        {
                            contact_Date_LastSale.SetValue(contacts[i], dtlastTransaction);
                        }
                    }
                    catch
                    {
                    }
                    // Balance due 120 or more days ago.
                    try
                    {
                        if (Convert.ToDecimal(contact_Over120Days.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dbl_120Plus))
                        {
                            contact_Over120Days.SetValue(contacts[i], Convert.ToDecimal(dbl_120Plus));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_Over120Days.SetValue(contacts[i], Convert.ToDecimal(dbl_120Plus));
                        }
                        catch
                        {
                        }
                    }
                    // Balance due between 91 and 120 days ago; example: a balance of 300 due 100
                    // days ago ends up here.
                    try
                    {
                        if (Convert.ToDecimal(contact_90Days.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dbl_90to120))
                        {
                            contact_90Days.SetValue(contacts[i], Convert.ToDecimal(dbl_90to120));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_90Days.SetValue(contacts[i], Convert.ToDecimal(dbl_90to120));
                        }
                        catch
                        {
                        }
                    }
                    // Balance due between 61 and 90 days ago.
                    try
                    {
                        if (Convert.ToDecimal(contact_60Days.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dbl_60to90))
                        {
                            contact_60Days.SetValue(contacts[i], Convert.ToDecimal(dbl_60to90));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_60Days.SetValue(contacts[i], Convert.ToDecimal(dbl_60to90));
                        }
                        catch
                        {
                        }
                    }
                    // Balance due between 31 and 60 days ago.
                    try
                    {
                        if (Convert.ToDecimal(contact_30Days.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dbl_30to60))
                        {
                            contact_30Days.SetValue(contacts[i], Convert.ToDecimal(dbl_30to60));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_30Days.SetValue(contacts[i], Convert.ToDecimal(dbl_30to60));
                        }
                        catch
                        {
                        }
                    }
                    // Balance due within the last 31 days, up to now.
                    try
                    {
                        if (Convert.ToDecimal(contact_Current.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblCurrent))
                        {
                            contact_Current.SetValue(contacts[i], Convert.ToDecimal(dblCurrent));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_Current.SetValue(contacts[i], Convert.ToDecimal(dblCurrent));
                        }
                        catch
                        {
                        }
                    }
                    // The open-invoice field gets the sum of the five buckets, not
                    // dblOpenInvoices, so a balance due in the future is not shown here.
                    try
                    {
                        if (Convert.ToDecimal(contact_OpenInvoices.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblAgingTotal))
                        {
                            contact_OpenInvoices.SetValue(contacts[i], Convert.ToDecimal(dblAgingTotal));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_OpenInvoices.SetValue(contacts[i], Convert.ToDecimal(dblAgingTotal));
                        }
                        catch
                        {
                        }
                    }
                    // January of the previous calendar year. Example: sales of 40 and 60 in that
                    // January make this field 100.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Jan.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Jan))
                        {
                            contact_CV_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcv_Jan));
                        }
                    }
                    catch
                    {
                        // Reached when the stored January value is empty, null or not numeric; the
                        // new value is then written without comparison.
                        try
                        {
                            contact_CV_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcv_Jan));
                        }
                        catch
                        {
                        }
                    }
                    // January of DateTime.Now.Year - 2.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Jan.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Jan))
                        {
                            contact_CW_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcw_Jan));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcw_Jan));
                        }
                        catch
                        {
                        }
                    }
                    // January three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Jan.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Jan))
                        {
                            contact_CX_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcx_Jan));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcx_Jan));
                        }
                        catch
                        {
                        }
                    }
                    // January four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Jan.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Jan))
                        {
                            contact_CY_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcy_Jan));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcy_Jan));
                        }
                        catch
                        {
                        }
                    }
                    // January of the current year; this includes entries dated later in January
                    // than today.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Jan.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Jan))
                        {
                            contact_CZ_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcz_Jan));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Jan.SetValue(contacts[i], Convert.ToDecimal(dblcz_Jan));
                        }
                        catch
                        {
                        }
                    }

                    // February of the previous year; a year with no February sales writes 0.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Feb.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Feb))
                        {
                            contact_CV_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcv_Feb));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcv_Feb));
                        }
                        catch
                        {
                        }
                    }
                    // February two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Feb.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Feb))
                        {
                            contact_CW_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcw_Feb));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcw_Feb));
                        }
                        catch
                        {
                        }
                    }
                    // February three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Feb.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Feb))
                        {
                            contact_CX_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcx_Feb));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcx_Feb));
                        }
                        catch
                        {
                        }
                    }
                    // February four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Feb.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Feb))
                        {
                            contact_CY_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcy_Feb));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcy_Feb));
                        }
                        catch
                        {
                        }
                    }
                    // February of the current year; before February begins it normally reads 0,
                    // unless a future-dated entity exists.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Feb.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Feb))
                        {
                            contact_CZ_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcz_Feb));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Feb.SetValue(contacts[i], Convert.ToDecimal(dblcz_Feb));
                        }
                        catch
                        {
                        }
                    }
                    // March of the previous year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Mar.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Mar))
                        {
                            contact_CV_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcv_Mar));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcv_Mar));
                        }
                        catch
                        {
                        }
                    }
                    // March two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Mar.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Mar))
                        {
                            contact_CW_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcw_Mar));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcw_Mar));
                        }
                        catch
                        {
                        }
                    }
                    // March three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Mar.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Mar))
                        {
                            contact_CX_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcx_Mar));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcx_Mar));
                        }
                        catch
                        {
                        }
                    }
                    // March four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Mar.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Mar))
                        {
                            contact_CY_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcy_Mar));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcy_Mar));
                        }
                        catch
                        {
                        }
                    }
                    // March of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Mar.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Mar))
                        {
                            contact_CZ_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcz_Mar));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Mar.SetValue(contacts[i], Convert.ToDecimal(dblcz_Mar));
                        }
                        catch
                        {
                        }
                    }
                    // April of the previous year. Example: an Invoice of 200 and a CreditMemo
                    // stored as -50 in that April give 150.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_April.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_April))
                        {
                            contact_CV_April.SetValue(contacts[i], Convert.ToDecimal(dblcv_April));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_April.SetValue(contacts[i], Convert.ToDecimal(dblcv_April));
                        }
                        catch
                        {
                        }
                    }
                    // April two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_April.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_April))
                        {
                            contact_CW_April.SetValue(contacts[i], Convert.ToDecimal(dblcw_April));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_April.SetValue(contacts[i], Convert.ToDecimal(dblcw_April));
                        }
                        catch
                        {
                        }
                    }
                    // April three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_April.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_April))
                        {
                            contact_CX_April.SetValue(contacts[i], Convert.ToDecimal(dblcx_April));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_April.SetValue(contacts[i], Convert.ToDecimal(dblcx_April));
                        }
                        catch
                        {
                        }
                    }
                    // April four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_April.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_April))
                        {
                            contact_CY_April.SetValue(contacts[i], Convert.ToDecimal(dblcy_April));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_April.SetValue(contacts[i], Convert.ToDecimal(dblcy_April));
                        }
                        catch
                        {
                        }
                    }
                    // April of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_April.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_April))
                        {
                            contact_CZ_April.SetValue(contacts[i], Convert.ToDecimal(dblcz_April));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_April.SetValue(contacts[i], Convert.ToDecimal(dblcz_April));
                        }
                        catch
                        {
                        }
                    }
                    // May of the previous year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_May.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_May))
                        {
                            contact_CV_May.SetValue(contacts[i], Convert.ToDecimal(dblcv_May));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_May.SetValue(contacts[i], Convert.ToDecimal(dblcv_May));
                        }
                        catch
                        {
                        }
                    }
                    // May two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_May.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_May))
                        {
                            contact_CW_May.SetValue(contacts[i], Convert.ToDecimal(dblcw_May));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_May.SetValue(contacts[i], Convert.ToDecimal(dblcw_May));
                        }
                        catch
                        {
                        }
                    }
                    // May three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_May.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_May))
                        {
                            contact_CX_May.SetValue(contacts[i], Convert.ToDecimal(dblcx_May));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_May.SetValue(contacts[i], Convert.ToDecimal(dblcx_May));
                        }
                        catch
                        {
                        }
                    }
                    // May four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_May.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_May))
                        {
                            contact_CY_May.SetValue(contacts[i], Convert.ToDecimal(dblcy_May));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_May.SetValue(contacts[i], Convert.ToDecimal(dblcy_May));
                        }
                        catch
                        {
                        }
                    }
                    // May of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_May.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_May))
                        {
                            contact_CZ_May.SetValue(contacts[i], Convert.ToDecimal(dblcz_May));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_May.SetValue(contacts[i], Convert.ToDecimal(dblcz_May));
                        }
                        catch
                        {
                        }
                    }
                    // June of the previous year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_June.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_June))
                        {
                            contact_CV_June.SetValue(contacts[i], Convert.ToDecimal(dblcv_June));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_June.SetValue(contacts[i], Convert.ToDecimal(dblcv_June));
                        }
                        catch
                        {
                        }
                    }
                    // June two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_June.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_June))
                        {
                            contact_CW_June.SetValue(contacts[i], Convert.ToDecimal(dblcw_June));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_June.SetValue(contacts[i], Convert.ToDecimal(dblcw_June));
                        }
                        catch
                        {
                        }
                    }
                    // June three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_June.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_June))
                        {
                            contact_CX_June.SetValue(contacts[i], Convert.ToDecimal(dblcx_June));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_June.SetValue(contacts[i], Convert.ToDecimal(dblcx_June));
                        }
                        catch
                        {
                        }
                    }
                    // June four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_June.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_June))
                        {
                            contact_CY_June.SetValue(contacts[i], Convert.ToDecimal(dblcy_June));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_June.SetValue(contacts[i], Convert.ToDecimal(dblcy_June));
                        }
                        catch
                        {
                        }
                    }
                    // June of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_June.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_June))
                        {
                            contact_CZ_June.SetValue(contacts[i], Convert.ToDecimal(dblcz_June));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_June.SetValue(contacts[i], Convert.ToDecimal(dblcz_June));
                        }
                        catch
                        {
                        }
                    }
                    // July of the previous year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_July.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_July))
                        {
                            contact_CV_July.SetValue(contacts[i], Convert.ToDecimal(dblcv_July));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_July.SetValue(contacts[i], Convert.ToDecimal(dblcv_July));
                        }
                        catch
                        {
                        }
                    }
                    // July two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_July.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_July))
                        {
                            contact_CW_July.SetValue(contacts[i], Convert.ToDecimal(dblcw_July));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_July.SetValue(contacts[i], Convert.ToDecimal(dblcw_July));
                        }
                        catch
                        {
                        }
                    }
                    // July three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_July.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_July))
                        {
                            contact_CX_July.SetValue(contacts[i], Convert.ToDecimal(dblcx_July));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_July.SetValue(contacts[i], Convert.ToDecimal(dblcx_July));
                        }
                        catch
                        {
                        }
                    }
                    // July four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_July.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_July))
                        {
                            contact_CY_July.SetValue(contacts[i], Convert.ToDecimal(dblcy_July));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_July.SetValue(contacts[i], Convert.ToDecimal(dblcy_July));
                        }
                        catch
                        {
                        }
                    }
                    // July of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_July.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_July))
                        {
                            contact_CZ_July.SetValue(contacts[i], Convert.ToDecimal(dblcz_July));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_July.SetValue(contacts[i], Convert.ToDecimal(dblcz_July));
                        }
                        catch
                        {
                        }
                    }
                    // August of the previous year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Aug.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Aug))
                        {
                            contact_CV_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcv_Aug));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcv_Aug));
                        }
                        catch
                        {
                        }
                    }
                    // August two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Aug.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Aug))
                        {
                            contact_CW_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcw_Aug));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcw_Aug));
                        }
                        catch
                        {
                        }
                    }
                    // August three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Aug.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Aug))
                        {
                            contact_CX_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcx_Aug));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcx_Aug));
                        }
                        catch
                        {
                        }
                    }
                    // August four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Aug.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Aug))
                        {
                            contact_CY_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcy_Aug));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcy_Aug));
                        }
                        catch
                        {
                        }
                    }
                    // August of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Aug.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Aug))
                        {
                            contact_CZ_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcz_Aug));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Aug.SetValue(contacts[i], Convert.ToDecimal(dblcz_Aug));
                        }
                        catch
                        {
                        }
                    }
                    // September of the previous year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Sep.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Sep))
                        {
                            contact_CV_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcv_Sep));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcv_Sep));
                        }
                        catch
                        {
                        }
                    }
                    // September two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Sep.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Sep))
                        {
                            contact_CW_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcw_Sep));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcw_Sep));
                        }
                        catch
                        {
                        }
                    }
                    // September three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Sep.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Sep))
                        {
                            contact_CX_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcx_Sep));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcx_Sep));
                        }
                        catch
                        {
                        }
                    }
                    // September four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Sep.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Sep))
                        {
                            contact_CY_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcy_Sep));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcy_Sep));
                        }
                        catch
                        {
                        }
                    }
                    // September of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Sep.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Sep))
                        {
                            contact_CZ_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcz_Sep));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Sep.SetValue(contacts[i], Convert.ToDecimal(dblcz_Sep));
                        }
                        catch
                        {
                        }
                    }
                    // October of the previous year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Oct.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Oct))
                        {
                            contact_CV_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcv_Oct));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcv_Oct));
                        }
                        catch
                        {
                        }
                    }
                    // October two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Oct.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Oct))
                        {
                            contact_CW_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcw_Oct));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcw_Oct));
                        }
                        catch
                        {
                        }
                    }
                    // October three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Oct.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Oct))
                        {
                            contact_CX_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcx_Oct));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcx_Oct));
                        }
                        catch
                        {
                        }
                    }
                    // October four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Oct.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Oct))
                        {
                            contact_CY_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcy_Oct));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcy_Oct));
                        }
                        catch
                        {
                        }
                    }
                    // October of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Oct.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Oct))
                        {
                            contact_CZ_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcz_Oct));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Oct.SetValue(contacts[i], Convert.ToDecimal(dblcz_Oct));
                        }
                        catch
                        {
                        }
                    }
                    // November of the previous year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Nov.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Nov))
                        {
                            contact_CV_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcv_Nov));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcv_Nov));
                        }
                        catch
                        {
                        }
                    }
                    // November two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Nov.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Nov))
                        {
                            contact_CW_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcw_Nov));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcw_Nov));
                        }
                        catch
                        {
                        }
                    }
                    // November three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Nov.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Nov))
                        {
                            contact_CX_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcx_Nov));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcx_Nov));
                        }
                        catch
                        {
                        }
                    }
                    // November four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Nov.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Nov))
                        {
                            contact_CY_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcy_Nov));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcy_Nov));
                        }
                        catch
                        {
                        }
                    }
                    // November of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Nov.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Nov))
                        {
                            contact_CZ_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcz_Nov));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Nov.SetValue(contacts[i], Convert.ToDecimal(dblcz_Nov));
                        }
                        catch
                        {
                        }
                    }
                    // December of the previous year. After the year turns, this field takes over
                    // the figure that was in the current-year December field.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Dec.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Dec))
                        {
                            contact_CV_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcv_Dec));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcv_Dec));
                        }
                        catch
                        {
                        }
                    }
                    // December two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Dec.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Dec))
                        {
                            contact_CW_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcw_Dec));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcw_Dec));
                        }
                        catch
                        {
                        }
                    }
                    // December three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Dec.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Dec))
                        {
                            contact_CX_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcx_Dec));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcx_Dec));
                        }
                        catch
                        {
                        }
                    }
                    // December four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Dec.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Dec))
                        {
                            contact_CY_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcy_Dec));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcy_Dec));
                        }
                        catch
                        {
                        }
                    }
                    // December of the current year.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Dec.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Dec))
                        {
                            contact_CZ_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcz_Dec));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Dec.SetValue(contacts[i], Convert.ToDecimal(dblcz_Dec));
                        }
                        catch
                        {
                        }
                    }
                    // Whole previous year, the sum of the twelve dblcv_ months.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_Total.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_Total))
                        {
                            contact_CV_Total.SetValue(contacts[i], Convert.ToDecimal(dblcv_Total));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_Total.SetValue(contacts[i], Convert.ToDecimal(dblcv_Total));
                        }
                        catch
                        {
                        }
                    }
                    // Previous year up to today's month and day; it is never larger than the
                    // full-year figure when all amounts are positive.
                    try
                    {
                        if (Convert.ToDecimal(contact_CV_ToDate.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcv_ToDate))
                        {
                            contact_CV_ToDate.SetValue(contacts[i], Convert.ToDecimal(dblcv_ToDate));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CV_ToDate.SetValue(contacts[i], Convert.ToDecimal(dblcv_ToDate));
                        }
                        catch
                        {
                        }
                    }
                    // Whole year two years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_Total.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_Total))
                        {
                            contact_CW_Total.SetValue(contacts[i], Convert.ToDecimal(dblcw_Total));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_Total.SetValue(contacts[i], Convert.ToDecimal(dblcw_Total));
                        }
                        catch
                        {
                        }
                    }
                    // Two years back up to today's month and day.
                    try
                    {
                        if (Convert.ToDecimal(contact_CW_ToDate.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcw_ToDate))
                        {
                            contact_CW_ToDate.SetValue(contacts[i], Convert.ToDecimal(dblcw_ToDate));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CW_ToDate.SetValue(contacts[i], Convert.ToDecimal(dblcw_ToDate));
                        }
                        catch
                        {
                        }
                    }
                    // Whole year three years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_Total.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_Total))
                        {
                            contact_CX_Total.SetValue(contacts[i], Convert.ToDecimal(dblcx_Total));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_Total.SetValue(contacts[i], Convert.ToDecimal(dblcx_Total));
                        }
                        catch
                        {
                        }
                    }
                    // Three years back up to today's month and day.
                    try
                    {
                        if (Convert.ToDecimal(contact_CX_ToDate.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcx_ToDate))
                        {
                            contact_CX_ToDate.SetValue(contacts[i], Convert.ToDecimal(dblcx_ToDate));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CX_ToDate.SetValue(contacts[i], Convert.ToDecimal(dblcx_ToDate));
                        }
                        catch
                        {
                        }
                    }
                    // Whole year four years back.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_Total.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_Total))
                        {
                            contact_CY_Total.SetValue(contacts[i], Convert.ToDecimal(dblcy_Total));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_Total.SetValue(contacts[i], Convert.ToDecimal(dblcy_Total));
                        }
                        catch
                        {
                        }
                    }
                    // Four years back up to today's month and day.
                    try
                    {
                        if (Convert.ToDecimal(contact_CY_ToDate.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcy_ToDate))
                        {
                            contact_CY_ToDate.SetValue(contacts[i], Convert.ToDecimal(dblcy_ToDate));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CY_ToDate.SetValue(contacts[i], Convert.ToDecimal(dblcy_ToDate));
                        }
                        catch
                        {
                        }
                    }
                    // Current-year total, the sum of the twelve dblcz_ months.
                    try
                    {
                        if (Convert.ToDecimal(contact_CZ_Total.GetValue(contacts[i]).ToString()) != Convert.ToDecimal(dblcz_Total))
                        {
                            contact_CZ_Total.SetValue(contacts[i], Convert.ToDecimal(dblcz_Total));
                        }
                    }
                    catch
                    {
                        try
                        {
                            contact_CZ_Total.SetValue(contacts[i], Convert.ToDecimal(dblcz_Total));
                        }
                        catch
                        {
                        }
                    }

                    // Second Update call for this contact, after every field of it has been
                    // handled.
                    contacts[i].Update();
                }

                //write to company
                try
                {

                    // The company is looked up again, this time from the first contact whose
                    // company ID has a non-empty string form. If none has one, the array keeps
                    // Guid.Empty, the default element of a new Guid array.
                    Guid[] aryGuid = new Guid[1];
                    for (int i = 0; i < contacts.Count; i++)
                    {
                        if(contacts[i].CompanyID.ToString() != "")
                        {
                        aryGuid[0] = new Guid(contacts[i].CompanyID.ToString());
                            break;
                        }
                    }
                    // companies[0] throws when the result is empty, which ends the company section
                    // through the catch at its end; a null entry returns from the method.
                    Act.Framework.Companies.Company[] companies = actFramework.Companies.GetCompaniesByID(null, aryGuid);
                    company = companies[0];
                    if(company == null)
                    return;
                    // Update is called on the company before its fields change and again at the
                    // end of this block.
                    company.Update();
                    // Company writes and contact linking run only when isQBConnected is true;
                    // otherwise the contacts have been written and the company keeps its values.
                    if (isQBConnected)
                    {
                        try
                        {
                            // Match step: copies the company's match value onto MatchNameField for
                            // each of its contacts, and links sub-entities to the full contact
                            // list.
                            Act.Framework.Contacts.ContactList contactList = company.GetContacts(null);
                            string strEmail = "";
                            try
                            {
                                strEmail = fieldDescriptorCompanyMatch.GetValue(company).ToString();
                            }
                            catch
                            {
                            }
                            // An empty or unreadable company value skips the whole match step, so
                            // contacts keep their current values.
                            if (strEmail != "")
                            {
                                bool boolfirstcontact = false;
                                // boolfirstcontact limits linking to one contact per call: the
                                // first whose value already equals the company's. A contact whose
                                // value was written in this same pass is never that source, so on
                                // a first run linking only happens on a later call.
                                for (int i = 0; i < contactList.Count; i++)
                                {
                                    contactList[i].Update();
                                    try
                                    {
                                        // A null stored value makes ToString throw, and the catch
                                        // below writes the company value instead.
                                        if (MatchNameField.GetValue(contactList[i]).ToString() != strEmail)
                                        {
                                            MatchNameField.SetValue(contactList[i], strEmail);
                                        }
                                        else
                                        {
                                            if (boolfirstcontact == false)
                                            {
                                                boolfirstcontact = true;
                                                // Each sub-entity of the chosen contact is linked to
                                                // all the company's contacts when its current
                                                // contact count differs. Example: an entity linked
                                                // to 1 of 3 contacts gets all 3; one already linked
                                                // to 3 is left as it is, even if those are other
                                                // contacts.
                                                Act.Framework.CustomEntities.CustomEntityList<Act.Framework.CustomEntities.CustomSubEntity> customSubEntitiesc = manager.GetCustomSubEntities(contactList[i], null);
                                                for (int icv = 0; icv < customSubEntitiesc.Count; icv++)
                                                {
                                                    try
                                                    {
                                                        if(customSubEntitiesc[icv].GetContacts(null).Count != contactList.Count)
                                                        {
                                                        customSubEntitiesc[icv].SetContacts(contactList);
                                                        customSubEntitiesc[icv].Update();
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
                                        // This fallback write has no try of its own: if it throws,
                                        // control leaves the contact loop for the outer catch and
                                        // the remaining contacts are not handled in this call.
                                        MatchNameField.SetValue(contactList[i], strEmail);
                                    }
                                    // Second Update call on each company contact, after its match
                                    // value is handled.
                                    contactList[i].Update();
                                }
                            }
                        }
                        catch
                        {

                        }
                        try
                        {

                            // The company's LastPaymentAt and LastPaymentAmt fields take the same
                            // credit date and amount as the contacts' last-transaction fields,
                            // written only when a credit set them.
                            if (dtLastTransaction != DateTime.Parse("1/1/1900"))
                            {
                                try
                                {
                                    fieldDescriptorCompany_LastPaymentAt_CR.SetValue(company, dtLastTransaction);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    fieldDescriptorCompany_LastPaymentAmt_CR.SetValue(company, Convert.ToDecimal(dblLastTransaction));
                                }
                                catch
                                {
                                }
                            }

                        }
                        catch
                        {
                        }
                        try
                        {
                            // First counted date, written without compare when it was set.
                            if (dtfirstTransaction != DateTime.Parse("1/1/1900"))
                            {
                                company_FirstTransactionDate.SetValue(company, dtfirstTransaction);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {

                            // Recomputed from the same totals as in the contact loop, so company
                            // and contacts get the same average, NaN included.
                            dblAverageSale = dblSalesTotal / intTransactionCount;
                        }
                        catch
                        {
                        }

                        // Company balance field, found at the start with the same resource string
                        // as the contact balance field, set to dblBalance.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompanyQIwC.GetValue(company).ToString()) != Convert.ToDecimal(dblBalance))
                            {
                                fieldDescriptorCompanyQIwC.SetValue(company, Convert.ToDecimal(dblBalance));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompanyQIwC.SetValue(company, Convert.ToDecimal(dblBalance));
                            }
                            catch
                            {
                            }
                        }
                        // Average sale for the company.
                        try
                        {
                            if (Convert.ToDecimal(company_AvgSaleAmt_CR.GetValue(company).ToString()) != Convert.ToDecimal(dblAverageSale))
                            {
                                company_AvgSaleAmt_CR.SetValue(company, Convert.ToDecimal(dblAverageSale));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_AvgSaleAmt_CR.SetValue(company, Convert.ToDecimal(dblAverageSale));
                            }
                            catch
                            {
                            }
                        }
                        // Lifetime sales for the company; the same figure every contact in the
                        // list received.
                        try
                        {
                            if (Convert.ToDecimal(company_LifeTimeSaleAmt_CR.GetValue(company).ToString()) != Convert.ToDecimal(dblSalesTotal))
                            {
                                company_LifeTimeSaleAmt_CR.SetValue(company, Convert.ToDecimal(dblSalesTotal));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_LifeTimeSaleAmt_CR.SetValue(company, Convert.ToDecimal(dblSalesTotal));
                            }
                            catch
                            {
                            }
                        }
                        // Latest counted sale date, set only when it is not the marker.
                        try
                        {
                            if (dtlastTransaction != DateTime.Parse("1/1/1900"))
                                company_LastSaleAt_CR.SetValue(company, dtlastTransaction);
                        }
                        catch
                        {
                        }
                        // Balance due 120 or more days ago.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_Over120.GetValue(company).ToString()) != Convert.ToDecimal(dbl_120Plus))
                            {
                                fieldDescriptorCompany_Over120.SetValue(company, Convert.ToDecimal(dbl_120Plus));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_Over120.SetValue(company, Convert.ToDecimal(dbl_120Plus));
                            }
                            catch
                            {
                            }
                        }
                        // Balance due between 91 and 120 days ago.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_Over90.GetValue(company).ToString()) != Convert.ToDecimal(dbl_90to120))
                            {
                                fieldDescriptorCompany_Over90.SetValue(company, Convert.ToDecimal(dbl_90to120));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_Over90.SetValue(company, Convert.ToDecimal(dbl_90to120));
                            }
                            catch
                            {
                            }
                        }
                        // Balance due between 61 and 90 days ago.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_Over60.GetValue(company).ToString()) != Convert.ToDecimal(dbl_60to90))
                            {
                                fieldDescriptorCompany_Over60.SetValue(company, Convert.ToDecimal(dbl_60to90));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_Over60.SetValue(company, Convert.ToDecimal(dbl_60to90));
                            }
                            catch
                            {
                            }
                        }
                        // Balance due between 31 and 60 days ago.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_Over30.GetValue(company).ToString()) != Convert.ToDecimal(dbl_30to60))
                            {
                                fieldDescriptorCompany_Over30.SetValue(company, Convert.ToDecimal(dbl_30to60));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_Over30.SetValue(company, Convert.ToDecimal(dbl_30to60));
                            }
                            catch
                            {
                            }
                        }
                        // Balance due within the last 31 days, written to a company through the
                        // descriptor contact_CurrentComp.
                        try
                        {
                            if (Convert.ToDecimal(contact_CurrentComp.GetValue(company).ToString()) != Convert.ToDecimal(dblCurrent))
                            {
                                contact_CurrentComp.SetValue(company, Convert.ToDecimal(dblCurrent));
                            }
                        }
                        catch
                        {
                            try
                            {
                                contact_CurrentComp.SetValue(company, Convert.ToDecimal(dblCurrent));
                            }
                            catch
                            {
                            }
                        }
                        // Sum of the five aging buckets.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_OpenInvoices.GetValue(company).ToString()) != Convert.ToDecimal(dblAgingTotal))
                            {
                                fieldDescriptorCompany_OpenInvoices.SetValue(company, Convert.ToDecimal(dblAgingTotal));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_OpenInvoices.SetValue(company, Convert.ToDecimal(dblAgingTotal));
                            }
                            catch
                            {
                            }
                        }
                        try
                        {
                            if (Convert.ToDecimal(company_BalanceDue.GetValue(company).ToString()) != Convert.ToDecimal(dblCompanyBalanceDue))
                            {
                                company_BalanceDue.SetValue(company, Convert.ToDecimal(dblCompanyBalanceDue));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_BalanceDue.SetValue(company, Convert.ToDecimal(dblCompanyBalanceDue));
                            }
                            catch
                            {
                            }
                        }
                        // For each month the five company fields take, in order, the previous year
                        // (dblcv_), two years back (dblcw_), three years back (dblcx_), four years
                        // back (dblcy_) and the current year (dblcz_). This one gets January of
                        // the previous year.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_CompJan.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Jan))
                            {
                                fieldDescriptorCompany_CompJan.SetValue(company, Convert.ToDecimal(dblcv_Jan));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_CompJan.SetValue(company, Convert.ToDecimal(dblcv_Jan));
                            }
                            catch
                            {
                            }
                        }
                        // January two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_JanCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Jan))
                            {
                                company_JanCounting.SetValue(company, Convert.ToDecimal(dblcw_Jan));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_JanCounting.SetValue(company, Convert.ToDecimal(dblcw_Jan));
                            }
                            catch
                            {
                            }
                        }
                        // January three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OLDComJan.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Jan))
                            {
                                company_OLDComJan.SetValue(company, Convert.ToDecimal(dblcx_Jan));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OLDComJan.SetValue(company, Convert.ToDecimal(dblcx_Jan));
                            }
                            catch
                            {
                            }
                        }
                        // January four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_Lost_year_jan_comp.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Jan))
                            {
                                company_Lost_year_jan_comp.SetValue(company, Convert.ToDecimal(dblcy_Jan));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_Lost_year_jan_comp.SetValue(company, Convert.ToDecimal(dblcy_Jan));
                            }
                            catch
                            {
                            }
                        }
                        // January of the current year.
                        try
                        {
                            if (Convert.ToDecimal(company_JAN_THIS_YEAR.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Jan))
                            {
                                company_JAN_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_Jan));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_JAN_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_Jan));
                            }
                            catch
                            {
                            }
                        }

                        // February of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompFeb.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Feb))
                            {
                                company_CompFeb.SetValue(company, Convert.ToDecimal(dblcv_Feb));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompFeb.SetValue(company, Convert.ToDecimal(dblcv_Feb));
                            }
                            catch
                            {
                            }
                        }
                        // February two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_FebCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Feb))
                            {
                                company_FebCounting.SetValue(company, Convert.ToDecimal(dblcw_Feb));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_FebCounting.SetValue(company, Convert.ToDecimal(dblcw_Feb));
                            }
                            catch
                            {
                            }
                        }
                        // February three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OldComFeb.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Feb))
                            {
                                company_OldComFeb.SetValue(company, Convert.ToDecimal(dblcx_Feb));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OldComFeb.SetValue(company, Convert.ToDecimal(dblcx_Feb));
                            }
                            catch
                            {
                            }
                        }
                        // February four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_Lostyear_feb_comp.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Feb))
                            {
                                company_Lostyear_feb_comp.SetValue(company, Convert.ToDecimal(dblcy_Feb));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_Lostyear_feb_comp.SetValue(company, Convert.ToDecimal(dblcy_Feb));
                            }
                            catch
                            {
                            }
                        }
                        // February of the current year.
                        try
                        {
                            if (Convert.ToDecimal(company_FEB_THIS_YEAR.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Feb))
                            {
                                company_FEB_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_Feb));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_FEB_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_Feb));
                            }
                            catch
                            {
                            }
                        }
                        // March of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompMar.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Mar))
                            {
                                company_CompMar.SetValue(company, Convert.ToDecimal(dblcv_Mar));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompMar.SetValue(company, Convert.ToDecimal(dblcv_Mar));
                            }
                            catch
                            {
                            }
                        }
                        // March two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_MarCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Mar))
                            {
                                company_MarCounting.SetValue(company, Convert.ToDecimal(dblcw_Mar));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_MarCounting.SetValue(company, Convert.ToDecimal(dblcw_Mar));
                            }
                            catch
                            {
                            }
                        }
                        // March three years back.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_OldComMar.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Mar))
                            {
                                fieldDescriptorCompany_OldComMar.SetValue(company, Convert.ToDecimal(dblcx_Mar));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_OldComMar.SetValue(company, Convert.ToDecimal(dblcx_Mar));
                            }
                            catch
                            {
                            }
                        }
                        // March four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_lostyear_mar_comp.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Mar))
                            {
                                company_lostyear_mar_comp.SetValue(company, Convert.ToDecimal(dblcy_Mar));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_lostyear_mar_comp.SetValue(company, Convert.ToDecimal(dblcy_Mar));
                            }
                            catch
                            {
                            }
                        }
                        // March of the current year.
                        try
                        {
                            if (Convert.ToDecimal(company_MAR_THIS_YEAR.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Mar))
                            {
                                company_MAR_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_Mar));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_MAR_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_Mar));
                            }
                            catch
                            {
                            }
                        }
                        // April of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompApr.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_April))
                            {
                                company_CompApr.SetValue(company, Convert.ToDecimal(dblcv_April));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompApr.SetValue(company, Convert.ToDecimal(dblcv_April));
                            }
                            catch
                            {
                            }
                        }
                        // April two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_AprCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_April))
                            {
                                company_AprCounting.SetValue(company, Convert.ToDecimal(dblcw_April));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_AprCounting.SetValue(company, Convert.ToDecimal(dblcw_April));
                            }
                            catch
                            {
                            }
                        }
                        // April three years back.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_OldComApr.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_April))
                            {
                                fieldDescriptorCompany_OldComApr.SetValue(company, Convert.ToDecimal(dblcx_April));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_OldComApr.SetValue(company, Convert.ToDecimal(dblcx_April));
                            }
                            catch
                            {
                            }
                        }
                        // April four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_lostyear_apr_comp.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_April))
                            {
                                company_lostyear_apr_comp.SetValue(company, Convert.ToDecimal(dblcy_April));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_lostyear_apr_comp.SetValue(company, Convert.ToDecimal(dblcy_April));
                            }
                            catch
                            {
                            }
                        }
                        // April of the current year.
                        try
                        {
                            if (Convert.ToDecimal(company_APR_THIS_YEAR.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_April))
                            {
                                company_APR_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_April));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_APR_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_April));
                            }
                            catch
                            {
                            }
                        }
                        // May of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompMay.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_May))
                            {
                                company_CompMay.SetValue(company, Convert.ToDecimal(dblcv_May));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompMay.SetValue(company, Convert.ToDecimal(dblcv_May));
                            }
                            catch
                            {
                            }
                        }
                        // May two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_MayCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_May))
                            {
                                company_MayCounting.SetValue(company, Convert.ToDecimal(dblcw_May));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_MayCounting.SetValue(company, Convert.ToDecimal(dblcw_May));
                            }
                            catch
                            {
                            }
                        }
                        // May three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OldComMay.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_May))
                            {
                                company_OldComMay.SetValue(company, Convert.ToDecimal(dblcx_May));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OldComMay.SetValue(company, Convert.ToDecimal(dblcx_May));
                            }
                            catch
                            {
                            }
                        }
                        // May four years back.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_LastYearMay.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_May))
                            {
                                fieldDescriptorCompany_LastYearMay.SetValue(company, Convert.ToDecimal(dblcy_May));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_LastYearMay.SetValue(company, Convert.ToDecimal(dblcy_May));
                            }
                            catch
                            {
                            }
                        }
                        // May of the current year.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_MayThisYear.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_May))
                            {
                                fieldDescriptorCompany_MayThisYear.SetValue(company, Convert.ToDecimal(dblcz_May));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_MayThisYear.SetValue(company, Convert.ToDecimal(dblcz_May));
                            }
                            catch
                            {
                            }
                        }
                        // June of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_CompJun.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_June))
                            {
                                fieldDescriptorCompany_CompJun.SetValue(company, Convert.ToDecimal(dblcv_June));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_CompJun.SetValue(company, Convert.ToDecimal(dblcv_June));
                            }
                            catch
                            {
                            }
                        }
                        // June two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_JunCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_June))
                            {
                                company_JunCounting.SetValue(company, Convert.ToDecimal(dblcw_June));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_JunCounting.SetValue(company, Convert.ToDecimal(dblcw_June));
                            }
                            catch
                            {
                            }
                        }
                        // June three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OLDComJun.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_June))
                            {
                                company_OLDComJun.SetValue(company, Convert.ToDecimal(dblcx_June));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OLDComJun.SetValue(company, Convert.ToDecimal(dblcx_June));
                            }
                            catch
                            {
                            }
                        }
                        // June four years back.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_LostYearJun.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_June))
                            {
                                fieldDescriptorCompany_LostYearJun.SetValue(company, Convert.ToDecimal(dblcy_June));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_LostYearJun.SetValue(company, Convert.ToDecimal(dblcy_June));
                            }
                            catch
                            {
                            }
                        }
                        // June of the current year.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_JunThisYear.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_June))
                            {
                                fieldDescriptorCompany_JunThisYear.SetValue(company, Convert.ToDecimal(dblcz_June));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_JunThisYear.SetValue(company, Convert.ToDecimal(dblcz_June));
                            }
                            catch
                            {
                            }
                        }
                        // July of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompJul.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_July))
                            {
                                company_CompJul.SetValue(company, Convert.ToDecimal(dblcv_July));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompJul.SetValue(company, Convert.ToDecimal(dblcv_July));
                            }
                            catch
                            {
                            }
                        }
                        // July two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_JulCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_July))
                            {
                                company_JulCounting.SetValue(company, Convert.ToDecimal(dblcw_July));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_JulCounting.SetValue(company, Convert.ToDecimal(dblcw_July));
                            }
                            catch
                            {
                            }
                        }
                        // July three years back.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_OldComJul.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_July))
                            {
                                fieldDescriptorCompany_OldComJul.SetValue(company, Convert.ToDecimal(dblcx_July));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_OldComJul.SetValue(company, Convert.ToDecimal(dblcx_July));
                            }
                            catch
                            {
                            }
                        }
                        // July four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_LostYearJul.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_July))
                            {
                                company_LostYearJul.SetValue(company, Convert.ToDecimal(dblcy_July));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_LostYearJul.SetValue(company, Convert.ToDecimal(dblcy_July));
                            }
                            catch
                            {
                            }
                        }
                        // July of the current year.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_JulThisYear.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_July))
                            {
                                fieldDescriptorCompany_JulThisYear.SetValue(company, Convert.ToDecimal(dblcz_July));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_JulThisYear.SetValue(company, Convert.ToDecimal(dblcz_July));
                            }
                            catch
                            {
                            }
                        }
                        // August of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompAug.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Aug))
                            {
                                company_CompAug.SetValue(company, Convert.ToDecimal(dblcv_Aug));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompAug.SetValue(company, Convert.ToDecimal(dblcv_Aug));
                            }
                            catch
                            {
                            }
                        }
                        // August two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_AugCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Aug))
                            {
                                company_AugCounting.SetValue(company, Convert.ToDecimal(dblcw_Aug));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_AugCounting.SetValue(company, Convert.ToDecimal(dblcw_Aug));
                            }
                            catch
                            {
                            }
                        }
                        // August three years back.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_OldComAug.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Aug))
                            {
                                fieldDescriptorCompany_OldComAug.SetValue(company, Convert.ToDecimal(dblcx_Aug));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_OldComAug.SetValue(company, Convert.ToDecimal(dblcx_Aug));
                            }
                            catch
                            {
                            }
                        }
                        // August four years back.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_LostYearAug.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Aug))
                            {
                                fieldDescriptorCompany_LostYearAug.SetValue(company, Convert.ToDecimal(dblcy_Aug));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_LostYearAug.SetValue(company, Convert.ToDecimal(dblcy_Aug));
                            }
                            catch
                            {
                            }
                        }
                        // August of the current year.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompany_AugThisYear.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Aug))
                            {
                                fieldDescriptorCompany_AugThisYear.SetValue(company, Convert.ToDecimal(dblcz_Aug));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompany_AugThisYear.SetValue(company, Convert.ToDecimal(dblcz_Aug));
                            }
                            catch
                            {
                            }
                        }
                        // September of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompSep.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Sep))
                            {
                                company_CompSep.SetValue(company, Convert.ToDecimal(dblcv_Sep));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompSep.SetValue(company, Convert.ToDecimal(dblcv_Sep));
                            }
                            catch
                            {
                            }
                        }
                        // September two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_SepCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Sep))
                            {
                                company_SepCounting.SetValue(company, Convert.ToDecimal(dblcw_Sep));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_SepCounting.SetValue(company, Convert.ToDecimal(dblcw_Sep));
                            }
                            catch
                            {
                            }
                        }
                        // September three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OLDComSep.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Sep))
                            {
                                company_OLDComSep.SetValue(company, Convert.ToDecimal(dblcx_Sep));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OLDComSep.SetValue(company, Convert.ToDecimal(dblcx_Sep));
                            }
                            catch
                            {
                            }
                        }
                        // September four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_lostyear_sep_comp.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Sep))
                            {
                                company_lostyear_sep_comp.SetValue(company, Convert.ToDecimal(dblcy_Sep));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_lostyear_sep_comp.SetValue(company, Convert.ToDecimal(dblcy_Sep));
                            }
                            catch
                            {
                            }
                        }
                        // September of the current year.
                        try
                        {
                            if (Convert.ToDecimal(company_SEP_THIS_YEAR.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Sep))
                            {
                                company_SEP_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_Sep));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_SEP_THIS_YEAR.SetValue(company, Convert.ToDecimal(dblcz_Sep));
                            }
                            catch
                            {
                            }
                        }
                        // October of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompOct.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Oct))
                            {
                                company_CompOct.SetValue(company, Convert.ToDecimal(dblcv_Oct));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompOct.SetValue(company, Convert.ToDecimal(dblcv_Oct));
                            }
                            catch
                            {
                            }
                        }
                        // October two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OctCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Oct))
                            {
                                company_OctCounting.SetValue(company, Convert.ToDecimal(dblcw_Oct));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OctCounting.SetValue(company, Convert.ToDecimal(dblcw_Oct));
                            }
                            catch
                            {
                            }
                        }
                        // October three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OldComOct.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Oct))
                            {
                                company_OldComOct.SetValue(company, Convert.ToDecimal(dblcx_Oct));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OldComOct.SetValue(company, Convert.ToDecimal(dblcx_Oct));
                            }
                            catch
                            {
                            }
                        }
                        // October four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_LostYearOct.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Oct))
                            {
                                company_LostYearOct.SetValue(company, Convert.ToDecimal(dblcy_Oct));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_LostYearOct.SetValue(company, Convert.ToDecimal(dblcy_Oct));
                            }
                            catch
                            {
                            }
                        }
                        // October of the current year.
                        try
                        {
                            if (Convert.ToDecimal(company_OctThisYear.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Oct))
                            {
                                company_OctThisYear.SetValue(company, Convert.ToDecimal(dblcz_Oct));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OctThisYear.SetValue(company, Convert.ToDecimal(dblcz_Oct));
                            }
                            catch
                            {
                            }
                        }
                        // November of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompNov.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Nov))
                            {
                                company_CompNov.SetValue(company, Convert.ToDecimal(dblcv_Nov));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompNov.SetValue(company, Convert.ToDecimal(dblcv_Nov));
                            }
                            catch
                            {
                            }
                        }
                        // November two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_NovCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Nov))
                            {
                                company_NovCounting.SetValue(company, Convert.ToDecimal(dblcw_Nov));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_NovCounting.SetValue(company, Convert.ToDecimal(dblcw_Nov));
                            }
                            catch
                            {
                            }
                        }
                        // November three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OldComNov.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Nov))
                            {
                                company_OldComNov.SetValue(company, Convert.ToDecimal(dblcx_Nov));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OldComNov.SetValue(company, Convert.ToDecimal(dblcx_Nov));
                            }
                            catch
                            {
                            }
                        }
                        // November four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_LostYearNov.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Nov))
                            {
                                company_LostYearNov.SetValue(company, Convert.ToDecimal(dblcy_Nov));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_LostYearNov.SetValue(company, Convert.ToDecimal(dblcy_Nov));
                            }
                            catch
                            {
                            }
                        }
                        // November of the current year.
                        try
                        {
                            if (Convert.ToDecimal(fieldDescriptorCompanyNovThisYear.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Nov))
                            {
                                fieldDescriptorCompanyNovThisYear.SetValue(company, Convert.ToDecimal(dblcz_Nov));
                            }
                        }
                        catch
                        {
                            try
                            {
                                fieldDescriptorCompanyNovThisYear.SetValue(company, Convert.ToDecimal(dblcz_Nov));
                            }
                            catch
                            {
                            }
                        }
                        // December of the previous year.
                        try
                        {
                            if (Convert.ToDecimal(company_CompDec.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Dec))
                            {
                                company_CompDec.SetValue(company, Convert.ToDecimal(dblcv_Dec));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CompDec.SetValue(company, Convert.ToDecimal(dblcv_Dec));
                            }
                            catch
                            {
                            }
                        }
                        // December two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_DecCounting.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Dec))
                            {
                                company_DecCounting.SetValue(company, Convert.ToDecimal(dblcw_Dec));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_DecCounting.SetValue(company, Convert.ToDecimal(dblcw_Dec));
                            }
                            catch
                            {
                            }
                        }
                        // December three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_OldComDec.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Dec))
                            {
                                company_OldComDec.SetValue(company, Convert.ToDecimal(dblcx_Dec));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_OldComDec.SetValue(company, Convert.ToDecimal(dblcx_Dec));
                            }
                            catch
                            {
                            }
                        }
                        // December four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_LostYearDec.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Dec))
                            {
                                company_LostYearDec.SetValue(company, Convert.ToDecimal(dblcy_Dec));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_LostYearDec.SetValue(company, Convert.ToDecimal(dblcy_Dec));
                            }
                            catch
                            {
                            }
                        }
                        // December of the current year.
                        try
                        {
                            if (Convert.ToDecimal(company_DecThisYear.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Dec))
                            {
                                company_DecThisYear.SetValue(company, Convert.ToDecimal(dblcz_Dec));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_DecThisYear.SetValue(company, Convert.ToDecimal(dblcz_Dec));
                            }
                            catch
                            {
                            }
                        }
                        // Whole previous year for the company.
                        try
                        {
                            if (Convert.ToDecimal(company_CV_Total.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_Total))
                            {
                                company_CV_Total.SetValue(company, Convert.ToDecimal(dblcv_Total));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CV_Total.SetValue(company, Convert.ToDecimal(dblcv_Total));
                            }
                            catch
                            {
                            }
                        }
                        // Previous year up to today's month and day.
                        try
                        {
                            if (Convert.ToDecimal(company_CV_ToDate.GetValue(company).ToString()) != Convert.ToDecimal(dblcv_ToDate))
                            {
                                company_CV_ToDate.SetValue(company, Convert.ToDecimal(dblcv_ToDate));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CV_ToDate.SetValue(company, Convert.ToDecimal(dblcv_ToDate));
                            }
                            catch
                            {
                            }
                        }
                        // Whole year two years back.
                        try
                        {
                            if (Convert.ToDecimal(company_CW_Total.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_Total))
                            {
                                company_CW_Total.SetValue(company, Convert.ToDecimal(dblcw_Total));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CW_Total.SetValue(company, Convert.ToDecimal(dblcw_Total));
                            }
                            catch
                            {
                            }
                        }
                        // Two years back up to today's month and day.
                        try
                        {
                            if (Convert.ToDecimal(company_CW_ToDate.GetValue(company).ToString()) != Convert.ToDecimal(dblcw_ToDate))
                            {
                                company_CW_ToDate.SetValue(company, Convert.ToDecimal(dblcw_ToDate));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CW_ToDate.SetValue(company, Convert.ToDecimal(dblcw_ToDate));
                            }
                            catch
                            {
                            }
                        }
                        // Whole year three years back.
                        try
                        {
                            if (Convert.ToDecimal(company_CX_Total.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_Total))
                            {
                                company_CX_Total.SetValue(company, Convert.ToDecimal(dblcx_Total));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CX_Total.SetValue(company, Convert.ToDecimal(dblcx_Total));
                            }
                            catch
                            {
                            }
                        }
                        // Three years back up to today's month and day.
                        try
                        {
                            if (Convert.ToDecimal(company_CX_ToDate.GetValue(company).ToString()) != Convert.ToDecimal(dblcx_ToDate))
                            {
                                company_CX_ToDate.SetValue(company, Convert.ToDecimal(dblcx_ToDate));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CX_ToDate.SetValue(company, Convert.ToDecimal(dblcx_ToDate));
                            }
                            catch
                            {
                            }
                        }
                        // Whole year four years back.
                        try
                        {
                            if (Convert.ToDecimal(company_CY_Total.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_Total))
                            {
                                company_CY_Total.SetValue(company, Convert.ToDecimal(dblcy_Total));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CY_Total.SetValue(company, Convert.ToDecimal(dblcy_Total));
                            }
                            catch
                            {
                            }
                        }
                        // Four years back up to today's month and day.
                        try
                        {
                            if (Convert.ToDecimal(company_CY_ToDate.GetValue(company).ToString()) != Convert.ToDecimal(dblcy_ToDate))
                            {
                                company_CY_ToDate.SetValue(company, Convert.ToDecimal(dblcy_ToDate));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CY_ToDate.SetValue(company, Convert.ToDecimal(dblcy_ToDate));
                            }
                            catch
                            {
                            }
                        }
                        // Current-year total for the company.
                        try
                        {
                            if (Convert.ToDecimal(company_CZ_Total.GetValue(company).ToString()) != Convert.ToDecimal(dblcz_Total))
                            {
                                company_CZ_Total.SetValue(company, Convert.ToDecimal(dblcz_Total));
                            }
                        }
                        catch
                        {
                            try
                            {
                                company_CZ_Total.SetValue(company, Convert.ToDecimal(dblcz_Total));
                            }
                            catch
                            {
                            }
                        }

                        // Final Update call for the company, after every field above.
                        company.Update();
                    }
                }
                catch
                {

                }
            }
            catch
            {
            }
        }
    }
}
