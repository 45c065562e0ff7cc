// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// One row, or a run of rows, of a sheet; setting applies to every row of the run.
	/// </summary>
	public class Row
	{
		private readonly SheetView _sheet;
		private readonly int _first;
		private readonly int _last;

		internal Row(SheetView sheet, int first, int last)
		{
			_sheet = sheet;
			_first = first;
			_last = last;
		}

		/// <summary>
		/// Height in pixels.
		/// </summary>
		public float Height
		{
			get => _sheet.Model.GetRowHeight(_first);
			set
			{
				for (int row = _first; row <= _last; row++)
				{
					_sheet.Model.SetRowHeight(row, value);
				}
			}
		}

		public bool Visible
		{
			get => _sheet.Model.IsRowVisible(_first);
			set
			{
				for (int row = _first; row <= _last; row++)
				{
					_sheet.Model.SetRowVisible(row, value);
				}
			}
		}
	}
}
