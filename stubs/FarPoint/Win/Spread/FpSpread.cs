// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FarPoint.Excel;
using FarPoint.Win.Spread.Drawing;

namespace FarPoint.Win.Spread
{
	/// <summary>
	/// A workbook of sheets and the control that shows the active one. A click makes a cell the
	/// active one; a double click, F2 or Enter edits it in a text box, and typing edits it starting
	/// with what was typed, unless the sheet is protected and the cell locked. Enter or leaving the
	/// box keeps the edit, Escape drops it.
	/// </summary>
	public class FpSpread : ScrollableControl
	{
		private int _activeSheetIndex;
		private TextBox _editor;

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

		#region Editing

		/// <summary>
		/// Raised after the user changed a cell's value by editing it.
		/// </summary>
		public event EventHandler<ChangeEventArgs> Change;

		/// <summary>
		/// Raised when the active cell starts to be edited, while it still holds what it held.
		/// </summary>
		public event EventHandler EditModeOn;

		/// <summary>
		/// True while the active cell is edited; setting it starts editing, clearing it keeps the
		/// edit.
		/// </summary>
		public bool EditMode
		{
			get => _editor != null;
			set
			{
				if (value)
				{
					StartEdit();
				}
				else
				{
					EndEdit(true);
				}
			}
		}

		/// <summary>
		/// The text box the active cell is edited in; null while no cell is edited.
		/// </summary>
		public Control EditingControl => _editor;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			EndEdit(true);
			Focus();
			SheetView sheet = ActiveSheet;
			Point point = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
			if (sheet != null && SheetPainter.HitTest(sheet, point, out int row, out int column))
			{
				sheet.SetActiveCell(row, column);
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			StartEdit();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter)
			{
				StartEdit();
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && !char.IsControl(e.KeyChar) && _editor == null)
			{
				StartEdit();
				if (_editor != null)
				{
					_editor.Text = e.KeyChar.ToString();
					_editor.SelectionStart = _editor.Text.Length;
					e.Handled = true;
				}
			}
		}

		private void StartEdit()
		{
			SheetView sheet = ActiveSheet;
			if (_editor != null || sheet == null)
			{
				return;
			}
			Cell cell = sheet.Cells[sheet.ActiveRow, sheet.ActiveColumn];
			if (sheet.Protect && cell.Locked)
			{
				return;
			}
			Rectangle bounds = SheetPainter.GetCellBounds(sheet, sheet.ActiveRow, sheet.ActiveColumn);
			bounds.Offset(AutoScrollPosition);
			_editor = new TextBox { Bounds = bounds, Text = cell.Text };
			_editor.KeyDown += Editor_KeyDown;
			// Enter and Escape end the edit; the form's OK and Cancel buttons do not take them.
			_editor.PreviewKeyDown += (sender, e) => e.IsInputKey |= e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape;
			_editor.Leave += (sender, e) => EndEdit(true);
			Controls.Add(_editor);
			_editor.Focus();
			_editor.SelectAll();
			EditModeOn?.Invoke(this, EventArgs.Empty);
		}

		private void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				EndEdit(e.KeyCode == Keys.Enter);
			}
		}

		/// <summary>
		/// Closes the text box; a kept edit that changed the text sets the cell to the number
		/// typed, or else to the text, and raises Change, where the cell's type takes that value.
		/// </summary>
		private void EndEdit(bool keep)
		{
			TextBox editor = _editor;
			if (editor == null)
			{
				return;
			}
			// Cleared first: taking the box away makes it raise Leave again.
			_editor = null;
			Controls.Remove(editor);
			editor.Dispose();
			SheetView sheet = ActiveSheet;
			Cell cell = sheet.Cells[sheet.ActiveRow, sheet.ActiveColumn];
			object value = double.TryParse(editor.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double number)
				? number
				: editor.Text.Length == 0 ? null : (object)editor.Text;
			if (keep && editor.Text != cell.Text && (cell.CellType?.Accepts(value) ?? true))
			{
				cell.Value = value;
				Change?.Invoke(this, new ChangeEventArgs(sheet, sheet.ActiveRow, sheet.ActiveColumn));
			}
			Invalidate();
		}

		#endregion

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
