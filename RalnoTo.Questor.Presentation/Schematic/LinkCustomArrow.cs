using System.Drawing;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// An arrow drawn along a <see cref="LinkConnection"/>, pointing from <see cref="From"/> to
	/// <see cref="To"/>, with an optional label beside it.
	/// </summary>
	public class LinkCustomArrow
	{
		public LinkCustomArrow()
		{
			Colour = Color.Black;
		}

		public Node From { get; set; }

		public Node To { get; set; }

		public Color Colour { get; set; }

		/// <summary>
		/// Text drawn beside the arrow; null draws none.
		/// </summary>
		public string Label { get; set; }

		/// <summary>
		/// Whatever the owner of the schematic keeps with the arrow.
		/// </summary>
		public object Tag { get; set; }
	}
}
