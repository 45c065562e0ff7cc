// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System.Drawing;

namespace FarPoint.Win
{
	/// <summary>
	/// A cell border: its colour, thickness in pixels and which sides it draws.
	/// </summary>
	public class LineBorder
	{
		public LineBorder(Color color, int thickness)
			: this(color, thickness, true, true, true, true)
		{
		}

		public LineBorder(Color color, int thickness, bool left, bool top, bool right, bool bottom)
		{
			Color = color;
			Thickness = thickness;
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public Color Color { get; }

		public int Thickness { get; }

		public bool Left { get; }

		public bool Top { get; }

		public bool Right { get; }

		public bool Bottom { get; }
	}
}
