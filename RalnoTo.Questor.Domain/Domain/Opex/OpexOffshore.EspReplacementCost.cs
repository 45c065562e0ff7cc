/*
 * Estimates an offshore ESP replacement cost, only when the main-product flag is set. It scans the
 * project's offshore drilling components that are not ghosted from opex, keeps the largest per-ESP
 * power in watts, and notes whether any uses acid gas. That power is looked up in a cost table,
 * and the result is scaled by an acid-injection factor when flagged.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
    {
        private double ESPReplacementCost()
        {
            var esp = 0.0;
            // Without the main-product flag the method returns 0.
            if (_qFDL["MainProduct"].ToBoolean())
            {
                var totalPwrPerMotorW = 0.0;
                var usesAcidInjectionFluid = false;
                foreach (QFieldDevComponent component in ((Project.QProject)_project).Components)
                {
                    if (component.ComponentType == ComponentType.OffshoreDrilling && !component.GhostedOpex)
                    {
                        var drilling = (Component.Drilling)component;

                        if (((IQTechnicalEngine)drilling).Properties["AcidGas"].ToBoolean())
                        {
                            usesAcidInjectionFluid = true;
                        }
                        // MW times 1000000 gives the table's lookup unit (W); e.g. 0.5 MW becomes 500000.
                        var pwrPerMotorW = ((IComponentOffshoreDrilling)drilling).PowerPerESP_MW() * 1000000;

                        // Only the largest power drives the lookup; for example, powers of 300000
                        // and 500000 give 500000.
                        if (pwrPerMotorW > totalPwrPerMotorW)
                        {
                            totalPwrPerMotorW = pwrPerMotorW;
                        }
                    }
                }

                // A factor of 1 leaves the table cost unchanged when no component uses acid gas.
                var factor = 1.0d;
                if (usesAcidInjectionFluid)
                {
                    factor = _dbCostReader.GetItem(DataItem.AcidInjectionPackageESPCostFactor, QUnitID.USD);
                }

                // The power in W is matched against the ESPPower column to read ESPCost in USD,
                // and the product is rounded with -2 digits.
                esp = Core.Maths.Round(_dbCostReader.GetItemFromTable<TabDROpexEspCosts>(DataItem.DROpexEspCosts, totalPwrPerMotorW, TabDROpexEspCosts.ESPPower, QUnitID.W, TabDROpexEspCosts.ESPCost, QUnitID.USD) * factor, -2);
            }

            return esp;
        }
    }
}
