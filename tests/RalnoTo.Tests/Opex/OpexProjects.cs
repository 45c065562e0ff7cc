/*
 * Builds the projects the OPEX tests start from. Add makes a component through the domain manager
 * under the project's next free ID and adds it to the project. NewProject fills the field profile
 * for an eight-year oil field with gas, produced water and water injection.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Tests.Opex
{
	/// <summary>
	/// Projects built as the window builds them: components made by the domain manager, added to
	/// the project and linked, and the field's production profile set. Year 1 produces nothing;
	/// year 3 is the peak.
	/// </summary>
	internal static class OpexProjects
	{
		/// <summary>
		/// Matches the eight values in each profile array below; the OPEX yearly arrays hold
		/// FieldLife + 1 entries.
		/// </summary>
		public const int FieldLife = 8;

		public static T Add<T>(QFieldDevProject project, ComponentType type) where T : QFieldDevComponent
		{
			// Made with the project it will belong to and then added, so tests can link it and
			// find it among the project's components.
			T component = (T)DomainManager.Instance().CreateComponent(type, project.NextComponentID(type), project, "");
			project.AddComponent(component);
			return component;
		}

		public static QFieldDevProject NewProject(bool offshore)
		{
			QFieldDevProject project = new QFieldDevProject();
			QProperties profile = project.FieldDevProfile.Properties;
			profile["ProjectName"].Parse("Test field");
			// Passed straight from the caller: true for the offshore project, false for the
			// onshore and LNG ones.
			profile["OffOn"].Parse(offshore);
			profile["MainProduct"].Parse(true);
			profile["FieldLife"].Parse(FieldLife);
			profile["OnstreamDays"].Parse(350);
			profile["ActualYearsToPlateau"].Parse(2);
			// Oil is 0 in year 1 and 10 in years 3 and 4; gas and water are laid out by the same
			// years.
			profile["OilProfile"].Parse(new double[] { 0, 6, 10, 10, 8, 6, 4, 3 }, QUnitID.Volumetric_MMbbl_day_Per_time_year);
			profile["GasProfile"].Parse(new double[] { 0, 3, 6, 6, 5, 4, 3, 2 }, QUnitID.StdGasVolume_Bscf_Per_time_year);
			profile["ProducedWaterProfile"].Parse(new double[] { 0, 0.5, 1, 2, 3, 4, 4, 4 }, QUnitID.Volumetric_MMbbl_day_Per_time_year);
			profile["OilPlateauRate"].Parse(30.0, QUnitID.Mbbl_per_day);
			profile["OilPeakRate"].Parse(30.0, QUnitID.Mbbl_per_day);
			profile["OilProductionDesignRate"].Parse(33.0, QUnitID.Mbbl_per_day);
			profile["GasPlateauRate"].Parse(18.0, QUnitID.MMscfd);
			profile["WaterInjectionRate"].Parse(40.0, QUnitID.Mbbl_per_day);
			profile["WaterInjection"].Parse(true);
			profile["GorCalculated"].Parse(600.0);
			profile["DistanceToInfrastructure"].Parse(60.0, QUnitID.km);
			profile["WaterDepth"].Parse(110.0, QUnitID.m);
			profile["FlowFactor"].Parse(1.1);
			profile["NumberProducingWells"].Parse(8);
			profile["MaximumWellDeviation"].Parse(30.0);
			profile["ConceptID"].Parse(0);
			// Each of these six products gets export method 1.
			foreach (string product in new[] { "Primary", "Secondary", "Oil", "NGL", "LPG", "Gasoline" })
			{
				profile[product + "ExportMethodID"].Parse(1);
			}
			return project;
		}
	}
}
