using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The boil-off gas compressors of an LNG plant; the power of those not driven electrically is
	/// held as data, in the plant's value given.
	/// </summary>
	public class LngGasCompression
	{
		private readonly QValue _nonElectricCompressionPower;

		public LngGasCompression(QValue nonElectricCompressionPower)
		{
			_nonElectricCompressionPower = nonElectricCompressionPower;
		}

		public double GetNonElectricCompressionPower_MW()
		{
			return _nonElectricCompressionPower.ToDouble(QUnitID.MW);
		}
	}
}
