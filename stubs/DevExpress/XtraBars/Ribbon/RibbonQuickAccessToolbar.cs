// Replacement for DevExpress's RibbonQuickAccessToolbar, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.IO;
using System.Linq;
using System.Text;

namespace DevExpress.XtraBars.Ribbon
{
	/// <summary>
	/// The quick access toolbar of a ribbon.
	/// </summary>
	public class RibbonQuickAccessToolbar
	{
		internal RibbonQuickAccessToolbar(BarItemLinkCollection itemLinks)
		{
			ItemLinks = itemLinks;
		}

		public BarItemLinkCollection ItemLinks { get; }

		/// <summary>
		/// Writes the toolbar's layout to the stream, one line per link: the item's name, a tab
		/// and whether the link is visible. The stream is left open.
		/// </summary>
		public void SaveLayoutToStream(Stream stream)
		{
			using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
			{
				foreach (BarItemLink link in ItemLinks)
					writer.WriteLine(link.Item.Name + "\t" + link.Visible);
			}
		}

		/// <summary>
		/// Reads back a layout that <see cref="SaveLayoutToStream"/> wrote: each link of an item
		/// named there is shown or hidden as it was. The stream is left open.
		/// </summary>
		public void RestoreLayoutFromStream(Stream stream)
		{
			using (StreamReader reader = new StreamReader(stream, new UTF8Encoding(false), false, 1024, true))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] parts = line.Split('\t');
					foreach (BarItemLink link in ItemLinks.Where(l => l.Item.Name == parts[0]))
						link.Visible = bool.Parse(parts[1]);
				}
			}
		}
	}
}
