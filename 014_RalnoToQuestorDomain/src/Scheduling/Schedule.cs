using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Scheduling
{
	/// <summary>
	/// The schedule of a project: the day of first oil and the scheduled components.
	/// </summary>
	public class Schedule
	{
		private readonly Component[] _components;

		public Schedule(double firstOilDay, params Component[] components)
		{
			Properties = new QProperties();
			Properties.CreateProperty("FirstOilDay", QValueType.Double, QUnitCategoryID.Time).Parse(firstOilDay, QUnitID.Day);
			_components = components;
		}

		/// <summary>
		/// FirstOilDay: the day of first oil, counted from the start of the schedule.
		/// </summary>
		public QProperties Properties { get; }

		public Component[] AllComponents()
		{
			return (Component[])_components.Clone();
		}
	}
}
