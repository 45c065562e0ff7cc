using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The power generation of a production facility: where its power comes from (Type, a
	/// PowerGenerationType), its emergency power (EmergencyPower) and its generation and
	/// distribution.
	/// </summary>
	public class ProductionFacilityPowerGeneration : QFieldDevSubComponent, IQTechnicalEngine
	{
		public ProductionFacilityPowerGeneration(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)ProductionFacility.ProductionFacilitySubComponent.PowerGeneration;
			_qPropTE.CreateProperty("Type", QValueType.Integer).Parse((int)PowerGenerationType.LocalGeneration);
			_qPropTE.CreateProperty("EmergencyPower", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			PowerGenerationAndDistribution = new ProductionFacilityPowerGenerationAndDistribution(DisplayName);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		public ProductionFacilityPowerGenerationAndDistribution PowerGenerationAndDistribution { get; }

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
		}
	}
}
