using System.Collections;
using System.Collections.Generic;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// Nodes kept in the order of their IDs; looked up by ID or by position.
	/// </summary>
	public class NodeList : IEnumerable<Node>
	{
		private readonly SortedList<int, Node> _nodes = new SortedList<int, Node>();

		public int Count
		{
			get { return _nodes.Count; }
		}

		/// <summary>
		/// The node with the given ID.
		/// </summary>
		public Node this[int id]
		{
			get { return _nodes[id]; }
		}

		/// <summary>
		/// The node at the given position, counting from 0 in order of ID.
		/// </summary>
		public Node GetByIndex(int index)
		{
			return _nodes.Values[index];
		}

		internal void Add(Node node)
		{
			_nodes[node.ID] = node;
		}

		internal bool Remove(Node node)
		{
			return _nodes.Remove(node.ID);
		}

		internal bool Contains(Node node)
		{
			Node found;
			return _nodes.TryGetValue(node.ID, out found) && found == node;
		}

		internal void Clear()
		{
			_nodes.Clear();
		}

		public IEnumerator<Node> GetEnumerator()
		{
			return _nodes.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
