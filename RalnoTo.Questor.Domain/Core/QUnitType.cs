namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// A unit by its kind; Unknown is no particular unit.
	/// </summary>
	public enum QUnitType : ulong
	{
		Unknown = QUnitID.eDisplay
	}
}
