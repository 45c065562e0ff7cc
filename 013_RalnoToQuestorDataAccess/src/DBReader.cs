using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// Reads one reference database: its items, each a value with its unit, its tables of rows,
	/// and the region and currency its costs are in.
	/// </summary>
	public class DBReader
	{
		private readonly XElement _database;

		internal DBReader(XElement database)
		{
			_database = database;
		}

		public string Region
		{
			get { return (string)_database.Attribute("region"); }
		}

		public string CurrencyAbbreviation
		{
			get { return (string)_database.Attribute("currency"); }
		}

		public string CurrencyName
		{
			get { return (string)_database.Attribute("currencyName"); }
		}

		public double CurrencyExchangeRate
		{
			get { return (double)_database.Attribute("exchangeRate"); }
		}

		/// <summary>
		/// The item's value converted to the unit; an item the database lacks is refused.
		/// </summary>
		public double GetItem(DataItem item, QUnitID unit)
		{
			string id = item.ID.ToString(CultureInfo.InvariantCulture);
			XElement element = _database.Elements("Item").FirstOrDefault(e => (string)e.Attribute("id") == id);
			if (element == null)
			{
				throw new KeyNotFoundException("Data item " + id + " is not in database " + (string)_database.Attribute("name") + ".");
			}
			QUnitID itemUnit = (QUnitID)(ulong)element.Attribute("unit");
			QUnitCategoryID category = itemUnit == QUnitID.eDisplay ? QUnitCategoryID.eNone : CoreUnitDatabase.GetQUnit(itemUnit).Category;
			return CoreUnitDatabase.Convert(category, itemUnit, unit, (double)element.Attribute("value"));
		}

		/// <summary>
		/// The rows of the named table, each as its column names and texts; none when the table is
		/// missing.
		/// </summary>
		public IEnumerable<IDictionary<string, string>> GetRows(string table)
		{
			return _database.Elements("Table")
				.Where(t => (string)t.Attribute("name") == table)
				.Elements("Row")
				.Select(r => (IDictionary<string, string>)r.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value));
		}
	}
}
