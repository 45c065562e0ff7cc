using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A station along an onshore pipeline. It boosts the pressure, reduces it, or both; a
	/// station that does neither is inactive.
	/// </summary>
	public partial class PipelineOnshoreStation : QFieldDevSubComponent, IQTechnicalEngine
	{
		internal PipelineOnshoreStation(string DisplayName, PipelineOnshoreStationAdapter adapter) : base(DisplayName, adapter)
		{
			SubComponentSubType = (int)PipelineOnshoreSubComponentType.Station;
			_qPropTE.CreateProperty("Booster", QValueType.Boolean).Parse(false);
			_qPropTE.CreateProperty("Reducer", QValueType.Boolean).Parse(false);
			CreateOpexProperties();
		}

		public bool IsActive
		{
			get { return _qPropTE["Booster"].ToBoolean() || HasFunctionReducer; }
		}

		public bool HasFunctionReducer
		{
			get { return _qPropTE["Reducer"].ToBoolean(); }
		}

		QProperties IQTechnicalEngine.Properties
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
