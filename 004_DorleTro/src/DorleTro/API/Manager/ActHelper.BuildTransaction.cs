/*
 * Builds a Transaction from a custom sub-entity record by reading each display-named field,
 * converting decimals, booleans, text and dates into the transaction's setters, and mapping a
 * renewal text onto a RenewalInterval. It then queries QSalesItemsTable for the rows whose link
 * field holds the parent's entity id, turns each row into a TransactionItem, and sorts the items
 * by their index. While reading each row it also rewrites the row's price field into a normalized
 * text form.
 */
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using DorleTro.Shared.Items;
using DorleTro.Shared.Payments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DorleTro.API.Manager
{
	public sealed partial class ActHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Transaction BuildTransaction(CustomSubEntity m)
		{
			// Re-reads the whole field collection of the entity on every call, then picks the
			// field whose display name equals the localized string for the given key.
			object ReadField(CustomSubEntity entity, int key)
			{
				return GetFieldByNameType(ReadEntityFields(entity), GetLocalizedString(key), FieldNameType.Display);
			}

			Transaction transaction = new Transaction();
			SetQbItemListId(transaction, ReadField(m, 15398)?.ToString());
			// The "as decimal?" yields null when the field is missing or holds another type, so
			// the amount becomes 0; the bool fields below fall back to false the same way.
			SetTransactionAmount(transaction, DecimalToDouble((ReadField(m, 15426) as decimal?).GetValueOrDefault()));
			SetTransactionSalesTax(transaction, DecimalToDouble((ReadField(m, 15448) as decimal?).GetValueOrDefault()));
			SetTransactionBalanceRemaining(transaction, DecimalToDouble((ReadField(m, 15474) as decimal?).GetValueOrDefault()));
			SetTransactionPoNumber(transaction, ReadField(m, 15516)?.ToString());
			SetTransactionClass(transaction, ReadField(m, 15530)?.ToString());
			SetTransactionRefNumber(transaction, ReadField(m, 15550)?.ToString());
			SetTransactionSalesRep(transaction, ReadField(m, 15572)?.ToString());
			SetTransactionPaymentMethod(transaction, ReadField(m, 15588)?.ToString());
			SetTransactionIsPending(transaction, (ReadField(m, 15624) as bool?).GetValueOrDefault());
			SetTransactionIsPaid(transaction, (ReadField(m, 15648) as bool?).GetValueOrDefault());
			SetTransactionIsAutoRenewalEnabled(transaction, (ReadField(m, 16268) as bool?).GetValueOrDefault());
			SetTransactionTerm(transaction, ReadField(m, 15742)?.ToString());
			SetTransactionCustomerMessage(transaction, ReadField(m, 15762)?.ToString());
			SetTransactionSalesTaxCode(transaction, ReadField(m, 15802)?.ToString());
			SetTransactionStatus(transaction, ReadField(m, 15826)?.ToString());
			SetTransactionShippingAddressBlock(transaction, ReadField(m, 15848)?.ToString());
			SetTransactionBillingAddressBlock(transaction, ReadField(m, 15870)?.ToString());

			// The text is compared against six localized strings in turn; empty text or text
			// matching none of them leaves the renewal interval unset.
			string renewal = ReadField(m, 16300)?.ToString();
			if (!IsTextEmpty(renewal))
			{
				if (AreStringsEqual(renewal, GetLocalizedString(16954)))
				{
					SetTransactionRenewalInterval(transaction, RenewalInterval.BiWeekly);
				}
				else if (AreStringsEqual(renewal, GetLocalizedString(16974)))
				{
					SetTransactionRenewalInterval(transaction, RenewalInterval.Weekly);
				}
				else if (AreStringsEqual(renewal, GetLocalizedString(17004)))
				{
					SetTransactionRenewalInterval(transaction, RenewalInterval.Monthly);
				}
				else if (AreStringsEqual(renewal, GetLocalizedString(17026)))
				{
					SetTransactionRenewalInterval(transaction, RenewalInterval.Quarterly);
				}
				else if (AreStringsEqual(renewal, GetLocalizedString(17044)))
				{
					SetTransactionRenewalInterval(transaction, RenewalInterval.SemiAnnually);
				}
				else if (AreStringsEqual(renewal, GetLocalizedString(17066)))
				{
					SetTransactionRenewalInterval(transaction, RenewalInterval.Annually);
				}
			}

			// Missing date fields become DateTimeOffset.MinValue through ConvertToDateTimeOffset.
			SetTransactionTimeModified(transaction, ConvertToDateTimeOffset(ReadField(m, 15666)));
			SetTransactionDate(transaction, ConvertToDateTimeOffset(ReadField(m, 15700)));
			SetTransactionDueDate(transaction, ConvertToDateTimeOffset(ReadField(m, 15718)));
			// The list is created before the query, so the transaction holds an empty list when no
			// item rows exist.
			transaction.Items = new List<TransactionItem>();

			// Picks the first item-table field whose lower-cased display name equals resolved
			// string 23920; this field links item rows to their parent.
			MutableEntityFieldDescriptor descriptor = GetMutableFieldDescriptors(QSalesItemsTable).FirstOrDefault(x =>
				PredicateCache.AreStringsEqual(PredicateCache.LowerCaseText(PredicateCache.GetDisplayName(x)), PredicateCache.ResolveString(23920)));

			// Unsorted query with a single filter: the link field must equal the parent's entity
			// id written as text.
			CustomEntityList<CustomSubEntity> entities = QSalesItemsTable.GetCustomEntities(new SortCriteria[0], new IFilterCriteria[]
			{
				new ComparisonFilterCriteria(descriptor, ComparisonFilterCriteria.Operation.EqualTo, ReadEntityId(m).ToString())
			});

			if (entities != null)
			{
				foreach (CustomSubEntity row in entities)
				{
					TransactionItem item = new TransactionItem();
					string priceText = ReadField(row, 15892)?.ToString();
					// If the text contains the localized marker, the marker is removed and the
					// rest is parsed as a discount percent; otherwise the whole text is parsed as
					// a price, e.g. "12.5" gives price 12.5.
					if (priceText != null)
					{
						if (StringContains(priceText, GetLocalizedString(15912)))
						{
							SetItemDiscountPercent(item, ParseDouble(ReplaceText(priceText, GetLocalizedString(15912), "")));
						}
						else
						{
							SetItemPrice(item, ParseDouble(priceText));
						}
					}

					// Writes the parsed value back into the row's price field: the price alone
					// when the discount reads 0, else the discount followed by the marker.
					if (GetItemDiscountPercent(item) == 0d)
					{
						SetEntityFieldValue(ReadEntityFields(row), GetLocalizedString(15892), FieldNameType.Display, GetItemPrice(item).ToString());
					}
					else
					{
						SetEntityFieldValue(ReadEntityFields(row), GetLocalizedString(15892), FieldNameType.Display, JoinTwoStrings(GetItemDiscountPercent(item).ToString(), GetLocalizedString(15912)));
					}

					SetItemDescription(item, ReadField(row, 15918)?.ToString());
					SetQbItemListId(item, ReadField(row, 15970)?.ToString());
					SetItemFullName(item, ReadField(row, 15998)?.ToString());
					// Quantity and amount default to 0 when missing or not decimal; a missing
					// index defaults to 0.
					SetQuantity(item, DecimalToDouble((ReadField(row, 16016) as decimal?).GetValueOrDefault()));
					SetIndex(item, (ReadField(row, 16042) as int?).GetValueOrDefault());
					SetAmount(item, DecimalToDouble((ReadField(row, 15426) as decimal?).GetValueOrDefault()));
					SetTaxCode(item, ReadField(row, 15802)?.ToString());
					transaction.Items.Add(item);
				}
			}

			List<TransactionItem> items = transaction.Items;
			if (items != null)
			{
				// Ascending by index, so rows lacking an index (0) come first; List.Sort is
				// unstable, so rows with equal indexes keep no guaranteed order.
				items.Sort((left, right) => PredicateCache.GetIndex(left).CompareTo(PredicateCache.GetIndex(right)));
			}
			return transaction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DateTimeOffset ConvertToDateTimeOffset(object value)
		{
			// Null stands for "no date"; any other value must box a DateTime, since the cast below
			// accepts no other type.
			if (value == null)
			{
				return DateTimeOffset.MinValue;
			}
			return ToDateTimeOffset((DateTime)value);
		}
	}
}
