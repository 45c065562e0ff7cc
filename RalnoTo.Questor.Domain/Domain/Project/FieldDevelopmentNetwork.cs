using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Core.Exceptions;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// Components of a project that are linked to one another, directly or through others.
	/// </summary>
	public class FieldDevelopmentNetwork
	{
		private readonly List<QFieldDevComponent> _components;

		internal FieldDevelopmentNetwork(IEnumerable<QFieldDevComponent> components)
		{
			_components = components.ToList();
		}

		public int ComponentCount
		{
			get { return _components.Count; }
		}

		/// <summary>
		/// The components, each after those linked at its inbound end, so that what flows into a
		/// component is calculated before it.
		/// </summary>
		/// <exception cref="QInvalidNetworkException">The links run round in a circle.</exception>
		public QFieldDevComponent[] ComponentsSorted
		{
			get
			{
				List<QFieldDevComponent> sorted = new List<QFieldDevComponent>();
				List<QFieldDevComponent> left = new List<QFieldDevComponent>(_components);
				while (left.Count > 0)
				{
					QFieldDevComponent next = left.FirstOrDefault(c => !c.InboundLinks.Any(left.Contains));
					if (next == null)
					{
						throw new QInvalidNetworkException("The links between " + string.Join(", ", left.Select(c => c.Alias)) + " run round in a circle.");
					}
					sorted.Add(next);
					left.Remove(next);
				}
				return sorted.ToArray();
			}
		}
	}
}
