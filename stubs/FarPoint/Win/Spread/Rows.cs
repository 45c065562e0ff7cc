// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// The rows of a sheet.
	/// </summary>
	public class Rows
	{
		private readonly SheetView _sheet;

		internal Rows(SheetView sheet)
		{
			_sheet = sheet;
		}

		public Row this[int row] => new Row(_sheet, row, row);

		public Row this[int row, int row2] => new Row(_sheet, row, row2);
	}
}
