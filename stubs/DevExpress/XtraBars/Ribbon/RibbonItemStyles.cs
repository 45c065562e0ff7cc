// Replacement for DevExpress's RibbonItemStyles, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraBars.Ribbon
{
	/// <summary>
	/// How an item is laid out in a ribbon group.
	/// </summary>
	public enum RibbonItemStyles
	{
		Default,
		Large
	}
}
