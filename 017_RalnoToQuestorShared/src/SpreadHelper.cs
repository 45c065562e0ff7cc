using System;
using System.Drawing;
using FarPoint.Win.Spread;

namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// Builds spreadsheet formula text and writes formulas to cells.
	/// </summary>
	public static class SpreadHelper
	{
		/// <summary>
		/// The formula rounded to that many decimal places; negative places round to tens,
		/// hundreds and so on: Round("A1", -3) rounds 12,345 to 12,000.
		/// </summary>
		public static string Round(string formula, int digits)
		{
			return "ROUND(" + formula + "," + digits + ")";
		}

		public static string RoundUp(string formula, int digits)
		{
			return "ROUNDUP(" + formula + "," + digits + ")";
		}

		public static string RoundDown(string formula, int digits)
		{
			return "ROUNDDOWN(" + formula + "," + digits + ")";
		}

		/// <summary>
		/// Sets the cell's formula; empty text leaves the cell without one.
		/// </summary>
		public static void SetFormula(Cell cell, string formula)
		{
			cell.Formula = formula;
		}

		/// <summary>
		/// Adds the text to the end of the cell's formula.
		/// </summary>
		public static void AppendFormula(Cell cell, string formula)
		{
			cell.Formula = (cell.Formula ?? string.Empty) + formula;
		}

		/// <summary>
		/// Draws the print range of the workbook's sheet into the rectangle, scaled down where it
		/// would not fit: each visible cell's text, with the grid.
		/// </summary>
		public static void PrintOnSinglePage(Graphics graphics, FpSpread workbook, int sheetIndex, Rectangle bounds)
		{
			SheetView sheet = workbook.Sheets[sheetIndex];
			PrintInfo print = sheet.PrintInfo;
			float width = 0;
			float height = 0;
			for (int column = print.ColStart; column <= print.ColEnd; column++)
			{
				width += sheet.Columns[column].Visible ? sheet.Columns[column].Width : 0;
			}
			for (int row = print.RowStart; row <= print.RowEnd; row++)
			{
				height += sheet.Rows[row].Visible ? sheet.Rows[row].Height : 0;
			}
			float scale = Math.Min(1f, Math.Min(bounds.Width / Math.Max(width, 1f), bounds.Height / Math.Max(height, 1f)));
			using (Font font = new Font(FontFamily.GenericSansSerif, 8f * scale))
			{
				float y = bounds.Top;
				for (int row = print.RowStart; row <= print.RowEnd; row++)
				{
					if (!sheet.Rows[row].Visible)
					{
						continue;
					}
					float rowHeight = sheet.Rows[row].Height * scale;
					float x = bounds.Left;
					for (int column = print.ColStart; column <= print.ColEnd; column++)
					{
						if (!sheet.Columns[column].Visible)
						{
							continue;
						}
						float columnWidth = sheet.Columns[column].Width * scale;
						graphics.DrawRectangle(Pens.LightGray, x, y, columnWidth, rowHeight);
						graphics.DrawString(sheet.Cells[row, column].Text, font, Brushes.Black, new RectangleF(x, y, columnWidth, rowHeight));
						x += columnWidth;
					}
					y += rowHeight;
				}
			}
		}
	}
}
