// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// One column, or a run of columns, of a sheet; setting applies to every column of the run.
	/// </summary>
	public class Column
	{
		private readonly SheetView _sheet;
		private readonly int _last;

		internal Column(SheetView sheet, int first, int last)
		{
			_sheet = sheet;
			Index = first;
			_last = last;
		}

		public int Index { get; }

		/// <summary>
		/// Width in pixels.
		/// </summary>
		public float Width
		{
			get => _sheet.Model.GetColumnWidth(Index);
			set
			{
				for (int column = Index; column <= _last; column++)
				{
					_sheet.Model.SetColumnWidth(column, value);
				}
			}
		}

		public bool Visible
		{
			get => _sheet.Model.IsColumnVisible(Index);
			set
			{
				for (int column = Index; column <= _last; column++)
				{
					_sheet.Model.SetColumnVisible(column, value);
				}
			}
		}
	}
}
