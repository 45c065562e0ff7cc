using System.Collections.Generic;

namespace RalnoTo.Questor.Domain.Component.Metrics
{
	/// <summary>
	/// The metrics of one component, under its name, in the order they were added.
	/// </summary>
	public class MetricsSection
	{
		private readonly List<MetricsItem> _items = new List<MetricsItem>();

		public MetricsSection(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public IReadOnlyList<MetricsItem> Items
		{
			get { return _items; }
		}

		public void AddMetricsItem(MetricsItem item)
		{
			_items.Add(item);
		}
	}
}
