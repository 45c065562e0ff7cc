namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// Something that recalculates the values that follow from one changed value.
	/// </summary>
	public interface IRecalculable
	{
		QValueList Recalculate(QValue ValueToRecalculate);
	}
}
