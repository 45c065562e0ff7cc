namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Options for lease depreciation methods
    /// </summary>
    public enum LeaseDepreciationMethod
    {
        /// <summary>
        /// Use the declining balance method to calculate lease depreciation for each year
        /// </summary>
        DecliningBalance = 1,

        /// <summary>
        /// Use the straight line method to calculate lease depreciation for each year
        /// </summary>
        StraightLine = 2,
    }
}
