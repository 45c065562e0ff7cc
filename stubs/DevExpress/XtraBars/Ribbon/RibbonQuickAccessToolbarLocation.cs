// Replacement for DevExpress's RibbonQuickAccessToolbarLocation, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraBars.Ribbon
{
	/// <summary>
	/// Where the quick access toolbar stands; this ribbon shows it above its pages.
	/// </summary>
	public enum RibbonQuickAccessToolbarLocation
	{
		Above
	}
}
