/*
 * Creates ProductionFacility components through the constructor matching the arguments given, with
 * or without an ID. The project and componentSpecific arguments are not used.
 */
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an onshore production facility.
	/// </summary>
	internal class ProductionFacilityFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new ProductionFacility(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new ProductionFacility(DisplayName, ID);
		}
	}
}
