// Replacement for DevExpress's HorzAlignment, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.Utils
{
	/// <summary>
	/// Horizontal alignment of a cell's text.
	/// </summary>
	public enum HorzAlignment
	{
		Default,
		Near,
		Far
	}
}
