using System.Collections.Generic;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// One line of a component's capital cost summary: a kind of cost, with its name and its cost
	/// in millions.
	/// </summary>
	public class CapexSummarySection
	{
		/// <summary>
		/// The kinds of cost, the cost tree items that hold them and their names.
		/// </summary>
		private static readonly Dictionary<SummaryCostType, string[]> _sections = new Dictionary<SummaryCostType, string[]>
		{
			{ SummaryCostType.Equipment, new[] { "Equipment", "Equipment" } },
			{ SummaryCostType.Materials, new[] { "Materials", "Materials" } },
			{ SummaryCostType.Prefabrication, new[] { "Prefabrication", "Prefabrication" } },
			{ SummaryCostType.Fabrication, new[] { "Fabrication", "Fabrication" } },
			{ SummaryCostType.Construction, new[] { "Construction", "Construction" } },
			{ SummaryCostType.Installation, new[] { "Installation", "Installation" } },
			{ SummaryCostType.HookUpAndCommissioning, new[] { "HUC", "Hook-up and commissioning" } },
			{ SummaryCostType.DesignAndProjectManagement, new[] { "DesignProjMan", "Design and project management" } },
			{ SummaryCostType.InsuranceAndCertification, new[] { "InsCert", "Insurance and certification" } },
			{ SummaryCostType.Contingency, new[] { "ContingTot", "Contingency" } }
		};

		public CapexSummarySection(string name, double cost)
		{
			Name = name;
			Cost = cost;
		}

		public string Name { get; }

		/// <summary>
		/// The cost, in millions of the project's currency.
		/// </summary>
		public double Cost { get; }

		/// <summary>
		/// The lines of the summary of a component's capital cost tree: first its total (None),
		/// then each kind of cost the tree holds.
		/// </summary>
		public static IEnumerable<KeyValuePair<SummaryCostType, CapexSummarySection>> PrepareForSummaryTree(QCostValue capexCostSummary)
		{
			yield return new KeyValuePair<SummaryCostType, CapexSummarySection>(SummaryCostType.None,
				new CapexSummarySection(capexCostSummary.Name, (double)capexCostSummary.CostValue / 1e6));
			foreach (KeyValuePair<SummaryCostType, string[]> section in _sections)
			{
				QCostValue item = capexCostSummary.LineItems[section.Value[0]];
				if (item != null)
				{
					yield return new KeyValuePair<SummaryCostType, CapexSummarySection>(section.Key,
						new CapexSummarySection(section.Value[1], (double)item.CostValue / 1e6));
				}
			}
		}
	}
}
