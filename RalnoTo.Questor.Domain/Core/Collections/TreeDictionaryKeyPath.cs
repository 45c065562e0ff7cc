using System.Collections.Generic;
using System.Linq;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The path of a node in a tree of keyed nodes: the keys from below the root down to the node.
	/// </summary>
	public class TreeDictionaryKeyPath<TKey>
	{
		private readonly TKey[] _parts;

		public TreeDictionaryKeyPath(IEnumerable<TKey> parts)
		{
			_parts = parts.ToArray();
		}

		public IEnumerable<TKey> Parts
		{
			get { return _parts; }
		}

		/// <summary>
		/// True when this path begins with every key of the other path, in order.
		/// </summary>
		public bool StartsWith(TreeDictionaryKeyPath<TKey> other)
		{
			return other._parts.Length <= _parts.Length && other._parts.SequenceEqual(_parts.Take(other._parts.Length));
		}
	}
}
