namespace RalnoTo.Questor.Offshore
{
    /// <summary>
    /// The regions of pipe diameter and water depth in which each lay vessel is the default. A region
    /// is two turning points (diameter in inches, deepest water in metres): every pipe up to the
    /// first diameter down to the first depth, then wider pipes up to the second diameter in water
    /// no deeper than the line between the two points.
    /// </summary>
    internal static class TechnicalLayVesselDefaultData
    {
        /// <summary>
        /// (largest outer diameter in inches, longest line in km): a line within one pair is reeled.
        /// </summary>
        internal static (double maxDiameterInches, double lengthKm)[] GetReelShipThresholds()
        {
            return new[] { (6.0, 50.0), (10.0, 20.0), (16.0, 10.0) };
        }

        internal static (double, double)[] GetSLayThresholds()
        {
            return new[] { (24.0, 150.0), (48.0, 100.0) };
        }

        internal static (double, double)[] GetSLayDpThresholds()
        {
            return new[] { (24.0, 1000.0), (48.0, 500.0) };
        }

        internal static (double, double)[] GetJLayThresholds()
        {
            return new[] { (16.0, 2500.0), (32.0, 1500.0) };
        }

        internal static (double, double)[] GetGlobalHighSpecThresholds()
        {
            return new[] { (24.0, 3000.0), (60.0, 2000.0) };
        }
    }
}
