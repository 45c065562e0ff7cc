using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
    /// <summary>
    /// What the OPEX sheets read of an onshore pipeline besides its stations: its cost and what it
    /// carries.
    /// </summary>
    public partial class PipelineOnshore
    {
        public QCostValue RootCostValue
        {
            get { return ((IQCostEngine)this).RootCostValue; }
        }

        /// <summary>
        /// The PipeSize.FlowType of the line, as its number.
        /// </summary>
        public int FlowType()
        {
            return ((IComponentPipeline)this).FlowType();
        }
    }
}
