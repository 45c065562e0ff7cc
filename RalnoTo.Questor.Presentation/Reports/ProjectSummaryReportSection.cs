/*
 * Builds the project summary table from a production profile's properties, split by shape. A
 * non-null value with an empty array is a single field value, and a value with a non-empty array
 * is a yearly profile. AddProfiles writes the profiles into any table section, so other sections
 * can share it.
 */
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project's field level data: each value it holds, then its yearly production profiles.
    /// </summary>
    public class ProjectSummaryReportSection : TableReportSection
    {
        public ProjectSummaryReportSection(ProductionProfile profile)
            : base("Project summary")
        {
            AddColumnHeadings("Field level data", "Value");
            foreach (QValue value in profile.Properties.Where(v => !v.IsNull && v.ToArray().Length == 0))
            {
                AddRow(value.DisplayName ?? value.Name, Format(value));
            }
            AddProfiles(this, profile);
        }

        /// <summary>
        /// Adds a table of the yearly profiles of the field to the section, a line a year.
        /// </summary>
        internal static void AddProfiles(TableReportSection section, ProductionProfile profile)
        {
            QValue[] profiles = profile.Properties.Where(v => v.ToArray().Length > 0).ToArray();
            // With no profiles nothing is added, not even the heading.
            if (profiles.Length == 0)
            {
                return;
            }
            section.AddHeading("Production profile");
            section.AddColumnHeadings(new[] { "Year" }.Concat(profiles.Select(v => (v.DisplayName ?? v.Name) + Unit(v))).ToArray());
            // The table runs for as many years as the longest profile, and year numbers start at
            // 1. A shorter profile leaves blank cells after its last year: profiles of 10 and 12
            // entries give 12 rows, and the first profile's column is blank in rows 11 and 12.
            int years = profiles.Max(v => v.ToArray().Length);
            for (int year = 0; year < years; year++)
            {
                section.AddRow(new[] { (year + 1).ToString(CultureInfo.CurrentCulture) }
                    .Concat(profiles.Select(v => year < v.ToArray().Length ? Format(v.ToArray()[year], 3) : string.Empty)).ToArray());
            }
        }

        private static string Unit(QValue value)
        {
            QUnitCategory category = CoreUnitDatabase.GetQUnitCategory(value.Category);
            // No unit is shown when the category is unknown or its default unit is eDisplay.
            // Otherwise the default unit's abbreviation follows the name in brackets.
            return category == null || category.DefaultQUnit.ID == QUnitID.eDisplay ? string.Empty : " (" + category.DefaultQUnit.Abbr + ")";
        }
    }
}
