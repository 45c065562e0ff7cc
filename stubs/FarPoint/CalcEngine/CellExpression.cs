// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.CalcEngine
{
	/// <summary>
	/// A custom name that stands for one cell; coordinates are zero-based.
	/// </summary>
	public class CellExpression : Expression
	{
		public CellExpression(int row, int column)
		{
			Row = row;
			Column = column;
		}

		public int Row { get; }

		public int Column { get; }
	}
}
