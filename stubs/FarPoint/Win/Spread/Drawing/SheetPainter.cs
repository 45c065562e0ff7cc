// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.Drawing
{
	/// <summary>
	/// Draws a sheet's visible rows and columns from the top-left corner: each cell's text, as its
	/// cell type formats it, in the colours, font and alignment of its named style or its own
	/// settings, its border, and grid lines unless the sheet turns them off.
	/// </summary>
	internal static class SheetPainter
	{
		public static Size GetSize(SheetView sheet)
		{
			float width = 0;
			float height = 0;
			for (int column = 0; column < sheet.ColumnCount; column++)
			{
				width += sheet.Columns[column].Visible ? sheet.Columns[column].Width : 0;
			}
			for (int row = 0; row < sheet.RowCount; row++)
			{
				height += sheet.Rows[row].Visible ? sheet.Rows[row].Height : 0;
			}
			return new Size((int)width, (int)height);
		}

		/// <summary>
		/// The cell at the point, measured from the sheet's top-left corner; false when the point
		/// is beside every cell.
		/// </summary>
		public static bool HitTest(SheetView sheet, Point point, out int row, out int column)
		{
			row = Find(point.Y, sheet.RowCount, index => sheet.Rows[index].Visible ? sheet.Rows[index].Height : 0);
			column = Find(point.X, sheet.ColumnCount, index => sheet.Columns[index].Visible ? sheet.Columns[index].Width : 0);
			return row >= 0 && column >= 0;
		}

		/// <summary>
		/// Where the cell is drawn, measured from the sheet's top-left corner.
		/// </summary>
		public static Rectangle GetCellBounds(SheetView sheet, int row, int column)
		{
			float top = 0;
			float left = 0;
			for (int index = 0; index < row; index++)
			{
				top += sheet.Rows[index].Visible ? sheet.Rows[index].Height : 0;
			}
			for (int index = 0; index < column; index++)
			{
				left += sheet.Columns[index].Visible ? sheet.Columns[index].Width : 0;
			}
			return Rectangle.Round(new RectangleF(left, top, sheet.Columns[column].Width, sheet.Rows[row].Height));
		}

		private static int Find(int position, int count, Func<int, float> size)
		{
			float start = 0;
			for (int index = 0; index < count && start <= position; index++)
			{
				float end = start + size(index);
				if (position >= start && position < end)
				{
					return index;
				}
				start = end;
			}
			return -1;
		}

		/// <summary>
		/// Paints the cells that meet the clip rectangle: backgrounds first, then texts, so that a
		/// text spanning several columns stays on top.
		/// </summary>
		public static void Paint(Graphics graphics, SheetView sheet, Rectangle clip, Font defaultFont)
		{
			bool gridLines = sheet.HorizontalGridLine == null || sheet.VerticalGridLine == null;
			ForEachCell(sheet, clip, (row, column, cell, style, bounds) =>
			{
				Color backColor = Pick(cell.BackColor, style.BackColor);
				if (!backColor.IsEmpty)
				{
					using (Brush brush = new SolidBrush(backColor))
					{
						graphics.FillRectangle(brush, bounds);
					}
				}
				if (gridLines)
				{
					graphics.DrawRectangle(Pens.LightGray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
				}
				PaintBorder(graphics, cell.Border ?? style.Border, bounds);
				if (row == sheet.ActiveRow && column == sheet.ActiveColumn)
				{
					graphics.DrawRectangle(Pens.Black, bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - 2);
				}
			});
			ForEachCell(sheet, clip, (row, column, cell, style, bounds) => PaintText(graphics, sheet, row, cell, style, bounds, defaultFont));
		}

		private static void ForEachCell(SheetView sheet, Rectangle clip, Action<int, int, Cell, NamedStyle, RectangleF> paint)
		{
			float top = 0;
			for (int row = 0; row < sheet.RowCount && top < clip.Bottom; row++)
			{
				float height = sheet.Rows[row].Visible ? sheet.Rows[row].Height : 0;
				float left = 0;
				for (int column = 0; height > 0 && top + height >= clip.Top && column < sheet.ColumnCount && left < clip.Right; column++)
				{
					float width = sheet.Columns[column].Visible ? sheet.Columns[column].Width : 0;
					if (width > 0 && left + width >= clip.Left)
					{
						Cell cell = sheet.Cells[row, column];
						paint(row, column, cell, sheet.FindStyle(cell.StyleName) ?? sheet.DefaultStyle, new RectangleF(left, top, width, height));
					}
					left += width;
				}
				top += height;
			}
		}

		private static void PaintText(Graphics graphics, SheetView sheet, int row, Cell cell, NamedStyle style, RectangleF bounds, Font defaultFont)
		{
			string text = cell.ShownText;
			if (text.Length == 0)
			{
				return;
			}
			CellHorizontalAlignment alignment = cell.HorizontalAlignment != CellHorizontalAlignment.General ? cell.HorizontalAlignment : style.HorizontalAlignment;
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
			if (alignment == CellHorizontalAlignment.Center)
			{
				flags |= TextFormatFlags.HorizontalCenter;
			}
			else if (alignment == CellHorizontalAlignment.Right || (alignment == CellHorizontalAlignment.General && CalcEngine.Evaluator.Normalise(cell.Value) is double))
			{
				flags |= TextFormatFlags.Right;
			}
			float width = bounds.Width;
			int last = cell.Column.Index + cell.ColumnSpan;
			// Where the workbook allows it, left-aligned text runs on over the empty cells to its right.
			while (sheet.Owner != null && sheet.Owner.AllowCellOverflow && (flags & TextFormatFlags.Right) == 0 && (flags & TextFormatFlags.HorizontalCenter) == 0
				&& last < sheet.ColumnCount && sheet.Cells[row, last].ShownText.Length == 0)
			{
				last++;
			}
			for (int next = cell.Column.Index + 1; next < last; next++)
			{
				width += sheet.Columns[next].Visible ? sheet.Columns[next].Width : 0;
			}
			Rectangle textBounds = Rectangle.Round(new RectangleF(bounds.X + 2 + style.TextIndent, bounds.Y, width - 4 - style.TextIndent, bounds.Height));
			Color foreColor = Pick(cell.ForeColor, style.ForeColor);
			TextRenderer.DrawText(graphics, text, cell.Font ?? style.Font ?? defaultFont, textBounds, foreColor.IsEmpty ? Color.Black : foreColor, flags);
		}

		private static void PaintBorder(Graphics graphics, LineBorder border, RectangleF bounds)
		{
			if (border == null || border.Thickness <= 0)
			{
				return;
			}
			using (Pen pen = new Pen(border.Color, border.Thickness))
			{
				if (border.Left) graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
				if (border.Top) graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
				if (border.Right) graphics.DrawLine(pen, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
				if (border.Bottom) graphics.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
			}
		}

		private static Color Pick(Color own, Color fromStyle) => own.IsEmpty ? fromStyle : own;
	}
}
