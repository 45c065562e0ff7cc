/*
 * Builds the units table once, in the static constructor, then answers lookups and conversions
 * from it. It keeps two dictionaries: units by id, and categories by id, each category with a
 * default unit. Each unit's factor sizes it against the other units that share its category. A
 * conversion multiplies by the source unit's factor and divides by the target's. A category's
 * default is either the first unit added to it or, for a category that borrows another's units,
 * the unit named when it is set up. Convert uses GetUnit to check that both units belong to the
 * category, or to the category of its default unit.
 */
using System;
using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The units table: every unit with its category and size, and conversion between the units of
	/// one category.
	/// </summary>
	public static class CoreUnitDatabase
	{
		/// <summary>
		/// Every unit by its id, filled by Add and AddUnit. Dictionary.Add throws on a repeated id,
		/// which inside the static constructor would leave the whole type unusable.
		/// </summary>
		private static readonly Dictionary<QUnitID, QUnit> _units = new Dictionary<QUnitID, QUnit>();
		/// <summary>
		/// Every category by its id, each with its default unit. eNone never gets an entry, so
		/// looking it up gives null.
		/// </summary>
		private static readonly Dictionary<QUnitCategoryID, QUnitCategory> _categories = new Dictionary<QUnitCategoryID, QUnitCategory>();

		/// <summary>
		/// Order matters here. A category's default is whichever unit is added to it first. Each
		/// category built from an existing unit (pipe diameters, pipeline lengths, AddShown) must
		/// come after that unit's Add, or the lookup in _units throws.
		/// </summary>
		static CoreUnitDatabase()
		{
			// The first unit of each category is its default unit.
			Add(QUnitID.m, QUnitCategoryID.Length, "metre", "m", 1.0);
			// Factors are relative to the category's default: 5 km in metres is 5 * 1000 / 1.0 =
			// 5000.
			Add(QUnitID.km, QUnitCategoryID.Length, "kilometre", "km", 1000.0);
			Add(QUnitID.inch, QUnitCategoryID.Length, "inch", "in", 0.0254);
			Add(QUnitID.mm, QUnitCategoryID.Length, "millimetre", "mm", 0.001);
			Add(QUnitID.m2, QUnitCategoryID.Area, "square metre", "m2", 1.0);
			Add(QUnitID.tonne, QUnitCategoryID.Mass, "tonne", "te", 1.0);
			Add(QUnitID.Mbbl_per_day, QUnitCategoryID.OilFlowRate, "thousand barrels per day", "Mbbl/d", 1.0);
			Add(QUnitID.m3pd, QUnitCategoryID.OilFlowRate, "cubic metres per day", "m3/d", 0.001 / 0.158987295);
			Add(QUnitID.m3pers, QUnitCategoryID.OilFlowRate, "cubic metres per second", "m3/s", 86.4 / 0.158987295);
			Add(QUnitID.bbl_per_day, QUnitCategoryID.OilFlowRate, "barrels per day", "bbl/d", 0.001);
			Add(QUnitID.man_hours, QUnitCategoryID.Manhours, "man-hours", "mhr", 1.0);
			Add(QUnitID.USDpT, QUnitCategoryID.CostPerMass, "US dollars per tonne", "USD/te", 1.0);
			Add(QUnitID.DurationDay, QUnitCategoryID.Time, "day", "d", 1.0);
			Add(QUnitID.USD_DAY, QUnitCategoryID.USD_DAY, "US dollars per day", "USD/d", 1.0);
			Add(QUnitID.km_per_day, QUnitCategoryID.VesselSpeed, "kilometres per day", "km/d", 1.0);
			// Pipe diameters are lengths shown in inches.
			_categories.Add(QUnitCategoryID.QVT_NominalMetricPipeDiameter,
				new QUnitCategory(QUnitCategoryID.QVT_NominalMetricPipeDiameter, _units[QUnitID.inch]));
			Add(QUnitID.MMscfd, QUnitCategoryID.GasFlow, "million standard cubic feet per day", "MMscfd", 1.0);
			Add(QUnitID.bara, QUnitCategoryID.Pressure, "bar absolute", "bara", 1.0);
			Add(QUnitID.degC, QUnitCategoryID.Temperature, "degree Celsius", "degC", 1.0);
			Add(QUnitID.kW, QUnitCategoryID.Power, "kilowatt", "kW", 1.0);
			Add(QUnitID.tonne_per_day, QUnitCategoryID.MassFlow, "tonnes per day", "te/d", 1.0);
			Add(QUnitID.percent, QUnitCategoryID.Concentration, "per cent", "%", 1.0);
			// 50 ppm in per cent is 50 * 0.0001 / 1.0 = 0.005.
			Add(QUnitID.ppm, QUnitCategoryID.Concentration, "parts per million", "ppm", 0.0001);
			Add(QUnitID.Sg, QUnitCategoryID.Density, "specific gravity", "SG", 1.0);
			// Pipeline lengths are lengths shown in kilometres.
			_categories.Add(QUnitCategoryID.PipelineLength, new QUnitCategory(QUnitCategoryID.PipelineLength, _units[QUnitID.km]));
			// The units of the OPEX sheets.
			Add(QUnitID.ha, QUnitCategoryID.Area, "hectare", "ha", 10000.0);
			Add(QUnitID.A4_, QUnitCategoryID.Area, "acre", "acre", 4046.8564224);
			Add(QUnitID.Weight_tonne, QUnitCategoryID.Mass, "tonne", "te", 1.0);
			Add(QUnitID.Kilogram, QUnitCategoryID.Mass, "kilogram", "kg", 0.001);
			Add(QUnitID.lb, QUnitCategoryID.Mass, "pound", "lb", 0.00045359237);
			Add(QUnitID.Volumetric_Mbbl_day, QUnitCategoryID.OilFlowRate, "thousand barrels per day", "Mbbl/d", 1.0);
			Add(QUnitID.Rate_MMSCF_d, QUnitCategoryID.OilFlowRate, "million standard cubic feet per day", "MMscf/d", 178.107607);
			// A yearly rate sits in the daily category through its factor: 2 MMbbl/yr is 2 * (1000
			// / 365.25), about 5.476 Mbbl/d.
			Add(QUnitID.Volumetric_MMbbl_day_Per_time_year, QUnitCategoryID.OilFlowRate, "million barrels per year", "MMbbl/yr", 1000.0 / 365.25);
			Add(QUnitID.ManDay, QUnitCategoryID.Manhours, "man-day", "manday", 8.0);
			Add(QUnitID.Time_day, QUnitCategoryID.Time, "day", "day", 1.0);
			// 48 hours in days is 48 * (1 / 24) / 1.0 = 2.
			Add(QUnitID.Time_hour, QUnitCategoryID.Time, "hour", "hr", 1.0 / 24.0);
			Add(QUnitID.Time_month, QUnitCategoryID.Time, "month", "month", 365.25 / 12.0);
			Add(QUnitID.Time_year, QUnitCategoryID.Time, "year", "yr", 365.25);
			Add(QUnitID.kph, QUnitCategoryID.VesselSpeed, "kilometres per hour", "km/hr", 24.0);
			Add(QUnitID.knt, QUnitCategoryID.VesselSpeed, "knot", "kn", 44.448);
			Add(QUnitID.XCtvSpeed, QUnitCategoryID.VesselSpeed, "knot", "kn", 44.448);
			Add(QUnitID.msUnitSpeed, QUnitCategoryID.VesselSpeed, "metres per second", "m/s", 86.4);
			Add(QUnitID.THSCFD, QUnitCategoryID.GasFlow, "thousand standard cubic feet per day", "Mscf/d", 0.001);
			Add(QUnitID.StdGasFlow_scf_day, QUnitCategoryID.GasFlow, "standard cubic feet per day", "scf/d", 1e-6);
			Add(QUnitID.MMSCMD, QUnitCategoryID.GasFlow, "million standard cubic metres per day", "MMsm3/d", 35.3146667);
			Add(QUnitID.MetresCubedPerDay, QUnitCategoryID.GasFlow, "standard cubic metres per day", "sm3/d", 35.3146667e-6);
			// Yearly production is a rate too: a volume a year.
			Add(QUnitID.StdGasVolume_Bscf_Per_time_year, QUnitCategoryID.GasFlow, "billion standard cubic feet per year", "Bscf/yr", 1000.0 / 365.25);
			Add(QUnitID.StandardCubicFeet, QUnitCategoryID.GasFlow, "standard cubic feet per year", "scf/yr", 1e-6 / 365.25);
			Add(QUnitID.MW, QUnitCategoryID.Power, "megawatt", "MW", 1000.0);
			Add(QUnitID.W, QUnitCategoryID.Power, "watt", "W", 0.001);
			Add(QUnitID.HeatDuty_kW, QUnitCategoryID.Power, "kilowatt", "kW", 1.0);
			Add(QUnitID.MmBtuHr, QUnitCategoryID.Power, "million Btu per hour", "MMBtu/hr", 293.07107);
			Add(QUnitID.tpd, QUnitCategoryID.MassFlow, "tonnes per day", "te/d", 1.0);
			Add(QUnitID.KgPerHour, QUnitCategoryID.MassFlow, "kilograms per hour", "kg/hr", 0.024);
			Add(QUnitID.KgPerDay, QUnitCategoryID.MassFlow, "kilograms per day", "kg/d", 0.001);
			Add(QUnitID.kgps, QUnitCategoryID.MassFlow, "kilograms per second", "kg/s", 86.4);
			Add(QUnitID.l_per_m3, QUnitCategoryID.Concentration, "litres per cubic metre", "l/m3", 0.1);
			Add(QUnitID.kgpm3, QUnitCategoryID.Density, "kilograms per cubic metre", "kg/m3", 0.001);
			// Liquid and gas volumes share one category; a standard cubic foot is a volume too.
			Add(QUnitID.Barrel, QUnitCategoryID.Volume, "barrel", "bbl", 1.0);
			// Volume factors count in barrels, the category's first unit, so here a cubic metre is
			// 6.28981077 barrels.
			Add(QUnitID.CubicMeters, QUnitCategoryID.Volume, "cubic metre", "m3", 6.28981077);
			Add(QUnitID.IGalUKL, QUnitCategoryID.Volume, "imperial gallon", "gal", 0.0285940);
			Add(QUnitID.SCC, QUnitCategoryID.Volume, "million standard cubic feet of consumable gas", "MMscf", 178107.607);
			Add(QUnitID.Btu, QUnitCategoryID.Volume, "million standard cubic feet of fuel gas", "MMscf", 178107.607);
			Add(QUnitID.Mscf, QUnitCategoryID.Volume, "thousand standard cubic feet", "Mscf", 178.107607);
			Add(QUnitID.StdGasVolume_MMscf, QUnitCategoryID.Volume, "million standard cubic feet", "MMscf", 178107.607);
			Add(QUnitID.StandardCubicMeters, QUnitCategoryID.Volume, "standard cubic metre", "sm3", 6.28981077);
			// These categories have no units of their own. Each one borrows the category of the
			// unit named, so GasVolume takes any Volume unit and shows Mscf by default.
			AddShown(QUnitCategoryID.GasVolume, QUnitID.Mscf);
			AddShown(QUnitCategoryID.FuelMedia, QUnitID.StandardCubicMeters);
			AddShown(QUnitCategoryID.ConsumableGasByMass, QUnitID.SCC);
			AddShown(QUnitCategoryID.LiquidVolumePerYear, QUnitID.Volumetric_MMbbl_day_Per_time_year);
			AddShown(QUnitCategoryID.GasVolumePerYear, QUnitID.StdGasVolume_Bscf_Per_time_year);
			AddShown(QUnitCategoryID.ChemicalSolution, QUnitID.KgPerDay);
			AddShown(QUnitCategoryID.TariffGasVolume, QUnitID.Mscf);
			AddShown(QUnitCategoryID.TariffLiquidVolume, QUnitID.Barrel);
			Add(QUnitID.MegaWattHour, QUnitCategoryID.Energy, "megawatt-hour", "MWh", 1.0);
			Add(QUnitID.Megawatts_GWhr, QUnitCategoryID.Energy, "gigawatt-hour", "GWh", 1000.0);
			Add(QUnitID.MJpkg, QUnitCategoryID.EnergyPerMass, "megajoules per kilogram", "MJ/kg", 1.0);
			Add(QUnitID.KiloJoulePerKilogram, QUnitCategoryID.EnergyPerMass, "kilojoules per kilogram", "kJ/kg", 0.001);
			Add(QUnitID.di_kmol, QUnitCategoryID.MolarMass, "kilograms per kilomole", "kg/kmol", 1.0);
			Add(QUnitID.MolesPerCubicMeter, QUnitCategoryID.MoleVolume, "moles per cubic metre", "mol/m3", 1.0);
			Add(QUnitID.dollarPerStockTankBarrel, QUnitCategoryID.MonetaryPerVolumeFlowUnit, "per stock-tank barrel", "/bbl", 1.0);
			Add(QUnitID.dollarPerBarrel, QUnitCategoryID.MonetaryPerVolumeFlowUnit, "per barrel", "/bbl", 1.0);
			Add(QUnitID.dollarPerThousandStandardCubicFoot, QUnitCategoryID.MonetaryPerVolume, "per thousand standard cubic feet", "/Mscf", 1.0);
			Add(QUnitID.dollarPerMillionStandardCubicFoot, QUnitCategoryID.MonetaryPerVolume, "per million standard cubic feet", "/MMscf", 0.001);
			Add(QUnitID.Person_per_Day, QUnitCategoryID.OpexUnits, "persons per day", "person/d", 1.0);
			Add(QUnitID.pigsPerYear, QUnitCategoryID.PlOpExPigFreq, "pig runs per year", "runs/yr", 1.0);
			Add(QUnitID.KTonnePerAnnum, QUnitCategoryID.MassFlowLiquidDay, "thousand tonnes per year", "kte/yr", 1.0);
			Add(QUnitID.MilTonnePerAnnum, QUnitCategoryID.MassFlowGasDay, "million tonnes per year", "Mte/yr", 1.0);
			Add(QUnitID.MassTonnesLngMetricTonsPerYr, QUnitCategoryID.VolumeTherms, "tonnes of LNG per year", "te/yr", 1.0);
			Add(QUnitID.Unity, QUnitCategoryID.Dimensionless, "unit", "unit", 1.0);
			// Units that are read as they are held: they belong to no category.
			AddUnit(QUnitID.USD, "US dollars", "USD");
			AddUnit(QUnitID.dollarPerHour, "per hour", "/hr");
			AddUnit(QUnitID.dollarPerHectare, "per hectare", "/ha");
			AddUnit(QUnitID.dollarPerManDay, "per man-day", "/manday");
			AddUnit(QUnitID.dollarPerMegaWattHour, "per megawatt-hour", "/MWh");
			AddUnit(QUnitID.XSOVArrayCableInspectionRate, "per kilometre", "/km");
			AddUnit(QUnitID.HoursPerTonne, "hours per tonne", "hr/te");
			AddUnit(QUnitID.HoursPerUnit, "hours per unit", "hr");
			AddUnit(QUnitID.HeatingValue_MJ_sm3, "megajoules per standard cubic metre", "MJ/sm3");
			AddUnit(QUnitID.StandardCubicFeetPerBarrel, "standard cubic feet per barrel", "scf/bbl");
			AddUnit(QUnitID.XCtvDieselOilPerDay, "cubic metres per day", "m3/d");
		}

		/// <summary>
		/// Creates the unit's category on its first unit, and that unit becomes the category's
		/// default.
		/// </summary>
		private static void Add(QUnitID id, QUnitCategoryID category, string name, string abbr, double factor)
		{
			QUnit unit = new QUnit(id, category, name, abbr, factor);
			_units.Add(id, unit);
			if (!_categories.ContainsKey(category))
			{
				_categories.Add(category, new QUnitCategory(category, unit));
			}
		}

		/// <summary>
		/// A category that shows the units of another category in its own default unit.
		/// </summary>
		private static void AddShown(QUnitCategoryID category, QUnitID defaultUnit)
		{
			// Throws if the category already has an entry, for instance from an earlier Add of a
			// unit in it.
			_categories.Add(category, new QUnitCategory(category, _units[defaultUnit]));
		}

		/// <summary>
		/// A unit of no category: it converts only to itself.
		/// </summary>
		private static void AddUnit(QUnitID id, string name, string abbr)
		{
			// Every such unit has factor 1.0 and category eNone. Since GetQUnitCategory(eNone)
			// gives null, GetUnit lets these units through only when the category asked for is
			// eNone.
			_units.Add(id, new QUnit(id, QUnitCategoryID.eNone, name, abbr, 1.0));
		}

		/// <summary>
		/// Returns the category, or null for eNone, which has no units.
		/// </summary>
		public static QUnitCategory GetQUnitCategory(QUnitCategoryID category)
		{
			QUnitCategory result;
			// TryGetValue leaves result null for any id with no entry, such as eNone or a number
			// cast in by QUnitDatabase that names no category.
			_categories.TryGetValue(category, out result);
			return result;
		}

		/// <summary>
		/// The categories by the name the offshore code gives the units table.
		/// </summary>
		public static class QUnitDatabase
		{
			public static QUnitCategory GetQUnitCategory(QUnitCategoryID category)
			{
				return CoreUnitDatabase.GetQUnitCategory(category);
			}

			public static QUnitCategory GetQUnitCategory(int category)
			{
				// The number is cast without a range check, so any int reaches the lookup; one
				// with no category gives null.
				return CoreUnitDatabase.GetQUnitCategory((QUnitCategoryID)category);
			}

			public static QUnitCategory GetQUnitCategory(ulong category)
			{
				return CoreUnitDatabase.GetQUnitCategory((QUnitCategoryID)category);
			}
		}

		/// <summary>
		/// The unit of that id; an id the table lacks is refused.
		/// </summary>
		public static QUnit GetQUnit(QUnitID id)
		{
			QUnit unit;
			if (!_units.TryGetValue(id, out unit))
			{
				throw new ArgumentException("Unit " + id + " is not in the units table.");
			}
			return unit;
		}

		/// <summary>
		/// Converts a value of the category from one unit to another. eDisplay on either side
		/// leaves the value as it stands; a unit of another category is refused.
		/// </summary>
		public static double Convert(QUnitCategoryID category, QUnitID from, QUnitID to, double value)
		{
			// This check runs before any lookup, so equal ids or eDisplay return the value even
			// when the id is missing from the table or belongs to another category.
			if (from == to || from == QUnitID.eDisplay || to == QUnitID.eDisplay)
			{
				return value;
			}
			// Both units must pass GetUnit; either one throws ArgumentException when the id is
			// unknown or of the wrong category.
			QUnit fromUnit = GetUnit(category, from);
			QUnit toUnit = GetUnit(category, to);
			// 1 day in hours is 1 * 1.0 / (1 / 24) = 24.
			return value * fromUnit.Factor / toUnit.Factor;
		}

		/// <summary>
		/// Converts a value held in the category's default unit to the unit.
		/// </summary>
		public static double Convert(QUnitCategoryID category, QUnitID to, double value)
		{
			// The category must have an entry, since GetQUnitCategory gives null otherwise. For
			// pipe diameters the default is inch, so 2 converted to mm is 2 * 0.0254 / 0.001 =
			// 50.8.
			return Convert(category, GetQUnitCategory(category).DefaultQUnit.ID, to, value);
		}

		public static double Convert(CoreUnitCategoryID category, QUnitID from, QUnitID to, double value)
		{
			return Convert((QUnitCategoryID)category, from, to, value);
		}

		/// <summary>
		/// Converts with the category and the unit given by their numbers.
		/// </summary>
		public static double Convert(int category, QUnitID from, int to, double value)
		{
			// Both numbers are cast without checks. A unit number missing from the table is
			// refused by GetQUnit, unless it equals from or is eDisplay.
			return Convert((QUnitCategoryID)category, from, (QUnitID)to, value);
		}

		/// <summary>
		/// Converts a rate (a value per unit of time) from one unit to another, as Convert does.
		/// </summary>
		public static double ConvertUnitRate(CoreUnitCategoryID category, QUnitID from, QUnitID to, double value)
		{
			// Rate units need no extra step, because each factor already includes its time span,
			// as the yearly entries in the table show.
			return Convert((QUnitCategoryID)category, from, to, value);
		}

		/// <summary>
		/// A unit of the category, or of the category whose units it shares.
		/// </summary>
		internal static QUnit GetUnit(QUnitCategoryID category, QUnitID id)
		{
			// GetQUnit runs first, so an id missing from the table is refused before the category
			// check.
			QUnit unit = GetQUnit(id);
			QUnitCategory shared = GetQUnitCategory(category);
			// A borrowing category takes units of the category its default belongs to. For
			// GasVolume (default Mscf, a Volume unit), Barrel passes, while a GasFlow unit matches
			// neither test and is refused.
			if (unit.Category != category && (shared == null || unit.Category != shared.DefaultQUnit.Category))
			{
				throw new ArgumentException("Unit " + id + " is not a unit of category " + category + ".");
			}
			return unit;
		}
	}
}
