using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;

namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// A section printed as a title over a table of text: headings across the page, rows of cells
	/// in columns as wide as their widest text (narrowed to fit the page, where the text wraps and
	/// numbers stay whole),
	/// and pictures scaled to the page's width. Numbers stand at the right of their cells. Rows
	/// that do not fit on a page go on to the next, under the title again.
	/// </summary>
	public class TableReportSection : ReportDocumentSection
	{
		#region variables
		private const float _cPADDING = 4f;
		private static readonly Font _titleFont = new Font(FontFamily.GenericSansSerif, 13f, FontStyle.Bold, GraphicsUnit.Point);
		private static readonly Font _boldFont = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold, GraphicsUnit.Point);
		private static readonly Font _font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Regular, GraphicsUnit.Point);
		private readonly List<string[]> _rows = new List<string[]>();
		private readonly Dictionary<int, Image> _images = new Dictionary<int, Image>();
		private readonly HashSet<int> _headings = new HashSet<int>();
		private readonly HashSet<int> _boldRows = new HashSet<int>();
		private float[] _columnWidths;
		private int _nextRow;
		private int _page;
		#endregion

		public TableReportSection(string title)
		{
			Title = title;
			Monochrome = true;
		}

		#region properties
		public string Title { get; }

		/// <summary>
		/// False to print the headings in colour.
		/// </summary>
		public bool Monochrome { get; set; }

		/// <summary>
		/// True to print the section on landscape pages.
		/// </summary>
		public bool Landscape { get; set; }

		/// <summary>
		/// The rows in order: a heading or a picture is a row of one cell, its text or its
		/// caption.
		/// </summary>
		public IList<string[]> Rows
		{
			get { return _rows.AsReadOnly(); }
		}
		#endregion

		#region building
		public void AddHeading(string text)
		{
			_headings.Add(_rows.Count);
			_boldRows.Add(_rows.Count);
			_rows.Add(new[] { text });
		}

		/// <summary>
		/// A row of cells in bold, naming the columns under it.
		/// </summary>
		public void AddColumnHeadings(params string[] cells)
		{
			_boldRows.Add(_rows.Count);
			_rows.Add(cells);
		}

		public void AddRow(params string[] cells)
		{
			_rows.Add(cells);
		}

		public void AddImage(Image image, string caption)
		{
			_images.Add(_rows.Count, image);
			_rows.Add(new[] { caption });
		}

		/// <summary>
		/// True for a heading or a row of column headings.
		/// </summary>
		public bool IsBold(int row)
		{
			return _boldRows.Contains(row);
		}

		/// <summary>
		/// The number as a report shows it: grouped thousands, up to the decimals given.
		/// </summary>
		public static string Format(double value, int decimals)
		{
			return value.ToString("#,##0." + new string('#', decimals), CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// The value as a report shows it: a number to three decimals, with the abbreviation of
		/// its unit where it has one.
		/// </summary>
		public static string Format(QValue value)
		{
			if (value.Type == QValueType.Text || value.Type == QValueType.Boolean || value.IsNull)
			{
				return value.ToString();
			}
			QUnitCategory category = CoreUnitDatabase.GetQUnitCategory(value.Category);
			return Format(value.ToDouble(), 3) + (category == null || category.DefaultQUnit.ID == QUnitID.eDisplay ? string.Empty : " " + category.DefaultQUnit.Abbr);
		}
		#endregion

		#region printing
		public override void BeginSection()
		{
			_nextRow = 0;
			_page = 0;
			_columnWidths = null;
		}

		public override void QueryPageSettings(PageSettings settings)
		{
			settings.Landscape = Landscape;
		}

		public override bool PrintPage(Graphics gfx)
		{
			RectangleF area = gfx.ClipBounds;
			if (_columnWidths == null)
			{
				_columnWidths = MeasureColumns(gfx, area.Width);
			}
			Brush headingBrush = Monochrome ? Brushes.Black : Brushes.DarkBlue;
			string title = _page++ == 0 ? Title : Title + " (continued)";
			gfx.DrawString(title, _titleFont, headingBrush, new RectangleF(area.Left, area.Top, area.Width, area.Height));
			float top = area.Top + gfx.MeasureString(title, _titleFont, (int)area.Width).Height + 2 * _cPADDING;
			float y = top;

			while (_nextRow < _rows.Count)
			{
				// A picture is shrunk to the height left only as the first row of a page.
				float height = RowHeight(gfx, _nextRow, area.Width, y > top ? float.MaxValue : area.Bottom - y);
				if (y + height > area.Bottom && y > top)
				{
					break;
				}
				DrawRow(gfx, _nextRow, new RectangleF(area.Left, y, area.Width, height), headingBrush);
				y += height;
				_nextRow++;
			}
			return _nextRow >= _rows.Count;
		}

		/// <summary>
		/// Each column as wide as its widest cell, the widest columns narrowed to share the page
		/// when together they are wider, though no narrower than their widest number.
		/// </summary>
		private float[] MeasureColumns(Graphics gfx, float pageWidth)
		{
			int columns = _rows.Where((row, index) => !_headings.Contains(index) && !_images.ContainsKey(index)).Select(row => row.Length).DefaultIfEmpty(0).Max();
			float[] widths = new float[columns];
			float[] numberWidths = new float[columns];
			for (int index = 0; index < _rows.Count; index++)
			{
				if (_headings.Contains(index) || _images.ContainsKey(index))
				{
					continue;
				}
				Font font = _boldRows.Contains(index) ? _boldFont : _font;
				for (int column = 0; column < _rows[index].Length; column++)
				{
					string text = _rows[index][column] ?? string.Empty;
					float width = Math.Min(gfx.MeasureString(text, font).Width + 2 * _cPADDING, pageWidth / 2);
					widths[column] = Math.Max(widths[column], width);
					if (IsNumber(column, text))
					{
						numberWidths[column] = Math.Max(numberWidths[column], width);
					}
				}
			}
			float total = widths.Sum();
			if (total > pageWidth)
			{
				float least = numberWidths.Sum();
				float factor = Math.Max(0f, pageWidth - least) / Math.Max(total - least, 1f);
				for (int column = 0; column < columns; column++)
				{
					widths[column] = numberWidths[column] + (widths[column] - numberWidths[column]) * factor;
				}
			}
			return widths;
		}

		/// <summary>
		/// The height of the row: its tallest cell's text wrapped in its column; a picture as tall
		/// as it is at the page's width, or at the height left.
		/// </summary>
		private float RowHeight(Graphics gfx, int index, float width, float heightLeft)
		{
			Image image;
			if (_images.TryGetValue(index, out image))
			{
				float captionHeight = gfx.MeasureString(_rows[index][0], _boldFont).Height + _cPADDING;
				return ImageSize(image, width, heightLeft - captionHeight).Height + captionHeight;
			}
			Font font = _boldRows.Contains(index) ? _boldFont : _font;
			if (_headings.Contains(index))
			{
				return gfx.MeasureString(_rows[index][0], font, (int)width).Height + 2 * _cPADDING;
			}
			float height = font.GetHeight(gfx);
			for (int column = 0; column < _rows[index].Length; column++)
			{
				// Each cell wrapped as DrawRow draws it: in its exact width, in its format.
				string text = _rows[index][column] ?? string.Empty;
				using (StringFormat format = CellFormat(column, text))
				{
					SizeF cell = new SizeF(Math.Max(1f, _columnWidths[column] - 2 * _cPADDING), float.MaxValue);
					height = Math.Max(height, gfx.MeasureString(text, font, cell, format).Height);
				}
			}
			return height + _cPADDING;
		}

		private static SizeF ImageSize(Image image, float width, float heightLeft)
		{
			float scale = Math.Max(0.01f, Math.Min(1f, Math.Min(width / image.Width, heightLeft / image.Height)));
			return new SizeF(image.Width * scale, image.Height * scale);
		}

		private void DrawRow(Graphics gfx, int index, RectangleF bounds, Brush headingBrush)
		{
			Image image;
			if (_images.TryGetValue(index, out image))
			{
				float captionHeight = gfx.MeasureString(_rows[index][0], _boldFont).Height + _cPADDING;
				gfx.DrawString(_rows[index][0], _boldFont, headingBrush, bounds.Location);
				SizeF size = ImageSize(image, bounds.Width, bounds.Height - captionHeight);
				gfx.DrawImage(image, new RectangleF(bounds.Left, bounds.Top + captionHeight, size.Width, size.Height));
				return;
			}
			if (_headings.Contains(index))
			{
				gfx.DrawString(_rows[index][0], _boldFont, headingBrush, new RectangleF(bounds.Left, bounds.Top + _cPADDING, bounds.Width, bounds.Height));
				return;
			}

			Font font = _boldRows.Contains(index) ? _boldFont : _font;
			float x = bounds.Left;
			for (int column = 0; column < _rows[index].Length; column++)
			{
				string text = _rows[index][column] ?? string.Empty;
				using (StringFormat format = CellFormat(column, text))
				{
					gfx.DrawString(text, font, Brushes.Black, new RectangleF(x + _cPADDING, bounds.Top, _columnWidths[column] - 2 * _cPADDING, bounds.Height), format);
				}
				x += _columnWidths[column];
			}
			if (_boldRows.Contains(index))
			{
				gfx.DrawLine(Pens.Black, bounds.Left, bounds.Bottom - 1, x, bounds.Bottom - 1);
			}
		}

		/// <summary>
		/// How a cell's text is laid out: broken at words, a number at the right.
		/// </summary>
		private static StringFormat CellFormat(int column, string text)
		{
			return new StringFormat { Trimming = StringTrimming.Word, Alignment = IsNumber(column, text) ? StringAlignment.Far : StringAlignment.Near };
		}

		/// <summary>
		/// True for a number after the first column, which stands at the right of its cell.
		/// </summary>
		private static bool IsNumber(int column, string text)
		{
			double number;
			return column > 0 && double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number);
		}
		#endregion
	}
}
