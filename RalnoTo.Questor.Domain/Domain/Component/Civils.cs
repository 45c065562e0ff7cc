using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The civil works of a facility: the plot it takes up (TotalPlotArea).
	/// </summary>
	public class Civils : FacilitySystem
	{
		public Civils(string DisplayName, int subType) : base(DisplayName, subType)
		{
			Properties.CreateProperty("TotalPlotArea", QValueType.Double, QUnitCategoryID.Area).Parse(0.0);
		}

		public double TotalPlotArea()
		{
			return Properties["TotalPlotArea"].ToDouble(QUnitID.m2);
		}
	}
}
