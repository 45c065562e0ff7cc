using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The schematic (diagram) control: nodes drawn as bitmaps, links drawn as lines between their
	/// connection points, docked nodes, labels and annotations. The user places, selects, moves,
	/// links, docks, duplicates and deletes; the owner decides through events what may connect and
	/// what each change means.
	/// </summary>
	/// <remarks>
	/// Everything lies on an unbounded plane; <see cref="GetVisibleAreaTopLeft"/> is the point of
	/// the plane at the top left corner of the control. Calls that add or change things directly
	/// (AddNode with a place, AddLink with points, DockNodes, ...) raise no events; the
	/// *Finished and *Created events tell of what the user did.
	/// </remarks>
	public partial class Schematic : UserControl
	{
		#region Private Fields
		private readonly NodeList _nodes = new NodeList();
		private readonly ConnectionList _connections = new ConnectionList();
		private readonly List<CanvasInfoBox> _canvasInfoBoxes = new List<CanvasInfoBox>();
		private NodeList _selectedNodes = new NodeList();
		private LinkConnection _selectedLink;
		private InfoBox _selectedInfoBox;
		private bool _hideAllInfoBoxes;
		private Point _viewOrigin;
		private int _nextNodeID = 1;
		private int _nextConnectionID = 1;
		private int _nextInfoBoxID = 1;
		private readonly HScrollBar _hScrollBar;
		private readonly VScrollBar _vScrollBar;
		private readonly ToolTip _toolTip;
		#endregion Private Fields

		#region Events
		public event AddNodeFinishedEventHandler AddNodeFinished;
		public event AddLinkFinishedEventHandler AddLinkFinished;
		public event MoveLinkFinishedEventHandler MoveLinkFinished;
		public event DuplicateNodesFinishedEventHandler DuplicateNodesFinished;
		public event AddCanvasInfoBoxFinishedEventHandler AddCanvasInfoBoxFinished;
		public event DockConnectionCreatedEventHandler DockConnectionCreated;
		public event ValidateConnectionEventHandler ValidateConnection;
		public event PickNodeConnectionPointsForLinkEventHandler PickNodeConnectionPointsForLink;
		public event NodeContextMenuRequestEventHandler NodeContextMenuRequest;
		public event LinkContextMenuRequestEventHandler LinkContextMenuRequest;
		public event InfoBoxContextMenuRequestEventHandler InfoBoxContextMenuRequest;
		public event NodeDoubleClickEventHandler NodeDoubleClick;
		public event LinkDoubleClickEventHandler LinkDoubleClick;
		public event InfoBoxDoubleClickEventHandler InfoBoxDoubleClick;
		public event LinkTooltipRequestEventHandler LinkTooltipRequest;

		/// <summary>
		/// Raised whenever the drawing or the visible area changes; the overview follows it.
		/// </summary>
		internal event EventHandler ViewChanged;
		#endregion Events

		#region Constructors
		public Schematic()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			TabStop = true;

			_hScrollBar = new HScrollBar();
			_hScrollBar.TabStop = false;
			_hScrollBar.Scroll += ScrollBar_Scroll;
			_vScrollBar = new VScrollBar();
			_vScrollBar.TabStop = false;
			_vScrollBar.Scroll += ScrollBar_Scroll;
			Controls.Add(_hScrollBar);
			Controls.Add(_vScrollBar);

			_toolTip = new ToolTip();
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// The nodes on the schematic.
		/// </summary>
		public NodeList Nodes
		{
			get { return _nodes; }
		}

		/// <summary>
		/// The links and docks on the schematic.
		/// </summary>
		public ConnectionList Connections
		{
			get { return _connections; }
		}

		/// <summary>
		/// The annotations on the schematic.
		/// </summary>
		public ReadOnlyCollection<CanvasInfoBox> CanvasInfoBoxes
		{
			get { return _canvasInfoBoxes.AsReadOnly(); }
		}

		/// <summary>
		/// The selected nodes. A node, a link and an info box are never selected together.
		/// </summary>
		public NodeList SelectedNodes
		{
			get { return _selectedNodes; }
			set
			{
				_selectedNodes = value ?? new NodeList();
				Invalidate();
			}
		}

		/// <summary>
		/// The selected link, or null.
		/// </summary>
		public LinkConnection SelectedLink
		{
			get { return _selectedLink; }
		}

		/// <summary>
		/// The selected info box (label or annotation), or null.
		/// </summary>
		public InfoBox SelectedInfoBox
		{
			get { return _selectedInfoBox; }
		}

		/// <summary>
		/// Hides the labels of all nodes and links; each keeps its own visibility request.
		/// </summary>
		public bool HideAllInfoBoxes
		{
			get { return _hideAllInfoBoxes; }
			set
			{
				_hideAllInfoBoxes = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The point of the schematic shown at the top left corner of the control.
		/// </summary>
		public Point GetVisibleAreaTopLeft
		{
			get { return _viewOrigin; }
		}

		/// <summary>
		/// The part of the schematic shown, scroll bars left out.
		/// </summary>
		internal Rectangle VisibleArea
		{
			get { return new Rectangle(_viewOrigin, DrawingSize); }
		}

		private Size DrawingSize
		{
			get
			{
				return new Size(Math.Max(1, ClientSize.Width - _vScrollBar.Width),
					Math.Max(1, ClientSize.Height - _hScrollBar.Height));
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Lets the user place the node: it follows the mouse until a left click puts it down
		/// (docking it where one of its dock points meets a free dock point of another node), then
		/// <see cref="AddNodeFinished"/> is raised. Escape or a right click give up.
		/// </summary>
		public void AddNode(Node node)
		{
			BeginPlacingNode(node);
		}

		/// <summary>
		/// Adds the node with its top left corner at the given point.
		/// </summary>
		public void AddNode(Node node, Point position)
		{
			node.SetPosition(position);
			Register(node);
			Invalidate();
		}

		/// <summary>
		/// Lets the user draw one link of the given type from a node to another (drag, or click
		/// both); <see cref="AddLinkFinished"/> is raised when done or given up.
		/// </summary>
		public void AddLink(LinkType type)
		{
			BeginAddingLink(type);
		}

		/// <summary>
		/// Adds a link of the given type between two connection points and returns it.
		/// </summary>
		public LinkConnection AddLink(LinkType type, ConnectionPoint start, ConnectionPoint end)
		{
			if (start == null)
				throw new ArgumentNullException("start");
			if (end == null)
				throw new ArgumentNullException("end");

			LinkConnection link = new LinkConnection(_nextConnectionID++, type, start, end);
			_connections.Add(link);
			Invalidate();
			return link;
		}

		/// <summary>
		/// Stops drawing a link, raising no event.
		/// </summary>
		public void AddLinkAbort()
		{
			if (_mode == Mode.AddingLink)
			{
				EndMode();
			}
		}

		/// <summary>
		/// The link between the two nodes, in either direction, or null.
		/// </summary>
		public LinkConnection LinkExists(Node node1, Node node2)
		{
			foreach (Connection connection in _connections)
			{
				LinkConnection link = connection as LinkConnection;
				if (link != null &&
					((link.StartNode == node1 && link.EndNode == node2) || (link.StartNode == node2 && link.EndNode == node1)))
				{
					return link;
				}
			}
			return null;
		}

		/// <summary>
		/// Docks the node of <paramref name="end"/> (with whatever is docked to it) to the node of
		/// <paramref name="start"/>, moving it so the two points lie on each other.
		/// </summary>
		public DockConnection DockNodes(ConnectionPoint start, ConnectionPoint end)
		{
			HashSet<Node> moving = GetDockGroup(new[] { end.ParentNode });
			if (!moving.Contains(start.ParentNode))
			{
				MoveNodes(moving, new Size(start.Location.X - end.Location.X, start.Location.Y - end.Location.Y));
			}

			DockConnection dock = new DockConnection(_nextConnectionID++, start, end);
			_connections.Add(dock);
			Invalidate();
			return dock;
		}

		/// <summary>
		/// Lets the user move the given end of the link to another node: the end follows the mouse
		/// until a left click on a node; <see cref="MoveLinkFinished"/> is raised when done or given up.
		/// </summary>
		public void MoveLink(LinkConnection link, ConnectionPoint endToMove)
		{
			BeginMovingLink(link, endToMove == link.StartConnectionPoint);
		}

		/// <summary>
		/// Takes the link or dock with the given ID off the schematic.
		/// </summary>
		public void DeleteConnection(int id)
		{
			Connection connection = _connections.Find(c => c.ID == id);
			if (connection != null)
			{
				RemoveConnection(connection);
				Invalidate();
			}
		}

		/// <summary>
		/// Takes the nodes, with their links and docks, off the schematic.
		/// </summary>
		public void DeleteNodes(NodeList nodes)
		{
			foreach (Node node in new List<Node>(nodes))
			{
				foreach (Connection connection in node.GetConnections(ConnectionType.Link))
					RemoveConnection(connection);
				foreach (Connection connection in node.GetConnections(ConnectionType.DockLink))
					RemoveConnection(connection);

				if (node.InfoBox != null && _selectedInfoBox == node.InfoBox)
					_selectedInfoBox = null;
				_selectedNodes.Remove(node);
				_nodes.Remove(node);
				node.Owner = null;
			}
			Invalidate();
		}

		/// <summary>
		/// Lets the user place duplicates of the nodes: they follow the mouse until a left click
		/// puts them down, then <see cref="DuplicateNodesFinished"/> is raised. Escape or a right
		/// click give up.
		/// </summary>
		public void DuplicateNodes(NodeList nodes)
		{
			BeginPlacingDuplicates(nodes);
		}

		/// <summary>
		/// Creates an empty annotation for this schematic, not yet placed.
		/// </summary>
		public CanvasInfoBox CreateCanvasInfoBox()
		{
			return new CanvasInfoBox(_nextInfoBoxID++);
		}

		/// <summary>
		/// Lets the user place the annotation: it follows the mouse until a left click puts it
		/// down, then <see cref="AddCanvasInfoBoxFinished"/> is raised.
		/// </summary>
		public void AddCanvasInfoBox(CanvasInfoBox infoBox)
		{
			BeginPlacingCanvasInfoBox(infoBox);
		}

		/// <summary>
		/// Adds the annotation with its top left corner at the given point.
		/// </summary>
		public void AddCanvasInfoBox(CanvasInfoBox infoBox, Point position)
		{
			infoBox.Offset = new Size(position);
			_canvasInfoBoxes.Add(infoBox);
			Invalidate();
		}

		/// <summary>
		/// Takes the annotation with the given ID off the schematic.
		/// </summary>
		public void DeleteCanvasInfoBox(int id)
		{
			CanvasInfoBox infoBox = _canvasInfoBoxes.Find(b => b.ID == id);
			if (infoBox != null)
			{
				_canvasInfoBoxes.Remove(infoBox);
				if (_selectedInfoBox == infoBox)
					_selectedInfoBox = null;
				Invalidate();
			}
		}

		/// <summary>
		/// Puts the new node in the old one's place: same top left corner, and the old node's
		/// links and docks moved to the new node's connection points of the same IDs.
		/// </summary>
		public void ReplaceNode(Node oldNode, Node newNode)
		{
			newNode.SetPosition(oldNode.Region.Location);
			Register(newNode);

			foreach (Connection connection in _connections)
			{
				if (connection.StartNode == oldNode)
					connection.StartConnectionPoint = GetMatchingPoint(newNode, connection.StartConnectionPoint);
				if (connection.EndNode == oldNode)
					connection.EndConnectionPoint = GetMatchingPoint(newNode, connection.EndConnectionPoint);

				DockConnection dock = connection as DockConnection;
				if (dock != null && dock.ForeNode == oldNode)
					dock.ForeNode = newNode;

				LinkConnection link = connection as LinkConnection;
				if (link != null)
				{
					foreach (LinkCustomArrow arrow in link.CustomArrows)
					{
						if (arrow.From == oldNode)
							arrow.From = newNode;
						if (arrow.To == oldNode)
							arrow.To = newNode;
					}
				}
			}

			if (_selectedNodes.Remove(oldNode))
				_selectedNodes.Add(newNode);
			if (oldNode.InfoBox != null && _selectedInfoBox == oldNode.InfoBox)
				_selectedInfoBox = null;
			_nodes.Remove(oldNode);
			oldNode.Owner = null;
			Invalidate();
		}

		/// <summary>
		/// Scrolls so the given point of the schematic is at the top left corner of the control.
		/// </summary>
		public void SetVisibleAreaTopLeft(Point topLeft)
		{
			_viewOrigin = topLeft;
			UpdateScrollBars();
			Invalidate();
		}

		/// <summary>
		/// Puts a picture of the whole schematic on the clipboard.
		/// </summary>
		public void CopyToClipboard()
		{
			Clipboard.SetImage(CreateImage());
		}

		/// <summary>
		/// Takes everything off the schematic and scrolls back to the origin.
		/// </summary>
		public void Clear()
		{
			EndMode();
			_nodes.Clear();
			_connections.Clear();
			_canvasInfoBoxes.Clear();
			_selectedNodes.Clear();
			_selectedLink = null;
			_selectedInfoBox = null;
			SetVisibleAreaTopLeft(Point.Empty);
		}

		private void Register(Node node)
		{
			node.ID = _nextNodeID++;
			node.Owner = this;
			_nodes.Add(node);
		}

		private void RemoveConnection(Connection connection)
		{
			_connections.Remove(connection);
			if (_selectedLink == connection)
			{
				_selectedLink = null;
			}
			LinkConnection link = connection as LinkConnection;
			if (link != null && link.InfoBox != null && _selectedInfoBox == link.InfoBox)
			{
				_selectedInfoBox = null;
			}
		}

		/// <summary>
		/// The point of the node with the same ID as the given one, else the node's first link point.
		/// </summary>
		private static ConnectionPoint GetMatchingPoint(Node node, ConnectionPoint point)
		{
			return node.GetConnectionPoint(point.ID) ?? GetDefaultLinkPoint(node);
		}

		private static ConnectionPoint GetDefaultLinkPoint(Node node)
		{
			foreach (ConnectionPoint point in node.ConnectionPoints)
			{
				if (point.IsLinkPoint)
					return point;
			}
			return null;
		}

		/// <summary>
		/// The nodes with everything docked to them, directly or through other docks.
		/// </summary>
		private HashSet<Node> GetDockGroup(IEnumerable<Node> nodes)
		{
			HashSet<Node> group = new HashSet<Node>(nodes);
			Queue<Node> queue = new Queue<Node>(group);
			while (queue.Count > 0)
			{
				Node node = queue.Dequeue();
				foreach (Connection dock in node.GetConnections(ConnectionType.DockLink))
				{
					Node other = dock.StartNode == node ? dock.EndNode : dock.StartNode;
					if (group.Add(other))
						queue.Enqueue(other);
				}
			}
			return group;
		}

		private static void MoveNodes(IEnumerable<Node> nodes, Size delta)
		{
			foreach (Node node in nodes)
			{
				node.SetPosition(node.Region.Location + delta);
			}
		}

		/// <summary>
		/// Docks the first pair, nearest first, of a free dock point of the moved nodes and a free
		/// dock point of another node that lie within snapping distance and that the owner accepts
		/// (the moved node is the start). The moved nodes snap into place; returns the points or null.
		/// </summary>
		private ConnectionPoint[] FindDock(ICollection<Node> moved)
		{
			const int cSNAP_DISTANCE = 15;
			List<ConnectionPoint[]> candidates = new List<ConnectionPoint[]>();
			foreach (Node node in moved)
			{
				foreach (ConnectionPoint point in node.ConnectionPoints)
				{
					if (!point.IsDockPoint || IsDockPointUsed(point))
						continue;
					foreach (Node other in _nodes)
					{
						if (moved.Contains(other))
							continue;
						foreach (ConnectionPoint otherPoint in other.ConnectionPoints)
						{
							if (otherPoint.IsDockPoint && !IsDockPointUsed(otherPoint) &&
								Distance(point.Location, otherPoint.Location) <= cSNAP_DISTANCE)
							{
								candidates.Add(new[] { point, otherPoint });
							}
						}
					}
				}
			}
			candidates.Sort((a, b) => Distance(a[0].Location, a[1].Location).CompareTo(Distance(b[0].Location, b[1].Location)));

			foreach (ConnectionPoint[] pair in candidates)
			{
				ValidateConnectionEventArgs args = new ValidateConnectionEventArgs(pair[0].ParentNode, pair[1].ParentNode, ConnectionType.DockedConnection, false);
				ValidateConnection?.Invoke(this, args);
				if (args.IsValid)
				{
					MoveNodes(moved, new Size(pair[1].Location.X - pair[0].Location.X, pair[1].Location.Y - pair[0].Location.Y));
					return pair;
				}
			}
			return null;
		}

		private bool IsDockPointUsed(ConnectionPoint point)
		{
			return _connections.Exists(c => c is DockConnection && (c.StartConnectionPoint == point || c.EndConnectionPoint == point));
		}

		/// <summary>
		/// Adds the dock found by <see cref="FindDock"/> and tells the owner.
		/// </summary>
		private void CreateDock(ConnectionPoint[] pair)
		{
			DockConnection dock = new DockConnection(_nextConnectionID++, pair[0], pair[1]);
			_connections.Add(dock);
			DockConnectionCreated?.Invoke(this, new DockConnectionCreatedEventArgs(dock));
		}

		private static double Distance(Point a, Point b)
		{
			int dx = a.X - b.X;
			int dy = a.Y - b.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}
		#endregion Methods
	}
}
