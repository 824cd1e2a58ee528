// Stand-in for DevExpress (DevExpress.XtraEditors): forms, labels, buttons and the data editors of
// 003 and 008, each a container around the nearest WinForms control (TextBox, ComboBox,
// DateTimePicker, NumericUpDown, CheckBox, PictureBox, ProgressBar).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

	public partial class FormIconOptions
	{
		public bool ShowIcon { get; set; } = true;
		public Icon Icon { get; set; }
		public Image Image { get; set; }
	}

	public partial class XtraForm : Form
	{
		public XtraForm()
		{
			this.Appearance.Attach(this);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// IconOptions is only stored: its Icon and ShowIcon never reach Form.Icon or Form.ShowIcon
		/// here, while in a DevExpress XtraForm they set the title bar icon.
		/// </summary>
		public FormIconOptions IconOptions { get; } = new FormIconOptions();
		public bool AllowFormSkin { get; set; }
	}

	public partial class LabelControlAppearanceObject : AppearanceObject
	{
	}

	public partial class LabelControl : Label
	{
		private LabelAutoSizeMode autoSizeMode;

		public LabelControl()
		{
			this.AutoSize = true;
			this.Appearance.Attach(this);
		}

		public LabelControlAppearanceObject Appearance { get; } = new LabelControlAppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// AllowHtmlString is only stored, so tags in Text show as literal characters here; a
		/// DevExpress LabelControl with it true renders tags such as &lt;b&gt; as formatting.
		/// </summary>
		public bool AllowHtmlString { get; set; }
		public new BorderStyles BorderStyle { get; set; }
		public ImageOptions ImageOptions { get; } = new ImageOptions();

		public new LabelAutoSizeMode AutoSizeMode
		{
			get { return this.autoSizeMode; }
			set
			{
				this.autoSizeMode = value;
				// Vertical keeps the width and grows the height to the wrapped text.
				this.AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
				if (value == LabelAutoSizeMode.Vertical)
				{
					FitHeight();
				}
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.autoSizeMode == LabelAutoSizeMode.Vertical)
			{
				FitHeight();
			}
		}

		private void FitHeight()
		{
			Size size = TextRenderer.MeasureText(this.Text ?? "", this.Font, new Size(Math.Max(1, this.Width), int.MaxValue), TextFormatFlags.WordBreak);
			this.Height = Math.Max(size.Height, this.Font.Height);
		}
	}

	/// <summary>Base of the buttons.</summary>
	public partial class BaseButton : Button
	{
	}

	/// <summary>A control drawn with an appearance of its own.</summary>
	public partial class BaseStyleControl : Control
	{
		public BaseStyleControl()
		{
			this.Appearance.Attach(this);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	/// <summary>A panel that scrolls its content.</summary>
	public partial class XtraScrollableControl : Panel
	{
		public XtraScrollableControl()
		{
			this.AutoScroll = true;
			this.Appearance.Attach(this);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public enum SvgImageSizeMode { Clip, Stretch, Zoom, Squeeze }

	/// <summary>Shows an SVG image; drawn here through its raster form when it has one.</summary>
	public partial class SvgImageBox : PictureBox
	{
		private DevExpress.Utils.Svg.SvgImage svgImage;
		private SvgImageSizeMode sizeMode;

		public DevExpress.Utils.Svg.SvgImage SvgImage
		{
			get { return this.svgImage; }
			set
			{
				this.svgImage = value;
				this.Image = value?.Image;
			}
		}

		public new SvgImageSizeMode SizeMode
		{
			get { return this.sizeMode; }
			set
			{
				this.sizeMode = value;
				base.SizeMode = value == SvgImageSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : value == SvgImageSizeMode.Clip ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.Zoom;
			}
		}
	}

	public partial class SimpleButton : BaseButton
	{
		public SimpleButton()
		{
			this.Appearance.Attach(this);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public ImageOptions ImageOptions { get; } = new ImageOptions();
		/// <summary>
		/// AllowFocus is only stored: the button still takes focus on click or Tab, while a
		/// DevExpress SimpleButton with AllowFocus false does not.
		/// </summary>
		public bool AllowFocus { get; set; } = true;
		public bool AllowHtmlDraw { get; set; }
		public new BorderStyles ButtonStyle { get; set; }
		public DefaultBoolean ShowFocusRectangle { get; set; }
		public string ToolTip { get; set; } = "";
	}

	public partial class PanelControl : Panel, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public PanelControl()
		{
			this.Appearance.Attach(this);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// BorderStyle is only stored and hides Panel.BorderStyle, so the panel keeps the Panel
		/// default of no border whatever value is set; a DevExpress PanelControl draws the chosen
		/// border, and one by default.
		/// </summary>
		public new BorderStyles BorderStyle { get; set; }
	}

	public partial class GroupControl : GroupBox, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public GroupControl()
		{
			this.Appearance.Attach(this);
			this.AppearanceCaption.Changed += (s, e) =>
			{
				if (!this.AppearanceCaption.ForeColor.IsEmpty)
				{
					this.ForeColor = this.AppearanceCaption.ForeColor;
				}
			};
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// ShowCaption is only stored, so the group box always draws its Text; a DevExpress
		/// GroupControl hides its caption when this is false.
		/// </summary>
		public bool ShowCaption { get; set; } = true;
		public BorderStyles BorderStyle { get; set; }
	}

	public static partial class XtraMessageBox
	{
		/// <summary>
		/// These forward to the standard MessageBox, so the dialog has system styling rather than
		/// the skin a DevExpress XtraMessageBox draws.
		/// </summary>
		public static DialogResult Show(string text) => MessageBox.Show(text);
		public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
		public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
		public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text, caption);
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
	}

	/// <summary>Base of the editors: a container whose one child is the WinForms control doing the work.</summary>
	public partial class BaseControl : UserControl
	{
		public AppearanceObject Appearance => Properties0.Appearance;
		public UserLookAndFeel LookAndFeel => Properties0.LookAndFeel;
		public string ToolTip { get; set; } = "";
		public object MenuManager { get; set; }

		internal virtual RepositoryItem Properties0 => null;
	}

	public partial class BaseEdit : BaseControl
	{
		private readonly RepositoryItem properties;
		private object editValue;
		private bool updating;

		public BaseEdit()
		{
			this.properties = CreateRepositoryItem();
			this.properties.OwnerEdit = this;
			this.InnerControl = CreateInnerControl();
			this.InnerControl.Dock = DockStyle.Fill;
			this.InnerControl.TextChanged += (s, e) => OnInnerTextChanged();
			this.InnerControl.KeyDown += (s, e) => OnKeyDown(e);
			this.InnerControl.KeyUp += (s, e) => OnKeyUp(e);
			this.InnerControl.KeyPress += (s, e) => OnKeyPress(e);
			this.InnerControl.Click += (s, e) => OnClick(e);
			this.InnerControl.DoubleClick += (s, e) => OnDoubleClick(e);
			this.InnerControl.MouseDown += (s, e) => OnMouseDown(e);
			this.InnerControl.MouseUp += (s, e) => OnMouseUp(e);
			this.Controls.Add(this.InnerControl);
			this.Size = new Size(100, 20);
		}

		/// <summary>The WinForms control that shows and edits the value.</summary>
		protected internal Control InnerControl { get; }

		public RepositoryItem Properties => this.properties;

		internal override RepositoryItem Properties0 => this.properties;

		protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();

		protected virtual Control CreateInnerControl() => new TextBox();

		public new BorderStyles BorderStyle
		{
			get { return this.properties.BorderStyle; }
			set { this.properties.BorderStyle = value; }
		}

		public event EventHandler EditValueChanged;
		public event ChangingEventHandler EditValueChanging;
		public event EventHandler Modified;

		public bool IsModified { get; set; }
		public string ErrorText { get; set; } = "";
		public bool ReadOnly
		{
			get { return this.properties.ReadOnly; }
			set { this.properties.ReadOnly = value; }
		}

		public bool EnterMoveNextControl { get; set; }

		public virtual object EditValue
		{
			get { return this.editValue; }
			set { SetEditValue(value, true); }
		}

		public object OldEditValue { get; private set; }

		public override string Text
		{
			get { return this.InnerControl.Text; }
			set { this.InnerControl.Text = value ?? ""; }
		}

		/// <summary>Changes the value (asking EditValueChanging first) and shows it in the inner control.</summary>
		protected bool SetEditValue(object value, bool show)
		{
			if (Equals(this.editValue, value))
			{
				if (show)
				{
					ShowValue();
				}
				return true;
			}
			var changing = new ChangingEventArgs(this.editValue, value);
			EditValueChanging?.Invoke(this, changing);
			if (changing.Cancel)
			{
				ShowValue();
				return false;
			}
			this.OldEditValue = this.editValue;
			this.editValue = changing.NewValue;
			if (show)
			{
				ShowValue();
			}
			else
			{
				// Only a change made in the control itself marks the editor modified.
				this.IsModified = true;
			}
			OnEditValueChanged();
			return true;
		}

		protected virtual void OnEditValueChanged()
		{
			EditValueChanged?.Invoke(this, EventArgs.Empty);
			this.properties.RaiseEditValueChanged(this);
			Modified?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Shows the edit value in the inner control without raising a change.</summary>
		protected void ShowValue()
		{
			this.updating = true;
			try
			{
				ShowValueCore(this.editValue);
			}
			finally
			{
				this.updating = false;
			}
		}

		protected virtual void ShowValueCore(object value)
		{
			this.InnerControl.Text = GetDisplayText(value);
		}

		/// <summary>The value the inner control now holds, after the user changed it.</summary>
		protected virtual object ReadInnerValue() => this.InnerControl.Text;

		private void OnInnerTextChanged()
		{
			OnTextChanged(EventArgs.Empty);
		}

		/// <summary>The inner control changed by the user: take its value.</summary>
		protected void InnerValueChanged()
		{
			if (this.updating)
			{
				return;
			}
			SetEditValue(ReadInnerValue(), false);
		}

		public virtual string GetDisplayText(object value)
		{
			if (value == null || value is DBNull)
			{
				return "";
			}
			return this.properties.DisplayFormat.GetDisplayText(value);
		}

		/// <summary>Puts the settings in Properties on the inner control.</summary>
		protected internal virtual void ApplyProperties()
		{
			if (this.properties.Appearance.Options.UseFont || this.properties.Appearance.Options.UseForeColor || this.properties.Appearance.Options.UseBackColor)
			{
				this.properties.Appearance.ApplyTo(this.InnerControl);
			}
		}

		public bool DoValidate()
		{
			return this.Validate();
		}

		public void SelectAll()
		{
			(this.InnerControl as TextBoxBase)?.SelectAll();
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.InnerControl.Focus();
		}
	}

	public partial class TextEdit : BaseEdit
	{
		public TextEdit()
		{
			this.InnerControl.TextChanged += (s, e) => InnerValueChanged();
		}

		public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();

		protected override Control CreateInnerControl() => new TextBox();

		protected TextBox TextBox => this.InnerControl as TextBox;

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			TextBox box = this.TextBox;
			if (box != null)
			{
				box.ReadOnly = this.Properties.ReadOnly;
				// A MaxLength of 0 means no limit in DevExpress; this stub maps 0 and negatives to
				// the TextBox default of 32767 characters, so longer input is cut off.
				box.MaxLength = this.Properties.MaxLength > 0 ? this.Properties.MaxLength : 32767;
				box.UseSystemPasswordChar = this.Properties.UseSystemPasswordChar;
				box.PasswordChar = this.Properties.PasswordChar;
				if (this.Properties.CharacterCasing != CharacterCasing.Normal)
				{
					box.CharacterCasing = this.Properties.CharacterCasing;
				}
			}
		}

		public override string GetDisplayText(object value)
		{
			// Only the shown text follows the mask here: the expression is used as a .NET format
			// string on formattable non-string values, such as "n2" turning 1234.5 into "1,234.50"
			// in an English culture, while typed input is not restricted as a DevExpress mask
			// would restrict it.
			string mask = this.Properties.MaskSettings.MaskExpression;
			if (!string.IsNullOrEmpty(mask) && value is IFormattable formattable && !(value is string))
			{
				try
				{
					return formattable.ToString(mask, CultureInfo.CurrentCulture);
				}
				catch (FormatException)
				{
				}
			}
			return base.GetDisplayText(value);
		}

		public int SelectionStart
		{
			get { return this.TextBox?.SelectionStart ?? 0; }
			set { if (this.TextBox != null) this.TextBox.SelectionStart = value; }
		}

		public int SelectionLength
		{
			get { return this.TextBox?.SelectionLength ?? 0; }
			set { if (this.TextBox != null) this.TextBox.SelectionLength = value; }
		}

		public string SelectedText
		{
			get { return this.TextBox?.SelectedText ?? ""; }
			set { if (this.TextBox != null) this.TextBox.SelectedText = value; }
		}
	}

	public partial class MemoEdit : TextEdit
	{
		public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();

		protected override Control CreateInnerControl() => new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, WordWrap = true };

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			this.TextBox.ScrollBars = this.Properties.ScrollBars;
			this.TextBox.WordWrap = this.Properties.WordWrap;
			this.TextBox.AcceptsReturn = this.Properties.AcceptsReturn;
		}

		public string[] Lines
		{
			get { return this.TextBox.Lines; }
			set { this.TextBox.Lines = value; }
		}
	}

	/// <summary>A text box with the editor buttons beside it; a button press raises ButtonClick.</summary>
	public partial class ButtonEdit : TextEdit
	{
		private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };

		public ButtonEdit()
		{
			if (ShowsButtons)
			{
				this.Controls.Add(this.buttonPanel);
			}
		}

		public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();

		/// <summary>False where the inner control draws its own button (combo boxes, date pickers).</summary>
		protected virtual bool ShowsButtons => true;

		public event ButtonPressedEventHandler ButtonClick;
		public event ButtonPressedEventHandler ButtonPressed;

		public void PerformClick(EditorButton button)
		{
			ButtonPressed?.Invoke(this, new ButtonPressedEventArgs(button));
			ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
			this.Properties.RaiseButtonClick(this, button);
		}

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			if (this.TextBox != null && this.Properties.TextEditStyle != TextEditStyles.Standard)
			{
				this.TextBox.ReadOnly = true;
				this.TextBox.Visible = this.Properties.TextEditStyle != TextEditStyles.HideTextEditor;
			}
			if (!ShowsButtons)
			{
				return;
			}
			this.buttonPanel.Controls.Clear();
			foreach (EditorButton editorButton in this.Properties.Buttons)
			{
				if (!editorButton.Visible)
				{
					continue;
				}
				EditorButton current = editorButton;
				var button = new Button
				{
					Text = editorButton.DisplayText,
					Enabled = editorButton.Enabled && !this.Properties.ReadOnly,
					AutoSize = true,
					AutoSizeMode = AutoSizeMode.GrowAndShrink,
					Margin = Padding.Empty,
					Image = editorButton.Image ?? editorButton.ImageOptions.Image,
				};
				button.Click += (s, e) => PerformClick(current);
				this.buttonPanel.Controls.Add(button);
			}
		}
	}

	public partial class PopupBaseEdit : ButtonEdit
	{
		public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();

		public event ClosedEventHandler Closed;
		public event EventHandler Popup;

		/// <summary>
		/// Popup editors and SpinEdit show none of Properties.Buttons here, added ones included; a
		/// DevExpress combo, date or spin editor also draws any buttons put in its Buttons
		/// collection.
		/// </summary>
		protected override bool ShowsButtons => false;

		protected void RaiseClosed()
		{
			// CloseMode is always Normal in this stub; DevExpress reports how the pop-up closed,
			// such as Cancel when it was dismissed with Esc.
			Closed?.Invoke(this, new ClosedEventArgs(PopupCloseMode.Normal));
			this.Properties.RaiseClosed(this);
		}

		protected void RaisePopup() => Popup?.Invoke(this, EventArgs.Empty);

		public virtual void ShowPopup()
		{
		}

		public virtual void ClosePopup()
		{
		}
	}

	/// <summary>ComboBoxEdit over a ComboBox: Properties.Items are its items, the selected item its value.</summary>
	public partial class ComboBoxEdit : PopupBaseEdit
	{
		public ComboBoxEdit()
		{
			ComboBox combo = this.ComboBox;
			combo.SelectedIndexChanged += (s, e) =>
			{
				InnerValueChanged();
				OnSelectedIndexChanged(EventArgs.Empty);
			};
			combo.TextChanged += (s, e) => InnerValueChanged();
			combo.DropDown += (s, e) => RaisePopup();
			combo.DropDownClosed += (s, e) => RaiseClosed();
		}

		public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();

		protected override Control CreateInnerControl() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };

		protected ComboBox ComboBox => (ComboBox)this.InnerControl;

		public event EventHandler SelectedIndexChanged;
		public event EventHandler SelectedValueChanged;

		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			SelectedIndexChanged?.Invoke(this, e);
			SelectedValueChanged?.Invoke(this, e);
			this.Properties.RaiseSelectedIndexChanged(this);
		}

		public int SelectedIndex
		{
			get { return this.ComboBox.SelectedIndex; }
			set
			{
				this.ComboBox.SelectedIndex = value;
				InnerValueChanged();
			}
		}

		public object SelectedItem
		{
			get { return this.ComboBox.SelectedItem; }
			set
			{
				this.ComboBox.SelectedItem = value;
				InnerValueChanged();
			}
		}

		protected override object ReadInnerValue()
		{
			ComboBox combo = this.ComboBox;
			if (combo.SelectedIndex >= 0 && Equals(combo.GetItemText(combo.SelectedItem), combo.Text))
			{
				return combo.SelectedItem;
			}
			return combo.Text;
		}

		protected override void ShowValueCore(object value)
		{
			ComboBox combo = this.ComboBox;
			int index = value == null ? -1 : combo.Items.IndexOf(value);
			if (index >= 0)
			{
				combo.SelectedIndex = index;
			}
			else
			{
				combo.SelectedIndex = -1;
				combo.Text = GetDisplayText(value);
			}
		}

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			ComboBox combo = this.ComboBox;
			combo.DropDownStyle = this.Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			// ReadOnly disables the whole combo here, greying it and keeping focus out; a
			// read-only DevExpress editor stays enabled and only refuses changes.
			combo.Enabled = !this.Properties.ReadOnly;
			combo.MaxDropDownItems = Math.Max(1, this.Properties.DropDownRows);
			object selected = this.EditValue;
			combo.BeginUpdate();
			combo.Items.Clear();
			var items = new ArrayList();
			foreach (object item in this.Properties.Items)
			{
				items.Add(item);
			}
			if (this.Properties.Sorted)
			{
				items.Sort(new CaseInsensitiveComparer());
			}
			combo.Items.AddRange(items.ToArray());
			combo.EndUpdate();
			ShowValue();
		}

		public override void ShowPopup() => this.ComboBox.DroppedDown = true;

		public override void ClosePopup() => this.ComboBox.DroppedDown = false;
	}

	public partial class ImageComboBoxEdit : ComboBoxEdit
	{
	}

	/// <summary>DateEdit over a DateTimePicker; EditValue is a DateTime (null when cleared).</summary>
	public partial class DateEdit : PopupBaseEdit
	{
		public DateEdit()
		{
			this.Picker.ValueChanged += (s, e) => InnerValueChanged();
			this.Picker.DropDown += (s, e) => RaisePopup();
			this.Picker.CloseUp += (s, e) => RaiseClosed();
		}

		public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();

		protected override Control CreateInnerControl() => new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = false };

		private DateTimePicker Picker => (DateTimePicker)this.InnerControl;

		public DateTime DateTime
		{
			get { return this.EditValue is DateTime date ? date : DateTime.MinValue; }
			set { this.EditValue = value; }
		}

		/// <summary>
		/// A DevExpress DateEdit returns a DateTimeOffset here; this stub returns the same DateTime
		/// as the DateTime property.
		/// </summary>
		public DateTime DateTimeOffset => this.DateTime;

		protected override object ReadInnerValue() => this.Picker.Value;

		public override object EditValue
		{
			get { return base.EditValue; }
			set
			{
				if (value is string text)
				{
					DateTime parsed;
					value = DateTime.TryParse(text, out parsed) ? (object)parsed : null;
				}
				base.EditValue = value is DBNull ? null : value;
			}
		}

		protected override void ShowValueCore(object value)
		{
			// A null or non-date value leaves the picker on its last date, as a DateTimePicker
			// cannot be empty, while a DevExpress DateEdit shows an empty box for null; a date
			// outside MinDate to MaxDate is clamped only in the picker, and EditValue keeps the
			// unclamped date.
			if (value is DateTime date)
			{
				if (date < this.Picker.MinDate)
				{
					date = this.Picker.MinDate;
				}
				if (date > this.Picker.MaxDate)
				{
					date = this.Picker.MaxDate;
				}
				this.Picker.Value = date;
			}
		}

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			this.Picker.Enabled = !this.Properties.ReadOnly;
			string format = this.Properties.DisplayFormat.FormatString;
			if (!string.IsNullOrEmpty(format))
			{
				this.Picker.Format = DateTimePickerFormat.Custom;
				this.Picker.CustomFormat = format.Replace("{0:", "").Replace("}", "");
			}
		}
	}

	/// <summary>SpinEdit over a NumericUpDown; Value and EditValue are decimals.</summary>
	public partial class SpinEdit : ButtonEdit
	{
		public SpinEdit()
		{
			this.Spin.ValueChanged += (s, e) => InnerValueChanged();
			base.EditValue = 0m;
		}

		public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();

		protected override Control CreateInnerControl() => new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2 };

		protected override bool ShowsButtons => false;

		private NumericUpDown Spin => (NumericUpDown)this.InnerControl;

		public decimal Value
		{
			get { return ToDecimal(this.EditValue); }
			set { this.EditValue = value; }
		}

		public override object EditValue
		{
			get { return base.EditValue; }
			set { base.EditValue = value == null || value is DBNull ? 0m : ToDecimal(value); }
		}

		private static decimal ToDecimal(object value)
		{
			if (value == null || value is DBNull)
			{
				return 0m;
			}
			if (value is string text)
			{
				decimal parsed;
				return decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out parsed) ? parsed : 0m;
			}
			return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
		}

		protected override object ReadInnerValue() => this.Spin.Value;

		protected override void ShowValueCore(object value)
		{
			decimal number = ToDecimal(value);
			this.Spin.Value = Math.Min(this.Spin.Maximum, Math.Max(this.Spin.Minimum, number));
		}

		protected internal override void ApplyProperties()
		{
			NumericUpDown spin = this.Spin;
			spin.ReadOnly = this.Properties.ReadOnly;
			spin.Increment = this.Properties.Increment;
			bool limited = this.Properties.MinValue != 0m || this.Properties.MaxValue != 0m;
			spin.Minimum = limited ? this.Properties.MinValue : decimal.MinValue;
			spin.Maximum = limited ? this.Properties.MaxValue : decimal.MaxValue;
			spin.DecimalPlaces = this.Properties.IsFloatValue ? DecimalPlaces(this.Properties.MaskSettings.MaskExpression) : 0;
			if (this.Properties.Appearance.Options.UseFont)
			{
				spin.Font = this.Properties.Appearance.Font;
			}
			ShowValue();
		}

		/// <summary>Decimal places of a .NET number format such as "n0", "c2", "f3" (two when none is given).</summary>
		private static int DecimalPlaces(string mask)
		{
			if (string.IsNullOrEmpty(mask) || mask.Length < 1 || "nNcCfFpP".IndexOf(mask[0]) < 0)
			{
				return 2;
			}
			int places;
			return mask.Length > 1 && int.TryParse(mask.Substring(1), out places) ? places : 2;
		}
	}

	/// <summary>CheckEdit over a CheckBox; Checked and EditValue follow each other. Check editors in
	/// one container with the same RadioGroupIndex act as one radio group.</summary>
	public partial class CheckEdit : BaseEdit
	{
		public CheckEdit()
		{
			this.CheckBox.CheckedChanged += (s, e) =>
			{
				InnerValueChanged();
			};
			base.EditValue = false;
			this.CheckBox.Text = this.Properties.Caption;
		}

		public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();

		protected override Control CreateInnerControl() => new CheckBox();

		private CheckBox CheckBox => (CheckBox)this.InnerControl;

		public event EventHandler CheckedChanged;
		public event EventHandler CheckStateChanged;

		public bool Checked
		{
			get { return Equals(this.EditValue, this.Properties.ValueChecked) || (this.EditValue is bool b && b); }
			set { this.EditValue = value ? this.Properties.ValueChecked : this.Properties.ValueUnchecked; }
		}

		public CheckState CheckState
		{
			get { return this.Checked ? CheckState.Checked : CheckState.Unchecked; }
			set { this.Checked = value == CheckState.Checked; }
		}

		public override string Text
		{
			get { return this.Properties.Caption; }
			set { this.Properties.Caption = value; }
		}

		public override object EditValue
		{
			get { return base.EditValue; }
			set { base.EditValue = value is DBNull ? this.Properties.ValueUnchecked : value; }
		}

		protected override object ReadInnerValue() => this.CheckBox.Checked ? this.Properties.ValueChecked : this.Properties.ValueUnchecked;

		protected override void ShowValueCore(object value)
		{
			this.CheckBox.Checked = Equals(value, this.Properties.ValueChecked) || (value is bool b && b);
		}

		protected override void OnEditValueChanged()
		{
			if (this.Checked && this.Properties.RadioGroupIndex >= 0 && this.Parent != null)
			{
				foreach (Control sibling in this.Parent.Controls)
				{
					if (sibling is CheckEdit other && other != this && other.Properties.RadioGroupIndex == this.Properties.RadioGroupIndex && other.Checked)
					{
						other.Checked = false;
					}
				}
			}
			base.OnEditValueChanged();
			CheckedChanged?.Invoke(this, EventArgs.Empty);
			CheckStateChanged?.Invoke(this, EventArgs.Empty);
			this.Properties.RaiseCheckedChanged(this);
		}

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			this.CheckBox.Text = this.Properties.Caption;
			this.CheckBox.AutoCheck = !this.Properties.ReadOnly;
			this.CheckBox.Appearance = System.Windows.Forms.Appearance.Normal;
		}
	}

	/// <summary>LookUpEdit over a drop-down list bound to Properties.DataSource.</summary>
	public partial class LookUpEdit : PopupBaseEdit
	{
		public LookUpEdit()
		{
			this.ComboBox.SelectedIndexChanged += (s, e) => InnerValueChanged();
		}

		public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();

		protected override Control CreateInnerControl() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

		private ComboBox ComboBox => (ComboBox)this.InnerControl;

		public object GetSelectedDataRow() => this.ComboBox.SelectedItem;

		public int ItemIndex
		{
			get { return this.ComboBox.SelectedIndex; }
			set { this.ComboBox.SelectedIndex = value; }
		}

		protected override object ReadInnerValue()
		{
			object item = this.ComboBox.SelectedItem;
			if (item == null)
			{
				return null;
			}
			return string.IsNullOrEmpty(this.Properties.ValueMember) ? item : GetMember(item, this.Properties.ValueMember);
		}

		protected override void ShowValueCore(object value)
		{
			ComboBox combo = this.ComboBox;
			for (int i = 0; i < combo.Items.Count; i++)
			{
				object item = combo.Items[i];
				object itemValue = string.IsNullOrEmpty(this.Properties.ValueMember) ? item : GetMember(item, this.Properties.ValueMember);
				if (Equals(itemValue, value))
				{
					combo.SelectedIndex = i;
					return;
				}
			}
			combo.SelectedIndex = -1;
		}

		internal static object GetMember(object item, string member)
		{
			if (item is System.Data.DataRowView view)
			{
				return view[member];
			}
			PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(member, true);
			return property?.GetValue(item);
		}

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			ComboBox combo = this.ComboBox;
			combo.Enabled = !this.Properties.ReadOnly;
			// The drop-down shows one text per row here, from DisplayMember or, when that is
			// empty, the first column's field; a DevExpress LookUpEdit shows every visible column
			// of Columns in its pop-up.
			string display = this.Properties.DisplayMember;
			if (string.IsNullOrEmpty(display) && this.Properties.Columns.Count > 0)
			{
				display = this.Properties.Columns[0].FieldName;
			}
			combo.BeginUpdate();
			combo.Items.Clear();
			if (this.Properties.DataSource is IEnumerable list && !(this.Properties.DataSource is string))
			{
				IEnumerable items = list is IListSource source ? source.GetList() : list;
				foreach (object item in items)
				{
					combo.Items.Add(item);
				}
			}
			combo.DisplayMember = display ?? "";
			combo.EndUpdate();
			ShowValue();
		}
	}

	/// <summary>CheckedComboBoxEdit: a read-only text of the checked items with a drop-down list of check boxes.</summary>
	public partial class CheckedComboBoxEdit : PopupBaseEdit
	{
		private readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, BorderStyle = System.Windows.Forms.BorderStyle.None };
		private readonly ToolStripDropDown dropDown = new ToolStripDropDown { Padding = Padding.Empty };
		private readonly Button dropButton = new Button { Text = "v", Dock = DockStyle.Right, Width = 20 };
		private bool filling;

		public CheckedComboBoxEdit()
		{
			this.TextBox.ReadOnly = true;
			this.Controls.Add(this.dropButton);
			this.dropDown.Items.Add(new ToolStripControlHost(this.list) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = new Size(200, 150) });
			this.dropButton.Click += (s, e) => ShowPopup();
			this.dropDown.Closed += (s, e) => RaiseClosed();
			this.list.ItemCheck += (s, e) =>
			{
				if (this.filling)
				{
					return;
				}
				this.Properties.Items[e.Index].CheckState = e.NewValue;
				BeginInvokeOrRun(RefreshEditValue);
			};
		}

		public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckedComboBoxEdit();

		private void BeginInvokeOrRun(Action action)
		{
			if (this.IsHandleCreated)
			{
				BeginInvoke(action);
			}
			else
			{
				action();
			}
		}

		public override void ShowPopup()
		{
			this.dropDown.Items[0].Size = new Size(Math.Max(this.Width, 150), Math.Min(300, Math.Max(60, this.list.ItemHeight * (this.list.Items.Count + 1))));
			RaisePopup();
			this.dropDown.Show(this, new Point(0, this.Height));
		}

		public override void ClosePopup() => this.dropDown.Close();

		/// <summary>Checks the items whose values EditValue names (separated by SeparatorChar).</summary>
		public void SetEditValue(object value) => this.EditValue = value;

		public void CheckAll()
		{
			foreach (CheckedListBoxItem item in this.Properties.Items)
			{
				item.CheckState = CheckState.Checked;
			}
			ApplyProperties();
			RefreshEditValue();
		}

		public void RefreshEditValue()
		{
			var values = new System.Collections.Generic.List<string>();
			foreach (CheckedListBoxItem item in this.Properties.Items)
			{
				if (item.CheckState == CheckState.Checked)
				{
					values.Add(Convert.ToString(item.Value, CultureInfo.CurrentCulture));
				}
			}
			SetEditValue(string.Join(this.Properties.SeparatorChar + " ", values.ToArray()), true);
		}

		protected override object ReadInnerValue() => this.EditValue;

		protected override void ShowValueCore(object value)
		{
			string text = value == null || value is DBNull ? "" : value.ToString();
			var parts = new System.Collections.Generic.HashSet<string>();
			foreach (string part in text.Split(this.Properties.SeparatorChar))
			{
				if (part.Trim().Length > 0)
				{
					parts.Add(part.Trim());
				}
			}
			var shown = new System.Collections.Generic.List<string>();
			this.filling = true;
			try
			{
				for (int i = 0; i < this.Properties.Items.Count; i++)
				{
					CheckedListBoxItem item = this.Properties.Items[i];
					bool isChecked = parts.Contains(Convert.ToString(item.Value, CultureInfo.CurrentCulture));
					item.CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked;
					if (i < this.list.Items.Count)
					{
						this.list.SetItemChecked(i, isChecked);
					}
					if (isChecked)
					{
						shown.Add(item.ToString());
					}
				}
			}
			finally
			{
				this.filling = false;
			}
			this.TextBox.Text = string.Join(this.Properties.SeparatorChar + " ", shown.ToArray());
		}

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			this.TextBox.ReadOnly = true;
			this.filling = true;
			try
			{
				this.list.Items.Clear();
				foreach (CheckedListBoxItem item in this.Properties.Items)
				{
					this.list.Items.Add(item, item.CheckState == CheckState.Checked);
				}
			}
			finally
			{
				this.filling = false;
			}
			var shown = new System.Collections.Generic.List<string>();
			foreach (CheckedListBoxItem item in this.Properties.Items)
			{
				if (item.CheckState == CheckState.Checked)
				{
					shown.Add(item.ToString());
				}
			}
			this.TextBox.Text = string.Join(this.Properties.SeparatorChar + " ", shown.ToArray());
			if (shown.Count > 0 || this.EditValue != null)
			{
				RefreshEditValue();
			}
		}
	}

	/// <summary>PictureEdit over a PictureBox; EditValue is an Image (or its bytes).</summary>
	public partial class PictureEdit : BaseEdit
	{
		public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();

		protected override Control CreateInnerControl() => new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };

		private PictureBox Picture => (PictureBox)this.InnerControl;

		public Image Image
		{
			get { return this.EditValue as Image ?? this.Picture.Image; }
			set { this.EditValue = value; }
		}

		protected override object ReadInnerValue() => this.Picture.Image;

		protected override void ShowValueCore(object value)
		{
			if (value is byte[] bytes)
			{
				using (var stream = new System.IO.MemoryStream(bytes))
				{
					this.Picture.Image = new Bitmap(Image.FromStream(stream));
				}
				return;
			}
			this.Picture.Image = value as Image;
		}

		protected internal override void ApplyProperties()
		{
			base.ApplyProperties();
			switch (this.Properties.SizeMode)
			{
				case PictureSizeMode.Stretch:
					this.Picture.SizeMode = PictureBoxSizeMode.StretchImage;
					break;
				case PictureSizeMode.Clip:
					this.Picture.SizeMode = PictureBoxSizeMode.Normal;
					break;
				default:
					this.Picture.SizeMode = PictureBoxSizeMode.Zoom;
					break;
			}
		}
	}

	public partial class ProgressBarControl : BaseEdit
	{
		public ProgressBarControl()
		{
			base.EditValue = 0;
		}

		public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();

		protected override Control CreateInnerControl() => new ProgressBar();

		private ProgressBar Bar => (ProgressBar)this.InnerControl;

		public int Position
		{
			get { return Convert.ToInt32(this.EditValue ?? 0, CultureInfo.InvariantCulture); }
			set { this.EditValue = Math.Max(this.Properties.Minimum, Math.Min(this.Properties.Maximum, value)); }
		}

		public void PerformStep() => this.Position += this.Properties.Step;

		public void Increment(int value) => this.Position += value;

		protected override void ShowValueCore(object value)
		{
			int position = Convert.ToInt32(value ?? 0, CultureInfo.InvariantCulture);
			this.Bar.Value = Math.Max(this.Bar.Minimum, Math.Min(this.Bar.Maximum, position));
		}

		protected internal override void ApplyProperties()
		{
			this.Bar.Minimum = this.Properties.Minimum;
			this.Bar.Maximum = Math.Max(this.Properties.Minimum, this.Properties.Maximum);
			this.Bar.Step = this.Properties.Step;
			ShowValue();
		}
	}

	public partial class MarqueeProgressBarControl : BaseEdit
	{
		public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;

		protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMarqueeProgressBar();

		protected override Control CreateInnerControl() => new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 100 };

		protected internal override void ApplyProperties()
		{
			var bar = (ProgressBar)this.InnerControl;
			bar.Style = this.Properties.Stopped ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
			bar.MarqueeAnimationSpeed = this.Properties.MarqueeAnimationSpeed;
		}
	}

	/// <summary>CheckedListBoxControl over a CheckedListBox.</summary>
	public partial class CheckedListBoxControl : CheckedListBox, System.ComponentModel.ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }

		public new CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();

		public CheckedListBoxControl()
		{
			this.CheckOnClick = true;
			this.Items.ListChanged += (s, e) => Fill();
			base.ItemCheck += (s, e) =>
			{
				if (!this.filling && e.Index < this.Items.Count)
				{
					this.Items[e.Index].CheckState = e.NewValue;
				}
			};
		}

		private bool filling;

		private void Fill()
		{
			this.filling = true;
			try
			{
				base.Items.Clear();
				foreach (CheckedListBoxItem item in this.Items)
				{
					base.Items.Add(item, item.CheckState == CheckState.Checked);
				}
			}
			finally
			{
				this.filling = false;
			}
		}

		public new void SetItemChecked(int index, bool value)
		{
			base.SetItemChecked(index, value);
			this.Items[index].CheckState = value ? CheckState.Checked : CheckState.Unchecked;
		}

		public void CheckAll()
		{
			for (int i = 0; i < this.Items.Count; i++)
			{
				SetItemChecked(i, true);
			}
		}

		public void UnCheckAll()
		{
			for (int i = 0; i < this.Items.Count; i++)
			{
				SetItemChecked(i, false);
			}
		}
	}
}
