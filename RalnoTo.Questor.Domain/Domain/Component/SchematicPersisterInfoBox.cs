using System.Drawing;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An annotation on the schematic itself, as the project file keeps it.
	/// </summary>
	public class SchematicPersisterInfoBox
	{
		/// <summary>
		/// An annotation to be filled from a project file.
		/// </summary>
		public SchematicPersisterInfoBox() {}

		public SchematicPersisterInfoBox(Size offset, string comment)
		{
			OffsetX = offset.Width;
			OffsetY = offset.Height;
			Comment = comment;
		}

		/// <summary>
		/// Where the annotation stands on the schematic.
		/// </summary>
		public int OffsetX { get; set; }

		public int OffsetY { get; set; }

		/// <summary>
		/// Its text.
		/// </summary>
		public string Comment { get; set; }
	}
}
