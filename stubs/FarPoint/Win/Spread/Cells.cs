// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using FarPoint.CalcEngine;

namespace FarPoint.Win.Spread
{
	/// <summary>
	/// The cells of a sheet, by position, by block or by custom name.
	/// </summary>
	public class Cells
	{
		private readonly SheetView _sheet;

		internal Cells(SheetView sheet)
		{
			_sheet = sheet;
		}

		public Cell this[int row, int column] => new Cell(_sheet, row, column, row, column);

		public Cell this[int row, int column, int row2, int column2] => new Cell(_sheet, row, column, row2, column2);

		/// <summary>
		/// The cell or block that a custom name stands for; null for an unknown name.
		/// </summary>
		public Cell this[string name]
		{
			get
			{
				Expression expression = _sheet.GetCustomName(name);
				CellExpression cell = expression as CellExpression;
				if (cell != null)
				{
					return this[cell.Row, cell.Column];
				}
				RangeExpression range = expression as RangeExpression;
				return range == null ? null : this[range.Row, range.Column, range.Row + range.RowCount - 1, range.Column + range.ColumnCount - 1];
			}
		}
	}
}
