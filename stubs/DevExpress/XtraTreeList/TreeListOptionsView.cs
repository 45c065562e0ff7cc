// Replacement for DevExpress's TreeListOptionsView, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// Display settings of a tree list, kept as set.
	/// </summary>
	public class TreeListOptionsView
	{
		public bool EnableAppearanceEvenRow { get; set; }
		public bool EnableAppearanceOddRow { get; set; }
		public DrawFocusRectStyle FocusRectStyle { get; set; }
		public bool ShowHorzLines { get; set; }
		public bool ShowIndicator { get; set; }
	}
}
