// Replaces FarPoint Spread; written from the calls that 007 and 009 make to it.
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Excel;
using FarPoint.Win.Spread.Drawing;

namespace FarPoint.Win.Spread
{
	/// <summary>
	/// A workbook of sheets and the control that shows the active one.
	/// </summary>
	public class FpSpread : ScrollableControl
	{
		private int _activeSheetIndex;

		public FpSpread()
		{
			Sheets = new SheetViewCollection(this);
			AutoScroll = true;
			DoubleBuffered = true;
			BackColor = SystemColors.Window;
		}

		public SheetViewCollection Sheets { get; }

		public NamedStyleCollection NamedStyles { get; } = new NamedStyleCollection();

		public int ActiveSheetIndex
		{
			get => _activeSheetIndex;
			set
			{
				_activeSheetIndex = value;
				Invalidate();
			}
		}

		public SheetView ActiveSheet => _activeSheetIndex >= 0 && _activeSheetIndex < Sheets.Count ? Sheets[_activeSheetIndex] : null;

		public bool AllowCellOverflow { get; set; }

		public bool EnableCrossSheetReference { get; set; }

		/// <summary>
		/// Saves every sheet's values to an Excel workbook.
		/// </summary>
		/// <exception cref="ExcelException">The file is open in another program.</exception>
		public void SaveExcel(string fileName) => ExcelWriter.Save(this, fileName);

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			SheetView sheet = ActiveSheet;
			if (sheet == null)
			{
				return;
			}
			AutoScrollMinSize = SheetPainter.GetSize(sheet);
			e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			Rectangle clip = e.ClipRectangle;
			clip.Offset(-AutoScrollPosition.X, -AutoScrollPosition.Y);
			SheetPainter.Paint(e.Graphics, sheet, clip, Font);
		}
	}
}
