namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A spar buoy: a floater of the kind picked from its menu.
	/// </summary>
	public class SparBuoy : Floater
	{
		/// <summary>
		/// The number of spar buoys in the OPEX sheets.
		/// </summary>
		private const int _cOPEX_ID = 7;

		public SparBuoy(string DisplayName, string ID) : base(DisplayName, ID, ComponentType.SparBuoy, _cOPEX_ID, SpecificType.Truss) {}

		/// <summary>
		/// The kind of spar buoy a menu caption names.
		/// </summary>
		public static SpecificType TypeID(string caption)
		{
			return FindSpecificType(caption, SpecificType.CylindricalHullCaissonTopped, SpecificType.CylindricalHullCellTopped,
				SpecificType.CylindricalHullTrussTopped);
		}
	}
}
