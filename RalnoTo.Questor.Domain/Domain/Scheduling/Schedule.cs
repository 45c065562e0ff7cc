using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Scheduling
{
	/// <summary>
	/// The schedule of a project: the activities of each scheduled component, dated from the start
	/// of the project, the day of first oil and the scheduled components.
	/// </summary>
	public class Schedule
	{
		private Component[] _components;
		/// <summary>
		/// The activities of each schedule component of the project, by the component's ID.
		/// </summary>
		private readonly Dictionary<string, ScheduleActivitiesDictionary> _activities = new Dictionary<string, ScheduleActivitiesDictionary>();

		public Schedule(double firstOilDay, params Component[] components)
		{
			Properties = new QProperties();
			Properties.CreateProperty("FirstOilDay", QValueType.Double, QUnitCategoryID.Time).Parse(firstOilDay, QUnitID.Day);
			_components = components;
		}

		/// <summary>
		/// A schedule of the project's components; it holds none until calculated.
		/// </summary>
		public Schedule(QFieldDevProject project) : this(0d)
		{
			Project = project;
		}

		/// <summary>
		/// FirstOilDay: the day of first oil, counted from the start of the schedule.
		/// </summary>
		public QProperties Properties { get; }

		public QFieldDevProject Project { get; }

		/// <summary>
		/// The activities of each scheduled component, in the order the components were scheduled.
		/// </summary>
		public IEnumerable<ScheduleActivitiesDictionary> Activities
		{
			get { return _activities.Values; }
		}

		public Component[] AllComponents()
		{
			return (Component[])_components.Clone();
		}

		/// <summary>
		/// The component that is finished last, which sets the day of first oil; null when nothing
		/// is scheduled.
		/// </summary>
		public Component MainProjectComponent()
		{
			return _components.OrderByDescending(c => c.FinalActivity.End.ToDouble(QUnitID.Day)).FirstOrDefault();
		}

		/// <summary>
		/// Takes in the project's schedule components not yet scheduled and drops those it no longer
		/// holds; the durations of the others stay as the user set them. Then dates every activity
		/// from the one it is linked to: finish-to-start, it starts the lag after that one ends;
		/// start-to-start, the lag after it starts. First oil comes when the last component is
		/// finished.
		/// </summary>
		public void Calculate()
		{
			IScheduleComponent[] scheduled = Project.Components.OfType<IScheduleComponent>().ToArray();
			foreach (string id in _activities.Keys.Except(scheduled.Select(c => c.ID())).ToArray())
			{
				_activities.Remove(id);
			}
			foreach (IScheduleComponent component in scheduled.Where(c => !_activities.ContainsKey(c.ID())))
			{
				_activities.Add(component.ID(), component.ScheduleActivities());
			}

			List<Component> components = new List<Component>();
			foreach (ScheduleActivitiesDictionary activities in _activities.Values)
			{
				HashSet<ScheduleActivity> dated = new HashSet<ScheduleActivity>();
				foreach (ScheduleActivity activity in activities.Values)
				{
					Date(activity, dated);
				}
				IScheduleComponent component = activities.Values.First().Component;
				double end = activities.Values.Max(a => a.StartDay + a.Duration);
				components.Add(new Component(component.ComponentType(), component.ID(), new Activity(end)));
			}
			_components = components.ToArray();
			double firstOil = _components.Length == 0 ? 0d : _components.Max(c => c.FinalActivity.End.ToDouble(QUnitID.Day));
			Properties["FirstOilDay"].Parse(firstOil, QUnitID.Day);
		}

		/// <summary>
		/// Dates the activity after the one it follows; an activity that follows none keeps its
		/// start day.
		/// </summary>
		private static void Date(ScheduleActivity activity, HashSet<ScheduleActivity> dated)
		{
			ScheduleActivityLink link = activity.LinkedToActivity;
			if (!dated.Add(activity) || link == null)
			{
				return;
			}
			ScheduleActivity predecessor = link.LinkedActivity;
			Date(predecessor, dated);
			activity.StartDay = link.LinkType == ScheduleActivityLinkType.FinishToStart
				? predecessor.StartDay + predecessor.Duration + link.Lag
				: predecessor.StartDay + link.Lag;
		}
	}
}
