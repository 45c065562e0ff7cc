using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// The field-level properties of a project: where the field is, what it produces and at what
	/// design rates, and its production profile. Every property is null until set, but for the
	/// switches, which start false.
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
			// The project's name, the program version that last saved it, the concept it was
			// built from and whether it was, and the sections (offshore, onshore, LNG
			// regasification and liquefaction onshore) it holds.
			Properties.CreateProperty("ProjectName", QValueType.Text);
			Properties.CreateProperty("QuestorVersionNumber", QValueType.Text);
			Properties.CreateProperty("ConceptID", QValueType.Integer);
			Properties.CreateProperty("ConceptCreated", QValueType.Boolean).Parse(false);
			Properties.CreateProperty("OffshoreSection", QValueType.Boolean).Parse(false);
			Properties.CreateProperty("OnshoreSection", QValueType.Boolean).Parse(false);
			Properties.CreateProperty("LngRegasSection", QValueType.Boolean).Parse(false);
			Properties.CreateProperty("LngLiquefactionSection", QValueType.Boolean).Parse(false);
			// The production profile: the field's life in years, the main product's plateau rate,
			// the years of build-up before the plateau and on it, the yearly decline after it (%),
			// the yearly profiles, and the design factor over the peak rate.
			Properties.CreateProperty("FieldLife", QValueType.Integer);
			Properties.CreateProperty("OilPlateauRate", QValueType.Double, QUnitCategoryID.OilFlowRate);
			Properties.CreateProperty("GasPlateauRate", QValueType.Double, QUnitCategoryID.GasFlow);
			Properties.CreateProperty("ActualYearsToPlateau", QValueType.Integer);
			Properties.CreateProperty("PlateauYears", QValueType.Integer);
			Properties.CreateProperty("DeclineRate", QValueType.Double);
			Properties.CreateProperty("OilProfile", QValueType.Double, QUnitCategoryID.OilFlowRate);
			Properties.CreateProperty("GasProfile", QValueType.Double, QUnitCategoryID.GasFlow);
			Properties.CreateProperty("FlowFactor", QValueType.Double);
			// What the OPEX sheets read besides: the days a year the field produces, the water
			// profile and rates, the distance to the infrastructure the products go to, the gas-oil
			// ratio (scf/bbl), how each product is exported (the export method numbers), the wells'
			// greatest deviation, whether water is injected, and the producing wells.
			Properties.CreateProperty("OnstreamDays", QValueType.Integer);
			Properties.CreateProperty("ProducedWaterProfile", QValueType.Double, QUnitCategoryID.OilFlowRate);
			Properties.CreateProperty("WaterInjectionRate", QValueType.Double, QUnitCategoryID.OilFlowRate);
			Properties.CreateProperty("OilPeakRate", QValueType.Double, QUnitCategoryID.OilFlowRate);
			Properties.CreateProperty("DistanceToInfrastructure", QValueType.Double, QUnitCategoryID.Length);
			Properties.CreateProperty("GorCalculated", QValueType.Double);
			foreach (string product in new[] { "Primary", "Secondary", "Oil", "NGL", "LPG", "Gasoline" })
			{
				Properties.CreateProperty(product + "ExportMethodID", QValueType.Integer);
			}
			Properties.CreateProperty("MaximumWellDeviation", QValueType.Double);
			Properties.CreateProperty("WaterInjection", QValueType.Boolean).Parse(false);
			Properties.CreateProperty("NumberProducingWells", QValueType.Integer);
		}

		public QProperties Properties { get; }

		/// <summary>
		/// Sets the field-level properties to the defaults of the technical database, offshore or
		/// onshore as the field is; values the user locked keep theirs.
		/// </summary>
		public void RefreshFieldLevelDefaults()
		{
			DBReader database = Properties["OffOn"].ToBoolean() ? JetDBReader.Technical : JetDBReader.TechnicalOnshore;
			foreach (IDictionary<string, string> row in database.GetRows("FieldLevelDefaults"))
			{
				string unit;
				QUnitID unitID = row.TryGetValue("Unit", out unit) ? (QUnitID)ulong.Parse(unit, CultureInfo.InvariantCulture) : QUnitID.eDisplay;
				Properties[row["Property"]].Parse(double.Parse(row["Value"], CultureInfo.InvariantCulture), unitID);
			}
		}

		/// <summary>
		/// The yearly profile of the main product: oil for an oil field, gas for a gas field.
		/// </summary>
		private QValue MainProductProfile
		{
			get { return Properties[Properties["MainProduct"].ToBoolean() ? "OilProfile" : "GasProfile"]; }
		}

		/// <summary>
		/// False when the user locked the main product's yearly profile and it runs for another
		/// number of years than the field's life.
		/// </summary>
		public bool CheckForConsitentLifeTimes()
		{
			return !MainProductProfile.IsLocked || MainProductProfile.ToArray().Length == Properties["FieldLife"].ToInt();
		}

		/// <summary>
		/// Makes the main product's yearly profile over the field's life. A profile the user locked
		/// stays, and the field's life is set to its length.
		/// </summary>
		/// <exception cref="ApplicationException">An input is missing or out of range.</exception>
		public void RecalculateProductionProfile()
		{
			QValue profile = MainProductProfile;
			if (profile.IsLocked)
			{
				QValue fieldLife = Properties["FieldLife"];
				bool locked = fieldLife.IsLocked;
				fieldLife.IsLocked = false;
				fieldLife.Parse(profile.ToArray().Length);
				fieldLife.IsLocked = locked;
				SpanOtherProfiles();
			}
			else
			{
				MakeProfile();
			}
		}

		/// <summary>
		/// Makes the main product's profile again unless the user locked it, then the oil peak and
		/// design rates of an oil field: its peak yearly rate, and that times the design factor
		/// FlowFactor; and its gas-oil ratio GorCalculated (scf/bbl), that of its gas and oil
		/// plateau rates.
		/// </summary>
		/// <exception cref="ApplicationException">An input is missing or out of range.</exception>
		public void Recalculate()
		{
			if (!MainProductProfile.IsLocked)
			{
				MakeProfile();
			}
			if (Properties["FlowFactor"].IsNull)
			{
				throw new ApplicationException("The production profile needs a value for FlowFactor.");
			}
			if (Properties["MainProduct"].ToBoolean())
			{
				double peak = MainProductProfile.ToArray().DefaultIfEmpty().Max();
				Properties["OilPeakRate"].Parse(peak, QUnitID.eDisplay);
				Properties["OilProductionDesignRate"].Parse(peak * Properties["FlowFactor"].ToDouble(), QUnitID.eDisplay);
				Properties["GorCalculated"].Parse(Properties["GasPlateauRate"].ToDouble(QUnitID.StdGasFlow_scf_day)
					/ Properties["OilPlateauRate"].ToDouble(QUnitID.bbl_per_day));
			}
		}

		/// <summary>
		/// The main product's yearly profile over the field's life: a build-up in equal steps to
		/// the plateau rate, the plateau, then a yearly decline.
		/// </summary>
		private void MakeProfile()
		{
			bool oil = Properties["MainProduct"].ToBoolean();
			double rate = Properties[oil ? "OilPlateauRate" : "GasPlateauRate"].ToDouble();
			int life = Properties["FieldLife"].ToInt();
			int buildUp = Properties["ActualYearsToPlateau"].ToInt();
			int plateau = Properties["PlateauYears"].ToInt();
			double decline = Properties["DeclineRate"].ToDouble() / 100.0;
			foreach (string name in new[] { "FieldLife", oil ? "OilPlateauRate" : "GasPlateauRate", "ActualYearsToPlateau", "PlateauYears", "DeclineRate" })
			{
				if (Properties[name].IsNull)
				{
					throw new ApplicationException("The production profile needs a value for " + name + ".");
				}
			}
			if (life < 1 || rate <= 0 || buildUp < 0 || plateau < 0 || decline < 0 || decline >= 1)
			{
				throw new ApplicationException("The production profile needs a field life of a year or more, a plateau rate above zero, "
					+ "build-up and plateau years of zero or more and a decline from 0 to 100 %.");
			}

			double[] yearly = new double[life];
			for (int year = 0; year < life; year++)
			{
				yearly[year] = year < buildUp ? rate * (year + 1) / (buildUp + 1)
					: year < buildUp + plateau ? rate
					: rate * Math.Pow(1.0 - decline, year - buildUp - plateau + 1);
			}
			MainProductProfile.Parse(yearly, QUnitID.eDisplay);
			SpanOtherProfiles();
		}

		/// <summary>
		/// The OPEX sheets read the oil, gas and produced water profiles over the field's life: a
		/// profile that no one entered for that life is made one of no production.
		/// </summary>
		private void SpanOtherProfiles()
		{
			int life = Properties["FieldLife"].ToInt();
			foreach (string name in new[] { "OilProfile", "GasProfile", "ProducedWaterProfile" })
			{
				QValue profile = Properties[name];
				if (profile != MainProductProfile && profile.ToArray().Length != life)
				{
					profile.Parse(new double[life], QUnitID.eDisplay);
				}
			}
		}
	}
}
