using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// A vessel of a pipeline's offshore installation and the days it spends on each phase of the
    /// work. The phases a vessel class does not take on stay at zero days, so a vessel of this
    /// class alone does no work.
    /// </summary>
    public class PipelineOffshoreInstallationVessel : QFieldDevSubComponent, IQTechnicalEngine
    {
        public enum VesselSize
        {
            Small,
            Large
        }

        /// <summary>
        /// The properties, one for each phase, in days.
        /// </summary>
        private static readonly string[] _phases =
        {
            "PipelineLaying", "PipelineTieIns", "PLETs", "TestingCommissioning", "TransitLoadout", "ShoreApproach",
            "WeatherDowntime", "MobDemob", "Total"
        };

        #region Constructor/Destructor
        internal PipelineOffshoreInstallationVessel(string name, IPipelineOffshoreInstallationVesselAdapter adapter) :
            base(name, adapter)
        {
            foreach (string phase in _phases)
            {
                _qPropTE.CreateProperty(phase, QValueType.Double, QUnitCategoryID.Time);
            }
        }
        #endregion

        #region Instance Properties
        /// <summary>
        /// The vessel size to use for weather downtime calculations.
        /// </summary>
        public virtual VesselSize WeatherDowntimeVesselSize
        {
            get { return VesselSize.Large; }
        }

        public QProperties Properties
        {
            get { return _qPropTE; }
            set { _qPropTE = value; }
        }
        #endregion

        #region Protected Properties
        protected IPipelineOffshoreInstallationVesselAdapter Adapter
        {
            get { return (IPipelineOffshoreInstallationVesselAdapter)SubComponentAdapter; }
        }

        protected DBReader TechnicalDatabase
        {
            get { return Adapter.TechnicalDatabase; }
        }

        protected virtual double MobDemobDuration_days
        {
            get { return 0; }
        }

        protected virtual double GetPipelineLaying_days
        {
            get { return 0; }
        }

        protected virtual double GetPipelineTieIns_days
        {
            get { return 0; }
        }

        protected virtual double GetPLET_days
        {
            get { return 0; }
        }

        protected virtual double GetTestingCommissioning_days
        {
            get { return 0; }
        }

        protected virtual double GetTransitLoadout_days
        {
            get { return 0; }
        }

        protected virtual double GetShoreApproach_days
        {
            get { return 0; }
        }
        #endregion

        /// <summary>
        /// Works out the days of each phase. Weather downtime adds the vessel size's share of the
        /// working days; a vessel with no working days is not mobilised.
        /// </summary>
        public void Calculate()
        {
            double[] days =
            {
                GetPipelineLaying_days, GetPipelineTieIns_days, GetPLET_days, GetTestingCommissioning_days,
                GetTransitLoadout_days, GetShoreApproach_days
            };
            double working = 0;
            for (int i = 0; i < days.Length; i++)
            {
                _qPropTE[_phases[i]].Parse(days[i], QUnitID.DurationDay);
                working += days[i];
            }
            double weatherDowntime = working * Adapter.WeatherDowntimePercentage(WeatherDowntimeVesselSize) / 100;
            double mobDemob = working > 0 ? MobDemobDuration_days : 0;
            _qPropTE["WeatherDowntime"].Parse(weatherDowntime, QUnitID.DurationDay);
            _qPropTE["MobDemob"].Parse(mobDemob, QUnitID.DurationDay);
            _qPropTE["Total"].Parse(working + weatherDowntime + mobDemob, QUnitID.DurationDay);
        }
    }
}
