using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Creates the input sheet sections of components.
    /// </summary>
    public static class InputReportSectionFactory
    {
        /// <summary>
        /// The component's input sheet: each technical value it holds, with its unit and whether
        /// the user locked it. The decommissioning input sheet holds instead what the
        /// decommissioning of its type is costed from, in the project the domain manager holds:
        /// whether it is decommissioned in detail and the share of each cost item spent on it.
        /// </summary>
        public static ReportDocumentSection CreateSection(QFieldDevComponent qfdc, bool decommissioning)
        {
            TableReportSection section = new TableReportSection(qfdc.Alias + (decommissioning ? " - Decommissioning inputs" : " - Inputs"));
            if (decommissioning)
            {
                DecommTypeValues defaults = DecommissioningDefaults(qfdc);
                string type = qfdc.ComponentType.Name();
                if (defaults == null || !defaults.ComponentTypes.Contains(type))
                {
                    section.AddRow("The component has no decommissioning inputs.");
                    return section;
                }
                section.AddColumnHeadings("Input", "Value");
                section.AddRow("Detailed decommissioning", defaults.ComponentTypeDetailedDecommissioning(type) ? "Yes" : "No");
                foreach (string key in defaults.Keys(type))
                {
                    section.AddRow(key + " (% decommissioned)", TableReportSection.Format(defaults.GetValue(type, key), 2));
                }
                return section;
            }

            QValue[] values = qfdc.TechnicalProperties.Where(v => !v.IsNull && v.ToArray().Length == 0).ToArray();
            if (values.Length == 0)
            {
                section.AddRow("The component has no inputs.");
                return section;
            }
            section.AddColumnHeadings("Input", "Value", "Locked");
            foreach (QValue value in values)
            {
                section.AddRow(value.DisplayName ?? value.Name, TableReportSection.Format(value), value.IsLocked ? "Locked" : string.Empty);
            }
            return section;
        }

        private static DecommTypeValues DecommissioningDefaults(QFieldDevComponent qfdc)
        {
            QFieldDevProject project = DomainManager.Instance().Project;
            if (project == null)
            {
                return null;
            }
            return qfdc.ComponentLocation == ComponentLocationType.Offshore ? project.DecommissioningDefaultsOffshore
                : QFieldDevProject.IsInCostSummary(qfdc, CostSummaryReportType.LngRegas) ? project.DecommissioningDefaultsLngRegas
                : QFieldDevProject.IsInCostSummary(qfdc, CostSummaryReportType.LngLiquefaction) ? project.DecommissioningDefaultsLngLiquefaction
                : project.DecommissioningDefaultsOnshore;
        }
    }
}
