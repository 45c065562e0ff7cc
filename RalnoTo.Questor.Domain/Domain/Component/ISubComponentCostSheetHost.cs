namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component whose cost sheet holds the costs of its sub-components.
	/// </summary>
	public interface ISubComponentCostSheetHost
	{
	}
}
