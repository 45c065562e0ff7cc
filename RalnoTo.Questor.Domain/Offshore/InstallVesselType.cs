namespace RalnoTo.Questor.Offshore
{
    /// <summary>
    /// Vessels that lift structures into place, priced by the mass they lift.
    /// </summary>
    public enum InstallVesselType
    {
        SSCV,
        Barge
    }
}
