// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ClosedXML.Excel;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Excel
{
	/// <summary>
	/// Writes a workbook's sheets to an .xlsx file with ClosedXML: each cell's value (formulas as
	/// their results), note, colours and bold font, the column widths and the hidden rows and
	/// columns.
	/// </summary>
	internal static class ExcelWriter
	{
		public static void Save(FpSpread spread, string fileName)
		{
			if (File.Exists(fileName))
			{
				try
				{
					using (new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
					{
					}
				}
				catch (IOException e)
				{
					throw new ExcelException(ExcelExceptionCode.AlreadyOpen, "The file is open in another program: " + fileName, e);
				}
			}

			using (XLWorkbook workbook = new XLWorkbook())
			{
				HashSet<string> names = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
				for (int i = 0; i < spread.Sheets.Count; i++)
				{
					SheetView sheet = spread.Sheets[i];
					WriteSheet(sheet, workbook.Worksheets.Add(SheetName(sheet.SheetName, i, names)));
				}
				// Written through a stream: the file is an .xlsx workbook whatever its name's
				// extension (the program names its exports .xls).
				using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					workbook.SaveAs(stream);
				}
			}
		}

		private static void WriteSheet(SheetView sheet, IXLWorksheet worksheet)
		{
			foreach (KeyValuePair<long, CellData> entry in sheet.Model.Cells)
			{
				int row = (int)(entry.Key >> 32);
				int column = (int)(uint)entry.Key;
				Cell cell = sheet.Cells[row, column];
				IXLCell target = worksheet.Cell(row + 1, column + 1);
				object value = Evaluator.Normalise(cell.Value);
				if (value is double)
				{
					target.Value = (double)value;
				}
				else if (value is bool)
				{
					target.Value = (bool)value;
				}
				else if (value != null)
				{
					target.Value = value.ToString();
				}
				if (!string.IsNullOrEmpty(cell.Note))
				{
					target.CreateComment().AddText(cell.Note);
				}

				NamedStyle style = sheet.FindStyle(cell.StyleName) ?? new NamedStyle();
				Color backColor = cell.BackColor.IsEmpty ? style.BackColor : cell.BackColor;
				Color foreColor = cell.ForeColor.IsEmpty ? style.ForeColor : cell.ForeColor;
				if (!backColor.IsEmpty)
				{
					target.Style.Fill.BackgroundColor = XLColor.FromColor(backColor);
				}
				if (!foreColor.IsEmpty)
				{
					target.Style.Font.FontColor = XLColor.FromColor(foreColor);
				}
				if ((cell.Font ?? style.Font)?.Bold == true)
				{
					target.Style.Font.Bold = true;
				}
			}

			// Excel measures widths in characters, about 7 pixels each.
			for (int column = 0; column < sheet.ColumnCount; column++)
			{
				worksheet.Column(column + 1).Width = sheet.Columns[column].Width / 7;
				if (!sheet.Columns[column].Visible)
				{
					worksheet.Column(column + 1).Hide();
				}
			}
			for (int row = 0; row < sheet.RowCount; row++)
			{
				if (!sheet.Rows[row].Visible)
				{
					worksheet.Row(row + 1).Hide();
				}
			}
		}

		/// <summary>
		/// Excel wants unique names of at most 31 characters without : \ / ? * [ ].
		/// </summary>
		private static string SheetName(string name, int index, HashSet<string> used)
		{
			string clean = string.IsNullOrWhiteSpace(name) ? "Sheet" + (index + 1) : name;
			foreach (char c in ":\\/?*[]")
			{
				clean = clean.Replace(c, '_');
			}
			clean = clean.Length > 31 ? clean.Substring(0, 31) : clean;
			string candidate = clean;
			for (int n = 2; !used.Add(candidate); n++)
			{
				string suffix = " (" + n + ")";
				candidate = (clean.Length + suffix.Length > 31 ? clean.Substring(0, 31 - suffix.Length) : clean) + suffix;
			}
			return candidate;
		}
	}
}
