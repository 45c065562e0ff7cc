/*
 * Implements the INDEX function for the Spread calc engine by returning a rectangular view over
 * the first argument rather than copying values. Evaluate checks the row, column and area
 * arguments and picks a window. The nested ArraySlice holds that window's offset and size and
 * reads each cell through ArrayHelper.GetValue, so the source may be an array, a reference or a
 * scalar.
 */
using System;

using FarPoint.CalcEngine;

namespace RalnoTo.Questor.Domain.Opex
{
	[Serializable()]
	public class IndexFunctionInfo : FunctionInfo
	{
		public override string Name => "INDEX";

		public override int MinArgs => 2;

		public override int MaxArgs => 4;

		public override bool AcceptsReferenceReturn() => true;

		public override bool AcceptsReference(int i) => true;

		public override object Evaluate(object[] args)
		{
			var array = args[0];

			int rowCount;
			int columnCount;

			// In the two-argument form, the index runs along whichever dimension is 1. For
			// example, a 1x5 row with index 3 gives a 1x1 slice at column 2, and index 0 gives the
			// whole vector.
			if (args.Length == 2)
			{
				var index = CalcHelper.ArgumentExists(args, 1) ? CalcConvert.ToInt(args[1]) : 0;

				rowCount = ArrayHelper.GetRowCount(array);
				columnCount = ArrayHelper.GetColumnCount(array);

				// A two-dimensional source has no single-index meaning, so it is rejected.
				if (rowCount != 1 && columnCount != 1)
				{
					return CalcError.Reference;
				}

				if (index < 0)
				{
					return CalcError.Value;
				}

				if (rowCount * columnCount < index)
				{
					return CalcError.Reference;
				}

				if (index == 0)
				{
					return new ArraySlice(array, 0, 0, rowCount, columnCount);
				}

				return new ArraySlice(array, rowCount == 1 ? 0 : index - 1, columnCount == 1 ? 0 : index - 1, 1, 1);
			}
			else
			{
				var row = CalcHelper.ArgumentExists(args, 1) ? CalcConvert.ToInt(args[1]) : 0;
				// The column is read through ArrayHelper.GetValue at index 0, so a range there
				// contributes only its first element.
				var column = CalcHelper.ArgumentExists(args, 2) ? CalcConvert.ToInt(ArrayHelper.GetValue(args[2], 0)) : 0;
				var area = CalcHelper.ArgumentExists(args, 3) ? CalcConvert.ToInt(args[3]) : 1;

				if (row < 0 || column < 0 || area < 1)
				{
					return CalcError.Value;
				}

				rowCount = ArrayHelper.GetRowCount(array);
				columnCount = ArrayHelper.GetColumnCount(array);

				// Only area 1 is accepted, and any larger area gives a reference error.
				if (rowCount < row || columnCount < column || 1 < area)
				{
					return CalcError.Reference;
				}

				// Zero selects a whole row or column. For example, on a 4x3 source, row 0 with
				// column 2 gives a 4x1 slice starting at column 1.
				if (row == 0 && column == 0)
				{
					return new ArraySlice(array, 0, 0, rowCount, columnCount);
				}
				else if (row == 0)
				{
					return new ArraySlice(array, 0, column - 1, rowCount, 1);
				}
				else if (column == 0)
				{
					return new ArraySlice(array, row - 1, 0, 1, columnCount);
				}

				return new ArraySlice(array, row - 1, column - 1, 1, 1);
			}
		}

		private class ArraySlice : CalcArray
		{
			private readonly object array;
			private readonly int row;
			private readonly int column;
			private readonly int rowCount;
			private readonly int columnCount;

			public ArraySlice(object array, int row, int column, int rowCount, int columnCount)
			{
				this.array = array;
				this.row = row;
				this.column = column;
				this.rowCount = rowCount;
				this.columnCount = columnCount;
			}

			/// <summary>
			/// The position is the slice offset plus the source's own origin, or the offset alone
			/// for a scalar source.
			/// </summary>
			public override int Row
			{
				get
				{
					int arrayRow;

					var arrayArray = array as CalcArray;
					if (arrayArray != null)
					{
						arrayRow = arrayArray.Row;
					}
					else
					{
						var reference = array as CalcReference;
						if (reference != null)
						{
							arrayRow = reference.Row;
						}
						else
						{
							arrayRow = 0;
						}
					}

					return this.row + arrayRow;
				}
			}

			public override int Column
			{
				get
				{
					int arrayColumn;

					var arrayArray = array as CalcArray;
					if (arrayArray != null)
					{
						arrayColumn = arrayArray.Column;
					}
					else
					{
						var reference = array as CalcReference;
						if (reference != null)
						{
							arrayColumn = reference.Column;
						}
						else
						{
							arrayColumn = 0;
						}
					}

					return this.column + arrayColumn;
				}
			}

			public override int RowCount => rowCount;

			public override int ColumnCount => columnCount;

			/// <summary>
			/// Reads are relative to the slice's top-left corner and are shifted by its offset into
			/// the source.
			/// </summary>
			public override object GetValue(int row, int column) => ArrayHelper.GetValue(array, this.row + row, this.column + column);
		}
	}
}
