using System.Collections.Generic;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// The activities of one component, by activity.
	/// </summary>
	public class ScheduleActivitiesDictionary : Dictionary<SchedulingActivityCode, ScheduleActivity>
	{
		/// <summary>
		/// An activity the component does not have is refused.
		/// </summary>
		public ScheduleActivity GetItem(SchedulingActivityCode activity)
		{
			return this[activity];
		}
	}
}
