using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The boil-off gas handling of an LNG plant and its compression, whose power not driven
	/// electrically is the plant's value given.
	/// </summary>
	public class LngVapourHandling
	{
		public LngVapourHandling(QValue nonElectricCompressionPower)
		{
			GasCompression = new LngGasCompression(nonElectricCompressionPower);
		}

		public LngGasCompression GasCompression { get; }
	}
}
