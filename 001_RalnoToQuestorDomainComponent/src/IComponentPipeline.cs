namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A pipeline between two components.
	/// </summary>
	public interface IComponentPipeline
	{
		double LengthKm();
	}
}
