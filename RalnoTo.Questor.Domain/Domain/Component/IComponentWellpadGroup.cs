namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Marks a group of wellpads.
	/// </summary>
	public interface IComponentWellpadGroup
	{
	}
}
