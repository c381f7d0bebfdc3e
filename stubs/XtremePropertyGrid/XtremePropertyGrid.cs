// Stands in for the Codejock Xtreme PropertyGrid type library (namespace XtremePropertyGrid): the items,
// constraints, verbs and inplace buttons that src/ puts into the grid PG1. Written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxXtremePropertyGrid;

namespace XtremePropertyGrid
{
    // every name used in src/; the old and the new names of one kind share a value
    public enum PropertyItemType
    {
        PropertyItemString,
        PropertyItemNumber,
        PropertyItemDouble,
        PropertyItemEnum,
        PropertyItemCategory,
        Text = PropertyItemString,
        PROPERTY_ITEM_EDIT = PropertyItemString,
        Double = PropertyItemDouble,
        Picklist = PropertyItemEnum,
        PROPERTY_ITEM_COMBOBOX = PropertyItemEnum
    }

    public interface IPropertyGridItem
    {
        object Tag { get; set; }
        string Description { get; set; }
        PropertyGridInplaceButton AddInplaceButton(int id);
    }

    public interface IPropertyGridInplaceButton
    {
        string Caption { get; set; }
        PropertyGridItem Item { get; }
    }

    public class PropertyGridInplaceButton : IPropertyGridInplaceButton
    {
        internal PropertyGridInplaceButton(PropertyGridItem item, int id) { Item = item; Id = id; }
        public string Caption { get; set; } = "...";
        public int Id { get; }
        public PropertyGridItem Item { get; }
    }

    public class PropertyGridItemConstraint
    {
        internal PropertyGridItemConstraint(string caption, object data) { Caption = caption; Data = data; }
        public string Caption { get; }
        public object Data { get; }
    }

    public class PropertyGridItemConstraints
    {
        internal readonly List<PropertyGridItemConstraint> List = new List<PropertyGridItemConstraint>();
        readonly PropertyGridItem item;
        internal PropertyGridItemConstraints(PropertyGridItem item) { this.item = item; }

        public int Count => List.Count;

        // 1-based: frmMateriali reads Constraints[v + 1] for the constraint added with data v (v from 0)
        public PropertyGridItemConstraint this[int index] => List[index - 1];

        public PropertyGridItemConstraint Add(string caption, object data)
        {
            var c = new PropertyGridItemConstraint(caption, data);
            List.Add(c);
            item.Refresh();
            return c;
        }

        // the constraint whose data is the item's value, or -1
        internal int IndexOf(object value)
        {
            return List.FindIndex(c => Convert.ToString(c.Data) == Convert.ToString(value));
        }
    }

    public class PropertyGridItem : IPropertyGridItem
    {
        internal readonly TreeNode Node = new TreeNode();
        internal readonly List<PropertyGridInplaceButton> Buttons = new List<PropertyGridInplaceButton>();
        internal readonly bool IsCategory;
        internal readonly int Generation;
        readonly AxPropertyGrid grid;
        string caption;
        object value;
        bool expanded;

        internal PropertyGridItem(AxPropertyGrid grid, PropertyGridItem parent, bool isCategory, string caption, object value)
        {
            this.grid = grid;
            Generation = grid.Generation;
            Parent = parent;
            IsCategory = isCategory;
            this.caption = caption;
            this.value = value;
            Constraints = new PropertyGridItemConstraints(this);
            Node.Tag = this;
            Refresh();
        }

        public PropertyGridItem Parent { get; }
        public PropertyGridItemConstraints Constraints { get; }
        public object Tag { get; set; }
        public string Description { get; set; }
        public bool ReadOnly { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value; Refresh(); }
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; Refresh(); }
        }

        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; if (value) Node.Expand(); else Node.Collapse(); }
        }

        public PropertyGridItem AddChildItem(PropertyItemType type, string caption, object value)
        {
            var item = new PropertyGridItem(grid, this, type == PropertyItemType.PropertyItemCategory, caption, value);
            Node.Nodes.Add(item.Node);
            if (expanded) Node.Expand();
            return item;
        }

        public PropertyGridInplaceButton AddInplaceButton(int id)
        {
            var b = new PropertyGridInplaceButton(this, id);
            Buttons.Add(b);
            return b;
        }

        // the tree line: a category shows its caption, an item "caption: value" (the constraint caption for a list)
        internal void Refresh()
        {
            if (IsCategory) { Node.Text = caption; return; }
            int k = Constraints.IndexOf(value);
            Node.Text = caption + ": " + (k >= 0 ? Constraints.List[k].Caption : Convert.ToString(value));
        }
    }

    // PG1.Categories
    public class PropertyGridItems
    {
        readonly AxPropertyGrid grid;
        internal PropertyGridItems(AxPropertyGrid grid) { this.grid = grid; }
        public void Clear() { grid.ClearItems(); }
    }

    public class PropertyGridVerb
    {
        internal PropertyGridVerb(string caption, int id) { Caption = caption; Id = id; }
        public string Caption { get; }
        public int Id { get; }
    }

    // PG1.Verbs
    public class PropertyGridVerbs
    {
        readonly AxPropertyGrid grid;
        internal PropertyGridVerbs(AxPropertyGrid grid) { this.grid = grid; }

        public PropertyGridVerb Add(string caption, int id)
        {
            var v = new PropertyGridVerb(caption, id);
            grid.AddVerb(v);
            return v;
        }

        public void Clear() { grid.ClearVerbs(); }
    }
}
