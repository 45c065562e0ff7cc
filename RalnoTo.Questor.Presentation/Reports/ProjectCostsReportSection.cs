using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component.ProjectCosts;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project's costs beyond its components, costed from the project's totals as they are
    /// now: each item before and after sanction with its share of the capex or decommissioning
    /// cost and its cost in millions, and the totals of the items counted.
    /// </summary>
    public class ProjectCostsReportSection : TableReportSection
    {
        /// <param name="useExchangeRates">The costs are in the currency of the project's totals
        /// either way.</param>
        public ProjectCostsReportSection(ProjectCosts projectCosts, bool useExchangeRates)
            : base("Project costs")
        {
            projectCosts.Calculate();
            AddRow("Project costs counted", projectCosts.IsEnabled ? "Yes" : "No");
            AddCosts("Pre-sanction costs", projectCosts.PreSanctionCosts);
            AddCosts("Post-sanction costs", projectCosts.PostSanctionCosts);
            AddColumnHeadings("Total (millions)", Format(projectCosts.MCosts, 3));
        }

        private void AddCosts(string heading, SanctionProjectCosts costs)
        {
            AddHeading(heading + (costs.IsEnabled ? string.Empty : " (not counted)"));
            AddColumnHeadings("Item", "Share (%)", "Of", "Counted", "Cost (millions)");
            foreach (ProjectCostItem item in costs)
            {
                AddRow(item.Name, Format(item.Percentage, 2), item.OfDecommissioning ? "Decommissioning" : "Capex",
                    item.Enabled ? "Yes" : "No", Format(item.Cost, 3));
            }
            AddColumnHeadings(heading, string.Empty, string.Empty, string.Empty, Format(costs.ProjectCosts, 3));
        }
    }
}
