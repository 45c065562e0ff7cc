// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System.Drawing;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
	/// <summary>
	/// One cell, or a block of cells, of a sheet. Setting a property on a block sets it on every
	/// cell of the block; reading gives the top-left cell's. ToString gives the absolute A1
	/// reference, e.g. $D$3 or $G$5:$P$5.
	/// </summary>
	public class Cell
	{
		private readonly SheetView _sheet;
		private readonly int _row;
		private readonly int _column;
		private readonly int _row2;
		private readonly int _column2;

		internal Cell(SheetView sheet, int row, int column, int row2, int column2)
		{
			_sheet = sheet;
			_row = row;
			_column = column;
			_row2 = row2;
			_column2 = column2;
		}

		private CellData Data => _sheet.Model.Find(_row, _column);

		/// <summary>
		/// The value; for a formula its result, with numbers as double. Setting it removes the
		/// formula.
		/// </summary>
		public object Value
		{
			get
			{
				CellData data = Data;
				return data == null ? null : data.Formula == null ? data.Value : _sheet.Evaluator.GetCellValue(_row, _column);
			}
			set
			{
				Set(data => { data.Formula = null; data.Node = null; data.Value = value; });
				_sheet.Touch();
			}
		}

		/// <summary>
		/// The value as text; setting it stores the text as the value, and empty text clears it.
		/// </summary>
		public string Text
		{
			get => Evaluator.FormatValue(Value);
			set => Value = string.IsNullOrEmpty(value) ? null : value;
		}

		/// <summary>
		/// The value as the cell shows it: formatted by its cell type, else as Text.
		/// </summary>
		internal string ShownText => CellType?.Format(Value) ?? Text;

		/// <summary>
		/// The formula without a leading "="; null when the cell has none. Setting null or empty
		/// text removes the formula and keeps its last result as the value.
		/// </summary>
		public string Formula
		{
			get => Data?.Formula;
			set
			{
				string formula = value?.Trim();
				if (formula != null && formula.StartsWith("="))
				{
					formula = formula.Substring(1);
				}
				if (string.IsNullOrEmpty(formula))
				{
					Set((data, row, column) => data.Value = data.Formula == null ? data.Value : _sheet.Evaluator.GetCellValue(row, column));
					Set(data => { data.Formula = null; data.Node = null; });
				}
				else
				{
					Set(data => { data.Formula = formula; data.Node = null; data.Value = null; });
				}
				_sheet.Touch();
			}
		}

		public void SetFormula(string formula) => Formula = formula;

		public string GetFormula() => Formula;

		public object Tag
		{
			get => Data?.Tag;
			set => Set(data => data.Tag = value);
		}

		public string Note
		{
			get => Data?.Note;
			set => Set(data => data.Note = value);
		}

		public string StyleName
		{
			get => Data?.StyleName;
			set => Set(data => data.StyleName = value);
		}

		/// <summary>
		/// The cell's own cell type, else that of its named style.
		/// </summary>
		public BaseCellType CellType
		{
			get => Data?.CellType ?? _sheet.FindStyle(StyleName)?.CellType;
			set => Set(data => data.CellType = value);
		}

		public int ColumnSpan
		{
			get => Data?.ColumnSpan ?? 1;
			set => Set(data => data.ColumnSpan = value);
		}

		public bool Locked
		{
			get => Data?.Locked ?? _sheet.FindStyle(StyleName)?.Locked ?? true;
			set => Set(data => data.Locked = value);
		}

		public Color ForeColor
		{
			get => Data?.ForeColor ?? Color.Empty;
			set => Set(data => data.ForeColor = value);
		}

		public Color BackColor
		{
			get => Data?.BackColor ?? Color.Empty;
			set => Set(data => data.BackColor = value);
		}

		public Font Font
		{
			get => Data?.Font;
			set => Set(data => data.Font = value);
		}

		public CellHorizontalAlignment HorizontalAlignment
		{
			get => Data?.HorizontalAlignment ?? CellHorizontalAlignment.General;
			set => Set(data => data.HorizontalAlignment = value);
		}

		public LineBorder Border
		{
			get => Data?.Border;
			set => Set(data => data.Border = value);
		}

		public Column Column => _sheet.Columns[_column];

		public override string ToString()
		{
			string first = "$" + FormulaParser.ColumnLetters(_column) + "$" + (_row + 1);
			return _row == _row2 && _column == _column2
				? first
				: first + ":$" + FormulaParser.ColumnLetters(_column2) + "$" + (_row2 + 1);
		}

		private void Set(System.Action<CellData> change) => Set((data, row, column) => change(data));

		private void Set(System.Action<CellData, int, int> change)
		{
			for (int row = _row; row <= _row2; row++)
			{
				for (int column = _column; column <= _column2; column++)
				{
					change(_sheet.Model.Get(row, column), row, column);
				}
			}
		}
	}
}
