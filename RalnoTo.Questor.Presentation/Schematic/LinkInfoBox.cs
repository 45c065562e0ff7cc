using System.Drawing;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The label of a link, anchored to the middle of the line.
	/// </summary>
	public class LinkInfoBox : InfoBox
	{
		private readonly LinkConnection _link;

		internal LinkInfoBox(LinkConnection link)
		{
			_link = link;
		}

		internal override Point Anchor
		{
			get
			{
				Point start = _link.StartConnectionPoint.Location;
				Point end = _link.EndConnectionPoint.Location;
				return new Point((start.X + end.X) / 2, (start.Y + end.Y) / 2);
			}
		}

		internal override bool HiddenBySchematic
		{
			get
			{
				Schematic owner = _link.StartNode.Owner;
				return owner != null && owner.HideAllInfoBoxes;
			}
		}
	}
}
