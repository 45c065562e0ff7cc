using System.Collections.Generic;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The nodes of a schematic by the ID of their component, and whether its labels are hidden.
	/// </summary>
	public class SchematicPersisterElementList
	{
		private readonly Dictionary<string, SchematicPersisterElement> _elements = new Dictionary<string, SchematicPersisterElement>();

		public bool HideLabels { get; set; }

		public Dictionary<string, SchematicPersisterElement> SchematicElements
		{
			get { return _elements; }
		}

		/// <summary>
		/// Keeps the element of the component, replacing one it had.
		/// </summary>
		public void Add(string componentID, SchematicPersisterElement element)
		{
			_elements[componentID] = element;
		}
	}
}
