using System;
using System.Collections.Specialized;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component.PipeSize;
using RalnoTo.Questor.QuestorShared;
using DataItemCG = RalnoTo.Questor.DataAccess.DataItem.DataItemCG;
using DataItemCS = RalnoTo.Questor.DataAccess.DataItem.DataItemCS;
using DataItemEN = RalnoTo.Questor.DataAccess.DataItem.DataItemEN;
using DataItemQC = RalnoTo.Questor.DataAccess.DataItem.DataItemQC;

namespace RalnoTo.Questor.Offshore
{
    /// <summary>
    /// Public entry point: the nested classes wrap the internal DayRate, Duration and Technical
    /// helpers, building a new helper on each call.
    /// </summary>
    public class OffshoreInstallation
    {
        public class OffshoreInstallMessage
        {
            public enum OffshoreInstallWarningType
            {
                OffshoreInstallNoWarning,
                OffshoreInstallWaterDepthExceededWarning
            }

            private readonly OffshoreInstallWarningType _warningType;
            private readonly string _message;

            /// <summary>
            /// A message with no warning carries an empty text, never null.
            /// </summary>
            internal OffshoreInstallMessage()
            {
                _warningType = OffshoreInstallWarningType.OffshoreInstallNoWarning;
                _message = "";
            }

            internal OffshoreInstallMessage(OffshoreInstallWarningType warningType, string message)
            {
                _warningType = warningType;
                _message = message;
            }

            public OffshoreInstallWarningType WarningType
            {
                get { return _warningType; }
            }

            public string Message
            {
                get { return _message; }
            }
        }

        public class Cost
        {
            private readonly DBReader _costRegionalDatabase;

            public Cost(DBReader costRegionalDatabase)
            {
                _costRegionalDatabase = costRegionalDatabase;
            }

            /// <summary>
            ///     Gets the day rate for the vessel without checking if the vessel is valid for this product.
            ///     Use with extreme care. This can return a vessel day rate for invalid combinations of pipe diameter, water depth
            ///     etc.
            /// </summary>
            /// <param name="vessel">The vessel for which to get the day rate</param>
            /// <returns>The day rate</returns>
            public double LayVesselEvenWhenInvalid(LinePipeLayVessel vessel)
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                return dayRate.CalculateLayBargeVesselDayRateNoValidityCheck(vessel);
            }

            public double TrenchVessel(LinePipeLayVessel vessel)
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                return dayRate.CalculateLayTrenchVesselDayRate(vessel);
            }

            public double CalculateMassDependent(InstallVesselType vesselType, double massTe)
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                return dayRate.CalculateMassDependent(vesselType, massTe);
            }

            public double GetDayRateForLargest(InstallVesselType vesselType)
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                return dayRate.GetDayRateForLargest(vesselType);
            }

            private double CalculateSemiTankerSeaTrialRate()
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                return dayRate.CalculateSemiTankerSeaTrialDayRate();
            }

            public double CalculateSemiTankerSeaTrialRate(QUnitID qunid)
            {
                double rate = CalculateSemiTankerSeaTrialRate();
                // Converts the USD/day rate into the unit the caller asks for.
                return CoreUnitDatabase.ConvertUnitRate(CoreUnitCategoryID.USD_DAY, QUnitID.USD_DAY, qunid, rate);
            }

            private double CalculateSemiTankerTowOutRate()
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                return dayRate.CalculateSemiTankerTowOutDayRate();
            }

            private double CalculateMsvRate()
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                return dayRate.CalculateMsvDayRate();
            }

            private double CalculateLargeAhtsRate()
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                return dayRate.CalculateLargeAhtsRate();
            }


            public double CalculateSemiTankerTowOutRate(QUnitID qunid)
            {
                double rate = CalculateSemiTankerTowOutRate();
                return CoreUnitDatabase.ConvertUnitRate(CoreUnitCategoryID.USD_DAY, QUnitID.USD_DAY, qunid, rate);
            }

            public double CalculateMsvRate(QUnitID qunid)
            {
                double rate = CalculateMsvRate();
                return CoreUnitDatabase.ConvertUnitRate(CoreUnitCategoryID.USD_DAY, QUnitID.USD_DAY, qunid, rate);
            }

            public double CalculateLargeAhtsRate(QUnitID qunid)
            {
                double rate = CalculateLargeAhtsRate();
                return CoreUnitDatabase.ConvertUnitRate(CoreUnitCategoryID.USD_DAY, QUnitID.USD_DAY, qunid, rate);
            }
        }

        public class Time
        {
            /// <summary>
            ///     Coefficients used in the offshore installation time calculations.
            /// </summary>
            private readonly DBReader _technicalRegionalDatabase;

            private readonly DBReader _technicalGlobalDatabase;

            public Time(DBReader technicalRegionalDatabase, DBReader technicalGlobalDatabase)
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
            public double Calculate(LinePipeLayVessel layVessel, double nominalDiameterInch, double outerDiameterInch,
                double wallThicknessInch, double claddingThicknessInch,
                double pipelengthKm, double waterDepthM, Material material,
                Boolean buckleArrestors, Boolean fbeCoat, Boolean weightCoat,
                InsulationSpecificType insulationSpecificType,
                out OffshoreInstallMessage warning)
            {
                var d = new Duration(_technicalRegionalDatabase, _technicalGlobalDatabase);
                return d.Calculate(layVessel, nominalDiameterInch, outerDiameterInch, wallThicknessInch,
                    claddingThicknessInch, pipelengthKm, waterDepthM, material, buckleArrestors, fbeCoat, weightCoat,
                    insulationSpecificType, out warning);
            }
        }

        public class Tech
        {
            private DBReader _costRegionalDatabase;

            public Tech(DBReader costRegionalDatabase)
            {
                _costRegionalDatabase = costRegionalDatabase;
            }

            /// <summary>
            ///     Returns the lay vessel (S-lay or J-lay) for the given combination of laid diameter and water depth.
            ///     Lay is chosen on the basis of a lookup table, but then also ensures that a day rate exists. If a lay vessel is
            ///     identified as invalid (e.g. because no day rate exists for the vessel/pipeline diameter combination), then another
            ///     valid lay vessel is attempted next, progressively loosening diameter constraints.
            /// </summary>
            /// <param name="diameterInches">Outer diameter of composite pipe</param>
            /// <param name="waterDepthM">Battery limits of the installation in metres = water depth</param>
            /// <param name="lengthKm">Length of pipeline</param>
            /// <param name="weightCoat">Whether pipeline is weight coated</param>
            /// <param name="isTherePipeInPipeInsulation">Whether technology F or TIIS is used for the insulation</param>
            /// <returns>Specified pipe lay vessel type</returns>
            public LinePipeLayVessel DefaultLayVessel(double diameterInches, double waterDepthM, double lengthKm,
                bool weightCoat, bool isTherePipeInPipeInsulation, bool isLineMaterialRigid = true)
            {
                Technical t = new Technical(_costRegionalDatabase);
                return t.DefaultLayVessel(diameterInches, waterDepthM, lengthKm, weightCoat,
                    isTherePipeInPipeInsulation, isLineMaterialRigid);
            }

            /// <summary>
            ///     Get valid lay vessels by lay name so it can be populated into a menu.
            /// </summary>
            /// <returns>Dictionary of valid vessels with key as lay vessel type and value as language independent name.</returns>
            public ListDictionary UIValidLayVessels()
            {
                Technical t = new Technical(_costRegionalDatabase);
                return t.UIValidLayVessels();
            }
        }

        public class DiverConnections
        {
            private readonly DBReader _regionalTechnical;

            /// <summary>
            /// Kept so that no instance can exist without a database reader.
            /// </summary>
            private DiverConnections()
            {
            }

            public DiverConnections(DBReader regionalTechnical)
            {
                _regionalTechnical = regionalTechnical;
            }

            public bool IsDiverlessConnectionNecessaryDueToWaterDepth(double waterDepthM)
            {
                double maxWaterDepForDiverConn =
                    _regionalTechnical.GetItem(DataItemCS.S_MAX_WATER_DEPTH_FOR_DIVER, QUnitID.METRE);
                // The comparison is strict: water exactly at the stored maximum still allows
                // diver-made connections.
                if (waterDepthM > maxWaterDepForDiverConn)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// These English names are also used as the menu values in UIValidLayVessels and in the
        /// water-depth warning text.
        /// </summary>
        public static string LayVesselTypeStringEn(LinePipeLayVessel linePipeLayVessel)
        {
            switch (linePipeLayVessel)
            {
                case LinePipeLayVessel.None:
                    return "None";
                case LinePipeLayVessel.FlexLay:
                    return "Flex-lay";
                case LinePipeLayVessel.ReelShipSteel:
                    return "Reel-lay";
                case LinePipeLayVessel.SLay:
                    return "S-lay without DP";
                case LinePipeLayVessel.SLayDP:
                    return "S-lay with DP";
                case LinePipeLayVessel.JLay:
                    return "J-lay";
                case LinePipeLayVessel.Solitaire:
                    return "Global high-spec";
                default:
                    throw new ArgumentOutOfRangeException(nameof(linePipeLayVessel), linePipeLayVessel,
                        "Unknown linepipe lay vessel");
            }
        }
    }
}
