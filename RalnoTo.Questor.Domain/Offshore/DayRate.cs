/*
 * Looks up vessel day rates in USD/day from the cost regional database held by each instance,
 * which keeps no other state, so OffshoreInstallation.Cost and Technical build a fresh instance
 * per call. Lift vessels are priced from mass-indexed quote tables. Lay vessels and their
 * trenching counterparts map a LinePipeLayVessel value to a single data item, and support vessels
 * read fixed items. Unsupported vessel types throw, while a lay vessel with no stored rate yields
 * zero on the no-validity-check path; LaybargeVesselDayRateExists lets callers test for a rate
 * first.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using DataItemCG = RalnoTo.Questor.DataAccess.DataItem.DataItemCG;
using DataItemCP = RalnoTo.Questor.DataAccess.DataItem.DataItemCP;
using DataItemQC = RalnoTo.Questor.DataAccess.DataItem.DataItemQC;

namespace RalnoTo.Questor.Offshore
{
    internal class DayRate
    {
        /// <summary>
        /// The only state: every method reads through this reader, so the database the caller
        /// passes in decides every rate returned.
        /// </summary>
        private readonly DBReader _costRegionalDatabase;

        internal DayRate(DBReader costRegionalDatabase)
        {
            _costRegionalDatabase = costRegionalDatabase;
        }

        /// <summary>
        ///     Calculate the day rate for a pure Steel Catenary Riser (SCR) vessel, Heerema Express,
        ///     or the DLB 801 Derrick Barge: they are both purely for lifting. Not designed for use as
        ///     pipelay vessels.
        /// </summary>
        /// <param name="vesselType">The vessel type</param>
        /// <param name="massTe">Mass to be lifted (te)</param>
        /// <returns>Dayrate (USD/day)</returns>
        internal double CalculateMassDependent(InstallVesselType vesselType, double massTe)
        {
            double dayRate;
            // Only SSCV and Barge have quote tables here; any other InstallVesselType throws
            // instead of reaching the lookup.
            if (vesselType == InstallVesselType.SSCV || vesselType == InstallVesselType.Barge)
            {
                dayRate = CalculateMassDependentDayRate(vesselType, massTe);
            }
            else
            {
                throw new OffshoreInstallationInvalidVesselException("The type of vessel " + vesselType +
                                                                      " is not suitable for this dayrate calculation.");
            }

            return dayRate;
        }

        /// <summary>
        /// Picks the quote table group and its mass and rate columns, then asks the reader for the
        /// rate that matches massTe, giving tonnes as the mass unit and USD/day as the result unit.
        /// Any type other than SSCV gets the barge table and columns.
        /// </summary>
        private double CalculateMassDependentDayRate(InstallVesselType vesselType, double massTe)
        {
            DataItemCG costGroup;
            int massCol;
            int rateCol;

            switch (vesselType)
            {
                case InstallVesselType.SSCV:
                    costGroup = DataItemCG.CostLiftVesselQuotes;
                    massCol = DataItemQC.COST_LIFT_SSCV_MASS;
                    rateCol = DataItemQC.COST_LIFT_SSCV_DAY_RATE;
                    break;
                case InstallVesselType.Barge:
                    costGroup = DataItemCG.CostLiftBargeQuotes;
                    massCol = DataItemQC.COST_LIFT_BARGE_MASS;
                    rateCol = DataItemQC.COST_LIFT_BARGE_DAY_RATE;
                    break;
                default:
                    costGroup = DataItemCG.CostLiftBargeQuotes;
                    massCol = DataItemQC.COST_LIFT_BARGE_MASS;
                    rateCol = DataItemQC.COST_LIFT_BARGE_DAY_RATE;
                    break;
            }

            return _costRegionalDatabase.GetItemFromTable(costGroup, massTe, massCol, QUnitID.TONNE, rateCol,
                QUnitID.USD_DAY);
        }

        /// <summary>
        /// Returns zero rather than throwing when the database holds no rate for the vessel. None
        /// or an unmapped vessel still throws, because the existence check calls
        /// GetLaybargeVesselDayRateDataItem before anything is looked up.
        /// </summary>
        private double CalculateLayBargeVesselDayRate(LinePipeLayVessel layVessel)
        {
            double dayRate;
            if (LaybargeVesselDayRateExists(layVessel))
            {
                DataItem laybargeVesselDayRateDataItem = GetLaybargeVesselDayRateDataItem(layVessel);
                dayRate = _costRegionalDatabase.GetItem(laybargeVesselDayRateDataItem, QUnitID.USD_DAY);
            }
            else
            {
                dayRate = 0;
            }

            return dayRate;
        }

        /// <summary>
        ///     Gets the day rate for the vessel without checking if the vessel is valid for this product.
        ///     Use with extreme care. This can return a vessel day rate for invalid combinations of pipe diameter, water depth etc.
        /// </summary>
        /// <param name="layVessel">The vessel for which to get the day rate</param>
        /// <returns>The day rate</returns>
        internal double CalculateLayBargeVesselDayRateNoValidityCheck(LinePipeLayVessel layVessel)
        {
            // Delegates straight to the private lookup, so a missing rate comes back as 0 and None
            // throws.
            return CalculateLayBargeVesselDayRate(layVessel);
        }

        /// <summary>
        ///     Checks if a given vessel has a day rate.
        /// </summary>
        /// <param name="layVessel">The vessel in question</param>
        /// <returns>True if a day rate is defined for this vessel</returns>
        internal bool LaybargeVesselDayRateExists(LinePipeLayVessel layVessel)
        {
            // Technical.IsLayVesselValid handles None before calling this, since the mapping below
            // throws for None.
            DataItem laybargeVesselDayRateDataItem = GetLaybargeVesselDayRateDataItem(layVessel);
            return _costRegionalDatabase.IsDataItemPresent(laybargeVesselDayRateDataItem, QUnitID.USD_DAY);
        }

        /// <summary>
        /// Maps each supported lay vessel to its own day rate item. A new LinePipeLayVessel value
        /// needs a case here and in CalculateLayTrenchVesselDayRate, or both methods throw for it.
        /// </summary>
        private static DataItem GetLaybargeVesselDayRateDataItem(LinePipeLayVessel layVessel)
        {
            DataItem dataItem;
            switch (layVessel)
            {
                case LinePipeLayVessel.FlexLay:
                    dataItem = DataItemQC.COST18_FLEX_2;
                    break;
                case LinePipeLayVessel.ReelShipSteel:
                    dataItem = DataItemQC.COST18_REEL_2;
                    break;
                case LinePipeLayVessel.SLay:
                    dataItem = DataItemQC.COST18_S_2;
                    break;
                case LinePipeLayVessel.SLayDP:
                    dataItem = DataItemQC.COST18_S_DP_2;
                    break;
                case LinePipeLayVessel.JLay:
                    dataItem = DataItemQC.COST18_J_2;
                    break;
                case LinePipeLayVessel.Solitaire:
                    dataItem = DataItemQC.COST18_SOLITAIRE_2;
                    break;
                default:
                    throw new OffshoreInstallationInvalidLayVesselException(
                        "Invalid vessel type for CalculateLayBargeVesselDayRate : " + layVessel);
            }

            return dataItem;
        }

        internal double CalculateLayTrenchVesselDayRate(LinePipeLayVessel layVessel)
        {
            DataItem dayRateDataItem;
            switch (layVessel)
            {
                case LinePipeLayVessel.FlexLay:
                    dayRateDataItem = DataItemQC.COST18_FLEX_LPLTRENCH;
                    break;

                case LinePipeLayVessel.ReelShipSteel:
                    dayRateDataItem = DataItemQC.COST18_REEL_LPLTRENCH;
                    break;

                case LinePipeLayVessel.SLay:
                    dayRateDataItem = DataItemQC.COST18_S_LPLTRENCH;
                    break;

                case LinePipeLayVessel.SLayDP:
                    dayRateDataItem = DataItemQC.COST18_S_DP_LPLTRENCH;
                    break;

                case LinePipeLayVessel.JLay:
                    dayRateDataItem = DataItemQC.COST18_J_LPLTRENCH;
                    break;

                case LinePipeLayVessel.Solitaire:
                    dayRateDataItem = DataItemQC.COST18_SOLITAIRE_LPLTRENCH;
                    break;

                default:
                    throw new OffshoreInstallationInvalidLayVesselException(
                        "Invalid vessel type for CalculateLayTrenchVesselDayRate : " + layVessel);
            }

            // Unlike the lay barge path, this path makes no existence check before reading the
            // item.
            return _costRegionalDatabase.GetItem(dayRateDataItem, QUnitID.USD_DAY);
        }

        /// <summary>
        /// These four support vessel rates take no vessel argument, and each reads one fixed item
        /// in USD/day; OffshoreInstallation.Cost converts them to the caller's unit.
        /// </summary>
        internal double CalculateSemiTankerSeaTrialDayRate()
        {
            return _costRegionalDatabase.GetItem(DataItemQC.COST18_OPSSUPPORT_SEA_TRIAL, QUnitID.USD_DAY);
        }

        internal double CalculateSemiTankerTowOutDayRate()
        {
            return _costRegionalDatabase.GetItem(DataItemQC.COST18_OPSSUPPORT_TOW_OUT, QUnitID.USD_DAY);
        }

        internal double CalculateMsvDayRate()
        {
            return _costRegionalDatabase.GetItem(DataItemQC.COST18_OPSSUPPORT_MSV, QUnitID.USD_DAY);
        }

        internal double CalculateLargeAhtsRate()
        {
            return _costRegionalDatabase.GetItem(DataItemQC.COST18_OPSSUPPORT_LARGE_AHTS, QUnitID.USD_DAY);
        }

        internal double GetDayRateForLargest(InstallVesselType vesselType)
        {
            double dayRate;
            // Only barges are handled here; SSCV and every other type throw, although
            // CalculateMassDependent also accepts SSCV.
            if (vesselType == InstallVesselType.Barge)
            {
                // The mass and day rate column ids are cast to tblInsBarge for GetMaxFromTable,
                // which is given only a result unit and no mass value.
                dayRate = _costRegionalDatabase.GetMaxFromTable(DataItemCG.CostLiftBargeQuotes,
                    (tblInsBarge) DataItemQC.COST_LIFT_BARGE_MASS, (tblInsBarge) DataItemQC.COST_LIFT_BARGE_DAY_RATE,
                    QUnitID.USD_DAY);
            }
            else
            {
                throw new OffshoreInstallationInvalidVesselException(
                    "Unknown vessel type " + vesselType + " in Costs.GetDayRateForLargest");
            }

            return dayRate;
        }
    }
}
