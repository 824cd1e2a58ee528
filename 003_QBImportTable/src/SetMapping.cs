/*
 * A settings dialog that lists fields in a grid and lets each row pick a matching contact field
 * from a drop-down column. On load it adds fourteen fixed rows, each starting with the same
 * second-cell value, then fills the drop-down choices from the contact field descriptors of the
 * `QBCore._act` framework, and finally calls `LoadMap`. The descriptor array is kept in a field,
 * so it stays on the form after `LoadActDesc` runs.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework.Contacts;
using DevExpress.XtraEditors;

namespace QBImportTable
{
	public partial class SetMapping : XtraForm
	{
		/// <summary>
		/// Set only by `LoadActDesc`; it holds one descriptor for each drop-down entry added there.
		/// </summary>
		private ContactFieldDescriptor[] contactFieldDescriptors;

		public IContainer components = null;

		public DataGridView grid_FieldMapping;

		public SimpleButton btn_Close;

		public SimpleButton btn_ResetToDefault;

		public DataGridViewTextBoxColumn QuickbooksField;

		public DataGridViewComboBoxColumn ActField;

		public SimpleButton btn_DetectCustom;

		public Label label1;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SetMapping(){
			// This runs before `InitializeComponent`, so every control field is still null during
			// this call.
			RunDeferredStartup();
			InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMapping_Load(object sender, EventArgs e){
			// Each row gets two values: a label from the resource table and the resource 93300
			// value as its starting second cell.
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93262), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93328), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93366), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93404), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93442), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93480), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93508), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93538), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93564), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(20772), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(5590), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(5644), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(20910), GetResourceString(93300) });
			AddGridRow(GetGridRows(grid_FieldMapping), new object[] { GetResourceString(93598), GetResourceString(93300) });
			// The drop-down choices are filled after the rows are added, and `LoadMap` runs last,
			// once both rows and choices exist.
			LoadActDesc();
			LoadMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadActDesc(){
			contactFieldDescriptors = (ContactFieldDescriptor[])GetContactFieldDescriptors(GetContacts(GetActFramework(QBCore._act)));
			string[] array = new string[contactFieldDescriptors.Length];
			for (int i = 0; i < contactFieldDescriptors.Length; i++)
			{
				array[i] = (string)GetDisplayName(contactFieldDescriptors[i]);
			}
			// Sorting uses the default string comparer, so display names "Phone" and "City" are
			// added as "City", then "Phone". An empty descriptor array adds no items.
			Array.Sort(array);
			for (int j = 0; j < array.Length; j++)
			{
				AddComboItem(GetComboItems(ActField), array[j]);
			}
			SetComboSorted(ActField, true);
			ProcessPendingEvents();
		}
	}
}
