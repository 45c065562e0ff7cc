
/*
 * Holds fixed option texts for the OPEX sheets. Several lists follow the member order of the
 * private power-source enums in OpexOnshore; for example, PFElectLoadPower matches PFPowerSource.
 */
namespace RalnoTo.Questor.Domain.Opex
{
    internal static class OpexOptionLists
    {
        public static readonly string[] YesNo = new[] { "Yes", "No" };
        public static readonly string[] WGElectLoadPower = new[] { "Diesel" };
        public static readonly string[] PFElectLoadPower = new[] { "External gas", "Own gas", "Diesel", "From grid" };
        public static readonly string[] PFOtherLoadPower = new[] { "External gas", "Own gas" };
        public static readonly string[] TFPower = new[] { "External gas", "Diesel", "From grid" };
        public static readonly string[] LNGElectLoadPower = new[] { "Fuel gas", "From grid" };
        public static readonly string[] LNGCompLoadPower = new[] { "Own gas" };
        public static readonly string[] StationPower = new[] { "External gas", "Own gas", "Diesel", "From grid" };
        public static readonly string[] BoosterCompPower = new[] { "N/A", "External gas", "Own gas" };

        /// <summary>
        /// Built from the PersonnelTransportMethod members through OpexEnumUiHelper, so changing
        /// that enum changes these options.
        /// </summary>
        public static readonly string[] TransportMethod = OpexEnumUiHelper.ToOptionStrings<OpexOnshore.PersonnelTransportMethod>();
        public static readonly string[] LandCosts = new[] { "Rent", "Purchase", "None" };
        public static readonly string[] DepreciationMethod = new[] { "Declining balance", "Straight line" };
    }
}
