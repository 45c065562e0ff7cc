namespace RalnoTo.Questor.Offshore
{
    /// <summary>
    /// Tests a pipe against a default lay vessel region (see TechnicalLayVesselDefaultData).
    /// </summary>
    internal static class VesselIsInRegion
    {
        /// <summary>
        /// True when the pipe is no wider than the right point and the water no deeper than the
        /// region allows at that diameter: the square depth up to the square diameter, then the
        /// straight line to the right point.
        /// </summary>
        internal static bool IsInsideDefaultRegion(double squareDiam_in, double squareMaxWaterDepth_m,
            double rightDiam_in, double rightMaxWaterDepth_m, double diam_in, double waterDepth_m)
        {
            if (diam_in > rightDiam_in)
            {
                return false;
            }
            double maxWaterDepth_m = squareMaxWaterDepth_m;
            if (diam_in > squareDiam_in)
            {
                maxWaterDepth_m += (rightMaxWaterDepth_m - squareMaxWaterDepth_m) * (diam_in - squareDiam_in) /
                    (rightDiam_in - squareDiam_in);
            }
            return waterDepth_m <= maxWaterDepth_m;
        }
    }
}
