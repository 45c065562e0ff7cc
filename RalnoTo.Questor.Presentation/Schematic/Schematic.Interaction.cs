/*
 * Runs the schematic's mouse and keyboard interaction as a state machine held in _mode. Begin
 * methods enter a mode and set its state, and the mouse handlers dispatch on the mode. Finish
 * methods copy the state they need, call EndMode to clear it, then change the schematic and raise
 * the matching Finished event. AbortMode raises the same events with an empty result. Links are
 * checked and placed by asking the owner through the ValidateConnection and
 * PickNodeConnectionPointsForLink events. All points are kept in schematic coordinates, made from
 * client points by ToSchematic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DuplicateNodeMapping = RalnoTo.Questor.Presentation.DuplicateNodesFinishedEventArgs.DuplicateNodeMapping;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// What the user does with the mouse and keyboard on the schematic.
	/// </summary>
	public partial class Schematic
	{
		#region Nested Types
		/// <summary>
		/// SelectAt enters DraggingNodes, DraggingInfoBox and Selecting, and these end on mouse up.
		/// The other modes are entered by Begin methods and end through a Finish method or
		/// AbortMode.
		/// </summary>
		private enum Mode
		{
			None,
			DraggingNodes,
			DraggingInfoBox,
			Selecting,
			PlacingNode,
			PlacingCanvasInfoBox,
			PlacingDuplicates,
			AddingLink,
			MovingLink
		}
		#endregion Nested Types

		#region Private Fields
		private Mode _mode;
		/// <summary>
		/// Last mouse position in schematic coordinates. Mouse moves take their drag delta from it
		/// before replacing it.
		/// </summary>
		private Point _mouse;
		/// <summary>
		/// Fixed corner of the selection frame; the other corner is _mouse.
		/// </summary>
		private Point _dragStart;
		/// <summary>
		/// The nodes moved together in a drag: the selection plus whatever GetDockGroup adds to it.
		/// </summary>
		private HashSet<Node> _dragGroup;
		/// <summary>
		/// Set by the first move of a drag, so a press and release without moving never looks for a
		/// dock.
		/// </summary>
		private bool _dragMoved;
		private Node _pendingNode;
		private CanvasInfoBox _pendingInfoBox;
		private List<DuplicateNodeMapping> _duplicates;
		/// <summary>
		/// Centre of the originals' bounding box, the point PlaceDuplicates moves to the mouse.
		/// </summary>
		private Point _duplicatesCentre;
		private LinkType _linkType;
		/// <summary>
		/// Null until the first node is chosen. _linkDragging is read only while this is set.
		/// </summary>
		private Node _linkStart;
		/// <summary>
		/// True while the button that chose the start node is still down, so releasing it over
		/// another node finishes the link.
		/// </summary>
		private bool _linkDragging;
		private LinkConnection _movingLink;
		/// <summary>
		/// Whether the start of _movingLink is the end being moved; otherwise its end node is.
		/// </summary>
		private bool _movingStart;
		private Node _hoverNode;
		/// <summary>
		/// Whether the owner accepted a link with _hoverNode, which sets the frame colour.
		/// </summary>
		private bool _hoverValid;
		/// <summary>
		/// The custom arrow whose tooltip was last requested, so the owner is asked only once per
		/// arrow.
		/// </summary>
		private LinkCustomArrow _tooltipArrow;
		#endregion Private Fields

		#region Modes
		private void BeginMode(Mode mode)
		{
			// Clears the state of any earlier mode without raising that mode's event.
			EndMode();
			_mode = mode;
			// Read from the cursor rather than from an event, so anything being placed appears
			// under the mouse before it moves.
			_mouse = ToSchematic(PointToClient(Cursor.Position));
			if (mode == Mode.AddingLink || mode == Mode.MovingLink)
			{
				Cursor = Cursors.Cross;
			}
		}

		/// <summary>
		/// Leaves the current mode without raising an event.
		/// </summary>
		private void EndMode()
		{
			// Only references are cleared. _movingStart, _linkDragging and _dragMoved are set
			// afresh when a mode that reads them is entered.
			_mode = Mode.None;
			_dragGroup = null;
			_pendingNode = null;
			_pendingInfoBox = null;
			_duplicates = null;
			_linkStart = null;
			_movingLink = null;
			_hoverNode = null;
			Cursor = Cursors.Default;
			Invalidate();
		}

		/// <summary>
		/// Leaves the current mode because the user gave up, and tells the owner.
		/// </summary>
		private void AbortMode()
		{
			// The mode and moving link are read before EndMode clears them. The placing and link
			// modes then report an empty result (no node, no mapping, no link), while drags and
			// the selection frame end silently.
			Mode mode = _mode;
			LinkConnection movingLink = _movingLink;
			EndMode();
			switch (mode)
			{
				case Mode.PlacingNode:
					AddNodeFinished?.Invoke(this, new AddNodeFinishedEventArgs(null));
					break;
				case Mode.PlacingCanvasInfoBox:
					AddCanvasInfoBoxFinished?.Invoke(this, new AddCanvasInfoBoxFinishedEventArgs());
					break;
				case Mode.PlacingDuplicates:
					DuplicateNodesFinished?.Invoke(this, new DuplicateNodesFinishedEventArgs(new Dictionary<int, DuplicateNodeMapping>(), true));
					break;
				case Mode.AddingLink:
					AddLinkFinished?.Invoke(this, new AddLinkFinishedEventArgs(null));
					break;
				case Mode.MovingLink:
					MoveLinkFinished?.Invoke(this, new MoveLinkFinishedEventArgs(null, movingLink));
					break;
			}
		}

		private void BeginPlacingNode(Node node)
		{
			BeginMode(Mode.PlacingNode);
			_pendingNode = node;
			CentreNodeOn(node, _mouse);
		}

		private void FinishPlacingNode()
		{
			// The node is read before EndMode clears it. The dock search uses the new node alone,
			// and the dock is made only after the owner has heard of the node.
			Node node = _pendingNode;
			EndMode();
			Register(node);
			ConnectionPoint[] dock = FindDock(new[] { node });
			AddNodeFinished?.Invoke(this, new AddNodeFinishedEventArgs(node));
			if (dock != null)
			{
				CreateDock(dock);
			}
		}

		private void BeginPlacingCanvasInfoBox(CanvasInfoBox infoBox)
		{
			BeginMode(Mode.PlacingCanvasInfoBox);
			_pendingInfoBox = infoBox;
			// A canvas info box is placed by its offset, which follows the mouse point.
			infoBox.Offset = new Size(_mouse);
		}

		private void FinishPlacingCanvasInfoBox()
		{
			CanvasInfoBox infoBox = _pendingInfoBox;
			EndMode();
			_canvasInfoBoxes.Add(infoBox);
			AddCanvasInfoBoxFinished?.Invoke(this, new AddCanvasInfoBoxFinishedEventArgs());
		}

		private void BeginPlacingDuplicates(NodeList nodes)
		{
			// The duplicates are made before BeginMode, because BeginMode would clear _duplicates.
			// The first region seeds the bounds, since a union with Rectangle.Empty would stretch
			// them to the origin.
			List<DuplicateNodeMapping> duplicates = new List<DuplicateNodeMapping>();
			Rectangle bounds = Rectangle.Empty;
			foreach (Node original in nodes)
			{
				bounds = duplicates.Count == 0 ? original.Region : Rectangle.Union(bounds, original.Region);
				duplicates.Add(new DuplicateNodeMapping(original, original.Duplicate()));
			}

			BeginMode(Mode.PlacingDuplicates);
			_duplicates = duplicates;
			// For example, originals spanning (100,50) to (300,150) give a centre of (200,100).
			_duplicatesCentre = new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
			PlaceDuplicates(_mouse);
		}

		/// <summary>
		/// Places the duplicates as the originals lie, with their middle at the given point.
		/// </summary>
		private void PlaceDuplicates(Point centre)
		{
			// With the mouse at (250,130) and that centre, delta is (50,30), so each duplicate
			// sits 50 right and 30 down of its original.
			Size delta = new Size(centre.X - _duplicatesCentre.X, centre.Y - _duplicatesCentre.Y);
			foreach (DuplicateNodeMapping mapping in _duplicates)
			{
				mapping.Duplicate.SetPosition(mapping.Original.Region.Location + delta);
			}
		}

		private void FinishPlacingDuplicates()
		{
			List<DuplicateNodeMapping> duplicates = _duplicates;
			EndMode();

			// Keyed by each original's ID, and a repeated ID keeps the last mapping. The
			// duplicates are registered and become the new selection.
			Dictionary<int, DuplicateNodeMapping> mapping = new Dictionary<int, DuplicateNodeMapping>();
			ClearSelection();
			foreach (DuplicateNodeMapping item in duplicates)
			{
				Register(item.Duplicate);
				_selectedNodes.Add(item.Duplicate);
				mapping[item.Original.ID] = item;
			}
			DuplicateNodesFinished?.Invoke(this, new DuplicateNodesFinishedEventArgs(mapping, false));
		}

		private void BeginAddingLink(LinkType type)
		{
			BeginMode(Mode.AddingLink);
			_linkType = type;
		}

		/// <summary>
		/// Adds the link from the start node to the given node if the owner accepts it; tells the
		/// owner either way.
		/// </summary>
		private void FinishAddingLink(Node end)
		{
			Node start = _linkStart;
			LinkType type = _linkType;
			EndMode();

			LinkConnection link = null;
			ConnectionPoint startPoint;
			ConnectionPoint endPoint;
			// No link is made for a click on empty space, on the start node again, on a pair the
			// owner rejects, or on a node without a usable connection point.
			if (end != null && end != start && ValidateLink(start, end, false) && PickPoints(start, end, out startPoint, out endPoint))
			{
				link = AddLink(type, startPoint, endPoint);
			}
			AddLinkFinished?.Invoke(this, new AddLinkFinishedEventArgs(link));
		}

		private void BeginMovingLink(LinkConnection link, bool movingStart)
		{
			BeginMode(Mode.MovingLink);
			_movingLink = link;
			_movingStart = movingStart;
		}

		/// <summary>
		/// Replaces the link by one with the moved end on the given node if the owner accepts it.
		/// The owner may then abort, which puts the previous link back.
		/// </summary>
		private void FinishMovingLink(Node target)
		{
			LinkConnection previous = _movingLink;
			bool movingStart = _movingStart;
			EndMode();

			// The moved end goes to the target, and the other end stays on its node.
			Node start = movingStart ? target : previous.StartNode;
			Node end = movingStart ? previous.EndNode : target;
			ConnectionPoint startPoint;
			ConnectionPoint endPoint;
			if (target == null || start == end || !ValidateLink(start, end, true) || !PickPoints(start, end, out startPoint, out endPoint))
			{
				MoveLinkFinished?.Invoke(this, new MoveLinkFinishedEventArgs(null, previous));
				return;
			}

			// The old position in _connections is kept so that an abort can put the previous link
			// back at the same place in paint and hit-test order.
			int index = _connections.IndexOf(previous);
			RemoveConnection(previous);
			// A new link is built rather than moving the old one's end, so every visible property
			// and the info box are copied across.
			LinkConnection newLink = AddLink(previous.Type, startPoint, endPoint);
			newLink.Color = previous.Color;
			newLink.ColorWhenSelected = previous.ColorWhenSelected;
			newLink.Width = previous.Width;
			newLink.WidthWhenSelected = previous.WidthWhenSelected;
			newLink.DirectionArrowhead = previous.DirectionArrowhead;
			newLink.Active = previous.Active;
			if (previous.InfoBox != null)
			{
				previous.InfoBox.CopyTo(newLink.AddInfoBox());
			}
			SelectOnly(newLink);

			MoveLinkFinishedEventArgs args = new MoveLinkFinishedEventArgs(newLink, previous);
			MoveLinkFinished?.Invoke(this, args);
			// The owner can refuse the move after seeing it. The new link is then removed, and the
			// previous one is reinserted and selected.
			if (args.AbortOperation)
			{
				RemoveConnection(newLink);
				_connections.Insert(index, previous);
				SelectOnly(previous);
			}
		}

		private bool ValidateLink(Node start, Node end, bool movingLink)
		{
			// movingLink tells the owner whether the pair comes from a moved link. The result is
			// whatever IsValid holds after the handlers have run.
			ValidateConnectionEventArgs args = new ValidateConnectionEventArgs(start, end, ConnectionType.Link, movingLink);
			ValidateConnection?.Invoke(this, args);
			return args.IsValid;
		}

		/// <summary>
		/// Asks the owner for the connection points of a new link; a point it leaves open is the
		/// node's first link point.
		/// </summary>
		private bool PickPoints(Node start, Node end, out ConnectionPoint startPoint, out ConnectionPoint endPoint)
		{
			PickNodeConnectionPointsForLinkEventArgs args = new PickNodeConnectionPointsForLinkEventArgs(start, end);
			PickNodeConnectionPointsForLink?.Invoke(this, args);
			startPoint = args.ConnectionPointOnStartNode ?? GetDefaultLinkPoint(start);
			endPoint = args.ConnectionPointOnEndNode ?? GetDefaultLinkPoint(end);
			// Fails when a node has neither a point from the owner nor a default link point.
			return startPoint != null && endPoint != null;
		}

		/// <summary>
		/// Remembers the node under the mouse while a link is drawn or moved, and whether the owner
		/// accepts a link to (or, before the start is chosen, from) it.
		/// </summary>
		private void UpdateHover(Node node)
		{
			// Repeated moves over the same node return here, so the owner is asked once per node
			// entered.
			if (node == _hoverNode)
				return;

			_hoverNode = node;
			_hoverValid = false;
			if (node == null)
				return;

			if (_mode == Mode.AddingLink)
			{
				// Before the start is chosen, a node is checked as a start with a null end. Once
				// the start is chosen, the start node itself is never a valid end.
				_hoverValid = _linkStart == null ? ValidateLink(node, null, false) : node != _linkStart && ValidateLink(_linkStart, node, false);
			}
			else
			{
				// In MovingLink the hovered node takes the place of the moved end.
				Node start = _movingStart ? node : _movingLink.StartNode;
				Node end = _movingStart ? _movingLink.EndNode : node;
				_hoverValid = start != end && ValidateLink(start, end, true);
			}
		}
		#endregion Modes

		#region Selection
		private void ClearSelection()
		{
			_selectedNodes.Clear();
			_selectedLink = null;
			_selectedInfoBox = null;
		}

		private void SelectOnly(Node node)
		{
			ClearSelection();
			_selectedNodes.Add(node);
		}

		private void SelectOnly(LinkConnection link)
		{
			ClearSelection();
			_selectedLink = link;
		}

		private void SelectOnly(InfoBox infoBox)
		{
			ClearSelection();
			_selectedInfoBox = infoBox;
		}

		/// <summary>
		/// Selects what lies at the point (info box, node, link, in that order) and, for the left
		/// button, starts dragging it or a selection frame. Control toggles a node in the selection.
		/// </summary>
		private void SelectAt(Point point, MouseButtons button)
		{
			bool left = button == MouseButtons.Left;
			bool control = (ModifierKeys & Keys.Control) != 0;

			InfoBox infoBox = GetInfoBoxAt(point);
			if (infoBox != null)
			{
				SelectOnly(infoBox);
				if (left)
					_mode = Mode.DraggingInfoBox;
				return;
			}

			Node node = GetNodeAt(point);
			if (node != null)
			{
				_selectedLink = null;
				_selectedInfoBox = null;
				if (left && control)
				{
					if (!_selectedNodes.Remove(node))
						_selectedNodes.Add(node);
				}
				else if (!_selectedNodes.Contains(node))
				{
					SelectOnly(node);
				}

				// A node that a control click has just removed from the selection starts no drag.
				if (left && _selectedNodes.Contains(node))
				{
					// Modes set here bypass BeginMode, so the cursor and the other state stay as
					// they are.
					_mode = Mode.DraggingNodes;
					_dragGroup = GetDockGroup(_selectedNodes);
					_dragMoved = false;
				}
				return;
			}

			LinkCustomArrow arrow;
			LinkConnection link = GetLinkAt(point, out arrow);
			if (link != null)
			{
				// A link is only selected; no drag starts on it.
				SelectOnly(link);
				return;
			}

			// With control held, a press on empty space keeps the selection, so the frame adds to
			// it. A right press starts no frame.
			if (!control)
				ClearSelection();
			if (left)
			{
				_mode = Mode.Selecting;
				_dragStart = point;
			}
		}

		private Rectangle GetSelectionFrame()
		{
			// Normalised whichever way the mouse went: start (100,80) and mouse (40,120) give a
			// frame from (40,80) to (100,120).
			return Rectangle.FromLTRB(Math.Min(_dragStart.X, _mouse.X), Math.Min(_dragStart.Y, _mouse.Y),
				Math.Max(_dragStart.X, _mouse.X), Math.Max(_dragStart.Y, _mouse.Y));
		}
		#endregion Selection

		#region Hit Testing
		private InfoBox GetInfoBoxAt(Point point)
		{
			List<InfoBox> infoBoxes = GetVisibleInfoBoxes();
			// Searched from the end, so the box drawn last (on top) wins.
			for (int i = infoBoxes.Count - 1; i >= 0; i--)
			{
				if (infoBoxes[i].GetBounds(Font).Contains(point))
					return infoBoxes[i];
			}
			return null;
		}

		private Node GetNodeAt(Point point)
		{
			List<Node> nodes = GetNodesInPaintOrder();
			// Same top-first order as for info boxes.
			for (int i = nodes.Count - 1; i >= 0; i--)
			{
				if (nodes[i].Region.Contains(point))
					return nodes[i];
			}
			return null;
		}

		/// <summary>
		/// The active link whose line or custom arrow lies at the point, or null; the arrow, if it
		/// was one, comes back in <paramref name="arrow"/>.
		/// </summary>
		private LinkConnection GetLinkAt(Point point, out LinkCustomArrow arrow)
		{
			arrow = null;
			// Only active LinkConnection objects count, searched last first. A link's custom
			// arrows are tested before its line.
			for (int i = _connections.Count - 1; i >= 0; i--)
			{
				LinkConnection link = _connections[i] as LinkConnection;
				if (link == null || !link.Active)
					continue;

				PointF from;
				PointF to;
				GetVisibleSegment(link, out from, out to);
				for (int j = 0; j < link.CustomArrows.Count; j++)
				{
					PointF tip;
					PointF direction;
					GetCustomArrowPlace(link, j, from, to, out tip, out direction);
					// The arrow's centre lies half an arrow length back from its tip, along its
					// direction. Anything within one arrow length of that centre is a hit.
					PointF centre = new PointF(tip.X - direction.X * cCUSTOM_ARROW_LENGTH / 2, tip.Y - direction.Y * cCUSTOM_ARROW_LENGTH / 2);
					if (GetDistance(centre, point) <= cCUSTOM_ARROW_LENGTH)
					{
						arrow = link.CustomArrows[j];
						return link;
					}
				}
				// The line takes hits within 4 pixels, or within the link's width plus 2 when that
				// is larger: width 1 gives 4, width 5 gives 7.
				if (GetDistanceToSegment(point, from, to) <= Math.Max(4, link.Width + 2))
					return link;
			}
			return null;
		}

		private Point ToSchematic(Point clientPoint)
		{
			// Adds the view origin: client (10,20) with origin (300,0) becomes schematic (310,20).
			return new Point(clientPoint.X + _viewOrigin.X, clientPoint.Y + _viewOrigin.Y);
		}

		private static void CentreNodeOn(Node node, Point point)
		{
			// Uses integer halves, so a 25-pixel-wide node centred on x 100 starts at x 88.
			node.SetPosition(new Point(point.X - node.Region.Width / 2, point.Y - node.Region.Height / 2));
		}
		#endregion Hit Testing

		#region Mouse and Keyboard
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Focus lets Escape reach OnKeyDown. Any tooltip is hidden on every press.
			Focus();
			HideTooltip();
			_mouse = ToSchematic(e.Location);
			// The second press of a double click only leads to the double-click events.
			if (e.Clicks > 1)
				return;

			bool left = e.Button == MouseButtons.Left;
			bool right = e.Button == MouseButtons.Right;
			switch (_mode)
			{
				case Mode.PlacingNode:
					if (left)
						FinishPlacingNode();
					else if (right)
						AbortMode();
					break;
				case Mode.PlacingCanvasInfoBox:
					if (left)
						FinishPlacingCanvasInfoBox();
					else if (right)
						AbortMode();
					break;
				case Mode.PlacingDuplicates:
					if (left)
						FinishPlacingDuplicates();
					else if (right)
						AbortMode();
					break;
				case Mode.AddingLink:
					if (right)
					{
						AbortMode();
					}
					else if (left)
					{
						// The first valid left press picks the start. The next left press ends the
						// link on the node under the mouse, or a release handled in OnMouseUp
						// does; no node means no link.
						Node node = GetNodeAt(_mouse);
						if (_linkStart != null)
						{
							FinishAddingLink(node);
						}
						else if (node != null && ValidateLink(node, null, false))
						{
							_linkStart = node;
							_linkDragging = true;
							// Clearing the hover makes the next move check the node again, this
							// time as an end rather than a start.
							_hoverNode = null;
						}
					}
					break;
				case Mode.MovingLink:
					if (left)
						FinishMovingLink(GetNodeAt(_mouse));
					else if (right)
						AbortMode();
					break;
				case Mode.None:
					// A right press also selects here, so the context menu shown on release
					// applies to what was pressed.
					SelectAt(_mouse, e.Button);
					break;
			}
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Point point = ToSchematic(e.Location);
			// The drag delta is taken against the previous mouse point before that point is
			// overwritten.
			Size delta = new Size(point.X - _mouse.X, point.Y - _mouse.Y);
			_mouse = point;
			// A drag whose button release went elsewhere (to a dialog opened meanwhile) ends here.
			bool leftDown = (e.Button & MouseButtons.Left) != 0;

			switch (_mode)
			{
				case Mode.DraggingNodes:
					if (leftDown)
					{
						MoveNodes(_dragGroup, delta);
						_dragMoved = true;
					}
					else
					{
						// Ends without a dock search, unlike a release.
						EndMode();
					}
					break;
				case Mode.DraggingInfoBox:
					if (leftDown)
						_selectedInfoBox.Offset += delta;
					else
						_mode = Mode.None;
					break;
				case Mode.Selecting:
					if (!leftDown)
						_mode = Mode.None;
					break;
				case Mode.PlacingNode:
					CentreNodeOn(_pendingNode, point);
					break;
				case Mode.PlacingCanvasInfoBox:
					_pendingInfoBox.Offset = new Size(point);
					break;
				case Mode.PlacingDuplicates:
					PlaceDuplicates(point);
					break;
				case Mode.AddingLink:
				case Mode.MovingLink:
					UpdateHover(GetNodeAt(point));
					break;
				case Mode.None:
					UpdateTooltip(point, e.Location);
					// Idle moves only update the tooltip, and they return without repainting.
					return;
			}
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			Point point = ToSchematic(e.Location);
			switch (_mode)
			{
				case Mode.DraggingNodes:
					// The group and the moved flag are read before EndMode. Docking is tried only
					// after a real move.
					HashSet<Node> group = _dragGroup;
					bool moved = _dragMoved;
					EndMode();
					ConnectionPoint[] dock = moved ? FindDock(group) : null;
					if (dock != null)
						CreateDock(dock);
					break;
				case Mode.DraggingInfoBox:
					_mode = Mode.None;
					break;
				case Mode.Selecting:
					Rectangle frame = GetSelectionFrame();
					// Nodes touching the frame are added to the selection, which may still hold
					// nodes kept by control at the press.
					foreach (Node node in _nodes)
					{
						if (node.Region.IntersectsWith(frame) && !_selectedNodes.Contains(node))
							_selectedNodes.Add(node);
					}
					_mode = Mode.None;
					break;
				case Mode.AddingLink:
					// Releasing on the start node keeps drawing: the next click picks the end node.
					if (_linkStart != null && _linkDragging && e.Button == MouseButtons.Left)
					{
						Node end = GetNodeAt(point);
						if (end == _linkStart)
							_linkDragging = false;
						else
							FinishAddingLink(end);
					}
					break;
				case Mode.None:
					if (e.Button == MouseButtons.Right)
						RequestContextMenu(point, e.Location);
					break;
			}
			Invalidate();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			// Double clicks act only when idle and with the left button, checking info box, node
			// and link in the same order as selection.
			if (_mode != Mode.None || e.Button != MouseButtons.Left)
				return;

			Point point = ToSchematic(e.Location);
			InfoBox infoBox = GetInfoBoxAt(point);
			if (infoBox != null)
			{
				InfoBoxDoubleClick?.Invoke(this, new InfoBoxDoubleClickEventArgs(infoBox));
				return;
			}
			Node node = GetNodeAt(point);
			if (node != null)
			{
				NodeDoubleClick?.Invoke(this, new NodeDoubleClickEventArgs(node));
				return;
			}
			LinkCustomArrow arrow;
			LinkConnection link = GetLinkAt(point, out arrow);
			if (link != null)
			{
				LinkDoubleClick?.Invoke(this, new LinkDoubleClickEventArgs(link, arrow));
			}
		}

		/// <summary>
		/// Escape gives up what is being placed, drawn or moved; the key then goes to the owner.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape && _mode != Mode.None)
			{
				AbortMode();
			}
			base.OnKeyDown(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Makes Escape an input key, so OnKeyDown receives it instead of the form handling it
			// as a dialog key.
			return (keyData & Keys.KeyCode) == Keys.Escape || base.IsInputKey(keyData);
		}

		/// <summary>
		/// Asks the owner for the context menu of what lies at the point and shows it.
		/// </summary>
		private void RequestContextMenu(Point point, Point clientPoint)
		{
			ContextMenu menu = null;
			InfoBox infoBox = GetInfoBoxAt(point);
			LinkCustomArrow arrow;
			LinkConnection link;
			if (infoBox != null)
			{
				InfoBoxContextMenuRequestEventArgs args = new InfoBoxContextMenuRequestEventArgs(infoBox);
				InfoBoxContextMenuRequest?.Invoke(this, args);
				menu = args.ContextMenu;
			}
			else if (GetNodeAt(point) != null)
			{
				// A node's menu is requested for the whole selection, which the preceding press
				// has set.
				NodeContextMenuRequestEventArgs args = new NodeContextMenuRequestEventArgs(_selectedNodes);
				NodeContextMenuRequest?.Invoke(this, args);
				menu = args.ContextMenu;
			}
			else if ((link = GetLinkAt(point, out arrow)) != null)
			{
				LinkContextMenuRequestEventArgs args = new LinkContextMenuRequestEventArgs(link);
				LinkContextMenuRequest?.Invoke(this, args);
				menu = args.ContextMenu;
			}

			// Nothing is shown when no handler supplied a menu or the menu has no items.
			if (menu != null && menu.MenuItems.Count > 0)
			{
				menu.Show(this, clientPoint);
			}
		}

		/// <summary>
		/// Shows the owner's tooltip for the custom arrow under the mouse.
		/// </summary>
		private void UpdateTooltip(Point point, Point clientPoint)
		{
			LinkCustomArrow arrow;
			GetLinkAt(point, out arrow);
			// Nothing changes while the mouse stays over the same arrow, or over no arrow.
			if (arrow == _tooltipArrow)
				return;

			HideTooltip();
			_tooltipArrow = arrow;
			if (arrow != null)
			{
				LinkTooltipRequestEventArgs args = new LinkTooltipRequestEventArgs(arrow);
				LinkTooltipRequest?.Invoke(this, args);
				// An arrow with empty text still becomes _tooltipArrow, so the owner is not asked
				// again until the mouse leaves it.
				if (!string.IsNullOrEmpty(args.Text))
				{
					// Offset from the cursor so the tip does not sit under it.
					_toolTip.Show(args.Text, this, clientPoint.X + 12, clientPoint.Y + 18);
				}
			}
		}

		private void HideTooltip()
		{
			_tooltipArrow = null;
			_toolTip.Hide(this);
		}
		#endregion Mouse and Keyboard

		#region Painting
		/// <summary>
		/// Draws what is being placed, drawn, moved or framed.
		/// </summary>
		private void DrawInteraction(Graphics g)
		{
			switch (_mode)
			{
				case Mode.Selecting:
					DrawFrame(g, GetSelectionFrame(), Color.Gray);
					break;
				case Mode.PlacingNode:
					g.DrawImage(_pendingNode.Image, _pendingNode.Region);
					DrawFrame(g, _pendingNode.Region, Color.Gray);
					break;
				case Mode.PlacingCanvasInfoBox:
					DrawInfoBox(g, _pendingInfoBox, true);
					break;
				case Mode.PlacingDuplicates:
					foreach (DuplicateNodeMapping mapping in _duplicates)
					{
						g.DrawImage(mapping.Duplicate.Image, mapping.Duplicate.Region);
						DrawFrame(g, mapping.Duplicate.Region, Color.Gray);
					}
					break;
				case Mode.AddingLink:
				case Mode.MovingLink:
					if (_hoverNode != null)
					{
						// Green when the owner accepts the hovered node, red otherwise.
						DrawFrame(g, _hoverNode.Region, _hoverValid ? Color.Green : Color.Red);
					}
					// While adding, the dashed line runs from the start node's centre to the
					// mouse; while moving, it runs from the unmoved end's connection point. No
					// line is drawn before a start is chosen.
					Point? fixedEnd = null;
					if (_mode == Mode.AddingLink && _linkStart != null)
						fixedEnd = new Point(_linkStart.Region.Left + _linkStart.Region.Width / 2, _linkStart.Region.Top + _linkStart.Region.Height / 2);
					else if (_mode == Mode.MovingLink)
						fixedEnd = (_movingStart ? _movingLink.EndConnectionPoint : _movingLink.StartConnectionPoint).Location;
					if (fixedEnd.HasValue)
					{
						using (Pen pen = new Pen(Color.Gray))
						{
							pen.DashStyle = DashStyle.Dash;
							g.DrawLine(pen, fixedEnd.Value, _mouse);
						}
					}
					break;
			}
		}
		#endregion Painting
	}
}
