// Stand-in for DevExpress (DevExpress.Utils.Menu): the pop-up menu a grid shows, over a ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Forms
{
	/// <summary>Captions of the message boxes.</summary>
	public static partial class MessageBoxState
	{
		public const string GeneralErrorStateMessage = "Error";
	}
}

namespace DevExpress.Utils.Menu
{
	/// <summary>
	/// This stub's interface declares no members, unlike DevExpress, whose menu manager interface
	/// declares the methods that show a pop-up menu.
	/// </summary>
	public interface IDXMenuManager
	{
	}

	public partial class DXMenuItem
	{
		public DXMenuItem()
		{
		}

		public DXMenuItem(string caption) : this(caption, null)
		{
		}

		public DXMenuItem(string caption, EventHandler click)
		{
			this.Caption = caption;
			if (click != null)
			{
				this.Click += click;
			}
		}

		public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click)
		{
			this.Image = image;
		}

		public string Caption { get; set; } = "";
		public bool BeginGroup { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		public Image Image { get; set; }
		public object Tag { get; set; }

		public event EventHandler Click;

		internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
	}

	public partial class DXSubMenuItem : DXMenuItem
	{
		public DXSubMenuItem()
		{
		}

		public DXSubMenuItem(string caption) : base(caption)
		{
		}

		public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
	}

	public partial class DXPopupMenu : DXSubMenuItem
	{
		/// <summary>Shows the items as a context menu strip at a point of a control.</summary>
		public void Show(Control control, Point point)
		{
			var strip = new ContextMenuStrip();
			Fill(strip.Items, this.Items);
			strip.Show(control, point);
		}

		private static void Fill(ToolStripItemCollection target, List<DXMenuItem> items)
		{
			foreach (DXMenuItem item in items)
			{
				if (!item.Visible)
				{
					continue;
				}
				if (item.BeginGroup && target.Count > 0)
				{
					target.Add(new ToolStripSeparator());
				}
				var menuItem = new ToolStripMenuItem(item.Caption, item.Image) { Enabled = item.Enabled, Tag = item.Tag };
				DXMenuItem current = item;
				menuItem.Click += (s, e) => current.PerformClick();
				if (item is DXSubMenuItem sub && !(item is DXPopupMenu))
				{
					Fill(menuItem.DropDownItems, sub.Items);
				}
				target.Add(menuItem);
			}
		}
	}
}
