using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Onshore;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// One length of an onshore pipeline, with its own diameter and the terrain it crosses.
	/// </summary>
	public class PipelineOnshoreSection : QFieldDevSubComponent, IQTechnicalEngine
	{
		private readonly ProductionProfile _projectProfile;
		private readonly PipelineOnshoreSectionAdapter _adapter;

		internal PipelineOnshoreSection(string DisplayName, ProductionProfile projectProfile, PipelineOnshoreSectionAdapter adapter) : base(DisplayName, adapter)
		{
			_projectProfile = projectProfile;
			_adapter = adapter;
			SubComponentSubType = (int)PipelineOnshoreSubComponentType.Section;
			_qPropTE.CreateProperty("Length", QValueType.Double, QUnitCategoryID.PipelineLength);
			_qPropTE.CreateProperty("Diameter", QValueType.Double, QUnitCategoryID.QVT_NominalMetricPipeDiameter);
			_qPropTE.CreateProperty("BelowGroundLength", QValueType.Double, QUnitCategoryID.PipelineLength);
			_qPropTE.CreateProperty("FirstTerrain", QValueType.Integer);
			_qPropTE.CreateProperty("LastTerrain", QValueType.Integer);
		}

		public double Length(QUnitID unit)
		{
			return _qPropTE["Length"].ToDouble(unit);
		}

		/// <summary>
		/// The nominal size of pipe of the pipeline's material for the section's diameter, in the
		/// default unit of pipe diameters.
		/// </summary>
		public double NominalDiameter
		{
			get { return PipeSize.DiameterHandler.GetDiameterInDefaultUnit(_qPropTE["Diameter"], _adapter.Material); }
		}

		public double BelowGroundLengthKm
		{
			get { return _qPropTE["BelowGroundLength"].ToDouble(QUnitID.km); }
		}

		public TerrainType FirstTerrainType
		{
			get { return (TerrainType)_qPropTE["FirstTerrain"].ToInt(); }
		}

		public TerrainType LastTerrainType
		{
			get { return (TerrainType)_qPropTE["LastTerrain"].ToInt(); }
		}

		QProperties IQTechnicalEngine.Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		/// <summary>
		/// Values the user has not set follow the pipeline: its section length and diameter. The
		/// terrain is that of the field, and a section is buried unless the pipeline is elevated.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
			_qPropTE["Length"].Parse(_adapter.SectionLengthKm, QUnitID.km);
			_qPropTE["Diameter"].Parse(_adapter.DiameterInch, QUnitID.inch);
			int terrain = _projectProfile.Properties["Terrain"].ToInt();
			_qPropTE["FirstTerrain"].Parse(terrain);
			_qPropTE["LastTerrain"].Parse(terrain);
			_qPropTE["BelowGroundLength"].Parse(_adapter.IsPipelineElevated ? 0d : Length(QUnitID.km), QUnitID.km);
		}
	}
}
