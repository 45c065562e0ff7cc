namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A facility on a substructure as the OPEX sheets see it: its crew and its power demands.
	/// </summary>
	public interface IComponentSuperstructure
	{
		int OpexNumberOfPersonnel();

		/// <summary>
		/// Electric power generated with fuel gas: with includeAllLoads every load, else only the
		/// loads driven by gas turbines.
		/// </summary>
		double ElectricalPowerGenerationRequiringFuelGas_MW(bool includeAllLoads);

		double CompressorPowerNonElectricRequiredMW();

		double WaterInjectionPowerRequiredMW();

		double TotalElectricalCompressionPowerMW();

		double TotalElectricalWaterInjectionPowerMW();

		double OffshoreWindPowerFuelGasOffset_MW();

		bool HasHelideck { get; }

		double HelideckWeight_te { get; }

		bool functionProduction();

		bool functionQuarters();

		bool functionCompression();

		bool functionDrilling();

		bool functionWellhead();
	}
}
