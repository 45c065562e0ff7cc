namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// How a facility comes by its power.
	/// </summary>
	public enum PowerGenerationType
	{
		/// <summary>
		/// Generates its own power and may send it on.
		/// </summary>
		LocalGeneration,
		/// <summary>
		/// Generates none; it receives power and distributes it.
		/// </summary>
		DistributionOnly
	}
}
