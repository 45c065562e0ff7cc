/*
 * Compares a riser's nominal diameter against a fixed 16-inch cap, for only the flexible lazy-S
 * and single-leg hybrid termination types. When that cap is exceeded, it builds a type-specific
 * sentence and reports it on the component as an Error message.
 */
using RalnoTo.Questor.Core;
using static RalnoTo.Questor.Core.CoreUnitDatabase;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Offshore {
    /// <summary>
    /// Static class for dimension warning handling.
    /// </summary>
    public static class RiserWarningHandler {
       
        /// <summary>
        /// Checks the riser dimensions and raises a warning if some threshold is exceeded.
        /// </summary>
        public static void CheckRiserDimensions(QFieldDevComponent component, TerminationTypeSpecific terminationTypeSpecific, double riserNominalDiameter_in, string riserIdString) {
            // An empty message means no limit was exceeded, so other termination types never
            // report anything.
            string warningMessage = string.Empty;
            // The comparison is strict, so exactly 16 inches passes while 16.5 inches produces a
            // message.
            if (terminationTypeSpecific == TerminationTypeSpecific.RiserFlexibleLazyS && riserNominalDiameter_in > 16) {
                warningMessage = string.Format(@"Flexible {0} riser diameter exceeds", riserIdString);
            } else if (terminationTypeSpecific == TerminationTypeSpecific.RiserSingleLegHybrid && riserNominalDiameter_in > 16) {
                warningMessage = string.Format(@"The flexible portion of the {0} hybrid riser has a diameter exceeding", riserIdString);
            }
            if (warningMessage != string.Empty) {
                // The sentence ends with a #limit# token and is passed with the riser value and
                // the 16 limit (both in inches) and the pipe diameter category's default unit.
                string msg = StaticRangeQValueValidator.CreateMessage(warningMessage + " the largest flexible diameter currently available (#limit#)", 
                    QUnitCategoryID.QVT_NominalMetricPipeDiameter, 
                    QUnitDatabase.GetQUnitCategory(QUnitCategoryID.QVT_NominalMetricPipeDiameter).DefaultQUnit.ID, 
                    QUnitID.Inches, 
                    riserNominalDiameter_in, 
                    QUnitID.Inches, 
                    16);
                component.RaiseMessage(new QMessageEventArgs(QMessageType.Error, msg));
            }
        }
    }
}
