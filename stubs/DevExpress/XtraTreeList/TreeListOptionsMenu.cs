// Replacement for DevExpress's TreeListOptionsMenu, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// Built-in menu settings of a tree list, kept as set; this tree list has no built-in menus.
	/// </summary>
	public class TreeListOptionsMenu
	{
		public bool EnableNodeMenu { get; set; }
		public bool ShowAutoFilterRowItem { get; set; }
		public bool ShowExpandCollapseItems { get; set; }
	}
}
