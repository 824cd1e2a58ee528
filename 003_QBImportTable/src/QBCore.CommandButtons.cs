/*
 * Hooks the plug-in into the host window and loads field mappings from a pick list.
 * AddCommandButton registers a command and places a text-only button on the matching command bars,
 * and AttachToToolbar inserts the ts_QSalesData control into the host's control collection next to
 * a named control. LoadCMapper scans the "Membership" pick list and fills shared fields for ten
 * numbered slots: a contact field descriptor, a company field descriptor, a text FCustomN and a
 * type string MapFD_CustomN_Type. The type strings are set after the scan, from the descriptors it
 * left behind. Nearly every step has its own try block, so a failed lookup leaves the fields it
 * would have set unchanged while the other steps still run.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.PickLists;
using Act.UI;
using Act.UI.Core;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Registers commandName with handler, then adds one shared button to every qualifying
        /// command bar of the explorer. The button is created with a null click handler, so
        /// commandName is its only link to handler. Registration comes before the bar scan, so a
        /// failure while scanning bars still leaves the command registered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCommandButton(CommandHandler handler, string caption, string parentMenu, string commandName, string description, Icon icon)
        {
            try
            {
                // Caption is passed as both the first and second constructor arguments, and it is
                // also set as the control text on the next lines.
                CommandBarButton button = new CommandBarButton(caption, caption, (EventHandler)null, commandName, (Image)null, (Image)null);
                SetCommandBarDisplayStyle(button, CommandBarControl.ItemDisplayStyle.Text);
                SetCommandBarControlText(button, caption);
                // RegisterType.Replace is passed so that calling this again with the same
                // commandName goes through the Replace registration path rather than a different
                // one.
                RegisterAppCommand(_act, commandName, handler, RegisterType.Replace);
                try
                {
                    // The bar count is fetched again on every pass, and the bound is count - 1
                    // with <=, so an empty collection gives -1 and the body never runs.
                    for (int i = 0; i <= GetCollectionBaseCount(GetCommandBarCollection(GetExplorer(_act))) - 1; i++)
                    {
                        CommandBar bar = (CommandBar)GetCommandBarAt(GetCommandBarCollection(GetExplorer(_act)), i);
                        bool isTargetBar;
                        // A bar qualifies in two ways: a non-custom menu bar named "Print | Mail",
                        // or any bar named "Contact | View/Edit" whatever its type or custom flag.
                        if (GetCommandBarType(bar) == CommandBarType.MenuBar && !IsCustomBar(bar) && AreStringsEqual(GetCommandBarName(bar), "Print | Mail"))
                        {
                            isTargetBar = true;
                        }
                        else
                        {
                            isTargetBar = AreStringsEqual(GetCommandBarName(bar), "Contact | View/Edit");
                        }
                        if (!isTargetBar)
                        {
                            continue;
                        }
                        // The check looks for an existing control with the same command, so
                        // calling this method repeatedly does not stack duplicate buttons on a
                        // bar.
                        bool isMissing = !ContainsCommandBarControl(GetCommandBarControls(bar), GetCommandBarControlCommand(button));
                        if (isMissing)
                        {
                            AddCommandBarControl(GetCommandBarControls(bar), button);
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Finds the position of a control with a given name among the host's controls, then adds
        /// ts_QSalesData and moves it to that position. The count is read once, before the add, so
        /// the new control never takes part in the search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AttachToToolbar()
        {
            try
            {
                int count = GetArrangedElementCount(GetControlControls(_act));
                int index = -1;
                try
                {
                    for (int i = 0; i < count; i++)
                    {
                        // The first match wins and ends the loop, so if two controls share the
                        // name, only the earlier index is used.
                        if (AreStringsEqual(GetControlName(GetControlAt(GetControlControls(_act), i)), GetString(61018)))
                        {
                            index = i;
                            break;
                        }
                    }
                }
                catch
                {
                    // A failure in this first search only shows a message. Index may still be -1,
                    // and the code goes on to the second search and the insert.
                    ShowMessage(GetString(61042));
                }
                try
                {
                    // A second name is tried only when the first search found nothing. If neither
                    // name matches, index stays -1 and is passed as is to the child-index call
                    // below.
                    if (index == -1)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            if (AreStringsEqual(GetControlName(GetControlAt(GetControlControls(_act), i)), GetString(61090)))
                            {
                                index = i;
                                break;
                            }
                        }
                    }
                    // The control has to be in the collection before its child index can be set,
                    // so the add must come first.
                    AddControls(GetControlControls(_act), new Control[] { ts_QSalesData });
                    SetControlChildIndex(GetControlControls(_act), ts_QSalesData, index);
                }
                catch
                {
                    // The message includes the index that was tried, for example -1 when neither
                    // name was found.
                    ShowMessage(FormatString(GetString(62620), (object)index));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// For each of ten slots, looks for a marker string inside each pick list item's value. On
        /// a match it maps the item's description to a contact field and a company field, and
        /// stores the value with the marker stripped. After the scan, it records a data type for
        /// each slot whose type string is still empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadCMapper()
        {
            try
            {
                // If this lookup or cast fails, the outer catch skips the whole scan, but the
                // type-filling part after it still runs because it sits outside this try.
                PickList pickList = (PickList)GetPickList(GetPickLists(GetActFramework(_act)), "Membership");
                for (int g = 0; g < GetCollectionBaseCount(GetPickListItems(pickList)); g++)
                {
                    try
                    {
                        // Both locals start empty, so an item whose value or description cannot be
                        // read still goes through the slot checks with an empty string.
                        string itemValue = "";
                        string fieldName = "";
                        try
                        {
                            // The value and the description are read in separate try blocks, so a
                            // failure on one does not lose the other.
                            itemValue = GetPickListItemValue(GetPickListItemAt(GetPickListItems(pickList), g)).ToString();
                        }
                        catch
                        {
                        }
                        try
                        {
                            fieldName = (string)GetPickListItemDescription(GetPickListItemAt(GetPickListItems(pickList), g));
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Each slot check is its own try block with no else. One item can
                            // match several markers and set several slots, and when a later item
                            // also matches a slot, it overwrites what an earlier one set: the last
                            // match wins.
                            if (StringContains(itemValue, GetString(59232)))
                            {
                                MapFD_Custom1 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                // The marker is removed from the item value, and what remains
                                // becomes FCustom1.
                                FCustom1 = (string)ReplaceText(itemValue, GetString(59232), "");
                                try
                                {
                                    // The company lookup is guarded on its own. If it fails, the
                                    // contact descriptor and FCustom1 set above are kept, and
                                    // MapCFD_Custom1 keeps whatever value it had before.
                                    MapCFD_Custom1 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            // Slots 2 to 10 repeat the slot 1 pattern. Each has its own resource
                            // marker and writes only its own three fields.
                            if (StringContains(itemValue, GetString(59242)))
                            {
                                MapFD_Custom2 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                // For example, if an item's value is "Qty" followed by slot 2's
                                // marker, FCustom2 becomes "Qty" and MapFD_Custom2 is resolved
                                // from that item's description.
                                FCustom2 = (string)ReplaceText(itemValue, GetString(59242), "");
                                try
                                {
                                    MapCFD_Custom2 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            // Slot 3 follows the same steps. A failed contact lookup here skips
                            // the FCustom3 and company assignments, because they come after it in
                            // the same try.
                            if (StringContains(itemValue, GetString(59252)))
                            {
                                MapFD_Custom3 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                FCustom3 = (string)ReplaceText(itemValue, GetString(59252), "");
                                try
                                {
                                    MapCFD_Custom3 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            if (StringContains(itemValue, GetString(59262)))
                            {
                                MapFD_Custom4 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                FCustom4 = (string)ReplaceText(itemValue, GetString(59262), "");
                                try
                                {
                                    MapCFD_Custom4 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            if (StringContains(itemValue, GetString(59272)))
                            {
                                MapFD_Custom5 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                FCustom5 = (string)ReplaceText(itemValue, GetString(59272), "");
                                try
                                {
                                    MapCFD_Custom5 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            // The resource ids for slots 6 to 10 come from a different numeric
                            // range than those for slots 1 to 5, but the handling is identical.
                            if (StringContains(itemValue, GetString(62678)))
                            {
                                MapFD_Custom6 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                FCustom6 = (string)ReplaceText(itemValue, GetString(62678), "");
                                try
                                {
                                    MapCFD_Custom6 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            if (StringContains(itemValue, GetString(62688)))
                            {
                                MapFD_Custom7 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                FCustom7 = (string)ReplaceText(itemValue, GetString(62688), "");
                                try
                                {
                                    MapCFD_Custom7 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            if (StringContains(itemValue, GetString(62698)))
                            {
                                MapFD_Custom8 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                FCustom8 = (string)ReplaceText(itemValue, GetString(62698), "");
                                try
                                {
                                    MapCFD_Custom8 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            if (StringContains(itemValue, GetString(62708)))
                            {
                                MapFD_Custom9 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                FCustom9 = (string)ReplaceText(itemValue, GetString(62708), "");
                                try
                                {
                                    MapCFD_Custom9 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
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
                            if (StringContains(itemValue, GetString(62718)))
                            {
                                MapFD_Custom10 = (ContactFieldDescriptor)ConnectToEds(fieldName);
                                FCustom10 = (string)ReplaceText(itemValue, GetString(62718), "");
                                try
                                {
                                    MapCFD_Custom10 = (CompanyFieldDescriptor)ResolveCompanyFile(fieldName);
                                }
                                catch
                                {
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
                }
            }
            catch
            {
            }

            // A type is written only while the slot's type string is still empty. A type recorded
            // earlier is kept even if the scan above has since replaced the slot's descriptor.
            if (AreStringsEqual(MapFD_Custom1_Type, ""))
            {
                try
                {
                    // The type comes from the final descriptor of the scan. If reading it fails,
                    // the string stays empty, so a later call to this method can try again.
                    MapFD_Custom1_Type = GetFieldDataType(MapFD_Custom1).ToString();
                }
                catch
                {
                }
            }
            if (AreStringsEqual(MapFD_Custom2_Type, ""))
            {
                try
                {
                    MapFD_Custom2_Type = GetFieldDataType(MapFD_Custom2).ToString();
                }
                catch
                {
                }
            }
            if (AreStringsEqual(MapFD_Custom3_Type, ""))
            {
                try
                {
                    MapFD_Custom3_Type = GetFieldDataType(MapFD_Custom3).ToString();
                }
                catch
                {
                }
            }
            if (AreStringsEqual(MapFD_Custom4_Type, ""))
            {
                try
                {
                    MapFD_Custom4_Type = GetFieldDataType(MapFD_Custom4).ToString();
                }
                catch
                {
                }
            }
            if (AreStringsEqual(MapFD_Custom5_Type, ""))
            {
                try
                {
                    MapFD_Custom5_Type = GetFieldDataType(MapFD_Custom5).ToString();
                }
                catch
                {
                }
            }
            if (AreStringsEqual(MapFD_Custom6_Type, ""))
            {
                try
                {
                    MapFD_Custom6_Type = GetFieldDataType(MapFD_Custom6).ToString();
                }
                catch
                {
                }
            }
            if (AreStringsEqual(MapFD_Custom7_Type, ""))
            {
                try
                {
                    MapFD_Custom7_Type = GetFieldDataType(MapFD_Custom7).ToString();
                }
                catch
                {
                }
            }
            if (AreStringsEqual(MapFD_Custom8_Type, ""))
            {
                try
                {
                    MapFD_Custom8_Type = GetFieldDataType(MapFD_Custom8).ToString();
                }
                catch
                {
                }
            }
            if (AreStringsEqual(MapFD_Custom9_Type, ""))
            {
                try
                {
                    MapFD_Custom9_Type = GetFieldDataType(MapFD_Custom9).ToString();
                }
                catch
                {
                }
            }
            // Slot 10 ends the sequence. Each slot's type is filled independently, so a failure on
            // one slot does not stop the others.
            if (AreStringsEqual(MapFD_Custom10_Type, ""))
            {
                try
                {
                    MapFD_Custom10_Type = GetFieldDataType(MapFD_Custom10).ToString();
                }
                catch
                {
                }
            }
        }
    }
}
