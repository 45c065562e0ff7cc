using System;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Scheduling;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The capex of the scheduled components by activity and by year of the schedule, on
    /// landscape pages: each activity's cost spread evenly over its days, and each component's
    /// costs tied to no activity over the days of all its activities; in millions.
    /// </summary>
    public class SchedulingCapexBreakdownReportSection : TableReportSection
    {
        private const double _cDAYS_A_YEAR = 365d;

        public SchedulingCapexBreakdownReportSection(Schedule schedule)
            : base("Schedule CAPEX breakdown (millions)")
        {
            Landscape = true;
            ScheduleActivitiesDictionary[] scheduled = schedule.Activities.Where(a => a.Count > 0).ToArray();
            double end = scheduled.SelectMany(a => a.Values).Select(a => a.StartDay + a.Duration).DefaultIfEmpty(0d).Max();
            int years = Math.Max(1, (int)Math.Ceiling(end / _cDAYS_A_YEAR));
            AddColumnHeadings(new[] { "Component", "Activity", "Cost" }
                .Concat(Enumerable.Range(1, years).Select(year => "Year " + year.ToString(CultureInfo.CurrentCulture))).ToArray());

            double[] total = new double[years + 1];
            foreach (ScheduleActivitiesDictionary activities in scheduled)
            {
                IScheduleComponent component = activities.Values.First().Component;
                foreach (ScheduleActivity activity in activities.Values.OrderBy(a => a.StartDay))
                {
                    AddCost(component.ComponentName(), activity.ThisActivity.ToString(), component.ActivityBareCost(activity.ThisActivity) / 1e6,
                        activity.StartDay, activity.StartDay + activity.Duration, total);
                }
                AddCost(component.ComponentName(), "Not tied to an activity", component.UnassociatedCosts() / 1e6,
                    activities.Values.Min(a => a.StartDay), activities.Values.Max(a => a.StartDay + a.Duration), total);
            }
            AddColumnHeadings(new[] { "Total", string.Empty }.Concat(total.Select(cost => Format(cost, 3))).ToArray());
        }

        /// <summary>
        /// Adds the line of a cost spread over the days from start to end, and adds it to the
        /// total (the cost first, then each year).
        /// </summary>
        private void AddCost(string component, string activity, double cost, double start, double end, double[] total)
        {
            double[] yearly = new double[total.Length - 1];
            for (int year = 0; year < yearly.Length; year++)
            {
                double overlap = Math.Min(end, (year + 1) * _cDAYS_A_YEAR) - Math.Max(start, year * _cDAYS_A_YEAR);
                yearly[year] = end > start ? cost * Math.Max(0d, overlap) / (end - start)
                    : year == Math.Min(yearly.Length - 1, (int)(start / _cDAYS_A_YEAR)) ? cost : 0d;
            }
            total[0] += cost;
            for (int year = 0; year < yearly.Length; year++)
            {
                total[year + 1] += yearly[year];
            }
            AddRow(new[] { component, activity, Format(cost, 3) }.Concat(yearly.Select(value => Format(value, 3))).ToArray());
        }
    }
}
