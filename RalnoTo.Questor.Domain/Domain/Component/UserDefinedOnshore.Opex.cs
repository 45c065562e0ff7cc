using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of an onshore user-defined component: whether its OPEX counts
	/// and the yearly costs and land its OPEX sub-component holds.
	/// </summary>
	public partial class UserDefinedOnshore : IQCostEngine
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public bool OxIncludeOpex
		{
			get { return _qPropTE["IncludeOpex"].ToBoolean(); }
		}

		public double OxPersonnelCost
		{
			get { return Opex.PersonnelCost; }
		}

		public double OxInspectionAndMaintainanceCost
		{
			get { return Opex.InspectionMaintenanceCost; }
		}

		public double OxConsumableCost
		{
			get { return Opex.ConsumableCost; }
		}

		public double OxLogisticsAndVehiclesCost
		{
			get { return Opex.LogisticVehicleCost; }
		}

		public double OxWorkoverInterval
		{
			get { return Opex.WorkoverInterval; }
		}

		public double OxWellWorkoverCost
		{
			get { return Opex.WellWorkoverCost; }
		}

		public bool OxIncludeInsuranceCost
		{
			get { return Opex.InsuranceCost; }
		}

		public double OxFieldProjectCost
		{
			get { return Opex.FieldProjectCost; }
		}

		public double OxLandArea_m2
		{
			get { return Opex.FieldProjectCostLandArea_m2; }
		}
	}
}
