namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What a gas processing train makes of the gas.
	/// </summary>
	public enum GasProcessingConcepts
	{
		SalesGas,
		NoExport
	}
}
