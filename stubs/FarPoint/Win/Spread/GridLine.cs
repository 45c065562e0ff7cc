// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// How the grid lines between cells are drawn.
	/// </summary>
	public class GridLine
	{
		public GridLine(GridLineType type)
		{
			Type = type;
		}

		public GridLineType Type { get; }
	}
}
