namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Hands an offshore loading unit the inputs it takes from what feeds it.
	/// </summary>
	public interface IOffshoreLoadingAdapter
	{
		double WaterDepth_m { get; }
		double WaterDepthAtPlatform_m { get; }
		bool HasFlexiblePipeline { get; }
		int FlexibleNumber { get; }
		double OilProdDesignRate_Mbbl_per_day { get; }
		double DistanceToPlatform_metres { get; }
		double DaysStorage { get; }
	}
}
