namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The power requirements of a topside and the generation and distribution that meet them.
	/// </summary>
	public class PowerRequirements : QFieldDevSubComponent
	{
		public PowerRequirements(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)Topside.TopsidesSubComponent.PowerRequirements;
			PowerGenerationAndDistribution = new PowerGenerationAndDistribution(DisplayName);
		}

		public PowerGenerationAndDistribution PowerGenerationAndDistribution { get; }
	}
}
