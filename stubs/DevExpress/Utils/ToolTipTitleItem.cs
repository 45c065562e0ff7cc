// Replacement for DevExpress's ToolTipTitleItem, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.Utils
{
	/// <summary>
	/// The title line of a <see cref="SuperToolTip"/>.
	/// </summary>
	public class ToolTipTitleItem : ToolTipItem
	{
	}
}
