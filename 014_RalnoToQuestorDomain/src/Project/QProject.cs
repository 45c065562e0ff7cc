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

		public IEnumerable<QFieldDevComponent> Components
		{
			get { return _components; }
		}

		public void AddComponent(QFieldDevComponent component)
		{
			_components.Add(component);
		}
	}
}
