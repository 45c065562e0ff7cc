using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of the infrastructure: its cost and whether it has an airstrip
	/// (AirstripSelected).
	/// </summary>
	public partial class Infrastructure
	{
		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public FacilitySystem Airstrip { get; } = CreateAirstrip();

		private static FacilitySystem CreateAirstrip()
		{
			FacilitySystem airstrip = new FacilitySystem("Airstrip", 0);
			airstrip.Properties.CreateProperty("AirstripSelected", QValueType.Boolean).Parse(false);
			return airstrip;
		}
	}
}
