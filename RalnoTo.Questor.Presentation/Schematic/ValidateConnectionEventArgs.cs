using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void ValidateConnectionEventHandler(object sender, ValidateConnectionEventArgs e);

	/// <summary>
	/// Asks whether a connection the user is making may be made. <see cref="IsValid"/> comes in true.
	/// </summary>
	public class ValidateConnectionEventArgs : EventArgs
	{
		internal ValidateConnectionEventArgs(Node start, Node end, ConnectionType type, bool movingLink)
		{
			Start = start;
			End = end;
			Type = type;
			MovingLink = movingLink;
			IsValid = true;
		}

		/// <summary>
		/// The start node of a link, or the node being moved or placed for a dock.
		/// </summary>
		public Node Start { get; }

		/// <summary>
		/// The end node; null while a link is only being started at <see cref="Start"/>.
		/// </summary>
		public Node End { get; }

		public ConnectionType Type { get; }

		/// <summary>
		/// Whether one end of an existing link is being moved.
		/// </summary>
		public bool MovingLink { get; }

		public bool IsValid { get; set; }
	}
}
