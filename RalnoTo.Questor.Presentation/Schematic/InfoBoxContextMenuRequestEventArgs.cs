using System;
using System.Windows.Forms;

namespace RalnoTo.Questor.Presentation
{
	public delegate void InfoBoxContextMenuRequestEventHandler(object sender, InfoBoxContextMenuRequestEventArgs e);

	/// <summary>
	/// Asks for the context menu of the selected info box.
	/// </summary>
	public class InfoBoxContextMenuRequestEventArgs : EventArgs
	{
		internal InfoBoxContextMenuRequestEventArgs(InfoBox infoBoxSelected)
		{
			InfoBoxSelected = infoBoxSelected;
		}

		public InfoBox InfoBoxSelected { get; }

		/// <summary>
		/// The menu to show; none is shown while it is null.
		/// </summary>
		public ContextMenu ContextMenu { get; set; }
	}
}
