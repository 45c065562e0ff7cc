using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// Pipeline offshore installation vessel: Dredge
    /// </summary>
    internal class Dredge : PipelineOffshoreShoreApproachVessel
    {
        #region Constructor/Destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        internal Dredge(string name, IPipelineOffshoreInstallationVesselAdapter adapter) :
            base(name, adapter) { }
        #endregion

        #region Instance Properties
        /// <summary>
        /// The vessel size to use for weather downtime calculations for shallow, transition water, and nearshore.
        /// </summary>
        public override PipelineOffshoreInstallationVessel.VesselSize WeatherDowntimeVesselSize
        {
            // The dredge uses the small-vessel class for weather downtime, like the barge.
            get { return PipelineOffshoreInstallationVessel.VesselSize.Small; }
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Calculates the duration for mobilizing and demobilizing. Does not include stinger changes.
        /// </summary>
        protected override double MobDemobDuration_days
        {
            get
            {
                // Mob/demob is read from the hydraulic-dredging item alone, with no hot-tap extra.
                return TechnicalDatabase.GetItem(DataItem.PLLtm_ShoreApproach_HydraulicDredging,
                    QUnitID.DurationDay);
            }
        }

        /// <summary>
        /// Each landfall type has its own duration table. All three properties here name the Dredge
        /// column, so the dredge's share is looked up the same way for beach, cliff and fjord.
        /// </summary>
        protected override tblShoreApproachBeachVesselDuration ShoreApproachColumnBeach
        {
            get { return tblShoreApproachBeachVesselDuration.Dredge; }
        }

        protected override tblShoreApproachCliffVesselDuration ShoreApproachColumnCliff
        {
            get { return tblShoreApproachCliffVesselDuration.Dredge; }
        }

        protected override tblShoreApproachFjordVesselDuration ShoreApproachColumnFjord
        {
            get { return tblShoreApproachFjordVesselDuration.Dredge; }
        }
        #endregion
    }
}
