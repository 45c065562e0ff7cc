using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Scheduling;

namespace RalnoTo.Questor.Domain.Economics
{
	/// <summary>
	/// The project's yearly investment and production profile, a section for each segment that
	/// has components (offshore, onshore, LNG regasification, LNG liquefaction): the capex of its
	/// components spread over the years the schedule builds them, then, in the producing years, the
	/// OPEX of its sheet and the field's oil and gas production. The years before first oil come
	/// first. The project keeps the values the user locked; they stand when the profile is created
	/// again.
	/// </summary>
	public class InvestmentProfile
	{
		#region variables
		public const string CapexRow = "CAPEX (millions)";
		public const string OpexRow = "OPEX";
		public const string OilRow = "Oil production";
		public const string GasRow = "Gas production";
		private const double _cDAYS_A_YEAR = 365d;
		private static readonly OpexSegmentType[] _segments =
			{ OpexSegmentType.Offshore, OpexSegmentType.Onshore, OpexSegmentType.LngRegasOnshore, OpexSegmentType.LngLiqOnshore };
		private readonly List<YearlyValueTable> _sections = new List<YearlyValueTable>();
		#endregion

		/// <summary>
		/// The profile of the project, with no section made until created.
		/// </summary>
		public InvestmentProfile(QFieldDevProject project)
		{
			Project = project;
		}

		#region properties
		public QFieldDevProject Project { get; }

		/// <summary>
		/// The number of segments of the project that have components, a section each.
		/// </summary>
		public int SectionCount
		{
			get { return _segments.Count(segment => Project.Components.Any(c => SegmentOf(c) == segment)); }
		}

		/// <summary>
		/// The sections as last created.
		/// </summary>
		public IList<YearlyValueTable> Sections
		{
			get { return _sections.AsReadOnly(); }
		}

		/// <summary>
		/// The years before first oil, as last created.
		/// </summary>
		public int PreProductionYears { get; private set; }

		/// <summary>
		/// True when the user locked no value.
		/// </summary>
		public bool IsEmpty
		{
			get { return _sections.All(section => section.IsEmpty); }
		}
		#endregion

		/// <summary>
		/// Makes the sections. The project's schedule dates the components it schedules and first
		/// oil; without one, a schedule is calculated for the purpose. A scheduled component's capex
		/// is spread evenly over the days from its first activity to its last, any other component's
		/// over the years before first oil.
		/// </summary>
		public void Create()
		{
			Schedule schedule = Project.Scheduling as Schedule;
			if (schedule == null)
			{
				schedule = new Schedule(Project);
				schedule.Calculate();
			}
			double firstOilDay = schedule.Properties["FirstOilDay"].ToDouble(QUnitID.Day);
			PreProductionYears = Math.Max(1, (int)Math.Ceiling(firstOilDay / _cDAYS_A_YEAR));
			QProperties profile = Project.FieldDevProfile.Properties;
			int fieldLife = profile["FieldLife"].ToInt();
			int years = PreProductionYears + fieldLife;

			Opex.Opex opex = new Opex.Opex(Project);
			opex.Create();
			YearlyValueTable[] kept = Project.InvestmentProfile == null ? new YearlyValueTable[0] : Project.InvestmentProfile.Sections.ToArray();
			_sections.Clear();
			foreach (OpexSegmentType segment in _segments)
			{
				QFieldDevComponent[] components = Project.Components.Where(c => SegmentOf(c) == segment).ToArray();
				if (components.Length == 0)
				{
					continue;
				}
				YearlyValueTable section = new YearlyValueTable(segment == OpexSegmentType.Offshore || segment == OpexSegmentType.Onshore
					? segment.ToString() : segment == OpexSegmentType.LngRegasOnshore ? "LNG regasification" : "LNG liquefaction", years);

				double[] capex = new double[years];
				foreach (IQCostEngine component in components.Where(c => !c.GhostedCapex).OfType<IQCostEngine>())
				{
					double cost = (double)component.RootCostValue.CostValue / 1e6;
					ScheduleActivitiesDictionary activities = schedule.Activities.FirstOrDefault(a => a.Values.First().Component == component);
					if (activities == null)
					{
						Spread(capex, cost, 0d, PreProductionYears * _cDAYS_A_YEAR);
					}
					else
					{
						Spread(capex, cost, activities.Values.Min(a => a.StartDay), activities.Values.Max(a => a.StartDay + a.Duration));
					}
				}
				section.SetCalculated(CapexRow, capex);

				IOpexSummary sheet = opex.IncludesSegment(segment) ? (IOpexSummary)opex.GetSegment(segment) : null;
				section.SetCalculated(OpexRow, ProducingYears(years, fieldLife, year => sheet == null ? 0d
					: new[] { sheet.OpexFixed(), sheet.OpexVariable(), sheet.OpexTariff(), sheet.OpexLeases() }
						.Sum(values => year < values.Length ? Math.Max(0d, values[year]) : 0d)));
				double[] oil = profile["OilProfile"].ToArray();
				double[] gas = profile["GasProfile"].ToArray();
				section.SetCalculated(OilRow, ProducingYears(years, fieldLife, year => year <= oil.Length ? oil[year - 1] : 0d));
				section.SetCalculated(GasRow, ProducingYears(years, fieldLife, year => year <= gas.Length ? gas[year - 1] : 0d));

				foreach (YearlyValueTable locks in kept.Where(k => k.Name == section.Name))
				{
					section.CopyLocks(locks);
				}
				_sections.Add(section);
			}
		}

		/// <summary>
		/// The section of the name, added without years when there is none, to hold the values the
		/// project file kept locked until the profile is created again.
		/// </summary>
		internal YearlyValueTable Section(string name)
		{
			YearlyValueTable section = _sections.FirstOrDefault(s => s.Name == name);
			if (section == null)
			{
				section = new YearlyValueTable(name, 0);
				_sections.Add(section);
			}
			return section;
		}

		/// <summary>
		/// The report section of the project's profile, created now.
		/// </summary>
		/// <param name="opex">The project's OPEX; the profile takes the OPEX of the project as it
		/// is.</param>
		public static InvestmentProfileReportSection CreateInvestmentProfileReportSection(QFieldDevProject project, Opex.Opex opex, bool monochrome)
		{
			InvestmentProfile profile = new InvestmentProfile(project);
			profile.Create();
			InvestmentProfileReportSection section = new InvestmentProfileReportSection(profile);
			section.Monochrome = monochrome;
			return section;
		}

		/// <summary>
		/// The segment the component belongs to, as its OPEX sheet does.
		/// </summary>
		private static OpexSegmentType SegmentOf(QFieldDevComponent component)
		{
			if (component.ComponentLocation == ComponentLocationType.Offshore)
			{
				return OpexSegmentType.Offshore;
			}
			return component.ComponentType == ComponentType.LngRegasOnshore ? OpexSegmentType.LngRegasOnshore
				: component.ComponentType == ComponentType.LngLiquefactionOnshore ? OpexSegmentType.LngLiqOnshore
				: OpexSegmentType.Onshore;
		}

		/// <summary>
		/// Adds the cost to the years that the days from start to end fall in, in proportion.
		/// </summary>
		private static void Spread(double[] yearly, double cost, double startDay, double endDay)
		{
			if (endDay <= startDay)
			{
				yearly[Math.Min(yearly.Length - 1, (int)(startDay / _cDAYS_A_YEAR))] += cost;
				return;
			}
			for (int year = 0; year < yearly.Length; year++)
			{
				double overlap = Math.Min(endDay, (year + 1) * _cDAYS_A_YEAR) - Math.Max(startDay, year * _cDAYS_A_YEAR);
				if (overlap > 0d)
				{
					yearly[year] += cost * overlap / (endDay - startDay);
				}
			}
		}

		/// <summary>
		/// A value for each year of the profile: the production year's value after first oil, 0
		/// before.
		/// </summary>
		private double[] ProducingYears(int years, int fieldLife, Func<int, double> productionYearValue)
		{
			return Enumerable.Range(1, years)
				.Select(year => year > PreProductionYears && year - PreProductionYears <= fieldLife ? productionYearValue(year - PreProductionYears) : 0d)
				.ToArray();
		}
	}
}
