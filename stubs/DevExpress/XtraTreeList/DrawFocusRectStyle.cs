// Replacement for DevExpress's DrawFocusRectStyle, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// How a tree list marks its focused cell.
	/// </summary>
	public enum DrawFocusRectStyle
	{
		Default,
		None
	}
}
