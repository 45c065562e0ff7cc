namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Where a pipeline station's gas compressors take their fuel.
	/// </summary>
	public enum StationGasCompressionFuelSupplyType
	{
		ExternalGas,
		OwnGas
	}
}
