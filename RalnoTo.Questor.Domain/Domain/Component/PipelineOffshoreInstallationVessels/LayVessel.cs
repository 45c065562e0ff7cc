using RalnoTo.Questor.Offshore;

namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// Pipeline offshore installation vessel: a pipe-lay vessel of one kind.
    /// </summary>
    internal class LayVessel : PipelineOffshoreInstallationVessel
    {
        #region Constructor/Destructor
        internal LayVessel(string name, LinePipeLayVessel layVesselType, IPipelineOffshoreInstallationVesselAdapter adapter) :
            base(name, adapter)
        {
            LayVesselType = layVesselType;
        }
        #endregion

        internal LinePipeLayVessel LayVesselType { get; }

        /// <summary>
        /// Only the vessel chosen to lay the pipeline lays it.
        /// </summary>
        protected override double GetPipelineLaying_days
        {
            get { return Adapter.LayVessel == LayVesselType ? Adapter.LayDurationDays : 0; }
        }
    }
}
