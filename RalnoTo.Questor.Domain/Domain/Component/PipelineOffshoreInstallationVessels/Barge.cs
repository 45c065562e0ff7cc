using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// Pipeline offshore installation vessel: Barge
    /// </summary>
    internal class Barge : PipelineOffshoreShoreApproachVessel
    {
        #region Constructor/Destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        internal Barge(string name, IPipelineOffshoreInstallationVesselAdapter adapter) :
            base(name, adapter) { }
        #endregion

        #region Instance Properties
        /// <summary>
        /// The vessel size to use for weather downtime calculations for shallow, transition water, and nearshore.
        /// </summary>
        public override PipelineOffshoreInstallationVessel.VesselSize WeatherDowntimeVesselSize
        {
            // Weather downtime for the barge always uses the small-vessel class, whatever the
            // water depth region.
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
                // Mob/demob comes from the single barge database item alone; unlike the CSV and
                // DSV, no hot-tap extra is added.
                return TechnicalDatabase.GetItem(DataItem.PLLtm_ShoreApproachBarge, QUnitID.DurationDay);
            }
        }

        /// <summary>
        /// Each landfall type has its own duration table. All three properties here name the Barge
        /// column, so the barge's share is looked up the same way for beach, cliff and fjord.
        /// </summary>
        protected override tblShoreApproachBeachVesselDuration ShoreApproachColumnBeach
        {
            get { return tblShoreApproachBeachVesselDuration.Barge; }
        }

        protected override tblShoreApproachCliffVesselDuration ShoreApproachColumnCliff
        {
            get { return tblShoreApproachCliffVesselDuration.Barge; }
        }

        protected override tblShoreApproachFjordVesselDuration ShoreApproachColumnFjord
        {
            get { return tblShoreApproachFjordVesselDuration.Barge; }
        }
        #endregion
    }
}
