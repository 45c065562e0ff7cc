// Replacement for DevExpress's TreeListOptionsBehavior, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// Behaviour settings of a tree list, kept as set; this tree list never edits cells.
	/// </summary>
	public class TreeListOptionsBehavior
	{
		public bool Editable { get; set; }
	}
}
