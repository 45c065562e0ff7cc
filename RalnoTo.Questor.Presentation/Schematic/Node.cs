using System.Collections.Generic;
using System.Drawing;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// A node of the schematic: a bitmap at a place on the schematic, with named connection
	/// points and an optional label.
	/// </summary>
	public class Node
	{
		#region Private Fields
		private readonly List<ConnectionPoint> _connectionPoints = new List<ConnectionPoint>();
		private Rectangle _region;
		#endregion Private Fields

		#region Constructors
		/// <summary>
		/// Creates a node drawn with the given bitmap; its region takes the bitmap's size.
		/// </summary>
		public Node(Bitmap image)
		{
			Image = image;
			_region = new Rectangle(Point.Empty, image.Size);
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Whatever the owner of the schematic keeps with the node.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Identifies the node on its schematic; given when the node is added.
		/// </summary>
		public int ID { get; internal set; }

		/// <summary>
		/// The node's rectangle on the schematic.
		/// </summary>
		public Rectangle Region
		{
			get { return _region; }
		}

		/// <summary>
		/// The node's label, or null.
		/// </summary>
		public NodeInfoBox InfoBox { get; private set; }

		internal Bitmap Image { get; }

		/// <summary>
		/// The schematic the node is on, or null.
		/// </summary>
		internal Schematic Owner { get; set; }

		internal IEnumerable<ConnectionPoint> ConnectionPoints
		{
			get { return _connectionPoints; }
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Adds a connection point at the given offset from the node's top left corner.
		/// </summary>
		/// <param name="id">Name of the point, unique on the node.</param>
		/// <param name="type">"Link" for a point links attach to, "Dock" for a dock point, or
		/// another name (such as "Label") for a point that only anchors something.</param>
		/// <param name="offset">Offset from the top left corner.</param>
		public ConnectionPoint AddConnectionPoint(string id, string type, Size offset)
		{
			ConnectionPoint point = new ConnectionPoint(this, id, type, offset);
			_connectionPoints.Add(point);
			return point;
		}

		/// <summary>
		/// The connection point with the given ID, or null.
		/// </summary>
		public ConnectionPoint GetConnectionPoint(string id)
		{
			return _connectionPoints.Find(p => p.ID == id);
		}

		/// <summary>
		/// Gives the node a new label anchored to the given connection point and returns it.
		/// </summary>
		public NodeInfoBox AddInfoBox(ConnectionPoint connectionPoint)
		{
			InfoBox = new NodeInfoBox(connectionPoint);
			return InfoBox;
		}

		/// <summary>
		/// Moves the node so its top left corner lies at the given point. Docked nodes stay where
		/// they are.
		/// </summary>
		public void SetPosition(Point topLeft)
		{
			_region.Location = topLeft;
		}

		/// <summary>
		/// The connections of the given type that start or end at the node.
		/// </summary>
		public ConnectionList GetConnections(ConnectionType type)
		{
			ConnectionList result = new ConnectionList();
			if (Owner != null)
			{
				foreach (Connection connection in Owner.Connections)
				{
					if (connection.Touches(this) && connection.IsOfType(type))
					{
						result.Add(connection);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// IDs of the nodes at the other end of the node's connections of the given type.
		/// </summary>
		public List<int> GetConnectedNodes(ConnectionType type)
		{
			List<int> result = new List<int>();
			foreach (Connection connection in GetConnections(type))
			{
				result.Add(connection.StartNode == this ? connection.EndNode.ID : connection.StartNode.ID);
			}
			return result;
		}

		/// <summary>
		/// IDs of the end nodes of the links that start at the node (<see cref="NodeConnectionType.Output"/>).
		/// </summary>
		public List<int> GetConnectedNodes(NodeConnectionType type)
		{
			List<int> result = new List<int>();
			foreach (Connection connection in GetConnections(ConnectionType.Link))
			{
				if (connection.StartNode == this)
				{
					result.Add(connection.EndNode.ID);
				}
			}
			return result;
		}

		/// <summary>
		/// A copy of the node with the same bitmap, connection points and label, not yet on a
		/// schematic and without a tag.
		/// </summary>
		internal Node Duplicate()
		{
			Node copy = new Node(Image);
			copy._region = _region;
			foreach (ConnectionPoint point in _connectionPoints)
			{
				copy.AddConnectionPoint(point.ID, point.Type, point.Offset);
			}
			if (InfoBox != null)
			{
				InfoBox.CopyTo(copy.AddInfoBox(copy.GetConnectionPoint(InfoBox.AssociatedConnectionPoint.ID)));
			}
			return copy;
		}
		#endregion Methods
	}
}
