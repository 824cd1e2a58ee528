/*
 * Fills the field-mapping grid and the static QBCore mapping fields from pick lists stored in the
 * Act! framework. LoadMap first checks that the pick list named by resource 31526 can be read; if
 * that fails, it creates the list and falls back to LoadDefaultMap. Otherwise a second pick list,
 * named by resource 40060, supplies up to ten custom mappings, each added as a grid row and
 * tagged. The 31526 list then sets a fixed set of QBCore billing, contact and account field
 * descriptors. LoadNormalizedMap runs last, so it sees both the grid rows and the QBCore fields
 * set here.
 */
using Act.Framework.Contacts;
using Act.Framework.PickLists;
using DevExpress.XtraEditors;
using System.Runtime.CompilerServices;

namespace QBImportTable
{
  public partial class SetMapping : XtraForm
  {
    /// <summary>
    /// Loads the stored mapping into the grid and into QBCore. Any failure while reading one item
    /// is swallowed, so a partly readable pick list still yields every mapping that could be read.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadMap()
    {
      // Declared outside the probe so the list is still in scope for the final loop that sets the
      // QBCore field descriptors.
      PickList fieldMap;
      // Probe step: the lookup, the cast and the count all have to succeed before the stored map
      // is trusted. Any exception here sends control to the default path.
      try
      {
        PickList mapList = (PickList) this.GetPickList(this.GetPickLists(this.GetActFramework(QBCore._act)), this.GetResourceString(31526));
        // The count's result is discarded; the call only makes an unreadable item collection throw
        // here, before any QBCore field has been changed.
        this.GetCount(this.GetPickListItems(mapList));
      }
      catch
      {
        // Creates the pick list as type 1 under the same resource name, then loads the defaults
        // and returns. On this path neither the custom nor the standard mappings are read, and
        // LoadNormalizedMap is not called.
        CreatePickList(this.GetPickLists(this.GetActFramework(QBCore._act)), (PickListType) 1, this.GetResourceString(31526));
        this.LoadDefaultMap();
        return;
      }
      // Looked up again because the probe's local variable ended with its try block.
      fieldMap = (PickList) this.GetPickList(this.GetPickLists(this.GetActFramework(QBCore._act)), this.GetResourceString(31526));
      // If the 40060 list cannot be fetched or counted, this whole try is left and no custom rows
      // are added. The standard mappings below are still loaded.
      try
      {
        PickList pickList = (PickList) this.GetPickList(this.GetPickLists(this.GetActFramework(QBCore._act)), this.GetResourceString(40060));
        int index1 = 0;
        // The count is read again on every pass. For example, a list with three items runs index1
        // through 0, 1 and 2.
        while (index1 < this.GetCount(this.GetPickListItems(pickList)))
        {
          try
          {
            // Both strings default to empty, so an item whose value or description cannot be read
            // goes through the checks below with "" instead of stopping the loop.
            string str1 = "";
            string str2 = "";
            try
            {
              str1 = this.GetItemValue(this.GetPickListItemAt(this.GetPickListItems(pickList), index1)).ToString();
            }
            catch
            {
            }
            try
            {
              str2 = (string) this.GetItemDescription(this.GetPickListItemAt(this.GetPickListItems(pickList), index1));
            }
            catch
            {
            }
            // The ten marker blocks are separate ifs, each in its own try. An item is tested
            // against every marker, and a failure in one block does not skip the others.
            try
            {
              if (this.ContainsText(str1, this.GetResourceString(59232)))
              {
                // In this block a failed field lookup is swallowed, so the grid row is still added
                // even when QBCore.MapFD_Custom1 is not set.
                try
                {
                  QBCore.MapFD_Custom1 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                }
                catch
                {
                }
                // The row holds two cells: the value returned by ReplaceText for str1 and marker
                // 59232, and the raw description str2.
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(59232), ""),
                  (object) str2
                });
                // Scans every grid row, including the one just added. Every row whose first cell
                // equals the same ReplaceText result gets the tag, so earlier rows with matching
                // text are tagged again. For example, two older matching rows plus the new one
                // means three rows tagged.
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(59232), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(39970));
                }
              }
            }
            catch
            {
            }
            try
            {
              if (this.ContainsText(str1, this.GetResourceString(59242)))
              {
                try
                {
                  // As in the first block, a failed lookup leaves MapFD_Custom2 unchanged and does
                  // not stop the row from being added.
                  QBCore.MapFD_Custom2 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                }
                catch
                {
                }
                // Only this block also guards the row add and each row comparison on its own, so
                // one bad row or cell does not end the tagging scan for the rows that follow.
                try
                {
                  this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                  {
                    this.ReplaceText(str1, this.GetResourceString(59242), ""),
                    (object) str2
                  });
                }
                catch
                {
                }
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  try
                  {
                    bool flag = this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(59242), ""));
                    if (flag)
                      this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(39988));
                  }
                  catch
                  {
                  }
                }
              }
            }
            catch
            {
            }
            // From this block through the tenth, the field lookup is not guarded on its own. If it
            // throws, the block's catch skips both the row add and the tagging for this marker.
            try
            {
              if (this.ContainsText(str1, this.GetResourceString(59252)))
              {
                // The cast to ContactFieldDescriptor is done before the row is added. A failure
                // here leaves the grid without a row for this item under this marker.
                QBCore.MapFD_Custom3 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(59252), ""),
                  (object) str2
                });
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(59252), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(40006));
                }
              }
            }
            catch
            {
            }
            try
            {
              // Same pattern with marker 59262, writing MapFD_Custom4 and tag resource 40024.
              if (this.ContainsText(str1, this.GetResourceString(59262)))
              {
                QBCore.MapFD_Custom4 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(59262), ""),
                  (object) str2
                });
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(59262), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(40024));
                }
              }
            }
            catch
            {
            }
            try
            {
              // Same pattern with marker 59272, writing MapFD_Custom5 and tag resource 40042.
              if (this.ContainsText(str1, this.GetResourceString(59272)))
              {
                QBCore.MapFD_Custom5 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(59272), ""),
                  (object) str2
                });
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(59272), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(40042));
                }
              }
            }
            catch
            {
            }
            try
            {
              // Same pattern with marker 62678, writing MapFD_Custom6 and tag resource 62766.
              if (this.ContainsText(str1, this.GetResourceString(62678)))
              {
                QBCore.MapFD_Custom6 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(62678), ""),
                  (object) str2
                });
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(62678), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(62766));
                }
              }
            }
            catch
            {
            }
            try
            {
              // Same pattern with marker 62688, writing MapFD_Custom7 and tag resource 62784.
              if (this.ContainsText(str1, this.GetResourceString(62688)))
              {
                QBCore.MapFD_Custom7 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(62688), ""),
                  (object) str2
                });
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(62688), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(62784));
                }
              }
            }
            catch
            {
            }
            try
            {
              // Same pattern with marker 62698, writing MapFD_Custom8 and tag resource 62802.
              if (this.ContainsText(str1, this.GetResourceString(62698)))
              {
                QBCore.MapFD_Custom8 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(62698), ""),
                  (object) str2
                });
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(62698), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(62802));
                }
              }
            }
            catch
            {
            }
            try
            {
              // Same pattern with marker 62708, writing MapFD_Custom9 and tag resource 62820.
              if (this.ContainsText(str1, this.GetResourceString(62708)))
              {
                QBCore.MapFD_Custom9 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(62708), ""),
                  (object) str2
                });
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(62708), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(62820));
                }
              }
            }
            catch
            {
            }
            try
            {
              // Same pattern with marker 62718, writing MapFD_Custom10 and tag resource 62838.
              if (this.ContainsText(str1, this.GetResourceString(62718)))
              {
                QBCore.MapFD_Custom10 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
                this.AddGridRow(this.GetGridRows(this.grid_FieldMapping), new object[2]
                {
                  this.ReplaceText(str1, this.GetResourceString(62718), ""),
                  (object) str2
                });
                for (int index2 = 0; index2 < this.GetRowCount(this.GetGridRows(this.grid_FieldMapping)); ++index2)
                {
                  if (this.AreEqual(this.GetCellValue(this.GetCellAt(this.GetCells(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2)), 0)).ToString(), this.ReplaceText(str1, this.GetResourceString(62718), "")))
                    this.SetTag(this.GetRow(this.GetGridRows(this.grid_FieldMapping), index2), this.GetResourceString(62838));
                }
              }
            }
            catch
            {
            }
          }
          catch
          {
          }
          // The increment sits outside the per-item try, so an item whose processing throws is
          // passed over instead of being retried forever.
          ++index1;
        }
      }
      catch
      {
      }
      // Standard mappings use exact equality on the item value rather than the containment test
      // used for the custom markers. This loop is not wrapped in an outer try, so a throwing count
      // call would escape LoadMap.
      for (int index = 0; index < this.GetCount(this.GetPickListItems(fieldMap)); ++index)
      {
        try
        {
          // As in the custom loop, an unreadable value or description is left as "" rather than
          // ending this item early.
          string str1 = "";
          string str2 = "";
          try
          {
            str1 = this.GetItemValue(this.GetPickListItemAt(this.GetPickListItems(fieldMap), index)).ToString();
          }
          catch
          {
          }
          try
          {
            str2 = (string) this.GetItemDescription(this.GetPickListItemAt(this.GetPickListItems(fieldMap), index));
          }
          catch
          {
          }
          // Each of the eighteen checks below runs for every item, with no else. An empty
          // description leaves the existing QBCore field as it was. If the same value appears
          // twice, the last item with a non-empty description wins: for descriptions "A" then "",
          // the field keeps the lookup of "A".
          if (this.AreEqual(str1, this.GetResourceString(59282)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillA1 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59304)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillA2 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59326)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillA3 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59348)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillA4 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59370)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillA5 = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          // If a lookup or cast throws, the per-item catch skips the checks that remain for that
          // item only. Fields already assigned from that item keep their new values.
          if (this.AreEqual(str1, this.GetResourceString(59392)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillCity = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59418)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillState = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59446)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillZip = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59470)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_BillCountry = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          // The phone, fax, alternate phone, email and alternate contact checks follow the same
          // rule: the match must be exact and the description non-empty.
          if (this.AreEqual(str1, this.GetResourceString(59502)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_Phone = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59522)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_Fax = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59538)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_AltPhone = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          // Unlike its neighbours, this check uses resource 49718, outside the 59282–59630 range
          // used by the other standard keys.
          if (this.AreEqual(str1, this.GetResourceString(49718)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_Email = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59564)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_AltContact = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          // The terms, rep, account number and credit limit checks below complete the eighteen
          // standard fields.
          if (this.AreEqual(str1, this.GetResourceString(59594)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_Terms = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59614)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_Rep = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59630)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_AccountNumber = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
          if (this.AreEqual(str1, this.GetResourceString(59666)) && this.AreNotEqual(str2, ""))
            QBCore.MapFD_CreditLimit = (ContactFieldDescriptor) this.FindContactFieldByName(str2);
        }
        catch
        {
        }
      }
      // Runs only on the stored-map path, after both the grid rows and the QBCore descriptors have
      // been filled from the pick lists.
      this.LoadNormalizedMap();
    }
  }
}
