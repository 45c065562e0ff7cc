namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The end of a component a neighbour is linked at.
	/// </summary>
	public enum LinkDirection
	{
		Incoming,
		Outgoing
	}
}
