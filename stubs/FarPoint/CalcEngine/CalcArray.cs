// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.CalcEngine
{
	/// <summary>
	/// A block of values that a function returns; Row and Column are its origin on the sheet.
	/// </summary>
	public abstract class CalcArray
	{
		public virtual int Row => 0;

		public virtual int Column => 0;

		public abstract int RowCount { get; }

		public abstract int ColumnCount { get; }

		/// <summary>
		/// Reads the value at a position relative to the block.
		/// </summary>
		public abstract object GetValue(int row, int column);
	}
}
