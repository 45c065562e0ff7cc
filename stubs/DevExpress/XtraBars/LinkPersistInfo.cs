// Replacement for DevExpress's LinkPersistInfo, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraBars
{
	/// <summary>
	/// A designer's record of one link of a sub menu to an item.
	/// </summary>
	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item)
		{
			Item = item;
		}

		internal BarItem Item { get; }
	}
}
