// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// Page margins for printing a sheet.
	/// </summary>
	public class PrintMargin
	{
		public PrintMargin(int top, int bottom, int left, int right, int header, int footer)
		{
			Top = top;
			Bottom = bottom;
			Left = left;
			Right = right;
			Header = header;
			Footer = footer;
		}

		public int Top { get; }

		public int Bottom { get; }

		public int Left { get; }

		public int Right { get; }

		public int Header { get; }

		public int Footer { get; }
	}
}
