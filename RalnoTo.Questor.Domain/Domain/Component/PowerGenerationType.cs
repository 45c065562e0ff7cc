namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// How a facility comes by its power.
	/// </summary>
	public enum PowerGenerationType
	{
		/// <summary>
		/// Generates its own power and may send it on.
		/// </summary>
		LocalGeneration,
		/// <summary>
		/// Generates none; it receives power and distributes it.
		/// </summary>
		DistributionOnly,

		// The spellings the OPEX sheets use: generation on the facility, and power from outside.
		PowerGridVoltage = LocalGeneration,
		OnSite = LocalGeneration,
		DerivedFromGas = LocalGeneration,
		Other = LocalGeneration,
		Grid = DistributionOnly,
		FromGrid = DistributionOnly,
		ExternalImport = DistributionOnly,
		OffShore = DistributionOnly
	}
}
