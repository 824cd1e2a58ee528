using System.Collections.Generic;
using System.Data;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace QBImportTable.Forms
{
    // The report wizard's own members its pages call (the report choices in ReportWizardForm.Pages.cs).
    public partial class ReportWizardForm
    {
        /// <summary>
        /// Column names of the search table (UpdateSearchTable).
        /// </summary>
        private static class Res
        {
            internal const string DataTableColumnChecked = "Checked";
            internal const string DataTableColumnQueryText = "QueryText";
        }

        /// <summary>
        /// The report's data: the company chosen on the first page and the queries, run through the
        /// form's lookup engine.
        /// </summary>
        private sealed class ReportData
        {
            private readonly ReportWizardForm form;

            internal ReportData(ReportWizardForm form)
            {
                this.form = form;
            }

            public string Company { get; set; }

            /// <summary>The contacts query the report columns are added to.</summary>
            public string BaseQuery
            {
                get { return form._lookupEngine.GetContactSelectQuery(); }
            }

            public DataSet GetDataSet(string query)
            {
                return form._lookupEngine.ExecuteQuery(query);
            }
        }

        private ReportData reportDataValue;

        private ReportData reportData
        {
            get { return reportDataValue ?? (reportDataValue = new ReportData(this)); }
        }

        // Columns the next loaded report sums in the footer, and groups by.
        private List<string> summaryColumns = new List<string>();
        private List<string> groupColumns = new List<string>();

        private void SetSummaryColumns(List<string> fieldNames)
        {
            summaryColumns = fieldNames ?? new List<string>();
        }

        private void SetGroupColumns(List<string> fieldNames)
        {
            groupColumns = fieldNames ?? new List<string>();
        }

        /// <summary>
        /// The balance, income and expense columns a report shows are the ones it totals.
        /// </summary>
        private void balance_income_expanse(List<string> columnNames)
        {
            SetSummaryColumns(columnNames);
        }

        /// <summary>
        /// The query as the report runs it.
        /// </summary>
        private string CompleteQuery(string query)
        {
            return query;
        }

        /// <summary>
        /// Shows a report's rows (FillData), then totals and groups the columns the report asked for.
        /// </summary>
        private void LoadGrid(DataTable dataTable, string columns)
        {
            FillData(dataTable, columns);
            gridView.OptionsView.ShowFooter = summaryColumns.Count > 0;
            int groupIndex = 0;
            foreach (GridColumn column in gridView.Columns)
            {
                if (summaryColumns.Contains(column.FieldName))
                    column.SummaryItem.SummaryType = SummaryItemType.Sum;
                if (groupColumns.Contains(column.FieldName))
                    column.GroupIndex = groupIndex++;
            }
        }
    }
}
