/*
 * Copies a Transaction into a custom sub-entity and into child rows of QSalesItemsTable.
 * WriteTransactionFields fills the parent entity's header fields by display name. It then creates
 * one child row per sold item and one per expense line, and saves the parent last. Each child row
 * is linked back to the parent by writing the parent's id, as a string, into a link column that is
 * found by its display name. RecurringTransaction2Act adds three recurring fields and then reuses
 * WriteTransactionFields. When editing, it first deletes the child rows whose link column holds
 * the parent's id, so the rows written next replace them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Act.Shared.Collections;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using DorleTro.Shared.Items;
using DorleTro.Shared.Payments;
using DorleTro.Shared.Transactions;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteTransactionFields(Transaction tx, CustomSubEntity en, TransactionType transactionType)
        {
            // Finds the child table's link column by comparing each field's lowercased display
            // name with the resolved string. FirstOrDefault yields null when no field matches, and
            // that value is passed as is to every SetDescriptorValue call below.
            MutableEntityFieldDescriptor descFieldDescriptor = ((IEnumerable<MutableEntityFieldDescriptor>)GetMutableFieldDescriptors(this.QSalesItemsTable))
                .FirstOrDefault(x => PredicateCache.AreStringsEqual(PredicateCache.LowerCaseText(PredicateCache.GetDisplayName(x)), PredicateCache.ResolveString(23920)));

            // Each field is written through a fresh ReadEntityFields(en) call and addressed by
            // display name. The type is stored as its enum name. For the default(TransactionType)
            // passed by RecurringTransaction2Act, that is the name of the member whose value is 0,
            // or "0" if no member has that value.
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15380), FieldNameType.Display, transactionType.ToString());
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15398), FieldNameType.Display, GetQbItemListId(tx));
            // Monetary values pass through CastDoubleToDecimal before being stored.
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15426), FieldNameType.Display, CastDoubleToDecimal(GetTransactionAmount(tx)));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15448), FieldNameType.Display, CastDoubleToDecimal(GetTransactionSalesTax(tx)));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15474), FieldNameType.Display, CastDoubleToDecimal(GetTransactionBalanceRemaining(tx)));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15516), FieldNameType.Display, GetTransactionPoNumber(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15530), FieldNameType.Display, GetTransactionClass(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15550), FieldNameType.Display, GetTransactionRefNumber(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15572), FieldNameType.Display, GetTransactionSalesRep(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15588), FieldNameType.Display, GetTransactionPaymentMethod(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15624), FieldNameType.Display, GetTransactionIsPending(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15648), FieldNameType.Display, GetTransactionIsPaid(tx));

            // A date whose local value equals DateTime.MinValue is treated as having no date, and
            // the field is set to null. The comparison and the stored value both use
            // LocalDateTime, so the local-time form is what gets saved.
            DateTimeOffset timeModified = GetTransactionTimeModified(tx);
            if (!IsDateEqual(timeModified.LocalDateTime, DateTime.MinValue))
                SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15666), FieldNameType.Display, timeModified.LocalDateTime);
            else
                SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15666), FieldNameType.Display, null);

            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(14462), FieldNameType.Display, CastDoubleToDecimal(GetTransactionSubtotal(tx)));

            // Same rule: a MinValue transaction date is stored as null.
            DateTimeOffset txDate = GetTransactionDate(tx);
            if (!IsDateEqual(txDate.LocalDateTime, DateTime.MinValue))
                SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15700), FieldNameType.Display, txDate.LocalDateTime);
            else
                SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15700), FieldNameType.Display, null);

            // Same rule: a MinValue due date is stored as null.
            DateTimeOffset dueDate = GetTransactionDueDate(tx);
            if (!IsDateEqual(dueDate.LocalDateTime, DateTime.MinValue))
                SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15718), FieldNameType.Display, dueDate.LocalDateTime);
            else
                SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15718), FieldNameType.Display, null);

            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15742), FieldNameType.Display, GetTransactionTerm(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15762), FieldNameType.Display, GetTransactionCustomerMessage(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15802), FieldNameType.Display, GetTransactionSalesTaxCode(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15826), FieldNameType.Display, GetTransactionStatus(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15848), FieldNameType.Display, GetTransactionShippingAddressBlock(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(15870), FieldNameType.Display, GetTransactionBillingAddressBlock(tx));

            // Sold items
            int lineNo = 0;
            // Each item becomes a new row, and lineNo numbers the rows from 1. For example, the
            // third item gets 3.
            foreach (TransactionItem item in tx.Items)
            {
                lineNo++;
                CustomSubEntity itemEntity = this.QSalesItemsTable.CreateCustomEntity();
                // Writes the parent id as a string into the link column. RecurringTransaction2Act
                // filters on the same string when it clears old rows.
                SetDescriptorValue(descFieldDescriptor, itemEntity, ReadEntityId(en).ToString());

                // A zero discount stores the item price as text. Otherwise the same column holds
                // the discount percent joined with a localized suffix, so a discount of 10 yields
                // "10" followed by that suffix. Both use double.ToString, which follows the
                // current culture.
                if (GetItemDiscountPercent(item) == 0d)
                    SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(15892), FieldNameType.Display, GetItemPrice(item).ToString());
                else
                    SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(15892), FieldNameType.Display, JoinTwoStrings(GetItemDiscountPercent(item).ToString(), GetLocalizedString(15912)));

                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(15918), FieldNameType.Display, GetItemDescription(item));
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(15950), FieldNameType.Display, GetQbItemRowId(item));
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(15970), FieldNameType.Display, GetQbItemListId(item));
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(15998), FieldNameType.Display, GetItemFullName(item));
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(16016), FieldNameType.Display, CastDoubleToDecimal(GetItemQuantity(item)));
                // The line number is stored as an int, not as text.
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(16042), FieldNameType.Display, lineNo);
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(15426), FieldNameType.Display, CastDoubleToDecimal(GetItemAmount(item)));
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(15802), FieldNameType.Display, GetItemTaxCode(item));
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(16062), FieldNameType.Display, GetItemCustomerName(item));
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(16096), FieldNameType.Display, GetItemIsBillable(item));
                // This column gets a fixed localized string that differs from the one expense rows
                // receive in the same column.
                SetEntityFieldValue(ReadEntityFields(itemEntity), GetLocalizedString(16122), FieldNameType.Display, GetLocalizedString(16156));

                // Each child row receives the parent's contacts, which are fetched again for every
                // row.
                AssignCustomSubEntityContacts(itemEntity, FetchCustomSubEntityContacts(en, null));
                // Each child row is saved as soon as it is filled, before the parent.
                UpdateEntity(itemEntity);
            }

            // Expense lines
            if (tx.ExpenseItems != null)
            {
                // Only reached when ExpenseItems is not null. Numbering restarts at 1, so expense
                // lines are numbered separately from sold items.
                lineNo = 0;
                foreach (ExpenseLineItem expense in tx.ExpenseItems)
                {
                    lineNo++;
                    CustomSubEntity expenseEntity = this.QSalesItemsTable.CreateCustomEntity();
                    SetDescriptorValue(descFieldDescriptor, expenseEntity, ReadEntityId(en).ToString());

                    // Expense rows reuse several of the item rows' column names (description, id,
                    // line number, amount, tax code, customer, billable flag). They set no price,
                    // quantity or full name, and add one column that item rows never set.
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(15918), FieldNameType.Display, GetExpenseLineMemo(expense));
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(15970), FieldNameType.Display, GetExpenseLineId(expense));
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(16042), FieldNameType.Display, lineNo);
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(15426), FieldNameType.Display, CastDoubleToDecimal(GetExpenseLineAmount(expense)));
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(15802), FieldNameType.Display, GetExpenseLineSalesTaxCodeName(expense));
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(16062), FieldNameType.Display, GetExpenseLineCustomerName(expense));
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(16168), FieldNameType.Display, GetExpenseLineAccountName(expense));
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(16096), FieldNameType.Display, GetExpenseLineIsBillable(expense));
                    SetEntityFieldValue(ReadEntityFields(expenseEntity), GetLocalizedString(16122), FieldNameType.Display, GetLocalizedString(16214));

                    AssignCustomSubEntityContacts(expenseEntity, FetchCustomSubEntityContacts(en, null));
                    UpdateEntity(expenseEntity);
                }
            }

            // The parent is saved after all child rows, which also persists any fields
            // RecurringTransaction2Act set before calling this method.
            UpdateEntity(en);
        }

        // Recurring Tasks
        // ----------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecurringTransaction2Act(Transaction tx, CustomSubEntity en, bool isEditing)
        {
            // Only assigned when isEditing is true, and only used inside that branch.
            MutableEntityFieldDescriptor descFieldDescriptor;

            if (isEditing)
            {
                // The same link-column lookup that WriteTransactionFields performs.
                descFieldDescriptor = ((IEnumerable<MutableEntityFieldDescriptor>)GetMutableFieldDescriptors(this.QSalesItemsTable))
                    .FirstOrDefault(x => PredicateCache.AreStringsEqual(PredicateCache.LowerCaseText(PredicateCache.GetDisplayName(x)), PredicateCache.ResolveString(23920)));

                // Selects, unsorted, every child row whose link column equals the parent id
                // string. Without this deletion, each edit would add a second copy of the item and
                // expense rows, because WriteTransactionFields always creates new rows.
                var cdes = this.QSalesItemsTable.GetCustomEntities(new SortCriteria[] { }, new IFilterCriteria[] { new ComparisonFilterCriteria(descFieldDescriptor, ComparisonFilterCriteria.Operation.EqualTo, (object)ReadEntityId(en).ToString()) });

                // A null result from the query is treated as having no rows to delete.
                if (cdes != null)
                {
                    foreach (var c in cdes)
                        this.QSalesItemsTable.DeleteCustomEntity(c);
                }
            }

            // These recurring fields are only set here, before the shared fields. They are
            // persisted by the UpdateEntity(en) call at the end of WriteTransactionFields.
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(16232), FieldNameType.Display, GetTransactionAdvanceDays(tx));
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(16268), FieldNameType.Display, GetTransactionIsAutoRenewalEnabled(tx));
            // The renewal interval is stored as its ToString() text.
            SetEntityFieldValue(ReadEntityFields(en), GetLocalizedString(16300), FieldNameType.Display, GetTransactionRenewalInterval(tx).ToString());

            // Passes the default TransactionType, so the parent's type field receives that value's
            // enum name.
            WriteTransactionFields(tx, en, default(TransactionType));

            return;
        }
    }
}
