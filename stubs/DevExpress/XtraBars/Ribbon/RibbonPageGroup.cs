// Replacement for DevExpress's RibbonPageGroup, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
	/// <summary>
	/// A captioned group of item buttons on a ribbon page.
	/// </summary>
	public class RibbonPageGroup
	{
		public string Name { get; set; }
		public string Text { get; set; }
		public bool AllowTextClipping { get; set; }
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

		/// <summary>
		/// Creates the control that shows the group: a group box, docked at the left of its page, around a tool strip with a
		/// button for each link.
		/// </summary>
		internal Control CreateView()
		{
			ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false };
			foreach (BarItemLink link in ItemLinks)
				strip.Items.Add(link.Item.CreateView(link, false));
			GroupBox box = new GroupBox { Text = Text, Dock = DockStyle.Left };
			box.Width = strip.PreferredSize.Width + box.Padding.Horizontal + 6;
			box.Controls.Add(strip);
			return box;
		}
	}
}
