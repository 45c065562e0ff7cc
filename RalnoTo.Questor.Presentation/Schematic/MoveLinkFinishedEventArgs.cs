using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void MoveLinkFinishedEventHandler(object sender, MoveLinkFinishedEventArgs e);

	/// <summary>
	/// Raised when the user has moved one end of a link to another node (then the link is replaced by <see cref="NewLink"/>), or gave up (then <see cref="NewLink"/> is null).
	/// </summary>
	public class MoveLinkFinishedEventArgs : EventArgs
	{
		internal MoveLinkFinishedEventArgs(LinkConnection newLink, LinkConnection previousLink)
		{
			NewLink = newLink;
			PreviousLink = previousLink;
		}

		/// <summary>
		/// The link that replaced the previous one, or null when the move was given up.
		/// </summary>
		public LinkConnection NewLink { get; }

		/// <summary>
		/// The link whose end was moved; it is no longer on the schematic.
		/// </summary>
		public LinkConnection PreviousLink { get; }

		/// <summary>
		/// Set to true to take the new link off the schematic again and put the previous one back.
		/// </summary>
		public bool AbortOperation { get; set; }
	}
}
