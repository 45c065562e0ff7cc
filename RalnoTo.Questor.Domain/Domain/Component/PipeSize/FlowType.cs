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
		Export,
		// The flows the schematic's link labels name. Each has a number of its own, so that a
		// pipeline's flow is still shown by its name above.
		OilGas,
		OilWater,
		Gas,
		/// <summary>
		/// Gas injection.
		/// </summary>
		GI,
		/// <summary>
		/// Gas lift.
		/// </summary>
		GL,
		Liquid,
		/// <summary>
		/// Methanol.
		/// </summary>
		MeOH,
		NGL,
		Oil,
		TwoPhase,
		Water,
		/// <summary>
		/// Water injection.
		/// </summary>
		WI,
		Gas_Compressed,
		Gas_Dehydrated,
		TwoPhase_NonDefault,
		Liquid_Undefined
	}
}
