namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The power generation and distribution of a production facility, with its waste heat
	/// recovery and once-through steam generation where it has them.
	/// </summary>
	public class ProductionFacilityPowerGenerationAndDistribution : PowerGenerationAndDistribution
	{
		public ProductionFacilityPowerGenerationAndDistribution(string DisplayName) : base(DisplayName) {}

		/// <summary>
		/// Null when the generators have no waste heat recovery.
		/// </summary>
		public WasteHeatRecoveryUnit WasteHeatRecoveryUnit { get; set; }

		/// <summary>
		/// Null when the facility has no once-through steam generation.
		/// </summary>
		public OnceThruSteamGen OnceThruSteamGen { get; set; }
	}
}
