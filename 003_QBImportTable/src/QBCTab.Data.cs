/*
 * Loads the policy records of the current company's first contact whose QBcID value is non-empty
 * into the DevExpress grid, then restores saved column layout and sort order and applies a filter.
 * Policies are fetched as custom sub-entities of that contact, and only the descriptors named in a
 * fixed list are bound. Captions, layout and sort are then applied by column position or
 * field-name match. The filter is built from the show_ flags and filter_Date read after
 * LoadFilterState runs. Interlocked stays raised while the grid is being rebuilt and is lowered at
 * the end of the outer try or in its catch handler.
 */
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Contacts;
using Act.Shared;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.UI;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Infragistics.Win.UltraWinExplorerBar;

using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace QBImportTable
{
	#region QBTab
	public sealed partial class QBCTab : UserControl
	{
		/// <summary>
		/// NoInlining keeps this method as its own frame in stack traces and profiler output.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public void LoadGridData()
		{
			const string LineMarker = "<line-marker>";
			const string SortFieldMarker = "<sort-field-marker>";
			const string AscendingMarker = "<ascending>";
			const string DefaultSortField = "<default-sort-field>";
			const string FilterOpen = "<filter-open>";
			const string FilterAnd = "<filter-and>";
			const string BillFilterAnd = "<bill-filter-and>";
			const string ExcludePO = "<exclude-po>";
			const string ExcludeCreditMemo = "<exclude-credit-memo>";
			const string ExcludeEstimates = "<exclude-estimates>";
			const string ExcludeSalesReceipts = "<exclude-sales-receipts>";
			const string ExcludePayments = "<exclude-payments>";
			const string ExcludeSalesOrders = "<exclude-sales-orders>";
			const string ExcludeBill = "<exclude-bill>";
			const string ExcludeCredit = "<exclude-credit>";
			const string ExcludeCheck = "<exclude-check>";
			const string ExcludeCreditCardCharge = "<exclude-credit-card-charge>";
			const string ExcludeInvoices = "<exclude-invoices>";
			const string DateOptionFilter = "<date-option>";
			const string DateOptionOpen = "<date-option-open>";
			const string DateOptionAnd = "<date-option-and>";
			const string DateOptionClose = "<date-option-close>";
			const string DateFrom = "<date-from>";
			const string DatePartSeparator = "<date-part-separator>";
			const string DateTo = "<date-to>";
			const string DateClose = "<date-close>";
			const string MonthYearSeparator = "<month-year-separator>";
			const string YearStart = "<year-start>";
			const string FilterDisplayText = "<filter-display-text>";
			const string LoadErrorMessage = "<load-error>";

			// Runs before anything else, so the show_ flags and filter_Date read further down hold
			// whatever this call leaves in place.
			LoadFilterState();
			// Raised for the whole rebuild; it is lowered again at the end of the outer try or in
			// the outer catch handler.
			Interlocked = true;
			try
			{
				// When the application is missing, the control is hidden or no one is logged on,
				// nothing is loaded, but the filter step below still runs against whatever columns
				// the grid already holds.
				if ( actApplication != null && this.Visible && actApplication.ActFramework.IsLoggedOn )
				{
					Act.Framework.Contacts.ContactList contactList = (Act.Framework.Contacts.ContactList)actApplication.ApplicationState.CurrentCompany.GetContacts( null );
					// With no contacts the grid is emptied and unbound. The search loop below then
					// runs zero times, so contact stays null and no policies are bound.
					if ( contactList.Count == 0 )
					{
						gridView.Columns.Clear();
						this.bindingSource1.DataSource = null;
						this.policiesDataGridView.DataSource = null;
					}

					// -1 means no contact qualifies. The loop takes the first contact with a
					// non-empty QBcID value. For example, contacts [A empty, B "123", C "456"]
					// give index 1, so B is used.
					int index = -1;
					for ( int listindex = 0; listindex < contactList.Count; listindex++ )
					{
						string qbid = "";
						try
						{
							// If reading the value throws, including a null value on which
							// ToString fails, the empty catch leaves qbid as "" and the loop moves
							// on to the next contact.
							qbid = this.QBcID.GetValue( contactList[ listindex ] ).ToString();
						}
						catch { }
						if ( qbid != "" )
						{
							index = listindex;
							break;
						}
					}
					Contact contact;
					if ( index == -1 )
						contact = null;
					else contact = (Contact)contactList[ index ];
					if ( contact != null )
					{
						// With no manager the grid is left exactly as it was.
						if ( manager != null )
						{
							Act.Framework.CustomEntities.CustomEntityFieldDescriptor[] customEntityFieldDescriptors = manager.GetCustomEntityFieldDescriptors();
							// A null sort array fetches the contact's policies without server-side
							// sorting; the grid's own sort is applied further down.
							Act.Framework.CustomEntities.CustomEntityList<Policy> policyList = manager.GetCustomSubEntities( contact, (SortCriteria[])null );
							// Clearing the descriptors means only the fields matched below are
							// exposed to the grid.
							policyList.DataDescriptors.Clear();
							gridView.Columns.Clear();
							try
							{
								// Descriptors are added in this list's order, and the captions
								// below are set by position, which assumes the grid builds its
								// columns in that same order. A name with no match, or with more
								// than one match, shifts every later position. Any failure in this
								// block is swallowed by the empty catch at its end.
								string[] fieldNames = new string[] { "Sales ID", "Client Name", "Provider", "Date", "Sales", "Premium", "Policy No.", "Policy Notes", "Profit", "Number of Lines", "Office", "Status", "Type", "Class", "QBbillStatus", "PolicySent", "Claim" };
								for ( int n = 0; n < fieldNames.Length; n++ )
								{
									for ( int i = 0; i < customEntityFieldDescriptors.Length; i++ )
									{
										if ( customEntityFieldDescriptors[ i ].DisplayName == fieldNames[ n ] )
										{
											policyList.DataDescriptors.Add( customEntityFieldDescriptors[ i ] );
										}
									}
								}

								// The list is bound through bindingSource1, and the grid then
								// generates its columns from the policy list's descriptors.
								bindingSource1.DataSource = policyList;
								policiesDataGridView.DataSource = bindingSource1;

								gridView.Columns[ 0 ].Caption = "Sales ID";
								gridView.Columns[ 1 ].Caption = "Client Name";

								gridView.Columns[ 2 ].Caption = "Provider";

								gridView.Columns[ 3 ].Caption = "Date";
								gridView.Columns[ 3 ].DisplayFormat.FormatType = FormatType.Numeric;
								gridView.Columns[ 3 ].DisplayFormat.FormatString = "MM/dd/yyyy HH:mm";

								gridView.Columns[ 4 ].Caption = "Sales";
								gridView.Columns[ 4 ].DisplayFormat.FormatType = FormatType.Numeric;
								gridView.Columns[ 4 ].DisplayFormat.FormatString = "MM/dd/yyyy HH:mm";

								gridView.Columns[ 5 ].Caption = "Premium";

								gridView.Columns[ 6 ].Caption = "Policy No.";
								gridView.Columns[ 6 ].DisplayFormat.FormatType = FormatType.Numeric;
								gridView.Columns[ 6 ].DisplayFormat.FormatString = "MM/dd/yyyy HH:mm";

								gridView.Columns[ 7 ].Caption = "Policy Notes";

								gridView.Columns[ 8 ].Caption = "Profit";
								gridView.Columns[ 9 ].Caption = "Number of Lines";
								gridView.Columns[ 10 ].Caption = "Office";
								gridView.Columns[ 11 ].Caption = "Status";
								gridView.Columns[ 12 ].Caption = "Type";
								gridView.Columns[ 13 ].Caption = "Class";
								gridView.Columns[ 14 ].Caption = "QBbillStatus";
								gridView.Columns[ 15 ].Caption = "PolicySent";
								gridView.Columns[ 16 ].Caption = "Claim";

								// The layout file holds four lines per column: name, width,
								// display index and visibility. Record i is applied to column i
								// whatever name it carries, and only the width of "Policy No." is
								// restored. For example, a second record of "Client Name", "120",
								// "1", "True" makes column 1 visible at VisibleIndex 1 and leaves
								// its width unchanged.
								if ( File.Exists( ConfigFile ) )
								{
									try
									{
										StreamReader sr = new StreamReader( ConfigFile );
										int i = 0;
										string columnname;
										int width;
										int DisplayIndex;
										bool isvisible;
										while ( sr.Peek() >= 0 )
										{
											// LineMarker is stripped from every line before it is
											// parsed. A non-integer width or index makes
											// XmlConvert throw, and so does a file whose line
											// count is not a multiple of four, because ReadLine
											// then returns null. Either failure is shown in a
											// message box, and any columns not yet processed keep
											// their current settings.
											columnname = sr.ReadLine().Replace( LineMarker, "" );
											width = XmlConvert.ToInt32( sr.ReadLine().Replace( LineMarker, "" ) );
											DisplayIndex = XmlConvert.ToInt32( sr.ReadLine().Replace( LineMarker, "" ) );
											// Only the exact text "True" keeps a column visible;
											// any other value hides it.
											isvisible = ( sr.ReadLine().Replace( LineMarker, "" ) == "True" );
											gridView.Columns[ i ].Visible = isvisible;
											if ( columnname == "Policy No." )
												gridView.Columns[ i ].Width = width;
											gridView.Columns[ i ].VisibleIndex = DisplayIndex;
											i++;
										}
										sr.Close();
										Interlocked = false;
									}
									catch ( Exception ex )
									{
										MessageBox.Show( ex.ToString() );
									}
								}
								// The sort file's first line names the column and its second line
								// gives the order. Every column whose FieldName contains that name
								// gets the order, so a short name can match several columns. Any
								// order other than AscendingMarker, including a missing line,
								// sorts descending. Read errors are swallowed.
								if ( File.Exists( ConfigSortFile ) )
								{
									Interlocked = true;
									try
									{
										StreamReader sr2 = new StreamReader( ConfigSortFile );
										string columnname = sr2.ReadLine().Replace( LineMarker, "" ).Replace( SortFieldMarker, "" );
										string sortOrder = sr2.ReadLine().Replace( LineMarker, "" );
										sr2.Close();
										for ( int i = 0; i < gridView.Columns.Count; i++ )
										{
											if ( gridView.Columns[ i ].FieldName.Contains( columnname ) )
											{
												if ( sortOrder == AscendingMarker )
													gridView.Columns[ i ].SortOrder = ColumnSortOrder.Ascending;
												else
													gridView.Columns[ i ].SortOrder = ColumnSortOrder.Descending;
											}
										}
									}
									catch
									{ }
									Interlocked = false;
								}
								else
								{
									// With no saved sort, every column whose FieldName contains
									// DefaultSortField is sorted descending.
									try
									{
										for ( int i = 0; i < gridView.Columns.Count; i++ )
										{
											if ( gridView.Columns[ i ].FieldName.Contains( DefaultSortField ) )
											{
												gridView.Columns[ i ].SortOrder = ColumnSortOrder.Descending;
											}
										}
									}
									catch
									{}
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
					// Columns are found by caption. If no caption matches, the index stays 0 and
					// the clause targets the first column.
					int dateColumn = 0;
					for ( int i = 0; i < gridView.Columns.Count; i++ )
					{
						if ( gridView.Columns[ i ].Caption == "Date" )
						{
							dateColumn = i;
							break;
						}
					}

					int statusColumn = 0;
					for ( int i = 0; i < gridView.Columns.Count; i++ )
					{
						if ( gridView.Columns[ i ].Caption == "Type" )
						{
							statusColumn = i;
							break;
						}
					}

					// Each hidden document type adds one exclusion on the type column. The first
					// clause opens the expression and later ones are joined onto it. A hidden bill
					// uses its own joiner.
					string fixfilter = "";

					// For example, with show_PO and show_Bill false and every other flag true, the
					// result is FilterOpen + field + ExcludePO + BillFilterAnd + field +
					// ExcludeBill.
					if ( !this.show_PO )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludePO;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludePO;
					}
					if ( !this.show_CreditMemo )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeCreditMemo;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeCreditMemo;
					}
					if ( !this.show_Estimates )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeEstimates;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeEstimates;
					}
					if ( !this.show_SalesReceipts )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeSalesReceipts;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeSalesReceipts;
					}
					if ( !this.show_Payments )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludePayments;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludePayments;
					}
					if ( !this.show_SalesOrders )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeSalesOrders;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeSalesOrders;
					}
					if ( !this.show_Bill )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeBill;
						else fixfilter = fixfilter + BillFilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeBill;
					}
					if ( !this.show_Credit )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeCredit;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeCredit;
					}
					if ( !this.show_Check )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeCheck;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeCheck;
					}
					if ( !this.show_CreditCardCharge )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeCreditCardCharge;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeCreditCardCharge;
					}
					if ( !this.show_Invoices )
					{
						if ( fixfilter == "" )
							fixfilter = FilterOpen + gridView.Columns[ statusColumn ].FieldName + ExcludeInvoices;
						else fixfilter = fixfilter + FilterAnd + gridView.Columns[ statusColumn ].FieldName + ExcludeInvoices;
					}

					// This option adds its own clause on the date column, with separate opening,
					// joining and closing text, instead of a dated range.
					if ( filter_Date == DateOptionFilter )
					{
						if ( fixfilter == "" )
							fixfilter = DateOptionOpen + gridView.Columns[ dateColumn ].FieldName + DateOptionClose;
						else fixfilter = fixfilter + DateOptionAnd + gridView.Columns[ dateColumn ].FieldName + DateOptionClose;
					}

					bool hasRange = true;
					DateTime dateStart;
					DateTime dateEnd;
					if ( filter_Date == "Last 4 Weeks" )
					{
						// This window spans the past 28 days, up to and including today.
						dateStart = DateTime.Now.AddDays( -28 );
						dateEnd = DateTime.Now.AddDays( 1 );
					}
					else
					if ( filter_Date == "This Month" )
					{
						// The start is parsed from the month and year joined by
						// MonthYearSeparator, and the end from the same parts one month later. In
						// December this gives month 1 of the following year, because AddMonths
						// rolls the year over. DateTime.Parse reads the text using the current
						// culture.
						dateStart = DateTime.Parse( DateTime.Now.Month + MonthYearSeparator + DateTime.Now.Year );
						dateEnd = DateTime.Parse( DateTime.Now.AddMonths( 1 ).Month + MonthYearSeparator + DateTime.Now.AddMonths( 1 ).Year );
					}
					else
					if ( filter_Date == "Last Month" )
					{
						dateStart = DateTime.Parse( DateTime.Now.AddMonths( -1 ).Month + MonthYearSeparator + DateTime.Now.AddMonths( -1 ).Year );
						dateEnd = DateTime.Parse( DateTime.Now.Month + MonthYearSeparator + DateTime.Now.Year );
					}
					else
					if ( filter_Date == "Current Year" )
					{
						// The year start is parsed from the YearStart prefix followed by the year,
						// and the end from the next year's value.
						dateStart = DateTime.Parse( YearStart + DateTime.Now.Year );
						dateEnd = DateTime.Parse( YearStart + DateTime.Now.AddYears( 1 ).Year );
					}
					else
					if ( filter_Date == "Last Year" )
					{
						dateStart = DateTime.Parse( YearStart + DateTime.Now.AddYears( -1 ).Year );
						dateEnd = DateTime.Parse( YearStart + DateTime.Now.Year );
					}
					else
					{
						// Any other option adds no range clause.
						dateStart = DateTime.MinValue;
						dateEnd = DateTime.MinValue;
						hasRange = false;
					}

					if ( hasRange )
					{
						// Only the year, month and day of each bound are written, so the time of
						// day is dropped. For "Last 4 Weeks" the clause runs from the date 28 days
						// ago to tomorrow's date.
						string range = gridView.Columns[ dateColumn ].FieldName + DateFrom
							+ dateStart.Year + DatePartSeparator + dateStart.Month + DatePartSeparator + dateStart.Day + DateTo
							+ dateEnd.Year + DatePartSeparator + dateEnd.Month + DatePartSeparator + dateEnd.Day + DateClose;
						if ( fixfilter == "" )
							fixfilter = FilterOpen + range;
						else fixfilter = fixfilter + FilterAnd + range;
					}

					// The whole expression is attached to the first column, whichever columns it
					// references. When the expression is empty, the grid's existing filter is left
					// untouched.
					if ( fixfilter != "" )
						gridView.Columns[ 0 ].FilterInfo = new ColumnFilterInfo( ColumnFilterType.Value, null, fixfilter, FilterDisplayText );
				}
				catch
				{
				}

				Interlocked = false;
			}
			catch ( Exception exp )
			{
				// Errors that escape the inner handlers are traced only when the switch enables
				// error level, and then Interlocked is lowered.
				if ( traceSwitch.TraceError )
					Act.Shared.Diagnostics.Trace.WriteLine( LoadErrorMessage + exp, traceSwitch.Category, TraceLevel.Error );
				Interlocked = false;
			}
		}
	}
	#endregion

}
