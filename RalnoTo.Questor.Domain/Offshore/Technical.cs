using System;
using System.Collections.Specialized;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using DataItemCG = RalnoTo.Questor.DataAccess.DataItem.DataItemCG;

namespace RalnoTo.Questor.Offshore
{
    internal class Technical
    {
        private readonly DBReader _costRegionalDatabase;

        internal Technical(DBReader costRegionalDatabase)
        {
            _costRegionalDatabase = costRegionalDatabase;
        }

        /// <summary>
        /// None always counts as valid, so ValidateLayVessel can fall back to it. Every other
        /// vessel is valid only if a lay-barge day rate is stored for it.
        /// </summary>
        private bool IsLayVesselValid(LinePipeLayVessel vessel)
        {
            bool isValid;
            if (vessel == LinePipeLayVessel.None)
            {
                // The NULL case
                isValid = true;
            }
            else
            {
                DayRate dayRate = new DayRate(_costRegionalDatabase);
                isValid = dayRate.LaybargeVesselDayRateExists(vessel);
            }

            return isValid;
        }

        /// <summary>
        /// If the chosen vessel has no day rate, this takes the first vessel with a rate above it
        /// in enum order, then the nearest below it, and otherwise None. So the search depends on the
        /// numeric order of the LinePipeLayVessel values.
        /// </summary>
        private LinePipeLayVessel ValidateLayVessel(LinePipeLayVessel unValidatedLinePipeLayVessel)
        {
            var linePipeLayVessel = LinePipeLayVessel.None;
            if (IsLayVesselValid(unValidatedLinePipeLayVessel))
            {
                linePipeLayVessel = unValidatedLinePipeLayVessel;
            }
            else
            {
                bool valid = false;
                var layVessels = Enum.GetValues(LinePipeLayVessel.None.GetType());

                // Going up
                foreach (int i in layVessels)
                {
                    if (i > (int) unValidatedLinePipeLayVessel && IsLayVesselValid((LinePipeLayVessel) i))
                    {
                        linePipeLayVessel = (LinePipeLayVessel) i;
                        valid = true;
                        break;
                    }
                }

                // Going down
                if (!valid)
                {
                    Array.Reverse(layVessels);
                    foreach (int i in layVessels)
                    {
                        // None is left out here, although IsLayVesselValid would accept it, so the
                        // fallback to None only happens when nothing else has a rate.
                        if (i != (int) LinePipeLayVessel.None && i < (int) unValidatedLinePipeLayVessel &&
                            IsLayVesselValid((LinePipeLayVessel) i))
                        {
                            linePipeLayVessel = (LinePipeLayVessel) i;
                            valid = true;
                            break;
                        }
                    }
                }

                // Nothing is valid - user has to override.
                if (!valid)
                {
                    linePipeLayVessel = LinePipeLayVessel.None;
                }
            }

            return linePipeLayVessel;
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
        /// <param name="isWeightCoating">Whether pipeline is weight coated</param>
        /// <param name="isTherePipeInPipeInsulation">Whether technology F or TIIS is used for the insulation</param>
        /// <param name="isLineMaterialRigid"></param>
        /// <returns>Specified pipe lay vessel type</returns>
        internal LinePipeLayVessel DefaultLayVessel(double diameterInches, double waterDepthM, double lengthKm,
            bool isWeightCoating, bool isTherePipeInPipeInsulation, bool isLineMaterialRigid)
        {
            LinePipeLayVessel defaultLayVessel;

            // The checks are tried in order, and the first match wins. So a reel-ship match beats
            // any depth-region match, and S-lay is tried before S-lay DP, J-lay and Solitaire.
            if (!isLineMaterialRigid)
            {
                // Only flex lay makes sense for anything that is considered non-rigid
                defaultLayVessel = LinePipeLayVessel.FlexLay;
            }
            else if (UseReelShip(lengthKm, diameterInches) && !isWeightCoating && !isTherePipeInPipeInsulation)
            {
                // RULE 1: If the pipe is rigid, lies within one of the reel-ship length/diameter thresholds
                // and has neither weight coating nor pipe-in-pipe insulation, use as default the
                // reel-ship steel lay vessel type.
                // This is regardless of water depth.
                defaultLayVessel = LinePipeLayVessel.ReelShipSteel;
            }
            else if (IsInDiameterWaterDepthRegion(diameterInches, waterDepthM,
                         TechnicalLayVesselDefaultData.GetSLayThresholds()))
            {
                defaultLayVessel = LinePipeLayVessel.SLay;
            }
            else if (IsInDiameterWaterDepthRegion(diameterInches, waterDepthM,
                         TechnicalLayVesselDefaultData.GetSLayDpThresholds()))
            {
                defaultLayVessel = LinePipeLayVessel.SLayDP;
            }
            else if (IsInDiameterWaterDepthRegion(diameterInches, waterDepthM,
                         TechnicalLayVesselDefaultData.GetJLayThresholds()))
            {
                defaultLayVessel = LinePipeLayVessel.JLay;
            }
            else if (IsInDiameterWaterDepthRegion(diameterInches, waterDepthM,
                         TechnicalLayVesselDefaultData.GetGlobalHighSpecThresholds()))
            {
                defaultLayVessel = LinePipeLayVessel.Solitaire;
            }
            else
            {
                // Outside every region, Solitaire is still the default, so the last region check
                // does not change the outcome.
                defaultLayVessel = LinePipeLayVessel.Solitaire;
            }

            // Now operate our fall-back-to-a-valid-lay-vessel policy
            return ValidateLayVessel(defaultLayVessel);
        }

        private static bool IsInDiameterWaterDepthRegion(
            double diam_in, double waterDepth_m,
            (double squareDiam_in, double squareMaxWaterDepth_m)[] thresholds)
        {
            // Each region is defined by exactly two (diameter, max depth) points. Any other count
            // is a data error and throws.
            if (thresholds.Length != 2)
            {
                throw new InvalidOperationException(
                    $"Only two turning points are allowed in definition of default vessel region: passed in {thresholds.Length} vertices.");
            }

            var (squareDiam_in, squareMaxWaterDepth_m) = thresholds[0];
            var (rightDiam_in, rightMaxWaterDepth_m) = thresholds[1];
            return VesselIsInRegion.IsInsideDefaultRegion(squareDiam_in, squareMaxWaterDepth_m, rightDiam_in,
                rightMaxWaterDepth_m, diam_in, waterDepth_m);
        }

        private static bool UseReelShip(double lengthKm, double diameterInches)
        {
            foreach (var (maxDiameterInches, minLengthKm) in TechnicalLayVesselDefaultData.GetReelShipThresholds())
            {
                // A pipe qualifies if it falls within any one threshold pair, with both limits
                // inclusive. The name minLengthKm is used here as an upper bound on length.
                if (diameterInches <= maxDiameterInches && lengthKm <= minLengthKm)
                {
                    return true;
                }
            }

            return false;
        }

        internal ListDictionary UIValidLayVessels()
        {
            var validVessels = new ListDictionary();
            var layVessels = Enum.GetValues(LinePipeLayVessel.None.GetType());
            foreach (var element in layVessels)
            {
                // Only vessels with a stored day rate are listed, plus None, which is always valid
                // and so always appears.
                LinePipeLayVessel vessel = (LinePipeLayVessel) (int) element;
                if (!IsLayVesselValid(vessel))
                {
                    continue;
                }

                validVessels.Add(vessel, OffshoreInstallation.LayVesselTypeStringEn(vessel));
            }

            return validVessels;
        }
    }
}
