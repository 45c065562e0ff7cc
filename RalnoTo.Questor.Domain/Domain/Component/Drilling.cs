using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The wells of an offshore field drilled by one rig: their counts by kind (ProductionWells,
	/// GIWells, WIWells), whether the producers have electric submersible pumps (UseESPs) and
	/// whether the wells see acid gas (AcidGas). Its rig, pump power and cost are held as data.
	/// </summary>
	public class Drilling : QFieldDevComponent, IQTechnicalEngine, IQCostEngine, IComponentOffshoreDrilling
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public Drilling(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public Drilling(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("ProductionWells", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("GIWells", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("WIWells", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("UseESPs", QValueType.Boolean).Parse(false);
			_qPropTE.CreateProperty("AcidGas", QValueType.Boolean).Parse(false);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.Drilling; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public DrillingRigSpecificType Rig { get; set; }

		/// <summary>
		/// The class of floating rig the wells need; NotSet where no floating rig drills them.
		/// </summary>
		public DrillingFloaterPetroCategory FloaterCategory { get; set; }

		/// <summary>
		/// True for high-pressure, high-temperature wells.
		/// </summary>
		public bool IsHpHt { get; set; }

		public double PowerPerESP { get; set; }

		public DrillingRigSpecificType RigSpecific()
		{
			return Rig;
		}

		public DrillingFloaterPetroCategory DrillingFlPetroCategory()
		{
			return FloaterCategory;
		}

		/// <summary>
		/// The more demanding of the two rig classes.
		/// </summary>
		public static DrillingFloaterPetroCategory MaxPriorityDrillingFloaterCategory(DrillingFloaterPetroCategory first, DrillingFloaterPetroCategory second)
		{
			return first >= second ? first : second;
		}

		public double PowerPerESP_MW()
		{
			return PowerPerESP;
		}

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
		}
	}
}
