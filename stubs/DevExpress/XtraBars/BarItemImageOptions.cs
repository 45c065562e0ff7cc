// Replacement for DevExpress's BarItemImageOptions, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// The images of a bar item: small for menus and toolbars, large for ribbon groups.
	/// </summary>
	public class BarItemImageOptions
	{
		public Image Image { get; set; }
		public Image LargeImage { get; set; }
		public SvgImage SvgImage { get; set; }
	}
}
