using System;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// The names the reference databases give the schedule activities.
	/// </summary>
	public static class SchedulingActivityCodeDatabase
	{
		public static string Match(SchedulingActivityCode activity)
		{
			return activity.ToString();
		}

		/// <summary>
		/// A name that is no activity's is refused.
		/// </summary>
		public static SchedulingActivityCode Match(string name)
		{
			SchedulingActivityCode activity;
			if (!Enum.TryParse(name, out activity) || !Enum.IsDefined(typeof(SchedulingActivityCode), activity))
			{
				throw new ArgumentException("No schedule activity is named '" + name + "'.");
			}
			return activity;
		}
	}
}
