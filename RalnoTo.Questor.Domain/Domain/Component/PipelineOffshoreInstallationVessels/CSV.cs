using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// Pipeline offshore installation vessel: CSV
    /// </summary>
    internal class CSV : SupportVessel
    {
        #region Constructor/Destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        internal CSV(string name, IPipelineOffshoreInstallationVesselAdapter adapter) :
            base(name, adapter) { }
        #endregion

        #region Instance Properties
        /// <summary>
        /// The vessel size to use for weather downtime calculations for shallow, transition water, and nearshore.
        /// </summary>
        public override PipelineOffshoreInstallationVessel.VesselSize WeatherDowntimeVesselSize
        {
            // The CSV uses the small-vessel class for weather downtime, the same as the DSV, barge
            // and dredge.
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
                var dieselDuration = TechnicalDatabase.GetItem(DataItem.PLLtm_ShoreApproach_CSVMobilization,
                    QUnitID.DurationDay);
                // The hot-tap extra has its own database item and is added on top of the base CSV
                // mobilisation. For example, 3 days plus 1.5 days gives 4.5 days.
                var durationHotTap = CalculateAdditionalHotTapMobDemobDurationDays(
                    DataItem.PLLtm_ShoreApproach_CSVHTMobilization);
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
                // The CSV counts tie-in days only for diverless work. The DSV does the reverse, so
                // the two vessels never both count the same tie-in days.
                if (!IsDiverless)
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
                // As with tie-ins, PLET installation belongs to the CSV only when work is
                // diverless.
                if (!IsDiverless)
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
                // Testing and commissioning is zero for the CSV unless work is diverless.
                if (!IsDiverless)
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
                // Transit/loadout is charged to the CSV only for diverless work, mirroring the
                // DSV.
                if (!IsDiverless)
                    return 0;
                return TransitLoadoutDays;
            }
        }

        /// <summary>
        /// The number of days it's going to take to make the shore approach.
        /// </summary>
        protected override double GetShoreApproach_days
        {
            // The CSV never contributes shore-approach days, diverless or not.
            get { return 0; }
        }
        #endregion
    }
}
