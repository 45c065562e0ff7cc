// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// The direction of SheetView.FillRange; the sheets fill to the right only.
	/// </summary>
	public enum FillDirection
	{
		Right,
	}
}
