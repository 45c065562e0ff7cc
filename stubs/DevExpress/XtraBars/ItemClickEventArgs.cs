// Replacement for DevExpress's ItemClickEventArgs and ItemClickEventHandler, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// Handles a click on a bar item.
	/// </summary>
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	/// <summary>
	/// Data of a click on a bar item.
	/// </summary>
	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item)
		{
			Item = item;
		}

		/// <summary>
		/// Gets the item clicked.
		/// </summary>
		public BarItem Item { get; }
	}
}
