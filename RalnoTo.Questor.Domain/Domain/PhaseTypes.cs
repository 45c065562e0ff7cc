namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// The phase of the project schedule a component is planned in.
	/// </summary>
	public enum PhaseTypes
	{
		Pipeline
	}
}
