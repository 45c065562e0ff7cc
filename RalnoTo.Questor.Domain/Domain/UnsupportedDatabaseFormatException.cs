namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A project whose database is in a format newer than this version of the program reads.
	/// </summary>
	public class UnsupportedDatabaseFormatException : DomainException
	{
		public UnsupportedDatabaseFormatException(string message) : base(message) {}
	}
}
