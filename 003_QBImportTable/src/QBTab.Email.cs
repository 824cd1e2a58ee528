/*
 * Builds an HTML email for one Policy record from a template file and hands the finished file to
 * StartProcess. Email_Data first finds the template path, then reads header, footer and multi-line
 * item fields from the policy's custom entity fields. It lays the item lines out as rows of an
 * in-memory DataGridView, whose extra column names come from a pick list. It then scans the
 * template for tokens enclosed in '|' characters and replaces each one with a contact field value
 * or, for one token name, with an HTML table built from the header values and the visible grid
 * cells. The Template member holds the template path across calls; each call tries to set it
 * again, and it keeps its earlier value when both lookups fail.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;


using Act.Shared;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.Framework;
using Act.Framework.Database;
using Act.Framework.Contacts;
using Act.Framework.Activities;
using Act.Framework.Opportunities;
using Act.Framework.PickLists;
using Act.UI;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Keystroke.InteropQBFC8;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using Newtonsoft.Json;
using System.Net.Http;
namespace QBImportTable
{
    public sealed partial class QBTab : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Reads every value the email needs from Invoice and the current Act application, then
        /// fills the template and writes the result. Nearly every field read sits in its own empty
        /// catch, so a missing or unconvertible value leaves its default ("" or null) and
        /// processing continues. Only a missing template path stops the method early. Errors from
        /// the later template stage are shown by the inner handler; anything escaping earlier is
        /// shown by the outer handler with a prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Email_Data(Policy Invoice)
        {


            // Outer guard. Any exception not caught by the narrower handlers below is reported
            // through ShowMessage with the text from BoxInt(51210) in front of the exception
            // details.
            try
            {
                // Fixed names of the six base grid columns. These always exist and are always
                // added first, so they occupy grid column indexes 0 to 5.
                string ColName1;
                string ColName2;
                string ColName3;
                string ColName4;
                string ColName5;
                string ColName6;

                // Names of the five optional grid columns, read from a pick list. They stay null
                // when a lookup fails and are turned into "" before use.
                string ExtraColumn1;
                string ExtraColumn2;
                string ExtraColumn3;
                string ExtraColumn4;
                string ExtraColumn5;

                // Single-value header and footer fields from the policy. They appear only in the
                // HTML table's header section and footer, never as grid cells.
                string HeaderDate1;
                string HeaderDate2;
                string HeaderText1;
                string HeaderText2;
                string HeaderDate3;
                string HeaderText3;
                string HeaderAmount1;
                string HeaderAmount2;
                string HeaderAmount3;
                string HeaderText4;
                string FooterText1;
                string FooterText2;

                // Item fields that may hold several lines of text. They are split line by line
                // into grid rows. The numbering follows the row array slots they fill: LineField2
                // goes to slot 2, and so on up to slot 12.
                string LineField2;
                string LineField3;
                string LineField4;
                string LineField5;
                string LineField6;
                string LineField7;
                string LineField8;
                string LineField9;
                string LineField10;
                string LineField11;
                string LineField12;

                // First attempt at the template path: one line from the file at EmailSettingsPath,
                // with the text from BoxInt(1020) removed.
                try
                {
                    StreamReader SettingsReader = new StreamReader(EmailSettingsPath);
                    Template = (string)ReplaceText(ReadLine4(SettingsReader), BoxInt(1020), "");
                    CloseReader(SettingsReader);
                }
                catch
                {

                        try
                        {
                            // Fallback when the settings file cannot be opened or read: the
                            // registry value with the text from BoxInt(31192) appended. If this
                            // also throws, Template keeps whatever value it held before this call.
                            Template = (string)ConcatStrings(ReadRegistryValue(), BoxInt(31192));
                        }
                        catch
                        {
                        }

                }
                // Column names also serve as header text in the HTML table. ColName5 uses the same
                // BoxInt(2018) text that is later read as the custom field for HeaderAmount2.
                ColName1 = (string)BoxInt(39906);
                ColName2 = (string)BoxInt(28844);
                ColName3 = (string)BoxInt(39856);
                ColName4 = (string)BoxInt(14160);
                ColName5 = (string)BoxInt(2018);
                ColName6 = (string)BoxInt(39866);

                // Null here marks "not found in the pick list"; the null checks before the columns
                // are added rely on this starting value.
                ExtraColumn1 = null;

                ExtraColumn2 = null;

                ExtraColumn3 = null;

                ExtraColumn4 = null;

                ExtraColumn5 = null;
                try
                {
                    // One pick list is fetched once and shared by the five lookups below. If
                    // fetching it throws, the outer catch leaves all five extra names null.
                    var ColumnPickList = GetPickList4(GetPickLists(GetActFramework(_actApp)), BoxInt(40060));
                    try
                    {
                        // Each item is looked up in its own try, so a missing pick list value
                        // affects only its own column and not the ones after it.
                        ExtraColumn1 = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(ColumnPickList), BoxInt(39970)));
                    }
                    catch
                    {
                    }

                    try
                    {
                        ExtraColumn2 = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(ColumnPickList), BoxInt(39988)));
                    }
                    catch
                    {
                    }

                    try
                    {
                        ExtraColumn3 = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(ColumnPickList), BoxInt(40006)));
                    }
                    catch
                    {
                    }

                    try
                    {
                        ExtraColumn4 = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(ColumnPickList), BoxInt(40024)));
                    }
                    catch
                    {
                    }

                    try
                    {
                        ExtraColumn5 = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(ColumnPickList), BoxInt(40042)));
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }

                // Defaults of "" make a failed read produce an empty cell in the HTML table
                // instead of a null argument to FormatString.
                HeaderDate1 = "";
                HeaderDate2 = "";
                HeaderText1 = "";
                HeaderText2 = "";
                HeaderDate3 = "";
                HeaderText3 = "";
                HeaderAmount1 = "";
                HeaderAmount2 = "";
                HeaderAmount3 = "";
                HeaderText4 = "";
                FooterText2 = "";
                FooterText1 = "";

                try
                {
                    // Date fields are converted and re-emitted as short date strings. If the value
                    // is missing or does not convert, the exception is swallowed and the header
                    // stays "".
                    DateTime FieldDate = ConvertToDateTime(GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(17894)), true).ToString());
                    HeaderDate1 = FieldDate.ToShortDateString();
                }
                catch
                {
                }

                try
                {
                    string FieldText = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(14874)), true).ToString();
                    DateTime FieldDate = ConvertToDateTime(FieldText);
                    HeaderDate2 = FieldDate.ToShortDateString();
                }
                catch
                {
                }

                try
                {
                    HeaderText1 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(1838)), true).ToString();
                }
                catch
                {
                }

                try
                {
                    HeaderText2 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(16346)), true).ToString();
                }
                catch
                {
                }

                try
                {
                    string FieldText = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15978)), true).ToString();
                    DateTime FieldDate = ConvertToDateTime(FieldText);
                    HeaderDate3 = FieldDate.ToShortDateString();
                }
                catch
                {
                }

                try
                {
                    HeaderText3 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(16150)), true).ToString();
                }
                catch
                {
                }

                // HeaderAmount1 is set to the raw field text before formatting. If
                // ConvertToDecimal or FormatString throws, the unformatted text survives.
                // HeaderAmount2 and HeaderAmount3 below have no such step and stay "" on failure.
                try
                {
                    string FieldText = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(14754)), true).ToString();
                    HeaderAmount1 = FieldText;
                    // Formats the decimal with the format text from BoxInt(40086). The same format
                    // is used for all three amounts, so they render alike.
                    HeaderAmount1 = (string)FormatString(BoxInt(40086), ConvertToDecimal(FieldText));
                }
                catch
                {
                }

                try
                {
                    string FieldText = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(2018)), true).ToString();
                    HeaderAmount2 = (string)FormatString(BoxInt(40086), ConvertToDecimal(FieldText));
                }
                catch
                {
                }

                try
                {
                    string FieldText = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(14648)), true).ToString();
                    HeaderAmount3 = (string)FormatString(BoxInt(40086), ConvertToDecimal(FieldText));
                }
                catch
                {
                }

                try
                {
                    HeaderText4 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(16680)), true).ToString();
                }
                catch
                {
                }

                try
                {
                    FooterText1 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(16544)), true).ToString();
                }
                catch
                {
                }
                // Line breaks in the footer are swapped for the text from BoxInt(49960) so the
                // footer stays on one rendered line. This runs even when the field read failed, in
                // which case it has no effect on "".
                FooterText1 = (string)ReplaceText(FooterText1, GetNewLineString(), BoxInt(49960));

                try
                {
                    FooterText2 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(16614)), true).ToString();
                }
                catch
                {
                }
                FooterText2 = (string)ReplaceText(FooterText2, GetNewLineString(), BoxInt(49960));

                // Every line field starts as "" so that the splitting loop below never works on
                // null. A failed read simply yields an empty cell.
                LineField8 = "";
                LineField9 = "";
                LineField10 = "";
                LineField11 = "";
                LineField12 = "";
                LineField2 = "";

                try
                {
                    LineField8 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15120)), true).ToString();
                }
                catch
                {
                }

                try
                {
                    LineField9 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15212)), true).ToString();
                }
                catch
                {
                }

                try
                {
                    LineField10 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15304)), true).ToString();
                }
                catch
                {
                }

                try
                {
                    LineField11 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15396)), true).ToString();
                }
                catch
                {
                }

                try
                {
                    LineField12 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15488)), true).ToString();
                }
                catch
                {
                }

                try
                {
                    LineField2 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15584)), true).ToString();
                }
                catch
                {
                }

                LineField3 = "";
                try
                {
                    LineField3 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15684)), true).ToString();
                }
                catch
                {
                }

                LineField4 = "";
                try
                {
                    LineField4 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15850)), true).ToString();
                }
                catch
                {
                }

                LineField6 = "";
                try
                {
                    LineField6 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15032)), true).ToString();
                }
                catch
                {
                }

                LineField5 = "";
                try
                {
                    LineField5 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15774)), true).ToString();
                }
                catch
                {
                }

                LineField7 = "";
                try
                {
                    LineField7 = GetFieldByName(GetCustomEntityFields(Invoice), CustomEntityFieldName((string)BoxInt(15916)), true).ToString();
                }
                catch
                {
                }

                // The number of grid rows is driven by LineField2 alone: one row per '\n'
                // character plus one. For example, two '\n' characters in LineField2 give three
                // rows (x = 0, 1, 2). Other fields with more lines keep their extra lines in the
                // last row; fields with fewer lines run out early.
                int numberOfLineFeeds = 0;
                for (int i = 0; i < GetStringLength(LineField2); i++)
                {
                    if (GetCharAt(LineField2, i) == '\n')
                        numberOfLineFeeds = numberOfLineFeeds + 1;
                }
                // The grid is used only as an in-memory table of columns and rows for building the
                // HTML. It is not added to any control in this method.
                DataGridView table = new DataGridView();

                AddGridColumn(GetGridColumns(table), ColName1, ColName1);
                AddGridColumn(GetGridColumns(table), ColName2, ColName2);
                AddGridColumn(GetGridColumns(table), ColName3, ColName3);
                AddGridColumn(GetGridColumns(table), ColName4, ColName4);
                AddGridColumn(GetGridColumns(table), ColName5, ColName5);
                AddGridColumn(GetGridColumns(table), ColName6, ColName6);
                // Failed pick list lookups left these names null. Replacing null with "" lets
                // AddGridColumn and the StringEquals tests below work, and lets an unnamed column
                // be recognised and hidden.
                if (ExtraColumn1 == null)
                    ExtraColumn1 = "";
                if (ExtraColumn2 == null)
                    ExtraColumn2 = "";
                if (ExtraColumn3 == null)
                    ExtraColumn3 = "";
                if (ExtraColumn4 == null)
                    ExtraColumn4 = "";
                if (ExtraColumn5 == null)
                    ExtraColumn5 = "";
                // Every extra column is added even when unnamed, so the grid always has 11 columns
                // and the 11 values of each row line up by position. A column is then hidden when
                // its name is empty or equals its own marker text, which removes it from the HTML
                // output.
                AddGridColumn(GetGridColumns(table), ExtraColumn1, ExtraColumn1);
                if (StringEquals(ExtraColumn1, BoxInt(49976)) || StringEquals(ExtraColumn1, ""))
                    SetGridBandVisible(GetGridColumnByName(GetGridColumns(table), ExtraColumn1), false);
                AddGridColumn(GetGridColumns(table), ExtraColumn2, ExtraColumn2);
                if (StringEquals(ExtraColumn2, BoxInt(49994)) || StringEquals(ExtraColumn2, ""))
                    SetGridBandVisible(GetGridColumnByName(GetGridColumns(table), ExtraColumn2), false);
                AddGridColumn(GetGridColumns(table), ExtraColumn3, ExtraColumn3);
                if (StringEquals(ExtraColumn3, BoxInt(50012)) || StringEquals(ExtraColumn3, ""))
                    SetGridBandVisible(GetGridColumnByName(GetGridColumns(table), ExtraColumn3), false);
                AddGridColumn(GetGridColumns(table), ExtraColumn4, ExtraColumn4);
                if (StringEquals(ExtraColumn4, BoxInt(50030)) || StringEquals(ExtraColumn4, ""))
                    SetGridBandVisible(GetGridColumnByName(GetGridColumns(table), ExtraColumn4), false);
                AddGridColumn(GetGridColumns(table), ExtraColumn5, ExtraColumn5);
                if (StringEquals(ExtraColumn5, BoxInt(50050)) || StringEquals(ExtraColumn5, ""))
                    SetGridBandVisible(GetGridColumnByName(GetGridColumns(table), ExtraColumn5), false);

                // Inclusive upper bound: the loop runs numberOfLineFeeds + 1 times. Every pass
                // except the last peels one line off each split field; the last pass takes
                // everything left.
                for (var x = 0; x <= numberOfLineFeeds; x++)
                {
                    // Thirteen slots let each field use its own number as its index. Slots 0 and 1
                    // are never filled or read.
                    var NewRow = new string[13];
                    // Final row: the whole remaining text of each field goes in, with any
                    // separators removed. Extra lines beyond LineField2's count are therefore
                    // joined together in this last cell.
                    if (x == numberOfLineFeeds)
                    {
                        NewRow[2] = (string)ReplaceText(LineField2, GetNewLineString(), "");
                        NewRow[3] = (string)ReplaceText(LineField3, GetNewLineString(), "");
                        NewRow[4] = (string)ReplaceText(LineField4, GetNewLineString(), "");
                        NewRow[5] = (string)ReplaceText(LineField5, GetNewLineString(), "");
                        NewRow[6] = (string)ReplaceText(LineField6, GetNewLineString(), "");
                        // LineField7 has no split in the other branch, so slot 7 stays null on
                        // every row but the last, and the whole field appears only here.
                        NewRow[7] = (string)ReplaceText(LineField7, GetNewLineString(), "");
                        NewRow[8] = (string)ReplaceText(LineField8, GetNewLineString(), "");
                        NewRow[9] = (string)ReplaceText(LineField9, GetNewLineString(), "");
                        NewRow[10] = (string)ReplaceText(LineField10, GetNewLineString(), "");
                        NewRow[11] = (string)ReplaceText(LineField11, GetNewLineString(), "");
                        NewRow[12] = (string)ReplaceText(LineField12, GetNewLineString(), "");

                    }
                    else
                    {
                        try
                        {
                            // Splits off the first line and keeps the rest for the next row. For a
                            // two-character separator found at index 2 in a 7-character Rest,
                            // FirstLine is characters 0 and 1. The remainder starts at 2 + 2 = 4
                            // and runs for 7 - 2 - 2 = 3 characters.
                            string Rest = LineField2;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField2, 0, BreakAt);
                            LineField2 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            NewRow[2] = (string)ReplaceText(FirstLine, GetNewLineString(), "");
                        }
                        catch
                        {
                            // Reached when the field has no further separator or cannot be split.
                            // The whole remaining text goes into the cell and the field itself is
                            // emptied for later rows.
                            NewRow[2] = LineField2;
                            LineField2 = "";
                        }
                        try
                        {
                            string Rest = LineField3;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField3, 0, BreakAt);
                            LineField3 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            NewRow[3] = (string)ReplaceText(FirstLine, GetNewLineString(), "");
                        }
                        catch
                        {
                            // Same fallback as LineField2: the remaining text fills this row, and
                            // later rows get "" for this column.
                            NewRow[3] = LineField3;
                            LineField3 = "";
                        }
                        try
                        {
                            string Rest = LineField4;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField4, 0, BreakAt);
                            LineField4 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            NewRow[4] = (string)ReplaceText(FirstLine, GetNewLineString(), "");
                        }
                        catch
                        {
                            NewRow[4] = LineField4;
                            LineField4 = "";
                        }
                        // Slots 5 and 6 differ from the other fields: a non-empty line gets the
                        // text from BoxInt(50070) in front of it. An empty line leaves the slot
                        // null instead of producing a cell that holds only that prefix.
                        try
                        {
                            string Rest = LineField5;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField5, 0, BreakAt);
                            LineField5 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            if (!StringEquals(ReplaceText(FirstLine, GetNewLineString(), ""), ""))
                                NewRow[5] = (string)ConcatStrings(BoxInt(50070), ReplaceText(FirstLine, GetNewLineString(), ""));
                        }
                        catch
                        {
                            // In the fallback the prefix is added without the emptiness test, so
                            // once this field has run out, each later row still gets the prefix
                            // text on its own.
                            NewRow[5] = (string)ConcatStrings(BoxInt(50070), LineField5);
                            LineField5 = "";
                        }
                        try
                        {
                            string Rest = LineField6;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField6, 0, BreakAt);
                            LineField6 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            if (!StringEquals(ReplaceText(FirstLine, GetNewLineString(), ""), ""))
                                NewRow[6] = (string)ConcatStrings(BoxInt(50070), ReplaceText(FirstLine, GetNewLineString(), ""));
                        }
                        catch
                        {
                            NewRow[6] = (string)ConcatStrings(BoxInt(50070), LineField6);
                            LineField6 = "";
                        }
                        // Slots 8 to 12 follow the plain pattern used for slots 2 to 4: the first
                        // line with no prefix, or the whole remainder in the fallback.
                        try
                        {
                            string Rest = LineField8;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField8, 0, BreakAt);
                            LineField8 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            NewRow[8] = (string)ReplaceText(FirstLine, GetNewLineString(), "");
                        }
                        catch
                        {
                            NewRow[8] = LineField8;
                            LineField8 = "";
                        }
                        try
                        {
                            string Rest = LineField9;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField9, 0, BreakAt);
                            LineField9 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            NewRow[9] = (string)ReplaceText(FirstLine, GetNewLineString(), "");
                        }
                        catch
                        {
                            NewRow[9] = LineField9;
                            LineField9 = "";
                        }
                        try
                        {
                            string Rest = LineField10;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField10, 0, BreakAt);
                            LineField10 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            NewRow[10] = (string)ReplaceText(FirstLine, GetNewLineString(), "");
                        }
                        catch
                        {
                            NewRow[10] = LineField10;
                            LineField10 = "";
                        }
                        try
                        {
                            string Rest = LineField11;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField11, 0, BreakAt);
                            LineField11 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            NewRow[11] = (string)ReplaceText(FirstLine, GetNewLineString(), "");
                        }
                        catch
                        {
                            NewRow[11] = LineField11;
                            LineField11 = "";
                        }
                        try
                        {
                            string Rest = LineField12;
                            int BreakAt = IndexOfSubstring(Rest, GetNewLineString());
                            string FirstLine = (string)GetSubstring(LineField12, 0, BreakAt);
                            LineField12 = (string)GetSubstring(Rest, BreakAt + GetStringLength(GetNewLineString()), GetStringLength(Rest) - BreakAt - GetStringLength(GetNewLineString()));
                            NewRow[12] = (string)ReplaceText(FirstLine, GetNewLineString(), "");
                        }
                        catch
                        {
                            NewRow[12] = LineField12;
                            LineField12 = "";
                        }

                    }
                    try
                    {
                        // Values are passed in column order, with slot 3 first and slot 2 second.
                        // This places LineField3 in grid column 0 and LineField2 in column 1. The
                        // 11 values match the 6 base plus 5 extra columns. If adding a row throws,
                        // that row is silently left out.
                        AddGridRow(GetGridRows(table), new object[] { NewRow[3], NewRow[2], NewRow[4], NewRow[5], NewRow[6], NewRow[7], NewRow[8], NewRow[9], NewRow[10], NewRow[11], NewRow[12] });
                    }
                    catch
                    {
                    }
                }


                // Template stage. Exceptions from here on are shown in full through ShowMessage,
                // without the outer prefix.
                try
                {
                    StreamReader TemplateReader;

                    string EmailFileText;

                    string SaveLocation;
                    StreamWriter file;
                    // Second chance for an empty template path. This retry reads only the settings
                    // file, not the registry.
                    if (StringEquals(Template, ""))
                    {
                        try
                        {
                            StreamReader SettingsReader = new StreamReader(EmailSettingsPath);
                            Template = (string)ReplaceText(ReadLine4(SettingsReader), BoxInt(1020), "");
                            CloseReader(SettingsReader);
                        }
                        catch
                        {
                        }
                    }
                    // Without a template path nothing can be filled, so the user is shown the
                    // BoxInt(50076) message and no output file is written.
                    if (StringEquals(Template, ""))
                    {
                        ShowMessage(BoxInt(50076));
                        return;

                    }

                    // Template is used as a file path, and the whole file is read into memory. All
                    // token replacement below works on this in-memory string.
                    TemplateReader = new StreamReader(Template);
                    EmailFileText = ("");

                    EmailFileText = (string)ReadTextToEnd(TemplateReader);
                    CloseReader(TemplateReader);

                    // Commits the current contact's pending update before any of its fields are
                    // read into the template below.
                    CommitEntityUpdate(GetCurrentContact(GetApplicationState(_actApp)));
                    while (true)
                    {
                        // The scan always restarts at index 0. The loop ends only when fewer than
                        // two '|' characters remain, so each pass must remove the token it found.
                        // A substituted value that itself contains '|' is scanned again on later
                        // passes as if it were template text.
                        int lookFar = -1;
                        int Closing = -1;

                        lookFar = IndexOfCharFrom(EmailFileText, '|', 0);
                        if (lookFar == -1)
                        {
                            break;
                        }

                        Closing = IndexOfCharFrom(EmailFileText, '|', lookFar + 1);
                        if (Closing == -1)
                        {
                            break;
                        }

                        // The token includes both bars. For example, in "Dear |Name|," the bars
                        // sit at 5 and 10, so the length is 10 - 5 + 1 = 6 and the token is
                        // "|Name|".
                        string currentJournalItem = (string)GetSubstring(EmailFileText, lookFar, Closing - lookFar + 1);
                        // The text from BoxInt(50220) is stripped to get the lookup name. The full
                        // token in currentJournalItem is kept so it can be replaced in the
                        // document.
                        var outputString = (string)ReplaceText(currentJournalItem, BoxInt(50220), "");
                        string disp = "";

                        // Tokens containing the BoxInt(50226) marker are resolved against the "my
                        // contact" record, not the current contact. The marker is removed before
                        // the field name is looked up.
                        if (ContainsText(outputString, BoxInt(50226)))
                        {
                            outputString = (string)ReplaceText(outputString, BoxInt(50226), "");
                            ContactFieldDescriptor OSV = FindContactField(outputString);

                            try
                            {
                                // Date and DateTime fields are shortened to a short date string.
                                // If that conversion fails, the raw value text is kept. If the
                                // lookup or the value read throws, the token is replaced with "".
                                disp = GetPropertyValue(OSV, GetMyContactRecord(GetContacts9(GetActFramework(_actApp)))).ToString();
                                if (GetActFieldType(OSV) == FieldDataType.Date || GetActFieldType(OSV) == FieldDataType.DateTime)
                                {
                                    try
                                    {
                                        DateTime holder = ConvertToDateTime(disp);
                                        disp = holder.ToShortDateString();
                                    }
                                    catch
                                    {


                                    }
                                }
                                // Replacing currentJournalItem removes the token the scan just
                                // found, which lets the loop move on. Identical tokens elsewhere
                                // in the text are handled by the same ReplaceText call.
                                EmailFileText = (string)ReplaceText(EmailFileText, currentJournalItem, disp);
                            }
                            catch
                            {
                                EmailFileText = (string)ReplaceText(EmailFileText, currentJournalItem, "");
                            }
                        }
                        else if (StringEquals(outputString, BoxInt(39876)))
                        {
                            // For the one token name matching BoxInt(39876), an HTML table is
                            // assembled from fixed fragments and formatted values. The order is:
                            // the header values section, then the column header row, then one row
                            // per grid row, then the footer built from FooterText1 and
                            // FooterText2.
                            string TableHtml = ("");

                            TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50236));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50284), HeaderText1));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50332), HeaderDate3));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50386), HeaderText2));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50426), HeaderText3));
                            TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50464));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50486), HeaderDate2));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50532), HeaderDate1));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50580), HeaderText4));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50654), HeaderAmount2));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50710), HeaderAmount3));
                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50758), HeaderAmount1));
                            TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50814));
                            TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50236));

                            // Header cells are emitted only for visible columns with a non-empty
                            // name. This drops the hidden extra columns, and unnamed ones.
                            for (var i = 0; i < GetBaseCollectionCount(GetGridColumns(table)); i++)
                            {
                                if (IsGridBandVisible(GetGridColumnAt(GetGridColumns(table), i)))
                                {
                                    if (!StringEquals(GetGridColumnName(GetGridColumnAt(GetGridColumns(table), i)), ""))
                                        TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50862), GetGridColumnName(GetGridColumnAt(GetGridColumns(table), i))));
                                }
                            }
                            TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50890));
                            // Each grid row gets one cell per column that passes the same visible
                            // and non-empty name test as the header loop, so data cells stay
                            // aligned under their headers.
                            for (var i = 0; i < GetGridRowCount(GetGridRows(table)); i++)
                            {
                                TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50904));
                                for (var x = 0; x < GetBaseCollectionCount(GetGridColumns(table)); x++)
                                {
                                    if (IsGridBandVisible(GetGridColumnAt(GetGridColumns(table), x)))
                                    {
                                        if (!StringEquals(GetGridColumnName(GetGridColumnAt(GetGridColumns(table), x)), ""))
                                            TableHtml = (string)ConcatStrings(TableHtml, FormatString(BoxInt(50916), GetGridCellValue(GetGridCellAt(GetGridRowCells(GetGridRowAt(GetGridRows(table), i)), x))));
                                    }
                                }
                                TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50890));
                            }

                            TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50944));
                            TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50236));
                            TableHtml = (string)ConcatStrings(TableHtml, BoxInt(50964));
                            // The footer fragment takes two arguments, filled with the footer
                            // texts whose line breaks were replaced earlier.
                            TableHtml = (string)ConcatStrings(TableHtml, FormatTwoArgs(BoxInt(51054), FooterText1, FooterText2));
                            EmailFileText = (string)ReplaceText(EmailFileText, currentJournalItem, TableHtml);
                        }
                        else
                        {

                            // Any other token is treated as a field name on the current contact.
                            // Dates are handled and failures fall back to "" in the same way as
                            // the "my contact" branch.
                            ContactFieldDescriptor OSV = FindContactField(outputString);

                            try
                            {
                                disp = GetPropertyValue(OSV, GetCurrentContact(GetApplicationState(_actApp))).ToString();
                                if (GetActFieldType(OSV) == FieldDataType.Date || GetActFieldType(OSV) == FieldDataType.DateTime)
                                {
                                    try
                                    {
                                        DateTime holder = ConvertToDateTime(disp);
                                        disp = holder.ToShortDateString();
                                    }
                                    catch
                                    {

                                    }
                                }
                                EmailFileText = (string)ReplaceText(EmailFileText, currentJournalItem, disp);
                            }
                            catch
                            {
                                EmailFileText = (string)ReplaceText(EmailFileText, currentJournalItem, "");
                            }
                        }
                    }
                    // The output file has a fixed name under the user's application data folder.
                    // StreamWriter replaces any file from an earlier call.
                    SaveLocation = (string)CombinePath(GetFolderPath(Environment.SpecialFolder.ApplicationData), BoxInt(51186));
                    file = new StreamWriter(SaveLocation);
                    WriteLine4(file, EmailFileText);
                    CloseWriter(file);
                    // The writer is closed before the path goes to StartProcess, so the file is
                    // fully written when it is handed over.
                    StartProcess(SaveLocation);

                }
                catch (Exception v)
                {
                    // Reports any failure in the template stage, such as an unreadable template
                    // file or an unwritable output path, with the full exception text.
                    ShowMessage(v.ToString());
                }
            }
            catch (Exception ex)
            {
                // Reports failures that escaped the field-gathering code, with the BoxInt(51210)
                // text as a prefix.
                ShowMessage(ConcatStrings(BoxInt(51210), ex.ToString()));

            }


        }
    }
}
