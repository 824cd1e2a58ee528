// Stand-in for DevExpress (DevExpress.XtraBars, .XtraBars.Ribbon, DevExpress.XtraWaitForm,
// DevExpress.Utils.Animation): bar items with ItemClick, a pop-up menu over a ContextMenuStrip, the
// ribbon as a strip of page tabs with item buttons, and the wait panel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

	public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }

	/// <summary>The form part that draws skins; nothing to do here.</summary>
	public partial class FormAssistant : Component, ISupportInitialize
	{
		public Form Form { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public partial class BarItemImageOptions : ImageOptions
	{
		public Image LargeImage { get; set; }
	}

	public partial class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item, BarItemLink link)
		{
			this.Item = item;
			this.Link = link;
		}

		public BarItem Item { get; }
		public BarItemLink Link { get; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public partial class BarItem : Component
	{
		public BarItem()
		{
		}

		public string Caption { get; set; } = "";
		public string Name { get; set; } = "";
		public int Id { get; set; }
		public object Tag { get; set; }
		public string Hint { get; set; } = "";
		public bool Enabled { get; set; } = true;
		public BarItemVisibility Visibility { get; set; }
		public BarItemPaintStyle PaintStyle { get; set; }
		public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
		public BarManager Manager { get; set; }
		public Shortcut ItemShortcut { get; set; }

		public event ItemClickEventHandler ItemClick;

		/// <summary>Clicks the item: raises its ItemClick, then the manager's.</summary>
		public void PerformClick() => PerformClick(null);

		internal void PerformClick(BarItemLink link)
		{
			var args = new ItemClickEventArgs(this, link);
			ItemClick?.Invoke(this, args);
			this.Manager?.RaiseItemClick(this, args);
		}
	}

	public partial class BarButtonItem : BarItem
	{
		public BarButtonItem()
		{
		}

		public BarButtonItem(BarManager manager, string caption)
		{
			this.Caption = caption;
			manager?.Items.Add(this);
		}

		public BarButtonStyle ButtonStyle { get; set; }
	}

	public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

	public partial class BarStaticItem : BarItem
	{
	}

	public partial class BarSubItem : BarItem
	{
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
	}

	public partial class BarItemLink
	{
		internal BarItemLink(BarItem item)
		{
			this.Item = item;
		}

		public BarItem Item { get; }
		public bool BeginGroup { get; set; }
		public string Caption => this.Item.Caption;
	}

	public partial class BarItemLinkCollection : IEnumerable<BarItemLink>
	{
		private readonly List<BarItemLink> links = new List<BarItemLink>();

		public int Count => this.links.Count;

		public BarItemLink this[int index] => this.links[index];

		public BarItemLink Add(BarItem item)
		{
			var link = new BarItemLink(item);
			this.links.Add(link);
			return link;
		}

		public BarItemLink Add(BarItem item, bool beginGroup)
		{
			BarItemLink link = Add(item);
			link.BeginGroup = beginGroup;
			return link;
		}

		public void AddRange(BarItem[] items)
		{
			foreach (BarItem item in items)
			{
				Add(item);
			}
		}

		public void Clear() => this.links.Clear();

		public IEnumerator<BarItemLink> GetEnumerator() => this.links.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) : this(item, false)
		{
		}

		public LinkPersistInfo(BarItem item, bool beginGroup)
		{
			this.Item = item;
			this.BeginGroup = beginGroup;
		}

		public BarItem Item { get; }
		public bool BeginGroup { get; }
	}

	public partial class LinksInfo : List<LinkPersistInfo>
	{
		public void AddRange(LinkPersistInfo[] infos) => base.AddRange(infos);
	}

	public partial class BarItems : CollectionBase, IEnumerable<BarItem>
	{
		internal BarManager Manager;

		public BarItem this[int index] => (BarItem)this.List[index];

		public int Add(BarItem item) => this.List.Add(item);

		public void AddRange(BarItem[] items)
		{
			foreach (BarItem item in items)
			{
				Add(item);
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (this.Manager != null)
			{
				((BarItem)value).Manager = this.Manager;
			}
		}

		IEnumerator<BarItem> IEnumerable<BarItem>.GetEnumerator() => this.List.Cast<BarItem>().GetEnumerator();
	}

	public partial class Bar
	{
		public string BarName { get; set; } = "";
		public string Text { get; set; } = "";
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
	}

	public partial class Bars : List<Bar>
	{
		public void AddRange(Bar[] bars) => base.AddRange(bars);
	}

	/// <summary>A docking area of the bars; bars are not drawn docked here, so it stays empty.</summary>
	public partial class BarDockControl : Control
	{
		public BarManager Manager { get; set; }
		public bool CausesValidation0 { get; set; }
	}

	public partial class BarDockControls : List<BarDockControl>
	{
	}

	public partial class BarManager : Component, ISupportInitialize
	{
		public BarManager()
		{
			this.Items.Manager = this;
		}

		public BarManager(IContainer container) : this()
		{
			container?.Add(this);
		}

		public Control Form { get; set; }
		public Bars Bars { get; } = new Bars();
		public BarItems Items { get; } = new BarItems();
		public BarDockControls DockControls { get; } = new BarDockControls();
		public int MaxItemId { get; set; }
		public bool AllowCustomization { get; set; }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

		public event ItemClickEventHandler ItemClick;

		internal void RaiseItemClick(BarItem item, ItemClickEventArgs args) => ItemClick?.Invoke(this, args);

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public partial class PopupMenuBase : Component, ISupportInitialize
	{
		public string Name { get; set; } = "";
		public BarManager Manager { get; set; }
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

		/// <summary>The links the designer lists; they join ItemLinks when set up.</summary>
		public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

		public event EventHandler Popup;
		public event EventHandler CloseUp;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private IEnumerable<BarItemLink> AllLinks()
		{
			foreach (BarItemLink link in this.ItemLinks)
			{
				yield return link;
			}
			foreach (LinkPersistInfo info in this.LinksPersistInfo)
			{
				if (!this.ItemLinks.Any(l => l.Item == info.Item))
				{
					yield return new BarItemLink(info.Item) { BeginGroup = info.BeginGroup };
				}
			}
		}

		/// <summary>Shows the menu at a screen point.</summary>
		public void ShowPopup(Point screenPoint)
		{
			var strip = new ContextMenuStrip();
			foreach (BarItemLink link in AllLinks())
			{
				if (link.Item.Visibility == BarItemVisibility.Never)
				{
					continue;
				}
				if (link.BeginGroup && strip.Items.Count > 0)
				{
					strip.Items.Add(new ToolStripSeparator());
				}
				BarItemLink current = link;
				var menuItem = new ToolStripMenuItem(link.Item.Caption, link.Item.ImageOptions.Image) { Enabled = link.Item.Enabled };
				menuItem.Click += (s, e) => current.Item.PerformClick(current);
				strip.Items.Add(menuItem);
			}
			strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
			Popup?.Invoke(this, EventArgs.Empty);
			strip.Show(screenPoint);
		}

		public void ShowPopup(BarManager manager, Point screenPoint)
		{
			this.Manager = manager;
			ShowPopup(screenPoint);
		}

		/// <summary>
		/// HidePopup does nothing in this stub; in DevExpress it closes a pop-up menu that is
		/// shown, so here a strip opened by ShowPopup stays open until the user picks an item or
		/// clicks elsewhere.
		/// </summary>
		public void HidePopup()
		{
		}
	}

	public partial class PopupMenu : PopupMenuBase
	{
		public PopupMenu()
		{
		}

		public PopupMenu(IContainer container)
		{
			container?.Add(this);
		}
	}
}

namespace DevExpress.XtraBars.Ribbon
{
	using DevExpress.XtraBars;

	public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }

	public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, MacOffice, OfficeUniversal }

	public partial class RibbonForm : DevExpress.XtraEditors.XtraForm
	{
		public RibbonControl Ribbon { get; set; }
		public RibbonStatusBar StatusBar { get; set; }
	}

	public partial class RibbonStatusBar : Control
	{
		public RibbonControl Ribbon { get; set; }
	}

	public partial class RibbonQuickAccessToolbar
	{
		public bool ShowCustomizeItem { get; set; } = true;
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
	}

	public partial class RibbonPageGroup : Component
	{
		public RibbonPageGroup()
		{
		}

		public RibbonPageGroup(string text)
		{
			this.Text = text;
		}

		public string Text { get; set; } = "";
		public string Name { get; set; } = "";
		public bool ShowCaptionButton { get; set; } = true;
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
	}

	public partial class RibbonPageGroupCollection : List<RibbonPageGroup>
	{
		public void AddRange(RibbonPageGroup[] groups) => base.AddRange(groups);
	}

	public partial class RibbonPage : Component
	{
		public RibbonPage()
		{
		}

		public RibbonPage(string text)
		{
			this.Text = text;
		}

		public string Text { get; set; } = "";
		public string Name { get; set; } = "";
		public bool Visible { get; set; } = true;
		public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
	}

	public partial class RibbonPageCollection : List<RibbonPage>
	{
		internal RibbonControl Owner;

		public new void Add(RibbonPage page)
		{
			base.Add(page);
			this.Owner?.Rebuild();
		}

		public void AddRange(RibbonPage[] pages)
		{
			base.AddRange(pages);
			this.Owner?.Rebuild();
		}
	}

	public partial class RibbonBarItems : BarItems
	{
	}

	/// <summary>The ribbon: a tab per page, each holding a button per item link of its groups.</summary>
	public partial class RibbonControl : Control, ISupportInitialize
	{
		private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
		private int initCount;

		public RibbonControl()
		{
			this.Pages = new RibbonPageCollection { Owner = this };
			this.Items = new RibbonBarItems();
			this.Items.Manager = this.Manager;
			this.Items.Add(this.ExpandCollapseItem);
			this.Items.Add(this.SearchEditItem);
			this.Controls.Add(this.tabs);
			this.Dock = DockStyle.Top;
			this.Height = 90;
		}

		internal BarManager Manager { get; } = new BarManager();

		public RibbonPageCollection Pages { get; }
		public RibbonBarItems Items { get; }
		public BarItem ExpandCollapseItem { get; } = new BarButtonItem { Caption = "Expand/Collapse" };
		public BarItem SearchEditItem { get; } = new BarButtonItem { Caption = "Search" };
		/// <summary>
		/// The quick access toolbar is never drawn: Rebuild lays out page groups only, so links
		/// added to Toolbar.ItemLinks do not appear, unlike a DevExpress ribbon, which shows them
		/// in its toolbar.
		/// </summary>
		public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
		public int MaxItemId { get; set; }
		/// <summary>
		/// Of the Show settings down to RibbonStyle, Rebuild reads only ShowPageHeadersMode; the
		/// rest are just stored, so the application button, display options menu and ribbon style
		/// of DevExpress have no effect here.
		/// </summary>
		public DefaultBoolean ShowApplicationButton { get; set; }
		public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
		public DefaultBoolean ShowExpandCollapseButton { get; set; }
		public DefaultBoolean ShowMoreCommandsButton { get; set; }
		public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
		public bool ShowQatLocationSelector { get; set; } = true;
		public bool ShowToolbarCustomizeItem { get; set; } = true;
		public RibbonControlStyle RibbonStyle { get; set; }
		/// <summary>
		/// Minimized is only stored: setting it leaves the tabs and buttons at full height, whereas
		/// a minimized DevExpress ribbon shows just its page headers until a header is clicked.
		/// </summary>
		public bool Minimized { get; set; }

		public RibbonPage SelectedPage
		{
			get
			{
				int index = this.tabs.SelectedIndex;
				return index >= 0 && index < this.Pages.Count ? this.Pages[index] : null;
			}
			set
			{
				int index = this.Pages.IndexOf(value);
				if (index >= 0 && index < this.tabs.TabCount)
				{
					this.tabs.SelectedIndex = index;
				}
			}
		}

		public event ItemClickEventHandler ItemClick
		{
			add { this.Manager.ItemClick += value; }
			remove { this.Manager.ItemClick -= value; }
		}

		public void BeginInit() => this.initCount++;

		public void EndInit()
		{
			if (--this.initCount <= 0)
			{
				this.initCount = 0;
				Rebuild();
			}
		}

		internal void Rebuild()
		{
			if (this.initCount > 0)
			{
				return;
			}
			foreach (BarItem item in this.Items)
			{
				item.Manager = this.Manager;
			}
			this.tabs.TabPages.Clear();
			foreach (RibbonPage page in this.Pages.Where(p => p.Visible))
			{
				var tab = new TabPage(page.Text);
				var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };
				foreach (RibbonPageGroup group in page.Groups)
				{
					if (strip.Items.Count > 0)
					{
						strip.Items.Add(new ToolStripSeparator());
					}
					foreach (BarItemLink link in group.ItemLinks)
					{
						BarItemLink current = link;
						var button = new ToolStripButton(link.Item.Caption, link.Item.ImageOptions.LargeImage ?? link.Item.ImageOptions.Image)
						{
							Enabled = link.Item.Enabled,
							Visible = link.Item.Visibility != BarItemVisibility.Never,
							TextImageRelation = TextImageRelation.ImageAboveText,
						};
						button.Click += (s, e) => current.Item.PerformClick(current);
						strip.Items.Add(button);
					}
				}
				tab.Controls.Add(strip);
				this.tabs.TabPages.Add(tab);
			}
			// Hide takes effect only when no page has a group, and then hides the whole control;
			// otherwise the tab headers stay, while DevExpress with Hide keeps the ribbon but
			// draws no page headers.
			this.Visible = this.ShowPageHeadersMode != ShowPageHeadersMode.Hide || this.Pages.Any(p => p.Groups.Count > 0);
		}
	}
}

namespace DevExpress.Utils.Animation
{
	public enum WaitingAnimatorType { Default, Ring, Line, Bar }
}

namespace DevExpress.XtraWaitForm
{
	/// <summary>The wait panel: a caption, a description and a marquee bar.</summary>
	public partial class ProgressPanel : Control
	{
		private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
		private readonly Label description = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleCenter };
		private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Height = 14, Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 60 };

		public ProgressPanel()
		{
			this.Controls.Add(this.bar);
			this.Controls.Add(this.description);
			this.Controls.Add(this.caption);
			this.Appearance.Attach(this);
			this.caption.Text = "Please Wait";
			this.description.Text = "Loading ...";
			this.Size = new Size(246, 66);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
		public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
		public ContentAlignment ContentAlignment { get; set; } = ContentAlignment.MiddleLeft;
		/// <summary>
		/// WaitAnimationType is only stored: the panel always animates its marquee bar, while
		/// DevExpress draws the ring, line or bar animation chosen here.
		/// </summary>
		public DevExpress.Utils.Animation.WaitingAnimatorType WaitAnimationType { get; set; }
		/// <summary>
		/// ShowCaption and ShowDescription are only stored; in DevExpress false hides the caption
		/// or the description, while this stub always shows both labels.
		/// </summary>
		public bool ShowCaption { get; set; } = true;
		public bool ShowDescription { get; set; } = true;
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

		public string Caption
		{
			get { return this.caption.Text; }
			set { this.caption.Text = value; }
		}

		public string Description
		{
			get { return this.description.Text; }
			set { this.description.Text = value; }
		}
	}
}
