/*
 * Builds the "General" input block of an onshore LNG regasification operating-cost spreadsheet,
 * then its yearly profile rows, and finally records the sheet layout for later readers. One row
 * cursor, iRow, moves down the sheet. Each input row gets a label in column 1, a unit in column 2
 * and a value in column 3, and most value cells get a sheet name so later formulas can refer to
 * them by name. Values come from the field description (_qFDL), the technical and cost databases,
 * fixed literals, and totals summed over every LngRegasOnshore component in the project. After the
 * year and gas-profile rows, work passes to GetLNGFacilityData, SetComponentPresence and
 * OpexCalculation. The conversion column has to be fixed before OpexCalculation runs. Key row
 * indexes are then stored in the Tag of fixed cells in columns 0 to 2.
 */
using System;
using System.Globalization;
using System.Linq;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// LNG regasification onshore Operating Expenditures
    /// </summary>
    public sealed partial class OpexLngRegasOnshore : OpexBase
    {
        /// <summary>
        /// Get data from facility component
        /// </summary>
        /// <param name="OpexSheet">FP sheet</param>
        /// <param name="iRow">current row</param>
        protected override void GetOpexData(ref SheetView OpexSheet, ref int iRow)
        {
            // The row limit and the column count are both set before the background style is
            // applied, because that style range is taken from the sheet's RowCount and ColumnCount
            // at that moment. Cells added to the sheet later would not receive the base style.
            this.SetMaximumRow(3000);
            _fieldLife = _qFDL["FieldLife"].ToInt();
            // Columns 0 to 5 hold labels and values, there is one column per year from column 6
            // onward, and one trailing column is left for conversions. For example, a field life
            // of 30 gives 30+6+1 = 37 columns: years sit in columns 6–35 and column 36 is the
            // last. A field life of 10 gives only 17, which is not above 24, so the floor of 25
            // columns applies and column 24 is the last.
            if (_fieldLife + 6 + 1 > 24)
                _opexSheet.ColumnCount = _fieldLife + 6 + 1;
            else
                _opexSheet.ColumnCount = 25;

            // Every cell first gets the base "MainBackground" style. The specific style names set
            // on single cells afterwards replace it for those cells only, so this step must come
            // first.
            OpexSheet.Cells[0, 0, OpexSheet.RowCount - 1, OpexSheet.ColumnCount - 1].StyleName =
                "MainBackground";
            // iRow is the running row cursor, shared with the caller and the helper methods
            // through ref. Each block below advances it before writing, so a new block always
            // starts on a fresh row.
            OpexSheet.Cells[iRow, 0].Text = "General";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            // Turning on iterative calculation lets formulas that depend on each other settle over
            // repeated recalculation, with at most 10 passes, instead of being treated as a
            // circular-reference failure.
            OpexSheet.Iteration = true;
            OpexSheet.MaximumIterations = 10;

            iRow = iRow + 1;
            // Rows in this block share one layout: label in column 1, unit text in column 2, value
            // in column 3. Most rows also add a sheet name for the value cell, so later formulas
            // can use the name instead of a cell address.
            OpexSheet.Cells[iRow, 1].Text = "Project name";
            OpexSheet.Cells[iRow, 2].Text = "";
            string projname = _qFDL["ProjectName"].ToString();
            OpexSheet.Cells[iRow, 3].Text = projname;
            // The name is bound to whatever ToString() returns for the value cell. Every named
            // input below uses this same pattern.
            OpexSheet.AddCustomName("_Project_Name", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Reporting currency";
            OpexSheet.Cells[iRow, 2].Text = "";
            String sCurrency;
            // The profile's OffOn flag chooses the currency table: true takes the symbol from
            // JetDBReader.Cost, false takes it from JetDBReader.CostOnshore.
            if (_profile.Properties["OffOn"].ToBoolean())
            {
                sCurrency = JetDBReader.Cost.GetCurrencySymbol();
            }
            else
            {
                sCurrency = JetDBReader.CostOnshore.GetCurrencySymbol();
            }
            OpexSheet.Cells[iRow, 3].Text = sCurrency;
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";

            // This name has no leading underscore, unlike most names here, so any formula that
            // needs the currency must use "Curr" exactly.
            OpexSheet.AddCustomName("Curr", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Population centre to PF distance";
            OpexSheet.Cells[iRow, 2].Text = "km";
            // Numbers go in as formula text through SetSpreadFormula. Formatting with the
            // invariant culture keeps '.' as the decimal separator, so 12.5 km is written as
            // "12.5" even under a locale that would write "12,5".
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _qFDL["DistanceToInfrastructure"].ToDouble(QUnitID.kilometer).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_PopCentreToPFDist", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Population centre to LNG distance";
            OpexSheet.Cells[iRow, 2].Text = "km";
            // This distance is the fixed figure 15, written as formula text, and is not read from
            // the field description.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "15");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_PopCentreToLNGDist", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Field life";
            OpexSheet.Cells[iRow, 2].Text = "years";
            // This reads the same FieldLife property as at the top of the method. The year loops
            // and the named column ranges further down use this value.
            _fieldLife = _qFDL["FieldLife"].ToInt();
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _fieldLife.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
            OpexSheet.AddCustomName("_NumYears", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Onstream days";
            OpexSheet.Cells[iRow, 2].Text = "days";
            // Onstream days from the field description feed both this cell and the plateau-rate
            // calculation below.
            int iOnstreamDays = _qFDL["OnstreamDays"].ToInt();
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], iOnstreamDays.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_OnstreamDays", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Design factor";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The design factor is stored as a literal numeric Value rather than as formula text,
            // unlike most numeric rows in this block.
            OpexSheet.Cells[iRow, 3].Value = 1.1;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_DesignFactor", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Plateau year";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The stored plateau year is one more than ActualYearsToPlateau. For example, 2 years
            // to plateau gives plateau year 3.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             (_qFDL["ActualYearsToPlateau"].ToInt() + 1).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_PlateauYear", OpexSheet.Cells[iRow, 3].ToString());

            var PlateauRateLiq = 0.0;
            // When MainProduct is true, the oil branch scales oil rate × GOR × days down by 1e9.
            // Otherwise the gas plateau rate in MMscf/d is multiplied by onstream days and divided
            // by 1000. For example, 500 MMscf/d × 350 days / 1000 = 175.
            if (_qFDL["MainProduct"].ToBoolean())
            {
                double oilRate = _qFDL["OilPlateauRate"].ToDouble(QUnitID.barrelsPerDay);
                double gor = _qFDL["GorCalculated"].ToDouble(QUnitID.standardCubicFootPerStb);
                // For example, 10,000 bbl/d × GOR 1000 × 350 days / 1e9 gives 3.5. The
                // factors are applied exactly as written.
                PlateauRateLiq = oilRate * gor * iOnstreamDays/1000000000;
            }
            else
                PlateauRateLiq =
                    _qFDL["GasPlateauRate"].ToDouble(QUnitID.millionStandardCubicFootPerDay)*iOnstreamDays/1000;

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Plateau rate liquid";
            OpexSheet.Cells[iRow, 2].Text = "MMbbl/yr - now Bscf/yr";
            // The liquid and gas plateau rows are both written from PlateauRateLiq, so
            // _PlateauRateLiq and _PlateauRateGas start out holding the same number.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], PlateauRateLiq.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_PlateauRateLiq", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Plateau rate gas";
            OpexSheet.Cells[iRow, 2].Text = "BScf/yr";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], PlateauRateLiq.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_PlateauRateGas", OpexSheet.Cells[iRow, 3].ToString());

            //_f_311	Use expats	0/1		AW95                        
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Use expats";
            OpexSheet.Cells[iRow, 2].Text = "";
            bool UseExPats = false;
            // Because this is an exact floating-point comparison, only a stored value of exactly
            // -1.0 turns expats on. A value of 0, 1 or any other number leaves the flag false.
            if (_dbTechReader.GetItem(DataItem.T27003001_ON_ExpatTaxAbsorbedByContractor, QUnitID.none) == -1.0)
                UseExPats = true;
            // The Value is a bool, so the cell holds True or False rather than 1 or 0.
            OpexSheet.Cells[iRow, 3].Value = UseExPats;
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
            OpexSheet.AddCustomName("_UseExPats", OpexSheet.Cells[iRow, 3].ToString());

            //_f_421	NHV of gas (called _NHVOfGas in Emissions)	MJ/sm3		Disp3dp AW96                         
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "NHV of gas";
            OpexSheet.Cells[iRow, 2].Text = "MJ/sm3";
            // The fuel and power constants in the next rows come from the global technical store
            // (_dbTechGlobal). Each one is requested in the unit shown in its column-2 label and
            // written as invariant-culture formula text.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechGlobal.GetItem(DataItem.TGLOB618010_ON_GasWetNhv,
                                                   QUnitID.megajoulePerStandardCubicMetre).ToString(
                                                       CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_421", OpexSheet.Cells[iRow, 3].ToString());

            //_f_422	Average fuel efficiency expressed as a fraction	none		0.3 AW97                        
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Average fuel efficiency expressed as a fraction";
            OpexSheet.Cells[iRow, 2].Text = "";
            // This fraction and the microturbine fraction after it are divisors in the _f_521 and
            // _f_522 formulas. A zero in either cell makes the matching formula divide by zero.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechGlobal.GetItem(DataItem.TGLOB617940_ON_AverageFuelEfficiency, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_422", OpexSheet.Cells[iRow, 3].ToString());

            //_f_423	Average microturbine fuel efficiency expressed as a fraction	none		0.27 AW98                         
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Average microturbine fuel efficiency expressed as a fraction";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechGlobal.GetItem(DataItem.TGLOB617941_ON_AverageMicroturbineFuelEfficiency, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_423", OpexSheet.Cells[iRow, 3].ToString());

            //_f_431	Net calorific value of diesel	KJ/kg		45800                        
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Net calorific value of diesel";
            OpexSheet.Cells[iRow, 2].Text = "KJ/kg";
            // Net calorific value, diesel efficiency and diesel density together form the
            // denominator of _Con_BoostRqd and _Con_EmerRqd. A zero in any of them makes both
            // formulas divide by zero.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechGlobal.GetItem(DataItem.TGLOB618020_ON_NetCalorificValDiesel, QUnitID.kilojoulePerKilogram).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_f_431", OpexSheet.Cells[iRow, 3].ToString());

            //_f_432	Diesel fuel efficiency	none		AW100                         
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Diesel fuel efficiency";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechGlobal.GetItem(DataItem.TGLOB617950_ON_DieselFuelEfficiency, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_f_432", OpexSheet.Cells[iRow, 3].ToString());

            //_f_433	Diesel density	kg/m3		0.855                        
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Diesel density";
            OpexSheet.Cells[iRow, 2].Text = "kg/m3";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechGlobal.GetItem(DataItem.TGLOB617960_ON_DieselDensity, QUnitID.kilogramPerCubicMetre).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_f_433", OpexSheet.Cells[iRow, 3].ToString());

            //_f_434	ON_DieselEngineNoDaysEmergencyPower	days		3                        
            iRow = iRow + 1;
            // The label is the raw data-item name. The value is the number of emergency-power
            // days, requested in days.
            OpexSheet.Cells[iRow, 1].Text = "ON_DieselEngineNoDaysEmergencyPower";
            OpexSheet.Cells[iRow, 2].Text = "days";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechGlobal.GetItem(DataItem.TGLOB617970_ON_DieselEngineNoDaysEmergencyPower, QUnitID.day).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_f_434", OpexSheet.Cells[iRow, 3].ToString());

            //_f_521	Gas requirement for gas turbine	scf/h/MW		=3600/(_f_421*0.3048^3)/_f_422                        
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Gas requirement for gas turbine";
            OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
            // 0.3048³ converts a cubic metre figure to a cubic foot figure, and 3600 MJ equals one
            // MWh. So the formula gives scf of gas per MWh of fuel energy, then divides by
            // efficiency. For example, NHV 37 MJ/sm3 gives 37×0.0283168 ≈ 1.0477 MJ/scf,
            // 3600/1.0477 ≈ 3436, and at efficiency 0.3 the result is about 11453 scf/h/MW.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)/_f_422");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_521", OpexSheet.Cells[iRow, 3].ToString());

            //_f_522	Gas requirement for micro turbine	scf/h/MW		=3600/(_f_421*0.3048^3)/_f_423                        
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Gas requirement for micro turbine";
            OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
            // This is the same conversion as the gas-turbine row but divided by the microturbine
            // efficiency. With the 3436 scf/h/MW from that example and efficiency 0.27, the result
            // is about 12726.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)/_f_423");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_522", OpexSheet.Cells[iRow, 3].ToString());

            //_f_600	BaseLoadReqPowerDemand	0 to 1		1                     
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "BaseLoadReqPowerDemand";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The base-load power-demand factor is read from the global technical store with no
            // unit conversion (QUnitID.none).
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechGlobal.GetItem(DataItem.TGLOB617980_ON_BaseLoadReqPowerDemand, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_600", OpexSheet.Cells[iRow, 3].ToString());

            //_f_601	Entrainment losses of TEG in dehydrated gas	USgal/mmscf		0.2                        
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Entrainment losses of TEG in dehydrated gas";
            OpexSheet.Cells[iRow, 2].Text = "USgal/mmscf";
            // The TEG loss, glycol inventory and amine loss constants are fixed literals written
            // as Values, with no database lookup.
            OpexSheet.Cells[iRow, 3].Value = 0.2;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_f_601", OpexSheet.Cells[iRow, 3].ToString());

            //_f_602	Glycol inventory factor	bbl/mmscf/d		0.25                        
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Glycol inventory factor";
            OpexSheet.Cells[iRow, 2].Text = "bbl/mmscf/d";
            OpexSheet.Cells[iRow, 3].Value = 0.25;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_602", OpexSheet.Cells[iRow, 3].ToString());

            //_f_603	Vapourisation losses in amine regenerator	USGal/mmscf		0.5                         
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Vapourisation losses in amine regenerator";
            OpexSheet.Cells[iRow, 2].Text = "USGal/mmscf";
            OpexSheet.Cells[iRow, 3].Value = 0.5;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_603", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "CO2 tax rate";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The CO2 tax rate comes from the cost database, requested in dollars per tonne.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8008801_ON_CO2_Rate_TonnesCO2, QUnitID.dollarPerTonne).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_CO2TaxRate", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "CO2 tax applied";
            OpexSheet.Cells[iRow, 2].Text = "";
            bool CO2TaxPaid = true;
            // The item is cast to int before the test, so any value strictly between -1 and 1
            // truncates to 0 and turns the tax off. For example, 0.5 gives False, while 1 or 2
            // gives True.
            if ((int) _dbCostReader.GetItem(DataItem.C8008901_ON_CO2Tax_Applied, QUnitID.none) == 0)
                CO2TaxPaid = false;
            OpexSheet.Cells[iRow, 3].Value = CO2TaxPaid;
            OpexSheet.AddCustomName("_CO2TaxPaid", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            // These two header rows set the personnel table columns: 3 annual cost, 4 days on, 5
            // days off, 6 percentage, 7 labour rate. The three data rows below fill these same
            // columns.
            OpexSheet.Cells[iRow, 1].Text = "Operating personnel";
            OpexSheet.Cells[iRow, 3].Text = "AnnualCost";
            OpexSheet.Cells[iRow, 4].Text = "DaysOn";
            OpexSheet.Cells[iRow, 5].Text = "DaysOff";
            OpexSheet.Cells[iRow, 6].Text = "Percentage";
            OpexSheet.Cells[iRow, 7].Text = "Labour Rate";
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 3].Text = "$/yr";
            OpexSheet.Cells[iRow, 4].Text = "Days";
            OpexSheet.Cells[iRow, 5].Text = "Days";
            OpexSheet.Cells[iRow, 6].Text = "Percentage";
            OpexSheet.Cells[iRow, 7].Text = "$/hr";

            // Expats
            iRow = iRow + 1;
            // Each personnel row names its cells with a shared prefix (_Expats_, _Management_,
            // _OpPersonnel_) plus the column meaning, so formulas can address rate, days on and
            // days off by name.
            OpexSheet.Cells[iRow, 1].Text = "Expats";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8000301_ON_ExPatriate_Cost, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Expats_Rate", OpexSheet.Cells[iRow, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbTechReader.GetItem(DataItem.T27001401_ON_ExPatrirateDayRate, QUnitID.day).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Expats_DaysOn", OpexSheet.Cells[iRow, 4].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbTechReader.GetItem(DataItem.T27001501_ON_ExPatriateDaysOff, QUnitID.day).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Expats_DaysOff", OpexSheet.Cells[iRow, 5].ToString());
            // The percentage is a fixed literal on each row: 0 for expats and 10 for management.
            // The operating-personnel row has no percentage cell.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_Expats_Percentage", OpexSheet.Cells[iRow, 6].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Management";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8000201_ON_Management_Cost, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Management_Rate", OpexSheet.Cells[iRow, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbTechReader.GetItem(DataItem.T27001201_ON_Management_DaysOnSite, QUnitID.day).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Management_DaysOn", OpexSheet.Cells[iRow, 4].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbTechReader.GetItem(DataItem.T27001301_ON_Management_DaysOffSite, QUnitID.day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Management_DaysOff", OpexSheet.Cells[iRow, 5].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "10");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_Management_Percentage", OpexSheet.Cells[iRow, 6].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Operating personnel";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8000101_ON_OperationsPersonnel_Cost, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_OpPersonnel_Rate", OpexSheet.Cells[iRow, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbTechReader.GetItem(DataItem.T27001001_ON_OperationsPersonnel_DaysOnSite, QUnitID.day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
            OpexSheet.AddCustomName("_OpPersonnel_DaysOn", OpexSheet.Cells[iRow, 4].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbTechReader.GetItem(DataItem.T27001101_ON_Operations_DaysOffSite, QUnitID.day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("_OpPersonnel_DaysOff", OpexSheet.Cells[iRow, 5].ToString());
            // Only the operating-personnel row fills the labour-rate column. Its name,
            // _Labour_Rate, has no row prefix.
            SetSpreadFormula(OpexSheet.Cells[iRow, 7],
                             _dbCostReader.GetItem(DataItem.C8000701_ON_Operations_LabourRate, QUnitID.hour).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Labour_Rate", OpexSheet.Cells[iRow, 7].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Inspection & Maintenance";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "% of Equipment & Materials";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The inspection and maintenance percentage comes from the cost database. The
            // maintenance hours per tonne on the next row come from the technical database, in
            // hours per tonne.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8000601_ON_Inspection_Maintenance_Percentage, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_Inspection", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Maint. hours per tonne";
            OpexSheet.Cells[iRow, 2].Text = "hrs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechReader.GetItem(DataItem.T27001601_ON_MaintenanceHoursPerTonne, QUnitID.hoursPerTonne).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_MaintHrPerTonne", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Consumables";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Nitrogen";
            OpexSheet.Cells[iRow, 2].Text = "$/mmscf";
            // The consumable unit costs (nitrogen, fuel gas, electricity, diesel) are each
            // requested from the cost database in the unit shown in column 2.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8008601_ON_Consumables_NitrogenUnitRate, QUnitID.dollarPerMillionStandardCubicFoot).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Nitrogen", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Fuel Gas";
            OpexSheet.Cells[iRow, 2].Text = "$/mmscf";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8001101_ON_FuelGas_Cost_Per_Unit, QUnitID.dollarPerMillionStandardCubicFoot).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Fuel_Gas", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Electricity";
            OpexSheet.Cells[iRow, 2].Text = "$/MWhr";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8001201_ON_Electricity_Power_ValueMWHr, QUnitID.dollarPerMegaWattHour).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Electricity", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Diesel";
            OpexSheet.Cells[iRow, 2].Text = "$/bbl";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8001301_ON_Diesel_Power_ValueBbl, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Diesel", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Operation Chemicals Costs";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Others";
            OpexSheet.Cells[iRow, 2].Text = "bbl";
            // The "Others" chemical rate is read with no unit conversion, although its label reads
            // bbl.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8002601_ON_LngOp_Chem_Other_UnitRate_Bbl, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Others_Chemicals", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            // These two header rows describe the transport table: column 3 holds labour cost per
            // km per man, column 4 holds a consumables percentage.
            OpexSheet.Cells[iRow, 1].Text = "Transportation";
            OpexSheet.Cells[iRow, 3].Text = "Labour";
            OpexSheet.Cells[iRow, 4].Text = "Consumables";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 3].Text = "/km/man";
            OpexSheet.Cells[iRow, 4].Text = "%";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Road";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8003001_ON_Transportation_Road_UnitCostManKm, QUnitID.kilometer).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            // The name covers three cells, column 3 of the Road, Rail and Air rows in that order.
            // This is the same order as the 1/2/3 codes written later into the Log_TransMethod
            // cells.
            OpexSheet.AddCustomName("_Transportation_Labour", OpexSheet.Cells[iRow, 3, iRow + 2, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbCostReader.GetItem(DataItem.C8002701_ON_Transportation_PercentageMarine, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";
            // As with the labour range, this name spans the Road, Rail and Air percentage cells in
            // column 4.
            OpexSheet.AddCustomName("_Transportation_Percent", OpexSheet.Cells[iRow, 4, iRow + 2, 4].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Rail";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The Rail and Air rows get no names of their own. They are reached only through the
            // two three-row ranges registered on the Road row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8003101_ON_Rail_UnitCostManKm, QUnitID.kilometer).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbCostReader.GetItem(DataItem.C8002801_ON_Cost_Rail_Percentage, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Air";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8003201_ON_Air_UnitCostManKm, QUnitID.kilometer).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbCostReader.GetItem(DataItem.C8002901_ON_Cost_Air_Percentage, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Tugs";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Tugs";
            OpexSheet.Cells[iRow, 2].Text = "$/tanker";
            // The tug cost per tanker is read with no unit conversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8008701_ON_Tugs_UnitCostPerTanker, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Tugs", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Vehicle lease";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Cars";
            // The car, pick-up and truck lease costs are read with no unit conversion. Each is
            // stored under its own name in column 3.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8003301_ON_Cars_UnitCostMonthly, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Cars", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Pick-ups / 4 - W.D.";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8003401_ON_Pickups_UnitCostMonth, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Pick_ups", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Trucks";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8003501_ON_Trucks_UnitCostPerDay, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Trucks", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Messing";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Messing";
            OpexSheet.Cells[iRow, 2].Text = "$/manday";
            // The messing cost is requested in dollars per man-day.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8003601_ON_Messing_UnitCostOnshore, QUnitID.dollarPerManDay).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Messing", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Insurance percent rates";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Percent of LNG cost";
            OpexSheet.Cells[iRow, 2].Text = "%";
            // The insurance rate is a percentage of LNG cost, read with no unit conversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8004631_ON_Ins_Percentage, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_Ins_PctLNG", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Admin and Overheads";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Admin % of personnel cost";
            OpexSheet.Cells[iRow, 2].Text = "%";
            // The three admin percentages (personnel admin, warehousing and operations support)
            // each get their own name in column 3.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8004701_ON_Admin_PercentageOfPersonnelCost, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_PctAdmin", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Warehousing % of personnel cost";
            OpexSheet.Cells[iRow, 2].Text = "%";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8004801_ON_Admin_PercentageOfPersonnelCostWarehouse, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_PctAdminWarehousing", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Operations support % of direct costs";
            OpexSheet.Cells[iRow, 2].Text = "%";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8004901_ON_Admin_OpsSupportCorporate, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_PctAdminCorporate", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Land rental per m2";

            // first country values, then purchased, then none
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Rented";
            OpexSheet.Cells[iRow, 2].Text = "$/m2/yr";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8005101_ON_Land_RentalPerSquareMeter, QUnitID.dollarPerHectare).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            // _LandCost spans three rows of column 3 in the order Rented, Purchased, None. Only
            // the first row is named directly.
            OpexSheet.AddCustomName("_LandCost", OpexSheet.Cells[iRow, 3, iRow + 2, 3].ToString());

            // Now purchased
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Purchased";
            OpexSheet.Cells[iRow, 2].Text = "$/m2";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8005201_ON_Land_PricePerSquareMeter, QUnitID.dollarPerHectare).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";

            // Now none
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "None";
            OpexSheet.Cells[iRow, 2].Text = "$/m2";
            // The "None" land option is the constant 0, so selecting it contributes no land cost.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "0");
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";

            iRow = iRow + 1;
            // The tariff table uses columns 3–8 for pipeline, processing, storage and marine, road
            // and rail transport. Column 9 holds the plateau export rate in Mbbl/d, shown on the
            // next row.
            OpexSheet.Cells[iRow, 1].Text = "Tariffs";
            OpexSheet.Cells[iRow, 3].Text = "Pipeline";
            OpexSheet.Cells[iRow, 4].Text = "Processing";
            OpexSheet.Cells[iRow, 5].Text = "Storage";
            OpexSheet.Cells[iRow, 6].Text = "Transport - Marine";
            OpexSheet.Cells[iRow, 7].Text = "Transport - Road";
            OpexSheet.Cells[iRow, 8].Text = "Transport - Rail";
            OpexSheet.Cells[iRow, 9].Text = "Plateau";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 9].Text = "Mbbl/d";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Gas";
            // The Gas row fills only the pipeline, processing and storage columns, in dollars per
            // Mscf. The NGL, LPG and gasoline rows fill all six tariff columns in dollars per
            // barrel.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8005901_ON_Transfer_GasPipelineTransportTariff, QUnitID.dollarPerThousandStandardCubicFoot).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasPipeline", OpexSheet.Cells[iRow, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbCostReader.GetItem(DataItem.C8006001_ON_Transfer_GasProcessTransportTariff, QUnitID.dollarPerThousandStandardCubicFoot).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasProcessing", OpexSheet.Cells[iRow, 4].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbCostReader.GetItem(DataItem.C8006101_ON_Transfer_GasStorageTransportTariff, QUnitID.dollarPerThousandStandardCubicFoot).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasStorage", OpexSheet.Cells[iRow, 5].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Ngl";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8006201_ON_Transfer_NglPipelineTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglPipeline", OpexSheet.Cells[iRow, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbCostReader.GetItem(DataItem.C8006301_ON_Transfer_NglProcessTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglProcessing", OpexSheet.Cells[iRow, 4].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbCostReader.GetItem(DataItem.C8006401_ON_Transfer_NglStorageTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglStorage", OpexSheet.Cells[iRow, 5].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                             _dbCostReader.GetItem(DataItem.C8006501_ON_Transfer_NglMarineTransportTariff, QUnitID.dollarPerStockTankBarrel).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglTransportMarine", OpexSheet.Cells[iRow, 6].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 7],
                             _dbCostReader.GetItem(DataItem.C8006601_ON_Transfer_NglRoadTransportTariff, QUnitID.dollarPerStockTankBarrel).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglTransportRoad", OpexSheet.Cells[iRow, 7].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 8],
                             _dbCostReader.GetItem(DataItem.C8006701_ON_Transfer_NglRailTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglTransportRail", OpexSheet.Cells[iRow, 8].ToString());
            // The plateau cell is written as 0 here. It gets its real value only after the
            // facility loop has summed the export rates.
            SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
            OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_Tariff_PlateauNGL", OpexSheet.Cells[iRow, 9].ToString());
            // The row index is kept because column 9 of this row is rewritten later with the
            // summed NGL export rate. The LPG and gasoline rows keep their indexes for the same
            // reason.
            int rowPlateauNGL = iRow;

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Lpg";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8006801_ON_Transfer_LpgPipelineTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgPipeline", OpexSheet.Cells[iRow, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbCostReader.GetItem(DataItem.C8006901_ON_Transfer_LpgProcessTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgProcessing", OpexSheet.Cells[iRow, 4].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbCostReader.GetItem(DataItem.C8007001_ON_Transfer_LpgStorageTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgStorage", OpexSheet.Cells[iRow, 5].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                             _dbCostReader.GetItem(DataItem.C8007101_ON_Transfer_LpgMarineTransportTariff, QUnitID.dollarPerStockTankBarrel).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgTransportMarine", OpexSheet.Cells[iRow, 6].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 7],
                             _dbCostReader.GetItem(DataItem.C8007201_ON_Transfer_LpgRoadTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgTransportRoad", OpexSheet.Cells[iRow, 7].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 8],
                             _dbCostReader.GetItem(DataItem.C8007301_ON_Transfer_LpgRailTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgTransportRail", OpexSheet.Cells[iRow, 8].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
            OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_Tariff_PlateauLPG", OpexSheet.Cells[iRow, 9].ToString());
            int rowPlateauLPG = iRow;

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Gasoline";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8007401_ON_Transfer_GasolinePipelineTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString
                                 (CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolinePipeline", OpexSheet.Cells[iRow, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbCostReader.GetItem(DataItem.C8007501_ON_Transfer_GasolineProcessTransportTariff, QUnitID.dollarPerStockTankBarrel).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineProcessing", OpexSheet.Cells[iRow, 4].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbCostReader.GetItem(DataItem.C8007601_ON_Transfer_GasolineStorageTransportTariff, QUnitID.dollarPerStockTankBarrel).ToString
                                 (CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineStorage", OpexSheet.Cells[iRow, 5].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                             _dbCostReader.GetItem(DataItem.C8007701_ON_Transfer_GasolineMarineTransportTariff, QUnitID.dollarPerStockTankBarrel)
                                 .ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineTransportMarine", OpexSheet.Cells[iRow, 6].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 7],
                             _dbCostReader.GetItem(DataItem.C8007801_ON_Transfer_GasolineRoadTransportTariff, QUnitID.dollarPerStockTankBarrel).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineTransportRoad", OpexSheet.Cells[iRow, 7].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 8],
                             _dbCostReader.GetItem(DataItem.C8007901_ON_Transfer_GasolineRailTransportTariff, QUnitID.dollarPerStockTankBarrel).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineTransportRail", OpexSheet.Cells[iRow, 8].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
            OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_Tariff_PlateauGasoline", OpexSheet.Cells[iRow, 9].ToString());
            int rowPlateauGasoline = iRow;

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Other";
            // The "Other" tariffs are read with no unit conversion, and this row has no plateau
            // cell.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbCostReader.GetItem(DataItem.C8008001_ON_Transfer_OtherPipelineTransportTariff, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherPipeline", OpexSheet.Cells[iRow, 3].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbCostReader.GetItem(DataItem.C8008101_ON_Transfer_OtherProcessTransportTariff, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherProcessing", OpexSheet.Cells[iRow, 4].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbCostReader.GetItem(DataItem.C8008201_ON_Transfer_OtherStorageTransportTariff, QUnitID.none).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherStorage", OpexSheet.Cells[iRow, 5].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                             _dbCostReader.GetItem(DataItem.C8008301_ON_Transfer_OtherMarineTransportTariff, QUnitID.none).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherTransportMarine", OpexSheet.Cells[iRow, 6].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 7],
                             _dbCostReader.GetItem(DataItem.C8008401_ON_Transfer_OtherRoadTransportTariff, QUnitID.none).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherTransportRoad", OpexSheet.Cells[iRow, 7].ToString());
            SetSpreadFormula(OpexSheet.Cells[iRow, 8],
                             _dbCostReader.GetItem(DataItem.C8008501_ON_Transfer_OtherRailTransportTariff, QUnitID.none).
                                 ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherTransportRail", OpexSheet.Cells[iRow, 8].ToString());

            //Consumables
            bool IgnoreFuelGas = true;
            // In the code shown, these consumable flags and bed weights keep their initial values.
            // Only the emergency power and the three plateau export rates are derived from the
            // facilities.
            bool ConGasSweet = false;
            bool ConGasDehy = false;
            bool ConCondDehy = false;
            bool ConUseMolSieve = false;
            double Con_MolSieveBedWeight = 0.0;
            double ConEmerPower = 0.0;
            double ConBoostPower = 0.0;
            int ConDehyType = 0;
            double ConCondDehyBedWeight = 0.0;
            double ConNGLPlateauRateYear = 0.0;
            double ConLPGPlateauRateYear = 0.0;
            double ConGasolinePlateauRateYear = 0.0;

            // Each LngRegasOnshore component in the project adds its gasoline, LPG and NGL export
            // rates (Mbbl/d) to the running totals. With no such components, all four totals stay
            // 0.
            foreach (LngRegasOnshore facility in _project.Components.OfType<LngRegasOnshore>())
            {
                IComponentLngRegasOnshore lng = facility;
                ConGasolinePlateauRateYear += lng.ExportRateGasoline_Mbbld;
                ConLPGPlateauRateYear += lng.ExportRateLpg_Mbbld;
                ConNGLPlateauRateYear += lng.ExportRateNgl_Mbbld;
                LngRegasOnshorePower pwr = facility.Power;
                // Emergency power is added only for facilities that have a Power object. It is
                // converted from kW to MW, so two facilities with 1500 kW and 2500 kW give 4 MW.
                if (pwr != null)
                {
                    QProperties pwrprop = pwr.Properties;
                    ConEmerPower += (pwrprop["EmergencyPower"].ToDouble(QUnitID.kilowatt)/1000);
                }
            }


            // Start of Consumables
            //excl_cons_fuel_gas
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Consumables Usage";
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_IgnoreFuelGas";
            OpexSheet.Cells[iRow, 2].Text = "";

            // The flag is inverted when written. IgnoreFuelGas is true here, so the cell receives
            // 0.
            if (IgnoreFuelGas)
                OpexSheet.Cells[iRow, 3].Value = 0;
            else
                OpexSheet.Cells[iRow, 3].Value = 1;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_IgnoreFuelGas", OpexSheet.Cells[iRow, 3].ToString());

            //_f_902	Con_GasSweet		FALSE				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_GasSweet";
            OpexSheet.Cells[iRow, 2].Text = "";
            // bool.ToString yields "True" or "False", and that text is passed to SetSpreadFormula
            // as the cell's formula. The dehydration and mol-sieve flags below follow the same
            // pattern.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ConGasSweet.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_GasSweet", OpexSheet.Cells[iRow, 3].ToString());

            //_f_903	Con_GasDehy		FALSE				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_GasDehy";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ConGasDehy.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_GasDehy", OpexSheet.Cells[iRow, 3].ToString());

            //DEHY CHOICE
            //_f_904	Con_CondDehy		FALSE				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_CondDehy";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ConCondDehy.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_CondDehy", OpexSheet.Cells[iRow, 3].ToString());

            //_f_905	Con_UseMolSieve		FALSE				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_UseMolSieve";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ConUseMolSieve.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_UseMolSieve", OpexSheet.Cells[iRow, 3].ToString());

            //_f_906	Con_MolSieveBedWeight		te				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_MolSieveBedWeight";
            OpexSheet.Cells[iRow, 2].Text = "te";
            // The bed weight is written as the formula text "0", because the variable is still at
            // its initial value.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], Con_MolSieveBedWeight.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_MolSieveBedWeight", OpexSheet.Cells[iRow, 3].ToString());

            //_f_907	Con_EmerPwr	MW				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_EmerPwr";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The summed emergency power, in MW, becomes the input for the _Con_EmerRqd formula
            // below.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ConEmerPower.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_EmerPwr", OpexSheet.Cells[iRow, 3].ToString());

            //_f_908	Con_BoostPwr		0				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_BoostPwr";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ConBoostPower.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_BoostPwr", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_DehyType";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The dehydration type is written as the integer formula text, 0 as set above.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ConDehyType.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_DehyType", OpexSheet.Cells[iRow, 3].ToString());

            //_f_910	Con_CondDehyBedWeight	te				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_CondDehyBedWeight";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ConCondDehyBedWeight.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_CondDehyBedWeight", OpexSheet.Cells[iRow, 3].ToString());

            //_f_911	Con_BoostRqd	Barrels of diesel per day									=(_Con_BoostPwr*1000*24*3600*6.29)/(_f_431*_f_432*_f_433)
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_BoostRqd";
            OpexSheet.Cells[iRow, 2].Text = "";
            // MW×1000 gives kW; ×24×3600 gives kJ per day; dividing by NCV×efficiency×density
            // gives cubic metres of diesel; ×6.29 converts to barrels. Because _Con_BoostPwr is
            // written as 0, this evaluates to 0 unless that input cell is changed.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             "(_Con_BoostPwr*1000*24*3600*6.29)/(_f_431*_f_432*_f_433)");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_BoostRqd", OpexSheet.Cells[iRow, 3].ToString());

            //_f_912	Con_EmerRqd	Barrels of diesel per day							=(Con_EmerPwr*1000*24*3600*6.29)/(_f_431*_f_432*_f_433)
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Con_EmerRqd";
            OpexSheet.Cells[iRow, 2].Text = "";
            // Example: with 1 MW, NCV 45800 kJ/kg, efficiency 0.35 and density 855 kg/m3, the
            // result is 1×1000×86400×6.29 / (45800×0.35×855) = 543456000 / 13705650 ≈ 39.65
            // barrels of diesel per day.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "(_Con_EmerPwr*1000*24*3600*6.29)/(_f_431*_f_432*_f_433)");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_EmerRqd", OpexSheet.Cells[iRow, 3].ToString());

            // Set plateaux production rates
            SetSpreadFormula(OpexSheet.Cells[rowPlateauNGL, 9], ConNGLPlateauRateYear.ToString(CultureInfo.InvariantCulture));
            // These cells, written earlier as 0, are overwritten now that the facility loop has
            // produced the NGL, LPG and gasoline totals.
            SetSpreadFormula(OpexSheet.Cells[rowPlateauLPG, 9], ConLPGPlateauRateYear.ToString(CultureInfo.InvariantCulture));
            SetSpreadFormula(OpexSheet.Cells[rowPlateauGasoline, 9], ConGasolinePlateauRateYear.ToString(CultureInfo.InvariantCulture));

            // Logistics and Vehicles
            //_f_1001	Log_TransMethodExpat	Tick Box: 1 for road, 2 for rail, 3 for air				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Logistics and vehicles";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodExpat";
            OpexSheet.Cells[iRow, 2].Text = "";
            // All three transport-method cells start at 3, which matches the third (Air) row in
            // the _Transportation_Labour and _Transportation_Percent ranges.
            OpexSheet.Cells[iRow, 3].Value = 3;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Log_TransMethodExpat", OpexSheet.Cells[iRow, 3].ToString());

            //_f_1002	Log_TransMethodManage	Tick Box: 1 for road, 2 for rail, 3 for air				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodManage";
            OpexSheet.Cells[iRow, 2].Text = "";
            OpexSheet.Cells[iRow, 3].Value = 3;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Log_TransMethodManage", OpexSheet.Cells[iRow, 3].ToString());

            //_f_1003	Log_TransMethodOther	Tick Box: 1 for road, 2 for rail, 3 for air				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodOther";
            OpexSheet.Cells[iRow, 2].Text = "";
            OpexSheet.Cells[iRow, 3].Value = 3;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Log_TransMethodOther", OpexSheet.Cells[iRow, 3].ToString());

            // Admin and Overheads
            //_f_1101	Admin_LandCosts	Tick Box: 1 for land owned by company, 2 for rented		1				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Admin & Overheads";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Admin_LandCosts";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The land-cost setting is entered as formula text "1", while the transport-method
            // cells above are set through Value.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "1");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Admin_LandCosts", OpexSheet.Cells[iRow, 3].ToString());

            //Specials
            //_f_18N1	Freq_Prod	/day				
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Production";
            // This one row holds three named inputs side by side: frequency in column 3, duration
            // in column 4 and material cost in column 5.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3],
                             _dbTechReader.GetItem(DataItem.T27002301_ON_Freq_Production, QUnitID.divisor).ToString(
                                 CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Freq_Prod", OpexSheet.Cells[iRow, 3].ToString());

            //_f_18N2	Dur_Prod	day				
            SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                             _dbTechReader.GetItem(DataItem.T27002701_ON_Duration_Production, QUnitID.day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Dur_Prod", OpexSheet.Cells[iRow, 4].ToString());

            //_f_18N3	Mat_Prod	$/tonne				
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                             _dbCostReader.GetItem(DataItem.C8003801_ON_OperationsMaterialDecomissioncost, QUnitID.none).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Mat_Prod", OpexSheet.Cells[iRow, 5].ToString());

            // Add Profiles			
            iRow = iRow + 2;
            // The cursor moved by two before this header, which leaves one blank row between the
            // inputs and the profile section.
            OpexSheet.Cells[iRow, 0].Text = "Profiles";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            iRow = iRow + 1;
            // _yearRow is one more than the zero-based index of the Year row, which is that row's
            // 1-based position on the sheet.
            _yearRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Year";
            OpexSheet.Cells[iRow, 2].Text = "";

            // Years 1 to field life go in columns 6 to fieldLife+5. For example, a field life of
            // 20 fills columns 6–25, and the column count of 27 leaves column 26 as the trailing
            // column.
            for (int i = 0; i < _fieldLife; i++)
                OpexSheet.Cells[iRow, i + 6].Value = i + 1;

            // The "Year" name and the profile names below cover exactly the year columns, so their
            // width follows _fieldLife.
            OpexSheet.AddCustomName("Year", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
            OpexSheet.Cells[iRow, 2].Text = "Bcf/yr";
            // The array from GasProfile supplies only a length, because every element is replaced
            // below. It must hold at least _fieldLife entries for the write loop that follows.
            double[] GasProductionProfile = (double[]) _qFDL["GasProfile"].ToArray(QUnitID.millionStandardCubicFootPerYear);
            int OnstreamDays = _profile.Properties["OnstreamDays"].ToInt();
            // The combined send-out rate in MMscf/d is turned into a yearly figure using the
            // profile's onstream days. For example, 400 MMscf/d × 350 days / 1000 = 140 Bcf/yr.
            double CombinedGas = GetCombinedLngSendOutRate_MMscfd()*OnstreamDays/1000;

            // Every year gets the same combined send-out value, so the profile is flat over the
            // whole field life.
            for (int i = 0; i < GasProductionProfile.Length; i++)
                GasProductionProfile[i] = CombinedGas;

            for (int i = 0; i < _fieldLife; i++)
            {
                // Each yearly value is written as invariant-culture formula text and styled per
                // cell, one column per year starting at column 6.
                SetSpreadFormula(OpexSheet.Cells[iRow, i + 6],
                                 GasProductionProfile[i].ToString(CultureInfo.InvariantCulture));
                OpexSheet.Cells[iRow, i + 6].StyleName = "LcNo2dp";
            }

            OpexSheet.AddCustomName("Gas_Production_Profile",
                                    OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());

            iRow = iRow + 1;

            // iRow is passed by reference, so the cursor ends up wherever GetLNGFacilityData
            // leaves it, and SetComponentPresence continues from that point.
            GetLNGFacilityData(OpexSheet, ref iRow);

            // The component count is copied only after the facility rows have been written.
            _noComponents = _noLNG;

            // Now update profile for tariffs
            SetComponentPresence(ref iRow);

            //Very important to get this right at this stage - needed for conversion functions
            _colConversionn = _opexSheet.ColumnCount - 1;
            // The conversion column is the last column, made absolute on both sides with '$' and
            // used as "$letter$". Because the column count depends on field life, this letter
            // moves when the field life changes.
            _colConversions = "$" + GetColLetter(_colConversionn) + "$";

            // OpexCalculation runs only after the conversion column is set. SizeColumns follows,
            // so column widths are worked out after all rows exist.
            OpexCalculation(OpexSheet, ref iRow);
            SizeColumns(OpexSheet);

            // Row and column headers are hidden, and the next lines remove all grid lines.
            OpexSheet.ColumnHeaderVisible = false;
            OpexSheet.RowHeaderVisible = false;
            // One GridLine of type None is used for both the horizontal and the vertical grid
            // lines.
            GridLine grdLines = new GridLine(GridLineType.None);
            OpexSheet.HorizontalGridLine = grdLines;
            OpexSheet.VerticalGridLine = grdLines;

            // The Tag values in column 0 hold row indexes and counts. They are set after
            // OpexCalculation, so they capture the row fields as they stand at the end. Tags are
            // not shown in the cells, and any reader depends on each value staying at exactly this
            // cell position.
            OpexSheet.Cells[0, 0].Tag = _rowGrandStart;
            OpexSheet.Cells[2, 0].Tag = _rowOpexStart;
            OpexSheet.Cells[3, 0].Tag = _rowOPTotal;
            OpexSheet.Cells[4, 0].Tag = _rowIMTop;
            OpexSheet.Cells[5, 0].Tag = _rowIMTotal;
            OpexSheet.Cells[6, 0].Tag = _rowPTTotal;
            OpexSheet.Cells[7, 0].Tag = _rowPLTotal;
            OpexSheet.Cells[8, 0].Tag = _rowLCTotal;
            // There are no compression facilities in this model - these Tags are provided for continuity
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
            // Field life and the year-row position are stored next to the row indexes, so a reader
            // can find the year columns without recalculating them.
            OpexSheet.Cells[20, 0].Tag = _fieldLife;
            OpexSheet.Cells[21, 0].Tag = _yearRow;
            OpexSheet.Cells[22, 0].Tag = _rowPwR;
            OpexSheet.Cells[23, 0].Tag = _rowPnR;
            OpexSheet.Cells[24, 0].Tag = _rowPS;
            // There is no well completions row anymore
            OpexSheet.Cells[25, 0].Tag = _OpsSupportRow;
            // The conversion column index is stored as a number. The "$letter$" text form is not
            // stored in any Tag.
            OpexSheet.Cells[26, 0].Tag = _colConversionn;
            // Rows 27–31 and 33 of column 0 are not tagged here. The LNG, drilling and pipeline
            // counts sit at rows 32, 34 and 35.
            OpexSheet.Cells[32, 0].Tag = _noLNG;

            OpexSheet.Cells[34, 0].Tag = _noDrilling;

            OpexSheet.Cells[35, 0].Tag = _noPipelines;

            // Add new tags
            _opexSheet.Cells[2, 1].Tag = _rowOPStart;
            // The column-1 Tags hold the start rows of the sections, alongside the total rows held
            // in column 0.
            _opexSheet.Cells[4, 1].Tag = _rowOPLNGStart;
            _opexSheet.Cells[6, 1].Tag = _rowIMStart;
            _opexSheet.Cells[7, 1].Tag = _rowLCStart;
            _opexSheet.Cells[8, 1].Tag = _rowLGStart;
            _opexSheet.Cells[9, 1].Tag = _rowCNStart;
            _opexSheet.Cells[10, 1].Tag = _rowWCStart;
            _opexSheet.Cells[11, 1].Tag = _rowINStart;
            _opexSheet.Cells[12, 1].Tag = _rowFPStart;
            _opexSheet.Cells[13, 1].Tag = _rowTRStart;
            _opexSheet.Cells[14, 1].Tag = _rowTRPStart;
            _opexSheet.Cells[15, 1].Tag = _rowTRRStart;
            _opexSheet.Cells[16, 1].Tag = _rowCO2Start;

            // The column-2 Tags hold the rows for tariffs paid, tariffs received and the leases
            // total.
            _opexSheet.Cells[2, 2].Tag = _rowTarrifsPaid;
            _opexSheet.Cells[3, 2].Tag = _rowTarrifsReceived;
            _opexSheet.Cells[4, 2].Tag = _rowLeasesTotal;
        }
    }
}
