/*
 * Builds the report grid once the wizard moves forward to its welcome page. It chooses a query
 * from the checked report radio button, runs it through reportData.GetDataSet, and loads the first
 * result table with LoadGrid. Field-based reports start from reportData.BaseQuery. They pass the
 * chosen Act opportunity columns to balance_income_expanse before CompleteQuery, then append those
 * column names. Transaction, sales-item, overview and grouped reports build their own queries from
 * the sales items table name and the dateFrom/dateTo range. Grid columns are indexed only after
 * LoadGrid has run, and several branches then group on a column with a descending sum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.MutableEntities;
using DevExpress.Data;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraWizard;
using DorleTro.API.Manager;
using DorleTro.Shared.Payments;

namespace QBImportTable.Forms

{
	public partial class ReportWizardForm : RibbonForm
	{
		/// <summary>
		/// Carries on only when the event reports welcomeWizardPage1 with a forward move. Any other
		/// page or a backward move leaves the grid as it was.
		/// </summary>
		private void WelcomeWizardpage1_PageChanged(object sender, WizardPageChangedEventArgs e)
		{
			////
			////	After the first tutorial page is displayed
			////
			if (e.Page != welcomeWizardPage1 || e.Direction != Direction.Forward)
			{
				return;
			}

			// Matches a field by its upper-cased display name against key with an exact
			// comparison, so key has to be given in upper case. Returns that field's database
			// column name.
			string FieldColumn(string key)
			{
				return ((IEnumerable<MutableEntityFieldDescriptor>)ActHelper.Instance.ActFwk.Opportunities.GetFieldDescriptors())
					.FirstOrDefault(x => x.DisplayName.ToUpper() == key).ColumnName;
			}

			string query = "";
			// Later branches add group summaries with Add rather than replacing them. Clearing
			// columns and summaries here keeps the previous report's layout and sums out of the
			// new one.
			gridView.Columns.Clear();
			gridView.GroupSummary.Clear();
			filterPanel.Visible = true;
			reportData.Company = companyLookUpEdit.EditValue.ToString();

			// Only the first checked button in this chain is used. If none is checked, query stays
			// empty and the grid is left cleared.
			if (radioCurrentYtd.Checked)
			{
				query = reportData.BaseQuery;
				// Every field-based branch calls balance_income_expanse with its column list
				// before CompleteQuery, and only then appends the column name.
				balance_income_expanse(new List<string> { ActHelper.Instance.fSTcur_YTD.ColumnName });
				query = CompleteQuery(query);
				query = query + "" + ActHelper.Instance.fSTcur_YTD.ColumnName + "";
				query = query + "" + ActHelper.Instance.fSTcur_YTD.ColumnName + "";
				// Only Tables[0] of the returned data set reaches the grid.
				DataTable currentYtd = reportData.GetDataSet(query).Tables[0];
				LoadGrid(currentYtd, "");
			}
			else if (radioPreviousTotal.Checked)
			{
				query = reportData.BaseQuery;
				balance_income_expanse(new List<string> { ActHelper.Instance.fSTprev_Total.ColumnName });
				query = CompleteQuery(query);
				query = query + "" + ActHelper.Instance.fSTprev_Total.ColumnName + "";
				query = query + "" + ActHelper.Instance.fSTprev_Total.ColumnName + "";
				DataTable previousTotal = reportData.GetDataSet(query).Tables[0];
				LoadGrid(previousTotal, "");
			}
			else if (radioCustomField.Checked)
			{
				string column = FieldColumn("");
				query = reportData.BaseQuery;
				balance_income_expanse(new List<string> { column });
				query = CompleteQuery(query);
				query = query + "" + column + "";
				query = query + "" + column + "";
				DataTable customField = reportData.GetDataSet(query).Tables[0];
				LoadGrid(customField, "");
			}
			else if (radioTotal.Checked)
			{
				query = reportData.BaseQuery;
				balance_income_expanse(new List<string> { ActHelper.Instance.fSTTotal.ColumnName });
				query = CompleteQuery(query);
				query = query + "" + ActHelper.Instance.fSTTotal.ColumnName + "";
				query = query + "" + ActHelper.Instance.fSTTotal.ColumnName + "";
				DataTable total = reportData.GetDataSet(query).Tables[0];
				LoadGrid(total, "");
			}
			else if (radioTotalBalance.Checked)
			{
				query = reportData.BaseQuery;
				balance_income_expanse(new List<string> { ActHelper.Instance.fd_TotalBalance.ColumnName });
				query = CompleteQuery(query);
				query = query + "" + ActHelper.Instance.fd_TotalBalance.ColumnName + "";
				query = query + "" + ActHelper.Instance.fd_TotalBalance.ColumnName + "";
				DataTable totalBalance = reportData.GetDataSet(query).Tables[0];
				LoadGrid(totalBalance, "");
			}
			else if (radioMultiField.Checked)
			{
				// The multi-field report resolves four opportunity columns and passes all four
				// together to balance_income_expanse.
				string first = FieldColumn("");
				string second = FieldColumn("");
				string third = FieldColumn("");
				string fourth = FieldColumn("");
				query = reportData.BaseQuery;
				balance_income_expanse(new List<string> { first, second, third, fourth });
				query = CompleteQuery(query);
				// Joins the completed query with the four column names in order, each placed
				// between literal fragments.
				query = string.Concat(new string[] { query, "", first, "", second, "", third, "", fourth, "" });
				DataTable multiField = reportData.GetDataSet(query).Tables[0];
				LoadGrid(multiField, "");
			}
			else if (radioTransactions.Checked)
			{
				// Transaction reports hide both the options and filter panels, so the selection
				// and item filters used by the sales-items branch do not apply here.
				optionsPanel.Visible = false;
				optionsPanel.Enabled = true;
				filterPanel.Visible = false;
				SetSummaryColumns(new List<string>());
				// string.Format fills its placeholders in this order: table name, table name
				// again, TransactionType.Payment, start date, end date.
				string transactionsQuery = string.Format("",
					ActHelper.Instance.QSalesItemsTable.Descriptor.TableName,
					ActHelper.Instance.QSalesItemsTable.Descriptor.TableName,
					TransactionType.Payment,
					dateFrom.DateTime.ToString(""),
					dateTo.DateTime.ToString(""));
				DataTable transactions = reportData.GetDataSet(transactionsQuery).Tables[0];
				LoadGrid(transactions, "");
				// Column positions come from the query's result order. The grid is grouped on
				// column 0, and index 5 is summed per group.
				gridView.Columns[0].GroupIndex = 0;
				GridColumn groupColumn = gridView.Columns[0];
				GridGroupSummaryItem summaryItem = new GridGroupSummaryItem(SummaryItemType.Sum, "", gridView.Columns[5], "");
				gridView.GroupSummary.Add(summaryItem);
				// Sorts groups by their summed value in descending order, so the largest totals
				// come first.
				gridView.GroupSummarySortInfo.ClearAndAddRange(new GroupSummarySortInfo[] { new GroupSummarySortInfo(summaryItem, groupColumn, ColumnSortOrder.Descending) });
			}
			else if (radioSalesItems.Checked)
			{
				SetSummaryColumns(new List<string>());
				string filter = "";
				string selectionIds = "";
				string itemIds = "";
				if (checkFilterBySelection.Checked)
				{
					DataRow[] rows = selectionTable.Select("");
					if (rows != null && rows.Length != 0)
					{
						foreach (DataRow row in rows)
						{
							if (!string.IsNullOrEmpty(selectionIds))
							{
								selectionIds += "";
							}
							// Single quotes are doubled so each value stays inside a quoted SQL
							// literal, for example O'Neil becomes O''Neil.
							selectionIds += string.Format("", Convert.ToString(row[""]).Replace("'", "''"));
						}
					}
				}
				// The selection clause is appended only when at least one row produced an id. A
				// checked box that matched no rows adds nothing.
				if (!string.IsNullOrEmpty(selectionIds))
				{
					filter = filter + "" + selectionIds + "";
				}
				if (checkFilterByItems.Checked)
				{
					// Only items whose CheckState is Checked contribute ids. Their display text is
					// used as the value.
					foreach (CheckedListBoxItem item in itemsCheckedCombo.Properties.Items)
					{
						if (item.CheckState == CheckState.Checked)
						{
							if (!string.IsNullOrEmpty(itemIds))
							{
								itemIds += "";
							}
							itemIds += string.Format("", item.ToString().Replace("'", "''"));
						}
					}
				}
				if (!string.IsNullOrEmpty(itemIds))
				{
					filter = filter + "" + itemIds + "";
				}
				// The sales-items query repeats the table name, inserts the date range, and puts
				// the optional filter last.
				string itemsQuery = string.Concat(new string[]
				{
					"",
					ActHelper.Instance.QSalesItemsTable.Descriptor.TableName,
					"",
					ActHelper.Instance.QSalesItemsTable.Descriptor.TableName,
					"",
					dateFrom.DateTime.ToString(""),
					"",
					dateTo.DateTime.ToString(""),
					"",
					filter
				});
				DataTable items = reportData.GetDataSet(itemsQuery).Tables[0];
				LoadGrid(items, "");
				// Groups by the first column but, unlike the transaction branches, adds no group
				// summary.
				gridView.Columns[0].GroupIndex = 0;
			}
			else if (radioTransactionSummary.Checked)
			{
				// Same layout as the transactions branch, except the per-group sum is taken over
				// column index 3.
				optionsPanel.Visible = false;
				optionsPanel.Enabled = true;
				filterPanel.Visible = false;
				SetSummaryColumns(new List<string>());
				string summaryQuery = string.Format("",
					ActHelper.Instance.QSalesItemsTable.Descriptor.TableName,
					ActHelper.Instance.QSalesItemsTable.Descriptor.TableName,
					TransactionType.Payment,
					dateFrom.DateTime.ToString(""),
					dateTo.DateTime.ToString(""));
				DataTable summary = reportData.GetDataSet(summaryQuery).Tables[0];
				LoadGrid(summary, "");
				gridView.Columns[0].GroupIndex = 0;
				GridColumn groupColumn = gridView.Columns[0];
				GridGroupSummaryItem summaryItem = new GridGroupSummaryItem(SummaryItemType.Sum, "", gridView.Columns[3], "");
				gridView.GroupSummary.Add(summaryItem);
				gridView.GroupSummarySortInfo.ClearAndAddRange(new GroupSummarySortInfo[] { new GroupSummarySortInfo(summaryItem, groupColumn, ColumnSortOrder.Descending) });
			}
			else if (radioOverview.Checked || radioOverviewDetail.Checked)
			{
				SetGroupColumns(new List<string>());
				string overviewQuery = "";
				// Here query holds only the date-range fragment, which is appended after
				// overviewQuery when the data is fetched.
				query = string.Concat(new string[] { "", dateFrom.DateTime.ToString(""), "", dateTo.DateTime.ToString(""), "" });
				DataTable overview = reportData.GetDataSet(overviewQuery + "" + query).Tables[0];
				LoadGrid(overview, "");
			}
			else if (radioGroupedA.Checked || radioGroupedB.Checked || radioGroupedC.Checked)
			{
				filterPanel.Visible = false;
				SetGroupColumns(new List<string>());
				string groupedQuery = string.Concat(new string[] { "", dateFrom.DateTime.ToString(""), "", dateTo.DateTime.ToString(""), "" });
				DataTable grouped = reportData.GetDataSet(groupedQuery).Tables[0];
				LoadGrid(grouped, "");
				// Grouping uses column index 7 and summing uses index 3, both relying on the
				// column order of the grouped query's result.
				GridColumn groupedColumn = gridView.Columns[7];
				GridColumn sumColumn = gridView.Columns[3];
				groupedColumn.GroupIndex = 7;
				GridGroupSummaryItem summaryItem = new GridGroupSummaryItem(SummaryItemType.Sum, "", sumColumn, "");
				gridView.GroupSummary.Add(summaryItem);
				gridView.GroupSummarySortInfo.ClearAndAddRange(new GroupSummarySortInfo[] { new GroupSummarySortInfo(summaryItem, groupedColumn, ColumnSortOrder.Descending) });
			}
		}
	}

}
