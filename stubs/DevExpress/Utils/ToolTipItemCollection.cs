// Replacement for DevExpress's ToolTipItemCollection, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
	/// <summary>
	/// The lines of a <see cref="SuperToolTip"/>, in order.
	/// </summary>
	public class ToolTipItemCollection : Collection<ToolTipItem>
	{
		/// <summary>
		/// Adds a plain line of text.
		/// </summary>
		public void Add(string text)
		{
			Add(new ToolTipItem { Text = text });
		}
	}
}
