using System.Drawing;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Where a component's node stands on the schematic, and its info box, as the project file
	/// keeps them.
	/// </summary>
	public class SchematicPersisterElement
	{
		/// <summary>
		/// An element to be filled from a project file.
		/// </summary>
		public SchematicPersisterElement() {}

		/// <summary>
		/// A node without an info box.
		/// </summary>
		public SchematicPersisterElement(Rectangle region, string componentID)
		{
			ComponentID = componentID;
			TopLeftX = region.X;
			TopLeftY = region.Y;
		}

		/// <summary>
		/// A node whose info box stands at that offset from it.
		/// </summary>
		public SchematicPersisterElement(Rectangle region, Size infoBoxOffset, string componentID) : this(region, componentID)
		{
			InfoBoxOffsetX = infoBoxOffset.Width;
			InfoBoxOffsetY = infoBoxOffset.Height;
		}

		public string ComponentID { get; set; }

		public int TopLeftX { get; set; }

		public int TopLeftY { get; set; }

		public int InfoBoxOffsetX { get; set; }

		public int InfoBoxOffsetY { get; set; }

		/// <summary>
		/// Whether the user asked to see the info box.
		/// </summary>
		public bool InfoBoxPresent { get; set; }
	}
}
