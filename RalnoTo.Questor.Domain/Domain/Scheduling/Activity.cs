using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Scheduling
{
	/// <summary>
	/// One scheduled activity, ending on its End day counted from the start of the schedule.
	/// </summary>
	public class Activity
	{
		public Activity(double endDay)
		{
			End = new QValue("End", QValueType.Double, QUnitCategoryID.Time);
			End.Parse(endDay, QUnitID.Day);
		}

		public QValue End { get; }
	}
}
