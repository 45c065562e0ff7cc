// Replacement for DevExpress's TreeListNode, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>
	/// A row of a tree list: one value per column, child nodes, and its expanded and visible
	/// state. Each change redraws the tree list unless it is between Begin and End calls.
	/// </summary>
	public class TreeListNode
	{
		private readonly List<object> _values;
		private bool _expanded;
		private bool _visible = true;

		internal TreeListNode(TreeList treeList, TreeListNode parentNode, object[] values)
		{
			TreeList = treeList;
			ParentNode = parentNode;
			_values = new List<object>(values ?? new object[0]);
			Nodes = new TreeListNodes(treeList, this);
		}

		public TreeList TreeList { get; }

		/// <summary>
		/// Gets the parent node, or null for a top-level node.
		/// </summary>
		public TreeListNode ParentNode { get; }

		public TreeListNodes Nodes { get; }
		public object Tag { get; set; }

		/// <summary>
		/// Gets the depth of the node: 0 for a top-level node.
		/// </summary>
		public int Level
		{
			get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
		}

		public bool Expanded
		{
			get { return _expanded; }
			set { _expanded = value; TreeList.Changed(); }
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; TreeList.Changed(); }
		}

		/// <summary>
		/// The tree view node now showing this node, if any.
		/// </summary>
		internal TreeNode ViewNode { get; set; }

		internal int ValueCount
		{
			get { return _values.Count; }
		}

		public void SetValue(int columnIndex, object value)
		{
			while (_values.Count <= columnIndex)
				_values.Add(null);
			_values[columnIndex] = value;
			TreeList.Changed();
		}

		internal object GetValue(int columnIndex)
		{
			return columnIndex < _values.Count ? _values[columnIndex] : null;
		}

		/// <summary>
		/// Gets the text of the node's value in a column; empty where it has none.
		/// </summary>
		public string GetDisplayText(int columnIndex)
		{
			return Convert.ToString(GetValue(columnIndex)) ?? string.Empty;
		}

		/// <summary>
		/// Expands this node and all nodes below it.
		/// </summary>
		public void ExpandAll()
		{
			SetExpandedAll(true);
			TreeList.Changed();
		}

		/// <summary>
		/// Records an expand or collapse made by the user in the view.
		/// </summary>
		internal void SetExpandedOnly(bool expanded)
		{
			_expanded = expanded;
		}

		internal void SetExpandedAll(bool expanded)
		{
			_expanded = expanded;
			Nodes.SetExpandedAll(expanded);
		}
	}
}
