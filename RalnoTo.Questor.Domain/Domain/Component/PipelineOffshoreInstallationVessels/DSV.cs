using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// Pipeline offshore installation vessel: DSV
    /// </summary>
    internal class DSV : SupportVessel
    {
        #region Constructor/Destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        internal DSV(string name, IPipelineOffshoreInstallationVesselAdapter adapter) :
            base(name, adapter) { }
        #endregion

        #region Instance Properties
        /// <summary>
        /// The vessel size to use for weather downtime calculations for shallow, transition water, and nearshore.
        /// </summary>
        public override PipelineOffshoreInstallationVessel.VesselSize WeatherDowntimeVesselSize
        {
            // The DSV uses the small-vessel class for weather downtime, the same as the CSV.
            get { return PipelineOffshoreInstallationVessel.VesselSize.Small; }
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Calculates the duration for mobilizing and demobilizing including the additional hot tap mobilization,
        /// if necessary.
        /// </summary>
        protected override double MobDemobDuration_days
        {
            get
            {
                var dieselDuration = TechnicalDatabase.GetItem(DataItem.PLLtm_ShoreApproach_DSVMobilization,
                    QUnitID.DurationDay);
                // The hot-tap extra has its own DSV database item and is added to the base
                // mobilisation. For example, 4 days plus 2 days gives 6 days.
                var durationHotTap = CalculateAdditionalHotTapMobDemobDurationDays(
                    DataItem.PLLtm_ShoreApproach_DSVHTMobilization);
                var duration = dieselDuration + durationHotTap;
                return duration;
            }
        }

        /// <summary>
        /// Calculates the duration for pipeline tie-in(s).
        /// </summary>
        protected override double GetPipelineTieIns_days
        {
            get
            {
                // The DSV counts tie-in days only when work is not diverless, the reverse of the
                // CSV, so each phase is charged to one vessel.
                if (IsDiverless)
                    return 0;
                return PipelineTieInsDays;
            }
        }

        /// <summary>
        /// Calculates the duration for installation.
        /// </summary>
        protected override double GetPLET_days
        {
            get
            {
                // PLET installation falls to the DSV only for work done with divers.
                if (IsDiverless)
                    return 0;

                return PletInstallationDurationDays;
            }
        }

        /// <summary>
        /// Calculates the duration for testing and commissioning.
        /// </summary>
        protected override double GetTestingCommissioning_days
        {
            get
            {
                // Testing and commissioning is zero for the DSV when work is diverless.
                if (IsDiverless)
                    return 0;

                return TestingAndCommissioningDays;
            }
        }

        /// <summary>
        /// Calculates the duration for transit/loadout.
        /// </summary>
        protected override double GetTransitLoadout_days
        {
            get
            {
                // Transit/loadout is charged to the DSV only when work is not diverless.
                if (IsDiverless)
                    return 0;
                return TransitLoadoutDays;
            }
        }
        #endregion
    }
}
