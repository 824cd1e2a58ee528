// Stand-in for DevExpress (DevExpress.XtraGrid): GridControl with its GridView over a WinForms
// DataGridView. Row handles are the DataGridView's row indexes in view order; grouping sorts by
// the grouped columns (no group rows are drawn); export to .xlsx goes through ClosedXML.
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
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public partial class GridControl : DevExpress.XtraEditors.Container.EditorContainer, ISupportInitialize
	{
		public const int InvalidRowHandle = int.MinValue;
		public const int NewItemRowHandle = int.MinValue + 1;
		public const int AutoFilterRowHandle = int.MinValue + 2;

		private object dataSource;
		private string dataMember = "";
		private BaseView mainView;
		private int initCount;

		public GridControl()
		{
			this.Grid = new DataGridView
			{
				Dock = DockStyle.Fill,
				AutoGenerateColumns = false,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AllowUserToResizeRows = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				MultiSelect = false,
				RowHeadersWidth = 24,
				BackgroundColor = SystemColors.Window,
			};
			this.Grid.DoubleClick += (s, e) =>
			{
				OnDoubleClick(e);
				this.mainView?.RaiseDoubleClick(e);
			};
			this.Grid.Click += (s, e) =>
			{
				OnClick(e);
				this.mainView?.RaiseClick(e);
			};
			this.Grid.MouseDown += (s, e) => OnMouseDown(e);
			this.Grid.MouseUp += (s, e) => OnMouseUp(e);
			this.Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
			this.Grid.KeyDown += (s, e) => OnKeyDown(e);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.Footer);
			this.Size = new Size(400, 200);
		}

		/// <summary>The DataGridView that shows the main view.</summary>
		public DataGridView Grid { get; }

		/// <summary>The footer line showing the column summaries.</summary>
		internal Label Footer { get; } = new Label { Dock = DockStyle.Bottom, Height = 22, Visible = false, TextAlign = ContentAlignment.MiddleLeft, BorderStyle = BorderStyle.FixedSingle };

		public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// The flag is only stored here and no navigator is shown, whereas DevExpress shows its
		/// data navigator under the grid when it is set.
		/// </summary>
		public bool UseEmbeddedNavigator { get; set; }
		public bool ShowOnlyPredefinedDetails { get; set; }
		public object MenuManager { get; set; }

		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				Bind();
			}
		}

		public string DataMember
		{
			get { return this.dataMember; }
			set
			{
				this.dataMember = value ?? "";
				Bind();
			}
		}

		public BaseView MainView
		{
			get
			{
				if (this.mainView == null)
				{
					MainView = new GridView();
				}
				return this.mainView;
			}
			set
			{
				this.mainView = value;
				if (value != null)
				{
					value.AttachTo(this);
					if (!this.ViewCollection.Contains(value))
					{
						this.ViewCollection.Add(value);
					}
				}
				Bind();
			}
		}

		public BaseView DefaultView => this.MainView;
		public BaseView FocusedView
		{
			get { return this.MainView; }
			// Setting the focused view is ignored here and the main view always stays focused,
			// whereas DevExpress moves focus to the given view.
			set { }
		}

		public void BeginInit() => this.initCount++;

		public void EndInit()
		{
			if (--this.initCount <= 0)
			{
				this.initCount = 0;
				Bind();
			}
		}

		public void BeginUpdate() => this.initCount++;

		public void EndUpdate() => EndInit();

		public void RefreshDataSource() => Bind();

		public void ForceInitialize() => Bind();

		/// <summary>The list the rows come from (a DataTable gives its DefaultView).</summary>
		internal object BoundList
		{
			get
			{
				object source = this.dataSource;
				if (source is DataSet set)
				{
					source = string.IsNullOrEmpty(this.dataMember) ? (set.Tables.Count > 0 ? set.Tables[0] : null) : set.Tables[this.dataMember];
				}
				if (source is DataTable table)
				{
					return table.DefaultView;
				}
				if (source is IListSource listSource && !(source is IList))
				{
					return listSource.GetList();
				}
				return source;
			}
		}

		private void Bind()
		{
			if (this.initCount > 0 || this.mainView == null)
			{
				return;
			}
			object list = this.BoundList;
			if (list == null && this.dataSource is DataSet set)
			{
				// A DataSet inside BeginInit adds its tables only at its EndInit, which may come after
				// the grid's: the grid binds when the table arrives.
				set.Tables.CollectionChanged -= OnTablesChanged;
				set.Tables.CollectionChanged += OnTablesChanged;
			}
			this.mainView.Bind(list);
		}

		private void OnTablesChanged(object sender, CollectionChangeEventArgs e) => Bind();

		public void ExportToXlsx(string filePath) => this.MainView.ExportToXlsx(filePath);

		public void ExportToXlsx(string filePath, DevExpress.XtraPrinting.XlsxExportOptions options) => this.MainView.ExportToXlsx(filePath, options);
	}
}

namespace DevExpress.XtraGrid.Repository
{
	public partial class ViewRepositoryCollection : CollectionBase
	{
		public BaseView this[int index] => (BaseView)this.List[index];

		public int Add(BaseView view) => this.List.Contains(view) ? this.List.IndexOf(view) : this.List.Add(view);

		public bool Contains(BaseView view) => this.List.Contains(view);

		public void AddRange(BaseView[] views)
		{
			foreach (BaseView view in views)
			{
				Add(view);
			}
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public enum ColumnFilterType { Value, Custom, AutoFilter }

	public partial class ColumnFilterInfo
	{
		public ColumnFilterInfo()
		{
		}

		public ColumnFilterInfo(string filterString) : this(ColumnFilterType.Custom, null, filterString)
		{
		}

		public ColumnFilterInfo(ColumnFilterType type, object value, string filterString)
		{
			this.Type = type;
			this.Value = value;
			this.FilterString = filterString ?? "";
		}

		public ColumnFilterInfo(ColumnFilterType type, object value, string filterString, string displayText) : this(type, value, filterString)
		{
			this.DisplayText = displayText ?? "";
		}

		public string DisplayText { get; } = "";

		public ColumnFilterType Type { get; }
		public object Value { get; }
		public string FilterString { get; } = "";
	}

	public partial class OptionsColumn
	{
		internal GridColumn Owner;
		private bool allowEdit = true;
		private bool readOnly;

		public bool AllowEdit
		{
			get { return this.allowEdit; }
			set { this.allowEdit = value; this.Owner?.Changed(); }
		}

		public bool ReadOnly
		{
			get { return this.readOnly; }
			set { this.readOnly = value; this.Owner?.Changed(); }
		}

		/// <summary>
		/// AllowFocus, AllowGroup, AllowMove, AllowSize, FixedWidth, ShowCaption and AllowFilter
		/// are only stored in this stub, whereas DevExpress lets them govern focusing, grouping,
		/// moving, sizing, captions and filtering of the column. AllowSort is the only one of these
		/// that is read here.
		/// </summary>
		public bool AllowFocus { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool FixedWidth { get; set; }
		public bool ShowCaption { get; set; } = true;
		public DefaultBoolean AllowFilter { get; set; }
	}

	public partial class GridColumn : Component
	{
		private string fieldName = "";
		private string caption;
		private bool visible = true;
		private int visibleIndex = -1;
		private int width = 75;
		private int groupIndex = -1;
		private ColumnSortOrder sortOrder;
		private RepositoryItem columnEdit;

		public GridColumn()
		{
			this.OptionsColumn.Owner = this;
			this.SummaryItem.Changed = () => (this.View as DevExpress.XtraGrid.Views.Grid.GridView)?.UpdateFooter();
		}

		/// <summary>The view the column belongs to.</summary>
		public ColumnView View { get; internal set; }

		public string Name { get; set; } = "";
		public object Tag { get; set; }
		public int AbsoluteIndex => this.View?.Columns.IndexOf(this) ?? -1;
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
		public UnboundColumnType UnboundType { get; set; }

		/// <summary>The type of an unbound column's values (null for a bound column).</summary>
		public Type UnboundDataType { get; set; }

		/// <summary>True when the column's values come from CustomUnboundColumnData, not from the list.</summary>
		internal bool IsUnbound => this.UnboundType != UnboundColumnType.Bound || (this.UnboundDataType != null && this.UnboundDataType != typeof(void));

		public string UnboundExpression { get; set; } = "";
		/// <summary>
		/// A filter set here is only stored and no rows are filtered by it, unlike DevExpress,
		/// which applies the column filter to the view.
		/// </summary>
		public ColumnFilterInfo FilterInfo { get; set; } = new ColumnFilterInfo();
		public string ToolTip { get; set; } = "";
		public int MinWidth { get; set; }
		public DevExpress.XtraGrid.GridColumnSummaryItem SummaryItem { get; } = new DevExpress.XtraGrid.GridColumnSummaryItem();
		public DevExpress.XtraGrid.GridColumnSummaryItemCollection Summary { get; } = new DevExpress.XtraGrid.GridColumnSummaryItemCollection();

		/// <summary>The text of the column's footer summary.</summary>
		public string SummaryText { get; internal set; } = "";

		/// <summary>The data type of the bound field (or of the unbound column).</summary>
		public Type ColumnType => this.View?.GetFieldType(this.FieldName) ?? typeof(object);

		public string FieldName
		{
			get { return this.fieldName; }
			set { this.fieldName = value ?? ""; Changed(); }
		}

		public string Caption
		{
			get { return this.caption ?? this.fieldName; }
			set { this.caption = value; Changed(); }
		}

		public string GetCaption() => this.Caption;

		public string CustomizationCaption { get; set; } = "";

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				this.visible = value;
				if (value && this.visibleIndex < 0)
				{
					this.visibleIndex = this.View?.Columns.Count(c => c.visibleIndex >= 0 && c != this) ?? 0;
				}
				if (!value)
				{
					this.visibleIndex = -1;
				}
				Changed();
			}
		}

		public int VisibleIndex
		{
			get { return this.visibleIndex; }
			set
			{
				this.visibleIndex = value;
				this.visible = value >= 0;
				Changed();
			}
		}

		public int Width
		{
			get { return this.width; }
			set { this.width = value; Changed(); }
		}

		public int GroupIndex
		{
			get { return this.groupIndex; }
			set
			{
				this.groupIndex = value;
				this.View?.ApplySort();
			}
		}

		public ColumnSortOrder SortOrder
		{
			get { return this.sortOrder; }
			set
			{
				this.sortOrder = value;
				this.View?.ApplySort();
			}
		}

		/// <summary>
		/// Setting SortIndex does not re-sort the rows here; it only orders the sorted columns in
		/// SortedColumns. In DevExpress it changes the column's place in the active sort.
		/// </summary>
		public int SortIndex { get; set; } = -1;

		/// <summary>
		/// The mode is only stored: rows are always sorted by value here, never by display text or
		/// through a custom sort event as DevExpress does for those modes.
		/// </summary>
		public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }

		public RepositoryItem ColumnEdit
		{
			get { return this.columnEdit; }
			set { this.columnEdit = value; Changed(); }
		}

		/// <summary>
		/// Gives just ColumnEdit, so null when none is set, whereas DevExpress gives the default
		/// editor the column uses in that case.
		/// </summary>
		public RepositoryItem RealColumnEdit => this.columnEdit;

		public void BestFit() => this.View?.BestFitColumn(this);

		internal void Changed() => this.View?.SyncColumns();
	}

	public partial class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
	{
		private readonly ColumnView view;

		public GridColumnCollection(ColumnView view)
		{
			this.view = view;
		}

		public GridColumn this[int index] => (GridColumn)this.List[index];

		public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);

		public GridColumn ColumnByFieldName(string fieldName)
		{
			foreach (GridColumn column in this.List)
			{
				if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
				{
					return column;
				}
			}
			return null;
		}

		public GridColumn ColumnByName(string name)
		{
			foreach (GridColumn column in this.List)
			{
				if (column.Name == name)
				{
					return column;
				}
			}
			return null;
		}

		public int Add(GridColumn column)
		{
			int index = this.List.Add(column);
			return index;
		}

		public GridColumn Add() => AddField("");

		public GridColumn AddField(string fieldName)
		{
			var column = new GridColumn { FieldName = fieldName };
			Add(column);
			column.Visible = true;
			return column;
		}

		public GridColumn AddVisible(string fieldName) => AddField(fieldName);

		public GridColumn AddVisible(string fieldName, string caption)
		{
			GridColumn column = AddField(fieldName);
			column.Caption = caption;
			return column;
		}

		public void AddRange(GridColumn[] columns)
		{
			foreach (GridColumn column in columns)
			{
				Add(column);
			}
		}

		public int IndexOf(GridColumn column) => this.List.IndexOf(column);

		public void Remove(GridColumn column) => this.List.Remove(column);

		protected override void OnInsertComplete(int index, object value)
		{
			((GridColumn)value).View = this.view;
			this.view.SyncColumns();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((GridColumn)value).View = null;
			this.view.SyncColumns();
		}

		protected override void OnClearComplete() => this.view.SyncColumns();

		IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator()
		{
			foreach (GridColumn column in this.List)
			{
				yield return column;
			}
		}
	}
}

namespace DevExpress.XtraGrid
{
	public enum ColumnSortMode { Default, Value, DisplayText, Custom }

	public partial class GridSummaryItem
	{
		public GridSummaryItem()
		{
		}

		public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
		{
			this.SummaryType = summaryType;
			this.FieldName = fieldName ?? "";
			this.DisplayFormat = displayFormat ?? "";
		}

		private SummaryItemType summaryType = SummaryItemType.None;
		private string fieldName = "";

		/// <summary>Called when the summary's kind or field changes (the grid recomputes its footer).</summary>
		internal Action Changed;

		public SummaryItemType SummaryType
		{
			get { return this.summaryType; }
			set { this.summaryType = value; this.Changed?.Invoke(); }
		}


		/// <summary>The value the summary last came to.</summary>
		public object SummaryValue { get; internal set; }
		public string FieldName
		{
			get { return this.fieldName; }
			set { this.fieldName = value ?? ""; this.Changed?.Invoke(); }
		}

		public string DisplayFormat { get; set; } = "";
		public object Tag { get; set; }

		/// <summary>Works the summary out over the given values.</summary>
		public object Calculate(IEnumerable<object> values)
		{
			List<object> list = values.Where(v => v != null && !(v is DBNull)).ToList();
			switch (this.SummaryType)
			{
				case SummaryItemType.Count:
					return list.Count;
				case SummaryItemType.Sum:
					return list.Sum(v => Convert.ToDecimal(v, CultureInfo.CurrentCulture));
				case SummaryItemType.Average:
					return list.Count == 0 ? 0m : list.Average(v => Convert.ToDecimal(v, CultureInfo.CurrentCulture));
				case SummaryItemType.Min:
					return list.Count == 0 ? null : list.Min();
				case SummaryItemType.Max:
					return list.Count == 0 ? null : list.Max();
				default:
					return null;
			}
		}
	}

	public partial class GridColumnSummaryItem : GridSummaryItem
	{
		public GridColumnSummaryItem()
		{
		}

		public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat)
		{
		}
	}

	public partial class GridColumnSummaryItemCollection : List<GridColumnSummaryItem>
	{
	}

	public partial class GridGroupSummaryItem : GridSummaryItem
	{
		public GridGroupSummaryItem()
		{
		}

		public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat) : base(summaryType, fieldName, displayFormat)
		{
			this.ShowInGroupColumnFooter = showInGroupColumnFooter;
		}

		public GridColumn ShowInGroupColumnFooter { get; set; }
	}

	public partial class GridGroupSummaryItemCollection : List<GridGroupSummaryItem>
	{
		public GridGroupSummaryItem Add(SummaryItemType summaryType, string fieldName, GridColumn showInColumn, string displayFormat)
		{
			var item = new GridGroupSummaryItem(summaryType, fieldName, showInColumn, displayFormat);
			Add(item);
			return item;
		}
	}

	public partial class GroupSummarySortInfo
	{
		public GroupSummarySortInfo(GridSummaryItem summaryItem, GridColumn groupColumn, ColumnSortOrder sortOrder)
		{
			this.SummaryItem = summaryItem;
			this.GroupColumn = groupColumn;
			this.SortOrder = sortOrder;
		}

		public GridSummaryItem SummaryItem { get; }
		public GridColumn GroupColumn { get; }
		public ColumnSortOrder SortOrder { get; }
	}

	public partial class GroupSummarySortInfoCollection : List<GroupSummarySortInfo>
	{
		internal GridView View;

		/// <summary>
		/// Sorting by group summaries is not done here, because ApplySort orders rows by the
		/// grouped and sorted columns only. DevExpress orders the groups by these summary values.
		/// </summary>
		public void ClearAndAddRange(GroupSummarySortInfo[] infos)
		{
			Clear();
			AddRange(infos);
			this.View?.ApplySort();
		}
	}
}

namespace DevExpress.XtraEditors.Container
{
	/// <summary>A control that hosts in-place editors (the grid).</summary>
	public partial class EditorContainer : UserControl
	{
		public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public partial class OptionsLayoutGrid
	{
		public bool StoreAllOptions { get; set; }
		public bool StoreAppearance { get; set; }
		public bool StoreDataSettings { get; set; } = true;
		public bool StoreVisualOptions { get; set; } = true;
		public bool StoreFormatRules { get; set; }
		public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
	}

	public partial class OptionsColumnLayout
	{
		public bool StoreAllOptions { get; set; }
		public bool StoreAppearance { get; set; }
		public bool StoreLayout { get; set; } = true;
		public bool AddNewColumns { get; set; } = true;
		public bool RemoveOldColumns { get; set; } = true;
	}

}
