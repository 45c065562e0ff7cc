namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Where the field's streams go out of the project on land.
	/// </summary>
	public class SinkOnshore : FieldBoundary
	{
		public SinkOnshore(string DisplayName, string ID) : base(DisplayName, ID, ComponentType.SinkOnshore) {}
	}
}
