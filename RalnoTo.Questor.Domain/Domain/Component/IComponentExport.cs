namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component that hands its products on to the component downstream.
	/// </summary>
	public interface IComponentExport
	{
		/// <summary>
		/// Oil, condensate and other hydrocarbon liquids that are not broken out below.
		/// </summary>
		QLiquidExportStream LiquidExportStreamHCLiquid();

		QLiquidExportStream LiquidExportStreamWater();

		QLiquidExportStream LiquidExportStreamLPG();

		QLiquidExportStream LiquidExportStreamNGL();

		QLiquidExportStream LiquidExportStreamGasoline();

		QLiquidExportStream LiquidExportStreamWaterInjection();

		QLiquidExportStream LiquidImportWater();

		QGasExportStream GasExportStream();

		QGasExportStream GasLiftExportStream();

		QGasExportStream GasInjectionExportStream();
	}
}
