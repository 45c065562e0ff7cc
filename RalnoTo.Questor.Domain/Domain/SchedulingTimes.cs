using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// How long the activities of an onshore pipeline last and the days between them, from the
	/// onshore technical database.
	/// </summary>
	public static class SchedulingTimes
	{
		/// <summary>
		/// Days to lay the pipeline. With oneSpread the given number of spreads lays it; otherwise
		/// it is laid by as many spreads as the most rigs it sets for any terrain (at least one),
		/// and that number is handed back.
		/// </summary>
		public static double ConstructionDurationDaysPipeline(PipelineOnshore pipeline, bool oneSpread, ref double numberOfSpreads)
		{
			if (!oneSpread)
			{
				QProperties properties = ((IQTechnicalEngine)pipeline).Properties;
				numberOfSpreads = Math.Max(1, PipelineOnshore.TerrainNumberOfRigs.Max(rigs => properties[rigs].ToInt()));
			}
			double kmPerDay = JetDBReader.TechnicalOnshore.GetItem(DataItem.PipelineOnshoreLayRate, QUnitID.km_per_day);
			return ((IComponentPipeline)pipeline).LengthKm() / (kmPerDay * numberOfSpreads);
		}

		/// <summary>
		/// Days to build the pipeline's active stations, which are built side by side; 0 when it
		/// has none.
		/// </summary>
		public static double ConstructionDurationDaysBoosterStations(PipelineOnshore pipeline)
		{
			if (pipeline.CountActiveStations == 0)
			{
				return 0d;
			}
			return JetDBReader.TechnicalOnshore.GetItem(DataItem.PipelineOnshoreStationConstruction, QUnitID.DurationDay);
		}

		/// <summary>
		/// Construction lasts as long as the longer of laying the line, with the spreads its rigs
		/// give, and building its stations. The other activities last the days the database gives.
		/// </summary>
		public static double GetDuration(PipelineOnshore pipeline, SchedulingActivityCode activity)
		{
			if (activity == SchedulingActivityCode.Construction)
			{
				double numberOfSpreads = 1d;
				return Math.Max(ConstructionDurationDaysPipeline(pipeline, false, ref numberOfSpreads), ConstructionDurationDaysBoosterStations(pipeline));
			}
			return Read(activity, "Duration");
		}

		/// <summary>
		/// Days between the activity and the one it follows.
		/// </summary>
		public static double GetLag(PipelineOnshore pipeline, SchedulingActivityCode activity)
		{
			return Read(activity, "Lag");
		}

		/// <summary>
		/// An activity the schedule table lacks is refused.
		/// </summary>
		private static double Read(SchedulingActivityCode activity, string column)
		{
			string name = SchedulingActivityCodeDatabase.Match(activity);
			IDictionary<string, string> row = JetDBReader.TechnicalOnshore.GetRows("PipelineOnshoreSchedule").First(r => r["Activity"] == name);
			return double.Parse(row[column], CultureInfo.InvariantCulture);
		}
	}
}
