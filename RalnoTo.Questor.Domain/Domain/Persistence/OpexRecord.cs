namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// A value the user entered over an OPEX sheet, as a project file keeps it: the key of its
	/// sheet value, its text, its year (0 for a value that is not yearly) and the user's comment on
	/// it, null when there is none.
	/// </summary>
	public class OpexRecord
	{
		public string Key;
		public string Value;
		public int Year;
		public string Comment;
	}
}
