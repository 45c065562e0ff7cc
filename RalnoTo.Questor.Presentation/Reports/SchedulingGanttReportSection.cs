using System.Linq;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Scheduling;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project's schedule: each activity of each scheduled component with the day it starts
    /// and ends and its duration, counted from the start of the schedule, and the day of first
    /// oil.
    /// </summary>
    public class SchedulingGanttReportSection : TableReportSection
    {
        public SchedulingGanttReportSection(Schedule schedule)
            : base("Schedule")
        {
            AddColumnHeadings("Component", "Activity", "Start (day)", "Duration (days)", "End (day)");
            foreach (ScheduleActivitiesDictionary activities in schedule.Activities)
            {
                foreach (ScheduleActivity activity in activities.Values.OrderBy(a => a.StartDay))
                {
                    AddRow(activity.Component.ComponentName(), activity.ThisActivity.ToString(), Format(activity.StartDay, 0),
                        Format(activity.Duration, 0), Format(activity.StartDay + activity.Duration, 0));
                }
            }
            AddColumnHeadings("First oil (day)", string.Empty, string.Empty, string.Empty,
                Format(schedule.Properties["FirstOilDay"].ToDouble(Core.QUnitID.Day), 0));
        }
    }
}
