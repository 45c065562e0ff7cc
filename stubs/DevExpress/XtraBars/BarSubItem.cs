// Replacement for DevExpress's BarSubItem, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// A bar item that drops down a menu of its linked items; <see cref="GetItemData"/> is
	/// raised just before the menu opens.
	/// </summary>
	public class BarSubItem : BarItem
	{
		public event EventHandler GetItemData;

		public BarSubItem()
		{
			ItemLinks.Changed += FillDropDowns;
		}

		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

		/// <summary>
		/// Gets the links as the designer adds them; the same list as <see cref="ItemLinks"/>.
		/// </summary>
		public BarItemLinkCollection LinksPersistInfo
		{
			get { return ItemLinks; }
		}

		public BarItemLink AddItem(BarItem item)
		{
			return ItemLinks.Add(item);
		}

		protected override ToolStripItem NewView(bool inMenu)
		{
			ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			view.DropDownOpening += (sender, e) => GetItemData?.Invoke(this, EventArgs.Empty);
			FillDropDown(view);
			return view;
		}

		private void FillDropDowns()
		{
			foreach (ToolStripDropDownItem view in Views.Where(v => !v.IsDisposed))
				FillDropDown(view);
		}

		private void FillDropDown(ToolStripDropDownItem view)
		{
			foreach (ToolStripItem old in view.DropDownItems.Cast<ToolStripItem>().ToArray())
				old.Dispose();
			view.DropDownItems.Clear();
			foreach (BarItemLink link in ItemLinks)
			{
				if (link.BeginGroup)
					view.DropDownItems.Add(new ToolStripSeparator());
				view.DropDownItems.Add(link.Item.CreateView(link, true));
			}
		}
	}
}
