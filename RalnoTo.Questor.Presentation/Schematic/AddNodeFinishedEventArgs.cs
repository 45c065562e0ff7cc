using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void AddNodeFinishedEventHandler(object sender, AddNodeFinishedEventArgs e);

	/// <summary>
	/// Raised when the user has placed a node, or gave up (then <see cref="NodeAdded"/> is null).
	/// </summary>
	public class AddNodeFinishedEventArgs : EventArgs
	{
		internal AddNodeFinishedEventArgs(Node nodeAdded)
		{
			NodeAdded = nodeAdded;
		}

		/// <summary>
		/// The placed node, or null when none was placed.
		/// </summary>
		public Node NodeAdded { get; }
	}
}
