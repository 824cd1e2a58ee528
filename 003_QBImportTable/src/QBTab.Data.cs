/*
 * Fills the policy grid from Act data, then applies a sort and a row filter. LoadGridData reads
 * the saved filter state and asks an ActOleDbExporter for a DataSet: every record on a List tab,
 * or only the current contact's records on a Detail tab. It binds the first table through
 * bindingSource1 and captions the grid columns by position. It then sets a sort from
 * ConfigSortFile or a default, and builds one custom filter expression from the show_ flags and
 * filter_Date. The grid, the binding source, the Interlocked flag and the fields set by
 * LoadFilterState are the state these steps share.
 */
using System;
using System.Data;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using QBImportTable.Classes;
using PolicyQueries;

namespace QBImportTable
{
	public sealed partial class QBTab : UserControl
	{
		#region Populate Master List
		/// <summary>
		/// Errors in the data load and captioning are logged. Errors in sorting, in filter building
		/// or from LoadFilterState are swallowed without logging.
		/// </summary>
		public void LoadGridData()
		{
			try
			{
				// Runs first so the show_ flags and filter_Date read in the filter step hold the
				// saved state.
				LoadFilterState();
				// Interlocked is raised before any grid work. The sort-file branch below is the
				// only place in this method that lowers it.
				Interlocked = true;
				try
				{
					// If the host app is missing, the control is hidden or the framework is logged
					// off, no data is loaded. The method goes straight to the filter step against
					// whatever the grid already holds.
					if ((_actApp != null) && this.Visible && _actApp.ActFramework.IsLoggedOn)
					{
						if (manager != null)
						{
							// Retrieve the Mutable Entity Field Descriptors
							List<MutableEntityFieldDescriptor> listDescriptors = manager.GetMutableEntityFieldDescriptors().ToList();
							CustomEntityList<Policy> policies = null;
							ActOleDbExporter exporter = new ActOleDbExporter();
							// The framework is handed to the exporter before either fill call
							// below uses it.
							ApplyFramework(exporter, _actApp.ActFramework);

							var selectedCols = BuildColumnList();
							if (this.TabType == TabType.List)
							{
								// A null DataSet sets the binding to null rather than leaving
								// earlier rows. Only the first table is shown.
								DataSet ds = exporter.FillDataSet(Agencys_Filter, selectedCols, listDescriptors);
								if (ds != null)
									bindingSource1.DataSource = ds.Tables[0];
								else
									bindingSource1.DataSource = null;
								policiesDataGridView.DataSource = bindingSource1;
							}
							else if (this.TabType == TabType.Detail)
							{
								var contact = (Act.Framework.Contacts.Contact)this._actApp.ApplicationState.CurrentContact;
								// With no current contact the method returns here, so no captions,
								// sort or filter are applied on this call.
								if (contact == null)
									return;

								DataSet ds = exporter.FillDataSetForEntity(Agencys_Filter, selectedCols, listDescriptors, contact);
								if (ds != null)
									bindingSource1.DataSource = ds.Tables[0];
								else
									bindingSource1.DataSource = null;
								policiesDataGridView.DataSource = bindingSource1;
							}

							// Setup columns
							gridView.Columns[0].Caption = "Customer";
							// Captions are set by position, so the columns from BuildColumnList
							// must come in this order and number at least 17. A shorter grid
							// throws here, and the outer catch logs it and skips the filter step.
							gridView.Columns[1].Caption = "Policy No";
							gridView.Columns[2].Caption = "Eff Date";
							gridView.Columns[3].Caption = "Exp Date";
							// Exp Date is shown as a short date.
							gridView.Columns[3].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
							gridView.Columns[3].DisplayFormat.FormatString = "d";

							// Commission assiged 
							gridView.Columns[4].Caption = "Comm Payable";
							gridView.Columns[4].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
							// "c" shows the value as currency in the current culture. The same
							// format is used for Annual Prem.
							gridView.Columns[4].DisplayFormat.FormatString = "c";

							gridView.Columns[5].Caption = "Agency";

							gridView.Columns[6].Caption = "Annual Prem";
							gridView.Columns[6].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
							gridView.Columns[6].DisplayFormat.FormatString = "c";

							gridView.Columns[7].Caption = "Carrier";
							gridView.Columns[8].Caption = "Commission Rate";
							gridView.Columns[9].Caption = "Group #";
							gridView.Columns[10].Caption = "Line";
							gridView.Columns[11].Caption = "Policy Status";
							gridView.Columns[12].Caption = "Premium Rate";
							gridView.Columns[13].Caption = "Product";
							gridView.Columns[14].Caption = "Annual Term";
							gridView.Columns[15].Caption = "Written Informal";
							gridView.Columns[16].Caption = "Writing Agent";

							// Set the sorting order 
							if (System.IO.File.Exists(ConfigSortFile))
							{
								Interlocked = true;
								try
								{
									System.IO.StreamReader file = new System.IO.StreamReader(ConfigSortFile);
									// The first line holds the column name and the second the
									// order. For example, "Column:Customer" yields "Customer" and
									// "Customer:Ascending" yields "Ascending". A missing line or
									// read error falls to the empty catch, keeping any sort set so
									// far.
									string columnName = file.ReadLine().Replace("Customer:", "").Replace("Column:", "");
									string sortOrder = file.ReadLine().Replace("Customer:", "");
									file.Close();
									// Every column whose field name contains the saved name gets
									// the order, so a short name can match several columns. Any
									// order text other than exactly "Ascending" sorts descending.
									for (int i = 0; i < gridView.Columns.Count; i++)
									{
										if (gridView.Columns[i].FieldName.Contains(columnName))
										{
											// Set the sort order
											if (sortOrder == "Ascending")
												gridView.Columns[i].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
											else
												gridView.Columns[i].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
										}
									}
								}
								catch
								{
								}
								// Lowered after the sort step, whether or not reading the file
								// succeeded.
								Interlocked = false;
							}
							else
							{
								try
								{
									for (int i = 0; i < gridView.Columns.Count; i++)
									{
										// Without a saved sort file, every column whose field name
										// contains "Customer" is sorted descending.
										if (gridView.Columns[i].FieldName.Contains("Customer"))
										{
											// Set the sort order
											gridView.Columns[i].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
										}
									}
								}
								catch
								{
								}
							}
						}
					}
					try
					{
						// Locate the customer and policy columns
						int customerIndex = 0;
						// These columns are found by caption, not position. If no caption matches,
						// the index stays 0 and column 0 is used.
						for (int i = 0; i < gridView.Columns.Count; i++)
						{
							if (gridView.Columns[i].Caption == "Customer")
							{
								customerIndex = i;
								break;
							}
						}

						int policyIndex = 0;
						for (int i = 0; i < gridView.Columns.Count; i++)
						{
							if (gridView.Columns[i].Caption == "Policy No")
							{
								policyIndex = i;
								break;
							}
						}

						// Build the column filter
						string filter = "";

						// Each cleared show_ flag excludes one Policy.'Type' value. Clauses join
						// with AND, and the first one has no leading AND. With only show_PO and
						// show_Invoices false, the result is "Policy.'Type' <> 8 AND Policy.'Type'
						// <> 0".
						if (!show_PO)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 8", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 8", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_CreditMemo)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 2", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 2", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_Estimates)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 10", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 10", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_SalesReceipts)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 1", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 1", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_Payments)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 16", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 16", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_SalesOrders)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 11", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 11", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_Bill)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 9", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 9", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_Credit)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 6", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 6", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_Check)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 4", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 4", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_CreditCardCharge)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 7", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 7", gridView.Columns[policyIndex].FieldName);
						}
						if (!show_Invoices)
						{
							if (filter == "")
								filter = string.Format(@"Policy.'Type' <> 0", gridView.Columns[policyIndex].FieldName);
							else
								filter += string.Format(@" AND Policy.'Type' <> 0", gridView.Columns[policyIndex].FieldName);
						}

						DateTime dtStart, dtEnd;
						string customerField;

						// Each branch below compares filter_Date to a different string, so at most
						// one adds a clause. An unrecognised value adds no date or customer
						// clause.
						if (filter_Date == "customer")
						{
							// Keeps only rows whose customer field is not an empty string.
							customerField = gridView.Columns[customerIndex].FieldName;
							if (filter == "")
								filter = string.Format(@"[{0}] <> ''", customerField);
							else
								filter += string.Format(@" AND [{0}] <> ''", customerField);
						}

						if (filter_Date == "mtd")
						{
							// A window from 4 days before now to 4 days after. In the date text
							// {0} is unused; {1}-{2}-{3} print the start day and {4}-{5}-{6}
							// print the end day.
							dtStart = DateTime.Now.AddDays(-4);
							dtEnd = DateTime.Now.AddDays(4);
							customerField = gridView.Columns[customerIndex].FieldName;
							// A row passes only if its effective date is on or after dtStart and
							// its expiry date is on or before dtEnd. Dates are written as
							// #yyyy-MM-dd#, with month and day padded to two digits, so month 3
							// prints as 03.
							if (filter == "")
								filter = string.Format(@"(Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
							else
								filter += string.Format(@" AND (Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
						}

						if (filter_Date == "nmtd")
						{
							// The invariant culture reads "M/1/yyyy" as month/day/year. The window
							// runs from the first of this month to the first of next month. In
							// December, AddMonths(1) also moves the year, so the end is January 1
							// of the following year.
							dtStart = DateTime.Parse(string.Format("{0}/1/{1}", DateTime.Now.Month, DateTime.Now.Year), CultureInfo.InvariantCulture);
							dtEnd = DateTime.Parse(string.Format("{0}/1/{1}", DateTime.Now.AddMonths(1).Month, DateTime.Now.AddMonths(1).Year), CultureInfo.InvariantCulture);
							customerField = gridView.Columns[customerIndex].FieldName;
							if (filter == "")
								filter = string.Format(@"(Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
							else
								filter += string.Format(@" AND (Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
						}

						if (filter_Date == "lmtd")
						{
							// The window runs from the first of last month to the first of this
							// month. In January, AddMonths(-1) moves the year back, so the start
							// is December 1 of the previous year.
							dtStart = DateTime.Parse(string.Format("{0}/1/{1}", DateTime.Now.AddMonths(-1).Month, DateTime.Now.AddMonths(-1).Year), CultureInfo.InvariantCulture);
							dtEnd = DateTime.Parse(string.Format("{0}/1/{1}", DateTime.Now.Month, DateTime.Now.Year), CultureInfo.InvariantCulture);
							customerField = gridView.Columns[customerIndex].FieldName;
							if (filter == "")
								filter = string.Format(@"(Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
							else
								filter += string.Format(@" AND (Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
						}

						if (filter_Date == "year")
						{
							// The window runs from January 1 of the current year to January 1 of
							// the next year.
							dtStart = DateTime.Parse("1/1/" + DateTime.Now.Year.ToString(), CultureInfo.InvariantCulture);
							dtEnd = DateTime.Parse("1/1/" + DateTime.Now.AddYears(1).Year.ToString(), CultureInfo.InvariantCulture);
							customerField = gridView.Columns[customerIndex].FieldName;
							if (filter == "")
								filter = string.Format(@"(Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
							else
								filter += string.Format(@" AND (Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
						}

						if (filter_Date == "ytd")
						{
							// The window runs from January 1 of the previous year to January 1 of
							// the current year, covering only last year.
							dtStart = DateTime.Parse("1/1/" + DateTime.Now.AddYears(-1).Year.ToString(), CultureInfo.InvariantCulture);
							dtEnd = DateTime.Parse("1/1/" + DateTime.Now.Year.ToString(), CultureInfo.InvariantCulture);
							customerField = gridView.Columns[customerIndex].FieldName;
							if (filter == "")
								filter = string.Format(@"(Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
							else
								filter += string.Format(@" AND (Policy.'EffDate' >= #{1}-{2:00}-{3:00}# AND Policy.'ExpDate' <= #{4}-{5:00}-{6:00}#)",
									customerField,
									dtStart.Year, dtStart.Month, dtStart.Day,
									dtEnd.Year, dtEnd.Month, dtEnd.Day);
						}

						if (filter != "")
						{
							// The whole expression is attached as one custom filter on column 0,
							// replacing that column's filter. An empty expression leaves the
							// existing filter as it was.
							gridView.Columns[0].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(
								DevExpress.XtraGrid.Columns.ColumnFilterType.Custom, null, filter, "Custom Filter");
						}
					}
					catch
					{
					}
				}
				catch (Exception e)
				{
					// The full exception text, including the stack trace, goes to the logger.
					LogMessage(GetLoggerInstance(), e.ToString());
				}
			}
			catch
			{
			}
		}
		#endregion Populate Master List
	}
}
