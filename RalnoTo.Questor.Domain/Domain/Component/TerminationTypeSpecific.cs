namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// How a pipeline ends at a component: on the seabed, or up a riser of one of these kinds.
	/// </summary>
	public enum TerminationTypeSpecific
	{
		None = 0,
		RiserFlexibleLazyS,
		RiserSingleLegHybrid
	}
}
