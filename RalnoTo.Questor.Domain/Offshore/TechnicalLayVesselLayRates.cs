using System;

namespace RalnoTo.Questor.Offshore
{
    /// <summary>
    /// How fast each lay vessel lays pipe.
    /// </summary>
    internal static class TechnicalLayVesselLayRates
    {
        /// <summary>
        /// Days to lay one km: the vessel's rate for pipes up to 12 in, slower in proportion for
        /// wider pipes, and slower in deep water by half again for each 1000 m. No vessel lays
        /// nothing.
        /// </summary>
        internal static double GetLayRate_daysPerKm(double nomDiamIn, double waterDepthM, LinePipeLayVessel layVessel)
        {
            double kmPerDay;
            switch (layVessel)
            {
                case LinePipeLayVessel.None:
                    return 0;
                case LinePipeLayVessel.FlexLay:
                    kmPerDay = 5.0;
                    break;
                case LinePipeLayVessel.ReelShipSteel:
                    kmPerDay = 8.0;
                    break;
                case LinePipeLayVessel.SLay:
                    kmPerDay = 3.0;
                    break;
                case LinePipeLayVessel.SLayDP:
                    kmPerDay = 3.5;
                    break;
                case LinePipeLayVessel.JLay:
                    kmPerDay = 1.5;
                    break;
                case LinePipeLayVessel.Solitaire:
                    kmPerDay = 4.0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(layVessel), layVessel, null);
            }
            return Math.Max(1.0, nomDiamIn / 12.0) * (1.0 + waterDepthM / 2000.0) / kmPerDay;
        }
    }
}
