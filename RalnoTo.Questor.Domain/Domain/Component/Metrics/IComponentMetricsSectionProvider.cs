namespace RalnoTo.Questor.Domain.Component.Metrics
{
	/// <summary>
	/// A component that gives the project metrics report a section of cost metrics.
	/// </summary>
	public interface IComponentMetricsSectionProvider
	{
		MetricsSection GetMetricsSection(ComponentMetricsSectionArgs args);
	}
}
