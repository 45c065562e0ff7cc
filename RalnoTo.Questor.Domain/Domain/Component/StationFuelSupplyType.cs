namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Where a pipeline station's generators take their fuel.
	/// </summary>
	public enum StationFuelSupplyType
	{
		ExternalGas,
		OwnGas,
		Diesel
	}
}
