// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using FarPoint.Win.Spread;

namespace FarPoint.CalcEngine
{
	/// <summary>
	/// A block of cells on a sheet as a function receives it unevaluated; GetValue takes absolute
	/// sheet coordinates.
	/// </summary>
	public class CalcReference
	{
		private readonly SheetView _sheet;

		internal CalcReference(SheetView sheet, int row, int column, int rowCount, int columnCount)
		{
			_sheet = sheet;
			Row = row;
			Column = column;
			RowCount = rowCount;
			ColumnCount = columnCount;
		}

		public int Row { get; }

		public int Column { get; }

		public int RowCount { get; }

		public int ColumnCount { get; }

		internal SheetView Sheet => _sheet;

		public object GetValue(int row, int column) => _sheet.Evaluator.GetCellValue(row, column);

		public bool[] GetRowVisibles()
		{
			bool[] visibles = new bool[RowCount];
			for (int i = 0; i < RowCount; i++)
			{
				visibles[i] = _sheet.Rows[Row + i].Visible;
			}
			return visibles;
		}
	}
}
