namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A facility that generates or distributes power.
	/// </summary>
	public interface IComponentPowerGenAndDist
	{
		PowerGenerationType PowerGenerationAndDistribution();
	}
}
