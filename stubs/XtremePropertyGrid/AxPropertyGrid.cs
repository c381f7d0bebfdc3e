// Stands in for the Codejock PropertyGrid ActiveX wrapper (AxXtremePropertyGrid.AxPropertyGrid, the grid PG1):
// a tree of categories and items, an editor row (text box, or list for items with constraints), verb links and help.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using XtremePropertyGrid;

namespace AxXtremePropertyGrid
{
    public delegate void _DPropertyGridEvents_ValueChangedEventHandler(object sender, _DPropertyGridEvents_ValueChangedEvent e);
    public delegate void _DPropertyGridEvents_VerbClickEventHandler(object sender, _DPropertyGridEvents_VerbClickEvent e);
    public delegate void _DPropertyGridEvents_InplaceButtonDownEventHandler(object sender, _DPropertyGridEvents_InplaceButtonDownEvent e);
    public delegate void _DPropertyGridEvents_DblClickEventHandler(object sender, EventArgs e);

    public class _DPropertyGridEvents_ValueChangedEvent
    {
        public PropertyGridItem item;
        public _DPropertyGridEvents_ValueChangedEvent(PropertyGridItem item) { this.item = item; }
    }

    public class _DPropertyGridEvents_VerbClickEvent
    {
        public PropertyGridVerb verb;
        public _DPropertyGridEvents_VerbClickEvent(PropertyGridVerb verb) { this.verb = verb; }
    }

    public class _DPropertyGridEvents_InplaceButtonDownEvent
    {
        public PropertyGridInplaceButton button;
        public _DPropertyGridEvents_InplaceButtonDownEvent(PropertyGridInplaceButton button) { this.button = button; }
    }

    public class AxPropertyGrid : Control, ISupportInitialize
    {
        readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        readonly Panel editRow = new Panel { Dock = DockStyle.Bottom, Height = 24, Visible = false };
        readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill };
        readonly ComboBox comboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        readonly Button button = new Button { Dock = DockStyle.Right, Width = 28 };
        readonly FlowLayoutPanel verbBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Visible = false };
        readonly Label help = new Label { Dock = DockStyle.Bottom, Height = 48 };
        PropertyGridItem editing;          // the item shown in the editor row
        readonly PropertyGridItem root;    // the grid's root item: the Parent of a top-level category
        internal int Generation;           // counts Categories.Clear(), to tell items still shown

        public event _DPropertyGridEvents_ValueChangedEventHandler ValueChanged;
        public event _DPropertyGridEvents_VerbClickEventHandler VerbClick;
        public event _DPropertyGridEvents_InplaceButtonDownEventHandler InplaceButtonDown;
        public event _DPropertyGridEvents_DblClickEventHandler DblClick;

        public AxPropertyGrid()
        {
            Categories = new PropertyGridItems(this);
            Verbs = new PropertyGridVerbs(this);
            root = new PropertyGridItem(this, null, true, "", "");
            editRow.Controls.Add(textBox);
            editRow.Controls.Add(comboBox);
            editRow.Controls.Add(button);
            Controls.Add(tree);
            Controls.Add(editRow);
            Controls.Add(verbBar);
            Controls.Add(help);

            tree.AfterSelect += (s, e) => Edit(e.Node?.Tag as PropertyGridItem);
            tree.DoubleClick += (s, e) => DblClick?.Invoke(this, EventArgs.Empty);
            textBox.Leave += (s, e) => Commit(textBox.Text);
            textBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; Commit(textBox.Text); }
                if (e.KeyCode == Keys.Escape && editing != null) textBox.Text = Convert.ToString(editing.Value);
            };
            comboBox.SelectionChangeCommitted += (s, e) =>
            {
                if (editing != null && comboBox.SelectedIndex >= 0)
                    Commit(editing.Constraints[comboBox.SelectedIndex + 1].Data);
            };
            button.Click += (s, e) =>
            {
                PropertyGridItem item = editing;
                if (item != null && item.Buttons.Count > 0)
                    InplaceButtonDown?.Invoke(this, new _DPropertyGridEvents_InplaceButtonDownEvent(item.Buttons[0]));
            };
        }

        // designer state of the ActiveX; nothing is read from it
        public AxHost.State OcxState { get; set; }

        public PropertyGridItems Categories { get; }
        public PropertyGridVerbs Verbs { get; }

        public bool HelpVisible
        {
            get { return help.Visible; }
            set { help.Visible = value; }
        }

        /// <summary>
        /// Both do nothing here, because this class derives from Control. The ActiveX wrapper gets
        /// them from AxHost, where they take part in creating the ActiveX control.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        public PropertyGridItem AddCategory(string caption)
        {
            var item = new PropertyGridItem(this, root, true, caption, "");
            tree.Nodes.Add(item.Node);
            return item;
        }

        // the first item (depth first) with this caption, or null
        public PropertyGridItem FindItem(string caption)
        {
            return Find(tree.Nodes, caption);
        }

        static PropertyGridItem Find(TreeNodeCollection nodes, string caption)
        {
            foreach (TreeNode n in nodes)
            {
                var item = (PropertyGridItem)n.Tag;
                if (item.Caption == caption) return item;
                item = Find(n.Nodes, caption);
                if (item != null) return item;
            }
            return null;
        }

        internal void ClearItems()
        {
            Generation++;
            editing = null;
            tree.Nodes.Clear();
            Edit(null);
        }

        internal void AddVerb(PropertyGridVerb verb)
        {
            var link = new LinkLabel { Text = verb.Caption, AutoSize = true };
            link.LinkClicked += (s, e) => VerbClick?.Invoke(this, new _DPropertyGridEvents_VerbClickEvent(verb));
            verbBar.Controls.Add(link);
            verbBar.Visible = true;
        }

        internal void ClearVerbs()
        {
            verbBar.Controls.Clear();
            verbBar.Visible = false;
        }

        // shows the item in the editor row and its caption and description in the help line
        void Edit(PropertyGridItem item)
        {
            if (editing != null && editing != item && editing.Constraints.Count == 0)
            {
                Commit(textBox.Text);   // a text typed for the previous item; the handler may rebuild the grid
                if (item != null && item.Generation != Generation) return;
            }
            editing = item;
            help.Text = item == null ? "" : item.Caption + "\n" + item.Description;
            editRow.Visible = item != null && !item.IsCategory;
            if (!editRow.Visible) return;

            bool list = item.Constraints.Count > 0;
            textBox.Visible = !list;
            comboBox.Visible = list;
            if (list)
            {
                comboBox.Items.Clear();
                foreach (PropertyGridItemConstraint c in item.Constraints.List) comboBox.Items.Add(c.Caption);
                comboBox.SelectedIndex = item.Constraints.IndexOf(item.Value);
                comboBox.Enabled = !item.ReadOnly;
            }
            else
            {
                textBox.Text = Convert.ToString(item.Value);
                textBox.ReadOnly = item.ReadOnly;
            }
            button.Visible = item.Buttons.Count > 0;
            if (button.Visible) button.Text = item.Buttons[0].Caption;
        }

        // writes an edited value to the item and raises ValueChanged with it
        void Commit(object value)
        {
            PropertyGridItem item = editing;
            if (item == null || item.ReadOnly || Convert.ToString(value) == Convert.ToString(item.Value)) return;
            editing = null;
            item.Value = value;
            ValueChanged?.Invoke(this, new _DPropertyGridEvents_ValueChangedEvent(item));
            Edit(tree.SelectedNode?.Tag as PropertyGridItem);
        }
    }
}
