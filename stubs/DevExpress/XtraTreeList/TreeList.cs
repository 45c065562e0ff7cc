// Replacement for DevExpress's TreeList, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// A tree whose nodes carry one value per column, shown on a tree view: the first column as
	/// the node's text, each further column as a fixed-width cell at the right of its row. A
	/// column is added for each value a node is given. Changes between BeginUpdate/EndUpdate,
	/// BeginUnboundLoad/EndUnboundLoad or BeginSort/EndSort are shown once at the end; EndSort
	/// also sorts every level of the tree on the first column, asking
	/// <see cref="CompareNodeValues"/> for each pair.
	/// </summary>
	public class TreeList : Control, ISupportInitialize
	{
		private const int ColumnWidth = 90;

		private readonly TreeView _view = new TreeView { Dock = DockStyle.Fill, DrawMode = TreeViewDrawMode.OwnerDrawText, HideSelection = false, ShowLines = false, FullRowSelect = true };
		private readonly List<TreeListColumn> _columns = new List<TreeListColumn>();
		private TreeListNode _focusedNode;
		private int _lockCount;
		private bool _filling;

		public TreeList()
		{
			Nodes = new TreeListNodes(this, null);
			_view.DrawNode += View_DrawNode;
			_view.AfterExpand += (sender, e) => { if (!_filling) ((TreeListNode)e.Node.Tag).SetExpandedOnly(true); };
			_view.AfterCollapse += (sender, e) => { if (!_filling) ((TreeListNode)e.Node.Tag).SetExpandedOnly(false); };
			_view.AfterSelect += (sender, e) => { if (!_filling) _focusedNode = (TreeListNode)e.Node.Tag; };
			_view.MouseDown += (sender, e) => OnMouseDown(e);
			Controls.Add(_view);
		}

		public event CompareNodeValuesEventHandler CompareNodeValues;
		public event GetSelectImageEventHandler GetSelectImage;
		public event GetCustomNodeCellStyleEventHandler NodeCellStyle;

		public TreeListNodes Nodes { get; }
		public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
		public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

		/// <summary>
		/// Gets or sets the images that <see cref="GetSelectImage"/> picks from.
		/// </summary>
		public ImageList SelectImageList
		{
			get { return _view.ImageList; }
			set { _view.ImageList = value; }
		}

		public TreeListNode FocusedNode
		{
			get { return _focusedNode; }
			set
			{
				_focusedNode = value;
				if (value?.ViewNode?.TreeView == _view)
					_view.SelectedNode = value.ViewNode;
			}
		}

		/// <summary>
		/// Gets the selected nodes: the focused node, if any.
		/// </summary>
		public IList<TreeListNode> Selection
		{
			get { return _focusedNode == null ? new TreeListNode[0] : new[] { _focusedNode }; }
		}

		/// <summary>
		/// Gets or sets the index, among the nodes on show, of the one at the top of the view.
		/// </summary>
		public int TopVisibleNodeIndex
		{
			get
			{
				int index = 0;
				for (TreeNode node = FirstViewNode(); node != null && node != _view.TopNode; node = node.NextVisibleNode)
					index++;
				return index;
			}
			set
			{
				TreeNode node = FirstViewNode();
				for (int i = 0; i < value && node?.NextVisibleNode != null; i++)
					node = node.NextVisibleNode;
				if (node != null)
					_view.TopNode = node;
			}
		}

		/// <summary>
		/// Adds a node with the given column values under the parent (null: at the top level).
		/// </summary>
		public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode)
		{
			return AppendNode(nodeData, parentNode, null);
		}

		public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode, object tag)
		{
			TreeListNode node = (parentNode != null ? parentNode.Nodes : Nodes).Add(nodeData);
			node.Tag = tag;
			Changed();
			return node;
		}

		public void ClearNodes()
		{
			_focusedNode = null;
			Nodes.Clear();
		}

		public void BeginUpdate()
		{
			_lockCount++;
		}

		public void EndUpdate()
		{
			_lockCount--;
			Changed();
		}

		public void BeginUnboundLoad()
		{
			BeginUpdate();
		}

		public void EndUnboundLoad()
		{
			EndUpdate();
		}

		public void BeginSort()
		{
			BeginUpdate();
		}

		public void EndSort()
		{
			if (_columns.Count > 0)
				Nodes.Sort(Compare);
			EndUpdate();
		}

		public void ExpandAll()
		{
			Nodes.SetExpandedAll(true);
			Changed();
		}

		public void CollapseAll()
		{
			Nodes.SetExpandedAll(false);
			Changed();
		}

		public TreeListHitInfo CalcHitInfo(Point point)
		{
			return new TreeListHitInfo(_view.GetNodeAt(point)?.Tag as TreeListNode);
		}

		void ISupportInitialize.BeginInit()
		{
			BeginUpdate();
		}

		void ISupportInitialize.EndInit()
		{
			EndUpdate();
		}

		/// <summary>
		/// Shows the nodes again, unless changes are being batched.
		/// </summary>
		internal void Changed()
		{
			if (_lockCount <= 0)
				Fill();
		}

		private int Compare(TreeListNode node1, TreeListNode node2)
		{
			TreeListColumn column = _columns[0];
			int result = string.Compare(node1.GetDisplayText(0), node2.GetDisplayText(0), System.StringComparison.CurrentCulture);
			CompareNodeValuesEventArgs e = new CompareNodeValuesEventArgs(node1, node2, column, SortOrder.Ascending, result);
			CompareNodeValues?.Invoke(this, e);
			return e.Result;
		}

		private TreeNode FirstViewNode()
		{
			return _view.Nodes.Count > 0 ? _view.Nodes[0] : null;
		}

		/// <summary>
		/// Rebuilds the tree view from the nodes, keeping the focused node and the top row.
		/// </summary>
		private void Fill()
		{
			_filling = true;
			TreeListNode top = _view.TopNode?.Tag as TreeListNode;
			_view.BeginUpdate();
			_view.Nodes.Clear();
			Fill(_view.Nodes, Nodes);
			if (_focusedNode?.ViewNode?.TreeView == _view)
				_view.SelectedNode = _focusedNode.ViewNode;
			if (top?.ViewNode?.TreeView == _view)
				_view.TopNode = top.ViewNode;
			_view.EndUpdate();
			_filling = false;
		}

		private void Fill(TreeNodeCollection viewNodes, TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes)
			{
				while (_columns.Count < node.ValueCount)
					_columns.Add(new TreeListColumn(_columns.Count));
				if (!node.Visible)
					continue;
				GetSelectImageEventArgs e = new GetSelectImageEventArgs(node);
				GetSelectImage?.Invoke(this, e);
				TreeNode viewNode = new TreeNode(node.GetDisplayText(0)) { Tag = node, ImageIndex = e.NodeImageIndex, SelectedImageIndex = e.NodeImageIndex };
				viewNodes.Add(viewNode);
				node.ViewNode = viewNode;
				Fill(viewNode.Nodes, node.Nodes);
				if (node.Expanded)
					viewNode.Expand();
			}
		}

		/// <summary>
		/// Draws a row: the focused row in its appearance's colours, then each column's text in
		/// its cell, aligned as <see cref="NodeCellStyle"/> says.
		/// </summary>
		private void View_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			if (e.Bounds.IsEmpty)
				return;
			TreeListNode node = (TreeListNode)e.Node.Tag;
			bool focused = (e.State & TreeNodeStates.Selected) != 0;
			AppearanceObject row = focused ? Appearance.FocusedRow : Appearance.Row;
			int right = _view.ClientSize.Width;
			Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y, right - e.Bounds.X, e.Bounds.Height);
			Color foreColor = !row.ForeColor.IsEmpty ? row.ForeColor : focused ? SystemColors.HighlightText : ForeColor;
			if (focused)
			{
				using (Brush brush = new SolidBrush(!row.BackColor.IsEmpty ? row.BackColor : SystemColors.Highlight))
					e.Graphics.FillRectangle(brush, bounds);
			}
			for (int c = 0; c < _columns.Count; c++)
			{
				Rectangle cell = c == 0
					? new Rectangle(bounds.X, bounds.Y, bounds.Width - (_columns.Count - 1) * ColumnWidth, bounds.Height)
					: new Rectangle(right - (_columns.Count - c) * ColumnWidth, bounds.Y, ColumnWidth, bounds.Height);
				GetCustomNodeCellStyleEventArgs style = new GetCustomNodeCellStyleEventArgs(node, _columns[c]);
				NodeCellStyle?.Invoke(this, style);
				TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix
					| (style.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
				TextRenderer.DrawText(e.Graphics, node.GetDisplayText(c), _view.Font, cell, foreColor, flags);
			}
		}
	}
}
