namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// The OPEX sheets of a project, one a segment, and the summary over them.
    /// </summary>
    public enum OpexSegmentType
    {
        Offshore,
        Onshore,
        LngRegasOnshore,
        LngLiqOnshore,
        Summary
    }
}
