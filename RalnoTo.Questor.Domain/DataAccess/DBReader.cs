using System;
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

		/// <summary>
		/// The database as the data file lays it out.
		/// </summary>
		internal XElement Database
		{
			get { return _database; }
		}

		/// <summary>
		/// The format the database is laid out in: its format attribute, 1 where it has none.
		/// </summary>
		public int FormatVersion
		{
			get { return (int?)_database.Attribute("format") ?? 1; }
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
			XElement element = FindItem(item);
			if (element == null)
			{
				throw new KeyNotFoundException("Data item " + item.ID + " is not in database " + (string)_database.Attribute("name") + ".");
			}
			return Convert(element, (double)element.Attribute("value"), unit);
		}

		/// <summary>
		/// The item's value in the unit it is held in.
		/// </summary>
		public double GetItem(DataItem item)
		{
			return GetItem(item, QUnitID.eDisplay);
		}

		/// <summary>
		/// Whether the database holds the item, to be read in the unit.
		/// </summary>
		public bool IsDataItemPresent(DataItem item, QUnitID unit)
		{
			return FindItem(item) != null;
		}

		/// <summary>
		/// Looks the key up in a table: the row taken is the first, in key order, whose key is not
		/// below it, or the last row for a key past them all. Returns that row's value column.
		/// </summary>
		public double GetItemFromTable(DataItem table, double key, DataItem keyColumn, QUnitID keyUnit, DataItem valueColumn, QUnitID valueUnit)
		{
			XElement tableElement = FindTable(table.ID);
			XElement keyColumnElement = FindColumn(tableElement, keyColumn.ID);
			XElement[] rows = tableElement.Elements("Row")
				.OrderBy(r => Convert(keyColumnElement, (double)r.Attribute("c" + keyColumn.ID), keyUnit))
				.ToArray();
			if (rows.Length == 0)
			{
				throw new KeyNotFoundException("Table " + table.ID + " has no rows.");
			}
			XElement row = rows.FirstOrDefault(r => Convert(keyColumnElement, (double)r.Attribute("c" + keyColumn.ID), keyUnit) >= key) ?? rows[rows.Length - 1];
			return Convert(FindColumn(tableElement, valueColumn.ID), (double)row.Attribute("c" + valueColumn.ID), valueUnit);
		}

		public double GetItemFromTable(DataItem.DataItemCG table, double key, int keyColumn, QUnitID keyUnit, int valueColumn, QUnitID valueUnit)
		{
			return GetItemFromTable((DataItem)(int)table, key, (DataItem)keyColumn, keyUnit, (DataItem)valueColumn, valueUnit);
		}

		/// <summary>
		/// The value column of the table's row with the largest key.
		/// </summary>
		public double GetMaxFromTable(DataItem.DataItemCG table, tblInsBarge keyColumn, tblInsBarge valueColumn, QUnitID valueUnit)
		{
			return GetItemFromTable(table, double.MaxValue, (int)keyColumn, QUnitID.eDisplay, (int)valueColumn, valueUnit);
		}

		/// <summary>
		/// The text in the value column of the table's row whose key column holds the key; a key
		/// the table lacks is refused.
		/// </summary>
		public string GetItemTextFromTable<TColumn>(DataItem table, string key, TColumn keyColumn, TColumn valueColumn)
		{
			string keyName = string.Format(CultureInfo.InvariantCulture, "c{0}", keyColumn);
			XElement row = FindTable(table.ID).Elements("Row").FirstOrDefault(r => (string)r.Attribute(keyName) == key);
			if (row == null)
			{
				throw new KeyNotFoundException("Table " + table.ID + " has no row " + key + ".");
			}
			return (string)row.Attribute(string.Format(CultureInfo.InvariantCulture, "c{0}", valueColumn));
		}

		/// <summary>
		/// The flag (true or false) in the value column of the table's row whose key column holds
		/// the key; a key the table lacks is refused.
		/// </summary>
		public bool GetItemAsBooleanFromTable<TColumn>(DataItem table, string key, TColumn keyColumn, TColumn valueColumn)
		{
			return bool.Parse(GetItemTextFromTable(table, key, keyColumn, valueColumn));
		}

		/// <summary>
		/// The item of that number, converted to the unit of that number.
		/// </summary>
		public double GetItem(ulong item, ulong unit)
		{
			return GetItem((DataItem)(int)item, (QUnitID)unit);
		}

		public double GetItem(ulong item, QUnitID unit)
		{
			return GetItem((DataItem)(int)item, unit);
		}

		/// <summary>
		/// The item of that number in the unit it is held in.
		/// </summary>
		public double GetItem(ulong item)
		{
			return GetItem((DataItem)(int)item);
		}

		public double GetItem(DataDictionaryAttributeIDs item, QUnitID unit)
		{
			return GetItem((DataItem)(int)item, unit);
		}

		public bool IsDataItemPresent(ulong item, ulong unit)
		{
			return IsDataItemPresent((DataItem)(int)item, (QUnitID)unit);
		}

		/// <summary>
		/// Looks the key up in a table, as GetItemFromTable does, with the table, its columns and
		/// the key's unit given by their numbers; the value comes in the unit it is held in.
		/// </summary>
		public double GetItemFromTable(ulong table, double key, int keyColumn, ulong keyUnit, int valueColumn)
		{
			return GetItemFromTable((DataItem)(int)table, key, (DataItem)keyColumn, (QUnitID)keyUnit, (DataItem)valueColumn, QUnitID.eDisplay);
		}

		/// <summary>
		/// Looks the key up in a table whose columns an enum names by their numbers.
		/// </summary>
		public double GetItemFromTable<TColumn>(DataItem table, double key, TColumn keyColumn, QUnitID keyUnit, TColumn valueColumn, QUnitID valueUnit)
			where TColumn : struct, IConvertible
		{
			return GetItemFromTable(table, key, (DataItem)keyColumn.ToInt32(CultureInfo.InvariantCulture), keyUnit,
				(DataItem)valueColumn.ToInt32(CultureInfo.InvariantCulture), valueUnit);
		}

		/// <summary>
		/// As the lookup above, with the value in the unit it is held in.
		/// </summary>
		public double GetItemFromTable<TColumn>(DataItem table, double key, TColumn keyColumn, QUnitID keyUnit, TColumn valueColumn)
			where TColumn : struct, IConvertible
		{
			return GetItemFromTable(table, key, keyColumn, keyUnit, valueColumn, QUnitID.eDisplay);
		}

		/// <summary>
		/// The symbol the database's costs are written with.
		/// </summary>
		public string GetCurrencySymbol()
		{
			return CurrencyAbbreviation;
		}

		private XElement FindItem(DataItem item)
		{
			string id = item.ID.ToString(CultureInfo.InvariantCulture);
			return _database.Elements("Item").FirstOrDefault(e => (string)e.Attribute("id") == id);
		}

		private XElement FindTable(int id)
		{
			XElement table = _database.Elements("Table").FirstOrDefault(t => (int?)t.Attribute("id") == id);
			if (table == null)
			{
				throw new KeyNotFoundException("Table " + id + " is not in database " + (string)_database.Attribute("name") + ".");
			}
			return table;
		}

		private static XElement FindColumn(XElement table, int id)
		{
			XElement column = table.Elements("Column").FirstOrDefault(c => (int)c.Attribute("id") == id);
			if (column == null)
			{
				throw new KeyNotFoundException("Table " + (string)table.Attribute("id") + " has no column " + id + ".");
			}
			return column;
		}

		/// <summary>
		/// A value held in the unit that the element names, converted to the unit.
		/// </summary>
		private static double Convert(XElement element, double value, QUnitID unit)
		{
			QUnitID held = (QUnitID)(ulong)element.Attribute("unit");
			QUnitCategoryID category = held == QUnitID.eDisplay ? QUnitCategoryID.eNone : CoreUnitDatabase.GetQUnit(held).Category;
			return CoreUnitDatabase.Convert(category, held, unit, value);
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
