using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void DockConnectionCreatedEventHandler(object sender, DockConnectionCreatedEventArgs e);

	/// <summary>
	/// Raised when the user has docked two nodes together.
	/// </summary>
	public class DockConnectionCreatedEventArgs : EventArgs
	{
		internal DockConnectionCreatedEventArgs(DockConnection dockConnectionAdded)
		{
			DockConnectionAdded = dockConnectionAdded;
		}

		/// <summary>
		/// The new dock; its start node is the node the user moved.
		/// </summary>
		public DockConnection DockConnectionAdded { get; }
	}
}
