using System;
using System.Drawing;
using System.Linq;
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
		/// would not fit: each visible cell's text, with the grid. The sheet's frozen columns
		/// print at the left of every page, as they stay in view on screen.
		/// </summary>
		public static void PrintOnSinglePage(Graphics graphics, FpSpread workbook, int sheetIndex, Rectangle bounds)
		{
			SheetView sheet = workbook.Sheets[sheetIndex];
			PrintInfo print = sheet.PrintInfo;
			int[] columns = Enumerable.Range(0, Math.Max(0, Math.Min(sheet.FrozenColumnCount, print.ColStart)))
				.Concat(Enumerable.Range(print.ColStart, print.ColEnd - print.ColStart + 1)).ToArray();
			float width = 0;
			float height = 0;
			foreach (int column in columns)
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
					// A row kept out of view by a height of nothing prints nothing either.
					if (!sheet.Rows[row].Visible || sheet.Rows[row].Height <= 0)
					{
						continue;
					}
					float rowHeight = sheet.Rows[row].Height * scale;
					float x = bounds.Left;
					for (int index = 0; index < columns.Length; index++)
					{
						if (!sheet.Columns[columns[index]].Visible)
						{
							continue;
						}
						float columnWidth = sheet.Columns[columns[index]].Width * scale;
						// A text runs on over the empty cells at its right, as on screen.
						float textWidth = columnWidth;
						for (int next = index + 1; next < columns.Length && string.IsNullOrEmpty(sheet.GetText(row, columns[next])); next++)
						{
							textWidth += sheet.Columns[columns[next]].Visible ? sheet.Columns[columns[next]].Width * scale : 0;
						}
						graphics.DrawRectangle(Pens.LightGray, x, y, columnWidth, rowHeight);
						graphics.DrawString(sheet.GetText(row, columns[index]), font, Brushes.Black, new RectangleF(x, y, textWidth, rowHeight));
						x += columnWidth;
					}
					y += rowHeight;
				}
			}
		}
	}
}
