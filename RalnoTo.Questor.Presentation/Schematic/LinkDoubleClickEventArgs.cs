using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void LinkDoubleClickEventHandler(object sender, LinkDoubleClickEventArgs e);

	/// <summary>
	/// Raised when the user double-clicks a link or one of its custom arrows.
	/// </summary>
	public class LinkDoubleClickEventArgs : EventArgs
	{
		internal LinkDoubleClickEventArgs(LinkConnection linkSelected, LinkCustomArrow arrow)
		{
			LinkSelected = linkSelected;
			Arrow = arrow;
		}

		public LinkConnection LinkSelected { get; }

		/// <summary>
		/// The custom arrow double-clicked, or null when the line was.
		/// </summary>
		public LinkCustomArrow Arrow { get; }
	}
}
