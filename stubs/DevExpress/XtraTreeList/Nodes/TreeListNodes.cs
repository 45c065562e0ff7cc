// Replacement for DevExpress's TreeListNodes, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>
	/// The child nodes of a tree list node, or the top-level nodes of a tree list, in order.
	/// </summary>
	public class TreeListNodes : IEnumerable<TreeListNode>
	{
		private readonly TreeList _treeList;
		private readonly TreeListNode _parentNode;
		private List<TreeListNode> _nodes = new List<TreeListNode>();

		internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
		{
			_treeList = treeList;
			_parentNode = parentNode;
		}

		public int Count
		{
			get { return _nodes.Count; }
		}

		/// <summary>
		/// Gets the first node, or null if there is none.
		/// </summary>
		public TreeListNode FirstNode
		{
			get { return _nodes.FirstOrDefault(); }
		}

		internal TreeListNode Add(object[] values)
		{
			TreeListNode node = new TreeListNode(_treeList, _parentNode, values);
			_nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Removes a node of the tree list, with the nodes below it, wherever it stands.
		/// </summary>
		public void Remove(TreeListNode node)
		{
			TreeListNodes owner = node.ParentNode != null ? node.ParentNode.Nodes : _treeList.Nodes;
			if (owner._nodes.Remove(node))
				_treeList.Changed();
		}

		public void Clear()
		{
			_nodes.Clear();
			_treeList.Changed();
		}

		internal void SetExpandedAll(bool expanded)
		{
			foreach (TreeListNode node in _nodes)
				node.SetExpandedAll(expanded);
		}

		/// <summary>
		/// Sorts these nodes and, in turn, the nodes below each; nodes that compare equal keep
		/// their order.
		/// </summary>
		internal void Sort(Comparison<TreeListNode> comparison)
		{
			_nodes = _nodes.OrderBy(n => n, Comparer<TreeListNode>.Create(comparison)).ToList();
			foreach (TreeListNode node in _nodes)
				node.Nodes.Sort(comparison);
		}

		public IEnumerator<TreeListNode> GetEnumerator()
		{
			return _nodes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
