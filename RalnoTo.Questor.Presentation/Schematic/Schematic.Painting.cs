using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// Drawing, geometry and scrolling of the schematic.
	/// </summary>
	public partial class Schematic
	{
		#region Constants
		private const float cARROWHEAD_LENGTH = 12f;
		private const float cARROWHEAD_WIDTH = 10f;
		private const float cCUSTOM_ARROW_LENGTH = 10f;
		private const float cCUSTOM_ARROW_WIDTH = 8f;
		private const int cSCROLL_MARGIN = 50;
		#endregion Constants

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			UpdateScrollBars();

			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TranslateTransform(-_viewOrigin.X, -_viewOrigin.Y);
			Draw(g, true);
			DrawInteraction(g);
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			ViewChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Draws links, nodes, info boxes and (if asked) selection marks in schematic coordinates.
		/// </summary>
		private void Draw(Graphics g, bool showSelection)
		{
			foreach (Connection connection in _connections)
			{
				LinkConnection link = connection as LinkConnection;
				if (link != null)
				{
					DrawLink(g, link, showSelection && link == _selectedLink);
				}
			}

			foreach (Node node in GetNodesInPaintOrder())
			{
				g.DrawImage(node.Image, node.Region);
			}

			if (showSelection)
			{
				foreach (Node node in _selectedNodes)
				{
					DrawFrame(g, node.Region, Color.Blue);
				}
			}

			foreach (InfoBox infoBox in GetVisibleInfoBoxes())
			{
				DrawInfoBox(g, infoBox, showSelection && infoBox == _selectedInfoBox);
			}
		}

		private void DrawLink(Graphics g, LinkConnection link, bool selected)
		{
			PointF from;
			PointF to;
			GetVisibleSegment(link, out from, out to);

			using (Pen pen = new Pen(selected ? link.ColorWhenSelected : link.Color, selected ? link.WidthWhenSelected : link.Width))
			using (Brush brush = new SolidBrush(pen.Color))
			{
				if (link.Type == LinkType.DashDotLine)
				{
					pen.DashStyle = DashStyle.DashDot;
				}
				g.DrawLine(pen, link.StartConnectionPoint.Location, link.EndConnectionPoint.Location);

				if (link.DirectionArrowhead == Arrowhead.Large && from != to)
				{
					FillArrow(g, brush, to, GetDirection(from, to), cARROWHEAD_LENGTH, cARROWHEAD_WIDTH);
				}
			}

			// Labels go above the line (or right of an upright line), clear of the arrows.
			PointF lineDirection = GetDirection(from, to);
			PointF normal = lineDirection.X > 0 || (lineDirection.X == 0 && lineDirection.Y > 0)
				? new PointF(lineDirection.Y, -lineDirection.X) : new PointF(-lineDirection.Y, lineDirection.X);
			for (int i = 0; i < link.CustomArrows.Count; i++)
			{
				LinkCustomArrow arrow = link.CustomArrows[i];
				PointF tip;
				PointF direction;
				GetCustomArrowPlace(link, i, from, to, out tip, out direction);
				using (Brush brush = new SolidBrush(arrow.Colour))
				{
					FillArrow(g, brush, tip, direction, cCUSTOM_ARROW_LENGTH, cCUSTOM_ARROW_WIDTH);
					if (!string.IsNullOrEmpty(arrow.Label))
					{
						SizeF size = g.MeasureString(arrow.Label, Font);
						PointF centre = new PointF(tip.X - direction.X * cCUSTOM_ARROW_LENGTH / 2 + normal.X * (size.Width / 2 + 4),
							tip.Y - direction.Y * cCUSTOM_ARROW_LENGTH / 2 + normal.Y * (size.Height / 2 + 4));
						g.DrawString(arrow.Label, Font, brush, centre.X - size.Width / 2, centre.Y - size.Height / 2);
					}
				}
			}
		}

		private void DrawInfoBox(Graphics g, InfoBox infoBox, bool selected)
		{
			Rectangle bounds = infoBox.GetBounds(Font);
			if (infoBox.HasLeader)
			{
				Point anchor = infoBox.Anchor;
				Point nearest = new Point(Math.Max(bounds.Left, Math.Min(anchor.X, bounds.Right)), Math.Max(bounds.Top, Math.Min(anchor.Y, bounds.Bottom)));
				g.DrawLine(Pens.Gray, anchor, nearest);
			}

			using (Brush back = new SolidBrush(infoBox.BackColor))
			using (Brush fore = new SolidBrush(ForeColor))
			{
				g.FillRectangle(back, bounds);
				g.DrawRectangle(Pens.DimGray, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
				g.DrawString(infoBox.Text, Font, fore, bounds.X + InfoBox.cPADDING, bounds.Y + InfoBox.cPADDING);
			}
			if (selected)
			{
				DrawFrame(g, bounds, Color.Blue);
			}
		}

		private static void DrawFrame(Graphics g, Rectangle rectangle, Color colour)
		{
			using (Pen pen = new Pen(colour))
			{
				pen.DashStyle = DashStyle.Dash;
				g.DrawRectangle(pen, Rectangle.Inflate(rectangle, 2, 2));
			}
		}

		/// <summary>
		/// Fills an arrowhead whose tip is at <paramref name="tip"/>, pointing along the unit vector
		/// <paramref name="direction"/>.
		/// </summary>
		private static void FillArrow(Graphics g, Brush brush, PointF tip, PointF direction, float length, float width)
		{
			PointF baseCentre = new PointF(tip.X - direction.X * length, tip.Y - direction.Y * length);
			PointF side = new PointF(-direction.Y * width / 2, direction.X * width / 2);
			g.FillPolygon(brush, new[]
			{
				tip,
				new PointF(baseCentre.X + side.X, baseCentre.Y + side.Y),
				new PointF(baseCentre.X - side.X, baseCentre.Y - side.Y)
			});
		}

		/// <summary>
		/// A picture of the whole schematic, without selection marks.
		/// </summary>
		internal Bitmap CreateImage()
		{
			Rectangle bounds = ContentBounds;
			bounds.Inflate(10, 10);
			Bitmap image = new Bitmap(bounds.Width, bounds.Height);
			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(BackColor);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.TranslateTransform(-bounds.X, -bounds.Y);
				Draw(g, false);
			}
			return image;
		}
		#endregion Painting

		#region Geometry
		/// <summary>
		/// The rectangle holding every node, link and shown info box; empty when there is nothing.
		/// </summary>
		internal Rectangle ContentBounds
		{
			get
			{
				List<Rectangle> parts = new List<Rectangle>();
				foreach (Node node in _nodes)
				{
					parts.Add(node.Region);
				}
				foreach (Connection connection in _connections)
				{
					Point start = connection.StartConnectionPoint.Location;
					Point end = connection.EndConnectionPoint.Location;
					parts.Add(Rectangle.FromLTRB(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X) + 1, Math.Max(start.Y, end.Y) + 1));
				}
				foreach (InfoBox infoBox in GetVisibleInfoBoxes())
				{
					parts.Add(infoBox.GetBounds(Font));
				}

				Rectangle bounds = Rectangle.Empty;
				for (int i = 0; i < parts.Count; i++)
				{
					bounds = i == 0 ? parts[i] : Rectangle.Union(bounds, parts[i]);
				}
				return bounds;
			}
		}

		/// <summary>
		/// Nodes from back to front: nodes in front of a dock (ForeNode) come last.
		/// </summary>
		private List<Node> GetNodesInPaintOrder()
		{
			HashSet<Node> foreNodes = new HashSet<Node>();
			foreach (Connection connection in _connections)
			{
				DockConnection dock = connection as DockConnection;
				if (dock != null && dock.ForeNode != null)
				{
					foreNodes.Add(dock.ForeNode);
				}
			}

			List<Node> nodes = new List<Node>();
			List<Node> front = new List<Node>();
			foreach (Node node in _nodes)
			{
				(foreNodes.Contains(node) ? front : nodes).Add(node);
			}
			nodes.AddRange(front);
			return nodes;
		}

		/// <summary>
		/// The shown labels of nodes and links and the annotations, from back to front.
		/// </summary>
		private List<InfoBox> GetVisibleInfoBoxes()
		{
			List<InfoBox> infoBoxes = new List<InfoBox>();
			foreach (Node node in _nodes)
			{
				if (node.InfoBox != null && node.InfoBox.Visible)
					infoBoxes.Add(node.InfoBox);
			}
			foreach (Connection connection in _connections)
			{
				LinkConnection link = connection as LinkConnection;
				if (link != null && link.InfoBox != null && link.InfoBox.Visible)
					infoBoxes.Add(link.InfoBox);
			}
			foreach (CanvasInfoBox infoBox in _canvasInfoBoxes)
			{
				if (infoBox.Visible)
					infoBoxes.Add(infoBox);
			}
			return infoBoxes;
		}

		/// <summary>
		/// The part of a link's line outside its two nodes: from where it leaves the start node to
		/// where it reaches the end node. A link whose nodes overlap, or that starts and ends on
		/// one node, gives the whole line.
		/// </summary>
		private static void GetVisibleSegment(LinkConnection link, out PointF from, out PointF to)
		{
			PointF start = link.StartConnectionPoint.Location;
			PointF end = link.EndConnectionPoint.Location;
			float tStart = 0f;
			float tEnd = 1f;
			if (link.StartNode != link.EndNode)
			{
				tStart = GetExitParameter(start, end, link.StartNode.Region);
				tEnd = 1f - GetExitParameter(end, start, link.EndNode.Region);
				if (tStart >= tEnd)
				{
					tStart = 0f;
					tEnd = 1f;
				}
			}
			from = Interpolate(start, end, tStart);
			to = Interpolate(start, end, tEnd);
		}

		/// <summary>
		/// How far along the line from <paramref name="a"/> to <paramref name="b"/> (0 to 1) it
		/// leaves the rectangle; 0 when <paramref name="a"/> lies outside it.
		/// </summary>
		private static float GetExitParameter(PointF a, PointF b, Rectangle rectangle)
		{
			if (a.X < rectangle.Left || a.X > rectangle.Right || a.Y < rectangle.Top || a.Y > rectangle.Bottom)
			{
				return 0f;
			}

			float t = 1f;
			float dx = b.X - a.X;
			float dy = b.Y - a.Y;
			if (dx > 0)
				t = Math.Min(t, (rectangle.Right - a.X) / dx);
			else if (dx < 0)
				t = Math.Min(t, (rectangle.Left - a.X) / dx);
			if (dy > 0)
				t = Math.Min(t, (rectangle.Bottom - a.Y) / dy);
			else if (dy < 0)
				t = Math.Min(t, (rectangle.Top - a.Y) / dy);
			return Math.Max(0f, t);
		}

		/// <summary>
		/// Custom arrows are spread evenly along the visible part of the line. The tip of each
		/// points towards its To node.
		/// </summary>
		private static void GetCustomArrowPlace(LinkConnection link, int index, PointF from, PointF to, out PointF tip, out PointF direction)
		{
			LinkCustomArrow arrow = link.CustomArrows[index];
			PointF centre = Interpolate(from, to, (index + 1f) / (link.CustomArrows.Count + 1f));
			direction = GetDirection(from, to);
			if (arrow.From == link.EndNode && arrow.To == link.StartNode)
			{
				direction = new PointF(-direction.X, -direction.Y);
			}
			tip = new PointF(centre.X + direction.X * cCUSTOM_ARROW_LENGTH / 2, centre.Y + direction.Y * cCUSTOM_ARROW_LENGTH / 2);
		}

		private static PointF Interpolate(PointF a, PointF b, float t)
		{
			return new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
		}

		/// <summary>
		/// The unit vector from <paramref name="a"/> towards <paramref name="b"/>; pointing down
		/// when the two are the same.
		/// </summary>
		private static PointF GetDirection(PointF a, PointF b)
		{
			float dx = b.X - a.X;
			float dy = b.Y - a.Y;
			float length = (float)Math.Sqrt(dx * dx + dy * dy);
			return length > 0 ? new PointF(dx / length, dy / length) : new PointF(0f, 1f);
		}

		private static double GetDistance(PointF a, PointF b)
		{
			double dx = a.X - b.X;
			double dy = a.Y - b.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		private static double GetDistanceToSegment(PointF p, PointF a, PointF b)
		{
			double dx = b.X - a.X;
			double dy = b.Y - a.Y;
			double lengthSquared = dx * dx + dy * dy;
			double t = lengthSquared > 0 ? ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared : 0;
			t = Math.Max(0, Math.Min(1, t));
			return GetDistance(p, new PointF((float)(a.X + t * dx), (float)(a.Y + t * dy)));
		}
		#endregion Geometry

		#region Scrolling
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int barWidth = SystemInformation.VerticalScrollBarWidth;
			int barHeight = SystemInformation.HorizontalScrollBarHeight;
			_vScrollBar.SetBounds(ClientSize.Width - barWidth, 0, barWidth, Math.Max(0, ClientSize.Height - barHeight));
			_hScrollBar.SetBounds(0, ClientSize.Height - barHeight, Math.Max(0, ClientSize.Width - barWidth), barHeight);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			int step = -e.Delta * 40 / 120;
			if ((ModifierKeys & Keys.Shift) != 0)
				SetVisibleAreaTopLeft(new Point(_viewOrigin.X + step, _viewOrigin.Y));
			else
				SetVisibleAreaTopLeft(new Point(_viewOrigin.X, _viewOrigin.Y + step));
		}

		private void ScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			if (sender == _hScrollBar)
				_viewOrigin.X = e.NewValue;
			else
				_viewOrigin.Y = e.NewValue;
			Invalidate();
		}

		/// <summary>
		/// The scroll bars reach over everything on the schematic plus a margin, and over the
		/// visible area.
		/// </summary>
		private void UpdateScrollBars()
		{
			Rectangle view = VisibleArea;
			Rectangle all = ContentBounds;
			all.Inflate(cSCROLL_MARGIN, cSCROLL_MARGIN);
			all = Rectangle.Union(all, view);
			SetScrollRange(_hScrollBar, all.Left, all.Right, view.Width, view.X);
			SetScrollRange(_vScrollBar, all.Top, all.Bottom, view.Height, view.Y);
		}

		private static void SetScrollRange(ScrollBar bar, int minimum, int maximum, int page, int value)
		{
			bar.Minimum = Math.Min(minimum, bar.Minimum);
			bar.Maximum = Math.Max(maximum, bar.Maximum);
			bar.Value = Math.Max(minimum, Math.Min(value, maximum));
			bar.Minimum = minimum;
			bar.Maximum = maximum;
			bar.LargeChange = Math.Max(1, page);
			bar.SmallChange = 20;
		}
		#endregion Scrolling
	}
}
