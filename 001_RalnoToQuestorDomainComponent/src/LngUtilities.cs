namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The utilities of an LNG plant; the fuel gas they burn is held as data.
	/// </summary>
	public class LngUtilities
	{
		public double FuelGasRequirements_MMscfd { get; set; }
	}
}
