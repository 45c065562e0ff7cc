using System.Linq;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.Leasing;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Joins a component that may be leased to its project: its decommissioning cost is the one the
	/// project gives it, over all its items.
	/// </summary>
	internal class LeaseAdapter : ILeaseAdapter
	{
		private readonly QFieldDevComponent _component;
		private readonly QFieldDevProject _project;

		public LeaseAdapter(QFieldDevComponent component, QFieldDevProject project)
		{
			_component = component;
			_project = project;
		}

		public double TotalDecomCost
		{
			get { return _project.GetDecommCosts(_component).Values.Sum(); }
		}
	}
}
