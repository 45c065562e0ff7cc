// Replaces FarPoint Spread; written from the calls that 007 and 009 make to it.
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
