using System.Drawing;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// An annotation placed on the schematic itself. Its <see cref="InfoBox.Offset"/> is its place
	/// on the schematic. Hiding all info boxes leaves annotations shown.
	/// </summary>
	public class CanvasInfoBox : InfoBox
	{
		internal CanvasInfoBox(int id)
		{
			ID = id;
		}

		/// <summary>
		/// Identifies the annotation on its schematic.
		/// </summary>
		public int ID { get; }

		internal override Point Anchor
		{
			get { return Point.Empty; }
		}

		internal override bool HasLeader
		{
			get { return false; }
		}
	}
}
