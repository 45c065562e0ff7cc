using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core.Reporting;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A report section of yearly tables, on landscape pages: for each table a heading with its
	/// name, a line for each year with the value of each of its rows, and their totals.
	/// </summary>
	public class YearlyValueTableReportSection : TableReportSection
	{
		public YearlyValueTableReportSection(string title, bool monochrome, params YearlyValueTable[] tables)
			: base(title)
		{
			Monochrome = monochrome;
			Landscape = true;
			foreach (YearlyValueTable table in tables)
			{
				AddHeading(table.Name);
				AddColumnHeadings(new[] { "Year" }.Concat(table.Rows).ToArray());
				for (int year = 1; year <= table.Years; year++)
				{
					AddRow(new[] { year.ToString(CultureInfo.CurrentCulture) }.Concat(table.Rows.Select(row => Format(table[row, year], 2))).ToArray());
				}
				AddColumnHeadings(new[] { "Total" }.Concat(table.Rows.Select(row => Format(table.Total(row), 2))).ToArray());
			}
		}
	}
}
