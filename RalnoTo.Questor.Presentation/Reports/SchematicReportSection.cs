using RalnoTo.Questor.Core.Reporting;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// A picture of the field's schematic as it stands, on a landscape page.
    /// </summary>
    public class SchematicReportSection : TableReportSection
    {
        public SchematicReportSection(Schematic schematic)
            : base("Field schematic")
        {
            Landscape = true;
            AddImage(schematic.CreateImage(), "Field development schematic");
        }
    }
}
