using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// One activity of a component in the schedule. An activity starts on its start day, or
	/// follows the activity it is linked to.
	/// </summary>
	public class ScheduleActivity
	{
		public ScheduleActivity(IScheduleComponent component, SchedulingActivityCode activity)
		{
			Component = component;
			ThisActivity = activity;
		}

		public IScheduleComponent Component { get; }

		public SchedulingActivityCode ThisActivity { get; }

		/// <summary>
		/// Days from the start of the project.
		/// </summary>
		public double StartDay { get; set; }

		/// <summary>
		/// Days.
		/// </summary>
		public double Duration { get; set; }

		public ScheduleActivityLink LinkedToActivity { get; set; }
	}
}
