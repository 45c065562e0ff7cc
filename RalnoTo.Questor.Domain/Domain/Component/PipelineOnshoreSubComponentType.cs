namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The sub-components of an onshore pipeline, by SubComponentSubType.
	/// </summary>
	public enum PipelineOnshoreSubComponentType
	{
		Section = 0,
		Station = 1,
		SlugCatcher = 2
	}
}
