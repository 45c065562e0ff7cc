namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A pipeline between two components.
	/// </summary>
	public interface IComponentPipeline
	{
		/// <summary>
		/// The PipeSize.FlowType of the line, as its number.
		/// </summary>
		int FlowType();

		double FlowHCLiquidm3pers();

		double FlowWaterm3pers();

		double FlowGasMMscfd();

		double DiameterOuterInch();

		/// <summary>
		/// In the default unit of pipe diameters.
		/// </summary>
		double DiameterNominal();

		double PressureOutBara();

		double TemperatureOut_degC { get; }

		double LengthKm();

		/// <summary>
		/// The PipeSize.Material of the line, as its number.
		/// </summary>
		int Material();

		void HarmonizeProductExportPipelineAndDownstreamPipelineMaterial();

		QFieldDevComponent ComponentIn();

		QFieldDevComponent ComponentOut();

		void SetFlowType(int flowType);
	}
}
