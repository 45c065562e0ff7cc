/*
 * Works out a vessel's shore-approach days from the technical database's landfall tables. Each
 * derived vessel names one days column per landform. GetShoreApproach_days picks the table from
 * the adapter's ShoreApproach, finds the row for the pipe's nominal diameter and reads that
 * vessel's column in days.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// A vessel that makes the pipeline's shore approach: it works the days its column of the
    /// landfall's duration table gives for the pipe's nominal diameter.
    /// </summary>
    internal abstract class PipelineOffshoreShoreApproachVessel : PipelineOffshoreInstallationVessel
    {
        protected PipelineOffshoreShoreApproachVessel(string name, IPipelineOffshoreInstallationVesselAdapter adapter) :
            base(name, adapter) { }

        /// <summary>
        /// Each subclass gives its own days column in the beach, cliff and fjord tables. The
        /// diameter column is the same for every vessel.
        /// </summary>
        protected abstract tblShoreApproachBeachVesselDuration ShoreApproachColumnBeach { get; }

        protected abstract tblShoreApproachCliffVesselDuration ShoreApproachColumnCliff { get; }

        protected abstract tblShoreApproachFjordVesselDuration ShoreApproachColumnFjord { get; }

        protected override double GetShoreApproach_days
        {
            get
            {
                // Any approach type other than Beach, Cliff or Fjord gives 0 days, so the vessel
                // adds no shore-approach time.
                switch (Adapter.ShoreApproach)
                {
                    case ShoreApproachType.Beach:
                        return ShoreApproachDays(DataItem.PLLtm_ShoreApproachBeach,
                            (int)tblShoreApproachBeachVesselDuration.Diameter, (int)ShoreApproachColumnBeach);
                    case ShoreApproachType.Cliff:
                        return ShoreApproachDays(DataItem.PLLtm_ShoreApproachCliff,
                            (int)tblShoreApproachCliffVesselDuration.Diameter, (int)ShoreApproachColumnCliff);
                    case ShoreApproachType.Fjord:
                        return ShoreApproachDays(DataItem.PLLtm_ShoreApproachFjord,
                            (int)tblShoreApproachFjordVesselDuration.Diameter, (int)ShoreApproachColumnFjord);
                    default:
                        return 0;
                }
            }
        }

        private double ShoreApproachDays(DataItem table, int diameterColumn, int daysColumn)
        {
            // The enum columns are passed as their DataItem numbers. The diameter is matched in
            // inches and the result is returned in days.
            return TechnicalDatabase.GetItemFromTable(table, Adapter.NominalDiameterInch, (DataItem)diameterColumn,
                QUnitID.inch, (DataItem)daysColumn, QUnitID.DurationDay);
        }
    }
}
