using System.Drawing;
using RalnoTo.Questor.Core.Reporting;
using SoftwareFX.ChartFX;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The terrain an onshore pipeline crosses: a picture of its terrain chart as it is shown,
    /// and the chart's key, on a landscape page.
    /// </summary>
    public class PipelineOnshoreTerrainSchematicReportSection : TableReportSection
    {
        public PipelineOnshoreTerrainSchematicReportSection(Chart terrainChart, Image terrainKey)
            : base("Onshore pipeline terrain")
        {
            Landscape = true;
            Bitmap chart = new Bitmap(System.Math.Max(1, terrainChart.Width), System.Math.Max(1, terrainChart.Height));
            terrainChart.DrawToBitmap(chart, new Rectangle(Point.Empty, chart.Size));
            AddImage(chart, "Terrain");
            if (terrainKey != null)
            {
                AddImage(terrainKey, "Key");
            }
        }
    }
}
