namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore LNG liquefaction plant: an LNG plant with the systems of the regasification
	/// plant, which has OPEX sheets of its own.
	/// </summary>
	public class LngLiquefactionOnshore : LngRegasOnshore
	{
		public LngLiquefactionOnshore(string DisplayName) : this(DisplayName, System.Guid.NewGuid().ToString()) {}

		public LngLiquefactionOnshore(string DisplayName, string ID) : base(DisplayName, ID)
		{
			SpecificType = SpecificType.LNGLiquefaction;
		}

		/// <summary>
		/// Whether the plant has its liquefaction processing: the LNG processing of the plant.
		/// </summary>
		public bool FunctionProcessing
		{
			get { return FunctionLngProcessing; }
			set { FunctionLngProcessing = value; }
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.LngLiquefactionOnshore; }
		}
	}
}
