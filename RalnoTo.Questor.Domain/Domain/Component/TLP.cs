namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A tension leg platform: a floater of the kind picked from its menu.
	/// </summary>
	public class TLP : Floater
	{
		/// <summary>
		/// The number of TLPs in the OPEX sheets.
		/// </summary>
		private const int _cOPEX_ID = 6;

		public TLP(string DisplayName, string ID) : base(DisplayName, ID, ComponentType.TLP, _cOPEX_ID, SpecificType.Monotower) {}

		/// <summary>
		/// The kind of TLP a menu caption names.
		/// </summary>
		public static SpecificType TypeID(string caption)
		{
			return FindSpecificType(caption, SpecificType.TensionLegPlatformMiniTLP, SpecificType.TensionLegPlatformMini);
		}
	}
}
