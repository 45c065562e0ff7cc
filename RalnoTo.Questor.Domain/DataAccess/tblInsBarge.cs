namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The columns of the barge lift quote table.
	/// </summary>
	public enum tblInsBarge
	{
		Mass = DataItem.DataItemQC.COST_LIFT_BARGE_MASS,
		DayRate = DataItem.DataItemQC.COST_LIFT_BARGE_DAY_RATE
	}
}
