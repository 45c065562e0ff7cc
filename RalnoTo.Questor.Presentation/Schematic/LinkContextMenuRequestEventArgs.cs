using System;
using System.Windows.Forms;

namespace RalnoTo.Questor.Presentation
{
	public delegate void LinkContextMenuRequestEventHandler(object sender, LinkContextMenuRequestEventArgs e);

	/// <summary>
	/// Asks for the context menu of the selected link.
	/// </summary>
	public class LinkContextMenuRequestEventArgs : EventArgs
	{
		internal LinkContextMenuRequestEventArgs(LinkConnection linkSelected)
		{
			LinkSelected = linkSelected;
		}

		public LinkConnection LinkSelected { get; }

		/// <summary>
		/// The menu to show; none is shown while it is null.
		/// </summary>
		public ContextMenu ContextMenu { get; set; }
	}
}
