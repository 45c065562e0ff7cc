using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RalnoTo.Questor.Domain.Component.ProjectCosts
{
	/// <summary>
	/// The project costs spent before the project is sanctioned, or those spent after.
	/// </summary>
	public class SanctionProjectCosts : IEnumerable<ProjectCostItem>
	{
		private readonly List<ProjectCostItem> _items;

		public SanctionProjectCosts(IEnumerable<ProjectCostItem> items)
		{
			_items = items.ToList();
			IsEnabled = true;
		}

		/// <summary>
		/// False when none of these costs is counted.
		/// </summary>
		public bool IsEnabled { get; set; }

		/// <summary>
		/// The total of the enabled items in millions of the project's currency; 0 while disabled.
		/// </summary>
		public double ProjectCosts
		{
			get { return IsEnabled ? _items.Where(i => i.Enabled).Sum(i => i.Cost) : 0d; }
		}

		/// <summary>
		/// Costs each item as its share of the capex or of the decommissioning cost.
		/// </summary>
		internal void Calculate(double capexCosts, double decommCosts)
		{
			foreach (ProjectCostItem item in _items)
			{
				item.Cost = item.Percentage / 100d * (item.OfDecommissioning ? decommCosts : capexCosts);
			}
		}

		internal SanctionProjectCosts Clone()
		{
			return new SanctionProjectCosts(_items.Select(i => i.Clone())) { IsEnabled = IsEnabled };
		}

		public IEnumerator<ProjectCostItem> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
