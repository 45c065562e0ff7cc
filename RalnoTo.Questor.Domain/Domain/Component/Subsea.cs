/*
 * Holds the counts and flags that describe a subsea development in the property store and exposes
 * them through IComponentSubsea. Both constructors run CreateProperties, which makes every count
 * an integer starting at 0, Trenched false and UmbilicalLength 0, so the accessors can be called
 * straight away. Each instance gets its own cost root for the IQCostEngine side. Three figures are
 * plain properties set from outside.
 */
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A subsea development tied back to a host: its wells by kind (ProductionWells,
	/// GasInjectionWells, WaterInjectionWells), its satellites, templates, clusters and manifolds,
	/// its umbilicals (UmbilicalLength) and whether they are trenched. Its power, recondition and
	/// repair figures and its cost are held as data.
	/// </summary>
	public class Subsea : QFieldDevComponent, IQCostEngine, IQDecommDefaultCostEngine, IComponentSubsea
	{
		/// <summary>
		/// CreateProperties makes each name an integer property, and the matching accessor reads it
		/// by the same string. A renamed entry must therefore change in both places.
		/// </summary>
		private static readonly string[] StructureNames =
		{
			"Satellites", "WellTemplates4", "WellTemplates6", "WellTemplates8", "WellTemplates10", "WellTemplates12",
			"WellClusters4", "WellClusters6", "WellClusters8", "WellClusters10", "WellClusters12", "Manifolds"
		};

		/// <summary>
		/// Field initialisers run before either constructor body, so each instance has its root
		/// before CreateProperties runs.
		/// </summary>
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		/// <summary>
		/// Lets the base choose the ID; the other constructor takes one.
		/// </summary>
		public Subsea(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public Subsea(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("ProductionWells", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("GasInjectionWells", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("WaterInjectionWells", QValueType.Integer).Parse(0);
			foreach (string name in StructureNames)
			{
				_qPropTE.CreateProperty(name, QValueType.Integer).Parse(0);
			}
			_qPropTE.CreateProperty("Trenched", QValueType.Boolean).Parse(false);
			_qPropTE.CreateProperty("UmbilicalLength", QValueType.Double, QUnitCategoryID.Length).Parse(0.0);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.Subsea; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		/// <summary>
		/// These three are auto-properties kept outside _qPropTE. They start at 0 and hold whatever
		/// the caller last set.
		/// </summary>
		public double ElectricalHeatingIntermittentPowerDemand_MW { get; set; }

		public double OpexTotalCostOfReconditionItems { get; set; }

		public double OpexMultiphasePumpingSupportVesselRepairDuration_hrs { get; set; }

		#region IComponentSubsea
		public int Satellites()
		{
			return _qPropTE["Satellites"].ToInt();
		}

		public int WellTemplates4()
		{
			return _qPropTE["WellTemplates4"].ToInt();
		}

		public int WellTemplates6()
		{
			return _qPropTE["WellTemplates6"].ToInt();
		}

		public int WellTemplates8()
		{
			return _qPropTE["WellTemplates8"].ToInt();
		}

		public int WellTemplates10()
		{
			return _qPropTE["WellTemplates10"].ToInt();
		}

		public int WellTemplates12()
		{
			return _qPropTE["WellTemplates12"].ToInt();
		}

		public int WellClusters4()
		{
			return _qPropTE["WellClusters4"].ToInt();
		}

		public int WellClusters6()
		{
			return _qPropTE["WellClusters6"].ToInt();
		}

		public int WellClusters8()
		{
			return _qPropTE["WellClusters8"].ToInt();
		}

		public int WellClusters10()
		{
			return _qPropTE["WellClusters10"].ToInt();
		}

		public int WellClusters12()
		{
			return _qPropTE["WellClusters12"].ToInt();
		}

		public int Manifolds()
		{
			return _qPropTE["Manifolds"].ToInt();
		}

		/// <summary>
		/// Returns 1 when trenched and 0 otherwise, since the accessor returns an int.
		/// </summary>
		public int Trenched()
		{
			return _qPropTE["Trenched"].ToBoolean() ? 1 : 0;
		}

		public double TotalUmbilicalLengthIN()
		{
			// Read in km.
			return _qPropTE["UmbilicalLength"].ToDouble(QUnitID.km);
		}
		#endregion
	}
}
