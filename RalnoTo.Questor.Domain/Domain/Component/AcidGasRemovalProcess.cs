namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// How a gas processing train takes the acid gases (H2S, CO2) out of its feed. Only an amine
	/// unit hands on an acid gas stream to sulphur removal; a zinc oxide bed holds the sulphur.
	/// </summary>
	public enum AcidGasRemovalProcess
	{
		Amine = 0,
		ZincOxide = 1
	}
}
