/*
 * Builds one landscape cost table, either for one section or, with the overall templates, for all
 * four sections in turn. The columns are every cost item name found on any component that is a
 * cost engine and not ghosted for the chosen cost kind, plus a final total. Costs lines each
 * component's row up with those columns. Each row is added to a per-section subtotal and to a
 * grand total, and these are written as heading-styled rows after each section and at the end.
 */
using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation.CostSheet.SummaryReport;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The capital or decommissioning costs of the components of a section of the project (or
    /// of every section, each with its subtotal), on landscape pages: a line for each component
    /// with its cost items (those of every component, 0 where it has none) and total, and the
    /// totals of the items. A component whose costs are ghosted is left out, as it is of the
    /// project's totals.
    /// </summary>
    public class CostSummaryReportSection : TableReportSection
    {
        /// <summary>
        /// Indexed by (int)CostSummaryReportType, so the order here must follow that enum's values.
        /// </summary>
        private static readonly string[] _sectionNames = { "Offshore", "Onshore", "LNG regasification onshore", "LNG liquefaction onshore" };
        private readonly QFieldDevProject _project;
        private readonly bool _decommissioning;

        public CostSummaryReportSection(QFieldDevProject project, bool monochrome, ReportTemplateType template)
            : base(Title(template))
        {
            _project = project;
            // Every template from OffshoreDecommissioningSummary upward counts as a
            // decommissioning one, which relies on the enum's order.
            _decommissioning = template >= ReportTemplateType.OffshoreDecommissioningSummary;
            Monochrome = monochrome;
            Landscape = true;

            bool overall = template == ReportTemplateType.OverallSummary || template == ReportTemplateType.OverallDecommissioningSummary;
            CostSummaryReportType[] sections = overall
                ? new[] { CostSummaryReportType.Offshore, CostSummaryReportType.Onshore, CostSummaryReportType.LngRegas, CostSummaryReportType.LngLiquefaction }
                : new[] { (CostSummaryReportType)((int)template % 5) };
            QFieldDevComponent[] costed = project.Components
                .Where(c => c is IQCostEngine && !(_decommissioning ? c.GhostedDecomm : c.GhostedCapex)).ToArray();
            // Decommissioning items come from the project's per-component dictionary, capital
            // items from the root cost's line items. Distinct lists a name once even when several
            // components share it.
            string[] items = costed.SelectMany(c => _decommissioning ? project.GetDecommCosts(c).Keys
                : ((IQCostEngine)c).RootCostValue.LineItems.Keys.Cast<string>()).Distinct().ToArray();

            AddColumnHeadings(new[] { "Component" }.Concat(items).Concat(new[] { "Total" }).ToArray());
            // One slot per item plus one for the total, the same length that Costs returns.
            double[] total = new double[items.Length + 1];
            foreach (CostSummaryReportType section in sections)
            {
                QFieldDevComponent[] components = costed.Where(c => QFieldDevProject.IsInCostSummary(c, section)).ToArray();
                if (overall)
                {
                    // In the overall report an empty section gets neither a heading nor a
                    // subtotal. The final Total row is always written, and it holds zeros when no
                    // component qualifies.
                    if (components.Length == 0)
                    {
                        continue;
                    }
                    AddHeading(_sectionNames[(int)section]);
                }
                double[] subtotal = new double[items.Length + 1];
                foreach (QFieldDevComponent component in components)
                {
                    double[] costs = Costs(component, items);
                    AddRow(new[] { component.Alias }.Concat(costs.Select(cost => Format(cost, 0))).ToArray());
                    for (int i = 0; i < costs.Length; i++)
                    {
                        subtotal[i] += costs[i];
                        total[i] += costs[i];
                    }
                }
                if (overall)
                {
                    // Subtotals are written with AddColumnHeadings, so they are styled like
                    // headings rather than plain rows.
                    AddColumnHeadings(new[] { _sectionNames[(int)section] + " total" }.Concat(subtotal.Select(cost => Format(cost, 0))).ToArray());
                }
            }
            AddColumnHeadings(new[] { "Total" }.Concat(total.Select(cost => Format(cost, 0))).ToArray());
        }

        private static string Title(ReportTemplateType template)
        {
            string[] titles = { "Cost summary offshore", "Cost summary onshore", "Cost summary LNG regasification onshore",
                "Cost summary LNG liquefaction onshore", "Combined cost summary" };
            // A decommissioning title reuses the capital title of the same section with its first
            // letter lowered, giving for example "Decommissioning cost summary onshore". Capital
            // templates index the titles directly, so they must be the first five values.
            return template >= ReportTemplateType.OffshoreDecommissioningSummary
                ? "Decommissioning " + titles[(int)template % 5].Substring(0, 1).ToLower() + titles[(int)template % 5].Substring(1)
                : titles[(int)template];
        }

        /// <summary>
        /// The component's cost of each item and in total: its capital costs, or the
        /// decommissioning costs of its items.
        /// </summary>
        private double[] Costs(QFieldDevComponent component, string[] items)
        {
            if (_decommissioning)
            {
                Dictionary<string, double> decomm = _project.GetDecommCosts(component);
                double[] costs = items.Select(item => decomm.ContainsKey(item) ? decomm[item] : 0d).ToArray();
                // The decommissioning total is the sum of the item columns.
                return costs.Concat(new[] { costs.Sum() }).ToArray();
            }
            Core.QCostValue root = ((IQCostEngine)component).RootCostValue;
            // An item missing from LineItems comes back null and shows as 0. The capital total is
            // the root's own cost value, not a sum of the item columns.
            return items.Select(item => root.LineItems[item] == null ? 0d : (double)root.LineItems[item].CostValue).Concat(new[] { (double)root.CostValue }).ToArray();
        }
    }
}
