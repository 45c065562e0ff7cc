/*
 * Gives one view over formula arguments that may be a CalcArray, a CalcReference or a single
 * value, so callers can count and read elements without checking the type. Each method tries
 * CalcArray first, then CalcReference, and otherwise treats the argument as a one-by-one block
 * whose only element is the value itself.
 */
using FarPoint.CalcEngine;

namespace RalnoTo.Questor.Domain.Opex
{
	internal static class ArrayHelper
	{
		public static bool IsArrayOrRange(object o) => o is CalcArray || o is CalcReference;

		public static int GetLength(object o)
		{
			var array = o as CalcArray;
			if (array != null)
			{
				return array.RowCount * array.ColumnCount;
			}

			var reference = o as CalcReference;
			if (reference != null)
			{
				return reference.RowCount * reference.ColumnCount;
			}

			return 1;
		}

		public static int GetRowCount(object o)
		{
			var array = o as CalcArray;
			if (array != null)
			{
				return array.RowCount;
			}

			var reference = o as CalcReference;
			if (reference != null)
			{
				return reference.RowCount;
			}

			return 1;
		}

		public static int GetColumnCount(object o)
		{
			var array = o as CalcArray;
			if (array != null)
			{
				return array.ColumnCount;
			}

			var reference = o as CalcReference;
			if (reference != null)
			{
				return reference.ColumnCount;
			}

			return 1;
		}

		public static object GetValue(object o, int i)
		{
			var array = o as CalcArray;
			if (array != null)
			{
				var columnCount = array.ColumnCount;
				// The flat index runs row by row: with 3 columns, i = 7 maps to row 7 / 3 = 2 and
				// column 7 % 3 = 1.
				return array.GetValue(i / columnCount, i % columnCount);
			}

			var reference = o as CalcReference;
			if (reference != null)
			{
				var columnCount = reference.ColumnCount;
				// For a reference, the zero-based offset is shifted by the reference's own Row and
				// Column, while array reads use the offset directly.
				return reference.GetValue(reference.Row + i / columnCount, reference.Column + i % columnCount);
			}

			return o;
		}

		public static object GetValue(object o, int row, int column)
		{
			var array = o as CalcArray;
			if (array != null)
			{
				return array.GetValue(row, column);
			}

			var reference = o as CalcReference;
			if (reference != null)
			{
				return reference.GetValue(reference.Row + row, reference.Column + column);
			}


			return o;
		}

		public static bool IsSubtotal(object o, int i)
		{
			return false;
		}

		public static bool IsSubtotal(object o, int row, int column)
		{
			return false;
		}

		public static bool[] GetRowVisibles(object o)
		{
			if (o is CalcArray)
			{
				return null;
			}

			var reference = o as CalcReference;

			// Only references supply row visibility, and arrays and scalars yield null.
			return reference != null ? reference.GetRowVisibles() : null;

		}
	}
}
