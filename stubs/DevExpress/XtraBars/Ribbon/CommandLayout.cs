// Replacement for DevExpress's CommandLayout, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraBars.Ribbon
{
	/// <summary>
	/// How a ribbon lays out its commands; this ribbon always uses the classic layout.
	/// </summary>
	public enum CommandLayout
	{
		Classic
	}
}
