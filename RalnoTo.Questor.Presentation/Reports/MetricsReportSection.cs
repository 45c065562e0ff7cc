using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.Metrics;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project's cost metrics: for each component that gives them, each metric with its
    /// value and unit, and in the secondary format how it is worked out besides.
    /// </summary>
    public class MetricsReportSection : TableReportSection
    {
        public MetricsReportSection(QFieldDevProject project, bool metricPrimaryFormat)
            : base("Project metrics")
        {
            MetricsSheet sheet = new MetricsSheet();
            foreach (QFieldDevComponent component in project.Components)
            {
                IComponentMetricsSectionProvider provider = component as IComponentMetricsSectionProvider;
                if (provider == null)
                {
                    continue;
                }
                MetricsSection metrics = provider.GetMetricsSection(sheet.CreateArgs(project, component));
                AddHeading(metrics.Name);
                foreach (MetricsItem item in metrics.Items)
                {
                    if (metricPrimaryFormat)
                    {
                        AddRow(item.Name, Format(item.Value, 2), item.Unit);
                    }
                    else
                    {
                        AddRow(item.Name, Format(item.Value, 2), item.Unit, item.Description);
                    }
                }
            }
        }
    }
}
