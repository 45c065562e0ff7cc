using RalnoTo.Questor.Core;
using RalnoTo.Questor.Onshore;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Hands an onshore infrastructure component the inputs it takes from the rest of the project.
	/// </summary>
	public interface IInfrastructureAdapter
	{
		TerrainType Terrain { get; }
		bool MainProduct { get; }
		QValue Elevation { get; }
		QValue DistancePFToTF { get; }
		QValue DistancePFToWG { get; }
		QValue PowerFromGridRequired { get; }
		QValue LinesPF { get; }
		int UnconnectedProductionFacilities { get; }
		QValue ProductionFacilityManhours { get; }
		QValue TerminalFacilityManhours { get; }
		QValue RegasificationFacilityManhours { get; }
		QValue WellManhours { get; }
		int NumberOfRegasificationFacilities { get; }
		int DistributionOnlyRegasificationFacilities { get; }
		bool RailExportRequired { get; }
	}
}
