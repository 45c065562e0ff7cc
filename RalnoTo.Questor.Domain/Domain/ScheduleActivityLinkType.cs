namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// Which end of the linked activity an activity starts from.
	/// </summary>
	public enum ScheduleActivityLinkType
	{
		/// <summary>
		/// The activity starts when the linked one finishes.
		/// </summary>
		FinishToStart,
		/// <summary>
		/// The activity starts when the linked one starts.
		/// </summary>
		StartToStart
	}
}
