using System.Collections;
using System.Collections.Generic;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The neighbours linked at one end of a component, in the order they were linked. Reading
	/// past the end gives null rather than an error.
	/// </summary>
	public class ComponentLinkList : IEnumerable<QFieldDevComponent>
	{
		private readonly List<QFieldDevComponent> _components = new List<QFieldDevComponent>();

		public int Count
		{
			get { return _components.Count; }
		}

		public QFieldDevComponent this[int index]
		{
			get { return index >= 0 && index < _components.Count ? _components[index] : null; }
		}

		/// <summary>
		/// Adds the neighbour unless it is linked already.
		/// </summary>
		internal void Add(QFieldDevComponent component)
		{
			if (!_components.Contains(component))
			{
				_components.Add(component);
			}
		}

		internal void Remove(QFieldDevComponent component)
		{
			_components.Remove(component);
		}

		public IEnumerator<QFieldDevComponent> GetEnumerator()
		{
			return _components.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
