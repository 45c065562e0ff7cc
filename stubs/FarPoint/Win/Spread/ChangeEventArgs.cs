// Replaces FarPoint Spread; written from the calls that the program's windows make to it.
using System;

namespace FarPoint.Win.Spread
{
	/// <summary>
	/// The cell whose value the user changed.
	/// </summary>
	public class ChangeEventArgs : EventArgs
	{
		public ChangeEventArgs(SheetView view, int row, int column)
		{
			View = view;
			Row = row;
			Column = column;
		}

		public SheetView View { get; }

		public int Row { get; }

		public int Column { get; }
	}
}
