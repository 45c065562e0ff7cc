namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// How serious a message raised to the user is.
	/// </summary>
	public enum QMessageType
	{
		Error,
		Warning
	}
}
