namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// The activities the schedule plans for a component.
	/// </summary>
	public enum SchedulingActivityCode
	{
		ProjectManagement,
		Design,
		Procurement,
		Construction
	}
}
