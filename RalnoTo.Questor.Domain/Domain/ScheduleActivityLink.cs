namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// The activity an activity follows, how it follows it, and the days between them.
	/// </summary>
	public class ScheduleActivityLink
	{
		public ScheduleActivityLink(ScheduleActivity linkedActivity, SchedulingActivityCode linkedActivityCode, ScheduleActivityLinkType linkType, double lag)
		{
			LinkedActivity = linkedActivity;
			LinkedActivityCode = linkedActivityCode;
			LinkType = linkType;
			Lag = lag;
		}

		public ScheduleActivity LinkedActivity { get; }

		public SchedulingActivityCode LinkedActivityCode { get; }

		public ScheduleActivityLinkType LinkType { get; }

		/// <summary>
		/// Days.
		/// </summary>
		public double Lag { get; }
	}
}
