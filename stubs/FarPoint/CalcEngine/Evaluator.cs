// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Threading;
using ClosedXML.Parser;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace FarPoint.CalcEngine
{
	/// <summary>
	/// Evaluates the formulas of one sheet on demand. A result is kept until the sheet changes;
	/// a circular reference reads the value of the previous pass and, with Iteration on, the
	/// sheet is recalculated up to MaximumIterations times. Blank cells read as 0 in arithmetic,
	/// booleans as 1 and 0, and IF and CHOOSE evaluate only the branch they take.
	/// </summary>
	internal sealed partial class Evaluator
	{
		/// <summary>
		/// Iteration stops early once no value changes by more than this.
		/// </summary>
		private const double _maximumChange = 0.001;

		/// <summary>
		/// Nesting of cells allowed on the caller's stack; deeper chains are evaluated again on a
		/// thread with a large stack.
		/// </summary>
		private const int _shallowDepth = 200;

		private readonly SheetView _sheet;
		private int _depth;
		private int _depthLimit = _shallowDepth;
		private bool _circular;
		private double _change;

		public Evaluator(SheetView sheet)
		{
			_sheet = sheet;
		}

		#region Cells

		/// <summary>
		/// The value of a cell as formulas see it: numbers as double, formulas evaluated.
		/// </summary>
		public object GetCellValue(int row, int column)
		{
			CellData data = _sheet.Model.Find(row, column);
			if (data == null)
			{
				return null;
			}
			if (data.Formula == null)
			{
				return Normalise(data.Value);
			}
			if (data.Stamp == _sheet.Stamp)
			{
				return data.Result;
			}
			if (data.Busy)
			{
				_circular = true;
				return data.Result;
			}
			return _depth == 0 ? EvaluateTop(data, row, column) : Compute(data, row, column);
		}

		private object EvaluateTop(CellData data, int row, int column)
		{
			_circular = false;
			_change = 0;
			object result = ComputeOnEnoughStack(data, row, column);
			if (_circular && _sheet.Iteration)
			{
				for (int i = 1; i < _sheet.MaximumIterations; i++)
				{
					_sheet.Touch();
					_change = 0;
					result = ComputeOnEnoughStack(data, row, column);
					if (_change < _maximumChange)
					{
						break;
					}
				}
			}
			return result;
		}

		private object ComputeOnEnoughStack(CellData data, int row, int column)
		{
			try
			{
				return Compute(data, row, column);
			}
			catch (DepthException)
			{
				object result = null;
				Exception failure = null;
				Thread thread = new Thread(() =>
				{
					_depthLimit = int.MaxValue;
					try
					{
						result = Compute(data, row, column);
					}
					catch (Exception e)
					{
						failure = e;
					}
					finally
					{
						_depthLimit = _shallowDepth;
					}
				}, 256 * 1024 * 1024);
				thread.Start();
				thread.Join();
				if (failure != null)
				{
					ExceptionDispatchInfo.Capture(failure).Throw();
				}
				return result;
			}
		}

		private object Compute(CellData data, int row, int column)
		{
			if (_depth >= _depthLimit)
			{
				throw new DepthException();
			}
			_depth++;
			data.Busy = true;
			try
			{
				if (data.Node == null)
				{
					data.Node = FormulaParser.Parse(data.Formula);
				}
				object result;
				try
				{
					result = Scalar(Evaluate(data.Node, row, column), row, column) ?? 0d;
				}
				catch (ErrorSignal signal)
				{
					result = signal.Error;
				}
				if (result is double && data.Result is double)
				{
					_change = Math.Max(_change, Math.Abs((double)result - (double)data.Result));
				}
				data.Result = result;
				data.Stamp = _sheet.Stamp;
				return result;
			}
			finally
			{
				data.Busy = false;
				_depth--;
			}
		}

		#endregion

		#region Nodes

		/// <summary>
		/// Evaluates a node to a value or, for references and names, to a CalcReference.
		/// </summary>
		private object Evaluate(FormulaNode node, int row, int column)
		{
			switch (node.Kind)
			{
				case FormulaNode.NodeKind.Constant:
					return node.Value;
				case FormulaNode.NodeKind.Reference:
					if (node.MayBeName && _sheet.FindName(node.Name) != null)
					{
						return Evaluate(_sheet.FindName(node.Name), row, column);
					}
					return ToReference(node);
				case FormulaNode.NodeKind.Name:
					FormulaNode definition = _sheet.FindName(node.Name);
					if (definition == null)
					{
						throw new ErrorSignal(CalcError.Name);
					}
					return Evaluate(definition, row, column);
				case FormulaNode.NodeKind.Function:
					return CallFunction(node, row, column);
				case FormulaNode.NodeKind.Unary:
					return EvaluateUnary(node, row, column);
				default:
					return EvaluateBinary(node, row, column);
			}
		}

		private CalcReference ToReference(FormulaNode node)
		{
			int row1 = node.Row1 < 0 ? 0 : Math.Min(node.Row1, node.Row2);
			int row2 = node.Row1 < 0 ? _sheet.RowCount - 1 : Math.Max(node.Row1, node.Row2);
			int column1 = node.Column1 < 0 ? 0 : Math.Min(node.Column1, node.Column2);
			int column2 = node.Column1 < 0 ? _sheet.ColumnCount - 1 : Math.Max(node.Column1, node.Column2);
			return new CalcReference(_sheet, row1, column1, row2 - row1 + 1, column2 - column1 + 1);
		}

		private object EvaluateUnary(FormulaNode node, int row, int column)
		{
			switch (node.UnaryOp)
			{
				case UnaryOperation.Minus:
					return -Number(node.Args[0], row, column);
				case UnaryOperation.Percent:
					return Number(node.Args[0], row, column) / 100;
				default:
					return Value(node.Args[0], row, column);
			}
		}

		private object EvaluateBinary(FormulaNode node, int row, int column)
		{
			if (node.BinaryOp == BinaryOperation.Range)
			{
				CalcReference first = Evaluate(node.Args[0], row, column) as CalcReference;
				CalcReference second = Evaluate(node.Args[1], row, column) as CalcReference;
				if (first == null || second == null)
				{
					throw new ErrorSignal(CalcError.Value);
				}
				int row1 = Math.Min(first.Row, second.Row);
				int column1 = Math.Min(first.Column, second.Column);
				int row2 = Math.Max(first.Row + first.RowCount, second.Row + second.RowCount);
				int column2 = Math.Max(first.Column + first.ColumnCount, second.Column + second.ColumnCount);
				return new CalcReference(_sheet, row1, column1, row2 - row1, column2 - column1);
			}

			object left = Value(node.Args[0], row, column);
			object right = Value(node.Args[1], row, column);
			switch (node.BinaryOp)
			{
				case BinaryOperation.Concat:
					return ToText(left) + ToText(right);
				case BinaryOperation.Addition:
					return ToNumber(left) + ToNumber(right);
				case BinaryOperation.Subtraction:
					return ToNumber(left) - ToNumber(right);
				case BinaryOperation.Multiplication:
					return ToNumber(left) * ToNumber(right);
				case BinaryOperation.Division:
					double divisor = ToNumber(right);
					double dividend = ToNumber(left);
					return divisor == 0 ? throw new ErrorSignal(CalcError.DivideByZero) : dividend / divisor;
				case BinaryOperation.Power:
					double power = Math.Pow(ToNumber(left), ToNumber(right));
					return double.IsNaN(power) || double.IsInfinity(power) ? throw new ErrorSignal(CalcError.Number) : power;
				case BinaryOperation.Equal:
					return Compare(left, right) == 0;
				case BinaryOperation.NotEqual:
					return Compare(left, right) != 0;
				case BinaryOperation.LessThan:
					return Compare(left, right) < 0;
				case BinaryOperation.LessOrEqualThan:
					return Compare(left, right) <= 0;
				case BinaryOperation.GreaterThan:
					return Compare(left, right) > 0;
				case BinaryOperation.GreaterOrEqualThan:
					return Compare(left, right) >= 0;
				default:
					throw new ErrorSignal(CalcError.Value);
			}
		}

		/// <summary>
		/// Blanks take the type of the other side; a boolean compared with a number counts as 1 or
		/// 0; otherwise numbers sort before text and text before booleans, and text compares
		/// without regard to case.
		/// </summary>
		private static int Compare(object left, object right)
		{
			left = left ?? Blank(right);
			right = right ?? Blank(left);
			if (left is bool && right is double)
			{
				left = (bool)left ? 1d : 0d;
			}
			if (right is bool && left is double)
			{
				right = (bool)right ? 1d : 0d;
			}
			int leftRank = Rank(left);
			int rightRank = Rank(right);
			if (leftRank != rightRank)
			{
				return leftRank.CompareTo(rightRank);
			}
			if (left is string)
			{
				return string.Compare((string)left, (string)right, StringComparison.OrdinalIgnoreCase);
			}
			return left is bool ? ((bool)left).CompareTo((bool)right) : ((double)left).CompareTo((double)right);
		}

		private static object Blank(object other) => other is string ? string.Empty : other is bool ? (object)false : 0d;

		private static int Rank(object value) => value is double ? 0 : value is string ? 1 : 2;

		#endregion

		#region Values

		/// <summary>
		/// Evaluates a node to one value; an error stops the formula.
		/// </summary>
		private object Value(FormulaNode node, int row, int column)
		{
			object value = Scalar(Evaluate(node, row, column), row, column);
			if (value is CalcError)
			{
				throw new ErrorSignal((CalcError)value);
			}
			return value;
		}

		private double Number(FormulaNode node, int row, int column) => ToNumber(Value(node, row, column));

		/// <summary>
		/// Reads a range as one value: a single cell gives its value, a row or column gives the cell
		/// in the formula's own column or row, anything else #VALUE!.
		/// </summary>
		private object Scalar(object value, int row, int column)
		{
			CalcReference reference = value as CalcReference;
			if (reference != null)
			{
				return Pick(reference.Row, reference.Column, reference.RowCount, reference.ColumnCount, row, column,
					(r, c) => GetCellValue(reference.Row + r, reference.Column + c));
			}
			CalcArray array = value as CalcArray;
			if (array != null)
			{
				return Pick(array.Row, array.Column, array.RowCount, array.ColumnCount, row, column,
					(r, c) => Normalise(array.GetValue(r, c)));
			}
			return Normalise(value);
		}

		private static object Pick(int top, int left, int rowCount, int columnCount, int row, int column, Func<int, int, object> read)
		{
			if (rowCount == 1 && columnCount == 1)
			{
				return read(0, 0);
			}
			if (rowCount == 1 && column >= left && column < left + columnCount)
			{
				return read(0, column - left);
			}
			if (columnCount == 1 && row >= top && row < top + rowCount)
			{
				return read(row - top, 0);
			}
			return CalcError.Value;
		}

		/// <summary>
		/// The values of a range, row by row; a single value gives itself.
		/// </summary>
		private IEnumerable<object> Items(object value)
		{
			CalcReference reference = value as CalcReference;
			CalcArray array = value as CalcArray;
			if (reference == null && array == null)
			{
				yield return value;
				yield break;
			}
			int rowCount = reference != null ? reference.RowCount : array.RowCount;
			int columnCount = reference != null ? reference.ColumnCount : array.ColumnCount;
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					yield return reference != null ? GetCellValue(reference.Row + r, reference.Column + c) : Normalise(array.GetValue(r, c));
				}
			}
		}

		private static bool IsRange(object value) => value is CalcReference || value is CalcArray;

		internal static object First(object value)
		{
			CalcReference reference = value as CalcReference;
			if (reference != null)
			{
				return reference.GetValue(reference.Row, reference.Column);
			}
			CalcArray array = value as CalcArray;
			return array != null ? array.GetValue(0, 0) : value;
		}

		/// <summary>
		/// Numbers of any type become double; everything else is kept.
		/// </summary>
		internal static object Normalise(object value)
		{
			switch (Convert.GetTypeCode(value))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Decimal:
					return Convert.ToDouble(value, CultureInfo.InvariantCulture);
				default:
					return value;
			}
		}

		internal static bool TryToNumber(object value, out double number)
		{
			value = Normalise(value);
			number = 0;
			if (value == null)
			{
				return true;
			}
			if (value is double)
			{
				number = (double)value;
				return true;
			}
			if (value is bool)
			{
				number = (bool)value ? 1 : 0;
				return true;
			}
			string text = value as string;
			return text != null
				&& (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
					|| double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number));
		}

		private static double ToNumber(object value)
		{
			double number;
			if (!TryToNumber(value, out number))
			{
				throw new ErrorSignal(value as CalcError ?? CalcError.Value);
			}
			return number;
		}

		private static bool ToBool(object value)
		{
			string text = value as string;
			if (text != null)
			{
				bool flag;
				return bool.TryParse(text, out flag) ? flag : throw new ErrorSignal(CalcError.Value);
			}
			return ToNumber(value) != 0;
		}

		private static string ToText(object value)
		{
			if (value is bool)
			{
				return (bool)value ? "TRUE" : "FALSE";
			}
			return FormatValue(value);
		}

		/// <summary>
		/// The text of a value as a cell shows it.
		/// </summary>
		internal static string FormatValue(object value)
		{
			value = Normalise(value);
			if (value is double)
			{
				return ((double)value).ToString("G15", CultureInfo.CurrentCulture);
			}
			return value == null ? string.Empty : value.ToString();
		}

		#endregion

		/// <summary>
		/// Carries an error value out of a formula.
		/// </summary>
		private sealed class ErrorSignal : Exception
		{
			public ErrorSignal(CalcError error)
			{
				Error = error;
			}

			public CalcError Error { get; }
		}

		private sealed class DepthException : Exception
		{
		}
	}
}
