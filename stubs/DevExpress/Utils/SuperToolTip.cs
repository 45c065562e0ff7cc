// Replacement for DevExpress's SuperToolTip, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Linq;

namespace DevExpress.Utils
{
	/// <summary>
	/// A tooltip made of several lines (a title and text); shown as their texts one per line.
	/// </summary>
	public class SuperToolTip
	{
		public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
		public bool FixedTooltipWidth { get; set; }
		public int MaxWidth { get; set; }

		/// <summary>
		/// Gets the text shown: the items' texts, one per line.
		/// </summary>
		internal string Text
		{
			get { return string.Join("\n", Items.Select(i => i.Text)); }
		}
	}
}
