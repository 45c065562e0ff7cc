namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A vessel at an end of a multiphase onshore pipeline that takes the liquid slugs out of the
	/// flow.
	/// </summary>
	public class PipelineOnshoreSlugCatcher : QFieldDevSubComponent
	{
		internal PipelineOnshoreSlugCatcher(string DisplayName, PipelineOnshoreSlugCatcherAdapter adapter) : base(DisplayName, adapter)
		{
			SubComponentSubType = (int)PipelineOnshoreSubComponentType.SlugCatcher;
		}
	}
}
