namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component the project schedule plans: its activities, how they link, and their costs.
	/// </summary>
	public interface IScheduleComponent
	{
		ScheduleActivitiesDictionary ScheduleActivities();

		ComponentType ComponentType();

		string ComponentName();

		PhaseTypes SchedulePhaseType();

		/// <summary>
		/// The cost of one activity, without insurance and contingency.
		/// </summary>
		double ActivityBareCost(SchedulingActivityCode activityCode);

		/// <summary>
		/// The costs not tied to any one activity.
		/// </summary>
		double UnassociatedCosts();

		double ComponentCost();

		string ID();
	}
}
