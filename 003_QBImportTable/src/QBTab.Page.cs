/*
 * Part of a tab control that shows custom-table records in a grid inside the host application. The
 * visibility and refresh handlers reload the grid only while the tab is visible and the current
 * view name contains a looked-up string. When it is not, the column layout is written to
 * ConfigFile and the filter state is stored. The edit handler opens a modal detail form on the
 * binding source's current Policy and then reloads the grid. CustomEntityFieldName translates a
 * field's display name into its internal name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.Framework.PickLists;
using QBImportTable.Classes;

namespace QBImportTable
{
	public sealed partial class QBTab : UserControl
	{
		/// <summary>
		/// The same handler both loads and persists. A visible tab on the matching view reloads the
		/// grid. Any other state saves the layout first and then stores the filter state.
		/// </summary>
		private void LoadPage(object sender, EventArgs e)
		{
			try
			{
				if (Visible && _actApp.CurrentViewName.ToLower().Contains((string)BoxInt(49680)))
					LoadGridData();
				else
				{
					SaveGridLayout();
					StoreFilterState();
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Refresh only reloads and never saves. It uses the same visibility and view-name test as
		/// LoadPage.
		/// </summary>
		private void OnGridRefresh(object sender, EventArgs e)
		{
			try
			{
				if (Visible)
					if (_actApp.CurrentViewName.ToLower().Contains((string)BoxInt(49680)))
						LoadGridData();
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Walks every item of a named pick list. An item whose value equals the key and whose
		/// description is non-empty sets MapFD_Email from FindContactField. If several items match,
		/// the last one wins.
		/// </summary>
		public void LoadEmail()
		{
			try
			{
				PickList pickList = (PickList)_actApp.ActFramework.PickLists.GetPickList("NOYXRZFO& KOZJNXOV");
				for (int index = 0; index < pickList.Items.Count; ++index)
				{
					try
					{
						string str1 = "";
						string str2 = "";
						// Each property is read in its own try, so a failed read leaves that
						// string empty and the item is skipped.
						try
						{
							str1 = pickList.Items[index].Value.ToString();
						}
						catch (Exception ex)
						{
						}
						try
						{
							str2 = (string)pickList.Items[index].Description;
						}
						catch (Exception ex)
						{
						}
						if (Equals(str1, "35842214$5string-email"))
							if (!Equals(str2, ""))
								MapFD_Email = FindContactField(str2); //Email address mapping
					}
					catch (Exception ex)
					{
					}
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Seventeen custom-table columns, named by display name. These are the same names
		/// SaveGridLayout writes back.
		/// </summary>
		private List<CustomizeColumnsObject> BuildColumnList()
		{
			List<CustomizeColumnsObject> myCustomColumns = new List<CustomizeColumnsObject>()
			{
				new CustomizeColumnsObject(CRecordType.CustomTable, "Sugar App ID"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "CUID"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Project Title"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Opportunity Status"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Risk Level"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "HCS Assigned"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Project Mgmt Assigned"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Site Lead Assigned"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Sales Manager Assigned"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Sales Channel Assigned"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Referral Partner Asigned"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "DA Required"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Distance to Client"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Primary Scope"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Secondary Scope"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "BOTO Scope"),
				new CustomizeColumnsObject(CRecordType.CustomTable, "Dormant Date"),
			};
			return myCustomColumns;
		}

		private void SaveGridLayout()
		{
			try
			{
				// While Interlocked is set, nothing is written and the existing file is kept.
				if (Interlocked)
					return;

				try
				{
					// Opening the writer with just a path overwrites the previous layout file.
					using (StreamWriter streamWriter = new StreamWriter(ConfigFile))
					{
						for (int index = 0; index < gridView.Columns.Count; ++index)
						{
							string name = gridView.Columns[index].FieldName;
							// Names are matched by substring, and the first matching branch wins.
							// For example, a field name containing "CUID" writes the line "CUID"
							// followed by that column's width, position and visibility.
							if (name.Contains("CUID"))
								streamWriter.WriteLine("CUID");
							else if (name.Contains((string)BoxInt(46242)))
								streamWriter.WriteLine("HCS Assigned");
							else if (name.Contains("Sugar App ID"))
								streamWriter.WriteLine("Sugar App ID");
							else if (name.Contains("Project Title"))
								streamWriter.WriteLine("Project Title");
							else if (name.Contains("Opportunity Status"))
								streamWriter.WriteLine("Opportunity Status");
							else if (name.Contains((string)BoxInt(47092)))
								streamWriter.WriteLine("Risk Level");
							else if (name.Contains((string)BoxInt(47112)))
								streamWriter.WriteLine("Project Mgmt Assigned");
							else if (name.Contains("Site Lead Assigned"))
								streamWriter.WriteLine("Site Lead Assigned");
							else if (name.Contains("Sales Manager Assigned"))
								streamWriter.WriteLine("Sales Manager Assigned");
							else if (name.Contains("Sales Channel Assigned"))
								streamWriter.WriteLine("Sales Channel Assigned");
							else if (name.Contains("Referral Partner Asigned"))
								streamWriter.WriteLine("Referral Partner Asigned");
							else if (name.Contains((string)BoxInt(47148)))
								streamWriter.WriteLine("DA Required");
							else if (name.Contains("Distance to Client"))
								streamWriter.WriteLine("Distance to Client");
							else if (name.Contains((string)BoxInt(47166)))
								streamWriter.WriteLine("Primary Scope");
							else if (name.Contains("Secondary Scope"))
								streamWriter.WriteLine("Secondary Scope");
							else if (name.Contains((string)BoxInt(47194)))
								streamWriter.WriteLine("BOTO Scope");
							else if (name.Contains((string)BoxInt(47216)))
								streamWriter.WriteLine("Dormant Date");

							// These three lines are written for every column. A column that
							// matched no branch therefore adds three lines instead of four.
							streamWriter.WriteLine(gridView.Columns[index].Width.ToString());
							streamWriter.WriteLine(gridView.Columns[index].VisibleIndex.ToString());
							streamWriter.WriteLine(gridView.Columns[index].Visible.ToString());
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

		/// <summary>
		/// Only the first sorted column is saved, as its field name and then its sort order. With
		/// no sorted column the file is not touched, so its earlier contents remain.
		/// </summary>
		private void SaveSortState()
		{
			try
			{
				bool flag = gridView.SortedColumnCount > 0;
				if (flag)
				{
					StreamWriter streamWriter = new StreamWriter(ConfigSortFile);
					streamWriter.WriteLine(gridView.SortedColumns[0].FieldName);
					streamWriter.WriteLine(gridView.SortedColumns[0].SortOrder.ToString());
					streamWriter.Close();
				}
			}
			catch
			{
			}
		}

		public void editButton_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					try
					{
						// If the current record's CUID field converts to "Edit Project Info", the
						// method returns with no dialog and no reload. If this check throws,
						// execution falls through to the dialog.
						Policy rio = bindingSource1.Current as Policy;
						if (Equals("Edit Project Info",
							    rio.Fields[CustomEntityFieldName("CUID"), true].ToString()))
						{
							return;
						}
					}
					catch
					{
					}

					ShowPolicyForm();
				}
				catch (Exception ex)
				{
					// The error is traced only when the switch enables errors. The grid is still
					// reloaded afterwards.
					if (Switch.TraceError)
						WriteTraceLine("Exception in QBTab: Edit" + ex, GetCategory(Switch), System.Diagnostics.TraceLevel.Error);
				}

				LoadGridData();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Created once on first use and cached in the static traceSwitch. Returns null if
		/// construction throws.
		/// </summary>
		public static Act.Shared.Diagnostics.TraceSwitch Switch
		{
			get
			{
				try
				{
					if (traceSwitch == null)
						traceSwitch = new Act.Shared.Diagnostics.TraceSwitch(typeof(QBTab));
					return traceSwitch;
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Reads the field descriptors of the sub-entity manager for this control's descriptor.
		/// Returns the Name of the first field whose DisplayName equals the argument exactly and
		/// case-sensitively. Returns null when no field matches or a call throws.
		/// </summary>
		public string CustomEntityFieldName(string DisplayName)
		{
			try
			{
				CustomEntityDescriptor descriptor = this.descriptor;
				CustomSubEntityManager<Policy> subEntityManager =
					((CustomEntityManager)_actApp.ActFramework.CustomEntities).GetSubEntityManager<Policy>(
						descriptor);
				CustomEntityFieldDescriptor[] fieldDescriptors = subEntityManager.GetCustomEntityFieldDescriptors();
				for (int index = 0; index < fieldDescriptors.Length; ++index)
				{
					if (fieldDescriptors[index].DisplayName == DisplayName)
						return (string)fieldDescriptors[index].Name;
				}
			}
			catch
			{
				return null;
			}

			return null;
		}

		/// <summary>
		/// Opens the detail form modally for the current record and returns its dialog result. The
		/// edit handler ignores that result.
		/// </summary>
		public DialogResult ShowPolicyForm()
		{
			InvoiceDetailPretty invoiceDetailPretty = new InvoiceDetailPretty(_actApp, descriptor,
				bindingSource1.Current as Policy);

			return invoiceDetailPretty.ShowDialog();
		}
	}
}
