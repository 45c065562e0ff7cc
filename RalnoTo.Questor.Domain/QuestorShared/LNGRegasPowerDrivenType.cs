namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// How the generators of an LNG facility are fuelled.
	/// </summary>
	public enum LNGRegasPowerDrivenType
	{
		Electric,
		Gas
	}
}
