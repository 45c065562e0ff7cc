using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void AddLinkFinishedEventHandler(object sender, AddLinkFinishedEventArgs e);

	/// <summary>
	/// Raised when the user has finished drawing a link, or gave up (then <see cref="Link"/> is null).
	/// </summary>
	public class AddLinkFinishedEventArgs : EventArgs
	{
		internal AddLinkFinishedEventArgs(LinkConnection link)
		{
			Link = link;
		}

		/// <summary>
		/// The new link, or null when none was drawn.
		/// </summary>
		public LinkConnection Link { get; }
	}
}
