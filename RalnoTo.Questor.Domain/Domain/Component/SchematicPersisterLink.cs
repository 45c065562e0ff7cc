using System.Drawing;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A link between two components' nodes on the schematic, and its label, as the project file
	/// keeps them.
	/// </summary>
	public class SchematicPersisterLink
	{
		/// <summary>
		/// A link to be filled from a project file.
		/// </summary>
		public SchematicPersisterLink() {}

		/// <summary>
		/// A link whose label is not moved from where it is first put.
		/// </summary>
		public SchematicPersisterLink(string startComponentID, string endComponentID, bool infoBoxPresent)
		{
			StartComponentID = startComponentID;
			EndComponentID = endComponentID;
			InfoBoxPresent = infoBoxPresent;
		}

		/// <summary>
		/// A link whose label stands at that offset.
		/// </summary>
		public SchematicPersisterLink(string startComponentID, string endComponentID, Size infoBoxOffset, bool infoBoxPresent)
			: this(startComponentID, endComponentID, infoBoxPresent)
		{
			InfoBoxOffsetX = infoBoxOffset.Width;
			InfoBoxOffsetY = infoBoxOffset.Height;
		}

		public string StartComponentID { get; set; }

		public string EndComponentID { get; set; }

		public int InfoBoxOffsetX { get; set; }

		public int InfoBoxOffsetY { get; set; }

		public bool InfoBoxPresent { get; set; }
	}
}
