using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void InfoBoxDoubleClickEventHandler(object sender, InfoBoxDoubleClickEventArgs e);

	/// <summary>
	/// Raised when the user double-clicks an info box.
	/// </summary>
	public class InfoBoxDoubleClickEventArgs : EventArgs
	{
		internal InfoBoxDoubleClickEventArgs(InfoBox infoBoxSelected)
		{
			InfoBoxSelected = infoBoxSelected;
		}

		public InfoBox InfoBoxSelected { get; }
	}
}
