/*
 * Builds a report table from one component's cost tree. It walks the tree depth first, so each
 * cost is listed straight after the cost it belongs to. The public constructors only choose the
 * sub-section title and the cost kind. The private one picks the capital or the decommissioning
 * root, then writes either a single line saying there are no costs or a headed table.
 */
using System.Collections;
using System.Globalization;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// A component's cost sheet: each cost of its capital or decommissioning cost tree, under
    /// the cost it adds up to, with whether the user locked it and the user's comment.
    /// </summary>
    public class CostSheetReportSection : TableReportSection
    {
        public CostSheetReportSection(QFieldDevComponent qfdc, bool monochrome, bool decommissioning)
            : this(qfdc, monochrome, decommissioning ? "Decommissioning costs" : "Costs", decommissioning)
        {
        }

        /// <summary>
        /// Always reports capital costs, under the caller's title.
        /// </summary>
        public CostSheetReportSection(QFieldDevComponent qfdc, bool monochrome, string subSectionTitle)
            : this(qfdc, monochrome, subSectionTitle, false)
        {
        }

        private CostSheetReportSection(QFieldDevComponent qfdc, bool monochrome, string subSectionTitle, bool decommissioning)
            : base(qfdc.Alias + " - " + subSectionTitle)
        {
            Monochrome = monochrome;
            // A component that is not the matching cost engine gets a null root, just like one
            // whose root is null, and both get the single line instead of a table.
            QCostValue root = decommissioning
                ? (qfdc is IQDecommCostEngine ? ((IQDecommCostEngine)qfdc).RootCostValue : null)
                : (qfdc is IQCostEngine ? ((IQCostEngine)qfdc).RootCostValue : null);
            if (root == null)
            {
                // For example, the title "Decommissioning costs" gives "The component has no
                // decommissioning costs."
                AddRow("The component has no " + subSectionTitle.ToLower(CultureInfo.CurrentCulture) + ".");
                return;
            }
            AddColumnHeadings("Cost item", "Cost", "Locked", "Comment");
            AddCosts(root, 0);
        }

        private void AddCosts(QCostValue cost, int depth)
        {
            // Each level indents by four spaces, so a line item two levels below the root starts
            // with eight spaces. The lock column is blank for an unlocked cost, and so is the
            // comment column when there is no comment.
            AddRow(new string(' ', 4 * depth) + cost.Name, Format((double)cost.CostValue, 0), cost.IsLocked ? "Locked" : string.Empty,
                cost.UserComment == null ? string.Empty : cost.UserComment.Text);
            foreach (DictionaryEntry item in cost.LineItems)
            {
                AddCosts((QCostValue)item.Value, depth + 1);
            }
        }
    }
}
