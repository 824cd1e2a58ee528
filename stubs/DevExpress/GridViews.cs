// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base, .Views.Grid, .Views.Grid.ViewInfo): the
// views of a GridControl, each showing its columns and rows in the control's DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
	public partial class BaseView : Component, ISupportInitialize
	{
		public BaseView()
		{
		}

		public BaseView(GridControl grid) : this()
		{
			grid.MainView = this;
		}

		public GridControl GridControl { get; set; }
		public string Name { get; set; } = "";
		public object Tag { get; set; }
		public string ViewCaption { get; set; } = "";
		/// <summary>
		/// Always false here because a find panel is never shown, whereas in DevExpress it tells
		/// whether the find panel is open.
		/// </summary>
		public bool IsFindPanelVisible => false;
		public string PaintStyleName { get; set; } = "";

		public event EventHandler DataSourceChanged;

		internal void RaiseDataSourceChanged() => DataSourceChanged?.Invoke(this, EventArgs.Empty);

		public event EventHandler DoubleClick;
		public event EventHandler Click;

		internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);

		internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);

		internal virtual void AttachTo(GridControl grid)
		{
			this.GridControl = grid;
		}

		internal virtual void Bind(object list)
		{
		}

		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
		}

		public virtual void BeginUpdate()
		{
		}

		public virtual void EndUpdate()
		{
		}

		public virtual void RefreshData()
		{
		}

		public virtual void LayoutChanged()
		{
		}

		public void ExportToXlsx(string filePath) => ExportToXlsx(filePath, null);

		public virtual void ExportToXlsx(string filePath, DevExpress.XtraPrinting.XlsxExportOptions options)
		{
			throw new NotSupportedException("This view cannot be exported.");
		}
	}

	public partial class ColumnViewOptionsBehavior
	{
		internal ColumnView Owner;
		private bool editable = true;
		private bool readOnly;
		private DefaultBoolean allowAddRows = DefaultBoolean.Default;
		private DefaultBoolean allowDeleteRows = DefaultBoolean.Default;

		public bool Editable
		{
			get { return this.editable; }
			set { this.editable = value; this.Owner?.SyncColumns(); }
		}

		public bool ReadOnly
		{
			get { return this.readOnly; }
			set { this.readOnly = value; this.Owner?.SyncColumns(); }
		}

		public DefaultBoolean AllowAddRows
		{
			get { return this.allowAddRows; }
			set { this.allowAddRows = value; this.Owner?.SyncColumns(); }
		}

		public DefaultBoolean AllowDeleteRows
		{
			get { return this.allowDeleteRows; }
			set { this.allowDeleteRows = value; this.Owner?.SyncColumns(); }
		}

		public bool AutoPopulateColumns { get; set; } = true;
		public bool AutoSelectAllInEditor { get; set; } = true;
		public bool AllowIncrementalSearch { get; set; }
		public EditorShowMode EditorShowMode { get; set; }
	}

	public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

	public partial class ColumnViewOptionsSelection
	{
		internal ColumnView Owner;
		private bool multiSelect;

		public bool MultiSelect
		{
			get { return this.multiSelect; }
			set
			{
				this.multiSelect = value;
				if (this.Owner?.Grid != null)
				{
					this.Owner.Grid.MultiSelect = value;
				}
			}
		}

		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool EnableAppearanceFocusedRow { get; set; } = true;
		public bool EnableAppearanceHideSelection { get; set; } = true;
	}

	public partial class ColumnViewOptionsView
	{
		public bool ShowViewCaption { get; set; }
	}

	public partial class ColumnViewOptionsFilter
	{
		public bool AllowFilterEditor { get; set; } = true;
		public bool AllowColumnMRUFilterList { get; set; } = true;
	}

	public partial class ColumnViewAppearances
	{
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject Empty { get; } = new AppearanceObject();
		public AppearanceObject EvenRow { get; } = new AppearanceObject();
		public AppearanceObject OddRow { get; } = new AppearanceObject();
		public AppearanceObject FooterPanel { get; } = new AppearanceObject();
		public AppearanceObject GroupRow { get; } = new AppearanceObject();
		public AppearanceObject ViewCaption { get; } = new AppearanceObject();
		public AppearanceObject FilterPanel { get; } = new AppearanceObject();
		public AppearanceObject FilterCloseButton { get; } = new AppearanceObject();
	}

	public partial class ColumnView : BaseView
	{
		private object list;
		private bool syncing;
		private readonly Dictionary<Tuple<object, string>, object> unboundValues = new Dictionary<Tuple<object, string>, object>();
		private int lastFocusedRow = GridControl.InvalidRowHandle;

		public ColumnView()
		{
			this.Columns = new GridColumnCollection(this);
			this.OptionsBehavior = CreateOptionsBehavior();
			this.OptionsSelection = CreateOptionsSelection();
			this.OptionsBehavior.Owner = this;
			this.OptionsSelection.Owner = this;
		}

		public GridColumnCollection Columns { get; }
		public ColumnViewOptionsBehavior OptionsBehavior { get; }
		public ColumnViewOptionsSelection OptionsSelection { get; }

		protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior() => new ColumnViewOptionsBehavior();

		protected virtual ColumnViewOptionsSelection CreateOptionsSelection() => new ColumnViewOptionsSelection();
		public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
		public BaseViewDataController DataController => new BaseViewDataController(this);
		/// <summary>
		/// The filter string is only stored and no rows are filtered here, whereas DevExpress
		/// applies it to the view while ActiveFilterEnabled is set.
		/// </summary>
		public string ActiveFilterString { get; set; } = "";
		public bool ActiveFilterEnabled { get; set; } = true;
		public GridColumn FocusedColumn
		{
			get
			{
				DataGridViewCell cell = this.Grid?.CurrentCell;
				return cell == null ? null : this.Grid.Columns[cell.ColumnIndex].Tag as GridColumn;
			}
			set
			{
				if (this.Grid == null || value == null)
				{
					return;
				}
				int row = this.FocusedRowHandle;
				DataGridViewColumn column = this.Grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == value);
				if (row >= 0 && column != null)
				{
					this.Grid.CurrentCell = this.Grid.Rows[row].Cells[column.Index];
				}
			}
		}

		public event CellValueChangedEventHandler CellValueChanged;
		public event CellValueChangedEventHandler CellValueChanging;
		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event InitNewRowEventHandler InitNewRow;
		public event CustomColumnDataEventHandler CustomUnboundColumnData;
		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
		public event SelectionChangedEventHandler SelectionChanged;
		public event CancelEventHandler ShowingEditor;
		public event EventHandler ShownEditor;
		public event EventHandler HiddenEditor;
		public event RowClickEventHandler RowClick;
		/// <summary>
		/// ColumnFilterChanged and ColumnPositionChanged are never raised in this stub, whereas
		/// DevExpress raises them when a column's filter or position changes.
		/// </summary>
		public event EventHandler ColumnFilterChanged;
		public event EventHandler EndSorting;
		public event EventHandler ColumnChanged;
		public event EventHandler ColumnPositionChanged;

		public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();

		/// <summary>The DataGridView of the grid control showing this view.</summary>
		internal DataGridView Grid => this.GridControl?.Grid;

		internal bool IsEditable => this.OptionsBehavior.Editable && !this.OptionsBehavior.ReadOnly;

		internal override void AttachTo(GridControl grid)
		{
			base.AttachTo(grid);
			DataGridView dgv = grid.Grid;
			dgv.MultiSelect = this.OptionsSelection.MultiSelect;
			dgv.CurrentCellChanged += (s, e) => CheckFocusedRow();
			dgv.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
			dgv.CellValueChanged += (s, e) => OnGridCellValueChanged(e);
			dgv.CellFormatting += (s, e) => OnGridCellFormatting(e);
			dgv.CellBeginEdit += (s, e) =>
			{
				var args = new CancelEventArgs();
				ShowingEditor?.Invoke(this, args);
				e.Cancel = args.Cancel;
			};
			dgv.EditingControlShowing += (s, e) => ShownEditor?.Invoke(this, EventArgs.Empty);
			dgv.CellEndEdit += (s, e) => HiddenEditor?.Invoke(this, EventArgs.Empty);
			dgv.CurrentCellDirtyStateChanged += (s, e) =>
			{
				if (dgv.IsCurrentCellDirty && dgv.CurrentCell is DataGridViewCheckBoxCell)
				{
					dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
				}
			};
			dgv.UserAddedRow += (s, e) => InitNewRow?.Invoke(this, new InitNewRowEventArgs(e.Row.Index - 1));
			dgv.DataBindingComplete += (s, e) =>
			{
				FillUnboundCells();
				if (this.pendingFocus > 0 && IsValidRowHandle(this.pendingFocus))
				{
					int focus = this.pendingFocus;
					this.pendingFocus = 0;
					this.FocusedRowHandle = focus;
				}
			};
			dgv.DataError += (s, e) => e.ThrowException = false;
			dgv.CellClick += (s, e) =>
			{
				if (e.RowIndex >= 0)
				{
					// The click is reported with a fixed left button, one click and a zero
					// position, whereas DevExpress passes the real mouse data of the click.
					RowClick?.Invoke(this, new RowClickEventArgs(new DXMouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), e.RowIndex));
				}
			};
			SyncColumns();
		}

		internal override void Bind(object source)
		{
			if (this.list is IBindingList previous)
			{
				previous.ListChanged -= OnSourceListChanged;
			}
			if (source is IBindingList binding)
			{
				binding.ListChanged += OnSourceListChanged;
			}
			this.list = source;
			this.unboundValues.Clear();
			DataGridView dgv = this.Grid;
			if (dgv == null)
			{
				return;
			}
			if (this.Columns.Count == 0 && this.OptionsBehavior.AutoPopulateColumns)
			{
				PopulateColumns();
			}
			dgv.DataSource = null;
			dgv.DataSource = source;
			SyncColumns();
			ApplySort();
			RaiseDataSourceChanged();
			FillUnboundCells();
			CheckFocusedRow();
		}

		private void OnSourceListChanged(object sender, ListChangedEventArgs e) => OnDataChanged();

		/// <summary>Called when the rows or their values change.</summary>
		protected virtual void OnDataChanged()
		{
		}

		/// <summary>Makes a visible column for each field of the bound list.</summary>
		public void PopulateColumns()
		{
			PropertyDescriptorCollection properties = GetItemProperties();
			if (properties == null)
			{
				return;
			}
			this.syncing = true;
			try
			{
				this.Columns.Clear();
				foreach (PropertyDescriptor property in properties)
				{
					if (!property.IsBrowsable || typeof(IList).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(byte[]))
					{
						continue;
					}
					var column = new GridColumn { FieldName = property.Name, Name = "col" + property.Name };
					this.Columns.Add(column);
					column.VisibleIndex = this.Columns.Count - 1;
				}
			}
			finally
			{
				this.syncing = false;
			}
		}

		private PropertyDescriptorCollection GetItemProperties()
		{
			if (this.list is ITypedList typed)
			{
				return typed.GetItemProperties(null);
			}
			if (this.list is IList items)
			{
				Type itemType = null;
				Type listType = items.GetType();
				if (listType.IsArray)
				{
					itemType = listType.GetElementType();
				}
				else
				{
					Type generic = listType.GetInterfaces().Concat(new[] { listType }).FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>));
					itemType = generic?.GetGenericArguments()[0];
				}
				if (itemType == null && items.Count > 0)
				{
					itemType = items[0].GetType();
				}
				return itemType == null ? null : TypeDescriptor.GetProperties(itemType);
			}
			return null;
		}

		internal Type GetFieldType(string fieldName)
		{
			PropertyDescriptor property = GetItemProperties()?.Find(fieldName, true);
			if (property != null)
			{
				return property.PropertyType;
			}
			GridColumn column = this.Columns.ColumnByFieldName(fieldName);
			if (column?.UnboundDataType != null)
			{
				return column.UnboundDataType;
			}
			switch (column?.UnboundType ?? UnboundColumnType.Object)
			{
				case UnboundColumnType.Integer:
					return typeof(int);
				case UnboundColumnType.Decimal:
					return typeof(decimal);
				case UnboundColumnType.DateTime:
					return typeof(DateTime);
				case UnboundColumnType.String:
					return typeof(string);
				case UnboundColumnType.Boolean:
					return typeof(bool);
				default:
					return typeof(object);
			}
		}

		/// <summary>Rebuilds the DataGridView's columns from the visible GridColumns.</summary>
		internal void SyncColumns()
		{
			DataGridView dgv = this.Grid;
			if (dgv == null || this.syncing)
			{
				return;
			}
			this.syncing = true;
			try
			{
				dgv.ReadOnly = !this.IsEditable;
				dgv.AllowUserToAddRows = this.OptionsBehavior.AllowAddRows == DefaultBoolean.True || (this.OptionsBehavior.AllowAddRows == DefaultBoolean.Default && AllowsNewItemRow);
				dgv.AllowUserToDeleteRows = this.OptionsBehavior.AllowDeleteRows == DefaultBoolean.True;
				ApplyViewOptions(dgv);
				List<GridColumn> visible = this.Columns.Cast<GridColumn>().Where(c => c.Visible && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
				bool same = dgv.Columns.Count == visible.Count;
				for (int i = 0; same && i < visible.Count; i++)
				{
					same = dgv.Columns[i].Tag == visible[i] && dgv.Columns[i].DataPropertyName == (!visible[i].IsUnbound ? visible[i].FieldName : "");
				}
				if (!same)
				{
					dgv.Columns.Clear();
					foreach (GridColumn column in visible)
					{
						dgv.Columns.Add(CreateGridColumn(column));
					}
					ColumnChanged?.Invoke(this, EventArgs.Empty);
				}
				foreach (DataGridViewColumn gridColumn in dgv.Columns)
				{
					var column = (GridColumn)gridColumn.Tag;
					gridColumn.HeaderText = column.Caption;
					gridColumn.Width = Math.Max(gridColumn.MinimumWidth, column.Width);
					gridColumn.ReadOnly = !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly || !this.IsEditable;
				}
			}
			finally
			{
				this.syncing = false;
			}
			if (this.list != null)
			{
				FillUnboundCells();
			}
		}

		protected virtual bool AllowsNewItemRow => false;

		protected virtual void ApplyViewOptions(DataGridView dgv)
		{
		}

		private DataGridViewColumn CreateGridColumn(GridColumn column)
		{
			DataGridViewColumn gridColumn;
			Type type = column.ColumnType;
			if (column.ColumnEdit is RepositoryItemCheckEdit || type == typeof(bool) || type == typeof(bool?))
			{
				gridColumn = new DataGridViewCheckBoxColumn();
			}
			else if (column.ColumnEdit is RepositoryItemComboBox combo)
			{
				var comboColumn = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing, FlatStyle = FlatStyle.Flat };
				foreach (object item in combo.Items)
				{
					comboColumn.Items.Add(item);
				}
				gridColumn = comboColumn;
			}
			else if (type == typeof(Image) || type == typeof(byte[]))
			{
				gridColumn = new DataGridViewImageColumn();
			}
			else
			{
				gridColumn = new DataGridViewTextBoxColumn();
			}
			gridColumn.Name = string.IsNullOrEmpty(column.Name) ? column.FieldName : column.Name;
			gridColumn.DataPropertyName = !column.IsUnbound ? column.FieldName : "";
			gridColumn.Tag = column;
			gridColumn.SortMode = column.OptionsColumn.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
			return gridColumn;
		}

		/// <summary>Asks CustomUnboundColumnData for the values of unbound columns.</summary>
		private void FillUnboundCells()
		{
			DataGridView dgv = this.Grid;
			if (dgv == null || this.RowsPending)
			{
				return;
			}
			foreach (DataGridViewColumn gridColumn in dgv.Columns)
			{
				var column = gridColumn.Tag as GridColumn;
				if (column == null || !column.IsUnbound)
				{
					continue;
				}
				for (int row = 0; row < this.RowCount; row++)
				{
					dgv.Rows[row].Cells[gridColumn.Index].Value = GetRowCellValue(row, column);
				}
			}
		}

		private void OnGridCellValueChanged(DataGridViewCellEventArgs e)
		{
			if (this.syncing || e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			var column = this.Grid.Columns[e.ColumnIndex].Tag as GridColumn;
			if (column == null)
			{
				return;
			}
			object value = this.Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (column.IsUnbound)
			{
				SetUnboundValue(e.RowIndex, column, value);
			}
			CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, column, value));
		}

		private void OnGridCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			var column = this.Grid.Columns[e.ColumnIndex].Tag as GridColumn;
			if (column == null || e.Value is bool || e.Value is Image)
			{
				return;
			}
			string text = column.DisplayFormat.FormatType != FormatType.None || !string.IsNullOrEmpty(column.DisplayFormat.FormatString) ? column.DisplayFormat.GetDisplayText(e.Value) : Convert.ToString(e.Value is DBNull ? null : e.Value, CultureInfo.CurrentCulture);
			if (CustomColumnDisplayText != null)
			{
				var args = new CustomColumnDisplayTextEventArgs(e.RowIndex, column, e.Value, text);
				CustomColumnDisplayText(this, args);
				text = args.DisplayText;
			}
			if (this.Grid.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn)
			{
				e.Value = text;
				e.FormattingApplied = true;
			}
		}

		private void CheckFocusedRow()
		{
			int focused = this.FocusedRowHandle;
			if (focused != this.lastFocusedRow)
			{
				int previous = this.lastFocusedRow;
				this.lastFocusedRow = focused;
				FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, focused));
			}
		}

		// ---- rows ----

		/// <summary>True while the grid has not made its rows yet (it does so once it is on a form): the
		/// rows are then read from the bound list itself.</summary>
		private bool RowsPending
		{
			get
			{
				DataGridView dgv = this.Grid;
				return this.list is IList items && (dgv == null || (dgv.Rows.Count == 0 && items.Count > 0));
			}
		}

		private int pendingFocus;

		public int RowCount
		{
			get
			{
				DataGridView dgv = this.Grid;
				if (this.RowsPending)
				{
					return ((IList)this.list).Count;
				}
				return dgv.Rows.Count - (dgv.AllowUserToAddRows ? 1 : 0);
			}
		}

		public int DataRowCount => this.RowCount;

		public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < this.RowCount;

		public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);

		public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;

		public int FocusedRowHandle
		{
			get
			{
				DataGridView dgv = this.Grid;
				if (this.RowsPending)
				{
					return this.pendingFocus;
				}
				if (dgv?.CurrentCell != null && dgv.CurrentCell.RowIndex < this.RowCount)
				{
					return dgv.CurrentCell.RowIndex;
				}
				if (dgv != null && dgv.CurrentCell != null)
				{
					return GridControl.NewItemRowHandle;
				}
				return GridControl.InvalidRowHandle;
			}
			set
			{
				DataGridView dgv = this.Grid;
				if (!IsValidRowHandle(value))
				{
					return;
				}
				if (this.RowsPending)
				{
					this.pendingFocus = value;
					return;
				}
				DataGridViewColumn first = dgv.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
				if (first != null)
				{
					dgv.CurrentCell = dgv.Rows[value].Cells[first.Index];
				}
				if (!this.OptionsSelection.MultiSelect)
				{
					dgv.ClearSelection();
				}
				dgv.Rows[value].Selected = true;
				CheckFocusedRow();
			}
		}

		/// <summary>The list item of a row (a DataRowView for a DataTable).</summary>
		public object GetRow(int rowHandle)
		{
			if (!IsValidRowHandle(rowHandle))
			{
				return null;
			}
			return this.RowsPending ? ((IList)this.list)[rowHandle] : this.Grid.Rows[rowHandle].DataBoundItem;
		}

		public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;

		public object GetFocusedRow() => GetRow(this.FocusedRowHandle);

		public DataRow GetFocusedDataRow() => GetDataRow(this.FocusedRowHandle);

		/// <summary>The index of the row's item in the data source (a DataTable's row index), or -1.</summary>
		public int GetDataSourceRowIndex(int rowHandle)
		{
			object row = GetRow(rowHandle);
			if (row is DataRowView view)
			{
				return view.Row.Table.Rows.IndexOf(view.Row);
			}
			return row != null && this.list is IList items ? items.IndexOf(row) : -1;
		}

		public int GetFocusedDataSourceRowIndex() => GetDataSourceRowIndex(this.FocusedRowHandle);

		public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(this.FocusedRowHandle, column);

		public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(this.FocusedRowHandle, fieldName);

		public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(this.FocusedRowHandle, column, value);

		public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(this.FocusedRowHandle, fieldName, value);

		public object GetRowCellValue(int rowHandle, string fieldName)
		{
			GridColumn column = this.Columns.ColumnByFieldName(fieldName);
			if (column != null)
			{
				return GetRowCellValue(rowHandle, column);
			}
			return GetMemberValue(GetRow(rowHandle), fieldName);
		}

		public object GetRowCellValue(int rowHandle, GridColumn column)
		{
			if (column == null)
			{
				return null;
			}
			object row = GetRow(rowHandle);
			if (row == null)
			{
				return null;
			}
			if (column.IsUnbound)
			{
				object value;
				var key = Tuple.Create(row, column.FieldName);
				if (this.unboundValues.TryGetValue(key, out value))
				{
					return value;
				}
				// The row handle goes in as the list source index, so both are the same number in
				// this stub (see CustomColumnDataEventArgs).
				var args = new CustomColumnDataEventArgs(column, rowHandle, row, null, true);
				CustomUnboundColumnData?.Invoke(this, args);
				return args.Value;
			}
			return GetMemberValue(row, column.FieldName);
		}

		public string GetRowCellDisplayText(int rowHandle, GridColumn column)
		{
			object value = GetRowCellValue(rowHandle, column);
			string text = column.DisplayFormat.GetDisplayText(value);
			if (CustomColumnDisplayText != null)
			{
				var args = new CustomColumnDisplayTextEventArgs(rowHandle, column, value, text);
				CustomColumnDisplayText(this, args);
				text = args.DisplayText;
			}
			return text;
		}

		public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, this.Columns.ColumnByFieldName(fieldName));

		public string GetFocusedDisplayText() => GetRowCellDisplayText(this.FocusedRowHandle, this.FocusedColumn);

		public void SetRowCellValue(int rowHandle, string fieldName, object value)
		{
			GridColumn column = this.Columns.ColumnByFieldName(fieldName);
			if (column != null)
			{
				SetRowCellValue(rowHandle, column, value);
				return;
			}
			SetMemberValue(GetRow(rowHandle), fieldName, value);
			InvalidateGridRow(rowHandle);
		}

		public void SetRowCellValue(int rowHandle, GridColumn column, object value)
		{
			object row = GetRow(rowHandle);
			if (row == null || column == null)
			{
				return;
			}
			CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
			if (column.IsUnbound)
			{
				SetUnboundValue(rowHandle, column, value);
				DataGridViewColumn gridColumn = this.Grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
				if (gridColumn != null && !this.RowsPending)
				{
					this.syncing = true;
					try
					{
						this.Grid.Rows[rowHandle].Cells[gridColumn.Index].Value = value;
					}
					finally
					{
						this.syncing = false;
					}
				}
			}
			else
			{
				SetMemberValue(row, column.FieldName, value);
			}
			InvalidateGridRow(rowHandle);
			CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
		}

		private void SetUnboundValue(int rowHandle, GridColumn column, object value)
		{
			object row = GetRow(rowHandle);
			if (row == null)
			{
				return;
			}
			this.unboundValues[Tuple.Create(row, column.FieldName)] = value;
			CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, rowHandle, row, value, false));
		}

		internal static object GetMemberValue(object row, string fieldName)
		{
			if (row == null || string.IsNullOrEmpty(fieldName))
			{
				return null;
			}
			if (row is DataRowView view)
			{
				return view.Row.Table.Columns.Contains(fieldName) ? view[fieldName] : null;
			}
			if (row is DataRow dataRow)
			{
				return dataRow.Table.Columns.Contains(fieldName) ? dataRow[fieldName] : null;
			}
			if (row is IDictionary dictionary)
			{
				return dictionary[fieldName];
			}
			PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(fieldName, true);
			return property?.GetValue(row);
		}

		internal static void SetMemberValue(object row, string fieldName, object value)
		{
			if (row is DataRowView view)
			{
				view[fieldName] = value ?? DBNull.Value;
				view.EndEdit();
				return;
			}
			if (row is DataRow dataRow)
			{
				dataRow[fieldName] = value ?? DBNull.Value;
				return;
			}
			if (row is IDictionary dictionary)
			{
				dictionary[fieldName] = value;
				return;
			}
			PropertyDescriptor property = row == null ? null : TypeDescriptor.GetProperties(row).Find(fieldName, true);
			if (property != null && !property.IsReadOnly)
			{
				if (value != null && !property.PropertyType.IsInstanceOfType(value))
				{
					Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
					value = value is DBNull ? null : Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
				}
				property.SetValue(row, value);
			}
		}

		// ---- selection ----

		public int SelectedRowsCount => GetSelectedRows().Length;

		public int[] GetSelectedRows()
		{
			DataGridView dgv = this.Grid;
			if (this.RowsPending)
			{
				return new[] { this.pendingFocus };
			}
			int[] rows = dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).Where(IsValidRowHandle).OrderBy(i => i).ToArray();
			if (rows.Length == 0)
			{
				rows = dgv.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Where(IsValidRowHandle).Distinct().OrderBy(i => i).ToArray();
			}
			return rows;
		}

		public void SelectRow(int rowHandle)
		{
			if (IsValidRowHandle(rowHandle) && !this.RowsPending)
			{
				this.Grid.Rows[rowHandle].Selected = true;
			}
		}

		public void UnselectRow(int rowHandle)
		{
			if (IsValidRowHandle(rowHandle) && !this.RowsPending)
			{
				this.Grid.Rows[rowHandle].Selected = false;
			}
		}

		public bool IsRowSelected(int rowHandle) => IsValidRowHandle(rowHandle) && (this.RowsPending ? rowHandle == this.pendingFocus : this.Grid.Rows[rowHandle].Selected);

		public void ClearSelection() => this.Grid?.ClearSelection();

		public void SelectAll() => this.Grid?.SelectAll();

		/// <summary>Puts the selected rows on the clipboard as tab-separated text.</summary>
		public void CopyToClipboard()
		{
			DataObject content = this.Grid?.GetClipboardContent();
			if (content != null)
			{
				Clipboard.SetDataObject(content);
			}
		}

		public void MoveFirst() => this.FocusedRowHandle = 0;

		public void MoveLast() => this.FocusedRowHandle = this.RowCount - 1;

		public void MoveNext() => this.FocusedRowHandle = Math.Min(this.RowCount - 1, this.FocusedRowHandle + 1);

		public void MovePrev() => this.FocusedRowHandle = Math.Max(0, this.FocusedRowHandle - 1);

		public void DeleteRow(int rowHandle)
		{
			object row = GetRow(rowHandle);
			if (row is DataRowView view)
			{
				view.Delete();
			}
			else if (this.list is IList items && row != null && !items.IsFixedSize)
			{
				items.Remove(row);
				RefreshData();
			}
		}

		public void DeleteSelectedRows()
		{
			foreach (int row in GetSelectedRows().OrderByDescending(i => i))
			{
				DeleteRow(row);
			}
		}

		public void AddNewRow()
		{
			if (this.list is IBindingList binding && binding.AllowNew)
			{
				binding.AddNew();
				RefreshData();
				this.FocusedRowHandle = this.RowCount - 1;
				InitNewRow?.Invoke(this, new InitNewRowEventArgs(this.RowCount - 1));
			}
		}

		/// <summary>
		/// Always reports success here, whereas DevExpress returns false when the edited value
		/// fails validation and stays in the editor.
		/// </summary>
		public bool PostEditor()
		{
			this.Grid?.EndEdit();
			return true;
		}

		/// <summary>
		/// Always true here, whereas DevExpress returns false when the row fails validation and is
		/// not saved.
		/// </summary>
		public bool UpdateCurrentRow()
		{
			this.Grid?.EndEdit();
			return true;
		}

		public void CloseEditor() => this.Grid?.EndEdit();

		public void ShowEditor() => this.Grid?.BeginEdit(true);

		public void HideEditor() => this.Grid?.CancelEdit();

		public override void RefreshData()
		{
			DataGridView dgv = this.Grid;
			if (dgv == null)
			{
				return;
			}
			if (dgv.DataSource is IList && !(dgv.DataSource is IBindingList))
			{
				object source = dgv.DataSource;
				dgv.DataSource = null;
				dgv.DataSource = source;
				SyncColumns();
			}
			dgv.Refresh();
			FillUnboundCells();
		}

		public void RefreshRow(int rowHandle) => InvalidateGridRow(rowHandle);

		private void InvalidateGridRow(int rowHandle)
		{
			if (IsValidRowHandle(rowHandle) && !this.RowsPending)
			{
				this.Grid.InvalidateRow(rowHandle);
			}
		}

		// ---- columns, sorting ----

		public void BestFitColumns()
		{
			this.Grid?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
		}

		internal void BestFitColumn(GridColumn column)
		{
			DataGridViewColumn gridColumn = this.Grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
			if (gridColumn != null)
			{
				this.Grid.AutoResizeColumn(gridColumn.Index, DataGridViewAutoSizeColumnMode.DisplayedCells);
			}
		}

		public GridColumnReadOnlyCollection SortedColumns
		{
			get
			{
				var sorted = this.Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
				sorted.AddRange(this.Columns.Cast<GridColumn>().Where(c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex));
				return new GridColumnReadOnlyCollection(sorted);
			}
		}

		public int SortedColumnCount => this.SortedColumns.Count;

		public void ClearSorting()
		{
			foreach (GridColumn column in this.Columns)
			{
				column.SortOrder = ColumnSortOrder.None;
			}
		}

		/// <summary>Orders the rows by the grouped columns, then by the sorted ones.</summary>
		internal virtual void ApplySort()
		{
			DataGridView dgv = this.Grid;
			if (dgv == null || this.list == null)
			{
				return;
			}
			List<GridColumn> sorted = this.SortedColumns.ToList();
			if (this.list is DataView view)
			{
				view.Sort = string.Join(", ", sorted.Where(c => view.Table.Columns.Contains(c.FieldName)).Select(c => "[" + c.FieldName + "]" + (c.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC")).ToArray());
			}
			else if (this.list is IBindingList binding && binding.SupportsSorting && sorted.Count > 0)
			{
				PropertyDescriptor property = GetItemProperties()?.Find(sorted[0].FieldName, true);
				if (property != null)
				{
					// Only the first sorted column is applied to a binding list here, whereas
					// DevExpress sorts by all the grouped and sorted columns in turn.
					binding.ApplySort(property, sorted[0].SortOrder == ColumnSortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
				}
			}
			FillUnboundCells();
			EndSorting?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The row values in view order, for export.</summary>
		internal IEnumerable<int> RowHandles => Enumerable.Range(0, this.RowCount);

		public override void ExportToXlsx(string filePath, DevExpress.XtraPrinting.XlsxExportOptions options)
		{
			DevExpress.XtraPrinting.XlsxWriter.Write(this, filePath, options);
		}
	}

	public partial class GridColumnReadOnlyCollection : System.Collections.ObjectModel.ReadOnlyCollection<GridColumn>
	{
		public GridColumnReadOnlyCollection(IList<GridColumn> columns) : base(columns)
		{
		}
	}

	/// <summary>The rows of a view in view order.</summary>
	public partial class BaseViewDataController
	{
		private readonly ColumnView view;

		internal BaseViewDataController(ColumnView view)
		{
			this.view = view;
		}

		public IList GetAllFilteredAndSortedRows() => this.view.RowHandles.Select(this.view.GetRow).ToList();

		public int RowCount => this.view.RowCount;

		public object GetRow(int rowHandle) => this.view.GetRow(rowHandle);
	}

	public partial class CellValueChangedEventArgs : EventArgs
	{
		public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
		{
			this.RowHandle = rowHandle;
			this.Column = column;
			this.Value = value;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public object Value { get; }
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public partial class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			this.PrevFocusedRowHandle = prevFocusedRowHandle;
			this.FocusedRowHandle = focusedRowHandle;
		}

		public int PrevFocusedRowHandle { get; }
		public int FocusedRowHandle { get; }
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public partial class CustomColumnDataEventArgs : EventArgs
	{
		public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
		{
			this.Column = column;
			// Callers in this stub pass the row handle here, whereas DevExpress gives the row's
			// index in the data source, which differs from the handle once rows are sorted.
			this.ListSourceRowIndex = listSourceRowIndex;
			this.Row = row;
			this.Value = value;
			this.IsGetData = isGetData;
		}

		public GridColumn Column { get; }
		public int ListSourceRowIndex { get; }
		public object Row { get; }
		public object Value { get; set; }
		public bool IsGetData { get; }
		public bool IsSetData => !this.IsGetData;
	}

	public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

	public partial class CustomColumnDisplayTextEventArgs : EventArgs
	{
		public CustomColumnDisplayTextEventArgs(int rowHandle, GridColumn column, object value, string displayText)
		{
			this.RowHandle = rowHandle;
			// The row handle is copied in as ListSourceRowIndex, whereas DevExpress gives the
			// index in the data source, which differs once rows are sorted.
			this.ListSourceRowIndex = rowHandle;
			this.Column = column;
			this.Value = value;
			this.DisplayText = displayText;
		}

		public int RowHandle { get; }
		public int ListSourceRowIndex { get; }
		public GridColumn Column { get; }
		public object Value { get; }
		public string DisplayText { get; set; }
		/// <summary>
		/// Always false because no group rows exist in this stub, whereas DevExpress sets it when
		/// the text is for a group row.
		/// </summary>
		public bool IsForGroupRow => false;
	}

	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

	public partial class SelectionChangedEventArgs : EventArgs
	{
	}

	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

	public partial class ColumnEventArgs : EventArgs
	{
		public ColumnEventArgs(GridColumn column)
		{
			this.Column = column;
		}

		public GridColumn Column { get; }
	}

	public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
	using DevExpress.XtraGrid.Views.Base;

	public enum NewItemRowPosition { None, Top, Bottom }

	public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter, ColumnFilterFooter }

	public partial class GridOptionsView : ColumnViewOptionsView
	{
		internal GridView Owner;
		private bool showIndicator = true;
		private bool columnAutoWidth = true;
		private NewItemRowPosition newItemRowPosition;

		/// <summary>
		/// Of these view options, only ShowFooter, ShowIndicator, ShowColumnHeaders,
		/// ColumnAutoWidth and NewItemRowPosition reach the grid. The rest are only stored here,
		/// whereas DevExpress draws the group panel, grid lines, row colours and so on from them.
		/// </summary>
		public bool ShowGroupPanel { get; set; } = true;

		public bool ShowFooter
		{
			get { return this.showFooter; }
			set { this.showFooter = value; this.Owner?.UpdateFooter(); }
		}

		private bool showFooter;
		public bool ShowGroupedColumns { get; set; }
		public bool ShowAutoFilterRow { get; set; }
		public bool ShowColumnHeaders { get; set; } = true;
		public bool EnableAppearanceEvenRow { get; set; }
		public bool EnableAppearanceOddRow { get; set; }
		public bool RowAutoHeight { get; set; }
		public bool ShowHorizontalLines { get; set; } = true;
		public bool ShowVerticalLines { get; set; } = true;
		public GroupFooterShowMode GroupFooterShowMode { get; set; }

		public bool ShowIndicator
		{
			get { return this.showIndicator; }
			set { this.showIndicator = value; this.Owner?.SyncColumns(); }
		}

		public bool ColumnAutoWidth
		{
			get { return this.columnAutoWidth; }
			set { this.columnAutoWidth = value; this.Owner?.SyncColumns(); }
		}

		public NewItemRowPosition NewItemRowPosition
		{
			get { return this.newItemRowPosition; }
			set { this.newItemRowPosition = value; this.Owner?.SyncColumns(); }
		}
	}

	public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }

	public partial class GridOptionsCustomization
	{
		/// <summary>
		/// These flags are only stored in this stub, whereas DevExpress lets them decide whether
		/// users may group, filter, sort, move, resize or hide columns.
		/// </summary>
		public bool AllowGroup { get; set; } = true;
		public bool AllowFilter { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool AllowColumnMoving { get; set; } = true;
		public bool AllowColumnResizing { get; set; } = true;
		public bool AllowQuickHideColumns { get; set; } = true;
	}

	public partial class GridOptionsMenu
	{
		/// <summary>
		/// These flags are not read here, so PopupMenuShowing is raised for a right click on a cell
		/// or header whatever they say, unlike DevExpress, which uses them to switch its menus on
		/// and off.
		/// </summary>
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
		public bool EnableGroupPanelMenu { get; set; } = true;
		public bool EnableGroupRowMenu { get; set; }
		public DefaultBoolean ShowAddNewSummaryItem { get; set; }
		public bool ShowFooterItem { get; set; }
		public bool ShowGroupSummaryEditorItem { get; set; }
		public DefaultBoolean ShowSummaryItemMode { get; set; }
	}

	public partial class GridOptionsDetail
	{
		public bool EnableMasterViewMode { get; set; } = true;
		public bool ShowDetailTabs { get; set; } = true;
	}

	public partial class GridOptionsSelection : ColumnViewOptionsSelection
	{
		/// <summary>
		/// The mode is only stored: selection here is always by whole rows, as the grid control
		/// sets full-row selection, whereas DevExpress also offers cell and check-box selection.
		/// </summary>
		public GridMultiSelectMode MultiSelectMode { get; set; }
		public DefaultBoolean ShowCheckBoxSelectorInGroupRow { get; set; }
	}

	public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

	public partial class GridOptionsBehavior : ColumnViewOptionsBehavior
	{
		public bool AllowPixelScrolling { get; set; }
		/// <summary>
		/// The flag is not read here, and Calculate always drops null and DBNull values so that a
		/// Count never includes them. DevExpress counts them unless this flag is set.
		/// </summary>
		public bool SummariesIgnoreNullValues { get; set; }
		public DefaultBoolean AlignGroupSummaryInGroupRow { get; set; }
	}

	public partial class GridViewAppearances : ColumnViewAppearances
	{
		public AppearanceObject GroupPanel { get; } = new AppearanceObject();
		public AppearanceObject GroupFooter { get; } = new AppearanceObject();
		public AppearanceObject FocusedCell { get; } = new AppearanceObject();
		public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
		public AppearanceObject Preview { get; } = new AppearanceObject();
		public AppearanceObject HorzLine { get; } = new AppearanceObject();
		public AppearanceObject VertLine { get; } = new AppearanceObject();
		public AppearanceObject GroupButton { get; } = new AppearanceObject();
		public AppearanceObject FixedLine { get; } = new AppearanceObject();
		public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
		public AppearanceObject ColumnFilterButtonActive { get; } = new AppearanceObject();
		public AppearanceObject TopNewRow { get; } = new AppearanceObject();
		public AppearanceObject RowSeparator { get; } = new AppearanceObject();
	}

	public partial class GridView : ColumnView
	{
		public GridView()
		{
			this.OptionsView.Owner = this;
			this.GroupSummarySortInfo.View = this;
			this.Appearance.Row.Changed += (s, e) => ApplyAppearance();
			this.Appearance.HeaderPanel.Changed += (s, e) => ApplyAppearance();
		}

		public GridView(GridControl grid) : this()
		{
			grid.MainView = this;
		}

		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
		public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
		public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
		public new GridOptionsSelection OptionsSelection => (GridOptionsSelection)base.OptionsSelection;
		public new GridOptionsBehavior OptionsBehavior => (GridOptionsBehavior)base.OptionsBehavior;

		protected override ColumnViewOptionsBehavior CreateOptionsBehavior() => new GridOptionsBehavior();

		protected override ColumnViewOptionsSelection CreateOptionsSelection() => new GridOptionsSelection();
		public GridViewAppearances Appearance { get; } = new GridViewAppearances();
		/// <summary>
		/// Group summaries are never shown here, as no group rows are drawn, whereas DevExpress
		/// displays them in group rows or group footers.
		/// </summary>
		public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
		public GroupSummarySortInfoCollection GroupSummarySortInfo { get; } = new GroupSummarySortInfoCollection();
		public string GroupFormat { get; set; } = "";
		public int GroupCount => this.Columns.Cast<GridColumn>().Count(c => c.GroupIndex >= 0);
		public string NewItemRowText { get; set; } = "";

		public event PopupMenuShowingEventHandler PopupMenuShowing;
		public event ColumnEventHandler ColumnWidthChanged;
		/// <summary>
		/// RowCellStyle and RowStyle are never raised in this stub, unlike DevExpress, which raises
		/// them while painting, so appearance settings made in their handlers have no effect here.
		/// </summary>
		public event RowCellStyleEventHandler RowCellStyle;
		public event RowStyleEventHandler RowStyle;

		protected override bool AllowsNewItemRow => this.OptionsView.NewItemRowPosition != NewItemRowPosition.None;

		protected override void ApplyViewOptions(DataGridView dgv)
		{
			dgv.RowHeadersVisible = this.OptionsView.ShowIndicator;
			dgv.ColumnHeadersVisible = this.OptionsView.ShowColumnHeaders;
			dgv.AutoSizeColumnsMode = this.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
		}

		internal override void AttachTo(GridControl grid)
		{
			base.AttachTo(grid);
			DataGridView dgv = grid.Grid;
			dgv.CellMouseClick += (s, e) =>
			{
				if (e.Button != MouseButtons.Right || PopupMenuShowing == null)
				{
					return;
				}
				if (e.RowIndex >= 0 && IsValidRowHandle(e.RowIndex))
				{
					this.FocusedRowHandle = e.RowIndex;
				}
				Rectangle cell = dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
				var point = new Point(cell.X + e.X, cell.Y + e.Y);
				GridHitInfo hit = CalcHitInfo(point);
				GridMenuType menuType = e.RowIndex < 0 ? GridMenuType.Column : GridMenuType.Row;
				var menu = new DevExpress.Utils.Menu.DXPopupMenu();
				var args = new PopupMenuShowingEventArgs(hit, menuType, menu, point);
				PopupMenuShowing(this, args);
				if (args.Allow && menu.Items.Count > 0)
				{
					menu.Show(dgv, point);
				}
			};
			dgv.RowsAdded += (s, e) => UpdateFooter();
			dgv.RowsRemoved += (s, e) => UpdateFooter();
			dgv.CellValueChanged += (s, e) => UpdateFooter();
			dgv.DataBindingComplete += (s, e) => UpdateFooter();
			dgv.ColumnWidthChanged += (s, e) =>
			{
				if (e.Column.Tag is GridColumn column)
				{
					ColumnWidthChanged?.Invoke(this, new ColumnEventArgs(column));
				}
			};
			ApplyAppearance();
		}

		protected override void OnDataChanged() => UpdateFooter();

		/// <summary>Works out the column summaries and shows them in the footer when ShowFooter is set.</summary>
		public void UpdateFooter()
		{
			var parts = new List<string>();
			foreach (GridColumn column in this.Columns.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
			{
				var items = new List<GridColumnSummaryItem> { column.SummaryItem };
				items.AddRange(column.Summary);
				var texts = new List<string>();
				foreach (GridColumnSummaryItem item in items.Where(i => i.SummaryType != SummaryItemType.None && i.SummaryType != SummaryItemType.Custom))
				{
					string field = string.IsNullOrEmpty(item.FieldName) ? column.FieldName : item.FieldName;
					item.SummaryValue = item.Calculate(Enumerable.Range(0, this.RowCount).Select(r => GetRowCellValue(r, field)));
					texts.Add(item.DisplayFormat.Contains("{0") ? string.Format(item.DisplayFormat, item.SummaryValue) : column.DisplayFormat.GetDisplayText(item.SummaryValue));
				}
				column.SummaryText = string.Join(" ", texts.ToArray());
				if (texts.Count > 0)
				{
					parts.Add(column.Caption + ": " + column.SummaryText);
				}
			}
			if (this.GridControl != null)
			{
				this.GridControl.Footer.Text = string.Join("    ", parts.ToArray());
				this.GridControl.Footer.Visible = this.OptionsView.ShowFooter;
			}
		}

		/// <summary>
		/// Only the fonts of Row and HeaderPanel are applied, and only when those two change or the
		/// view attaches. All other appearances are stored and ignored, unlike DevExpress, which
		/// paints with them.
		/// </summary>
		private void ApplyAppearance()
		{
			DataGridView dgv = this.Grid;
			if (dgv == null)
			{
				return;
			}
			if (this.Appearance.Row.Options.UseFont)
			{
				dgv.DefaultCellStyle.Font = this.Appearance.Row.Font;
			}
			if (this.Appearance.HeaderPanel.Options.UseFont)
			{
				dgv.ColumnHeadersDefaultCellStyle.Font = this.Appearance.HeaderPanel.Font;
			}
		}

		public GridHitInfo CalcHitInfo(Point point)
		{
			var info = new GridHitInfo { HitPoint = point, View = this };
			DataGridView dgv = this.Grid;
			if (dgv == null)
			{
				return info;
			}
			DataGridView.HitTestInfo hit = dgv.HitTest(point.X, point.Y);
			info.RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle;
			info.Column = hit.ColumnIndex >= 0 ? dgv.Columns[hit.ColumnIndex].Tag as GridColumn : null;
			switch (hit.Type)
			{
				case DataGridViewHitTestType.Cell:
					info.HitTest = GridHitTest.RowCell;
					break;
				case DataGridViewHitTestType.RowHeader:
					info.HitTest = GridHitTest.RowIndicator;
					break;
				case DataGridViewHitTestType.ColumnHeader:
					info.HitTest = GridHitTest.Column;
					break;
				case DataGridViewHitTestType.None:
					info.HitTest = GridHitTest.EmptyRow;
					break;
				default:
					info.HitTest = GridHitTest.None;
					break;
			}
			return info;
		}

		public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

		// Groups: rows are ordered by the grouped columns; a row stands for its group.

		public bool IsGroupRow(int rowHandle) => false;

		private GridColumn FirstGroupColumn => this.Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).FirstOrDefault();

		/// <summary>The grouped value of the group the row is in.</summary>
		public object GetGroupRowValue(int rowHandle)
		{
			GridColumn column = this.FirstGroupColumn;
			return column == null ? null : GetRowCellValue(rowHandle, column);
		}

		public object GetGroupRowValue(int rowHandle, GridColumn column) => GetRowCellValue(rowHandle, column);

		/// <summary>
		/// A group here is every row sharing the first grouped column's value, whereas DevExpress
		/// nests groups by each grouped column in turn.
		/// </summary>
		private List<int> GroupRows(int rowHandle)
		{
			GridColumn column = this.FirstGroupColumn;
			if (column == null)
			{
				return Enumerable.Range(0, this.RowCount).ToList();
			}
			object value = GetRowCellValue(rowHandle, column);
			return Enumerable.Range(0, this.RowCount).Where(r => Equals(GetRowCellValue(r, column), value)).ToList();
		}

		public int GetChildRowCount(int groupRowHandle) => IsValidRowHandle(groupRowHandle) ? GroupRows(groupRowHandle).Count : 0;

		public int GetChildRowHandle(int groupRowHandle, int childIndex)
		{
			List<int> rows = IsValidRowHandle(groupRowHandle) ? GroupRows(groupRowHandle) : new List<int>();
			return childIndex >= 0 && childIndex < rows.Count ? rows[childIndex] : GridControl.InvalidRowHandle;
		}

		/// <summary>
		/// Returns the row's own handle, whereas DevExpress returns the negative handle of the
		/// group row that holds it.
		/// </summary>
		public int GetParentRowHandle(int rowHandle) => rowHandle;

		/// <summary>
		/// Expanding and collapsing do nothing here, since rows are never gathered into group rows
		/// that could be opened or closed.
		/// </summary>
		public void ExpandAllGroups()
		{
		}

		public void CollapseAllGroups()
		{
		}

		public void ExpandGroupRow(int rowHandle)
		{
		}

		public void ClearGrouping()
		{
			foreach (GridColumn column in this.Columns)
			{
				column.GroupIndex = -1;
			}
		}

		/// <summary>The value of a group summary over the rows of the row's group.</summary>
		public object GetGroupSummaryValue(int rowHandle, GridGroupSummaryItem item)
		{
			return item.Calculate(GroupRows(rowHandle).Select(r => GetRowCellValue(r, item.FieldName)));
		}

		/// <summary>
		/// Does nothing here, whereas DevExpress opens its column customization form.
		/// </summary>
		public void ShowCustomization()
		{
		}

		/// <summary>
		/// Showing and hiding the find panel do nothing here, whereas DevExpress opens or closes
		/// its search panel above the rows.
		/// </summary>
		public void ShowFindPanel()
		{
		}

		public void HideFindPanel()
		{
		}
	}

	public partial class PopupMenuShowingEventArgs : EventArgs
	{
		public PopupMenuShowingEventArgs(GridHitInfo hitInfo, GridMenuType menuType, DevExpress.Utils.Menu.DXPopupMenu menu, Point point)
		{
			this.HitInfo = hitInfo;
			this.MenuType = menuType;
			this.Menu = menu;
			this.Point = point;
		}

		public GridHitInfo HitInfo { get; }
		public GridMenuType MenuType { get; }
		public DevExpress.Utils.Menu.DXPopupMenu Menu { get; }
		public Point Point { get; }
		public bool Allow { get; set; } = true;
	}

	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

	public partial class InitNewRowEventArgs : EventArgs
	{
		public InitNewRowEventArgs(int rowHandle)
		{
			this.RowHandle = rowHandle;
		}

		public int RowHandle { get; }
	}

	public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

	public partial class RowCellStyleEventArgs : EventArgs
	{
		public RowCellStyleEventArgs(int rowHandle, GridColumn column)
		{
			this.RowHandle = rowHandle;
			this.Column = column;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

	public partial class RowStyleEventArgs : EventArgs
	{
		public RowStyleEventArgs(int rowHandle)
		{
			this.RowHandle = rowHandle;
		}

		public int RowHandle { get; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

	public partial class DXMouseEventArgs : MouseEventArgs
	{
		public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta)
		{
		}

		public bool Handled { get; set; }
	}

	public partial class RowClickEventArgs : DXMouseEventArgs
	{
		public RowClickEventArgs(DXMouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			this.RowHandle = rowHandle;
		}

		public int RowHandle { get; }
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public delegate void RowClickEventHandler(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public enum GridHitTest { None, Column, ColumnEdge, ColumnButton, ColumnFilterButton, ColumnPanel, RowCell, RowIndicator, RowGroupButton, Row, RowPreview, RowDetail, EmptyRow, GroupPanel, GroupPanelColumn, Footer, CustomizationForm, FilterPanel }

	public partial class GridHitInfo
	{
		public GridHitTest HitTest { get; set; }
		public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
		public GridColumn Column { get; set; }
		public Point HitPoint { get; set; }
		public DevExpress.XtraGrid.Views.Base.BaseView View { get; set; }
		public bool InRow => this.RowHandle != GridControl.InvalidRowHandle && (this.HitTest == GridHitTest.RowCell || this.HitTest == GridHitTest.RowIndicator || this.HitTest == GridHitTest.Row);
		public bool InRowCell => this.HitTest == GridHitTest.RowCell;
		public bool InColumn => this.HitTest == GridHitTest.Column;
		public bool InColumnPanel => this.HitTest == GridHitTest.Column;
		/// <summary>
		/// Always false because no group rows exist in this stub, whereas DevExpress sets it when
		/// the point is over a group row.
		/// </summary>
		public bool InGroupRow => false;
		public bool IsValid => this.View != null;
	}
}
