namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// How a pipeline is insulated.
	/// </summary>
	public enum InsulationSpecificType
	{
		None = 0,
		/// <summary>
		/// Insulated field joints made by insertion (UFJC) on the lay vessel.
		/// </summary>
		InsulationUfjcInsertion = 1
	}
}
