using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Component.ProjectCosts
{
	/// <summary>
	/// The default project cost items, read from the cost database's ProjectCostsDefaults table:
	/// each row's Name, Sanction (Pre or Post), Basis (Capex or Decomm), Percentage and Enabled.
	/// </summary>
	public class ProjectCostsDefaultsManager
	{
		private static ProjectCostsDefaultsManager _instance;
		private IDictionary<string, string>[] _defaults;

		private ProjectCostsDefaultsManager()
		{
			Initialize();
		}

		public static ProjectCostsDefaultsManager Instance
		{
			get { return _instance ?? (_instance = new ProjectCostsDefaultsManager()); }
		}

		/// <summary>
		/// Reads the defaults again, for the databases the next project uses.
		/// </summary>
		public void Initialize()
		{
			_defaults = JetDBReader.Cost.GetRows("ProjectCostsDefaults").ToArray();
		}

		/// <summary>
		/// The default items spent after sanction, or those spent before.
		/// </summary>
		internal SanctionProjectCosts CreateSanctionCosts(bool postSanction)
		{
			return new SanctionProjectCosts(_defaults
				.Where(row => row["Sanction"] == (postSanction ? "Post" : "Pre"))
				.Select(row => new ProjectCostItem(row["Name"], double.Parse(row["Percentage"], CultureInfo.InvariantCulture),
					row["Basis"] == "Decomm", bool.Parse(row["Enabled"]))));
		}
	}
}
