using System.Collections.Generic;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The linking components of one kind carried by a link, in the order they were added.
	/// </summary>
	public class LinkComponentList<T> where T : QFieldDevComponent
	{
		private readonly List<T> _components;

		public LinkComponentList()
		{
			_components = new List<T>();
		}

		internal LinkComponentList(IEnumerable<T> components)
		{
			_components = new List<T>(components);
		}

		public IEnumerable<T> Components
		{
			get { return _components.AsReadOnly(); }
		}

		public void Add(T component)
		{
			_components.Add(component);
		}

		public void Remove(T component)
		{
			_components.Remove(component);
		}

		public bool Contains(T component)
		{
			return _components.Contains(component);
		}

		public void Clear()
		{
			_components.Clear();
		}
	}
}
