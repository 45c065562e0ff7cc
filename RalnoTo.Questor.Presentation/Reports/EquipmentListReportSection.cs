/*
 * Builds a table section listing one component's equipment items by name, count and weight. The
 * list object must also be a QFieldDevComponent, whose alias titles the section, or the cast
 * throws.
 */
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.EquipmentList;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// A component's equipment list: each item of equipment, how many and their weight.
    /// </summary>
    public class EquipmentListReportSection : TableReportSection
    {
        public EquipmentListReportSection(IEquipmentList equipmentList)
            : base(((QFieldDevComponent)equipmentList).Alias + " - Equipment list")
        {
            AddColumnHeadings("Equipment", "Number", "Weight (te)");
            foreach (EquipmentItem item in equipmentList.EquipmentItems())
            {
                // Counts show no decimals and weights one; a weight of zero or less leaves its
                // cell blank.
                AddRow(item.Name, Format(item.Count, 0), item.Weight_te > 0d ? Format(item.Weight_te, 1) : string.Empty);
            }
        }
    }
}
