/*
 * Rebuilds the saved field mapping from the rows of grid_FieldMapping and mirrors it into static
 * QBCore fields. It first resets the QBCore descriptors and empties a stored mapping pick list. A
 * first pass over the rows matches each row against ten custom slots: it updates item descriptions
 * in a second pick list and sets each slot's field, key and type. A second pass adds one pick list
 * item for each recognized source field and sets the matching QBCore descriptor. The pick lists
 * are looked up by resource-string names through the Act framework.
 */
using System;
using System.Runtime.CompilerServices;
using Act.UI;
using QBImportTable;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.PickLists;
namespace QBImportTable
{
    public partial class SetMapping : DevExpress.XtraEditors.XtraForm
    {
		/// <summary>
		/// Runs in three stages, each in its own try, so a failure in one stage does not stop the
		/// next. The standard-field pass has no outer try, so an exception there reaches the
		/// caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StoreNormalizedMap()
		{
			// Clearing first means a descriptor with no matching grid row ends up null rather than
			// keeping an earlier value. The FCustom keys and _Type strings are not reset here.
			try
			{
				QBCore.MapFD_Email = null;
				QBCore.MapFD_Phone = null;
				QBCore.MapFD_Fax = null;
				QBCore.MapFD_FirstName = null;
				QBCore.MapFD_LastName = null;
				QBCore.MapFD_AltContact = null;
				QBCore.MapFD_AltPhone = null;
				QBCore.MapFD_Contact = null;
				QBCore.MapFD_BillA1 = null;
				QBCore.MapFD_BillA2 = null;
				QBCore.MapFD_BillA3 = null;
				QBCore.MapFD_BillA4 = null;
				QBCore.MapFD_BillA5 = null;
				QBCore.MapFD_BillCity = null;
				QBCore.MapFD_BillZip = null;
				QBCore.MapFD_BillState = null;
				QBCore.MapFD_BillCountry = null;
				QBCore.MapFD_AccountNumber = null;
				QBCore.MapFD_CreditLimit = null;
				QBCore.MapFD_Terms = null;
				QBCore.MapFD_Rep = null;
				QBCore.MapFD_CompanyName = null;
				QBCore.MapFD_Custom1 = null;
				QBCore.MapFD_Custom2 = null;
				QBCore.MapFD_Custom3 = null;
				QBCore.MapFD_Custom4 = null;
				QBCore.MapFD_Custom5 = null;
				QBCore.MapFD_Custom6 = null;
				QBCore.MapFD_Custom7 = null;
				QBCore.MapFD_Custom8 = null;
				QBCore.MapFD_Custom9 = null;
				QBCore.MapFD_Custom10 = null;
			}
			catch { }
			// Empty the stored mapping list
			try
			{
				// Removing index 0 until the count reaches zero empties the list, and each removal
				// is saved as it happens. If the lookup throws, the catch skips the emptying, and
				// the later pass appends to whatever items remain.
				PickList mappingList = (PickList)GetPickList(GetPickLists(GetActFramework(QBCore._act)), GetResourceString(31526));
				while (GetCount(GetPickListItems(mappingList)) > 0)
				{
					RemoveListItemAt(GetPickListItems(mappingList), 0);
					SavePickList(GetPickLists(GetActFramework(QBCore._act)), mappingList);
				}
			}
			catch { }
			// Custom fields
			try
			{
				// The custom list is fetched again for every row. A row whose exclusion check
				// throws is skipped, the same as an excluded row.
				for (int row = 0; row < GetRowCount(GetGridRows(grid_FieldMapping)); row++)
				{
					PickList customList = (PickList)GetPickList(GetPickLists(GetActFramework(QBCore._act)), GetResourceString(40060));
					try
					{
						if (IsExcludedRow(row))
						{
							continue;
						}
					}
					catch
					{
						continue;
					}
					// Every row is offered to all ten slots. A slot's callback fires only when the
					// row's tag equals that slot's tag string and a list item's value equals the
					// slot prefix plus the row's source name.
					StoreCustomField(customList, row, 39970, 59232, (field, key) =>
					{
						QBCore.MapFD_Custom1 = field;
						QBCore.FCustom1 = key;
						QBCore.MapFD_Custom1_Type = GetFieldType(QBCore.MapFD_Custom1).ToString();
					});
					StoreCustomField(customList, row, 39988, 59242, (field, key) =>
					{
						QBCore.MapFD_Custom2 = field;
						QBCore.FCustom2 = key;
						QBCore.MapFD_Custom2_Type = GetFieldType(QBCore.MapFD_Custom2).ToString();
					});
					StoreCustomField(customList, row, 40006, 59252, (field, key) =>
					{
						QBCore.MapFD_Custom3 = field;
						QBCore.FCustom3 = key;
						QBCore.MapFD_Custom3_Type = GetFieldType(QBCore.MapFD_Custom3).ToString();
					});
					StoreCustomField(customList, row, 40024, 59262, (field, key) =>
					{
						QBCore.MapFD_Custom4 = field;
						QBCore.FCustom4 = key;
						QBCore.MapFD_Custom4_Type = GetFieldType(QBCore.MapFD_Custom4).ToString();
					});
					StoreCustomField(customList, row, 40042, 59272, (field, key) =>
					{
						QBCore.MapFD_Custom5 = field;
						QBCore.FCustom5 = key;
						QBCore.MapFD_Custom5_Type = GetFieldType(QBCore.MapFD_Custom5).ToString();
					});
					StoreCustomField(customList, row, 62766, 62678, (field, key) =>
					{
						QBCore.MapFD_Custom6 = field;
						QBCore.FCustom6 = key;
						QBCore.MapFD_Custom6_Type = GetFieldType(QBCore.MapFD_Custom6).ToString();
					});
					StoreCustomField(customList, row, 62784, 62688, (field, key) =>
					{
						QBCore.MapFD_Custom7 = field;
						QBCore.FCustom7 = key;
						QBCore.MapFD_Custom7_Type = GetFieldType(QBCore.MapFD_Custom7).ToString();
					});
					StoreCustomField(customList, row, 62802, 62698, (field, key) =>
					{
						QBCore.MapFD_Custom8 = field;
						QBCore.FCustom8 = key;
						QBCore.MapFD_Custom8_Type = GetFieldType(QBCore.MapFD_Custom8).ToString();
					});
					StoreCustomField(customList, row, 62820, 62708, (field, key) =>
					{
						QBCore.MapFD_Custom9 = field;
						QBCore.FCustom9 = key;
						QBCore.MapFD_Custom9_Type = GetFieldType(QBCore.MapFD_Custom9).ToString();
					});
					StoreCustomField(customList, row, 62838, 62718, (field, key) =>
					{
						QBCore.MapFD_Custom10 = field;
						QBCore.FCustom10 = key;
						QBCore.MapFD_Custom10_Type = GetFieldType(QBCore.MapFD_Custom10).ToString();
					});
					// Saves once after all ten slots were tried for this row. StoreCustomField has
					// already saved after each description it changed.
					SavePickList(GetPickLists(GetActFramework(QBCore._act)), customList);
				}
			}
			catch { }
			// Standard fields
			for (int row = 0; row < GetRowCount(GetGridRows(grid_FieldMapping)); row++)
			{
				// The list is fetched again for each row and saved at the end of that row, so
				// items from earlier rows are already stored.
				PickList mappingList = (PickList)GetPickList(GetPickLists(GetActFramework(QBCore._act)), GetResourceString(31526));
				try
				{
					if (IsExcludedRow(row))
					{
						continue;
					}
				}
				catch
				{
					continue;
				}
				// These are separate if statements rather than else-if, so each row is tested
				// against every source name. A row adds more than one item only if several
				// resource strings are equal.
				if (IsSourceField(row, 93262))
				{
					AddMappingItem(mappingList, row, 59282);
					QBCore.MapFD_BillA1 = GetTargetField(row);
				}
				if (IsSourceField(row, 93328))
				{
					AddMappingItem(mappingList, row, 59304);
					QBCore.MapFD_BillA2 = GetTargetField(row);
				}
				if (IsSourceField(row, 93366))
				{
					AddMappingItem(mappingList, row, 59326);
					QBCore.MapFD_BillA3 = GetTargetField(row);
				}
				if (IsSourceField(row, 93404))
				{
					AddMappingItem(mappingList, row, 59348);
					QBCore.MapFD_BillA4 = GetTargetField(row);
				}
				if (IsSourceField(row, 93442))
				{
					AddMappingItem(mappingList, row, 59370);
					QBCore.MapFD_BillA5 = GetTargetField(row);
				}
				// Location fields
				if (IsSourceField(row, 93480))
				{
					AddMappingItem(mappingList, row, 59392);
					QBCore.MapFD_BillCity = GetTargetField(row);
				}
				if (IsSourceField(row, 93508))
				{
					AddMappingItem(mappingList, row, 59418);
					QBCore.MapFD_BillState = GetTargetField(row);
				}
				if (IsSourceField(row, 93538))
				{
					AddMappingItem(mappingList, row, 59446);
					QBCore.MapFD_BillZip = GetTargetField(row);
				}
				if (IsSourceField(row, 93564))
				{
					AddMappingItem(mappingList, row, 59470);
					QBCore.MapFD_BillCountry = GetTargetField(row);
				}
				if (IsSourceField(row, 20772))
				{
					AddMappingItem(mappingList, row, 59502);
					QBCore.MapFD_Phone = GetTargetField(row);
				}
				if (IsSourceField(row, 5590))
				{
					AddMappingItem(mappingList, row, 59522);
					QBCore.MapFD_Fax = GetTargetField(row);
				}
				if (IsSourceField(row, 5644))
				{
					AddMappingItem(mappingList, row, 59538);
					QBCore.MapFD_AltPhone = GetTargetField(row);
				}
				if (IsSourceField(row, 20910))
				{
					AddMappingItem(mappingList, row, 49718);
					QBCore.MapFD_Email = GetTargetField(row);
				}
				// Business fields
				if (IsSourceField(row, 16346))
				{
					AddMappingItem(mappingList, row, 59594);
					QBCore.MapFD_Terms = GetTargetField(row);
				}
				if (IsSourceField(row, 16202))
				{
					AddMappingItem(mappingList, row, 59614);
					QBCore.MapFD_Rep = GetTargetField(row);
				}
				// These two source names are only recorded in the pick list; no QBCore field is
				// assigned for them.
				if (IsSourceField(row, 20850))
				{
					AddMappingItem(mappingList, row, 59630);
				}
				if (IsSourceField(row, 93644))
				{
					AddMappingItem(mappingList, row, 59666);
				}
				if (IsSourceField(row, 93598))
				{
					AddMappingItem(mappingList, row, 59564);
					QBCore.MapFD_AltContact = GetTargetField(row);
				}
				SavePickList(GetPickLists(GetActFramework(QBCore._act)), mappingList);
			}
		}

		/// <summary>
		/// Returns at once unless the row's tag text equals the tag resource. Otherwise it scans
		/// the custom list for items whose value is the prefix resource followed by the source name
		/// in cell 0. Example: with prefix P and source "X", the item valued P+"X" gets the target
		/// name from cell 1 as its description, and the list is saved. The callback then receives
		/// the contact field found by that name and "X" as the key. Any exception is swallowed, so
		/// the caller moves on to the next slot.
		/// </summary>
		private void StoreCustomField(PickList customList, int row, int tagKey, int prefixKey, Action<ContactFieldDescriptor, string> store)
		{
			try
			{
				if (!AreEqual(GetTag(GetRow(GetGridRows(grid_FieldMapping), row)).ToString(), GetResourceString(tagKey)))
				{
					return;
				}
				object cells = GetRowCells(row);
				for (int index = 0; index < GetCount(GetPickListItems(customList)); index++)
				{
					object item = GetPickListItemAt(GetPickListItems(customList), index);
					if (AreEqual(GetItemValue(item).ToString(), ConcatStrings(GetResourceString(prefixKey), GetCellValue(GetCellAt(cells, 0))?.ToString())))
					{
						SetDescription(item, GetCellValue(GetCellAt(cells, 1)).ToString());
						SavePickList(GetPickLists(GetActFramework(QBCore._act)), customList);
						store((ContactFieldDescriptor)FindContactFieldByName(GetCellValue(GetCellAt(cells, 1)).ToString()), GetCellValue(GetCellAt(cells, 0)).ToString());
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Used by every per-row helper, so all of them read the same grid_FieldMapping row.
		/// </summary>
		private object GetRowCells(int row)
		{
			return GetCells(GetRow(GetGridRows(grid_FieldMapping), row));
		}

		/// <summary>
		/// A row is excluded when the cell named by resource 93624 holds the text of resource
		/// 93300. A null value there makes ToString throw, and both callers' catch blocks turn that
		/// into a skip.
		/// </summary>
		private bool IsExcludedRow(int row)
		{
			return AreEqual(GetCellValue(GetCellByName(GetRowCells(row), GetResourceString(93624))).ToString(), GetResourceString(93300));
		}

		/// <summary>
		/// The null-conditional call lets an empty source cell compare as null instead of throwing.
		/// </summary>
		private bool IsSourceField(int row, int fieldKey)
		{
			return AreEqual(GetCellValue(GetCellAt(GetRowCells(row), 0))?.ToString(), GetResourceString(fieldKey));
		}

		/// <summary>
		/// The item name comes from the itemKey resource. Its value is taken from the same named
		/// cell that IsExcludedRow checks.
		/// </summary>
		private void AddMappingItem(PickList mappingList, int row, int itemKey)
		{
			AddPickListItem(GetPickListItems(mappingList), new PickListItem(GetResourceString(itemKey), GetCellValue(GetCellByName(GetRowCells(row), GetResourceString(93624))).ToString()));
		}

		/// <summary>
		/// Cell 1 holds the target field's name, which is resolved to a contact field descriptor.
		/// If the cell value is null, ToString throws.
		/// </summary>
		private ContactFieldDescriptor GetTargetField(int row)
		{
			return (ContactFieldDescriptor)FindContactFieldByName(GetCellValue(GetCellAt(GetRowCells(row), 1)).ToString());
		}
	}
}
