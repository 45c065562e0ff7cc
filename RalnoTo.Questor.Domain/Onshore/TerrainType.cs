namespace RalnoTo.Questor.Onshore
{
	/// <summary>
	/// The kind of ground an onshore field lies on.
	/// </summary>
	public enum TerrainType
	{
		Open = 0
	}
}
