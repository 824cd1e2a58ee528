// Stand-in for DevExpress (DevExpress.XtraEditors.Controls, DevExpress.XtraEditors.Mask): editor
// buttons, item collections, event arguments and enums the editors of 003 and 008 use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Ellipsis, Combo, DropDown, Search, Clear, Separator, SpinUp, SpinDown }

	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public enum CheckBoxStyle { Default, Radio, CheckBox, SvgCheckBox1, SvgRadio1, SvgToggle1, Custom }

	public enum ProgressViewStyle { Solid, Broken }

	public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

	public enum CameraMenuItemVisibility { Auto, Always, Never }

	public enum PopupCloseMode { Normal, Immediate, Cancel, CloseUpKey, ButtonClick }

	public partial class EditorButton
	{
		public EditorButton() : this(ButtonPredefines.Ellipsis)
		{
		}

		public EditorButton(ButtonPredefines kind)
		{
			this.Kind = kind;
		}

		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; } = "";
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public object Tag { get; set; }
		public string ToolTip { get; set; } = "";
		public Image Image { get; set; }
		public ImageOptions ImageOptions { get; } = new ImageOptions();

		/// <summary>Text shown on the plain button that draws this editor button.</summary>
		internal string DisplayText
		{
			// DevExpress draws a glyph for each predefined Kind; this stub puts short text on a
			// plain button instead, so Combo shows as "v" and a kind not listed below, such as
			// Ellipsis or Redo, shows as "...", with a non-empty Caption used ahead of any of
			// these.
			get
			{
				if (!string.IsNullOrEmpty(this.Caption))
				{
					return this.Caption;
				}
				switch (this.Kind)
				{
					case ButtonPredefines.Combo:
					case ButtonPredefines.DropDown:
					case ButtonPredefines.Down:
						return "v";
					case ButtonPredefines.Up:
						return "^";
					case ButtonPredefines.Plus:
						return "+";
					case ButtonPredefines.Minus:
						return "-";
					case ButtonPredefines.Delete:
					case ButtonPredefines.Close:
					case ButtonPredefines.Clear:
						return "x";
					case ButtonPredefines.OK:
						return "OK";
					case ButtonPredefines.Search:
						return "?";
					default:
						return "...";
				}
			}
		}
	}

	/// <summary>A list that tells its owner when it changes.</summary>
	public partial class NotifyingList<T> : System.Collections.ObjectModel.Collection<T>
	{
		public event EventHandler ListChanged;

		private int updateCount;

		public void AddRange(IEnumerable<T> items)
		{
			BeginUpdate();
			try
			{
				foreach (T item in items)
				{
					Add(item);
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		public void BeginUpdate() => this.updateCount++;

		public void EndUpdate()
		{
			if (--this.updateCount <= 0)
			{
				this.updateCount = 0;
				OnListChanged();
			}
		}

		protected void OnListChanged()
		{
			if (this.updateCount == 0)
			{
				ListChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			OnListChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			OnListChanged();
		}

		protected override void SetItem(int index, T item)
		{
			base.SetItem(index, item);
			OnListChanged();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			OnListChanged();
		}
	}

	public partial class EditorButtonCollection : NotifyingList<EditorButton>
	{
		public void AddRange(EditorButton[] buttons) => base.AddRange(buttons);
	}

	public partial class ComboBoxItemCollection : NotifyingList<object>
	{
		public void AddRange(object[] items) => base.AddRange(items);
		public void AddRange(ICollection items) => base.AddRange(items.Cast());
	}

	public partial class ListBoxItemCollection : NotifyingList<object>
	{
		public void AddRange(object[] items) => base.AddRange(items);
	}

	internal static class CollectionExtensions
	{
		internal static IEnumerable<object> Cast(this IEnumerable items)
		{
			foreach (object item in items)
			{
				yield return item;
			}
		}
	}

	public partial class CheckedListBoxItem
	{
		public CheckedListBoxItem()
		{
		}

		public CheckedListBoxItem(object value) : this(value, null, CheckState.Unchecked)
		{
		}

		public CheckedListBoxItem(object value, bool isChecked) : this(value, null, isChecked ? CheckState.Checked : CheckState.Unchecked)
		{
		}

		public CheckedListBoxItem(object value, string description) : this(value, description, CheckState.Unchecked)
		{
		}

		public CheckedListBoxItem(object value, string description, CheckState checkState)
		{
			this.Value = value;
			this.Description = description;
			this.CheckState = checkState;
		}

		public object Value { get; set; }
		public string Description { get; set; }
		public CheckState CheckState { get; set; }
		public bool Enabled { get; set; } = true;
		public object Tag { get; set; }

		public override string ToString() => this.Description ?? this.Value?.ToString() ?? "";
	}

	public partial class CheckedListBoxItemCollection : NotifyingList<CheckedListBoxItem>
	{
		public void AddRange(CheckedListBoxItem[] items) => base.AddRange(items);

		public CheckedListBoxItem Add(object value, bool isChecked)
		{
			var item = new CheckedListBoxItem(value, isChecked);
			Add(item);
			return item;
		}

		public CheckedListBoxItem Add(object value, string description)
		{
			var item = new CheckedListBoxItem(value, description);
			Add(item);
			return item;
		}

		public CheckedListBoxItem Add(object value)
		{
			var item = value as CheckedListBoxItem ?? new CheckedListBoxItem(value);
			base.Add(item);
			return item;
		}

		public new CheckedListBoxItem this[int index] => base[index];

		public CheckedListBoxItem this[object value]
		{
			get
			{
				foreach (CheckedListBoxItem item in this)
				{
					if (Equals(item.Value, value))
					{
						return item;
					}
				}
				return null;
			}
		}

		/// <summary>Tells the owner that an item's check state changed.</summary>
		internal void NotifyChecked() => OnListChanged();
	}

	public partial class LookUpColumnInfo
	{
		public LookUpColumnInfo()
		{
		}

		public LookUpColumnInfo(string fieldName) : this(fieldName, fieldName)
		{
		}

		public LookUpColumnInfo(string fieldName, string caption)
		{
			this.FieldName = fieldName;
			this.Caption = caption;
		}

		public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption)
		{
			this.Width = width;
		}

		public string FieldName { get; set; }
		public string Caption { get; set; }
		public int Width { get; set; }
		public bool Visible { get; set; } = true;
	}

	public partial class LookUpColumnInfoCollection : NotifyingList<LookUpColumnInfo>
	{
		public new int Add(LookUpColumnInfo column)
		{
			base.Add(column);
			return this.Count - 1;
		}

		public void AddRange(LookUpColumnInfo[] columns) => base.AddRange(columns);
	}

	public partial class ChangingEventArgs : CancelEventArgs
	{
		public ChangingEventArgs(object oldValue, object newValue)
		{
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public object OldValue { get; }
		public object NewValue { get; set; }
	}

	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

	public partial class ClosedEventArgs : EventArgs
	{
		public ClosedEventArgs(PopupCloseMode closeMode)
		{
			this.CloseMode = closeMode;
		}

		public PopupCloseMode CloseMode { get; }
	}

	public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

	public partial class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button)
		{
			this.Button = button;
		}

		public EditorButton Button { get; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, DateTimeOffset, TimeSpan }

	/// <summary>Mask settings by name ("mask" is the format of the numbers shown).</summary>
	public partial class MaskSettings
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		internal event EventHandler Changed;

		public void Set(string key, object value)
		{
			this.values[key] = value;
			Changed?.Invoke(this, EventArgs.Empty);
		}

		public object Get(string key)
		{
			object value;
			return this.values.TryGetValue(key, out value) ? value : null;
		}

		public string MaskExpression
		{
			get { return Get("mask") as string; }
			set { Set("mask", value); }
		}
	}

	public partial class MaskSettings<T> : MaskSettings
	{
	}

	public partial class MaskProperties
	{
		public MaskType MaskType { get; set; }
		public string EditMask { get; set; } = "";
		public bool UseMaskAsDisplayFormat { get; set; }
	}
}
