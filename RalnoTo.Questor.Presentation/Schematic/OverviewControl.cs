using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// A small picture of the whole of a <see cref="Schematic"/> (nodes as boxes, links as lines)
	/// with a frame round the part it shows. Clicking or dragging in the picture scrolls the schematic there.
	/// </summary>
	public class OverviewControl : Control
	{
		#region Private Fields
		private const int cMARGIN = 10;
		private Schematic _associatedSchematic;
		#endregion Private Fields

		#region Constructors
		public OverviewControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// The schematic shown; null shows nothing.
		/// </summary>
		public Schematic AssociatedSchematic
		{
			get { return _associatedSchematic; }
			set
			{
				if (_associatedSchematic != null)
					_associatedSchematic.ViewChanged -= AssociatedSchematic_ViewChanged;
				_associatedSchematic = value;
				if (_associatedSchematic != null)
					_associatedSchematic.ViewChanged += AssociatedSchematic_ViewChanged;
				Invalidate();
			}
		}
		#endregion Properties

		#region Methods
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_associatedSchematic == null)
				return;

			RectangleF world;
			float scale;
			GetMapping(out world, out scale);

			Graphics g = e.Graphics;
			g.TranslateTransform(cMARGIN, cMARGIN);
			g.ScaleTransform(scale, scale);
			g.TranslateTransform(-world.X, -world.Y);
			using (Pen pen = new Pen(Color.DimGray, 1f / scale))
			{
				foreach (Connection connection in _associatedSchematic.Connections)
				{
					if (connection is LinkConnection)
						g.DrawLine(pen, connection.StartConnectionPoint.Location, connection.EndConnectionPoint.Location);
				}
				foreach (Node node in _associatedSchematic.Nodes)
				{
					g.FillRectangle(Brushes.LightSteelBlue, node.Region);
					g.DrawRectangle(pen, node.Region);
				}
				pen.Color = Color.Red;
				g.DrawRectangle(pen, _associatedSchematic.VisibleArea);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			ScrollTo(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			ScrollTo(e);
		}

		/// <summary>
		/// With the left button down, puts the middle of the schematic's visible area at the point
		/// of the picture under the mouse.
		/// </summary>
		private void ScrollTo(MouseEventArgs e)
		{
			if (_associatedSchematic == null || e.Button != MouseButtons.Left)
				return;

			RectangleF world;
			float scale;
			GetMapping(out world, out scale);
			Size visible = _associatedSchematic.VisibleArea.Size;
			float x = world.X + (e.X - cMARGIN) / scale;
			float y = world.Y + (e.Y - cMARGIN) / scale;
			_associatedSchematic.SetVisibleAreaTopLeft(new Point((int)x - visible.Width / 2, (int)y - visible.Height / 2));
		}

		/// <summary>
		/// The part of the schematic pictured (everything on it and the visible area) and the
		/// scale that fits it into the control.
		/// </summary>
		private void GetMapping(out RectangleF world, out float scale)
		{
			Rectangle bounds = _associatedSchematic.ContentBounds;
			bounds = bounds.IsEmpty ? _associatedSchematic.VisibleArea : Rectangle.Union(bounds, _associatedSchematic.VisibleArea);
			world = bounds;
			float width = Math.Max(1, ClientSize.Width - 2 * cMARGIN);
			float height = Math.Max(1, ClientSize.Height - 2 * cMARGIN);
			scale = Math.Min(width / Math.Max(1, bounds.Width), height / Math.Max(1, bounds.Height));
		}

		private void AssociatedSchematic_ViewChanged(object sender, EventArgs e)
		{
			Invalidate();
		}
		#endregion Methods
	}
}
