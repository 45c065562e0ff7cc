using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The LNG processing of a plant: whether it makes its own nitrogen (AirSeparationUnitSelected),
	/// and the nitrogen it injects otherwise (NitrogenInjectionFlow), held as data.
	/// </summary>
	public class LngProcessing : QFieldDevSubComponent
	{
		public LngProcessing(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)LngRegasOnshore.LngRegasOnshoreSubcomponent.LngProcessing;
			_qPropTE.CreateProperty("AirSeparationUnitSelected", QValueType.Boolean).Parse(false);
			_qPropTE.CreateProperty("NitrogenInjectionFlow", QValueType.Double, QUnitCategoryID.GasFlow).Parse(0.0);
		}

		public bool AirSeparationUnitSelected => _qPropTE["AirSeparationUnitSelected"].ToBoolean();

		public double NitrogenInjectionFlowMMscfd => _qPropTE["NitrogenInjectionFlow"].ToDouble(QUnitID.MMscfd);
	}
}
