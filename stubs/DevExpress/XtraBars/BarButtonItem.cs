// Replacement for DevExpress's BarButtonItem, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// A bar item that raises <see cref="ItemClick"/> when clicked.
	/// </summary>
	public class BarButtonItem : BarItem
	{
		public event ItemClickEventHandler ItemClick;

		public object Tag { get; set; }
		public bool AllowRightClickInMenu { get; set; }

		protected override ToolStripItem NewView(bool inMenu)
		{
			ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			view.Click += (sender, e) => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
			return view;
		}
	}
}
