// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System.Drawing;

namespace FarPoint.Win
{
	/// <summary>
	/// An image drawn in a cell.
	/// </summary>
	public class Picture
	{
		public Picture(Image image)
		{
			Image = image;
		}

		public Image Image { get; }
	}
}
