// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// General puts text on the left and numbers on the right.
	/// </summary>
	public enum CellHorizontalAlignment
	{
		General,
		Center,
		Right,
	}
}
