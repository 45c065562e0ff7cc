namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// How serious it is when a value breaks a limit.
	/// </summary>
	public enum QValueStatusLevel
	{
		Alarm
	}
}
