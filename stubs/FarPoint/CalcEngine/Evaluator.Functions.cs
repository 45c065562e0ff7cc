// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FarPoint.CalcEngine
{
	/// <summary>
	/// The functions that the sheets' formulas call. A custom function of the same name comes
	/// first.
	/// </summary>
	internal sealed partial class Evaluator
	{
		private object CallFunction(FormulaNode node, int row, int column)
		{
			FunctionInfo custom = _sheet.FindFunction(node.Name);
			if (custom != null)
			{
				return CallCustom(custom, node.Args, row, column);
			}

			FormulaNode[] args = node.Args;
			switch (node.Name.ToUpperInvariant())
			{
				case "SUM":
					return Numbers(args, row, column).Sum();
				case "MAX":
					List<double> forMax = Numbers(args, row, column);
					return forMax.Count == 0 ? 0d : forMax.Max();
				case "MIN":
					List<double> forMin = Numbers(args, row, column);
					return forMin.Count == 0 ? 0d : forMin.Min();
				case "AVERAGE":
					List<double> forAverage = Numbers(args, row, column);
					return forAverage.Count == 0 ? throw new ErrorSignal(CalcError.DivideByZero) : forAverage.Average();
				case "IF":
					bool condition = ToBool(Value(args[0], row, column));
					return condition ? Evaluate(args[1], row, column) : args.Length > 2 ? Evaluate(args[2], row, column) : (object)false;
				case "CHOOSE":
					int choice = (int)Math.Truncate(Number(args[0], row, column));
					return choice < 1 || choice >= args.Length ? throw new ErrorSignal(CalcError.Value) : Evaluate(args[choice], row, column);
				case "AND":
					return Logicals(args, row, column).All(b => b);
				case "OR":
					return Logicals(args, row, column).Any(b => b);
				case "NOT":
					return !ToBool(Value(args[0], row, column));
				case "TRUE":
					return true;
				case "FALSE":
					return false;
				case "ROUND":
					return Round(Number(args[0], row, column), Digits(args, row, column), MidpointRounding.AwayFromZero);
				case "ROUNDUP":
					return RoundAway(Number(args[0], row, column), Digits(args, row, column), Math.Ceiling);
				case "ROUNDDOWN":
					return RoundAway(Number(args[0], row, column), Digits(args, row, column), Math.Floor);
				case "INT":
					return Math.Floor(Number(args[0], row, column));
				case "MOD":
					double number = Number(args[0], row, column);
					double divisor = Number(args[1], row, column);
					return divisor == 0 ? throw new ErrorSignal(CalcError.DivideByZero) : number - divisor * Math.Floor(number / divisor);
				case "SIGN":
					return (double)Math.Sign(Number(args[0], row, column));
				case "LOG":
					double x = Number(args[0], row, column);
					double logBase = args.Length > 1 ? Number(args[1], row, column) : 10;
					if (x <= 0 || logBase <= 0)
					{
						throw new ErrorSignal(CalcError.Number);
					}
					return logBase == 1 ? throw new ErrorSignal(CalcError.DivideByZero) : Math.Log(x) / Math.Log(logBase);
				case "SUMPRODUCT":
					return SumProduct(args, row, column);
				case "COLUMNS":
					object range = Evaluate(args[0], row, column);
					return (double)(range is CalcReference ? ((CalcReference)range).ColumnCount : range is CalcArray ? ((CalcArray)range).ColumnCount : 1);
				default:
					throw new ErrorSignal(CalcError.Name);
			}
		}

		/// <summary>
		/// Arguments that the function accepts as references are handed over as evaluated, a range
		/// staying a CalcReference; the others as single values with numbers as double. An error
		/// thrown by the function becomes #VALUE!.
		/// </summary>
		private object CallCustom(FunctionInfo function, FormulaNode[] nodes, int row, int column)
		{
			if (nodes.Length < function.MinArgs || nodes.Length > function.MaxArgs)
			{
				throw new ErrorSignal(CalcError.Value);
			}
			object[] args = new object[nodes.Length];
			for (int i = 0; i < args.Length; i++)
			{
				object arg = Evaluate(nodes[i], row, column);
				args[i] = function.AcceptsReference(i) ? arg : Scalar(arg, row, column);
			}
			object result;
			try
			{
				result = function.Evaluate(args);
			}
			catch (Exception e) when (!(e is DepthException))
			{
				result = CalcError.Value;
			}
			return function.AcceptsReferenceReturn() ? result : Scalar(result, row, column);
		}

		/// <summary>
		/// The numbers among the arguments: in a range only numbers count, while a value given
		/// directly may also be a boolean or numeric text. Errors stop the formula.
		/// </summary>
		private List<double> Numbers(FormulaNode[] args, int row, int column)
		{
			List<double> numbers = new List<double>();
			foreach (FormulaNode arg in args)
			{
				object value = Evaluate(arg, row, column);
				if (!IsRange(value))
				{
					value = Scalar(value, row, column);
					if (value != null)
					{
						numbers.Add(ToNumber(value));
					}
					continue;
				}
				foreach (object item in Items(value))
				{
					if (item is CalcError)
					{
						throw new ErrorSignal((CalcError)item);
					}
					if (item is double)
					{
						numbers.Add((double)item);
					}
				}
			}
			return numbers;
		}

		/// <summary>
		/// The truth values among the arguments; text and blanks in a range are skipped, and no
		/// value at all is #VALUE!.
		/// </summary>
		private List<bool> Logicals(FormulaNode[] args, int row, int column)
		{
			List<bool> logicals = new List<bool>();
			foreach (FormulaNode arg in args)
			{
				object value = Evaluate(arg, row, column);
				foreach (object item in IsRange(value) ? Items(value) : new[] { Scalar(value, row, column) })
				{
					if (item is CalcError)
					{
						throw new ErrorSignal((CalcError)item);
					}
					if (item is double || item is bool || (!IsRange(value) && item != null))
					{
						logicals.Add(ToBool(item));
					}
				}
			}
			return logicals.Count == 0 ? throw new ErrorSignal(CalcError.Value) : logicals;
		}

		private object SumProduct(FormulaNode[] args, int row, int column)
		{
			List<object[]> arrays = args.Select(a => Items(Evaluate(a, row, column)).ToArray()).ToList();
			if (arrays.Any(a => a.Length != arrays[0].Length))
			{
				throw new ErrorSignal(CalcError.Value);
			}
			double sum = 0;
			for (int i = 0; i < arrays[0].Length; i++)
			{
				double product = 1;
				foreach (object[] array in arrays)
				{
					if (array[i] is CalcError)
					{
						throw new ErrorSignal((CalcError)array[i]);
					}
					product *= array[i] is double ? (double)array[i] : 0;
				}
				sum += product;
			}
			return sum;
		}

		private int Digits(FormulaNode[] args, int row, int column) => args.Length > 1 ? (int)Math.Truncate(Number(args[1], row, column)) : 0;

		private static double Round(double value, int digits, MidpointRounding mode)
		{
			if (digits >= 0)
			{
				return Math.Round(value, Math.Min(digits, 15), mode);
			}
			double factor = Math.Pow(10, -digits);
			return Math.Round(value / factor, mode) * factor;
		}

		/// <summary>
		/// Rounds the size of the value up or down at the given digit, keeping its sign. The
		/// scaled value is first cut to 10 decimals, so that 0.1+0.2 does not round up to 0.4.
		/// </summary>
		private static double RoundAway(double value, int digits, Func<double, double> direction)
		{
			double factor = Math.Pow(10, digits);
			double scaled = Math.Round(Math.Abs(value) * factor, 10);
			return Math.Sign(value) * direction(scaled) / factor;
		}
	}
}
