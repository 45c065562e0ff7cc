/*
 * Estimates how long a pipeline takes to lay, in days, for one lay vessel type, and reports
 * through an out parameter whether the water is deeper than that vessel's limit. A base
 * days-per-km rate from TechnicalLayVesselLayRates is scaled by material, insulation and
 * wall-thickness factors, divided by a stored conversion and multiplied by length. Reel and flex
 * vessels then add a fixed amount per reel, and buckle arrestors scale the whole result. Depth
 * limits, material factors and the conversion come from the regional technical database; the
 * wall-thickness chart comes from the global one.
 */
using System;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component.PipeSize;
using RalnoTo.Questor.QuestorShared;
using DataItemCP = RalnoTo.Questor.DataAccess.DataItem.DataItemCP;
using DataItemEN = RalnoTo.Questor.DataAccess.DataItem.DataItemEN;

namespace RalnoTo.Questor.Offshore
{
    internal class Duration
    {
        private readonly DBReader _technicalRegionalDatabase;
        private readonly DBReader _technicalGlobalDatabase;

        internal Duration(DBReader technicalRegionalDatabase, DBReader technicalGlobalDatabase)
        {
            _technicalRegionalDatabase = technicalRegionalDatabase;
            _technicalGlobalDatabase = technicalGlobalDatabase;
        }

        /// <summary>
        ///     Very complicated calculation, requires knowledge of the process.
        /// </summary>
        /// <param name="layVessel">S-lay or J-lay vessel</param>
        /// <param name="nominalDiameterInch">Nominal diameter Inch</param>
        /// <param name="outerDiameterInch">Outer diameter Inch</param>
        /// <param name="wallThicknessInch">Pipe wall thickness Inch</param>
        /// <param name="claddingThicknessInch">Cladding thickness Inch</param>
        /// <param name="pipelengthKm">Pipeline length in km</param>
        /// <param name="waterDepthM">Water depth (m)</param>
        /// <param name="material"></param>
        /// <param name="buckleArrestors"></param>
        /// <param name="fbeCoat"></param>
        /// <param name="weightCoat"></param>
        /// <param name="insulationSpecificType"></param>
        /// <param name="warning">A message suitable for display in the UI if the water depth is too deep.</param>
        /// <returns>Days</returns>
        internal double Calculate(LinePipeLayVessel layVessel, double nominalDiameterInch, double outerDiameterInch,
            double wallThicknessInch, double claddingThicknessInch,
            double pipelengthKm, double waterDepthM, Material material,
            Boolean buckleArrestors, Boolean fbeCoat, Boolean weightCoat, InsulationSpecificType insulationSpecificType,
            out OffshoreInstallation.OffshoreInstallMessage warning)
        {
            // Set first so the out parameter carries a no-warning message whenever the depth check
            // below does not replace it.
            warning = new OffshoreInstallation.OffshoreInstallMessage();

            double highWater;
            switch (layVessel)
            {
                // For None and FlexLay the limit equals the depth itself, so the later depth
                // comparison can never raise a warning for them.
                case LinePipeLayVessel.None:
                    highWater = waterDepthM;
                    break;
                case LinePipeLayVessel.FlexLay:
                    highWater = waterDepthM; // no high water
                    break;
                case LinePipeLayVessel.ReelShipSteel:
                    highWater = _technicalRegionalDatabase.GetItem(DataItemEN.COST_LAY_REEL_HIGH_WATER, QUnitID.METRE);
                    break;
                case LinePipeLayVessel.JLay:
                    highWater = _technicalRegionalDatabase.GetItem(DataItemEN.COST_LAY_J_HIGH_WATER, QUnitID.METRE);
                    break;
                // Solitaire shares the J-lay depth limit item; an unhandled vessel value throws
                // before the lay rate is looked up.
                case LinePipeLayVessel.Solitaire:
                    highWater = _technicalRegionalDatabase.GetItem(DataItemEN.COST_LAY_J_HIGH_WATER, QUnitID.METRE);
                    break;
                case LinePipeLayVessel.SLay:
                    highWater = _technicalRegionalDatabase.GetItem(DataItemEN.COST_LAY_S_HIGH_WATER, QUnitID.METRE);
                    break;
                case LinePipeLayVessel.SLayDP:
                    highWater = _technicalRegionalDatabase.GetItem(DataItemEN.COST_LAY_S_DP_HIGH_WATER, QUnitID.METRE);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(layVessel), layVessel, null);
            }

            // Uses the nominal diameter, while the outer diameter only feeds the reel weight; the
            // base rate is taken at the actual depth even when it exceeds the vessel limit.
            double laySpreadBase =
                TechnicalLayVesselLayRates.GetLayRate_daysPerKm(nominalDiameterInch, waterDepthM, layVessel);

            // Exceeding the limit only produces a warning, and a duration is still returned; the
            // comparison is strict, so a depth equal to the limit gives no warning.
            if (waterDepthM > highWater)
            {
                string warningMessage =
                    WarningMessage(
                        OffshoreInstallation.OffshoreInstallMessage.OffshoreInstallWarningType.
                            OffshoreInstallWaterDepthExceededWarning, layVessel, waterDepthM, highWater);
                warning = new OffshoreInstallation.OffshoreInstallMessage(OffshoreInstallation.OffshoreInstallMessage.
                    OffshoreInstallWarningType.
                    OffshoreInstallWaterDepthExceededWarning, warningMessage);
            }

            double factorMaterial = 1.0;
            // Don't need to put on extra constraint as Rigid will always be set for flexlay.
            if ((layVessel != LinePipeLayVessel.ReelShipSteel)
                && (layVessel != LinePipeLayVessel.FlexLay)
                && (insulationSpecificType == InsulationSpecificType.InsulationUfjcInsertion))
            {
                // Entered only for vessels other than reel and flex when insulation is UFJC
                // insertion; otherwise the factor stays 1.0 and material is not checked. X52 and
                // DNV_415 are fixed at 1.0 without a database read.
                switch (material)
                {
                    case Material.API5L_X52:
                        factorMaterial = 1.0;
                        break;
                    case Material.API5L_X60:
                        factorMaterial = _technicalRegionalDatabase.GetItem(DataItemCP.P_MAT_UFJC_FACTOR_X60, QUnitID.RATIO);
                        break;
                    case Material.API5L_X65:
                        factorMaterial = _technicalRegionalDatabase.GetItem(DataItemCP.P_MAT_UFJC_FACTOR_X65, QUnitID.RATIO);
                        break;
                    case Material.API5L_X70:
                        factorMaterial = _technicalRegionalDatabase.GetItem(DataItemCP.P_MAT_UFJC_FACTOR_X70, QUnitID.RATIO);
                        break;
                    case Material.DNV_450:
                        factorMaterial = _technicalRegionalDatabase.GetItem(DataItemCP.P_MAT_UFJC_FACTOR_Q_SML_450, QUnitID.RATIO);
                        break;
                    case Material.DNV_360:
                        factorMaterial = _technicalRegionalDatabase.GetItem(DataItemCP.P_MAT_UFJC_FACTOR_Q_SML_360, QUnitID.RATIO);
                        break;
                    case Material.DNV_415:
                        factorMaterial = 1.0;
                        break;
                    case Material.SMLS_415:
                        factorMaterial = _technicalRegionalDatabase.GetItem(DataItemCP.P_MAT_UFJC_FACTOR_SMLS_415, QUnitID.RATIO);
                        break;
                    case Material.SMLS_360:
                        factorMaterial = _technicalRegionalDatabase.GetItem(DataItemCP.P_MAT_UFJC_FACTOR_SMLS_360, QUnitID.RATIO);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Material", material,
                            "Pipeline material unknown in layspread calculation.");
                }
            }

            // Read without a unit and divided into the product below; a stored zero makes the
            // double division yield infinity rather than throw.
            double layspreadConversion = _technicalRegionalDatabase.GetItem(DataItemCP.P_LAY_CONVERSION);
            // The insulation factor is taken for every vessel, including reel and flex, unlike the
            // material factor.
            double factorInsulation = InsulationHandler.LayRateFactor(material, insulationSpecificType);
            double factorWallThickness = _technicalGlobalDatabase.GetItemFromTable(
                DataItemCP.P_LAY_WALL_CHART, wallThicknessInch,
                DataItemCP.P_LAY_WALL_CHART_WALL_INCH,
                QUnitID.INCH, DataItemCP.P_LAY_WALL_CHART_FACTOR, QUnitID.RATIO);

            // Evaluated left to right. With a base of 0.2 days/km, material 1.0, insulation 1.0,
            // wall factor 1.1, conversion 1.0 and 50 km, this gives 0.2 × 1.1 / 1.0 × 50 = 11,
            // before any reel or arrestor adjustment.
            double leadTime = laySpreadBase * factorMaterial * factorInsulation *
                              factorWallThickness /
                              layspreadConversion * pipelengthKm;

            // For Reel lay vessel have to divide into reels.
            // Treat flex lay vessels as reel lay.
            if (layVessel == LinePipeLayVessel.ReelShipSteel || layVessel == LinePipeLayVessel.FlexLay)
            {
                // Buckle arrestors and cladding feed into this weight, so they can change the reel
                // count as well as the final multiplier.
                double totalPipeWeightT =
                    Weight.Calculate(outerDiameterInch, wallThicknessInch, claddingThicknessInch, pipelengthKm,
                        buckleArrestors,
                        material);
                double reelWeightLimit;
                // The larger limit applies only with no FBE coat, no weight coat and UFJC
                // insertion insulation; any coating or other insulation selects the smaller one.
                if (!fbeCoat && !weightCoat && (insulationSpecificType == InsulationSpecificType.InsulationUfjcInsertion))
                {
                    reelWeightLimit = 2000000.0;
                }
                else
                {
                    reelWeightLimit = 1500000.0;
                }


                // Adding 0.5 before the truncating cast rounds non-negative weights to the nearest
                // whole reel. A weight of 2,400,000 against a limit of 1,500,000 gives 1.6 + 0.5 =
                // 2.1, so 2 reels and 10 added; 600,000 gives 0.9, so 0 reels and nothing added.
                int numReels = (int) (totalPipeWeightT / reelWeightLimit + 0.5);
                leadTime += 5 * numReels;
            }

            double buckleArrestorFactor = 1.0;
            if (buckleArrestors)
            {
                buckleArrestorFactor = 1.1;
            }

            // Applied last, so reel additions are scaled too: 11 + 10 = 21 becomes 23.1 with
            // arrestors.
            leadTime *= buckleArrestorFactor;
            return leadTime;
        }

        /// <summary>
        /// Accepts only the water-depth warning type and throws for any other. The text names the
        /// vessel via LayVesselTypeStringEn and gives the limit converted from metres into the unit
        /// database's default length unit, with that unit's abbreviation.
        /// </summary>
        private static string WarningMessage(
            OffshoreInstallation.OffshoreInstallMessage.OffshoreInstallWarningType warningType, LinePipeLayVessel layVessel,
            double waterDepthM,
            double highWaterM)
        {
            if (warningType !=
                OffshoreInstallation.OffshoreInstallMessage.OffshoreInstallWarningType.
                    OffshoreInstallWaterDepthExceededWarning)
            {
                throw new ArgumentOutOfRangeException(nameof(warningType), warningType,
                    "Warning type must be WaterDepthExceeded.");
            }

            var defaultUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.LENGTH).DefaultQUnit;
            QUnitID targetUnit = defaultUnit.ID;
            string targetUnitAbbrev = defaultUnit.Abbr;
            // Holds the converted but unrounded limit; RoundSigFig with 3 is applied when the
            // message is assembled.
            double roundedHighWater = CoreUnitDatabase.Convert(CoreUnitCategoryID.LENGTH, QUnitID.METRE, targetUnit,
                highWaterM);
            string vesselName = OffshoreInstallation.LayVesselTypeStringEn(layVessel);
            string msg = "Water too deep for vessel " + vesselName;
            msg = msg + ". Maximum for this vessel is " + Maths.RoundSigFig(roundedHighWater, 3) + " " + targetUnitAbbrev +
                  ".";
            return msg;
        }
    }
}
