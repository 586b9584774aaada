// Stand-in for the host's tree grid control: a DataGridView whose rows are the nodes of a tree; the first
// column shows each node indented with an expand/collapse glyph, collapsed branches are hidden.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Types.DataGridTreeView.EventArgs;

namespace torneTec.Common.Types.DataGridTreeView.EventArgs
{
    /// <summary>Tells which node was expanded or collapsed.</summary>
    public class DataGridTreeViewNodeEventArgs : System.EventArgs
    {
        public DataGridTreeViewNodeEventArgs(DataGridTreeViewNode node) => Node = node;

        public DataGridTreeViewNode Node { get; }
    }
}

namespace torneTec.Common.Types.DataGridTreeView
{
    /// <summary>A DataGridView showing a tree of <see cref="DataGridTreeViewNode"/> rows.</summary>
    public class DataGridTreeView : DataGridView
    {
        public DataGridTreeView()
        {
            Nodes = new DataGridTreeViewNodeCollection(this, null);
        }

        public event System.EventHandler<DataGridTreeViewNodeEventArgs> NodeExpandedChanged;

        public DataGridTreeViewNodeCollection Nodes { get; }

        /// <summary>Whether nodes show check boxes (the tree column draws none).</summary>
        public bool CheckBoxes { get; set; }

        /// <summary>Whether lines join the nodes (the tree column draws none).</summary>
        public bool ShowLines { get; set; }

        public DataGridTreeViewNode GetNodeForRow(int rowIndex) =>
            rowIndex >= 0 && rowIndex < Rows.Count ? Rows[rowIndex] as DataGridTreeViewNode : null;

        public void ExpandAll()
        {
            foreach (DataGridViewRow row in Rows)
            {
                (row as DataGridTreeViewNode)?.Expand();
            }
        }

        internal void OnNodeExpandedChanged(DataGridTreeViewNode node) => NodeExpandedChanged?.Invoke(this, new DataGridTreeViewNodeEventArgs(node));

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.RowIndex >= 0 && Columns[e.ColumnIndex] is DataGridTreeViewColumn && GetNodeForRow(e.RowIndex) is DataGridTreeViewNode node
                && node.HasChildren && e.X < DataGridTreeViewCell.Indent * (node.Level + 1))
            {
                node.Toggle();
            }
        }
    }

    /// <summary>The column that shows the tree: indentation, glyph, image and text of each node.</summary>
    public class DataGridTreeViewColumn : DataGridViewTextBoxColumn
    {
        public DataGridTreeViewColumn()
        {
            CellTemplate = new DataGridTreeViewCell();
        }
    }

    public class DataGridTreeViewCell : DataGridViewTextBoxCell
    {
        internal const int Indent = 16;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            var node = OwningRow as DataGridTreeViewNode;
            int left = node == null ? 0 : Indent * (node.Level + 1) + (node.Image?.Width ?? 0);
            cellStyle.Padding = new Padding(left, 0, 0, 0);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (node == null)
            {
                return;
            }

            int x = cellBounds.X + Indent * node.Level;
            int y = cellBounds.Y + cellBounds.Height / 2;
            if (node.HasChildren)
            {
                graphics.DrawRectangle(Pens.Gray, x + 3, y - 4, 8, 8);
                graphics.DrawLine(Pens.Black, x + 5, y, x + 9, y);
                if (!node.IsExpanded)
                {
                    graphics.DrawLine(Pens.Black, x + 7, y - 2, x + 7, y + 2);
                }
            }

            if (node.Image != null)
            {
                graphics.DrawImage(node.Image, x + Indent, y - node.Image.Height / 2);
            }
        }
    }

    /// <summary>A node of the tree; it is a row of the grid.</summary>
    public class DataGridTreeViewNode : DataGridViewRow
    {
        internal DataGridTreeViewNode(DataGridTreeView grid, DataGridTreeViewNode parent)
        {
            Parent = parent;
            Level = parent == null ? 0 : parent.Level + 1;
            Nodes = new DataGridTreeViewNodeCollection(grid, this);
        }

        public DataGridTreeViewNode Parent { get; }

        public int Level { get; }

        public DataGridTreeViewNodeCollection Nodes { get; }

        public bool HasChildren => Nodes.Count > 0;

        public bool IsExpanded { get; private set; }

        public Image Image { get; set; }

        public void Expand() => SetExpanded(true);

        public void Collapse() => SetExpanded(false);

        internal void Toggle() => SetExpanded(!IsExpanded);

        /// <summary>Whether all parents are expanded, so that the node is shown.</summary>
        internal bool IsShown => Parent == null || (Parent.IsExpanded && Parent.IsShown);

        internal IEnumerable<DataGridTreeViewNode> Descendants()
        {
            foreach (var child in Nodes)
            {
                yield return child;
                foreach (var grandChild in child.Descendants())
                {
                    yield return grandChild;
                }
            }
        }

        private void SetExpanded(bool expanded)
        {
            if (IsExpanded == expanded)
            {
                return;
            }

            IsExpanded = expanded;
            var grid = (DataGridTreeView)DataGridView;
            if (!expanded && grid?.CurrentRow is DataGridTreeViewNode currentNode && Descendants().Contains(currentNode))
            {
                grid.CurrentCell = Cells[0];
            }

            foreach (var node in Descendants())
            {
                node.Visible = node.IsShown;
            }

            grid?.InvalidateRow(Index);
            grid?.OnNodeExpandedChanged(this);
        }
    }

    /// <summary>The child nodes of a node (or the root nodes of the tree).</summary>
    public class DataGridTreeViewNodeCollection : IEnumerable<DataGridTreeViewNode>
    {
        private readonly DataGridTreeView grid;
        private readonly DataGridTreeViewNode owner;
        private readonly List<DataGridTreeViewNode> nodes = new List<DataGridTreeViewNode>();

        internal DataGridTreeViewNodeCollection(DataGridTreeView grid, DataGridTreeViewNode owner)
        {
            this.grid = grid;
            this.owner = owner;
        }

        public int Count => nodes.Count;

        public DataGridTreeViewNode this[int index] => nodes[index];

        /// <summary>Adds a node with the cell values given, as the last child, right after the branch before it.</summary>
        public DataGridTreeViewNode Add(params object[] values)
        {
            var node = new DataGridTreeViewNode(grid, owner);
            node.CreateCells(grid, values);
            int index;
            if (owner == null)
            {
                index = grid.NewRowIndex >= 0 ? grid.NewRowIndex : grid.Rows.Count;
            }
            else
            {
                var last = owner;
                foreach (var descendant in owner.Descendants())
                {
                    last = descendant;
                }

                index = last.Index + 1;
            }

            grid.Rows.Insert(index, node);
            nodes.Add(node);
            node.Visible = node.IsShown;
            if (owner != null)
            {
                grid.InvalidateRow(owner.Index);
            }

            return node;
        }

        /// <summary>Removes the nodes and their rows.</summary>
        public void Clear()
        {
            foreach (var node in nodes)
            {
                node.Nodes.Clear();
                grid.Rows.Remove(node);
            }

            nodes.Clear();
        }

        public IEnumerator<DataGridTreeViewNode> GetEnumerator() => nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
