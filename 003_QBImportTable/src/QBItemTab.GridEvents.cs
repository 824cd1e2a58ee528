/*
 * Handles the events for an item grid tab: it finds a custom entity field's name by its display
 * name, reloads the grid when the filter text or the checked record types change, fills new grid
 * rows with default values, runs a lookup dialog, and exports the loaded table to a text file that
 * it then opens. The handlers share state with the rest of the class: filter_Date and the show_
 * flags are set here before each LoadGridData call, RealKeys takes the value of TempKeys after the
 * lookup dialog, and the export reads dataTable1. The export path and act_path both depend on the
 * install directory stored in the registry.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.UI;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;

namespace QBImportTable
{
    public sealed partial class QBItemTab : UserControl
    {
        /// <summary>
        /// Gets the field descriptors of the Policy sub-entity named by descriptor through the Act
        /// framework's custom entity manager. Any exception, including a failed cast of
        /// ActFramework.CustomEntities, returns null, the same result as no match. For example, if
        /// the display names are "Item" and "Qty" and DisplayName is "Qty", the loop stops at i = 1
        /// and returns that descriptor's Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CustomEntityFieldName(string DisplayName)
        {
            try
            {
                CustomEntityDescriptor customEntityDescriptor = this.descriptor;
                Act.Framework.CustomEntities.CustomSubEntityManager<Policy> customEntityStore = ((Act.Framework.CustomEntities.CustomEntityManager)this.actApplication.ActFramework.CustomEntities).GetSubEntityManager<Policy>(customEntityDescriptor);
                CustomEntityFieldDescriptor[] temp = (CustomEntityFieldDescriptor[])customEntityStore.GetFieldDescriptors();
                int i = 0;
                // Linear scan for the first field whose DisplayName matches exactly; its name is
                // returned, as the callers read the field by it. If no field matches, the result is null.
                bool Conditation = i < temp.Length;
                string att = null;
                // The condition is computed before the first pass, so an empty descriptor array
                // skips the loop and returns null.
                while (Conditation)
                {
                    if (temp[i].DisplayName == DisplayName)
                    {
                        att = (string)temp[i].Name;
                        break;
                    }
                    else i++;
                    Conditation = i < temp.Length;
                }
                return att;
            }
            catch
            {
                return null;
            }
        }

        public void cmb_Filter_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // filter_Date must be set before LoadGridData runs so the reload sees the new
                // text. Exceptions from either step are swallowed.
                filter_Date = (string)this.cmb_Filter.Text;
                LoadGridData();

            }
            catch
            {
                // ignored
            }
        }
        public void gridView_ColumnPositionChanged(object sender, EventArgs e)
        {
        }

        public void gridView_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
        }

        public void gridView_ColumnFilterChanged(object sender, EventArgs e)
        {
        }

        public void gridView_ColumnChanged(object sender, EventArgs e)
        {
        }

        public void gridView_EndSorting(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the checklist dropdown closes. Each item's Description is compared exactly
        /// (case-sensitive) with a fixed name, and its CheckState is converted to set the matching
        /// show_ flag. Because the conversion treats any nonzero enum value as true, Unchecked
        /// gives false and both Checked and Indeterminate give true. Items with other descriptions
        /// change nothing, and flags with no matching item keep their earlier values.
        /// </summary>
        public void cmb_Show_Properties_Closed(object sender, ClosedEventArgs e)
        {
            try
            {
                for (int i = 0; i < this.cmb_Show.Properties.Items.Count; i++)
                {
                    if (this.cmb_Show.Properties.Items[i].Description == "Invoices")
                        show_Invoices = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                    if (this.cmb_Show.Properties.Items[i].Description == "SalesOrder")
                        show_SalesOrders = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                    if (this.cmb_Show.Properties.Items[i].Description == "Estimates")
                        show_Estimates = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                    if (this.cmb_Show.Properties.Items[i].Description == "CreditMemo")
                        show_CreditMemo = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                    if (this.cmb_Show.Properties.Items[i].Description == "SalesReceipts")
                        show_SalesReceipts = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                    if (this.cmb_Show.Properties.Items[i].Description == "Payments")
                        show_Payments = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);

                    if (this.cmb_Show.Properties.Items[i].Description == "Bill")
                        show_Bill = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                    if (this.cmb_Show.Properties.Items[i].Description == "Check")
                        show_Check = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                    // "CreditCardCharges" sets show_Credit, while the separate item
                    // "CreditCardCharge" below sets show_CreditCardCharge.
                    if (this.cmb_Show.Properties.Items[i].Description == "CreditCardCharges")
                        show_Credit = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                    if (this.cmb_Show.Properties.Items[i].Description == "CreditCardCharge")
                        show_CreditCardCharge = System.Convert.ToBoolean(this.cmb_Show.Properties.Items[i].CheckState);
                }

                // The grid is reloaded once, after every flag has been updated.
                LoadGridData();
            }
            catch
            {
                // ignored
            }

        }

        /// <summary>
        /// Writes the columnFieldNames entry at the same index into each of columns 0 to 11 of the
        /// new row. Each index is written once, and the order does not matter. If the grid or the
        /// array has fewer than 12 entries, the exception stops the remaining writes, but values
        /// already written stay.
        /// </summary>
        public void gridView_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[0], columnFieldNames[0]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[5], columnFieldNames[5]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[7], columnFieldNames[7]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[11], columnFieldNames[11]);

                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[6], columnFieldNames[6]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[3], columnFieldNames[3]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[4], columnFieldNames[4]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[9], columnFieldNames[9]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[10], columnFieldNames[10]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[2], columnFieldNames[2]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[8], columnFieldNames[8]);
                this.gridView.SetRowCellValue(e.RowHandle, this.gridView.Columns[1], columnFieldNames[1]);
            }
            catch
            {
                // ignored
            }
        }
        public void btn_LookupItem_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so the next line runs only after it closes.
            var lu = new AdvancedLookupForm(RealKeys, descriptor);
            lu.ShowDialog();
            // RealKeys takes whatever TempKeys holds at this point, because the dialog's result is
            // not checked.
            RealKeys = TempKeys;
        }
        public string act_path()
        {
            // Reads Install_Dir from HKLM\SOFTWARE\Wow6432Node\Act!. OpenSubKey returns null for a
            // missing key, so the next call throws. A missing value makes ToString throw. This
            // method does not catch either exception.
            RegistryKey box = Registry.LocalMachine;
            box = box.OpenSubKey(@"SOFTWARE");
            box = box.OpenSubKey(@"Wow6432Node");
            box = box.OpenSubKey(@"Act!");
            return box.GetValue("Install_Dir").ToString();
        }
        public void btn_Export_Click(object sender, EventArgs e)
        {
            // name is written after every field, including the last one in each line.
            string name = GetString(1028);
            try
            {
                // When the table is null or empty, no file is written, but the Process.Start below
                // still runs on the same path, so any file left there by an earlier export is
                // opened.
                if (dataTable1 != null && dataTable1.Rows.Count != 0)
                {
                    // The false argument overwrites any existing file instead of appending to it.
                    StreamWriter sw = new StreamWriter(act_path() + GetString(47972), false);
                    // The header line wraps each column name in GetString(48008) and follows it
                    // with name, the same layout as the data rows.
                    for (int i = 0; i < dataTable1.Columns.Count; i++)
                    {
                        sw.Write(GetString(48008));
                        sw.Write(dataTable1.Columns[i].ColumnName);
                        sw.Write(GetString(48008));
                        sw.Write(name);
                    }
                    sw.WriteLine();
                    for (int i = 0; i < dataTable1.Rows.Count; i++)
                    {
                        DataRow dr = dataTable1.Rows[i];
                        for (int j = 0; j < dataTable1.Columns.Count; j++)
                        {
                            sw.Write(GetString(48008));
                            // DateTime cells go through their string form and DateTime.Parse, then
                            // ToShortDateString in the current culture. A DBNull cell gives an
                            // empty string, Parse throws, and the empty catch leaves the field
                            // blank between its wrapper strings.
                            if (dataTable1.Columns[j].DataType == typeof(System.DateTime))
                            {
                                try
                                {
                                    DateTime dt = DateTime.Parse(dr[dataTable1.Columns[j]].ToString());
                                    sw.Write(dt.ToShortDateString());
                                }
                                catch
                                {
                                }
                            }
                            else if (dataTable1.Columns[j].DataType == typeof(System.Decimal))
                            {
                                string dt = dr[dataTable1.Columns[j]].ToString();
                                // Inside a numeric value's text, any occurrence of
                                // GetString(48008) is replaced with GetString(48014). Non-numeric
                                // values at the else branch are written without this replacement.
                                dt = dt.Replace(GetString(48008), GetString(48014));
                                sw.Write(dt);
                            }
                            else if (dataTable1.Columns[j].DataType == typeof(System.Double))
                            {
                                string dt = dr[dataTable1.Columns[j]].ToString();
                                dt = dt.Replace(GetString(48008), GetString(48014));
                                sw.Write(dt);
                            }
                            else
                            {
                                sw.Write(dr[dataTable1.Columns[j]].ToString());
                            }
                            sw.Write(GetString(48008));
                            sw.Write(name);
                        }
                        sw.WriteLine();
                    }
                    // Close flushes the buffered text, so the file is complete before
                    // Process.Start opens it.
                    sw.Close();
                }

                // A failure to open the file is caught here on its own, so it does not reach the
                // outer catch.
                try
                {
                    System.Diagnostics.Process.Start(act_path() + GetString(47972));
                }
                catch
                {

                }

            }
            catch
            {
                // ignored
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization. The base class then finishes the cleanup.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
