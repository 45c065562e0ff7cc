using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component.Licensing;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// The decommissioning defaults of each component type, by the type's name: whether the type
	/// is decommissioned in detail, the share of each capex item spent on decommissioning (in %),
	/// and Scrap, 1 when its material is scrapped.
	/// </summary>
	public class DecommTypeValues
	{
		private Dictionary<string, IDictionary<string, string>> _defaults;

		/// <summary>
		/// Takes the defaults from the database's DecommissioningDefaults table.
		/// </summary>
		public DecommTypeValues(DBReader database)
		{
			_defaults = database.GetRows("DecommissioningDefaults").ToDictionary(row => row["Component"]);
		}

		/// <summary>
		/// Takes the defaults of the section the decommissioning licence type stands for.
		/// </summary>
		public DecommTypeValues(LicenceType section)
		{
			SetDefaults(section);
		}

		/// <summary>
		/// The component types that have defaults.
		/// </summary>
		public IEnumerable<string> ComponentTypes
		{
			get { return _defaults.Keys; }
		}

		/// <summary>
		/// Puts back the database's defaults of the section the decommissioning licence type
		/// stands for: offshore from the offshore cost database, onshore and the LNG plants from
		/// the onshore one, each from its own table.
		/// </summary>
		public void SetDefaults(LicenceType section)
		{
			DBReader database = section == LicenceType.DecomOffshore ? JetDBReader.Cost : JetDBReader.CostOnshore;
			string table = section == LicenceType.DecomLngRegas ? "DecommissioningDefaultsLngRegas"
				: section == LicenceType.DecomLngLiquefaction ? "DecommissioningDefaultsLngLiquefaction"
				: "DecommissioningDefaults";
			_defaults = database.GetRows(table).ToDictionary(row => row["Component"]);
		}

		/// <summary>
		/// The defaults of each type, by the type's name, as the project file keeps them.
		/// </summary>
		internal Dictionary<string, IDictionary<string, string>> Rows
		{
			get { return _defaults; }
		}

		/// <summary>
		/// A copy that can be changed without changing these values.
		/// </summary>
		public DecommTypeValues Clone()
		{
			DecommTypeValues clone = (DecommTypeValues)MemberwiseClone();
			clone._defaults = _defaults.ToDictionary(pair => pair.Key, pair => (IDictionary<string, string>)new Dictionary<string, string>(pair.Value));
			return clone;
		}

		/// <summary>
		/// False for a type that has no defaults.
		/// </summary>
		public bool ComponentTypeDetailedDecommissioning(string componentType)
		{
			IDictionary<string, string> row;
			return _defaults.TryGetValue(componentType, out row) && bool.Parse(row["Detailed"]);
		}

		/// <summary>
		/// The named default of the type; a type or name without a default is refused.
		/// </summary>
		public double GetValue(string componentType, string key)
		{
			IDictionary<string, string> row;
			string value;
			if (!_defaults.TryGetValue(componentType, out row) || !row.TryGetValue(key, out value))
			{
				throw new KeyNotFoundException("No decommissioning default " + key + " for " + componentType + ".");
			}
			return double.Parse(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The names of the type's values besides its name and Detailed.
		/// </summary>
		public IEnumerable<string> Keys(string componentType)
		{
			return _defaults[componentType].Keys.Where(key => key != "Component" && key != "Detailed");
		}

		public void SetValue(string componentType, string key, double value)
		{
			_defaults[componentType][key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public void SetDetailedDecommissioning(string componentType, bool detailed)
		{
			_defaults[componentType]["Detailed"] = detailed.ToString().ToLowerInvariant();
		}
	}
}
