namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A subsea development as the OPEX sheets see it: its structures by kind, its umbilicals,
	/// its power and the costs of its reconditioning and repair.
	/// </summary>
	public interface IComponentSubsea
	{
		int Satellites();

		int WellTemplates4();

		int WellTemplates6();

		int WellTemplates8();

		int WellTemplates10();

		int WellTemplates12();

		int WellClusters4();

		int WellClusters6();

		int WellClusters8();

		int WellClusters10();

		int WellClusters12();

		int Manifolds();

		/// <summary>
		/// 1 when the flowlines and umbilicals are trenched, else 0.
		/// </summary>
		int Trenched();

		/// <summary>
		/// The total length of the umbilicals, in km.
		/// </summary>
		double TotalUmbilicalLengthIN();

		double ElectricalHeatingIntermittentPowerDemand_MW { get; }

		double OpexTotalCostOfReconditionItems { get; }

		double OpexMultiphasePumpingSupportVesselRepairDuration_hrs { get; }
	}
}
