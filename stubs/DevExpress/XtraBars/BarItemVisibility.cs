// Replacement for DevExpress's BarItemVisibility, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraBars
{
	/// <summary>
	/// Whether a bar item is shown.
	/// </summary>
	public enum BarItemVisibility
	{
		Always,
		Never
	}
}
