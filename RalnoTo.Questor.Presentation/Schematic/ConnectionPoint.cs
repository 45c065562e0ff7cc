using System;
using System.Drawing;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// A named point on a <see cref="Node"/> where links attach, nodes dock or an info box is
	/// anchored. Its place is an offset from the node's top left corner.
	/// </summary>
	public class ConnectionPoint
	{
		#region Constants
		/// <summary>Type of a point at which two nodes dock together.</summary>
		internal const string cTYPE_DOCK = "Dock";
		/// <summary>Type of a point at which links attach.</summary>
		internal const string cTYPE_LINK = "Link";
		#endregion Constants

		#region Constructors
		internal ConnectionPoint(Node parentNode, string id, string type, Size offset)
		{
			ParentNode = parentNode;
			ID = id;
			Type = type;
			Offset = offset;
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// The point's name, unique on its node. A duplicate of a node has points with the same IDs.
		/// </summary>
		public string ID { get; }

		/// <summary>
		/// The node the point belongs to.
		/// </summary>
		public Node ParentNode { get; }

		/// <summary>
		/// The point's type: <see cref="cTYPE_LINK"/>, <see cref="cTYPE_DOCK"/> or another name
		/// (such as "Label") for a point that only anchors something.
		/// </summary>
		internal string Type { get; }

		/// <summary>
		/// Offset from the top left corner of the node.
		/// </summary>
		internal Size Offset { get; }

		internal bool IsDockPoint
		{
			get { return string.Equals(Type, cTYPE_DOCK, StringComparison.OrdinalIgnoreCase); }
		}

		internal bool IsLinkPoint
		{
			get { return string.Equals(Type, cTYPE_LINK, StringComparison.OrdinalIgnoreCase); }
		}

		/// <summary>
		/// The point's place on the schematic.
		/// </summary>
		internal Point Location
		{
			get { return ParentNode.Region.Location + Offset; }
		}
		#endregion Properties
	}
}
