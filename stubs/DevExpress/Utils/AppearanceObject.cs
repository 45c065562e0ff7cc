// Replacement for DevExpress's AppearanceObject, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Drawing;

namespace DevExpress.Utils
{
	/// <summary>
	/// Colours, font and text layout of one part of a control.
	/// </summary>
	public class AppearanceObject
	{
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Font Font { get; set; }
		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();
	}
}
