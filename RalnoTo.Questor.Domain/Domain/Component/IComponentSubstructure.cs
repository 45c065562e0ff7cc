namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component that carries a topside.
	/// </summary>
	public interface IComponentSubstructure
	{
		bool IsFloater();

		double WaterDepthM();
	}
}
