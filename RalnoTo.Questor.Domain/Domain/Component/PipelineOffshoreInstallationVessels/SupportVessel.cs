using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// A vessel that supports the installation: the tie-ins, PLETs, testing and commissioning and
    /// the trips to the supply base that go with them, and the shore approach.
    /// </summary>
    internal abstract class SupportVessel : PipelineOffshoreInstallationVessel
    {
        /// <summary>
        /// One tie-in and one PLET at each end of the line.
        /// </summary>
        private const int EndsOfLine = 2;

        protected SupportVessel(string name, IPipelineOffshoreInstallationVesselAdapter adapter) :
            base(name, adapter) { }

        /// <summary>
        /// A support vessel attends the shore approach for as long as it takes.
        /// </summary>
        protected override double GetShoreApproach_days
        {
            get { return Adapter.ShoreApproachDays; }
        }

        protected bool IsDiverless
        {
            get { return Adapter.IsDiverless; }
        }

        protected double PipelineTieInsDays
        {
            get { return EndsOfLine * TechnicalDatabase.GetItem(DataItem.PLLtm_PipelineTieIn, QUnitID.DurationDay); }
        }

        protected double PletInstallationDurationDays
        {
            get { return EndsOfLine * TechnicalDatabase.GetItem(DataItem.PLLtm_PletInstallation, QUnitID.DurationDay); }
        }

        protected double TestingAndCommissioningDays
        {
            get { return TechnicalDatabase.GetItem(DataItem.PLLtm_TestingCommissioning, QUnitID.DurationDay); }
        }

        /// <summary>
        /// The trip from the supply base to the line and back.
        /// </summary>
        protected double TransitLoadoutDays
        {
            get
            {
                return 2 * Adapter.DistanceToSupplyBaseKm /
                       TechnicalDatabase.GetItem(DataItem.PLLtm_SupportVesselTransitSpeed, QUnitID.km_per_day);
            }
        }

        /// <summary>
        /// The extra mobilisation a hot-tap tie-in needs, read from the item; none without a hot tap.
        /// </summary>
        protected double CalculateAdditionalHotTapMobDemobDurationDays(DataItem hotTapMobilization)
        {
            return Adapter.HotTap ? TechnicalDatabase.GetItem(hotTapMobilization, QUnitID.DurationDay) : 0;
        }
    }
}
