namespace RalnoTo.Questor.Domain.Component.PipeSize
{
	/// <summary>
	/// What a pipeline carries. The number is what a pipeline's FlowType property holds.
	/// </summary>
	public enum FlowType
	{
		OilOnly = 0,
		CondensateOnly,
		/// <summary>
		/// Gas with its condensate.
		/// </summary>
		CondensatePipeline,
		/// <summary>
		/// Oil or condensate, gas and water together.
		/// </summary>
		MultiphaseFlow,
		/// <summary>
		/// Oil or condensate with water.
		/// </summary>
		LiquidMixture,
		NGLPipeline,
		RefinedProducts,
		ProducedWater,
		WaterInjection,
		Gasoline,
		LPG,
		/// <summary>
		/// Any mix of liquid, gas and water the user sets.
		/// </summary>
		UserDefined,
		DryGas,
		SalesGas,
		GasInjection,
		/// <summary>
		/// An offshore line bringing the flow of another field in.
		/// </summary>
		Import,
		/// <summary>
		/// An offshore line taking the product out.
		/// </summary>
		Export
	}
}
