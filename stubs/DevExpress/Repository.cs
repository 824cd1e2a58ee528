// Stand-in for DevExpress (DevExpress.XtraEditors.Repository): the editor settings ("Properties")
// that 003 and 008 set; an editor reads them back and applies them to its WinForms control.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
	public partial class RepositoryItem : Component, ISupportInitialize
	{
		private bool readOnly;

		public RepositoryItem()
		{
			// Only Appearance is watched here; changing AppearanceDisabled, AppearanceFocused or
			// AppearanceReadOnly does not notify the owner editor, unlike DevExpress, where each
			// appearance change refreshes the editor.
			this.Appearance.Changed += (s, e) => OnPropertiesChanged();
		}

		/// <summary>The editor these settings belong to (null for a grid column's in-place editor).</summary>
		public BaseEdit OwnerEdit { get; internal set; }

		public string Name { get; set; } = "";
		public bool AutoHeight { get; set; } = true;
		public object Tag { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
		public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
		public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public BorderStyles BorderStyle { get; set; }
		public string NullText { get; set; } = "";
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public FormatInfo EditFormat { get; } = new FormatInfo();
		public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

		public bool ReadOnly
		{
			get { return this.readOnly; }
			set { this.readOnly = value; OnPropertiesChanged(); }
		}

		public event EventHandler EditValueChanged;

		internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);

		/// <summary>
		/// BeginInit and BeginUpdate do nothing in this stub, so each notifying setter still
		/// reapplies the settings at once; in DevExpress they hold change notifications back until
		/// EndInit or EndUpdate.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit() => OnPropertiesChanged();

		public void BeginUpdate()
		{
		}

		public void EndUpdate() => OnPropertiesChanged();

		protected internal void OnPropertiesChanged() => this.OwnerEdit?.ApplyProperties();
	}

	public partial class RepositoryItemTextEdit : RepositoryItem
	{
		private int maxLength;
		private char passwordChar;
		private bool useSystemPasswordChar;

		public RepositoryItemTextEdit()
		{
			this.MaskSettings.Changed += (s, e) => OnPropertiesChanged();
		}

		public int MaxLength
		{
			get { return this.maxLength; }
			set { this.maxLength = value; OnPropertiesChanged(); }
		}

		public char PasswordChar
		{
			get { return this.passwordChar; }
			set { this.passwordChar = value; OnPropertiesChanged(); }
		}

		public bool UseSystemPasswordChar
		{
			get { return this.useSystemPasswordChar; }
			set { this.useSystemPasswordChar = value; OnPropertiesChanged(); }
		}

		/// <summary>
		/// Plain auto-properties like this one do not call OnPropertiesChanged, so a new value
		/// reaches the owner editor only when a notifying setter, EndInit or EndUpdate runs later;
		/// DevExpress reports a change of any of its properties to the owner editor.
		/// </summary>
		public CharacterCasing CharacterCasing { get; set; }
		public MaskSettings<MaskType> MaskSettings { get; } = new MaskSettings<MaskType>();
		public MaskProperties Mask { get; } = new MaskProperties();
		public bool UseMaskAsDisplayFormat { get; set; }
		public HorzAlignment HorizontalAlignment { get; set; }
	}

	public partial class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
		private ScrollBars scrollBars = ScrollBars.Vertical;
		private bool wordWrap = true;

		public ScrollBars ScrollBars
		{
			get { return this.scrollBars; }
			set { this.scrollBars = value; OnPropertiesChanged(); }
		}

		public bool WordWrap
		{
			get { return this.wordWrap; }
			set { this.wordWrap = value; OnPropertiesChanged(); }
		}

		public int LinesCount { get; set; }
		public bool AcceptsReturn { get; set; } = true;
		public bool AcceptsTab { get; set; }
	}

	public partial class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		private TextEditStyles textEditStyle;

		public RepositoryItemButtonEdit()
		{
			this.Buttons.ListChanged += (s, e) => OnPropertiesChanged();
		}

		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

		public TextEditStyles TextEditStyle
		{
			get { return this.textEditStyle; }
			set { this.textEditStyle = value; OnPropertiesChanged(); }
		}

		public event ButtonPressedEventHandler ButtonClick;

		internal void RaiseButtonClick(object sender, EditorButton button) => ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
	}

	public partial class RepositoryItemPopupBase : RepositoryItemButtonEdit
	{
		public bool ShowDropDown { get; set; } = true;
		public Size PopupFormMinSize { get; set; }
		public event ClosedEventHandler Closed;

		/// <summary>
		/// The close mode is always Normal here, whereas DevExpress reports how the pop-up actually
		/// closed, for example Cancel.
		/// </summary>
		internal void RaiseClosed(object sender) => Closed?.Invoke(sender, new ClosedEventArgs(PopupCloseMode.Normal));
	}

	public partial class RepositoryItemComboBox : RepositoryItemPopupBase
	{
		private bool sorted;

		public RepositoryItemComboBox()
		{
			this.Items.ListChanged += (s, e) => OnPropertiesChanged();
		}

		public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
		public int DropDownRows { get; set; } = 7;
		public bool ImmediatePopup { get; set; }
		public DefaultBoolean AllowNullInput { get; set; }

		public bool Sorted
		{
			get { return this.sorted; }
			set { this.sorted = value; OnPropertiesChanged(); }
		}

		public event EventHandler SelectedIndexChanged;

		internal void RaiseSelectedIndexChanged(object sender) => SelectedIndexChanged?.Invoke(sender, EventArgs.Empty);
	}

	public partial class RepositoryItemDateEdit : RepositoryItemPopupBase
	{
		public RepositoryItemDateEdit()
		{
			this.DisplayFormat.FormatType = FormatType.DateTime;
			this.EditFormat.FormatType = FormatType.DateTime;
		}

		/// <summary>
		/// The time settings are this same object, so changing them changes the date editor's own
		/// settings; in DevExpress they are a separate settings object for the time part.
		/// </summary>
		public RepositoryItemDateEdit CalendarTimeProperties => this;
		public RepositoryItemDateEdit VistaTimeProperties => this;
		public DateTime MinValue { get; set; } = DateTime.MinValue;
		public DateTime MaxValue { get; set; } = DateTime.MaxValue;
		public string EditMask { get; set; } = "";
		public DefaultBoolean VistaDisplayMode { get; set; }
		public DefaultBoolean VistaEditTime { get; set; }
		public bool ShowClear { get; set; }
	}

	public partial class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		private decimal minValue;
		private decimal maxValue;
		private bool isFloatValue = true;
		private decimal increment = 1m;

		public decimal MinValue
		{
			get { return this.minValue; }
			set { this.minValue = value; OnPropertiesChanged(); }
		}

		public decimal MaxValue
		{
			get { return this.maxValue; }
			set { this.maxValue = value; OnPropertiesChanged(); }
		}

		public decimal Increment
		{
			get { return this.increment; }
			set { this.increment = value; OnPropertiesChanged(); }
		}

		public bool IsFloatValue
		{
			get { return this.isFloatValue; }
			set { this.isFloatValue = value; OnPropertiesChanged(); }
		}
	}

	public partial class BaseRepositoryItemCheckEdit : RepositoryItem
	{
		private string caption = "Check";

		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value; OnPropertiesChanged(); }
		}
	}

	public partial class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit
	{
		public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
		public int RadioGroupIndex { get; set; } = -1;
		public bool AllowGrayed { get; set; }
		public HorzAlignment GlyphAlignment { get; set; }
		public object ValueChecked { get; set; } = true;
		public object ValueUnchecked { get; set; } = false;
		public event EventHandler CheckedChanged;

		internal void RaiseCheckedChanged(object sender) => CheckedChanged?.Invoke(sender, EventArgs.Empty);
	}

	public partial class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
	{
		private object dataSource;
		private string displayMember = "";
		private string valueMember = "";

		public object DataSource
		{
			get { return this.dataSource; }
			set { this.dataSource = value; OnPropertiesChanged(); }
		}

		public string DisplayMember
		{
			get { return this.displayMember; }
			set { this.displayMember = value ?? ""; OnPropertiesChanged(); }
		}

		public string ValueMember
		{
			get { return this.valueMember; }
			set { this.valueMember = value ?? ""; OnPropertiesChanged(); }
		}
	}

	public partial class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
	{
		public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
		public bool ShowHeader { get; set; } = true;
		public DefaultBoolean AllowNullInput { get; set; }
		public PopupFilterMode PopupFilterMode { get; set; }
		public int SortColumnIndex { get; set; }
		public bool ShowFooter { get; set; } = true;
	}

	public partial class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
	{
		public RepositoryItemCheckedComboBoxEdit()
		{
			this.Items.ListChanged += (s, e) => OnPropertiesChanged();
		}

		public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
		public char SeparatorChar { get; set; } = ',';
		public bool SelectAllItemVisible { get; set; } = true;
		public object DataSource { get; set; }
		public string DisplayMember { get; set; } = "";
		public string ValueMember { get; set; } = "";
	}

	public partial class RepositoryItemPictureEdit : RepositoryItem
	{
		private PictureSizeMode sizeMode;

		public PictureSizeMode SizeMode
		{
			get { return this.sizeMode; }
			set { this.sizeMode = value; OnPropertiesChanged(); }
		}

		public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
		public bool ShowMenu { get; set; } = true;
	}

	public partial class RepositoryItemBaseProgressBar : RepositoryItem
	{
		public ProgressViewStyle ProgressViewStyle { get; set; }
		public Color StartColor { get; set; }
		public Color EndColor { get; set; }
		public bool ShowTitle { get; set; }
	}

	public partial class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
	{
		private int minimum;
		private int maximum = 100;
		private int step = 10;

		public int Minimum
		{
			get { return this.minimum; }
			set { this.minimum = value; OnPropertiesChanged(); }
		}

		public int Maximum
		{
			get { return this.maximum; }
			set { this.maximum = value; OnPropertiesChanged(); }
		}

		public int Step
		{
			get { return this.step; }
			set { this.step = value; OnPropertiesChanged(); }
		}

		public bool PercentView { get; set; } = true;
	}

	public partial class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
	{
		private bool stopped;

		public bool Stopped
		{
			get { return this.stopped; }
			set { this.stopped = value; OnPropertiesChanged(); }
		}

		public int MarqueeAnimationSpeed { get; set; } = 100;
	}

	public partial class RepositoryItemCollection : CollectionBase
	{
		public RepositoryItem this[int index] => (RepositoryItem)this.List[index];

		public int Add(RepositoryItem item) => this.List.Add(item);

		public void AddRange(RepositoryItem[] items)
		{
			foreach (RepositoryItem item in items)
			{
				Add(item);
			}
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum EditValueChangedFiringMode { Default, Buffered }
}

namespace DevExpress.XtraEditors
{
	public enum PopupFilterMode { Default, StartsWith, Contains }

	public partial class CheckBoxOptions
	{
		public CheckBoxStyle Style { get; set; }
	}
}
