using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The utilities of an LNG plant; the fuel gas they burn is held as data, in the plant's value
	/// given.
	/// </summary>
	public class LngUtilities
	{
		private readonly QValue _fuelGasRequirements;

		public LngUtilities(QValue fuelGasRequirements)
		{
			_fuelGasRequirements = fuelGasRequirements;
		}

		public double FuelGasRequirements_MMscfd => _fuelGasRequirements.ToDouble(QUnitID.MMscfd);
	}
}
