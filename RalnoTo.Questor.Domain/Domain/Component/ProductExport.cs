using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The export pumps of a production facility, one set for each product: the driver of each
	/// set and its power, held as data.
	/// </summary>
	public class ProductExport : QFieldDevSubComponent
	{
		/// <summary>
		/// What drives a set of export pumps.
		/// </summary>
		public enum DriverType
		{
			None,
			VariableSpeedDriver,
			GasEngineDriver
		}

		public ProductExport(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)ProductionFacility.ProductionFacilitySubComponent.Export;
			QValueManager = new ProductExportQValueManager(_qPropTE);
		}

		/// <summary>
		/// The values of each product's pumps.
		/// </summary>
		public ProductExportQValueManager QValueManager { get; }
	}
}
