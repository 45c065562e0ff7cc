namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Where a component stands.
	/// </summary>
	public enum ComponentLocationType
	{
		Offshore,
		Onshore
	}
}
