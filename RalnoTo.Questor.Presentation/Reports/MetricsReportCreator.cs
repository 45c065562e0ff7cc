using System.Linq;
using RalnoTo.Questor.Domain.Component.Metrics;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Says whether a project has metrics to report.
    /// </summary>
    public static class MetricsReportCreator
    {
        /// <summary>
        /// True when a component of the project gives cost metrics.
        /// </summary>
        public static bool MetricsReportIsAvailable(QFieldDevProject project)
        {
            return project.Components.OfType<IComponentMetricsSectionProvider>().Any();
        }
    }
}
