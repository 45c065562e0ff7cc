using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// A set of components, in the order they were added.
	/// </summary>
	public class QProject
	{
		private readonly List<QFieldDevComponent> _components = new List<QFieldDevComponent>();

		public QFieldDevComponent[] Components
		{
			get { return _components.ToArray(); }
		}

		public virtual void AddComponent(QFieldDevComponent component)
		{
			_components.Add(component);
		}

		/// <summary>
		/// Removes the component with its links: the components it was linked to no longer have
		/// it among their links.
		/// </summary>
		public void RemoveComponent(QFieldDevComponent component)
		{
			foreach (QFieldDevComponent neighbour in component.InboundLinks.Concat(component.OutboundLinks).ToArray())
			{
				Unlink(component, neighbour);
			}
			_components.Remove(component);
		}

		/// <summary>
		/// Removes every link between the two components. A sub-component is unlinked from the
		/// other end, as it unlinks sub-components only.
		/// </summary>
		protected static void Unlink(QFieldDevComponent one, QFieldDevComponent other)
		{
			if (one is QFieldDevSubComponent)
			{
				other.DetachNeighbourComponent(one);
			}
			else
			{
				one.DetachNeighbourComponent(other);
			}
		}

		public void Clear()
		{
			_components.Clear();
		}

		/// <summary>
		/// The first component of that name, or null.
		/// </summary>
		public QFieldDevComponent FindComponentByName(string name)
		{
			return _components.Find(c => c.Name == name);
		}
	}
}
