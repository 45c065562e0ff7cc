using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.Metrics;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// What the components' metrics are worked out with: the factors that turn production into
    /// barrels of oil equivalent (a barrel of oil or condensate is one, 5.8 thousand standard
    /// cubic feet of gas are one) and the currency of the cost database of the component's
    /// section.
    /// </summary>
    public class MetricsSheet
    {
        public const double BoeOil = 1d;
        public const double BoeCondensate = 1d;
        public const double BoeGas = 1d / 5.8d;

        public ComponentMetricsSectionArgs CreateArgs(QFieldDevProject project, QFieldDevComponent component)
        {
            DBReader costs = component.ComponentLocation == ComponentLocationType.Offshore ? JetDBReader.Cost : JetDBReader.CostOnshore;
            return new ComponentMetricsSectionArgs
            {
                CurrencySymbol = costs.GetCurrencySymbol(),
                OilField = project.FieldDevProfile.Properties["MainProduct"].ToBoolean(),
                BoeOil = BoeOil,
                BoeCondensate = BoeCondensate,
                BoeGas = BoeGas
            };
        }
    }
}
