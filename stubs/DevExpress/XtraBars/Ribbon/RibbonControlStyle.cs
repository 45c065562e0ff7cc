// Replacement for DevExpress's RibbonControlStyle, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraBars.Ribbon
{
	/// <summary>
	/// The look of a ribbon.
	/// </summary>
	public enum RibbonControlStyle
	{
		Default,
		Office365
	}
}
