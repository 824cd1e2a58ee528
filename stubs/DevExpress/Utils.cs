// Stand-in for DevExpress (DevExpress.Utils, DevExpress.LookAndFeel, DevExpress.Data): the appearance,
// format and option types that 003 and 008 set on the controls, applied to plain WinForms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }

	public enum FormatType { None, Numeric, DateTime, Custom }

	public enum HorzAlignment { Default, Near, Center, Far }

	public enum VertAlignment { Default, Top, Center, Bottom }

	public enum WordWrap { Default, Wrap, NoWrap }

	public partial class AppearanceOptions
	{
		public bool UseFont { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseBackColor { get; set; }
		public bool UseTextOptions { get; set; }
		public bool UseBorderColor { get; set; }
		public bool UseImage { get; set; }
	}

	public partial class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }
		public WordWrap WordWrap { get; set; }
	}

	/// <summary>Font and colours of one part of a control; the owner applies them when they change.</summary>
	public partial class AppearanceObject
	{
		private Font font;
		private Color foreColor = Color.Empty;
		private Color backColor = Color.Empty;

		public event EventHandler Changed;

		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();

		public Font Font
		{
			get { return this.font ?? Control.DefaultFont; }
			set { this.font = value; this.Options.UseFont = value != null; OnChanged(); }
		}

		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; this.Options.UseForeColor = !value.IsEmpty; OnChanged(); }
		}

		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; this.Options.UseBackColor = !value.IsEmpty; OnChanged(); }
		}

		/// <summary>
		/// Unlike Font and the colours above, these set no Options flag, raise no Changed and are
		/// never used by ApplyTo; in DevExpress setting BorderColor also turns on UseBorderColor.
		/// </summary>
		public Color BorderColor { get; set; }
		public Color BackColor2 { get; set; }

		protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

		/// <summary>Puts the set font and colours on a control.</summary>
		public void ApplyTo(Control control)
		{
			if (control == null)
			{
				return;
			}
			if (this.font != null)
			{
				control.Font = this.font;
			}
			if (!this.foreColor.IsEmpty)
			{
				control.ForeColor = this.foreColor;
			}
			if (!this.backColor.IsEmpty)
			{
				control.BackColor = this.backColor;
			}
		}

		/// <summary>Makes the control follow this appearance from now on.</summary>
		public void Attach(Control control)
		{
			this.Changed += (s, e) => ApplyTo(control);
			ApplyTo(control);
		}
	}

	public partial class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; } = "";

		/// <summary>
		/// FormatType is ignored here: a non-empty FormatString is used even with FormatType.None,
		/// where DevExpress leaves the value unformatted.
		/// </summary>
		public string GetDisplayText(object value)
		{
			if (value == null || value is DBNull)
			{
				return "";
			}
			if (!string.IsNullOrEmpty(this.FormatString) && value is IFormattable formattable)
			{
				string format = this.FormatString;
				if (format.Contains("{0"))
				{
					return string.Format(format, value);
				}
				return formattable.ToString(format, null);
			}
			return value.ToString();
		}
	}

	public partial class ImageOptions
	{
		public Image Image { get; set; }
		public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
		public Size SvgImageSize { get; set; }
		public ImageLocation ImageToTextAlignment { get; set; }
		public ImageLocation Location { get; set; }
	}

	public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

	public partial class ToolTipController : Component
	{
	}
}

namespace DevExpress.Utils.Svg
{
	/// <summary>An SVG image; the stand-in keeps its text and, where one is given, a raster form to show.</summary>
	public partial class SvgImage
	{
		public SvgImage()
		{
		}

		public SvgImage(System.IO.Stream stream)
		{
			using (var reader = new System.IO.StreamReader(stream))
			{
				this.Text = reader.ReadToEnd();
			}
		}

		public string Text { get; } = "";
		public Image Image { get; set; }

		public static SvgImage FromFile(string path)
		{
			using (var stream = System.IO.File.OpenRead(path))
			{
				return new SvgImage(stream);
			}
		}
	}
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

	/// <summary>Skins are not drawn; the settings are kept so the code that sets them runs.</summary>
	public partial class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
		public string SkinName { get; set; } = "";
		public bool UseDefaultLookAndFeel { get; set; } = true;
		public bool UseWindowsXPTheme { get; set; }
		public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

		public void SetSkinStyle(string skinName) => this.SkinName = skinName;
	}
}

namespace DevExpress.Data
{
	public enum ColumnSortOrder { None, Ascending, Descending }

	public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
