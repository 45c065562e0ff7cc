using System.Collections.Generic;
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

		public void AddComponent(QFieldDevComponent component)
		{
			_components.Add(component);
		}

		public void RemoveComponent(QFieldDevComponent component)
		{
			_components.Remove(component);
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
