using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// A node of a tree whose children are held by their keys; each node holds one item.
	/// </summary>
	/// <typeparam name="TKey">The key of a node among its parent's children.</typeparam>
	/// <typeparam name="TItem">The item a node holds.</typeparam>
	/// <typeparam name="TNode">The node type itself.</typeparam>
	public class TreeDictionaryNode<TKey, TItem, TNode>
		where TNode : TreeDictionaryNode<TKey, TItem, TNode>, new()
	{
		private readonly Dictionary<TKey, TNode> _children = new Dictionary<TKey, TNode>();
		private TNode _parent;

		public TreeDictionaryNode()
		{
		}

		public TreeDictionaryNode(TKey key, TItem value)
		{
			Key = key;
			Value = value;
		}

		public TKey Key { get; private set; }

		public TItem Value { get; private set; }

		/// <summary>
		/// The topmost node of the tree this node is in.
		/// </summary>
		public TNode Root
		{
			get { return _parent == null ? (TNode)this : _parent.Root; }
		}

		/// <summary>
		/// The keys from below the root down to this node; the root's path is empty.
		/// </summary>
		public TreeDictionaryKeyPath<TKey> Path
		{
			get
			{
				List<TKey> parts = new List<TKey>();
				for (TNode node = (TNode)this; node._parent != null; node = node._parent)
				{
					parts.Insert(0, node.Key);
				}
				return new TreeDictionaryKeyPath<TKey>(parts);
			}
		}

		public TNode this[TKey key]
		{
			get { return _children[key]; }
		}

		/// <summary>
		/// The node at the path below this node; a path that leads nowhere is refused.
		/// </summary>
		public TNode this[TreeDictionaryKeyPath<TKey> path]
		{
			get
			{
				TNode node = (TNode)this;
				foreach (TKey part in path.Parts)
				{
					node = node[part];
				}
				return node;
			}
		}

		public bool Contains(TKey key)
		{
			return _children.ContainsKey(key);
		}

		public bool Contains(TreeDictionaryKeyPath<TKey> path)
		{
			TNode node = (TNode)this;
			foreach (TKey part in path.Parts)
			{
				if (!node._children.TryGetValue(part, out node))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Adds the node as a child under its own key; a key already taken is refused.
		/// </summary>
		public TNode Add(TNode child)
		{
			child._parent = (TNode)this;
			_children.Add(child.Key, child);
			return child;
		}

		/// <summary>
		/// Adds a child node holding the item under the key; a key already taken is refused.
		/// </summary>
		public TNode Add(TKey key, TItem item)
		{
			TNode child = new TNode();
			child.Key = key;
			child.Value = item;
			child._parent = (TNode)this;
			_children.Add(key, child);
			return child;
		}
	}
}
