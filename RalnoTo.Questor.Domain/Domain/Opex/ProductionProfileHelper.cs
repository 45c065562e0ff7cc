/*
 * Reads a production profile's "FlowFactor" property as a double and returns it as the design
 * factor.
 */
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Opex
{
    internal static class ProductionProfileHelper
    {
        public static double DesignFactor(ProductionProfile profile)
        {
            return profile.Properties["FlowFactor"].ToDouble();
        }
    }
}
