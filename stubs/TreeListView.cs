// Small working replacement for the third-party TreeListView control (a ListView with child rows
// and in-place cell editors), with the members FmLinkTable uses. Child rows of an expanded item are
// shown right below it; items keep the order they were added in (the comparer is kept, not applied).
// A click on the selected row raises BeforeLabelEdit for the clicked column when LabelEdit is set;
// the editor the handler supplies is laid over the cell, and its text goes into the cell when the
// choice is made or the editor loses focus. A combo editor shows the cell's value without raising its
// SelectedIndexChanged: only a choice the user makes raises it; left with no choice, the cell keeps its text.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace System.Windows.Forms
{
    public enum TreeListViewExpandMethod { HoverArrow }

    public class TreeListViewBeforeLabelEditEventArgs : CancelEventArgs
    {
        public TreeListViewBeforeLabelEditEventArgs(int columnIndex, string label)
        {
            ColumnIndex = columnIndex; Label = label;
        }
        public int ColumnIndex { get; }
        public string Label { get; }
        public Control Editor { get; set; }
    }

    public delegate void TreeListViewBeforeLabelEditEventHandler(object sender, TreeListViewBeforeLabelEditEventArgs e);

    public class TreeListViewItem : ListViewItem
    {
        public TreeListViewItem() : this(string.Empty) { }

        public TreeListViewItem(string text) : base(text)
        {
            Items = new TreeListViewItemCollection(null, this);
        }

        public TreeListViewItemCollection Items { get; }
        public bool IsExpanded { get; private set; }

        public void Expand()
        {
            if (IsExpanded) return;
            IsExpanded = true;
            if (ListView != null)
                ((TreeListView)ListView).ShowChildren(this);
        }

        // The last row shown for this item and its expanded descendants.
        internal ListViewItem LastRow()
        {
            if (IsExpanded && Items.Count > 0 && Items[Items.Count - 1].ListView != null)
                return Items[Items.Count - 1].LastRow();
            return this;
        }
    }

    public class TreeListViewItemCollection : CollectionBase
    {
        readonly TreeListView owner;
        readonly TreeListViewItem parent;

        internal TreeListViewItemCollection(TreeListView owner, TreeListViewItem parent)
        {
            this.owner = owner; this.parent = parent;
        }

        public TreeListViewItem this[int index] { get { return (TreeListViewItem)List[index]; } }

        public int Add(TreeListViewItem item)
        {
            if (owner != null)
            {
                owner.BaseItems.Add(item);
                owner.ShowChildren(item);
            }
            else if (parent.ListView != null && parent.IsExpanded)
            {
                TreeListView view = (TreeListView)parent.ListView;
                view.BaseItems.Insert(parent.LastRow().Index + 1, item);
                view.ShowChildren(item);
            }
            return List.Add(item);
        }

        protected override void OnClear()
        {
            if (owner != null)
                owner.BaseItems.Clear();
            else
                foreach (TreeListViewItem item in List)
                    if (item.ListView != null) item.Remove();
        }

        public class TreeListViewItemCollectionComparer
        {
            public int Column { get; set; }
            public SortOrder SortOrder { get; set; }
        }
    }

    public class TreeListView : ListView
    {
        Control editor;
        ListViewItem editItem;
        int editColumn;
        bool wasSelected;

        public TreeListView()
        {
            View = View.Details;
            FullRowSelect = true;
            Items = new TreeListViewItemCollection(this, null);
        }

        internal ListViewItemCollection BaseItems { get { return base.Items; } }

        public new TreeListViewItemCollection Items { get; }
        public TreeListViewItemCollection.TreeListViewItemCollectionComparer Comparer { get; set; }
        public TreeListViewExpandMethod ExpandMethod { get; set; }
        public new bool LabelEdit { get; set; }
        public new event TreeListViewBeforeLabelEditEventHandler BeforeLabelEdit;

        internal void ShowChildren(TreeListViewItem item)
        {
            if (!item.IsExpanded) return;
            int row = item.Index;
            foreach (TreeListViewItem child in item.Items)
            {
                base.Items.Insert(++row, child);
                ShowChildren(child);
                row = child.LastRow().Index;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ListViewItem item = GetItemAt(e.X, e.Y);
            wasSelected = item != null && item.Selected;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ListViewItem item = GetItemAt(e.X, e.Y);
            if (!LabelEdit || e.Button != MouseButtons.Left || item == null || !wasSelected)
                return;
            int x = item.GetBounds(ItemBoundsPortion.Entire).Left;
            for (int col = 0; col < Columns.Count; col++)
            {
                if (e.X < x + Columns[col].Width)
                {
                    EditCell(item, col, new Rectangle(x, item.Bounds.Top, Columns[col].Width, item.Bounds.Height));
                    return;
                }
                x += Columns[col].Width;
            }
        }

        void EditCell(ListViewItem item, int column, Rectangle cell)
        {
            EndEdit();
            TreeListViewBeforeLabelEditEventArgs args = new TreeListViewBeforeLabelEditEventArgs(column, item.SubItems[column].Text);
            BeforeLabelEdit?.Invoke(this, args);
            if (args.Cancel || args.Editor == null)
                return;
            editor = args.Editor;
            ComboBox combo = editor as ComboBox;
            if (combo != null)
                SelectQuietly(combo, combo.FindStringExact(args.Label));
            else
                editor.Text = args.Label;
            editItem = item;
            editColumn = column;
            editor.Bounds = cell;
            if (editor.Parent != this)
            {
                Controls.Add(editor);
                editor.Leave += delegate { EndEdit(); };
                if (combo != null)
                    combo.SelectedIndexChanged += delegate { EndEdit(); };
            }
            editor.Visible = true;
            editor.BringToFront();
            editor.Focus();
        }

        // The combo's SelectedIndexChanged handlers (Mono keeps them under ComboBox.SelectedIndexChangedEvent)
        // are set aside while the cell's value is selected.
        static void SelectQuietly(ComboBox combo, int index)
        {
            object key = typeof(ComboBox).GetField("SelectedIndexChangedEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(combo, null);
            Delegate handlers = events[key];
            events.RemoveHandler(key, handlers);
            combo.SelectedIndex = index;
            events.AddHandler(key, handlers);
        }

        void EndEdit()
        {
            if (editItem == null)
                return;
            ListViewItem item = editItem;
            editItem = null;
            // A combo editor left with no choice leaves the cell's text as it was.
            if (!(editor is ComboBox) || ((ComboBox)editor).SelectedIndex >= 0)
                item.SubItems[editColumn].Text = editor.Text;
            editor.Visible = false;
        }
    }
}
