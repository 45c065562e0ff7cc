// Replaces FarPoint Spread; written from the calls that 007 and 009 make to it.
namespace FarPoint.Win.Spread
{
	public enum PrintType
	{
		CellRange,
	}
}
