using System.Linq;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component.Licensing;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// A decommissioning scenario of a section of the project, on landscape pages: for each
    /// component type whether it is decommissioned in detail and the share of each of its cost
    /// items spent on decommissioning it (%).
    /// </summary>
    public class DecommReportSection : TableReportSection
    {
        public DecommReportSection(DecommTypeValues scenario, LicenceType section)
            : base(Title(section) + " decommissioning scenario")
        {
            Landscape = true;
            string[] keys = scenario.ComponentTypes.SelectMany(scenario.Keys).Distinct().ToArray();
            AddColumnHeadings(new[] { "Component type", "Detailed" }.Concat(keys).ToArray());
            foreach (string type in scenario.ComponentTypes)
            {
                string[] typeKeys = scenario.Keys(type).ToArray();
                AddRow(new[] { type, scenario.ComponentTypeDetailedDecommissioning(type) ? "Yes" : "No" }
                    .Concat(keys.Select(key => typeKeys.Contains(key) ? Format(scenario.GetValue(type, key), 2) : string.Empty)).ToArray());
            }
        }

        private static string Title(LicenceType section)
        {
            switch (section)
            {
                case LicenceType.Offshore:
                    return "Offshore";
                case LicenceType.LngRegas:
                    return "LNG regasification";
                case LicenceType.LngLiquefaction:
                    return "LNG liquefaction";
                default:
                    return "Onshore";
            }
        }
    }
}
