using System.Collections.Generic;
using System.Globalization;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// The field-level properties of a project: where the field is, what it produces and at what
	/// design rates. Every property is null until set.
	/// </summary>
	public class ProductionProfile
	{
		public ProductionProfile()
		{
			Properties = new QProperties();
			// OffOn is true for an offshore field; MainProduct is true for an oil field.
			Properties.CreateProperty("OffOn", QValueType.Boolean);
			Properties.CreateProperty("MainProduct", QValueType.Boolean);
			Properties.CreateProperty("Terrain", QValueType.Integer);
			Properties.CreateProperty("Elevation", QValueType.Double, QUnitCategoryID.Length);
			Properties.CreateProperty("WaterDepth", QValueType.Double, QUnitCategoryID.Length);
			Properties.CreateProperty("ResLength", QValueType.Double, QUnitCategoryID.Length);
			Properties.CreateProperty("ResWidth", QValueType.Double, QUnitCategoryID.Length);
			Properties.CreateProperty("PrimaryDistanceToDP", QValueType.Double, QUnitCategoryID.Length);
			Properties.CreateProperty("SecondaryDistanceToDP", QValueType.Double, QUnitCategoryID.Length);
			Properties.CreateProperty("OilProductionDesignRate", QValueType.Double, QUnitCategoryID.OilFlowRate);
			Properties.CreateProperty("AssociatedLiquidDesignRate", QValueType.Double, QUnitCategoryID.OilFlowRate);
		}

		public QProperties Properties { get; }

		/// <summary>
		/// Sets the field-level properties to the defaults of the onshore technical database;
		/// values the user locked keep theirs.
		/// </summary>
		public void RefreshFieldLevelDefaults()
		{
			foreach (IDictionary<string, string> row in JetDBReader.TechnicalOnshore.GetRows("FieldLevelDefaults"))
			{
				string unit;
				QUnitID unitID = row.TryGetValue("Unit", out unit) ? (QUnitID)ulong.Parse(unit, CultureInfo.InvariantCulture) : QUnitID.eDisplay;
				Properties[row["Property"]].Parse(double.Parse(row["Value"], CultureInfo.InvariantCulture), unitID);
			}
		}
	}
}
