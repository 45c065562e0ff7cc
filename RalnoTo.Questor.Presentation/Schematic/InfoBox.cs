using System;
using System.Drawing;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// A box of text on the schematic. Its top left corner lies at <see cref="Offset"/> from the
	/// point the box is anchored to.
	/// </summary>
	public abstract class InfoBox
	{
		#region Constants
		/// <summary>Space between the text and the edge of the box.</summary>
		internal const int cPADDING = 3;
		#endregion Constants

		#region Private Fields
		private static readonly Graphics _measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
		private string _text = string.Empty;
		#endregion Private Fields

		#region Constructors
		internal InfoBox()
		{
			BackColor = Color.White;
			VisibilityRequested = true;
		}
		#endregion Constructors

		#region Properties
		public string Text
		{
			get { return _text; }
			set { _text = value ?? string.Empty; }
		}

		/// <summary>
		/// Distance of the box's top left corner from its anchor.
		/// </summary>
		public Size Offset { get; set; }

		public Color BackColor { get; set; }

		/// <summary>
		/// Whether the box was asked to be shown, even while the schematic hides all info boxes.
		/// </summary>
		public bool VisibilityRequested { get; private set; }

		/// <summary>
		/// Whether the box is shown. Setting it records the request, which comes into effect once
		/// the schematic no longer hides all info boxes.
		/// </summary>
		public bool Visible
		{
			get { return VisibilityRequested && !HiddenBySchematic; }
			set { VisibilityRequested = value; }
		}

		/// <summary>
		/// The point on the schematic the box is anchored to.
		/// </summary>
		internal abstract Point Anchor { get; }

		/// <summary>
		/// Whether the schematic the box belongs to hides it with all other info boxes.
		/// </summary>
		internal virtual bool HiddenBySchematic
		{
			get { return false; }
		}

		/// <summary>
		/// Whether a line is drawn from the anchor to the box.
		/// </summary>
		internal virtual bool HasLeader
		{
			get { return true; }
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// The box's rectangle on the schematic, sized to its text in the given font.
		/// </summary>
		internal Rectangle GetBounds(Font font)
		{
			SizeF size = _measureGraphics.MeasureString(_text.Length == 0 ? " " : _text, font);
			return new Rectangle(Anchor + Offset,
				new Size((int)Math.Ceiling(size.Width) + 2 * cPADDING, (int)Math.Ceiling(size.Height) + 2 * cPADDING));
		}

		/// <summary>
		/// Copies text, offset, colour and visibility request to another box.
		/// </summary>
		internal void CopyTo(InfoBox other)
		{
			other.Text = Text;
			other.Offset = Offset;
			other.BackColor = BackColor;
			other.VisibilityRequested = VisibilityRequested;
		}
		#endregion Methods
	}
}
