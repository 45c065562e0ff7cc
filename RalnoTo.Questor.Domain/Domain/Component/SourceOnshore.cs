namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Where streams come into the project on land.
	/// </summary>
	public class SourceOnshore : FieldBoundary
	{
		public SourceOnshore(string DisplayName, string ID) : base(DisplayName, ID, ComponentType.SourceOnshore) {}
	}
}
