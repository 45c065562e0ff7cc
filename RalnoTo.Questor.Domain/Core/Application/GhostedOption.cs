namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// How the user's ghost options treat a kind of component.
	/// </summary>
	public enum GhostedOption
	{
		DEFAULT,
		GHOSTED,
		SELECTED
	}
}
