// Replaces FarPoint Spread; written from the calls that 007 and 009 make to it.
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
