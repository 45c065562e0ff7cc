using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Economics;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Persistence;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The values the user locked in a project, for the locked values report: those of the field
    /// level data, the values and costs of each component, the OPEX values kept, and the locked
    /// years of the investment profile and of the GHG emissions. Each row holds where the value is,
    /// its name and its value.
    /// </summary>
    public class LockedValues
    {
        private readonly List<string[]> _rows = new List<string[]>();

        /// <param name="investmentProfile">The created profile, or null when there is none.</param>
        /// <param name="blackAndWhite">True for a report printed in black and white.</param>
        public LockedValues(QFieldDevProject project, Opex opex, InvestmentProfile investmentProfile, bool blackAndWhite)
        {
            BlackAndWhite = blackAndWhite;
            AddValues("Field level data", project.FieldDevProfile, project.FieldDevProfile.Properties);
            foreach (QFieldDevComponent component in project.Components)
            {
                AddComponent(component.Alias, component);
            }
            foreach (OpexValue value in opex.OpexChanges.Values)
            {
                string year = value.Properties.ItemExists("Year") ? " (year " + value.Properties["Year"].ToInt() + ")" : string.Empty;
                _rows.Add(new[] { "OPEX", value.Key + year, value.Properties["Value"].ToString() });
            }
            if (investmentProfile != null)
            {
                foreach (YearlyValueTable section in investmentProfile.Sections)
                {
                    AddYears("Investment profile, " + section.Name, section);
                }
            }
            AddYears("GHG emissions", project.GhgEmissions.Table);
        }

        public bool BlackAndWhite { get; }

        /// <summary>
        /// For each value: where it is, its name and its value.
        /// </summary>
        public IList<string[]> Rows
        {
            get { return _rows.AsReadOnly(); }
        }

        private void AddValues(string location, object owner, QProperties properties)
        {
            foreach (QValue value in properties.Where(v => v.IsLocked && !QValuesExcludedHelper.ShouldBeExcluded(owner, v)))
            {
                _rows.Add(new[] { location, value.DisplayName ?? value.Name, value.ToString(true) });
            }
        }

        /// <summary>
        /// The values and costs locked on the component, then on each of its sub-components, those
        /// of its sub-project and those it holds in properties (a user-defined component's OPEX and
        /// GHG), under the component's name.
        /// </summary>
        private void AddComponent(string location, QFieldDevComponent component)
        {
            AddValues(location, component, component.TechnicalProperties);
            IQCostEngine costs = component as IQCostEngine;
            if (costs != null)
            {
                AddCosts(location, costs.RootCostValue);
            }
            foreach (QFieldDevComponent part in QProjectWriter.Parts(component))
            {
                AddComponent(location + ", " + part.Alias, part);
            }
        }

        /// <summary>
        /// Each cost of the tree the user locked, by its name.
        /// </summary>
        private void AddCosts(string location, QCostValue cost)
        {
            if (cost.IsLocked)
            {
                _rows.Add(new[] { location, cost.Name, cost.CostValue.ToString("#,##0", CultureInfo.CurrentCulture) });
            }
            foreach (QCostValue item in cost.LineItems.Values)
            {
                AddCosts(location, item);
            }
        }

        /// <summary>
        /// Each value locked in the table, by row and year: also those of a table a project file
        /// filled before the table was calculated, which has no rows or years yet.
        /// </summary>
        private void AddYears(string location, YearlyValueTable table)
        {
            foreach (KeyValuePair<Tuple<string, int>, double> locked in table.LockedValues.OrderBy(l => l.Key.Item1).ThenBy(l => l.Key.Item2))
            {
                _rows.Add(new[] { location, locked.Key.Item1 + " (year " + locked.Key.Item2 + ")", locked.Value.ToString(CultureInfo.CurrentCulture) });
            }
        }

        /// <summary>
        /// Picks out the locked values that do not count as the user's locks.
        /// </summary>
        public static class QValuesExcludedHelper
        {
            /// <summary>
            /// The field level values that name the project and record how it was made: the user
            /// sets them when creating or naming it, not to keep an input from being calculated.
            /// </summary>
            private static readonly string[] _profileRecords =
            {
                "ProjectName", "QuestorVersionNumber", "ConceptID", "ConceptCreated", "OffOn", "MainProduct",
                "OffshoreSection", "OnshoreSection", "LngRegasSection", "LngLiquefactionSection"
            };

            public static bool ShouldBeExcluded(object component, QValue value)
            {
                return component is ProductionProfile && _profileRecords.Contains(value.Name);
            }
        }
    }
}
