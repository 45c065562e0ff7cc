// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System.Drawing;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
	/// <summary>
	/// A set of cell settings that cells take by naming it in their StyleName.
	/// </summary>
	public class NamedStyle
	{
		public NamedStyle()
		{
		}

		public NamedStyle(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public BaseCellType CellType { get; set; }

		public Color BackColor { get; set; }

		public Color ForeColor { get; set; }

		public LineBorder Border { get; set; }

		public bool Locked { get; set; }

		public Font Font { get; set; }

		public CellHorizontalAlignment HorizontalAlignment { get; set; }

		public int TextIndent { get; set; }

		/// <summary>
		/// Takes every setting of another style, its name included.
		/// </summary>
		public void CopyFrom(NamedStyle style)
		{
			Name = style.Name;
			CellType = style.CellType;
			BackColor = style.BackColor;
			ForeColor = style.ForeColor;
			Border = style.Border;
			Locked = style.Locked;
			Font = style.Font;
			HorizontalAlignment = style.HorizontalAlignment;
			TextIndent = style.TextIndent;
		}
	}
}
