/*
 * Wraps a terrain chart and its key image in a report that has exactly one section.
 */
using SoftwareFX.ChartFX;
using System.Drawing;
using RalnoTo.Questor.Core.Reporting;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Summary description for the PipelineOnshoreReport.
    /// </summary>
    public class PipelineOnshoreTerrainSchematicReport : ReportDocument
    {
        public PipelineOnshoreTerrainSchematicReport(Chart TerrainChart, Image TerrainKey)
        {
            _SectionList = new ReportDocumentSection[] { 
                CreatePipelineOnshoreTerrainSchematicReportSection(TerrainChart, TerrainKey)
            };
        }

        /// <summary>
        /// Returns a new section on each call; the constructor calls it once to fill the
        /// single-element section list.
        /// </summary>
        public PipelineOnshoreTerrainSchematicReportSection
            CreatePipelineOnshoreTerrainSchematicReportSection(Chart TerrainChart, Image TerrainKey)
        {
            return new PipelineOnshoreTerrainSchematicReportSection(TerrainChart, TerrainKey);
        }
    }
}
