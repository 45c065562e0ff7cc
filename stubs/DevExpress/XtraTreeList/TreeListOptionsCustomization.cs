// Replacement for DevExpress's TreeListOptionsCustomization, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// Customization settings of a tree list, kept as set; this tree list has no filter.
	/// </summary>
	public class TreeListOptionsCustomization
	{
		public bool AllowFilter { get; set; }
	}
}
