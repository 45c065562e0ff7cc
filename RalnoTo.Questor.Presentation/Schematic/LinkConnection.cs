using System.Collections.Generic;
using System.Drawing;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// A link drawn as a line from its start connection point to its end connection point, with an
	/// optional arrowhead at the end node, custom arrows along the line and a label.
	/// </summary>
	public class LinkConnection : Connection
	{
		#region Constructors
		internal LinkConnection(int id, LinkType type, ConnectionPoint start, ConnectionPoint end)
			: base(id, start, end)
		{
			Type = type;
			Color = Color.Black;
			ColorWhenSelected = Color.Red;
			Width = 1;
			WidthWhenSelected = 2;
			DirectionArrowhead = Arrowhead.Large;
			Active = true;
			CustomArrows = new List<LinkCustomArrow>();
		}
		#endregion Constructors

		#region Properties
		public LinkType Type { get; }

		public Color Color { get; set; }

		public Color ColorWhenSelected { get; set; }

		public int Width { get; set; }

		public int WidthWhenSelected { get; set; }

		public Arrowhead DirectionArrowhead { get; set; }

		/// <summary>
		/// An inactive link is drawn but cannot be selected, moved or clicked.
		/// </summary>
		public bool Active { get; set; }

		/// <summary>
		/// Arrows drawn along the line, each pointing from its From node to its To node.
		/// </summary>
		public List<LinkCustomArrow> CustomArrows { get; }

		/// <summary>
		/// The link's label, or null.
		/// </summary>
		public LinkInfoBox InfoBox { get; private set; }
		#endregion Properties

		#region Methods
		/// <summary>
		/// Gives the link a new, empty label and returns it.
		/// </summary>
		public LinkInfoBox AddInfoBox()
		{
			InfoBox = new LinkInfoBox(this);
			return InfoBox;
		}

		public void RemoveInfoBox()
		{
			InfoBox = null;
		}
		#endregion Methods
	}
}
