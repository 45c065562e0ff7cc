using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The values of the export pumps of each product: the driver (ProductExport.DriverType),
	/// the total pump power and the derated power of the gas engines, each under the product's
	/// name, such as "OilDriverType".
	/// </summary>
	public class ProductExportQValueManager
	{
		private readonly QProperties _properties;

		internal ProductExportQValueManager(QProperties properties)
		{
			_properties = properties;
			foreach (string product in System.Enum.GetNames(typeof(ProductType)))
			{
				_properties.CreateProperty(product + "DriverType", QValueType.Integer).Parse((int)ProductExport.DriverType.None);
				_properties.CreateProperty(product + "TotalPumpPower", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
				_properties.CreateProperty(product + "DeratedPower", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			}
		}

		public QValue DriverTypeQValue(ProductType product)
		{
			return _properties[product + "DriverType"];
		}

		public QValue TotalPumpPowerQValue(ProductType product)
		{
			return _properties[product + "TotalPumpPower"];
		}

		public QValue DeratedPowerQValue(ProductType product)
		{
			return _properties[product + "DeratedPower"];
		}
	}
}
