/*
 * Creates an invoice for a recurring-invoice record when today falls on its sending date, then
 * moves the record's next renewal date forward. ProccessRecurringInvoiceRecord builds a
 * transaction from the record and ties it to the first linked contact's ID. It asks DoesDateRecur
 * whether the sending date lands on today for the transaction's interval. If so, it moves the
 * transaction and due dates into the current year and sends the invoice. After a non-empty result,
 * SetRenewalDate writes the next renewal date back to the record.
 */
using System;
using System.Runtime.CompilerServices;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using DorleTro.Shared.Payments;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProccessRecurringInvoiceRecord(CustomSubEntity en)
        {
            // Declared outside the try so it stays in scope for the whole method, though the catch
            // never reads it.
            Transaction t = null;
            try
            {
                Contact con = (Contact)GetContactAt(FetchCustomSubEntityContacts(en, null), 0);
                t = BuildTransaction(en);
                string contactqbId = GetContactQbId(con);

                // A missing or non-integer field gives null, which the next line turns into zero
                // days of lead time.
                int? sendingDays = GetFieldByNameType(ReadEntityFields(en), GetLocalizedString(16232), FieldNameType.ActKey) as int?;
                int days = sendingDays.GetValueOrDefault();

                // Records whose contact has no ID are only logged and skipped, before any
                // transaction setting is changed.
                if (String.IsNullOrEmpty(contactqbId))
                {
                    logger.Debug("PROCESS RECORD: " + con);
                    return;
                }

                SetTransactionCustomerId(t, contactqbId);
                SetTransactionIsPending(t, true);
                if (!GetTransactionIsAutoRenewalEnabled(t))
                {
                    return;
                }

                // The invoice is sent this many days ahead of the transaction date. For example,
                // March 10 with 5 days gives March 5.
                DateTime sendingDate = GetTransactionDate(t).LocalDateTime.AddDays(-days);
                if (DoesDateRecur(sendingDate, t.RenewalInterval))
                {
                    int year = DateTime.Now.Year;
                    DateTimeOffset transactionDate = GetTransactionDate(t);
                    // The month and day are kept but the year becomes the current one, and the day
                    // is clamped to that month's length. For example, February 29 becomes February
                    // 28 in a year whose February has 28 days.
                    SetTransactionDate(t, new DateTimeOffset(new DateTime(year, transactionDate.Month, Math.Min(transactionDate.Day, DateTime.DaysInMonth(year, transactionDate.Month)))));

                    year = DateTime.Now.Year;
                    DateTimeOffset dueDate = GetTransactionDueDate(t);
                    SetTransactionDueDate(t, new DateTimeOffset(new DateTime(year, dueDate.Month, Math.Min(dueDate.Day, DateTime.DaysInMonth(year, dueDate.Month)))));

                    SetTransactionIsPending(t, true);

                    // An empty or null result counts as failure, and the renewal date is then left
                    // unchanged.
                    string info = (string)CreateInvoice(GetApiManagerInstance(), contactqbId, t);
                    logger.Debug(GetLocalizedString(16754));
                    if (!String.IsNullOrEmpty(info))
                    {
                        logger.Debug(GetLocalizedString(16818) + info);
                        // The new renewal date is counted from the transaction date already moved
                        // into the current year.
                        SetRenewalDate(en, GetTransactionDate(t).LocalDateTime, t.RenewalInterval);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a record with no linked contact, is logged and
                // swallowed, so the caller never sees an exception.
                logger.Debug("Error Proccessing Recurring Invoice: " + ReadExceptionMessage(ex));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetRenewalDate(CustomSubEntity en, DateTime renewalDate, RenewalInterval interval)
        {
            // An interval not matched below leaves the date as passed in, and that date is still
            // saved.
            if (interval == RenewalInterval.Annually)
            {
                renewalDate = renewalDate.AddYears(1);
            }
            else if (interval == RenewalInterval.SemiAnnually)
            {
                renewalDate = renewalDate.AddMonths(6);
            }
            else if (interval == RenewalInterval.Quarterly)
            {
                renewalDate = renewalDate.AddMonths(3);
            }
            else if (interval == RenewalInterval.Monthly)
            {
                renewalDate = renewalDate.AddMonths(1);
            }
            else if (interval == RenewalInterval.BiWeekly)
            {
                renewalDate = renewalDate.AddDays(14);
            }
            else if (interval == RenewalInterval.Weekly)
            {
                renewalDate = renewalDate.AddDays(7);
            }
            // The change is only stored once UpdateEntity runs.
            SetEntityFieldValue(ReadEntityFields(en), "recurringinvoice_nextrenewal", FieldNameType.ActKey, renewalDate);
            UpdateEntity(en);
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public bool DoesDateRecur(DateTime date, RenewalInterval interval)
{
    // The result depends on the local clock, so the same record can give different answers on
    // different days.
    DateTime todayDate = DateTime.Now;
    int day = date.Day;
    int month = date.Month;

    // The adjusted day is used only by the annual comparison below.
    if ((month == 2) && (day == 29) && !(todayDate.Year % 4 == 0))
    {
        day = 28;
    }

    if (interval == RenewalInterval.Annually)
    {
        // For annual records only the day and month are compared, so every year matches, including
        // the start year.
        if ((day == todayDate.Day) && (month == todayDate.Month)) return true;
    }
    else if (interval == RenewalInterval.SemiAnnually)
    {
        // Counting starts one interval after the date, so the date itself never matches. For
        // example, January 10 quarterly matches April 10 and July 10 but not January 10 itself.
        DateTime tempDate = date.Date.AddMonths(6);
        while (tempDate <= todayDate.Date)
        {
            if (tempDate.Date == todayDate.Date) return true;
            tempDate = tempDate.AddMonths(6);
        }
    }
    else if (interval == RenewalInterval.Quarterly)
    {
        DateTime tempDate = date.Date.AddMonths(3);
        while (tempDate <= todayDate.Date)
        {
            if (tempDate.Date == todayDate.Date) return true;
            tempDate = tempDate.AddMonths(3);
        }
    }
    else if (interval == RenewalInterval.Monthly)
    {
        DateTime tempDate = date.Date.AddMonths(1);
        while (tempDate <= todayDate.Date)
        {
            if (tempDate.Date == todayDate.Date) return true;
            tempDate = tempDate.AddMonths(1);
        }
    }
    else if (interval == RenewalInterval.BiWeekly)
    {
        DateTime tempDate = date.Date.AddDays(14);
        while (tempDate <= todayDate.Date)
        {
            if (tempDate.Date == todayDate.Date) return true;
            tempDate = tempDate.AddDays(14);
        }
    }
    else if (interval == RenewalInterval.Weekly)
    {
        DateTime tempDate = date.Date.AddDays(7);
        while (tempDate <= todayDate.Date)
        {
            if (tempDate.Date == todayDate.Date) return true;
            tempDate = tempDate.AddDays(7);
        }
    }

    // Also reached for any interval not handled above.
    return false;
}
    }
}
