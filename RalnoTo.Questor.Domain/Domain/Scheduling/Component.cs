using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Scheduling
{
	/// <summary>
	/// A field component as the schedule holds it: its type, its ID and its last activity.
	/// </summary>
	public class Component
	{
		public Component(ComponentType componentType, string id, Activity finalActivity)
		{
			ComponentType = componentType;
			ID = id;
			FinalActivity = finalActivity;
		}

		public ComponentType ComponentType { get; }

		public string ID { get; }

		public Activity FinalActivity { get; }
	}
}
