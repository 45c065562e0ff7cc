namespace RalnoTo.Questor.Domain.Component.Metrics
{
	/// <summary>
	/// One metric of a component: its key, the name shown, its value and unit, and how it is
	/// worked out.
	/// </summary>
	public class MetricsItem
	{
		public MetricsItem(string key, string name, double value, string unit, string description)
		{
			Key = key;
			Name = name;
			Value = value;
			Unit = unit;
			Description = description;
		}

		public string Key { get; }

		public string Name { get; }

		public double Value { get; }

		public string Unit { get; }

		public string Description { get; }
	}
}
