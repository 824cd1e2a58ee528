// Stand-in for DevExpress (DevExpress.XtraTab, DevExpress.XtraWizard): tab pages over a WinForms
// TabControl, and a wizard whose pages are panels shown one at a time with Back/Next/Finish/Cancel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
	public enum TabOrientation { Default, Horizontal, Vertical }

	public enum TabHeaderLocation { Top, Left, Right, Bottom }

	public partial class PageAppearance
	{
		public AppearanceObject Header { get; } = new AppearanceObject();
		public AppearanceObject HeaderActive { get; } = new AppearanceObject();
		public AppearanceObject PageClient { get; } = new AppearanceObject();
	}

	public partial class XtraTabPage : TabPage
	{
		public XtraTabPage()
		{
			this.Appearance.PageClient.Attach(this);
			this.UseVisualStyleBackColor = false;
		}

		public new PageAppearance Appearance { get; } = new PageAppearance();
		/// <summary>
		/// Stored only: a page set to false keeps its tab header and can still be selected, whereas
		/// DevExpress hides the header of such a page.
		/// </summary>
		public bool PageVisible { get; set; } = true;
		public bool PageEnabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		public ImageOptions ImageOptions { get; } = new ImageOptions();
		public string Tooltip { get; set; } = "";
	}

	public partial class XtraTabPageCollection : IEnumerable<XtraTabPage>
	{
		private readonly XtraTabControl owner;

		internal XtraTabPageCollection(XtraTabControl owner)
		{
			this.owner = owner;
		}

		private TabControl.TabPageCollection Pages => ((TabControl)this.owner).TabPages;

		public int Count => this.Pages.Count;

		public XtraTabControl TabControl => this.owner;

		public XtraTabPage this[int index] => (XtraTabPage)this.Pages[index];

		public void Add(XtraTabPage page) => this.Pages.Add(page);

		public XtraTabPage Add(string text)
		{
			var page = new XtraTabPage { Text = text };
			Add(page);
			return page;
		}

		public void AddRange(XtraTabPage[] pages)
		{
			foreach (XtraTabPage page in pages)
			{
				Add(page);
			}
		}

		public void Insert(int index, XtraTabPage page) => this.Pages.Insert(index, page);

		public void Remove(XtraTabPage page) => this.Pages.Remove(page);

		public void RemoveAt(int index) => this.Pages.RemoveAt(index);

		public void Clear() => this.Pages.Clear();

		public bool Contains(XtraTabPage page) => this.Pages.Contains(page);

		public int IndexOf(XtraTabPage page) => this.Pages.IndexOf(page);

		public IEnumerator<XtraTabPage> GetEnumerator() => this.Pages.Cast<XtraTabPage>().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class TabPageChangedEventArgs : EventArgs
	{
		public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
		{
			this.PrevPage = prevPage;
			this.Page = page;
		}

		public XtraTabPage PrevPage { get; }
		public XtraTabPage Page { get; }
	}

	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public partial class TabPageChangingEventArgs : TabPageChangedEventArgs
	{
		public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page)
		{
		}

		public bool Cancel { get; set; }
	}

	public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

	public partial class XtraTabControl : TabControl, ISupportInitialize
	{
		private XtraTabPage previous;

		public XtraTabControl()
		{
			this.TabPages = new XtraTabPageCollection(this);
			this.Selecting += (s, e) =>
			{
				var args = new TabPageChangingEventArgs(this.previous, e.TabPage as XtraTabPage);
				SelectedPageChanging?.Invoke(this, args);
				e.Cancel = args.Cancel;
			};
			this.Selected += (s, e) =>
			{
				XtraTabPage prev = this.previous;
				this.previous = e.TabPage as XtraTabPage;
				SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, this.previous));
			};
		}

		public new XtraTabPageCollection TabPages { get; }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public PageAppearance AppearancePage { get; } = new PageAppearance();
		/// <summary>
		/// Stored only; headers keep the WinForms layout, while DevExpress draws the header text
		/// vertically when this is Vertical.
		/// </summary>
		public TabOrientation HeaderOrientation { get; set; }
		/// <summary>
		/// Stored only, so headers stay shown even at DefaultBoolean.False, which hides them in
		/// DevExpress.
		/// </summary>
		public DefaultBoolean ShowTabHeader { get; set; }
		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

		public TabHeaderLocation HeaderLocation
		{
			get
			{
				switch (this.Alignment)
				{
					case TabAlignment.Bottom:
						return TabHeaderLocation.Bottom;
					case TabAlignment.Left:
						return TabHeaderLocation.Left;
					case TabAlignment.Right:
						return TabHeaderLocation.Right;
					default:
						return TabHeaderLocation.Top;
				}
			}
			set
			{
				switch (value)
				{
					case TabHeaderLocation.Bottom:
						this.Alignment = TabAlignment.Bottom;
						break;
					case TabHeaderLocation.Left:
						this.Alignment = TabAlignment.Left;
						break;
					case TabHeaderLocation.Right:
						this.Alignment = TabAlignment.Right;
						break;
					default:
						this.Alignment = TabAlignment.Top;
						break;
				}
			}
		}

		public XtraTabPage SelectedTabPage
		{
			get { return this.SelectedTab as XtraTabPage; }
			set { this.SelectedTab = value; }
		}

		public int SelectedTabPageIndex
		{
			get { return this.SelectedIndex; }
			set { this.SelectedIndex = value; }
		}

		public event TabPageChangedEventHandler SelectedPageChanged;
		public event TabPageChangingEventHandler SelectedPageChanging;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			this.previous = this.SelectedTabPage;
		}
	}
}

namespace DevExpress.XtraWizard
{
	public enum Direction { Forward, Backward }

	public enum WizardStyle { Wizard97, WizardAero }

	public partial class WizardAppearanceCollection
	{
		public AppearanceObject AeroWizardTitle { get; } = new AppearanceObject();
		public AppearanceObject Page { get; } = new AppearanceObject();
		public AppearanceObject PageTitle { get; } = new AppearanceObject();
		public AppearanceObject ExteriorPage { get; } = new AppearanceObject();
		public AppearanceObject ExteriorPageTitle { get; } = new AppearanceObject();
	}

	public partial class BaseWizardPage : Panel
	{
		public BaseWizardPage()
		{
			this.Visible = false;
		}

		/// <summary>
		/// Read only by ShowSelected, so changing one on the page in view leaves its button as it
		/// was until ShowSelected runs again, as on a page change; DevExpress updates the buttons
		/// at once.
		/// </summary>
		public bool AllowNext { get; set; } = true;
		public bool AllowBack { get; set; } = true;
		public bool AllowFinish { get; set; } = true;
		public bool AllowCancel { get; set; } = true;

		public WizardControl Owner => this.Parent as WizardControl;

		public event WizardPageValidatingEventHandler PageValidating;
		public event EventHandler PageInit;
		public event EventHandler PageCommit;
		public event EventHandler PageRollback;

		internal bool RaiseValidating(Direction direction)
		{
			var args = new WizardPageValidatingEventArgs(direction);
			PageValidating?.Invoke(this, args);
			if (!args.Valid && !string.IsNullOrEmpty(args.ErrorText))
			{
				MessageBox.Show(args.ErrorText);
			}
			return args.Valid;
		}

		internal void RaiseInit() => PageInit?.Invoke(this, EventArgs.Empty);

		internal void RaiseCommit() => PageCommit?.Invoke(this, EventArgs.Empty);

		internal void RaiseRollback() => PageRollback?.Invoke(this, EventArgs.Empty);
	}

	public partial class WizardPage : BaseWizardPage
	{
		public string DescriptionText { get; set; } = "";
	}

	public partial class WelcomeWizardPage : BaseWizardPage
	{
		/// <summary>
		/// Stored only, like the completion page's texts below: ShowSelected puts just the page's
		/// Text in the title, while DevExpress draws these texts on the welcome and completion
		/// pages.
		/// </summary>
		public string IntroductionText { get; set; } = "";
		public string ProceedText { get; set; } = "";
	}

	public partial class CompletionWizardPage : BaseWizardPage
	{
		public string FinishText { get; set; } = "";
		public string ProceedText { get; set; } = "";
	}

	public partial class WizardPageCollection : CollectionBase, IEnumerable<BaseWizardPage>
	{
		private readonly WizardControl owner;

		internal WizardPageCollection(WizardControl owner)
		{
			this.owner = owner;
		}

		public BaseWizardPage this[int index] => (BaseWizardPage)this.List[index];

		public int Add(BaseWizardPage page) => this.List.Add(page);

		public void AddRange(BaseWizardPage[] pages)
		{
			foreach (BaseWizardPage page in pages)
			{
				Add(page);
			}
		}

		public int IndexOf(BaseWizardPage page) => this.List.IndexOf(page);

		public bool Contains(BaseWizardPage page) => this.List.Contains(page);

		public void Remove(BaseWizardPage page) => this.List.Remove(page);

		public void Insert(int index, BaseWizardPage page) => this.List.Insert(index, page);

		protected override void OnInsertComplete(int index, object value)
		{
			var page = (BaseWizardPage)value;
			if (page.Parent != this.owner)
			{
				this.owner.Controls.Add(page);
			}
			this.owner.ShowSelected();
		}

		IEnumerator<BaseWizardPage> IEnumerable<BaseWizardPage>.GetEnumerator() => this.List.Cast<BaseWizardPage>().GetEnumerator();
	}

	public partial class WizardPageChangedEventArgs : EventArgs
	{
		public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
		{
			this.PrevPage = prevPage;
			this.Page = page;
			this.Direction = direction;
		}

		public BaseWizardPage PrevPage { get; }
		public BaseWizardPage Page { get; set; }
		public Direction Direction { get; }
	}

	public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

	public partial class WizardPageChangingEventArgs : WizardPageChangedEventArgs
	{
		public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) : base(prevPage, page, direction)
		{
		}

		public bool Cancel { get; set; }
	}

	public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

	public partial class WizardPageValidatingEventArgs : EventArgs
	{
		public WizardPageValidatingEventArgs(Direction direction)
		{
			this.Direction = direction;
		}

		public Direction Direction { get; }
		public bool Valid { get; set; } = true;
		public string ErrorText { get; set; } = "";
	}

	public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);

	public partial class WizardCommandButtonClickEventArgs : EventArgs
	{
		public WizardCommandButtonClickEventArgs(BaseWizardPage page)
		{
			this.Page = page;
		}

		public BaseWizardPage Page { get; }
		public bool Handled { get; set; }
	}

	public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

	/// <summary>Shows one page at a time under a title, with Back, Next, Finish and Cancel buttons.</summary>
	public partial class WizardControl : Control, ISupportInitialize
	{
		private readonly Label title = new Label { Dock = DockStyle.Top, Height = 48, Font = new Font(Control.DefaultFont.FontFamily, 10f, FontStyle.Bold), Padding = new Padding(8, 4, 8, 4) };
		private readonly Label description = new Label { Dock = DockStyle.Bottom, Height = 20, Font = Control.DefaultFont };
		private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
		private readonly Button backButton = new Button { Text = "< Back", AutoSize = true };
		private readonly Button nextButton = new Button { Text = "Next >", AutoSize = true };
		private readonly Button cancelButton = new Button { Text = "Cancel", AutoSize = true };
		private BaseWizardPage selected;
		private int initCount;

		public WizardControl()
		{
			this.Pages = new WizardPageCollection(this);
			this.title.Controls.Add(this.description);
			this.buttons.Controls.Add(this.cancelButton);
			this.buttons.Controls.Add(this.nextButton);
			this.buttons.Controls.Add(this.backButton);
			this.Controls.Add(this.buttons);
			this.Controls.Add(this.title);
			this.backButton.Click += (s, e) => GoBack();
			this.nextButton.Click += (s, e) => GoNext();
			this.cancelButton.Click += (s, e) => Cancel();
			this.Size = new Size(500, 360);
		}

		public WizardPageCollection Pages { get; }
		/// <summary>
		/// Stored only: the title label keeps its own bold font and none of these appearances
		/// reaches a page, unlike DevExpress, which styles titles and pages from them.
		/// </summary>
		public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// Stored only, as are the images below, which are never drawn; both styles get the same
		/// title-and-buttons layout, whereas DevExpress lays out Wizard97 and Aero pages
		/// differently.
		/// </summary>
		public WizardStyle WizardStyle { get; set; }
		public bool ShowHeaderImage { get; set; }
		public Image HeaderImage { get; set; }
		public Image Image { get; set; }
		public string NextText { get; set; } = "Next >";
		public string PreviousText { get; set; } = "< Back";
		public string CancelText { get; set; } = "Cancel";
		public string FinishText { get; set; } = "Finish";
		public bool UseCancelButton { get; set; } = true;
		public bool UseAcceptButton { get; set; } = true;

		public event WizardPageChangingEventHandler SelectedPageChanging;
		public event WizardPageChangedEventHandler SelectedPageChanged;
		public event WizardCommandButtonClickEventHandler NextClick;
		public event WizardCommandButtonClickEventHandler PrevClick;
		public event CancelEventHandler FinishClick;
		public event CancelEventHandler CancelClick;

		public BaseWizardPage SelectedPage
		{
			get { return this.selected ?? (this.Pages.Count > 0 ? this.Pages[0] : null); }
			set { MoveTo(value, this.Pages.IndexOf(value) < this.SelectedPageIndex ? Direction.Backward : Direction.Forward, false); }
		}

		public int SelectedPageIndex
		{
			get { return this.SelectedPage == null ? -1 : this.Pages.IndexOf(this.SelectedPage); }
			set
			{
				if (value >= 0 && value < this.Pages.Count)
				{
					this.SelectedPage = this.Pages[value];
				}
			}
		}

		public bool IsLastPage => this.SelectedPageIndex == this.Pages.Count - 1;

		/// <summary>Next, or Finish on the last page.</summary>
		public void GoNext()
		{
			BaseWizardPage page = this.SelectedPage;
			if (page == null)
			{
				return;
			}
			if (this.IsLastPage)
			{
				Finish();
				return;
			}
			var click = new WizardCommandButtonClickEventArgs(page);
			NextClick?.Invoke(this, click);
			if (click.Handled || !page.RaiseValidating(Direction.Forward))
			{
				return;
			}
			page.RaiseCommit();
			MoveTo(this.Pages[this.SelectedPageIndex + 1], Direction.Forward, true);
		}

		public void GoBack()
		{
			BaseWizardPage page = this.SelectedPage;
			int index = this.SelectedPageIndex;
			if (page == null || index <= 0)
			{
				return;
			}
			var click = new WizardCommandButtonClickEventArgs(page);
			PrevClick?.Invoke(this, click);
			if (click.Handled || !page.RaiseValidating(Direction.Backward))
			{
				return;
			}
			page.RaiseRollback();
			MoveTo(this.Pages[index - 1], Direction.Backward, true);
		}

		private void Finish()
		{
			if (!this.SelectedPage.RaiseValidating(Direction.Forward))
			{
				return;
			}
			var args = new CancelEventArgs();
			FinishClick?.Invoke(this, args);
			if (!args.Cancel)
			{
				CloseForm(DialogResult.OK);
			}
		}

		private void Cancel()
		{
			var args = new CancelEventArgs();
			CancelClick?.Invoke(this, args);
			if (!args.Cancel)
			{
				CloseForm(DialogResult.Cancel);
			}
		}

		private void CloseForm(DialogResult result)
		{
			Form form = FindForm();
			if (form != null)
			{
				form.DialogResult = result;
				form.Close();
			}
		}

		/// <summary>Moves to a page after asking SelectedPageChanging, which may cancel or redirect.</summary>
		private void MoveTo(BaseWizardPage page, Direction direction, bool ask)
		{
			if (page == null || page == this.selected)
			{
				return;
			}
			BaseWizardPage previous = this.SelectedPage;
			var changing = new WizardPageChangingEventArgs(previous, page, direction);
			SelectedPageChanging?.Invoke(this, changing);
			if (changing.Cancel || changing.Page == null)
			{
				return;
			}
			this.selected = changing.Page;
			ShowSelected();
			this.selected.RaiseInit();
			SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(previous, this.selected, direction));
		}

		internal void ShowSelected()
		{
			if (this.initCount > 0)
			{
				return;
			}
			BaseWizardPage current = this.SelectedPage;
			foreach (BaseWizardPage page in this.Pages)
			{
				if (page != current)
				{
					page.Visible = false;
				}
			}
			if (current == null)
			{
				return;
			}
			current.Dock = DockStyle.Fill;
			current.Visible = true;
			current.BringToFront();
			this.title.Text = current.Text;
			this.description.Text = (current as WizardPage)?.DescriptionText ?? "";
			int index = this.Pages.IndexOf(current);
			this.backButton.Text = this.PreviousText;
			this.backButton.Enabled = index > 0 && current.AllowBack;
			this.nextButton.Text = index == this.Pages.Count - 1 ? this.FinishText : this.NextText;
			this.nextButton.Enabled = index == this.Pages.Count - 1 ? current.AllowFinish : current.AllowNext;
			this.cancelButton.Text = this.CancelText;
			this.cancelButton.Visible = this.UseCancelButton;
			this.cancelButton.Enabled = current.AllowCancel;
		}

		public void BeginInit() => this.initCount++;

		public void EndInit()
		{
			if (--this.initCount <= 0)
			{
				this.initCount = 0;
				ShowSelected();
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is BaseWizardPage)
			{
				ShowSelected();
			}
		}
	}
}
