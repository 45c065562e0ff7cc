namespace RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels
{
    /// <summary>
    /// The landfall a pipeline makes at its shore approach; each has its own duration table.
    /// </summary>
    public enum ShoreApproachType
    {
        None = 0,
        Beach,
        Cliff,
        Fjord
    }
}
