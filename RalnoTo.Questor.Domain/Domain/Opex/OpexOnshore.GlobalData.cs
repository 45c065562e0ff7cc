/*
 * Builds the global-data part of the onshore opex worksheet and then drives the rest of the sheet.
 * It sizes the columns from the field life and writes labelled input rows: project settings, unit
 * conversion factors, values from the technical and cost databases, and fixed constants. Each
 * value cell is registered under a custom name that later formulas use. It then walks the project
 * components to total emergency power, sulphur plant quantity, plateau liquid flows, chemical
 * dosages and well counts, and writes the yearly profile rows. Next it calls the per-component
 * section builders and the opex calculation, passing the running row by ref. Finally it stores key
 * row indices and counts in cell Tags.
 */
using System.Collections.Generic;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.QuestorShared.ChemicalInjection;

namespace RalnoTo.Questor.Domain.Opex;

/// <summary>
/// Onshore
/// </summary>
public sealed partial class OpexOnshore : OpexBase
{
	#region Protected Methods

	/// <summary>
	/// Get the opex worksheet template data
	/// </summary>
	/// <param name="OpexSheet">The Opex sheet view</param>
	/// <param name="iRow">The current row</param>
	protected override void GetOpexData(ref FarPoint.Win.Spread.SheetView OpexSheet, ref int iRow)
	{
		// The sheet starts with a 2000-row limit before any content is written. Later, before each
		// large section, CheckForEnoughRows is given the running row and a required number of
		// spare rows.
		SetMaximumRow(2000);
		// The field life is read first because the column count below depends on it. The profile
		// loops near the end also use it as the number of year columns.
		_fieldLife = _qFDL["FieldLife"].ToInt();

		// Profile years start at column 6 and one more column is kept at the end for unit
		// conversions, so the sheet needs field life + 7 columns. It never has fewer than 29. For
		// example, a field life of 30 gives 37 columns and a field life of 20 gives 29.
		if ((_fieldLife + 6 + 1) > 28)
		{
			_opexSheet.ColumnCount = _fieldLife + 6 + 1;
		}
		else
		{
			_opexSheet.ColumnCount = 29;
		}

		// The last column is the conversion column. Its letter is wrapped in dollar signs so
		// formulas can use it as an absolute column reference.
		_colConversionn = _opexSheet.ColumnCount - 1;
		_colConversions = "$" + GetColLetter(_colConversionn) + "$";
		// The background style is applied across the whole sheet before any content, so later cell
		// styles override it.
		OpexSheet.Cells[0, 0, OpexSheet.RowCount - 1, OpexSheet.ColumnCount - 1].StyleName = "MainBackground";

		// iRow comes in from the caller and is moved down one before each new row. Because it is
		// passed by ref, the caller ends up with the row after the last one written here,
		// including the component sections.
		OpexSheet.Cells[iRow, 0].Text = "General";
		OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

		// Iterative calculation lets circular references between named cells settle, for up to 10
		// passes, instead of failing.
		OpexSheet.Iteration = true;
		OpexSheet.MaximumIterations = 10;

		iRow += 1;
		// Most rows follow the same layout: the label in column 1, the unit text in column 2, the
		// value in column 3, and sometimes more values in the columns to the right.
		OpexSheet.Cells[iRow, 1].Text = "Project name";
		OpexSheet.Cells[iRow, 2].Text = "";

		// The project name is written as plain Text rather than through SetSpreadFormula, so it is
		// shown as typed and never parsed as a formula.
		string ssVal = _qFDL["ProjectName"].ToString();
		OpexSheet.Cells[iRow, 3].Text = ssVal;
		// Each AddCustomName turns a cell reference into a name used by formulas elsewhere in the
		// sheet. Renaming one breaks every formula that refers to it.
		OpexSheet.AddCustomName("_Project_Name", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Saleable gas percentage";
		OpexSheet.Cells[iRow, 2].Text = "%";
		//Display saleable gas perecntage
		double saleGasPct = SalesGasFactor.Calculate(_profile) * 100;
		// Numbers are written as formula text in invariant culture so the spreadsheet always sees
		// a dot decimal, whatever the machine's locale.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], saleGasPct.ToString(System.Globalization.CultureInfo.InvariantCulture));
		// The style is set after the content on every value cell. The style name only controls how
		// the cell looks; the formula text decides the value.
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		// SalesGasPct is the sales gas factor from the profile times 100. For example, a factor of
		// 0.92 is stored as 92.
		OpexSheet.AddCustomName("SalesGasPct", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Reporting currency";
		OpexSheet.Cells[iRow, 2].Text = "";
		//Load the reporting currency
		var curr = _profile.Properties["OffOn"].ToBoolean() 
			? RalnoTo.Questor.DataAccess.JetDBReader.Cost.GetCurrencySymbol() 
			: RalnoTo.Questor.DataAccess.JetDBReader.CostOnshore.GetCurrencySymbol();

		//Display reporting currency
		OpexSheet.Cells[iRow, 3].Text = curr;
		// The currency symbol comes from the onshore or offshore cost reader, chosen by the
		// profile's OffOn flag, and is stored as text.
		OpexSheet.Cells[iRow, 3].StyleName = "EdText";
		// The Curr name is used further down as the formula for the multiphase meter unit cell. It
		// must exist before that formula is set, so this row has to stay ahead of it.
		OpexSheet.AddCustomName("Curr", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Unit conversion factors to user units";

		//Add conversion factors to common quantities
		iRow += 1;
		// This takes the default unit of the MW power category and converts a value of 1 between
		// that unit and kW. The result is a factor that formulas multiply by, not a power value.
		QUnit UCatElec = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Power_MW).DefaultQUnit;
		double dElecConvers = CoreUnitDatabase.Convert(QUnitCategoryID.Power_MW, UCatElec.ID, QUnitID.Power_kW, 1);

		// The heat duty factor is worked out the same way as the power factor, using the heat duty
		// category's default unit and kW.
		QUnit UCatHeat = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.HeatDuty_MW).DefaultQUnit;
		double dHeatConvers = CoreUnitDatabase.Convert(QUnitCategoryID.HeatDuty_MW, UCatHeat.ID, QUnitID.HeatDuty_kW, 1);

		// The label text matches the custom name, and the unit abbreviation goes into column 4
		// under its own name. Formulas can then use both the factor and the unit label.
		OpexSheet.Cells[iRow, 1].Text = "PowerMWConversion";
		OpexSheet.Cells[iRow, 3].Value = dElecConvers;
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("PowerMWConversion", OpexSheet.Cells[iRow, 3].ToString());
		OpexSheet.Cells[iRow, 4].Text = UCatElec.Abbr;
		// _PowerUnit names the abbreviation cell, so any formula that reads it gets text, not a
		// number.
		OpexSheet.AddCustomName("_PowerUnit", OpexSheet.Cells[iRow, 4].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "MWHeatConversion";
		OpexSheet.Cells[iRow, 3].Value = dHeatConvers;
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("MWHeatConversion", OpexSheet.Cells[iRow, 3].ToString());
		OpexSheet.Cells[iRow, 4].Text = UCatHeat.Abbr;
		OpexSheet.AddCustomName("_HeatUnit", OpexSheet.Cells[iRow, 4].ToString());

		// _OilField is a field shared with later code in this method. It chooses the production
		// workover data further down, and true means oil, as the branch below shows.
		_OilField = _qFDL["MainProduct"].ToBoolean();

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Main product";
		OpexSheet.Cells[iRow, 2].Text = "";

		if (_OilField)
		{
			OpexSheet.Cells[iRow, 3].Text = "Oil";
		}
		else
		{
			OpexSheet.Cells[iRow, 3].Text = "Gas";
		}

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Vertical wells";
		OpexSheet.Cells[iRow, 2].Text = "";

		// The wells are treated as vertical unless the maximum deviation says otherwise.
		bool bValue = true;
		// Any maximum deviation above zero marks the wells as not vertical. Only exactly 0 or less
		// keeps them vertical.
		if (_qFDL["MaximumWellDeviation"].ToDouble() > 0)
		{
			bValue = false;
		}

		// A bool turned into text gives True or False, so the cell holds a logical value that
		// formulas can test directly.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], bValue.ToString(System.Globalization.CultureInfo.InvariantCulture));

		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_VerticalWells", OpexSheet.Cells[iRow, 3].ToString());
	   
		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Population centre to PF distance";
		OpexSheet.Cells[iRow, 2].Text = "km";
		// The distance is converted to km before writing, which matches the unit label in column
		// 2.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _qFDL["DistanceToInfrastructure"].ToDouble(QUnitID.Length_km).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_PopCentreToPFDist", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Field life";
		OpexSheet.Cells[iRow, 2].Text = "years";
		_fieldLife = _qFDL["FieldLife"].ToInt();
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _fieldLife.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
		OpexSheet.AddCustomName("_NumYears", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Water injection";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _qFDL["WaterInjection"].ToBoolean().ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
		OpexSheet.AddCustomName("_WaterInj", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Onstream days";
		OpexSheet.Cells[iRow, 2].Text = "days";
		// onStreamDays is read once and reused by both plateau rate rows below. The water
		// injection profile later reads OnstreamDays again on its own.
		var onStreamDays = _qFDL["OnstreamDays"].ToInt();
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], onStreamDays.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_OnstreamDays", OpexSheet.Cells[iRow, 3].ToString());
		
		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Design factor";
		OpexSheet.Cells[iRow, 2].Text = "";
		//Display Design Factor.
		var designFactor = ProductionProfileHelper.DesignFactor(_profile);
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], designFactor.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_DesignFactor", OpexSheet.Cells[iRow, 3].ToString());

		var years = 1;
		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Plateau year";
		OpexSheet.Cells[iRow, 2].Text = "";

		// inYrsToP is used again later by the water injection profile to decide which years come
		// before the plateau.
		var inYrsToP = _qFDL["ActualYearsToPlateau"].ToInt();
		// The plateau year is one-based: years to plateau plus one. For example, 3 years to
		// plateau puts the plateau in year 4.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], (inYrsToP + years).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_PlateauYear", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Plateau rate liquid";
		OpexSheet.Cells[iRow, 2].Text = "MMbbl/yr";

		// This branch reads the main product flag from the profile's properties, while the Main
		// product row above reads it from _qFDL. A value of false picks the gas plateau rate.
		if (_profile.Properties["MainProduct"].ToBoolean() != true)	//Is this a Gas Field
		{
			// A daily rate times onstream days divided by 1000 gives a yearly figure in thousands.
			// For example, 50 units/day × 365 / 1000 = 18.25.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], (_qFDL["GasPlateauRate"].ToDouble(QUnitID.VolumetricFlow_sm3_day) * onStreamDays / 1000).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		else														    //Oil Field
		{
			// For an oil field the Mbbl/day plateau rate is turned into a yearly figure the same
			// way. For example, 100 Mbbl/d × 365 / 1000 = 36.5 MMbbl/yr.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], (_qFDL["OilPlateauRate"].ToDouble(QUnitID.VolumetricFlow_Mbbl_day) * onStreamDays / 1000).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_PlateauRateLiq", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Plateau rate gas";
		OpexSheet.Cells[iRow, 2].Text = "BScf/yr";
		// A daily gas rate in scf times onstream days divided by 1e9 gives Bscf per year. For
		// example, 100000000 scf/day × 350 / 1e9 = 35.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], (_qFDL["GasPlateauRate"].ToDouble(QUnitID.StdGasFlow_scf_day) * onStreamDays / 1000000000).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		// _PlateauRateGas is always written from the gas plateau rate, whatever the main product
		// is.
		OpexSheet.AddCustomName("_PlateauRateGas", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Use expats";
		OpexSheet.Cells[iRow, 2].Text = "";

		//Expats are used if the GlobalGas technical data value is -1 (ie true)
		bool bExpat = false;
		// The technical database stores this flag as -1 for true. Any other value, including 1,
		// leaves expats off.
		if (_dbTechReader.GetItem(27003001) == -1)
		{
			bExpat = true;
		}

		// The expat flag is stored as a boolean Value. It is not written as formula text like the
		// vertical wells flag.
		OpexSheet.Cells[iRow, 3].Value = bExpat;
		OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
		OpexSheet.AddCustomName("_UseExPats", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "FreqLossesOfTEG";
		OpexSheet.Cells[iRow, 2].Text = "";
		// Each _f_ row reads one item from the global technical database. When a QUnitID is
		// passed, the value comes back in that unit, which matches the label. Rows without a unit
		// are written as they are stored.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617830).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		// The _f_ names are what formulas use. Several of them feed the gas and diesel requirement
		// formulas further down, so their spelling must stay the same.
		OpexSheet.AddCustomName("_f_402", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "FreqLossesOfAdsorpents";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617840).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_f_403", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "DemulsifiersChemicalReq";
		OpexSheet.Cells[iRow, 2].Text = "ppm";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617860, QUnitID.Fraction_ppm).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_406", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "DesaltingChemicalReq";
		OpexSheet.Cells[iRow, 2].Text = "ppm";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617870, QUnitID.Fraction_ppm).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_407", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "OilDehydrationChemicalReq";
		OpexSheet.Cells[iRow, 2].Text = "ppm";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617880, QUnitID.Fraction_ppm).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_408", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "CorrosionInhibitorRequirement";
		OpexSheet.Cells[iRow, 2].Text = "ppm";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617920, QUnitID.Fraction_ppm).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_413", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "WaterInjChemicalRequirement";
		OpexSheet.Cells[iRow, 2].Text = "ppm";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617930, QUnitID.Fraction_ppm).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_420", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "NHV of gas";
		OpexSheet.Cells[iRow, 2].Text = "MJ/sm3";
		// _f_421, the net heating value in MJ/sm3, is the shared term in all four gas requirement
		// formulas below. A zero here would make them divide by zero.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(618010, QUnitID.HeatingValue_MJ_sm3).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_421", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Average gas turbine fuel efficiency expressed as a fraction";
		OpexSheet.Cells[iRow, 2].Text = "";
		// _f_422 divides the gas turbine requirement. A smaller efficiency gives a larger gas
		// requirement.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617940).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_422", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Average microturbine fuel efficiency expressed as a fraction";
		OpexSheet.Cells[iRow, 2].Text = "";
		// _f_423 plays the same role for the microturbine requirement.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617941).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_423", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Average heating medium fuel efficiency expressed as a fraction";
		OpexSheet.Cells[iRow, 2].Text = "";
		// The heating medium efficiency is fixed at 0.8 here rather than read from the technical
		// database like the turbine efficiencies.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "0.8");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_424", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Net calorific value of diesel";
		OpexSheet.Cells[iRow, 2].Text = "KJ/kg";
		// _f_431, _f_432 and _f_433 (calorific value, efficiency and density of diesel) together
		// form the denominator of both diesel requirement formulas under Consumables Usage.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(618020, QUnitID.SpecificEnergy_kJ_kg).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_f_431", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Diesel fuel efficiency";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617950).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_f_432", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Diesel density";
		OpexSheet.Cells[iRow, 2].Text = "kg/m3";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617960, QUnitID.Density_kg_m3).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_f_433", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "ON_DieselEngineNoDaysEmergencyPower";
		OpexSheet.Cells[iRow, 2].Text = "days";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617970, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_f_434", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gas requirement for gas turbine";
		OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
		// This gives fuel gas in scf per hour for each MW of output. One MW for an hour is 3600
		// MJ. NHV in MJ/sm3 times 0.3048^3 (≈0.02832 m3 per ft3) gives MJ per scf. Dividing by the
		// efficiency gives the input gas needed. For example, with NHV 38 and efficiency 0.3:
		// 3600/(38×0.02832)/0.3 ≈ 11150 scf/h/MW.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)/_f_422");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_521", OpexSheet.Cells[iRow, 3].ToString());
		
		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gas requirement for micro turbine";
		OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
		// This is the same formula as the gas turbine row, with the microturbine efficiency as the
		// divisor. For example, NHV 38 and efficiency 0.25 give 3600/(38×0.02832)/0.25 ≈ 13380
		// scf/h/MW.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)/_f_423");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_522", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gas requirement for heating medium heaters";
		OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
		// With the fixed 0.8 efficiency and NHV 38, this gives about 3600/(38×0.02832)/0.8 ≈ 4180
		// scf/h/MW.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)/_f_424");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_523", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gas requirement for steam generation load";
		OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
		// Steam generation uses no efficiency divisor, so its figure is the gas for 1 MW at full
		// conversion.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_525", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "BaseLoadReqPowerDemand";
		OpexSheet.Cells[iRow, 2].Text = "";
		// The base load value is read without a unit conversion and named _f_600.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617980).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_600", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Entrainment losses of TEG in dehydrated gas";
		OpexSheet.Cells[iRow, 2].Text = "USgal/mmscf";
		// The three rows starting here hold fixed constants set as numeric Values in this method,
		// not read from a database and not written as formula text.
		OpexSheet.Cells[iRow, 3].Value = 0.2;
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_f_601", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Glycol inventory factor";
		OpexSheet.Cells[iRow, 2].Text = "bbl/mmscf/d";
		OpexSheet.Cells[iRow, 3].Value = 0.25;
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_602", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Vapourisation losses in amine regenerator";
		OpexSheet.Cells[iRow, 2].Text = "USGal/mmscf";
		OpexSheet.Cells[iRow, 3].Value = 0.5;
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_f_603", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "CO2 tax rate";
		OpexSheet.Cells[iRow, 2].Text = "";
		// The CO2 tax rate comes from the cost database, converted per tonne.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8008801, QUnitID.Weight_tonne).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_CO2TaxRate", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "CO2 tax applied";
		OpexSheet.Cells[iRow, 2].Text = "";

		bool bVal = true;
		// The stored value is truncated to int, so only values that truncate to 0 mark the CO2 tax
		// as not applied.
		if ((int)_dbCostReader.GetItem(8008901) == 0)
		{
			bVal = false;
		}

		OpexSheet.Cells[iRow, 3].Value = bVal;
		// _CO2TaxPaid is a boolean Value with no style applied, unlike most value cells.
		OpexSheet.AddCustomName("_CO2TaxPaid", OpexSheet.Cells[iRow, 3].ToString());

		// This header row and the units row under it define the columns of the personnel table:
		// annual cost in 3, days on in 4, days off in 5, percentage in 6 and labour rate in 7. The
		// personnel rows that follow fill only the columns they use.
		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Operating personnel";
		OpexSheet.Cells[iRow, 3].Text = "AnnualCost";
		OpexSheet.Cells[iRow, 4].Text = "DaysOn";
		OpexSheet.Cells[iRow, 5].Text = "DaysOff";
		OpexSheet.Cells[iRow, 6].Text = "Percentage";
		OpexSheet.Cells[iRow, 7].Text = "Labour Rate";

		iRow += 1;
		OpexSheet.Cells[iRow, 3].Text = "$/yr";
		OpexSheet.Cells[iRow, 4].Text = "Days";
		OpexSheet.Cells[iRow, 5].Text = "Days";
		OpexSheet.Cells[iRow, 6].Text = "Percentage";
		OpexSheet.Cells[iRow, 7].Text = "$/hr";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Expats";
		OpexSheet.Cells[iRow, 2].Text = "";
		// For each personnel category, the cost and percentage come from the cost database and the
		// days on and days off come from the technical database, converted to days.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8000301).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Expats_Rate", OpexSheet.Cells[iRow, 3].ToString());
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(27001401, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Expats_DaysOn", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(27001501, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Expats_DaysOff", OpexSheet.Cells[iRow, 5].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(8000501).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Expats_Percentage", OpexSheet.Cells[iRow, 6].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Management";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8000201).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Management_Rate", OpexSheet.Cells[iRow, 3].ToString());
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(27001201, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Management_DaysOn", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(27001301, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Management_DaysOff", OpexSheet.Cells[iRow, 5].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(8000401).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Management_Percentage", OpexSheet.Cells[iRow, 6].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Operating personnel";
		OpexSheet.Cells[iRow, 2].Text = "";
		// The operating personnel row leaves column 6 empty and instead fills the labour rate in
		// column 7.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8000101).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_OpPersonnel_Rate", OpexSheet.Cells[iRow, 3].ToString());
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(27001001, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
		OpexSheet.AddCustomName("_OpPersonnel_DaysOn", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(27001101, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
		OpexSheet.AddCustomName("_OpPersonnel_DaysOff", OpexSheet.Cells[iRow, 5].ToString());

		// The labour rate is read per hour and named _Labour_Rate, not tied to a category. It is
		// the only value in the labour rate column.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(8000701, QUnitID.Time_hour).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 7].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Labour_Rate", OpexSheet.Cells[iRow, 7].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Inspection & Maintenance";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "% of Equipment & Materials";
		OpexSheet.Cells[iRow, 2].Text = "";
		// The inspection percentage is read without a unit conversion and named _Inspection.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8000601).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Inspection", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Maint. hours per tonne";
		OpexSheet.Cells[iRow, 2].Text = "hrs";
		// Maintenance hours are read per tonne.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27001601, QUnitID.TimePerMass_hr_tonne).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_MaintHrPerTonne", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Multiphase meter operating cost";
		// The unit column here is the formula Curr, so it shows the reporting currency symbol from
		// the General section and not fixed text.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
		// The multiphase meter cost is read per year.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8009001, QUnitID.Time_year).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_MultiphaseMeterOpCost", OpexSheet.Cells[iRow, 3].ToString());

		// This header sets the material columns for the pipe rows: carbon steel in 3, exotic steel
		// in 4, GRP in 5 and HDPE in 6. Every pipe value under it must go into the column of its
		// material.
		iRow += 1;
		OpexSheet.Cells[iRow, 3].Text = "Carbon steel";
		OpexSheet.Cells[iRow, 4].Text = "Exotic steel";
		OpexSheet.Cells[iRow, 5].Text = "GRP";
		OpexSheet.Cells[iRow, 6].Text = "HDPE";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pipe Repair Frequency";
		OpexSheet.Cells[iRow, 2].Text = "yr";
		// The repair frequencies are set as numeric Values straight from the reader, not as
		// formula text. All four material columns get their own name.
		OpexSheet.Cells[iRow, 3].Value = _dbTechReader.GetItem(27001701, QUnitID.Time_year);
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_PLRepairFreq", OpexSheet.Cells[iRow, 3].ToString());

		OpexSheet.Cells[iRow, 4].Value = _dbTechReader.GetItem(27001704, QUnitID.Time_year);
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Exotic_PLRepairFreq", OpexSheet.Cells[iRow, 4].ToString());

		OpexSheet.Cells[iRow, 5].Value = _dbTechReader.GetItem(27001707, QUnitID.Time_year);
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
		OpexSheet.AddCustomName("_GRP_PLRepairFreq", OpexSheet.Cells[iRow, 5].ToString());

		OpexSheet.Cells[iRow, 6].Value = _dbTechReader.GetItem(27001710, QUnitID.Time_year);
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
		OpexSheet.AddCustomName("_HDPE_PLRepairFreq", OpexSheet.Cells[iRow, 6].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pipe Repair Rate";
		OpexSheet.Cells[iRow, 2].Text = "$/km/inch";
		// The repair rate has only a carbon steel column, converted per km.
		OpexSheet.Cells[iRow, 3].Value = _dbCostReader.GetItem(8000801, QUnitID.Length_km);
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_PLRepairRate", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pipe Pig Frequency";
		OpexSheet.Cells[iRow, 2].Text = "yr";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27001801, QUnitID.Time_year).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_PLPigFreq", OpexSheet.Cells[iRow, 3].ToString());

		// The pig frequency row fills the carbon steel, GRP and HDPE columns. The exotic steel
		// column stays empty and has no name.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(27001804, QUnitID.Time_year).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
		OpexSheet.AddCustomName("_GRP_PLPigFreq", OpexSheet.Cells[iRow, 5].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(27001807, QUnitID.Time_year).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
		OpexSheet.AddCustomName("_HDPE_PLPigFreq", OpexSheet.Cells[iRow, 6].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pipe Pig Rate";
		OpexSheet.Cells[iRow, 2].Text = "km/d";
		// The pig rate is read in km/day. The rows below add the daily cost, the analysis cost per
		// km, mobilisation days and the minimum crew days.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27001901, QUnitID.Speed_km_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_PLPigRate", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pipe Pig Cost per Day";
		OpexSheet.Cells[iRow, 2].Text = "/d";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8000901, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_PLPigCostPerDay", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pipe Pig Analysis Cost Rate";
		OpexSheet.Cells[iRow, 2].Text = "/km";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8001001, QUnitID.Length_km).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_PLPigAnalysis", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pipe Pig Mob / Demob";
		OpexSheet.Cells[iRow, 2].Text = "Days";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27002001, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_PLPigMobDemob", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pipe Pig Crew Min Days";
		OpexSheet.Cells[iRow, 2].Text = "Days";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27002101, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_PLPigMinCrewDays", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Consumables";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Fuel Gas";
		OpexSheet.Cells[iRow, 2].Text = "$/mmscf";
		// Each consumable cost is converted to the unit in its label: per MMscf of fuel gas, per
		// MWh of electricity and per bbl of diesel.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8001101, QUnitID.StdGasVolume_MMscf).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Fuel_Gas", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Electricity";
		OpexSheet.Cells[iRow, 2].Text = "$/MWhr";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8001201, QUnitID.Energy_MWh).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Electricity", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Diesel";
		OpexSheet.Cells[iRow, 2].Text = "$/bbl";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8001301, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Diesel", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		// The transportation header puts labour per km per man in column 3 and the consumables
		// percentage in column 4, for the Road, Rail and Air rows below.
		OpexSheet.Cells[iRow, 1].Text = "Transportation";
		OpexSheet.Cells[iRow, 3].Text = "Labour";
		OpexSheet.Cells[iRow, 4].Text = "Consumables";

		iRow += 1;
		OpexSheet.Cells[iRow, 3].Text = "/km/man";
		OpexSheet.Cells[iRow, 4].Text = "%";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Road";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8003001, QUnitID.Length_km).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		// The name covers three rows (Road, Rail, Air) in column 3, so formulas can pick a
		// transport method's rate by position. The rows below must stay in this order.
		OpexSheet.AddCustomName("_Transportation_Labour", OpexSheet.Cells[iRow, 3, iRow + 2, 3].ToString());
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8002701).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";
		// This covers the same three-row range as the labour rates, for the consumables
		// percentage.
		OpexSheet.AddCustomName("_Transportation_Percent", OpexSheet.Cells[iRow, 4, iRow + 2, 4].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Rail";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8003101, QUnitID.Length_km).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		// The Rail and Air rows have no names of their own. Formulas reach them only through the
		// two three-row ranges named on the Road row.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8002801).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Air";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8003201, QUnitID.Length_km).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8002901).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Vehicle lease";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Cars";
		// The vehicle lease costs are read without a unit conversion and each gets its own name.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8003301).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Cars", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Pick-ups / 4 - W.D.";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8003401).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Pick_ups", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Trucks";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8003501).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Trucks", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Messing";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Messing";
		OpexSheet.Cells[iRow, 2].Text = "$/manday";
		// Messing is read per man-day.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8003601, QUnitID.Manpower_manday).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Messing", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Insurance percent rates";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Percent of PF cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		// The insurance percentages are read as stored, one named cell for each cost area.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004201).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Ins_PctPF", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Percent of drilling cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004251).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Ins_PctDR", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Percent of Wellpad Group cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004301).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Ins_PctWG", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Percent of TF cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004401).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Ins_PctTF", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Percent of PL cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004501).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Ins_PctPL", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Percent of Infrastructure cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004601).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Ins_PctIF", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Percent of User defined cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004651).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_Ins_PctUDC", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Admin and Overheads";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Admin % of personnel cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		// The admin and overhead percentages follow the same pattern: one cost database item and
		// one name for each row.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004701).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_PctAdmin", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Warehousing % of personnel cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004801).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_PctAdminWarehousing", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Operations support % of direct costs";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004901).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_PctAdminCorporate", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Infrastructure % of personnel cost";
		OpexSheet.Cells[iRow, 2].Text = "%";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8005001).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_PctAdminInfrastructure", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Land rental per m2";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Rented";
		OpexSheet.Cells[iRow, 2].Text = "$/m2/yr";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8005101, QUnitID.Area_m2).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		// The land cost name spans the Rented, Purchased and None rows, in that order. The None
		// row holds a fixed 0.
		OpexSheet.AddCustomName("_LandCost", OpexSheet.Cells[iRow, 3, iRow + 2, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Purchased";
		OpexSheet.Cells[iRow, 2].Text = "$/m2";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8005201, QUnitID.Area_m2).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "None";
		OpexSheet.Cells[iRow, 2].Text = "$/m2";
		// The None land option is a fixed 0, so a formula that picks the third row of _LandCost
		// gets no land cost.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "0");
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";

		iRow += 1;
		// The tariffs header puts pipeline in column 3, processing in 4, storage in 5, marine,
		// road and rail transport in 6 to 8, and the plateau flow in 9. Only the NGL, LPG and
		// gasoline rows fill the plateau column.
		OpexSheet.Cells[iRow, 1].Text = "Tariffs";
		OpexSheet.Cells[iRow, 3].Text = "Pipeline";
		OpexSheet.Cells[iRow, 4].Text = "Processing";
		OpexSheet.Cells[iRow, 5].Text = "Storage";
		OpexSheet.Cells[iRow, 6].Text = "Transport - Marine";
		OpexSheet.Cells[iRow, 7].Text = "Transport - Road";
		OpexSheet.Cells[iRow, 8].Text = "Transport - Rail";
		OpexSheet.Cells[iRow, 9].Text = "Plateau";

		iRow += 1;
		OpexSheet.Cells[iRow, 9].Text = "Mbbl/d";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Oil";
		// Oil, NGL, LPG and gasoline tariffs are read per bbl, gas tariffs per Mscf, sulphur per
		// tonne, and the Other row without a unit conversion.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8005301, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOilPipeline", OpexSheet.Cells[iRow, 3].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8005401, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOilProcessing", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8005501, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOilStorage", OpexSheet.Cells[iRow, 5].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(8005601, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOilTransportMarine", OpexSheet.Cells[iRow, 6].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(8005701, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOilTransportRoad", OpexSheet.Cells[iRow, 7].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(8005801, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOilTransportRail", OpexSheet.Cells[iRow, 8].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gas";
		// The gas row fills only the pipeline, processing and storage columns. It has no transport
		// or plateau names.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8005901, QUnitID.StdGasVolume_Mscf).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasPipeline", OpexSheet.Cells[iRow, 3].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8006001, QUnitID.StdGasVolume_Mscf).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasProcessing", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8006101, QUnitID.StdGasVolume_Mscf).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasStorage", OpexSheet.Cells[iRow, 5].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Ngl";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8006201, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffNglPipeline", OpexSheet.Cells[iRow, 3].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8006301, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffNglProcessing", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8006401, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffNglStorage", OpexSheet.Cells[iRow, 5].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(8006501, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffNglTransportMarine", OpexSheet.Cells[iRow, 6].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(8006601, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffNglTransportRoad", OpexSheet.Cells[iRow, 7].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(8006701, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffNglTransportRail", OpexSheet.Cells[iRow, 8].ToString());

		// The NGL plateau cell starts as 0 so the name exists before the component loop. The
		// summed flow is written over it afterwards.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
		OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_Tariff_PlateauNGL", OpexSheet.Cells[iRow, 9].ToString());
		// The row is remembered so the plateau NGL flow can be written here after the component
		// loop has summed it.
		int iMainNGLRow = iRow;

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Lpg";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8006801, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffLpgPipeline", OpexSheet.Cells[iRow, 3].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8006901, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffLpgProcessing", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8007001, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffLpgStorage", OpexSheet.Cells[iRow, 5].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(8007101, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffLpgTransportMarine", OpexSheet.Cells[iRow, 6].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(8007201, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffLpgTransportRoad", OpexSheet.Cells[iRow, 7].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(8007301, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffLpgTransportRail", OpexSheet.Cells[iRow, 8].ToString());

		// The LPG plateau cell works like the NGL one: it starts as 0 and its row is kept in
		// iMainLPGRow for the later write.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
		OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_Tariff_PlateauLPG", OpexSheet.Cells[iRow, 9].ToString());
		int iMainLPGRow = iRow;

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gasoline";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8007401, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasolinePipeline", OpexSheet.Cells[iRow, 3].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8007501, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasolineProcessing", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8007601, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasolineStorage", OpexSheet.Cells[iRow, 5].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(8007701, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasolineTransportMarine", OpexSheet.Cells[iRow, 6].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(8007801, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasolineTransportRoad", OpexSheet.Cells[iRow, 7].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(8007901, QUnitID.Volume_bbl).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffGasolineTransportRail", OpexSheet.Cells[iRow, 8].ToString());

		// The gasoline plateau cell also starts as 0 and is overwritten through iMainGasolineRow
		// once the flows are summed.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
		OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_Tariff_PlateauGasoline", OpexSheet.Cells[iRow, 9].ToString());
		int iMainGasolineRow = iRow;

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Sulphur";
		// The sulphur row has only the road transport tariff, in column 7.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(8007911, QUnitID.Weight_tonne).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffSulphurTransportRoad", OpexSheet.Cells[iRow, 7].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Other";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8008001).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOtherPipeline", OpexSheet.Cells[iRow, 3].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(8008101).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOtherProcessing", OpexSheet.Cells[iRow, 4].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8008201).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOtherStorage", OpexSheet.Cells[iRow, 5].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(8008301).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOtherTransportMarine", OpexSheet.Cells[iRow, 6].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(8008401).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOtherTransportRoad", OpexSheet.Cells[iRow, 7].ToString());

		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(8008501).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_TariffOtherTransportRail", OpexSheet.Cells[iRow, 8].ToString());

		// Look for InjectionAndStorage within all components and determine the total StationPower
		bool bIgnoreOwnFuelGas = false;
		// StationPower collects emergency power in kW from wellpads, production facility power
		// generation, terminals and pipeline stations. It is written to _Con_EmerPwr after the
		// loop.
		double StationPower = 0;
		// These running totals start at zero, so a project with no matching components writes
		// zeros for each of them.
		double sulphurRemoverPlantQuantity_teday = 0;
		// The three plateau liquid flows are summed in Mbbl/day over every production facility.
		double plateauNGLFlowRate = 0;
		double plateauLPGFlowRate = 0;
		double plateauGasolineFlowRate = 0;
		// The chemical injection units found in the production facility utilities are collected
		// here and used later to add up each template chemical's dosage.
		List<ChemicalInjectionAndStorage> chemicalInjections = new List<ChemicalInjectionAndStorage>();
		foreach (QFieldDevComponent qComponent in _project.Components)
		{
			// Wellpads and production facilities are counted whether or not GhostedOpex is set.
			// Terminals and onshore pipelines below are only counted when it is false.
			if (qComponent.ComponentType == ComponentType.WellpadGroup)
			{
				// The ComponentType check decides which cast runs. Only Wellpad sub-components add
				// emergency power; other sub-component types are skipped through the as cast.
				WellpadGroup wellpadGroup = (WellpadGroup)qComponent;
				foreach (QFieldDevSubComponent subComponent in wellpadGroup.SubProject.SubComponents)
				{
					Wellpad wellpad = subComponent as Wellpad;
					if (wellpad != null)
					{
						QProperties wellpadEngineProperties = wellpad.Properties;
						// The wellpad emergency requirement is read in kW, which keeps
						// StationPower in one unit.
						StationPower += wellpadEngineProperties["Power_EmergencyRequirement"].ToDouble(QUnitID.Power_kW);
					}
				}
			}
			if (qComponent.ComponentType == ComponentType.ProductionFacility)
			{
				ProductionFacility pf = (ProductionFacility)qComponent;
				// A direct cast lets a null result through, and the next check handles it. A
				// facility without utilities adds no chemical injection unit.
				ProductionFacilityUtilities utilities = (ProductionFacilityUtilities)pf.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.PFUtilities);
				if (utilities != null)
				{
					ChemicalInjectionAndStorage chemInjection = utilities.ChemicalInjectionAndStorage;
					if (chemInjection != null)
					{
						chemicalInjections.Add(chemInjection);
					}
				}
				// The as cast gives null when there is no gas processing sub-component, and then
				// the fuel gas flag and the sulphur total are left as they are.
				GasProcessing gasProcessing = pf.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.GProc) as GasProcessing;
				if (gasProcessing != null)
				{
					// Once any gas processing unit has the NoExport product spec, own fuel gas is
					// ignored for the whole project. Later facilities cannot clear the flag.
					if ((bIgnoreOwnFuelGas == false) && (gasProcessing.GasProductSpec == GasProcessingConcepts.NoExport))
					{
						bIgnoreOwnFuelGas = true;
					}
					// The null-conditional chain adds 0 when there is no sulphur remover unit or
					// plant.
					sulphurRemoverPlantQuantity_teday += gasProcessing?.SulphurRemoverUnit()?.Plant?.Quantity_teday ?? 0;
				}

				QProperties engineProperties = pf.Properties;
				// The liquid flows are read from the facility's own properties whatever its
				// GhostedOpex setting. For example, two facilities with 3 and 5 Mbbl/d of NGL give
				// a plateau NGL of 8.
				plateauNGLFlowRate += engineProperties["LiquidNGLFlow"].ToDouble(QUnitID.VolumetricFlow_Mbbl_day);
				plateauLPGFlowRate += engineProperties["LiquidLPGFlow"].ToDouble(QUnitID.VolumetricFlow_Mbbl_day);
				plateauGasolineFlowRate += engineProperties["LiquidGasolineFlow"].ToDouble(QUnitID.VolumetricFlow_Mbbl_day);

				ProductionFacilityPowerGeneration pfPowerGenDetails = (ProductionFacilityPowerGeneration)pf.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.PFPowerGeneration);
				if (pfPowerGenDetails != null)
				{
					QProperties pfPowerGenEngProps = pfPowerGenDetails.Properties;
					// The facility's power generation emergency power is read in kW and added to
					// the total.
					StationPower += pfPowerGenEngProps["EmergencyPower"].ToDouble(QUnitID.Power_kW);
				}
			}
			if ((qComponent.ComponentType == ComponentType.Terminal) && (qComponent.GhostedOpex == false))
			{
				Terminal terminal = (Terminal)qComponent;
				TerminalPowerGeneration terminalPower = (TerminalPowerGeneration)terminal.GetSubComponent(Terminal.TerminalSubComponent.TPowerGeneration);
				if (terminalPower != null)
				{
					// This value is read in watts and divided by 1000, so it adds to the total in
					// kW like the other emergency power terms.
					double tEmergencyPower_kW = terminalPower.Properties["EmergencyPower"].ToDouble(QUnitID.Power_W);
					StationPower += tEmergencyPower_kW / 1000;
				}
			}
			// Pipelines are matched by type rather than by ComponentType, so any component that is
			// a PipelineOnshore contributes its stations.
			PipelineOnshore pipeline = qComponent as PipelineOnshore;
			if ((pipeline != null) && (qComponent.GhostedOpex == false))
			{
				// Each station's Power engine is read when it exists. A station without one adds
				// nothing.
				PipelineOnshoreStation[] stations = pipeline.GetStations();
				foreach (PipelineOnshoreStation station in stations)
				{
					IQTechnicalEngine power = station.Power;
					if (power != null)
					{
						// A station's emergency power is read in kW, matching the other terms in
						// StationPower.
						double emergencyPower = power.Properties["Emergency"].ToDouble(QUnitID.Power_kW);
						StationPower += emergencyPower;
					}
				}
			}
		}

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Consumables Usage";

		iRow += 1;
		// The Consumables Usage rows publish the totals from the component loop under _Con_ names,
		// together with the derived diesel requirements.
		OpexSheet.Cells[iRow, 1].Text = "Con_IgnoreOwnFuelGas";
		OpexSheet.Cells[iRow, 2].Text = "";

		// The cell holds 0 when own fuel gas is ignored and 1 otherwise, so formulas can use it as
		// a multiplier.
		if (bIgnoreOwnFuelGas)
		{
			OpexSheet.Cells[iRow, 3].Value = 0;
		}
		else
		{
			OpexSheet.Cells[iRow, 3].Value = 1;
		}

		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Con_IgnoreOwnFuelGas", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Con_EmerPwr";
		OpexSheet.Cells[iRow, 2].Text = "";
		// The summed emergency power is written as invariant formula text and named _Con_EmerPwr.
		// The emergency diesel formula below depends on it.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], StationPower.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Con_EmerPwr", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		// This row is remembered so later code can replace the placeholder 0 in the boost power
		// cell.
		_Consumables_StationPwr_Row = iRow;
		OpexSheet.Cells[iRow, 1].Text = "Con_BoostPwr";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "0");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_Con_BoostPwr", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Con_BoostRqd";
		OpexSheet.Cells[iRow, 2].Text = "";
		// This converts diesel engine power into daily diesel barrels. Power × 1000 × 86400 gives
		// energy per day. Dividing by the diesel calorific value, efficiency and density gives
		// volume, and 6.29 converts m3 to bbl.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "(_Con_BoostPwr*1000*24*3600*6.29)/(_f_431*_f_432*_f_433)");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
		OpexSheet.AddCustomName("_Con_BoostRqd", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Con_EmerRqd";
		OpexSheet.Cells[iRow, 2].Text = "";
		// This is the same diesel formula applied to emergency power. For example, a power of 100
		// with _f_431 at 43000, _f_432 at 0.35 and _f_433 at 840 gives
		// 100×1000×86400×6.29/(43000×0.35×840) ≈ 4299.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "(_Con_EmerPwr*1000*24*3600*6.29)/(_f_431*_f_432*_f_433)");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Con_EmerRqd", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "sulphurRemoverPlantQuantity_teday";
		OpexSheet.Cells[iRow, 2].Text = "";
		// This call passes the double directly, where other rows pass invariant culture text.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], sulphurRemoverPlantQuantity_teday);
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
		OpexSheet.AddCustomName("_sulphurRemoverPlantQuantity_teday", OpexSheet.Cells[iRow, 3].ToString());

		// The template's groups and systems decide which chemical records are built. A template
		// chemical that no facility uses still gets a record, with a dosage of 0.
		IReadOnlyList<ChemicalInjectionGroup> groups = ProductionFacilityUtilities.GetTemplateChemicalInjection().Groups;

		foreach (ChemicalInjectionGroup group in groups)
		{
			string sGroupNameVal = group.Name;
			// Each template group becomes one data record with the group's name and a list of
			// system records.
			ChemicalInjectionGroupData cigd = new ChemicalInjectionGroupData();
			cigd.Name = sGroupNameVal;

			List<ChemicalInjectionSystemData> systems = new List<ChemicalInjectionSystemData>();
			foreach (ChemicalInjectionSystem system in group.Systems)
			{
				ChemicalInjectionSystemData cisd = new ChemicalInjectionSystemData();
				// Each system record copies the template chemical's id, name and stream, then adds
				// the summed dosage and the unit cost.
				cisd.ID = system.ChemicalId;
				cisd.Name = system.Name;
				cisd.AppliesToStream = system.AppliesToStream;

				// Sum the dosage rate for this chemical across all ChemicalInjectionAndStorage instances 
				double dosageRate = 0.0;
				foreach (ChemicalInjectionAndStorage injection in chemicalInjections)
				{
					// Each collected injection unit is expected to contain every group and
					// chemical from the template. The result is used without a null check.
					ChemicalInjectionSystem injectionSystem = injection.GetGroup(group.GroupId).GetSystem(system.ChemicalId);
					// The dosages are added in ppm over every collected injection unit. For
					// example, two facilities at 10 and 15 ppm give 25.
					dosageRate += injectionSystem.DosageRate_ppm;
				}
				cisd.DosageRate_ppm = dosageRate;

				// The unit cost is read per kg but stored in the field named UnitRate_bbl.
				double unitRate = _dbCostReader.GetItem(system.OpexUnitCostId, QUnitID.Mass_kg);
				cisd.UnitRate_bbl = unitRate;
				systems.Add(cisd);
			}
			cigd.Systems = systems;

			// The group record is added to _chemicalInjectionData, a field that code outside this
			// method can read.
			_chemicalInjectionData.Add(cigd);
		}

		// The plateau flows are only known after the component loop, so they are written back into
		// the tariff rows remembered earlier.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iMainNGLRow, 9], plateauNGLFlowRate.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iMainLPGRow, 9], plateauLPGFlowRate.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iMainGasolineRow, 9], plateauGasolineFlowRate.ToString(System.Globalization.CultureInfo.InvariantCulture));

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Logistics and vehicles";

		iRow += 1;
		// The three Log_TransMethod rows hold fixed codes 1, 3 and 3 under their own names.
		OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodExpat";
		OpexSheet.Cells[iRow, 2].Text = "";
		// These transport method codes are fixed values, not read from the database.
		OpexSheet.Cells[iRow, 3].Value = 1;
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Log_TransMethodExpat", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodManage";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexSheet.Cells[iRow, 3].Value = 3;
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Log_TransMethodManage", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodOther";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexSheet.Cells[iRow, 3].Value = 3;
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Log_TransMethodOther", OpexSheet.Cells[iRow, 3].ToString());

		// The well counts start at zero and are filled by a second pass over the components.
		int iNoProdWells = 0;
		int iNoGIWells = 0;
		int iNoWIWells = 0;

		// This pass looks only at onshore drilling components. It is kept apart from the first
		// loop, which handles wellpads, facilities, terminals and pipelines.
		foreach (QFieldDevComponent qComponent in _project.Components)
		{
			if ((qComponent.ComponentType == ComponentType.DrillingOnshore) && (qComponent.GhostedOpex == false))
			{
				QProperties engineProperties = ((DrillingOnshore)qComponent).Properties;
				// Only drilling components with GhostedOpex false contribute to the well counts.
				iNoProdWells += engineProperties["ProductionWells"].ToInt();
				iNoGIWells += engineProperties["GIWells"].ToInt();
				iNoWIWells += engineProperties["WIWells"].ToInt();
			}
		}
		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Well Maintenance";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "WellM_TotalProd";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _profile.Properties["NumberProducingWells"].ToString(true));
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], iNoProdWells.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_WellM_TotalProd", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "WellM_TotalGI";
		OpexSheet.Cells[iRow, 2].Text = "";
		// The gas injection and water injection well totals are written as invariant text from the
		// drilling counts.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], iNoGIWells.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_WellM_TotalGI", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "WellM_TotalWI";
		OpexSheet.Cells[iRow, 2].Text = "";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], iNoWIWells.ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_WellM_TotalWI", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Rig Charter";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Rig Charter";
		OpexSheet.Cells[iRow, 2].Text = "$/day";
		// The rig charter rate is read per day.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(8004101, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
		OpexSheet.AddCustomName("_RigCharter", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Admin & Overheads";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Admin_LandCosts";
		OpexSheet.Cells[iRow, 2].Text = "";
		// _Admin_LandCosts is set to a fixed 1 in this method.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "1");
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Admin_LandCosts", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Well Maintenance";
		OpexSheet.Cells[iRow, 3].Text = "Workover Frequency";
		OpexSheet.Cells[iRow, 4].Text = "Well Duration per well";
		OpexSheet.Cells[iRow, 5].Text = "Material costs per well";

		iRow += 1;
		OpexSheet.Cells[iRow, 3].Text = "Years";
		OpexSheet.Cells[iRow, 4].Text = "days";
		OpexSheet.Cells[iRow, 5].Text = "$";

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Production";
		// Oil and gas fields read different technical and cost items for the production workover
		// row. Both branches register the same three names, so formulas work the same for either
		// product.
		if (_OilField)
		{
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27002201, QUnitID.Time_month).ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Freq_Prod", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(27002601, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Dur_Prod", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8003701).ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Mat_Prod", OpexSheet.Cells[iRow, 5].ToString());
		}
		else
		{
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27002301, QUnitID.Time_month).ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Freq_Prod", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(27002701, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Dur_Prod", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8003801).ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Mat_Prod", OpexSheet.Cells[iRow, 5].ToString());
		}

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Water Injection";
		// The water and gas injection workover rows do not depend on the main product and always
		// read their own items.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27002401, QUnitID.Time_month).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Freq_WI", OpexSheet.Cells[iRow, 3].ToString());
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(27002801, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Dur_WI", OpexSheet.Cells[iRow, 4].ToString());
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8003901).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Mat_WI", OpexSheet.Cells[iRow, 5].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gas Injection";
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(27002501, QUnitID.Time_month).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Freq_GI", OpexSheet.Cells[iRow, 3].ToString());
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(27002901, QUnitID.Time_day).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
		OpexSheet.AddCustomName("_Dur_GI", OpexSheet.Cells[iRow, 4].ToString());
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(8004001).ToString(System.Globalization.CultureInfo.InvariantCulture));
		OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
		OpexSheet.AddCustomName("_Mat_GI", OpexSheet.Cells[iRow, 5].ToString());

		// Skipping two rows leaves a blank row before the Profiles heading.
		iRow += 2;
		OpexSheet.Cells[iRow, 0].Text = "Profiles";
		OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

		iRow += 1;
		// _yearRow is one-based, one more than the zero-based year row index, so it can be used
		// directly in A1-style references.
		_yearRow = iRow + 1;
		OpexSheet.Cells[iRow, 1].Text = "Year";
		OpexSheet.Cells[iRow, 2].Text = "";

		for (int jj = 0; jj < _fieldLife; jj++)
		{
			// Years 1..fieldLife go in columns 6..fieldLife+5. Every profile row and named range
			// below uses the same span.
			OpexSheet.Cells[iRow, jj + 6].Value = (jj + 1);
		}
		// The Year name covers the year numbers. The pressure formulas below use it both to index
		// a year and to find the last year with MAX(Year).
		OpexSheet.AddCustomName("Year", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

		iRow += 1;
		// _rowOilProdProfile keeps the row of the oil profile for other code in this class.
		_rowOilProdProfile = iRow;
		OpexSheet.Cells[iRow, 1].Text = "Oil production profile";
		OpexSheet.Cells[iRow, 2].Text = "MMbbl/yr";
		double[] oilProdProf = (double[])_qFDL["OilProfile"].ToArray(QUnitID.Volumetric_MMbbl_day_Per_time_year);
		// Only the first fieldLife entries are written. A profile array shorter than the field
		// life would throw an index error.
		for (int jj = 0; jj < _fieldLife; jj++) //Total Array in database may exceed the specified field life requirement
		{
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, jj + 6], oilProdProf[jj].ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, jj + 6].StyleName = "LcNo2dp";
		}
		OpexSheet.AddCustomName("Oil_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
		OpexSheet.Cells[iRow, 2].Text = "Bcf/yr";
		// The gas profile is read in MMscf per year and written for each year of the field life.
		double[] gasProdProf = (double[])_qFDL["GasProfile"].ToArray(QUnitID.StdGasVolume_MMscf_Per_time_year);
		for (int jj = 0; jj < _fieldLife; jj++)
		{
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, jj + 6], gasProdProf[jj].ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, jj + 6].StyleName = "LcNo2dp";
		}
		OpexSheet.AddCustomName("Gas_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Water production profile";
		OpexSheet.Cells[iRow, 2].Text = "MMbbl/yr";
		// The produced water profile is read and written the same way as the oil profile.
		double[] waterProdProf = (double[])_qFDL["ProducedWaterProfile"].ToArray(QUnitID.Volumetric_MMbbl_day_Per_time_year);
		for (int jj = 0; jj < _fieldLife; jj++)
		{
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, jj + 6], waterProdProf[jj].ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, jj + 6].StyleName = "LcNo2dp";
		}
		OpexSheet.AddCustomName("Water_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Water injection profile";
		OpexSheet.Cells[iRow, 2].Text = "Mbbl/day";
		// The water injection rate is read in Mbbl/day and scaled to a yearly profile below.
		double peakWIRate = _qFDL["WaterInjectionRate"].ToDouble(QUnitID.VolumetricFlow_Mbbl_day);  //we need the modelled value
		double  plateauWIRate = 0.0;
		double peakOilRate = 0.0;
		// bMainProduct is true for an oil field. It decides both how the plateau injection rate is
		// scaled and whether the early years follow the oil profile.
		bool bMainProduct = _qFDL["MainProduct"].ToBoolean();
		if (bMainProduct)
		{
			peakOilRate = _qFDL["OilPeakRate"].ToDouble(QUnitID.Volumetric_Mbbl_day);
			double oilPlateauRate = _qFDL["OilProductionDesignRate"].ToDouble(QUnitID.VolumetricFlow_Mbbl_day);
			if (oilPlateauRate > 0)
			{
				// For oil fields, the injection rate is scaled by peak oil over design oil rate.
				// For example, 60 WI at a design of 100 and a peak of 80 gives 48. A design rate
				// of 0 or less gives no injection.
				plateauWIRate = peakOilRate * (peakWIRate / oilPlateauRate);
			}
			else
			{
				plateauWIRate = 0;
			}
		}
		else
		{
			// For a gas field the injection rate is used as it is, with no scaling by oil rates.
			plateauWIRate = peakWIRate;
		}
		int intOnStreamDays = _qFDL["OnstreamDays"].ToInt();
		// Mbbl/day × onstream days / 1000 gives MMbbl/yr. For example, 48 × 365 / 1000 = 17.52.
		double WIRateConverted = plateauWIRate * intOnStreamDays / 1000;//can't use _NumYears has to be intDays
		for (int jj = 0; jj < _fieldLife; jj++)
		{
			double WIRate = 1;
			// Before plateau on an oil field, injection follows the oil profile as a fraction of
			// the peak. From the plateau on, and for gas fields, the factor stays 1.
			if (bMainProduct && (jj < inYrsToP))
			{
				// The yearly oil is converted back to Mbbl/day and divided by the peak rate. For
				// example, 9.125 MMbbl/yr over 365 days is 25 Mbbl/d, which is 0.5 of a 50 Mbbl/d
				// peak. This relies on peakOilRate being non-zero.
				WIRate = oilProdProf[jj] / intOnStreamDays * 1000 / peakOilRate;	//How we normalise the WI to the Oil Profile
			}
			// Each year's value is the yearly plateau injection times that year's factor. For
			// example, 17.52 MMbbl/yr at a factor of 0.5 gives 8.76.
			double WIRateYr = WIRateConverted * WIRate;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, jj + 6], WIRateYr.ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, jj + 6].StyleName = "LcNo2dp";
		}
		OpexSheet.AddCustomName("Water_Injection_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Gas injection profile";
		OpexSheet.Cells[iRow, 2].Text = "Bcf/yr";
		double[] gasInjProf = (double[])_qFDL["GasProfile"].ToArray(QUnitID.StdGasVolume_MMscf_Per_time_year);
		for (int jj = 0; jj < _fieldLife; jj++)
		{
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, jj + 6], gasInjProf[jj].ToString(System.Globalization.CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, jj + 6].StyleName = "LcNo2dp";
		}
		OpexSheet.AddCustomName("Gas_Injection_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Value = "Years to max WI pressure";
		OpexSheet.Cells[iRow, 2].Text = "Years";
		// The reference has a relative column and an absolute row, so each filled copy points at
		// its own year's column in the Year row.
		string cell1 = string.Format("{0}${1}", _dataCol1s, _yearRow);
		string INDEXoilprofile = "INDEX(Year, 1, " + cell1 + ")";
		// Each year cell gives the year number if that year's oil equals the profile maximum,
		// otherwise 0. With a flat plateau, several years can be non-zero.
		string yearsline = "IF(INDEX(Oil_Production_Profile, 1, " + cell1 + ") = MAX(Oil_Production_Profile), " + INDEXoilprofile + ", 0)";
		// Only the first year cell gets the formula here. The fill below copies it across the
		// other years.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], yearsline);
		OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
		// This copies the first year's relative formula right across the remaining fieldLife-1
		// year columns.
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FarPoint.Win.Spread.FillDirection.Right);
		OpexSheet.AddCustomName("Years_toMax_WIPressure", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
		// Years to maximum WI pressure is the latest peak-oil year weighted 3/4 plus the field
		// life weighted 1/4, rounded down. For example, peak year 4 and a life of 20 give 3 + 5 =
		// 8.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], RalnoTo.Questor.QuestorShared.SpreadHelper.RoundDown("MAX(Years_toMax_WIPressure)*3/4+MAX(Year)/4", 0));
		// Total_Years_toMax_WIPressure is the turning point used by the pressure profile formula
		// below.
		OpexSheet.AddCustomName("Total_Years_toMax_WIPressure", OpexSheet.Cells[iRow, 3].ToString());

		OpexSheet.Cells[++iRow, 1].Value = "Starting WI pressure index";
		// The starting index of 70 and the decline factor of 0.02 are fixed named constants. The
		// pressure formula uses them by name.
		OpexSheet.Cells[iRow, 3].Value = 70;
		OpexSheet.Cells[iRow, 3].StyleName = "MainBackground";
		OpexSheet.AddCustomName("Starting_WIPressure_index", OpexSheet.Cells[iRow, 3].ToString());
		OpexSheet.Cells[++iRow, 1].Value = "Hyperbolic decline factor";
		OpexSheet.Cells[iRow, 3].Value = 0.02;
		OpexSheet.Cells[iRow, 3].StyleName = "MainBackground";
		OpexSheet.AddCustomName("Hyperbolic_decline_factor", OpexSheet.Cells[iRow, 3].ToString());

		iRow += 1;
		OpexSheet.Cells[iRow, 1].Text = "Water Injection pressure profile";
		// IF(iyear<=Total_Years_toMax_WIPressure,Starting_WIPressure_index+(100-Starting_WIPressure_index)*(iyear-1)/MAX((Total_Years_toMax_WIPressure-1),1),100*(1-Hyperbolic_decline_factor)^(iyear-Total_Years_toMax_WIPressure))
		string WIFormula = "IF(" + INDEXoilprofile + "<=Total_Years_toMax_WIPressure,Starting_WIPressure_index+(100-Starting_WIPressure_index)*(" + INDEXoilprofile + "-1)/MAX((Total_Years_toMax_WIPressure-1),1),100*(1-Hyperbolic_decline_factor)^(" + INDEXoilprofile + "-Total_Years_toMax_WIPressure))";
		// The pressure index rises linearly from the starting index to 100 up to the computed
		// year, then declines hyperbolically. With a start of 70 and a total of 8, year 1 is 70
		// and year 8 is 100. Year 10 is 100 × 0.98^2 ≈ 96. The MAX(...,1) avoids dividing by zero
		// when the total is 1.
		OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], RalnoTo.Questor.QuestorShared.SpreadHelper.Round(WIFormula, 0));
		OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
		// The filled copies move their relative column reference along with them, so each year
		// gets its own year number.
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FarPoint.Win.Spread.FillDirection.Right);
		OpexSheet.AddCustomName("WI_Pressure_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

		iRow += 1;
		// Before each component section the sheet is checked for at least this many spare rows,
		// since each section advances iRow by an amount not known here.
		int iRowSpread = 2500;
		CheckForEnoughRows(iRowSpread, ref iRow);
		// The component sections run in a fixed order: drilling, production facilities, wellpad
		// groups, terminals, onshore pipelines, infrastructure and user-defined components. Each
		// one starts on the row the previous one left in iRow.
		GetDrillingData(OpexSheet, ref iRow);
		CheckForEnoughRows(iRowSpread, ref iRow);
		GetProductionFacilityData(OpexSheet, ref iRow);
		CheckForEnoughRows(iRowSpread, ref iRow);
		GetWellpadGroupData(OpexSheet, ref iRow);
		CheckForEnoughRows(iRowSpread, ref iRow);
		GetTerminalFacilityData(OpexSheet, ref iRow);
		CheckForEnoughRows(iRowSpread, ref iRow);
		GetOnshorePipelineData(OpexSheet, ref iRow);
		CheckForEnoughRows(iRowSpread, ref iRow);
		GetInfrastructureData(OpexSheet, ref iRow);
		CheckForEnoughRows(iRowSpread, ref iRow);
		GetUserDefinedComponentData(OpexSheet, ref iRow);

		// The component counts are filled in by the Get...Data calls above, so this total must
		// come after them.
		_noComponents = _noWellpadGroups + _noPF + _noDrilling + _noTF + _noPipelines + _noStations + _noInfrastructure + _noUserdefinedcomponents;
		// SetComponentPresence runs after _noComponents is set and before the rows for the
		// calculation are sized.
		SetComponentPresence(ref iRow);

		// Resize rows based on activated components
		iRowSpread = (_noWellpadGroups * 50);
		iRowSpread = iRowSpread + (_noPF * 200);
		iRowSpread = iRowSpread + (_noDrilling * 25);
		iRowSpread = iRowSpread + (_noTF * 100);
		iRowSpread = iRowSpread + (_noPipelines * 25);
		iRowSpread = iRowSpread + (_noStations * 100);
		iRowSpread = iRowSpread + (_noInfrastructure * 25);
		iRowSpread = iRowSpread + (_noUserdefinedcomponents * 25);
		iRowSpread = iRowSpread + (1 * 1000);

		CheckForEnoughRows(2 * iRowSpread, ref iRow);
		// OpexCalculation builds formulas on the named cells and the section rows set above, so it
		// must come after all of them.
		OpexCalculation(OpexSheet, ref iRow);
		// Columns are sized after all content is written, so the widths take the final text into
		// account.
		SizeColumns(OpexSheet);

		// Hide titles for hidden cells
		OpexSheet.ColumnHeaderVisible = false;
		OpexSheet.RowHeaderVisible = false;

		// Hide grid lines
		FarPoint.Win.Spread.GridLine gridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
		OpexSheet.HorizontalGridLine = gridLine;
		OpexSheet.VerticalGridLine = gridLine;

		// Cells that need to be accessed by cost model
		OpexSheet.Cells[0, 0].Tag = _rowGrandStart;
		OpexSheet.Cells[2, 0].Tag = _rowOpexStart;
		OpexSheet.Cells[3, 0].Tag = _rowOPTotal;
		OpexSheet.Cells[4, 0].Tag = _rowIMTop;
		OpexSheet.Cells[5, 0].Tag = _rowIMTotal;
		OpexSheet.Cells[6, 0].Tag = _rowPTTotal;
		OpexSheet.Cells[7, 0].Tag = _rowPLTotal;
		OpexSheet.Cells[8, 0].Tag = _rowLCTotal;
		OpexSheet.Cells[9, 0].Tag = _rowSSTotal;
		OpexSheet.Cells[10, 0].Tag = _rowWCTotal;
		OpexSheet.Cells[11, 0].Tag = _rowINTotal;
		OpexSheet.Cells[12, 0].Tag = _rowDCTotal;
		OpexSheet.Cells[13, 0].Tag = _rowFPTotal;
		OpexSheet.Cells[14, 0].Tag = _rowTRTotal;
		OpexSheet.Cells[15, 0].Tag = _rowOCTotal;
		OpexSheet.Cells[16, 0].Tag = _rowGrandTotal;
		OpexSheet.Cells[17, 0].Tag = _rowLSTotal;
		OpexSheet.Cells[18, 0].Tag = _rowCO2Total;
		OpexSheet.Cells[19, 0].Tag = _rowCO2Emissions;
		// This Tag holds the field life itself rather than a row number.
		OpexSheet.Cells[20, 0].Tag = _fieldLife;
		// _yearRow is stored one-based, as it was set when the Year row was written.
		OpexSheet.Cells[21, 0].Tag = _yearRow;
		OpexSheet.Cells[22, 0].Tag = _rowPwR;
		OpexSheet.Cells[23, 0].Tag = _rowPnR;
		OpexSheet.Cells[24, 0].Tag = _rowPS;
		OpexSheet.Cells[25, 0].Tag = _OpsSupportRow;
		// This Tag stores the conversion column index set at the start.
		OpexSheet.Cells[26, 0].Tag = _colConversionn;

		// The component counts from the section builders are stored in rows 30 to 36 of column 0.
		OpexSheet.Cells[30, 0].Tag = _noWellpadGroups;
		OpexSheet.Cells[31, 0].Tag = _noPF;
		OpexSheet.Cells[32, 0].Tag = _noTF;
		OpexSheet.Cells[33, 0].Tag = _noInfrastructure;
		OpexSheet.Cells[34, 0].Tag = _noDrilling;
		OpexSheet.Cells[35, 0].Tag = _noPipelines;
		OpexSheet.Cells[36, 0].Tag = _noStations;

		//LUT for WB
		_opexSheet.Cells[2, 1].Tag = _rowOPStart;
		_opexSheet.Cells[3, 1].Tag = _rowOPWGPFStart;
		_opexSheet.Cells[4, 1].Tag = _rowOPTFStart;
		_opexSheet.Cells[5, 1].Tag = _rowOPPLStart;
		_opexSheet.Cells[6, 1].Tag = _rowOPUDStart;
		_opexSheet.Cells[7, 1].Tag = _rowIMStart;
		_opexSheet.Cells[8, 1].Tag = _rowLCStart;
		_opexSheet.Cells[9, 1].Tag = _rowLGStart;
		_opexSheet.Cells[10, 1].Tag = _rowCNStart;
		_opexSheet.Cells[11, 1].Tag = _rowWCStart;
		_opexSheet.Cells[12, 1].Tag = _rowINStart;
		_opexSheet.Cells[13, 1].Tag = _rowFPStart;
		_opexSheet.Cells[14, 1].Tag = _rowTRStart;
		_opexSheet.Cells[15, 1].Tag = _rowTRPStart;
		_opexSheet.Cells[16, 1].Tag = _rowTRRStart;
		_opexSheet.Cells[17, 1].Tag = _rowCO2Start;

		//Components
		_opexSheet.Cells[2, 2].Tag = _rowTarrifsPaid;
		_opexSheet.Cells[3, 2].Tag = _rowTarrifsReceived;
		_opexSheet.Cells[4, 2].Tag = _rowLeasesTotal;
	}

	#endregion
}
