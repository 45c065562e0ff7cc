using System;
using System.Linq;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Emissions
{
	/// <summary>
	/// The project's yearly greenhouse gas emissions in tonnes CO2 equivalent: the CO2 that the OPEX
	/// sheet of each of its segments gives, and the combustion, flaring and venting emissions the
	/// user entered for its user-defined components, in each year the field produces. The project
	/// keeps the values the user locked; they stand when the emissions are calculated again.
	/// </summary>
	public class GhgEmissions
	{
		private static readonly OpexSegmentType[] _segments =
			{ OpexSegmentType.Offshore, OpexSegmentType.Onshore, OpexSegmentType.LngRegasOnshore, OpexSegmentType.LngLiqOnshore };

		/// <summary>
		/// Emissions with nothing calculated and nothing locked.
		/// </summary>
		public GhgEmissions()
		{
			Table = new YearlyValueTable("GHG emissions", 0);
		}

		/// <summary>
		/// Calculates the project's emissions over the field's life, with the values the user locked
		/// before.
		/// </summary>
		public GhgEmissions(QFieldDevProject project)
		{
			int years = project.FieldDevProfile.Properties["FieldLife"].ToInt();
			Table = new YearlyValueTable("GHG emissions", years);

			Opex.Opex opex = new Opex.Opex(project);
			opex.Create();
			foreach (OpexSegmentType segment in _segments.Where(opex.IncludesSegment))
			{
				double[] weight = ((IOpexSummary)opex.GetSegment(segment)).OpexCO2EmissionsWeight();
				// Index 0 is the total; a missing row reads -1.
				Table.SetCalculated("CO2 from OPEX: " + opex.GetSegment(segment).SheetName,
					Enumerable.Range(1, years).Select(year => year < weight.Length ? Math.Max(0d, weight[year]) : 0d).ToArray());
			}

			double[] production = project.FieldDevProfile.Properties[project.FieldDevProfile.Properties["MainProduct"].ToBoolean() ? "OilProfile" : "GasProfile"].ToArray();
			double combustion = 0d, flaring = 0d, venting = 0d;
			foreach (QFieldDevComponent component in project.Components.Where(c => !c.GhostedOpex))
			{
				UserDefined offshore = component as UserDefined;
				UserDefinedOnshore onshore = component as UserDefinedOnshore;
				if (!(offshore != null || onshore != null) || !component.TechnicalProperties["IncludeGhgEmission"].ToBoolean())
				{
					continue;
				}
				combustion += offshore != null ? offshore.Ghg.CombustionEmission_teCO2y : onshore.Ghg.CombustionEmission_teCO2y;
				flaring += offshore != null ? offshore.Ghg.FlaringEmission_teCO2y : onshore.Ghg.FlaringEmission_teCO2y;
				venting += offshore != null ? offshore.Ghg.VentingFugitiveEmission_teCO2y : onshore.Ghg.VentingFugitiveEmission_teCO2y;
			}
			Func<double, double[]> inProducingYears = perYear => Enumerable.Range(0, years)
				.Select(year => year < production.Length && production[year] > 0d ? perYear : 0d).ToArray();
			Table.SetCalculated("Combustion (user-defined components)", inProducingYears(combustion));
			Table.SetCalculated("Flaring (user-defined components)", inProducingYears(flaring));
			Table.SetCalculated("Venting and fugitives (user-defined components)", inProducingYears(venting));

			if (project.GhgEmissions != null)
			{
				Table.CopyLocks(project.GhgEmissions.Table);
			}
		}

		/// <summary>
		/// A row for each source, in tonnes CO2 equivalent a year.
		/// </summary>
		public YearlyValueTable Table { get; }

		/// <summary>
		/// True when the user locked no value.
		/// </summary>
		public bool IsEmpty
		{
			get { return Table.IsEmpty; }
		}

		/// <summary>
		/// True when the project has a component whose OPEX counts, and so emissions to report.
		/// </summary>
		public static bool IsReportAvailable(QFieldDevProject project)
		{
			return project.Components.Any(c => !c.GhostedOpex);
		}
	}
}
