namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Marks a class that hands a component what it needs from outside itself.
	/// </summary>
	public interface ICompAdapter
	{
	}
}
