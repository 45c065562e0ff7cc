namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The units of mass, by their QUnitID numbers.
	/// </summary>
	public enum QMassUnit : ulong
	{
		Tonne = QUnitID.tonne
	}
}
