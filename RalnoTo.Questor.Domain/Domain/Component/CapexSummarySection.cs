using System.Collections.Generic;
using System.Linq;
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
		/// The kinds of cost, their names and the cost tree items that hold them, under each name
		/// a component's tree gives them.
		/// </summary>
		private static readonly Dictionary<SummaryCostType, string[]> _sections = new Dictionary<SummaryCostType, string[]>
		{
			{ SummaryCostType.Equipment, new[] { "Equipment", "Equipment" } },
			{ SummaryCostType.Materials, new[] { "Materials", "Materials", "MaterialsAndConstruction" } },
			{ SummaryCostType.Prefabrication, new[] { "Prefabrication", "Prefabrication" } },
			{ SummaryCostType.Fabrication, new[] { "Fabrication", "Fabrication" } },
			{ SummaryCostType.Construction, new[] { "Construction", "Construction" } },
			{ SummaryCostType.Installation, new[] { "Installation", "Installation" } },
			{ SummaryCostType.HookUpAndCommissioning, new[] { "Hook-up and commissioning", "HUC" } },
			{ SummaryCostType.DesignAndProjectManagement, new[] { "Design and project management", "DesignProjMan", "Design", "ProjMan" } },
			{ SummaryCostType.InsuranceAndCertification, new[] { "Insurance and certification", "InsCert" } },
			{ SummaryCostType.Contingency, new[] { "Contingency", "ContingTot", "Contingency" } }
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
				QCostValue[] items = section.Value.Skip(1).Select(name => capexCostSummary.LineItems[name]).Where(item => item != null).ToArray();
				if (items.Length > 0)
				{
					yield return new KeyValuePair<SummaryCostType, CapexSummarySection>(section.Key,
						new CapexSummarySection(section.Value[0], items.Sum(item => (double)item.CostValue) / 1e6));
				}
			}
		}
	}
}
