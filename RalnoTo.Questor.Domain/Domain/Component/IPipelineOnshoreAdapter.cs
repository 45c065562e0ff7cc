namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What an onshore pipeline needs from its project.
	/// </summary>
	public interface IPipelineOnshoreAdapter : ICompAdapter
	{
		/// <summary>
		/// The coldest air temperature at the site, degC.
		/// </summary>
		double MinAmbientAirTemperature_degC { get; }
	}
}
