/*
 * Queries QuickBooks for its data extension definitions, records their names in an Act pick list,
 * and then copies that pick list into the field-mapping grid and the shared QBCore field
 * descriptors. The click handler runs in three phases whose order matters. It first empties or
 * creates the pick list. It then opens a QuickBooks session just long enough to run one XML
 * request and sorts the returned definitions into mapped and custom names. Finally it writes those
 * names as pick-list items, saves them and reads them back, so the grid and QBCore are filled from
 * the saved list rather than from local variables. Each custom item value starts with a per-slot
 * prefix that decides which slot, descriptor and grid tag it feeds.
 */
using System;
using System.Windows.Forms;
using QBImportTable;

namespace QBImportTable
{
    using DevExpress.XtraEditors;
    using Act.Framework.Contacts;
    using Act.Framework.PickLists;
    using Keystroke.InteropQBFC8;

    public partial class SetMapping : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Returns nothing; its results are side effects in three shared places: the pick list
        /// named by resource 40060, the rows and tags of grid_FieldMapping, and
        /// QBCore.MapFD_Custom1 to MapFD_Custom10. Many steps swallow their own exceptions, so a
        /// partial failure can leave some of those places updated and others untouched, and the
        /// shown code reports nothing to the user.
        /// </summary>
        public void btn_DetectCustom_Click(System.Object sender, System.EventArgs e)
        {
            // Only responses whose type value equals this constant are read as data extension
            // definition lists; every other response in the list is skipped.
            const int DataExtDefQueryResponseType = 1127;

            QBSessionManager session_mgr = null;
            IMsgSetRequest set_request = null;
            string xmlRequest = null;
            IMsgSetResponse set_response = null;
            IResponseList response_coll = null;

            // Up to five mapped names, filled in the order matching definitions arrive; the count
            // can go past five, but only the first five names are kept, and unfilled slots stay
            // empty strings that are still written to the pick list later.
            int mappedFieldCount = 0;
            string mappedField1 = "";
            string mappedField2 = "";
            string mappedField3 = "";
            string mappedField4 = "";
            string mappedField5 = "";

            // Up to ten custom names, filled the same way; the count keeps rising past ten, but
            // later names have no slot and are dropped, and only the first ten produce pick-list
            // items.
            int customFieldCount = 0;
            string customField1 = "";
            string customField2 = "";
            string customField3 = "";
            string customField4 = "";
            string customField5 = "";
            string customField6 = "";
            string customField7 = "";
            string customField8 = "";
            string customField9 = "";
            string customField10 = "";

            PickList pickList_Cust;
            IResponse response = null;
            IDataExtDefRetList dataRet = null;
            ENAssignToObject abc;

            try
            {
                // Looks up the pick list by name through the Act framework and casts it; if the
                // list does not exist or the cast fails, control goes to the catch below, which
                // creates the list.
                pickList_Cust = (PickList)GetPickList(GetPickLists(GetActFramework(QBCore._act)), GetResourceString(40060));
                // Removes the item at index 0 and saves after every removal, re-reading the count
                // on each pass; a list of three items takes three removals and three saves before
                // the count reaches zero and the loop ends.
                while (GetCount(GetPickListItems(pickList_Cust)) > 0)
                {
                    RemoveListItemAt(GetPickListItems(pickList_Cust), 0);
                    SavePickList(GetPickLists(GetActFramework(QBCore._act)), pickList_Cust);
                }
            }
            catch
            {
                // Reached on any exception from the lookup, cast, removal or save, so creation is
                // attempted in each of those cases, including when the list exists but a removal
                // failed; a failure to create is ignored, and a still missing list only surfaces
                // at the later unguarded lookup.
                try
                {
                    CreatePickList(GetPickLists(GetActFramework(QBCore._act)), (PickListType)1, GetResourceString(40060));
                }
                catch
                {
                }
            }

            // A new session manager is made for each click, and the calls follow the QBFC order:
            // open the connection, begin a session, run the request, end the session, then close
            // the connection.
            session_mgr = new QBSessionManagerClass();
            OpenQBConnection(session_mgr, GetResourceString(542), GetResourceString(552));
            BeginQBSession(session_mgr, "", ENOpenMode.omDontCare);

            set_request = (IMsgSetRequest)CreateMsgSetRequest(session_mgr, 6);
            SetOnError(GetAttributes(set_request), ENRqOnError.roeContinue);

            // The request is a prepared XML document taken from resource 93708 and executed
            // directly as text; all its responses come back in one response list.
            xmlRequest = GetResourceString(93708);
            set_response = (IMsgSetResponse)ExecuteXmlRequests(session_mgr, xmlRequest);
            response_coll = (IResponseList)GetResponseList(set_response);

            // The session and connection are closed before the responses are walked, so everything
            // below works only on the response objects already returned.
            EndQBSession(session_mgr);
            CloseQBConnection(session_mgr);

            // Walks every response in the returned list; an empty list leaves both counts at zero,
            // so only the five fixed items, with empty second text, reach the pick list.
            for (int j = 0; j <= response_coll.Count - 1; j++)
            {
                response = (IResponse)GetResponseAt(response_coll, j);

                // Responses without detail carry nothing to read and are skipped before the type
                // check.
                if (GetResponseDetail(response) != null)
                {
                    if (GetResponseTypeValue(GetResponseType(response)) == DataExtDefQueryResponseType)
                    {
                        // The cast relies on the type check above, because the detail of any other
                        // response type is a different kind of list.
                        dataRet = (IDataExtDefRetList)GetResponseDetail(response);

                        for (int k = 0; k <= dataRet.Count - 1; k++)
                        {
                            // Any exception while reading one definition skips only the rest of
                            // that definition. If it happens after a counter was incremented but
                            // before the name was read, that slot stays empty yet still counts, so
                            // a custom item is later added with its prefix and an empty name.
                            try
                            {
                                IDataExtDefRet dataDefRrt = (IDataExtDefRet)GetDataExtDefAt(dataRet, k);

                                // Only the first entry of the assigned object list decides the
                                // classification; a definition assigned to several object types is
                                // judged by its first one alone.
                                abc = dataDefRrt.AssignToObjectList.GetAt(0);
                                // The enum value is compared in its string form with resource
                                // 94090; each match takes the next custom slot, so the third match
                                // goes into customField3.
                                if (AreEqual(abc.ToString(), GetResourceString(94090)))
                                {
                                    customFieldCount++;

                                    // The counter is incremented before this chain, so an eleventh
                                    // match raises customFieldCount to 11 but hits no branch and
                                    // its name is lost.
                                    if (customFieldCount == 1)
                                        customField1 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 2)
                                        customField2 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 3)
                                        customField3 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 4)
                                        customField4 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 5)
                                        customField5 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 6)
                                        customField6 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 7)
                                        customField7 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 8)
                                        customField8 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 9)
                                        customField9 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (customFieldCount == 10)
                                        customField10 = (string)dataDefRrt.DataExtName.GetValue();
                                }

                                // The same first entry is read again and tested on its own against
                                // resource 94116, so the two classifications are checked
                                // separately for each definition.
                                abc = dataDefRrt.AssignToObjectList.GetAt(0);
                                if (AreEqual(abc.ToString(), GetResourceString(94116)))
                                {
                                    mappedFieldCount++;

                                    // Matches past the fifth still increment mappedFieldCount but
                                    // are not stored, because there are only five mapped pick-list
                                    // items.
                                    if (mappedFieldCount == 1)
                                        mappedField1 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (mappedFieldCount == 2)
                                        mappedField2 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (mappedFieldCount == 3)
                                        mappedField3 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (mappedFieldCount == 4)
                                        mappedField4 = (string)dataDefRrt.DataExtName.GetValue();
                                    else if (mappedFieldCount == 5)
                                        mappedField5 = (string)dataDefRrt.DataExtName.GetValue();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            try
            {
                GetPickList(GetPickLists(GetActFramework(QBCore._act)), GetResourceString(40060));
            }
            catch
            {
            }

            // Unlike the earlier lookups, this one is not guarded, so if the list still cannot be
            // obtained the exception leaves the handler and neither the pick list nor the grid is
            // updated.
            pickList_Cust = (PickList)GetPickList(GetPickLists(GetActFramework(QBCore._act)), GetResourceString(40060));
            // Emptying and saving the list here means the saved list holds only the items added
            // below, from this run's query.
            ClearPickListItems(GetPickListItems(pickList_Cust));
            SavePickList(GetPickLists(GetActFramework(QBCore._act)), pickList_Cust);

            // The five fixed items are always added, whatever mappedFieldCount is; each pairs a
            // fixed resource text with a mapped name, which is empty when fewer than five were
            // found.
            AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem(GetResourceString(39970), mappedField1));
            AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem(GetResourceString(39988), mappedField2));
            AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem(GetResourceString(40006), mappedField3));
            AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem(GetResourceString(40024), mappedField4));
            AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem(GetResourceString(40042), mappedField5));

            // Custom items are added only up to customFieldCount, each built as a per-slot prefix
            // resource followed by the custom name, with empty second text; with three custom
            // names the list ends with eight items, five fixed and three prefixed.
            if (customFieldCount >= 1)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(59232), customField1), ""));
            if (customFieldCount >= 2)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(59242), customField2), ""));
            if (customFieldCount >= 3)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(59252), customField3), ""));
            if (customFieldCount >= 4)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(59262), customField4), ""));
            if (customFieldCount >= 5)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(59272), customField5), ""));
            if (customFieldCount >= 6)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(62678), customField6), ""));
            if (customFieldCount >= 7)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(62688), customField7), ""));
            if (customFieldCount >= 8)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(62698), customField8), ""));
            if (customFieldCount >= 9)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(62708), customField9), ""));
            if (customFieldCount >= 10)
                AddPickListItem(GetPickListItems(pickList_Cust), new PickListItem((string)ConcatStrings(GetResourceString(62718), customField10), ""));

            // One save stores all added items; the read-back below reloads the list by name, so it
            // sees what was saved rather than this local object.
            SavePickList(GetPickLists(GetActFramework(QBCore._act)), pickList_Cust);

            // If reloading the list or reading its count throws, the whole read-back is dropped
            // silently and the grid and QBCore descriptors keep their earlier state.
            try
            {
                PickList pickList_Saved = (PickList)GetPickList(GetPickLists(GetActFramework(QBCore._act)), GetResourceString(40060));
                int itemIndex = 0;
                // The count is re-read on every pass; for the eight-item example, itemIndex runs
                // from 0 to 7.
                while (itemIndex < GetCount(GetPickListItems(pickList_Saved)))
                {
                    try
                    {
                        // Both strings start empty, so a failed read of the value or the
                        // description leaves an empty string instead of stopping the item.
                        string fieldName = "";
                        string fieldDesc = "";

                        try
                        {
                            // The item value is the text tested for the slot prefixes below; for
                            // custom items it is the prefix followed by the custom name.
                            fieldName = GetItemValue(GetPickListItemAt(GetPickListItems(pickList_Saved), itemIndex)).ToString();
                        }
                        catch
                        {
                        }

                        try
                        {
                            // The description is the Act contact field name to look up, and it
                            // becomes the second grid cell of any row added for this item.
                            fieldDesc = (string)GetItemDescription(GetPickListItemAt(GetPickListItems(pickList_Saved), itemIndex));
                        }
                        catch
                        {
                        }

                        //Custom fields
                        try
                        {
                            // Slot 1 sets the pattern that all ten slots repeat. When the value
                            // contains the slot prefix, the code looks up the contact field for
                            // QBCore. It adds a grid row only if no row already carries the slot
                            // tag. It then tags every row whose first cell equals the value with
                            // the prefix removed. Each slot tests on its own, so a value
                            // containing several prefixes is handled by every matching block.
                            if (ContainsText(fieldName, GetResourceString(59232)))
                            {
                                try
                                {
                                    // A failure here is ignored on its own, so the grid update for
                                    // slot 1 still runs even when the lookup or the cast throws.
                                    QBCore.MapFD_Custom1 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);
                                }
                                catch
                                {
                                }

                                // The slot tag, resource 39970, is the same text used for the
                                // first fixed pick-list item; the scan covers every row and does
                                // not stop at the first match.
                                bool isExist = false;
                                for (int i3 = 0; i3 < GetRowCount(GetGridRows(grid_FieldMapping)); i3++)
                                {
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), i3))), GetResourceString(39970)))
                                        isExist = true;
                                }

                                // The new row's first cell is the value with the prefix stripped,
                                // so for an item built as the prefix followed by Region this cell
                                // holds Region; the second cell is the description.
                                if (!isExist)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(59232), ""), fieldDesc });

                                // This tagging runs whether or not a row was just added, so an
                                // existing row with the same first cell also gets the tag, and
                                // more than one row can end up carrying it.
                                for (int i3 = 0; i3 < GetRowCount(GetGridRows(grid_FieldMapping)); i3++)
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), i3)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(59232), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), i3), GetResourceString(39970));
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Slot 2 guards each step separately: a failed lookup, a failed
                            // check-and-add, or a failure on a single row still lets the remaining
                            // steps and rows run.
                            if (ContainsText(fieldName, GetResourceString(59242)))
                            {
                                try
                                {
                                    QBCore.MapFD_Custom2 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);
                                }
                                catch
                                {
                                }

                                bool isExist;
                                try
                                {
                                    isExist = false;
                                    for (int count = 0; count < GetRowCount(GetGridRows(grid_FieldMapping)); count++)
                                    {
                                        if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), count))), GetResourceString(39988)))
                                            isExist = true;
                                    }

                                    if (!isExist)
                                        AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(59242), ""), fieldDesc });
                                }
                                catch
                                {
                                }

                                // Each row's compare-and-tag is wrapped on its own, and k2 is
                                // advanced outside that guard, so a row whose check throws is
                                // passed over and tagging goes on with the next row.
                                int k2 = 0;
                                while (k2 < GetRowCount(GetGridRows(grid_FieldMapping)))
                                {
                                    try
                                    {
                                        if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), k2)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(59242), "")))
                                            SetTag(GetRow(GetGridRows(grid_FieldMapping), k2), GetResourceString(39988));
                                    }
                                    catch
                                    {
                                    }
                                    k2++;
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (ContainsText(fieldName, GetResourceString(59252)))
                            {
                                // From slot 3 on, the lookup has no guard of its own, so if it
                                // throws, the catch for this slot skips the whole grid update for
                                // it.
                                QBCore.MapFD_Custom3 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);

                                bool isExist = false;
                                for (int cnt = 0; cnt < GetRowCount(GetGridRows(grid_FieldMapping)); cnt++)
                                {
                                    // Slot 3 uses resource 40006 as its tag, the text of the third
                                    // fixed pick-list item.
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), cnt))), GetResourceString(40006)))
                                        isExist = true;
                                }

                                if (!isExist)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(59252), ""), fieldDesc });

                                for (int cnt = 0; cnt < GetRowCount(GetGridRows(grid_FieldMapping)); cnt++)
                                {
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), cnt)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(59252), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), cnt), GetResourceString(40006));
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (ContainsText(fieldName, GetResourceString(59262)))
                            {
                                // Slot 4 follows the slot 3 layout, with prefix resource 59262 and
                                // tag resource 40024.
                                QBCore.MapFD_Custom4 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);

                                bool isExist = false;
                                for (int x = 0; x < GetRowCount(GetGridRows(grid_FieldMapping)); x++)
                                {
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), x))), GetResourceString(40024)))
                                        isExist = true;
                                }

                                if (!isExist)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(59262), ""), fieldDesc });

                                for (int x = 0; x < GetRowCount(GetGridRows(grid_FieldMapping)); x++)
                                {
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), x)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(59262), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), x), GetResourceString(40024));
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (ContainsText(fieldName, GetResourceString(59272)))
                            {
                                // Slot 5 follows the same layout, with prefix resource 59272 and
                                // tag resource 40042, the last of the fixed item texts.
                                QBCore.MapFD_Custom5 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);

                                bool isExist = false;
                                for (int h = 0; h < GetRowCount(GetGridRows(grid_FieldMapping)); h++)
                                {
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), h))), GetResourceString(40042)))
                                        isExist = true;
                                }

                                if (!isExist)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(59272), ""), fieldDesc });

                                for (int h = 0; h < GetRowCount(GetGridRows(grid_FieldMapping)); h++)
                                {
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), h)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(59272), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), h), GetResourceString(40042));
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (ContainsText(fieldName, GetResourceString(62678)))
                            {
                                // From slot 6 on, the tags come from their own resources, here
                                // 62766, and no longer match the fixed pick-list item texts.
                                QBCore.MapFD_Custom6 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);

                                bool isExist = false;
                                for (int v = 0; v < GetRowCount(GetGridRows(grid_FieldMapping)); v++)
                                {
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), v))), GetResourceString(62766)))
                                        isExist = true;
                                }

                                if (!isExist)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(62678), ""), fieldDesc });

                                for (int v = 0; v < GetRowCount(GetGridRows(grid_FieldMapping)); v++)
                                {
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), v)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(62678), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), v), GetResourceString(62766));
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (ContainsText(fieldName, GetResourceString(62688)))
                            {
                                // Slot 7 uses prefix resource 62688 and tag resource 62784; flag
                                // plays the role that isExist plays in the other slots.
                                QBCore.MapFD_Custom7 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);

                                bool flag = false;
                                for (int v = 0; v < GetRowCount(GetGridRows(grid_FieldMapping)); v++)
                                {
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), v))), GetResourceString(62784)))
                                        flag = true;
                                }

                                if (!flag)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(62688), ""), fieldDesc });

                                for (int v = 0; v < GetRowCount(GetGridRows(grid_FieldMapping)); v++)
                                {
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), v)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(62688), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), v), GetResourceString(62784));
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (ContainsText(fieldName, GetResourceString(62698)))
                            {
                                // Slot 8 uses prefix resource 62698 and tag resource 62802.
                                QBCore.MapFD_Custom8 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);

                                bool flag2 = false;
                                for (int v = 0; v < GetRowCount(GetGridRows(grid_FieldMapping)); v++)
                                {
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), v))), GetResourceString(62802)))
                                        flag2 = true;
                                }

                                if (!flag2)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(62698), ""), fieldDesc });

                                for (int v = 0; v < GetRowCount(GetGridRows(grid_FieldMapping)); v++)
                                {
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), v)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(62698), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), v), GetResourceString(62802));
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (ContainsText(fieldName, GetResourceString(62708)))
                            {
                                // Slot 9 uses prefix resource 62708 and tag resource 62820,
                                // written as while loops that share one counter.
                                QBCore.MapFD_Custom9 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);

                                bool IsContainsStart = false;
                                int partsCount = 0;
                                while (partsCount < GetRowCount(GetGridRows(grid_FieldMapping)))
                                {
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), partsCount))), GetResourceString(62820)))
                                        IsContainsStart = true;

                                    partsCount++;
                                }

                                if (!IsContainsStart)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(62708), ""), fieldDesc });

                                // The counter must be reset because the existence scan left it at
                                // the row count; without the reset the tagging loop would not run
                                // at all.
                                partsCount = 0;
                                while (partsCount < GetRowCount(GetGridRows(grid_FieldMapping)))
                                {
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), partsCount)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(62708), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), partsCount), GetResourceString(62820));

                                    partsCount++;
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (ContainsText(fieldName, GetResourceString(62718)))
                            {
                                // Slot 10 uses prefix resource 62718 and tag resource 62838 and is
                                // the last slot, fed by customField10.
                                QBCore.MapFD_Custom10 = (ContactFieldDescriptor)FindContactFieldByName(fieldDesc);

                                bool IscellStart = false;
                                int rowStart = 0;
                                while (rowStart < GetRowCount(GetGridRows(grid_FieldMapping)))
                                {
                                    if (AreEqual(Convert.ToString(GetTag(GetRow(GetGridRows(grid_FieldMapping), rowStart))), GetResourceString(62838)))
                                        IscellStart = true;

                                    rowStart++;
                                }

                                if (!IscellStart)
                                    AddGridRow(GetGridRows(grid_FieldMapping), new object[] { ReplaceText(fieldName, GetResourceString(62718), ""), fieldDesc });

                                // Reset for the same reason as in slot 9, since rowStart ended the
                                // scan at the row count.
                                rowStart = 0;
                                while (rowStart < GetRowCount(GetGridRows(grid_FieldMapping)))
                                {
                                    if (AreEqual(GetCellValue(GetCellAt(GetCells(GetRow(GetGridRows(grid_FieldMapping), rowStart)), 0)).ToString(), ReplaceText(fieldName, GetResourceString(62718), "")))
                                        SetTag(GetRow(GetGridRows(grid_FieldMapping), rowStart), GetResourceString(62838));

                                    rowStart++;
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

                    // The index advances after the per-item guard, so an item whose processing
                    // throws is skipped rather than retried, and the loop always moves toward the
                    // item count.
                    itemIndex++;
                }
            }
            catch
            {
            }
        }
    }
}
