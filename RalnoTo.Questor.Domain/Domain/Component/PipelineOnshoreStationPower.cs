using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The power of a pipeline station: where it comes from (GenerationAndDistribution, a
	/// PowerGenerationType), its emergency power (Emergency) and its generation and distribution.
	/// </summary>
	public class PipelineOnshoreStationPower : QFieldDevSubComponent, IQTechnicalEngine
	{
		public PipelineOnshoreStationPower(string DisplayName) : base(DisplayName)
		{
			_qPropTE.CreateProperty("GenerationAndDistribution", QValueType.Integer).Parse((int)PowerGenerationType.LocalGeneration);
			_qPropTE.CreateProperty("Emergency", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			GenerationAndDistribution = new PowerGenerationAndDistribution(DisplayName);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		public PowerGenerationAndDistribution GenerationAndDistribution { get; }

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
		}
	}
}
