// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System.Collections.Generic;

namespace FarPoint.Win.Spread
{
	/// <summary>
	/// The sheets of a workbook, in the order they were added.
	/// </summary>
	public class SheetViewCollection
	{
		private readonly FpSpread _owner;
		private readonly List<SheetView> _sheets = new List<SheetView>();

		internal SheetViewCollection(FpSpread owner)
		{
			_owner = owner;
		}

		public int Count => _sheets.Count;

		public SheetView this[int index] => _sheets[index];

		public int Add(SheetView sheet)
		{
			sheet.Owner = _owner;
			_sheets.Add(sheet);
			_owner.Invalidate();
			return _sheets.Count - 1;
		}

		public void Clear()
		{
			_owner.EditMode = false;
			_sheets.Clear();
			_owner.Invalidate();
		}
	}
}
