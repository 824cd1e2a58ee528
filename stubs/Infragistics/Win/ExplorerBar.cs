// Stand-in for Infragistics (Infragistics.Win.UltraWinExplorerBar): the explorer bar the Act!
// window hosts on its left. Built on a WinForms panel: each visible group is a header button, in
// collection order; clicking one raises GroupClick with that group.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public delegate void GroupClickEventHandler(object sender, GroupEventArgs e);

    public partial class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group)
        {
            Group = group;
        }

        public UltraExplorerBarGroup Group { get; private set; }
    }

    public partial class UltraExplorerBarGroupAppearances
    {
        /// <summary>
        /// Never read here: Rebuild uses only the header image, so no group is shown as active,
        /// unlike Infragistics, which draws the active group with this appearance.
        /// </summary>
        public Appearance ActiveAppearance { get; } = new Appearance();

        public Appearance HeaderAppearance { get; } = new Appearance();
    }

    public partial class UltraExplorerBarGroupSettings
    {
        public UltraExplorerBarGroupAppearances AppearancesSmall { get; } = new UltraExplorerBarGroupAppearances();
    }

    public partial class UltraExplorerBarGroup : KeyedSubObjectBase
    {
        private string text = "";
        private bool visible = true;

        public UltraExplorerBarGroup()
        {
            Settings.AppearancesSmall.HeaderAppearance.Changed += (s, e) => Owner?.Rebuild();
        }

        internal UltraExplorerBar Owner { get; set; }

        public UltraExplorerBarGroupSettings Settings { get; } = new UltraExplorerBarGroupSettings();

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Owner?.Rebuild(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Owner?.Rebuild(); }
        }

        /// <summary>
        /// The group's place in its bar, or -1 when it is in none.
        /// </summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.Groups.IndexOf(this); }
        }
    }

    public partial class UltraExplorerBarGroupsCollection : DisposableObjectCollectionBase
    {
        private readonly UltraExplorerBar owner;

        internal UltraExplorerBarGroupsCollection(UltraExplorerBar owner)
        {
            this.owner = owner;
        }

        public UltraExplorerBarGroup this[int index]
        {
            get { return (UltraExplorerBarGroup)List[index]; }
        }

        public UltraExplorerBarGroup this[string key]
        {
            get { return List.Cast<UltraExplorerBarGroup>().FirstOrDefault(g => g.Key == key); }
        }

        /// <summary>
        /// Adds the group at the end and gives its index.
        /// </summary>
        public int Add(UltraExplorerBarGroup group)
        {
            group.Owner = owner;
            List.Add(group);
            owner.Rebuild();
            return List.Count - 1;
        }

        public UltraExplorerBarGroup Add(string key, string text)
        {
            UltraExplorerBarGroup group = new UltraExplorerBarGroup { Key = key, Text = text };
            Add(group);
            return group;
        }

        public void Remove(UltraExplorerBarGroup group)
        {
            if (List.Remove(group))
            {
                group.Owner = null;
                owner.Rebuild();
            }
        }

        public int IndexOf(UltraExplorerBarGroup group)
        {
            return List.IndexOf(group);
        }

        public UltraExplorerBarGroupEnumerator GetEnumerator()
        {
            return new UltraExplorerBarGroupEnumerator(this);
        }

        public partial class UltraExplorerBarGroupEnumerator : DisposableObjectEnumeratorBase
        {
            internal UltraExplorerBarGroupEnumerator(UltraExplorerBarGroupsCollection collection)
                : base(collection.List)
            {
            }

            public UltraExplorerBarGroup Current
            {
                get { return (UltraExplorerBarGroup)CurrentItem; }
            }
        }
    }

    public partial class UltraExplorerBar : Panel
    {
        public UltraExplorerBar()
        {
            Groups = new UltraExplorerBarGroupsCollection(this);
            AutoScroll = true;
        }

        public UltraExplorerBarGroupsCollection Groups { get; private set; }

        public event GroupClickEventHandler GroupClick;

        /// <summary>
        /// Clicks the group's header, as the user would.
        /// </summary>
        public void PerformGroupClick(UltraExplorerBarGroup group)
        {
            GroupClick?.Invoke(this, new GroupEventArgs(group));
        }

        internal void Rebuild()
        {
            SuspendLayout();
            Controls.Clear();
            foreach (UltraExplorerBarGroup group in Groups)
            {
                if (!group.Visible)
                    continue;
                UltraExplorerBarGroup clicked = group;
                Button header = new Button
                {
                    Text = group.Text,
                    Name = group.Key,
                    Dock = DockStyle.Top,
                    Height = 28,
                    TextAlign = ContentAlignment.MiddleLeft,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    TextImageRelation = TextImageRelation.ImageBeforeText,
                    Image = group.Settings.AppearancesSmall.HeaderAppearance.Image as Image,
                };
                header.Click += (s, e) => PerformGroupClick(clicked);
                Controls.Add(header);
                header.BringToFront();
            }
            ResumeLayout();
        }
    }
}
