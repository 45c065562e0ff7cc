namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component that may hold gas turbines.
	/// </summary>
	public interface IGasTurbineCount
	{
	}
}
