namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The boil-off gas handling of an LNG plant and its compression.
	/// </summary>
	public class LngVapourHandling
	{
		public LngVapourHandling()
		{
			GasCompression = new LngGasCompression();
		}

		public LngGasCompression GasCompression { get; }
	}
}
