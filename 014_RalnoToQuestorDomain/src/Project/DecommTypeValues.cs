using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// The decommissioning defaults of each component type, by the type's name: whether the type
	/// is decommissioned in detail, the share of each capex item spent on decommissioning (in %),
	/// and Scrap, 1 when its material is scrapped.
	/// </summary>
	public class DecommTypeValues
	{
		private readonly Dictionary<string, IDictionary<string, string>> _defaults;

		/// <summary>
		/// Takes the defaults from the database's DecommissioningDefaults table.
		/// </summary>
		public DecommTypeValues(DBReader database)
		{
			_defaults = database.GetRows("DecommissioningDefaults").ToDictionary(row => row["Component"]);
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
	}
}
