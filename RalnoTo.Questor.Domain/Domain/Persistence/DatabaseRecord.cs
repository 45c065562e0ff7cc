namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// A reference database that a project carries in place of the shipped one, as the project
	/// file keeps it: the database's name and its content, laid out as in the program's data file.
	/// </summary>
	public class DatabaseRecord
	{
		public string Name;
		public string Content;
	}
}
