namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component whose files from older versions may lack some of its values.
	/// </summary>
	public interface IVersionCompatibilityMissingQValue
	{
	}
}
