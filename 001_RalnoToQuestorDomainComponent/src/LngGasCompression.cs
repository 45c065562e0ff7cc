namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The boil-off gas compressors of an LNG plant; the power of those not driven electrically is
	/// held as data.
	/// </summary>
	public class LngGasCompression
	{
		public double NonElectricCompressionPower_MW { get; set; }

		public double GetNonElectricCompressionPower_MW()
		{
			return NonElectricCompressionPower_MW;
		}
	}
}
