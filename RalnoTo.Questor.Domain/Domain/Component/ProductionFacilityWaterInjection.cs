using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The water injection pumps of a production facility: their driver (DriverType, a
	/// HydraulicDriverType) and the derated power of gas-driven pumps (DeratedPower).
	/// </summary>
	public class ProductionFacilityWaterInjection : QFieldDevSubComponent, IQTechnicalEngine
	{
		public ProductionFacilityWaterInjection(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)ProductionFacility.ProductionFacilitySubComponent.WaterInjection;
			_qPropTE.CreateProperty("DriverType", QValueType.Integer).Parse((int)HydraulicDriverType.ElectricMotor);
			_qPropTE.CreateProperty("DeratedPower", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
		}
	}
}
