// Stand-in for the Act! UI host (Act.UI.Core): the command bars of the main window (its menus and
// tool bars), on WinForms tool strips. A control carries the command (URN) it runs: clicking it
// runs the handler registered for that command on the main window.
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Act.UI.Core
{
    public enum CommandBarType
    {
        MenuBar,
        ToolBar,
    }

    public partial class CommandBarControl : ToolStripMenuItem
    {
        public enum ItemDisplayStyle
        {
            Text,
            TextOnly,
            Image,
            TextAndImage,
        }

        private ItemDisplayStyle displayStyle = ItemDisplayStyle.Text;

        public CommandBarControl()
        {
        }

        public CommandBarControl(string text, string command)
        {
            Text = text;
            Name = command;
            Command = command;
        }

        /// <summary>
        /// The command (URN) the control runs.
        /// </summary>
        public string Command { get; set; }

        public new ItemDisplayStyle DisplayStyle
        {
            get { return displayStyle; }
            set
            {
                displayStyle = value;
                base.DisplayStyle = value == ItemDisplayStyle.Image ? ToolStripItemDisplayStyle.Image
                    : value == ItemDisplayStyle.TextAndImage ? ToolStripItemDisplayStyle.ImageAndText
                    : ToolStripItemDisplayStyle.Text;
            }
        }

        /// <summary>
        /// The menu under this control, where sub-items go.
        /// </summary>
        public ToolStrip Toolbar
        {
            get { return DropDown; }
        }

        public CommandBarControls Controls
        {
            get { return new CommandBarControls(DropDownItems); }
        }

        public void AddSubItem(CommandBarControl item)
        {
            DropDownItems.Add(item);
        }

        public void RemoveSubItem(CommandBarControl item)
        {
            DropDownItems.Remove(item);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!string.IsNullOrEmpty(Command) && ActApplication.Instance != null)
                ActApplication.Instance.ExecuteCommand(Command);
        }
    }

    public partial class CommandBarButton : CommandBarControl
    {
        public CommandBarButton(string text, string toolTip, EventHandler click, string command, Icon icon, ItemDisplayStyle style, bool beginGroup)
            : base(text, command)
        {
            ToolTipText = toolTip;
            if (click != null)
                Click += click;
            if (icon != null)
                Image = icon.ToBitmap();
            DisplayStyle = style;
        }

        public CommandBarButton(string text, string toolTip, EventHandler click, string command, Image image, Image disabledImage)
            : base(text, command)
        {
            ToolTipText = toolTip;
            if (click != null)
                Click += click;
            Image = image;
        }
    }

    /// <summary>
    /// The controls of a bar, found by name or command anywhere in the bar's menus.
    /// </summary>
    public partial class CommandBarControls : IEnumerable
    {
        private readonly ToolStripItemCollection items;

        internal CommandBarControls(ToolStripItemCollection items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public CommandBarControl this[string name]
        {
            get { return Find(items, name); }
        }

        public CommandBarControl this[int index]
        {
            get { return items[index] as CommandBarControl; }
        }

        public int Add(CommandBarControl control)
        {
            return items.Add(control);
        }

        public void Remove(CommandBarControl control)
        {
            if (control == null)
                return;
            if (items.Contains(control))
                items.Remove(control);
            else
                control.Owner?.Items.Remove(control);
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        private static CommandBarControl Find(ToolStripItemCollection collection, string name)
        {
            foreach (ToolStripItem item in collection)
            {
                CommandBarControl control = item as CommandBarControl;
                if (control == null)
                    continue;
                if (control.Name == name || control.Command == name)
                    return control;
                CommandBarControl inner = Find(control.DropDownItems, name);
                if (inner != null)
                    return inner;
            }
            return null;
        }
    }

    public partial class CommandBar
    {
        public CommandBar(string name, ToolStrip strip, CommandBarType type, bool customBar)
        {
            Name = name;
            Strip = strip;
            Type = type;
            CustomBar = customBar;
            Controls = new CommandBarControls(strip.Items);
        }

        public ToolStrip Strip { get; private set; }

        public string Name { get; private set; }

        public CommandBarType Type { get; private set; }

        public bool CustomBar { get; private set; }

        public CommandBarControls Controls { get; private set; }

        public CommandBarControls ControlCollection
        {
            get { return Controls; }
        }
    }

    public partial class CommandBars : CollectionBase
    {
        public CommandBar this[int index]
        {
            get { return (CommandBar)List[index]; }
        }

        public CommandBar this[string name]
        {
            get { return List.Cast<CommandBar>().FirstOrDefault(b => b.Name == name); }
        }

        public int Add(CommandBar bar)
        {
            return List.Add(bar);
        }
    }

    /// <summary>
    /// The holder of the main window's command bars.
    /// </summary>
    public partial class Explorer
    {
        public Explorer()
        {
            CommandBarCollection = new CommandBars();
        }

        public CommandBars CommandBarCollection { get; private set; }

        public CommandBars CommandBars
        {
            get { return CommandBarCollection; }
        }
    }
}
