namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of a gas processing train: what it makes of the gas.
	/// </summary>
	public partial class GasProcessing
	{
		public GasProcessingConcepts GasProductSpec { get; set; }
	}
}
