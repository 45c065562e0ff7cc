// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// The columns of a sheet.
	/// </summary>
	public class Columns
	{
		private readonly SheetView _sheet;

		internal Columns(SheetView sheet)
		{
			_sheet = sheet;
		}

		public Column this[int column] => new Column(_sheet, column, column);

		public Column this[int column, int column2] => new Column(_sheet, column, column2);

		public int Count => _sheet.ColumnCount;
	}
}
