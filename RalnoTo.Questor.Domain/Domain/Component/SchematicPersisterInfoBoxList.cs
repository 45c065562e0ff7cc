using System.Collections.Generic;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The annotations of a schematic, in the order they were added.
	/// </summary>
	public class SchematicPersisterInfoBoxList
	{
		private readonly List<SchematicPersisterInfoBox> _infoBoxes = new List<SchematicPersisterInfoBox>();

		public List<SchematicPersisterInfoBox> SchematicInfoBoxes
		{
			get { return _infoBoxes; }
		}

		public void Add(SchematicPersisterInfoBox infoBox)
		{
			_infoBoxes.Add(infoBox);
		}
	}
}
