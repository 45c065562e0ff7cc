using System.Drawing;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The label of a node, anchored to one of its connection points.
	/// </summary>
	public class NodeInfoBox : InfoBox
	{
		internal NodeInfoBox(ConnectionPoint associatedConnectionPoint)
		{
			AssociatedConnectionPoint = associatedConnectionPoint;
		}

		public ConnectionPoint AssociatedConnectionPoint { get; }

		internal override Point Anchor
		{
			get { return AssociatedConnectionPoint.Location; }
		}

		internal override bool HiddenBySchematic
		{
			get
			{
				Schematic owner = AssociatedConnectionPoint.ParentNode.Owner;
				return owner != null && owner.HideAllInfoBoxes;
			}
		}
	}
}
