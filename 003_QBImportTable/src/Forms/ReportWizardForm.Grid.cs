/*
 * Builds and fills the wizard's report grid. Each Populate method sets shownTableType, reads field
 * descriptors from an Act table, and adds a fixed set of leading columns. It then adds any
 * requested extra field names through AddColumnToGrid, which skips names that are not found.
 * FillData binds a DataTable to the grid, and the grid columns pick up its data by FieldName.
 * GetFieldNames reads the current columns back as one string, and ExportToExcel writes the grid as
 * shown to an .xlsx file that the user picks, then opens it.
 */
using QBImportTable.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.IO;

using System.Windows.Forms;
using Act.Framework.MutableEntities;
using DevExpress.Export;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using EVLEVAN.Logging;
using QBImportTable.Classes.Results;
using QBImportTable.Properties;
using DorleTro.API;
using DorleTro.API.Manager;
using static QBImportTable.Classes.ConstantCodes;

namespace QBImportTable.Forms
{
    public partial class ReportWizardForm
    {
        /// <summary>
        /// Joins each column's FieldName with tabs, in grid order, with no leading or trailing tab.
        /// For example, columns Name, Type and City give "Name\tType\tCity", and an empty grid
        /// gives "".
        /// </summary>
        private string GetFieldNames()
        {
            var result = "";
            for (int idx = 0; idx < gridView.Columns.Count; idx++)
            {
                var column = gridView.Columns[idx];
                if (idx == 0)
                {
                    result = "";
                }
                else if (idx == gridView.Columns.Count - 1)
                {
                    result += "\t";
                }
                else
                {
                    result += "\t";
                }
                result += column.FieldName;
            }
            return result;
        }
        /// <summary>
        /// Descriptors come from QSalesDataTable. Four code columns and AdditionalFields come
        /// first, then each requested name in list order. A null list adds only the fixed columns.
        /// AddColumnToGrid does not check for duplicates, so a requested name equal to a fixed
        /// column is passed to it again.
        /// </summary>
        private void PopulateContactFields(List<string> fieldsNames)
        {
            shownTableType = DTTypes.ContactsTable;
            var fields = ActHelper.Instance.QSalesDataTable.GetMutableEntityFieldDescriptors();

            var customer = fields.FirstOrDefault(f => f.Name == "CustomerID");
            var agent = fields.FirstOrDefault(f => f.Name == "AgentCode");
            var shipTo = fields.FirstOrDefault(f => f.Name == "ShipToCode");
            var insured = fields.FirstOrDefault(f => f.Name == "InsuredID");
            
            AddColumnToGrid(customer);
            AddColumnToGrid(agent);
            AddColumnToGrid(shipTo);
            AddColumnToGrid(insured);

            var additionalFields = fields.FirstOrDefault(x => x.Name == "AdditionalFields");

            AddColumnToGrid(additionalFields);

            if (fieldsNames != null)
            {
                foreach (var fieldName in fieldsNames)
                {
                    AddColumnToGrid(fields.FirstOrDefault(f => f.Name == fieldName));
                }
            }
        }
        
        /// <summary>
        /// Mixes two sources: Number, Qty, Rate and Amount come from QSalesItemsTable, while
        /// SalesID and HasTax come from QSalesDataTable. Extra names are looked up only among the
        /// items descriptors, so a name that exists only on the sales table gives null and is
        /// skipped.
        /// </summary>
        private void PopulateItemsFields(List<string> fieldsNames)
        {
            shownTableType = DTTypes.ItemsTable;
            var itemsFields = ActHelper.Instance.QSalesItemsTable.GetMutableEntityFieldDescriptors();
            var salesFields = ActHelper.Instance.QSalesDataTable.GetMutableEntityFieldDescriptors();

            var number = itemsFields.FirstOrDefault(f => f.Name == "Number");
            var hasTax = salesFields.FirstOrDefault(f => f.Name == "HasTax");
            var salesID = salesFields.FirstOrDefault(f => f.Name == "SalesID");

            var qty = itemsFields.FirstOrDefault(f => f.Name == "Qty");
            var rate = itemsFields.FirstOrDefault(f => f.Name == "Rate");
            var amount = itemsFields.FirstOrDefault(f => f.Name == "Amount");

            AddColumnToGrid(number);
            AddColumnToGrid(salesID);
            AddColumnToGrid(hasTax);
            AddColumnToGrid(qty);
            AddColumnToGrid(rate);
            AddColumnToGrid(amount);

            if (fieldsNames != null)
            {
                foreach (var fieldName in fieldsNames)
                {
                    AddColumnToGrid(itemsFields.FirstOrDefault(f => f.Name == fieldName));
                }
            }
        }

        /// <summary>
        /// Descriptors come from the Act contacts entity rather than the QSales tables. Five
        /// address-style columns lead, then the requested names in order.
        /// </summary>
        private void PopulateCustomersFields(List<string> fieldsNames)
        {
            shownTableType = DTTypes.CustomersTable;
            var fields = _app.ActFramework.Contacts.GetMutableEntityFieldDescriptors();

            var name = fields.FirstOrDefault(f => f.Name == "Name");
            var type = fields.FirstOrDefault(f => f.Name == "Type");
            var address1 = fields.FirstOrDefault(f => f.Name == "Address1");
            var city = fields.FirstOrDefault(f => f.Name == "City");
            var state = fields.FirstOrDefault(f => f.Name == "State");

            AddColumnToGrid(name);
            AddColumnToGrid(type);
            AddColumnToGrid(address1);
            AddColumnToGrid(city);
            AddColumnToGrid(state);

            if (fieldsNames != null)
            {
                foreach (var fieldName in fieldsNames)
                {
                    AddColumnToGrid(fields.FirstOrDefault(f => f.Name == fieldName));
                }
            }
        }
        
        /// <summary>
        /// Clearing DataMember and DataSource before assigning the new table keeps a member name
        /// from the previous source from being resolved against the new one. It also makes the
        /// binding source drop its old list before the grid rebinds.
        /// </summary>
        private void FillData(DataTable dataTable, string columns = "")
        {
            reportBindingSource.DataMember = "";
            reportBindingSource.DataSource = null;
            reportBindingSource.DataSource = dataTable;

            policiesDataGridView.DataSource = reportBindingSource;
        }

        /// <summary>
        /// A null descriptor, from a failed FirstOrDefault lookup, is ignored, so unknown field
        /// names add no column.
        /// </summary>
        private void AddColumnToGrid(MutableEntityFieldDescriptor column)
        {
            if (column == null)
                return;
            // The caption shows both names, for example "Rate - " followed by that field's display
            // name. FieldName is the raw name, and it must match the DataTable column name for
            // cells to fill.
            var gridViewColumn = new GridColumn() { Visible = true, Caption = $"{column.Name} - {column.DisplayName}" };
            gridViewColumn.FieldName = column.Name;
            // Sorting by Value orders rows by the underlying cell values rather than by displayed
            // text, so numbers and dates sort by value.
            gridViewColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            
            gridView.Columns.Add(gridViewColumn);
        }
        
        
        /// <summary>
        /// Returns a new list of 17 customer field codes, all tagged CRecordType.Customer, in the
        /// fixed order shown.
        /// </summary>
        private List<CustomizeColumnsObject> GetCustomerObjects()
        {
            return new List<CustomizeColumnsObject>()
            {
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.Attachment),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.Id),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.Name),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.Address1),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.Address2),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.City),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.State),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.ZipCode),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.Country),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.CategoryID),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.ClassID),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.CorpID),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.UserAccountID),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.Telephone),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.FAX),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.Sales),
                new CustomizeColumnsObject(CRecordType.Customer, QRCODES.EMail),
            };
        }
        /// <summary>
        /// Event handler. Cancelling the dialog does nothing.
        /// </summary>
        private void ExportToExcel(object sender, EventArgs e)
        {
            try
            {
                var dialog = new SaveFileDialog();
                dialog.Filter = "Excel Files | *.xlsx;";
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // An existing file at the chosen path is removed first, so the export creates
                    // a fresh workbook. If that file is locked, the delete throws and the catch
                    // below reports it.
                    if (File.Exists(dialog.FileName))
                    {
                        File.Delete(dialog.FileName);
                    }

                    // WYSIWYG export keeps the grid's on-screen layout, and Text mode writes cells
                    // as their displayed text rather than as typed values.
                    DevExpress.XtraPrinting.XlsxExportOptionsEx existingExportType = new DevExpress.XtraPrinting.XlsxExportOptionsEx()
                    {
                        ExportType = DevExpress.Export.ExportType.WYSIWYG,
                        TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text,
                    };

                    gridView.ExportToXlsx(dialog.FileName,existingExportType);

                    // Opens the saved workbook with whatever program the shell associates with
                    // .xlsx files.
                    Process.Start(dialog.FileName);
                }
            }
            catch (Exception exception)
            {
                // Any failure in the dialog, delete, export or launch is shown to the user as an
                // error message instead of being rethrown.
                UserMsg.Error(exception.Message);
            }
        }
    }
}
