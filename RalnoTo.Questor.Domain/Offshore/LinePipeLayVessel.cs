namespace RalnoTo.Questor.Offshore
{
    /// <summary>
    /// The kinds of vessel that lay line pipe, from the least to the most capable: the search for a
    /// vessel with a day rate goes up this order first.
    /// </summary>
    public enum LinePipeLayVessel
    {
        None = 0,
        FlexLay,
        ReelShipSteel,
        SLay,
        SLayDP,
        JLay,
        Solitaire
    }
}
