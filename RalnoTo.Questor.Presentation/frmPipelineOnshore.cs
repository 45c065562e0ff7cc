using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The onshore pipelines a link of the schematic carries, as frmPipeline shows an offshore
    /// link's; a pipeline added is named from and to the link's components.
    /// </summary>
    internal class frmPipelineOnshore : frmPipeline
    {
        public frmPipelineOnshore(frmSchematic owner, QFieldDevComponent start, QFieldDevComponent end, ILinkContent content,
            QFieldDevProject project, bool addPipeline)
            : this(owner, start, end, content, project, addPipeline, false)
        {
        }

        /// <summary>
        /// The dialog for an onshore link; addPipeline adds a pipeline as it opens, and
        /// fromLandfall says that the link brings an offshore line ashore at a landfall.
        /// </summary>
        public frmPipelineOnshore(frmSchematic owner, QFieldDevComponent start, QFieldDevComponent end, ILinkContent content,
            QFieldDevProject project, bool addPipeline, bool fromLandfall)
            : base(owner, start, end, content, project, fromLandfall ? "Onshore pipelines from the landfall" : "Onshore pipelines",
                ComponentType.PipelineOnshore)
        {
            if (addPipeline)
            {
                AddComponent(ComponentType.PipelineOnshore);
            }
        }

        protected override void OnComponentAdded(QFieldDevComponent component)
        {
            QProperties properties = ((IQTechnicalEngine)component).Properties;
            properties["From"].Parse(component.InboundLinks[0].Alias);
            properties["To"].Parse(component.OutboundLinks[0].Alias);
        }
    }
}
