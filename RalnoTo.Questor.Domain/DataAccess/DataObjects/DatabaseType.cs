namespace RalnoTo.Questor.DataAccess.DataObjects
{
	/// <summary>
	/// The reference databases a project is costed with, one a section and kind.
	/// </summary>
	public enum DatabaseType
	{
		OffshoreProcurement,
		OnshoreProcurement,
		OffshoreTechnical,
		OnshoreTechnical
	}
}
