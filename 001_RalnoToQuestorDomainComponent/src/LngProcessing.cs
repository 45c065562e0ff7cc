namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The LNG processing of a plant: whether it makes its own nitrogen, and the nitrogen it
	/// injects otherwise, held as data.
	/// </summary>
	public class LngProcessing : QFieldDevSubComponent
	{
		public LngProcessing(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)LngRegasOnshore.LngRegasOnshoreSubcomponent.LngProcessing;
		}

		public bool AirSeparationUnitSelected { get; set; }

		public double NitrogenInjectionFlowMMscfd { get; set; }
	}
}
