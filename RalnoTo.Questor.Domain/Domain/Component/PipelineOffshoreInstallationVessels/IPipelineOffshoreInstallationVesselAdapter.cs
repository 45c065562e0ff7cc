using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Offshore;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// What an installation vessel needs from the installation of its pipeline.
    /// </summary>
    public interface IPipelineOffshoreInstallationVesselAdapter : ICompAdapter
    {
        DBReader TechnicalDatabase { get; }

        /// <summary>
        /// The share of working days, in %, that weather adds for vessels of that size.
        /// </summary>
        double WeatherDowntimePercentage(PipelineOffshoreInstallationVessel.VesselSize size);

        LinePipeLayVessel LayVessel { get; }

        double LayDurationDays { get; }

        /// <summary>
        /// Whether the water is too deep for divers to make the connections.
        /// </summary>
        bool IsDiverless { get; }

        /// <summary>
        /// Whether the pipeline is tied in by hot tapping a live line.
        /// </summary>
        bool HotTap { get; }

        double DistanceToSupplyBaseKm { get; }

        ShoreApproachType ShoreApproach { get; }

        double NominalDiameterInch { get; }

        /// <summary>
        /// How long the shore approach takes: the longest any shore-approach vessel works on it.
        /// </summary>
        double ShoreApproachDays { get; }
    }
}
