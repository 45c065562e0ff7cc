// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.CalcEngine
{
	/// <summary>
	/// A custom name that stands for a block of cells; coordinates are zero-based.
	/// </summary>
	public class RangeExpression : Expression
	{
		public RangeExpression(int row, int column, int rowCount, int columnCount)
		{
			Row = row;
			Column = column;
			RowCount = rowCount;
			ColumnCount = columnCount;
		}

		public int Row { get; }

		public int Column { get; }

		public int RowCount { get; }

		public int ColumnCount { get; }
	}
}
