using System;

namespace RalnoTo.Questor.Domain.Component.ProjectCosts
{
	/// <summary>
	/// The costs of the project beyond its components (studies, owner's costs and the like), each a
	/// share of the project's capex or decommissioning cost, before and after sanction. They count
	/// towards the project's total only while enabled.
	/// </summary>
	public class ProjectCosts
	{
		#region variables
		private Func<double> _totalCapexCosts;
		private Func<double> _totalDecommCosts;
		#endregion

		/// <summary>
		/// The project's costs with the default items, over the project's capex and
		/// decommissioning totals (in millions of its currency).
		/// </summary>
		public ProjectCosts(Func<double> totalCapexCosts, Func<double> totalDecommCosts)
		{
			ChangeProject(totalCapexCosts, totalDecommCosts);
			PreSanctionCosts = ProjectCostsDefaultsManager.Instance.CreateSanctionCosts(false);
			PostSanctionCosts = ProjectCostsDefaultsManager.Instance.CreateSanctionCosts(true);
		}

		#region properties
		public bool IsEnabled { get; set; }

		public SanctionProjectCosts PreSanctionCosts { get; private set; }

		public SanctionProjectCosts PostSanctionCosts { get; private set; }

		/// <summary>
		/// The total of the enabled costs, in millions of the project's currency, as last
		/// calculated.
		/// </summary>
		public double MCosts
		{
			get { return PreSanctionCosts.ProjectCosts + PostSanctionCosts.ProjectCosts; }
		}
		#endregion

		/// <summary>
		/// Costs each item from the project's totals as they are now.
		/// </summary>
		public void Calculate()
		{
			double capex = _totalCapexCosts();
			double decomm = _totalDecommCosts();
			PreSanctionCosts.Calculate(capex, decomm);
			PostSanctionCosts.Calculate(capex, decomm);
		}

		/// <summary>
		/// Takes the totals of another project; the items and their shares stay.
		/// </summary>
		public void ChangeProject(Func<double> totalCapexCosts, Func<double> totalDecommCosts)
		{
			_totalCapexCosts = totalCapexCosts;
			_totalDecommCosts = totalDecommCosts;
		}

		/// <summary>
		/// A copy whose items can be changed without changing these; it costs the same project.
		/// </summary>
		public ProjectCosts Clone()
		{
			ProjectCosts clone = (ProjectCosts)MemberwiseClone();
			clone.PreSanctionCosts = PreSanctionCosts.Clone();
			clone.PostSanctionCosts = PostSanctionCosts.Clone();
			return clone;
		}
	}
}
