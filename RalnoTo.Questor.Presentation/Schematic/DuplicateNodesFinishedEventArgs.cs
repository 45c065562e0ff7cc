using System;
using System.Collections.Generic;

namespace RalnoTo.Questor.Presentation
{
	public delegate void DuplicateNodesFinishedEventHandler(object sender, DuplicateNodesFinishedEventArgs e);

	/// <summary>
	/// Raised when the user has placed the duplicates of the selected nodes, or gave up.
	/// </summary>
	public class DuplicateNodesFinishedEventArgs : EventArgs
	{
		internal DuplicateNodesFinishedEventArgs(IDictionary<int, DuplicateNodeMapping> mapping, bool aborted)
		{
			Mapping = mapping;
			Aborted = aborted;
		}

		/// <summary>
		/// Each original node with its duplicate, keyed by the original's ID; empty when aborted.
		/// </summary>
		public IDictionary<int, DuplicateNodeMapping> Mapping { get; }

		/// <summary>
		/// Whether the user gave up; no duplicate was added then.
		/// </summary>
		public bool Aborted { get; }

		/// <summary>
		/// A node and its duplicate.
		/// </summary>
		public class DuplicateNodeMapping
		{
			internal DuplicateNodeMapping(Node original, Node duplicate)
			{
				Original = original;
				Duplicate = duplicate;
			}

			public Node Original { get; }

			/// <summary>
			/// The duplicate: same bitmap, connection points and label as the original, no tag.
			/// </summary>
			public Node Duplicate { get; }
		}
	}
}
