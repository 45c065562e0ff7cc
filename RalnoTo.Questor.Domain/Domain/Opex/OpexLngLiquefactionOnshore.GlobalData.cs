/*
 * Builds the global-data block of the onshore LNG liquefaction opex sheet, then hands on to the
 * calculation that fills the rest. GetOpexData sizes the sheet from the field life, writes
 * labelled inputs from the field data, the profile and the database readers, and registers each
 * input cell under a custom name that later formulas use. It totals export rates and emergency
 * power over the project's onshore regas components, writes a flat yearly send-out profile, then
 * calls GetLNGFacilityData, SetComponentPresence and OpexCalculation in that order. Last, it
 * stores the row positions those calls leave in fields as tags on fixed cells.
 */
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using FarPoint.Win.Spread;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        /// <summary>
        /// Writes rows downwards from the caller's iRow and leaves iRow on the row after the last
        /// one written, including those written by the calls near the end. The ref on OpexSheet is
        /// never reassigned here. Sizing goes through the _opexSheet field while content goes
        /// through the OpexSheet parameter, so the whole-sheet style range and the conversion
        /// column only line up when both refer to the same sheet. _qFDL, _profile, _project and the
        /// database readers are used without null checks, so all must be set before the call.
        /// </summary>
        protected override void GetOpexData(ref SheetView OpexSheet, ref int iRow)
        {
            // The row limit is raised before the whole-sheet style at line 32, so that style
            // reaches all 3000 rows the calculation can fill.
            SetMaximumRow(3000);

            // Field life fixes the sheet width and the span of every per-year range, so it is read
            // before any cell is written. A field life of 0 or less still leaves the 20-column
            // floor and simply writes no year cells in the profile loops.
            _fieldLife = _qFDL["FieldLife"].ToInt();
            // Year i is written to column i + 6, and one more column after the last year becomes
            // the conversion column (line 864). The sheet needs fieldLife + 7 columns, with 20 as
            // the floor. A 25-year life gives 32 columns; a 10-year life keeps 20.
            if (_fieldLife + 6 + 1 > 20)
            {
                _opexSheet.ColumnCount = _fieldLife + 6 + 1;
            }
            else
            {
                _opexSheet.ColumnCount = 20;
            }

            // This style is applied before any content, so the cell styles set later override it
            // cell by cell.
            OpexSheet.Cells[0, 0, OpexSheet.RowCount-1, OpexSheet.ColumnCount-1].StyleName = "MainBackground";

            // The section header goes in column 0. Every input row below keeps one layout: label
            // in column 1, unit in column 2, value in column 3. Only the personnel, transport and
            // tariff tables and the Production row use columns 4 to 9, so the 20-column floor
            // always has room for them.
            OpexSheet.Cells[iRow, 0].Text = "General";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            // Iteration lets circular references between the cost formulas settle, with at most 10
            // recalculation passes. Without it, mutually dependent cells would not resolve.
            OpexSheet.Iteration = true;
            OpexSheet.MaximumIterations = 10;
            // Each block ends by moving iRow one row on, so every label lands on the next free
            // row. The caller's starting iRow decides where General sits, while the tags written
            // at the end always go to the same fixed cells in columns 0 to 2, whatever rows the
            // content occupies.
            iRow += 1;

            OpexSheet.Cells[iRow, 1].Text = "Project name";
            OpexSheet.Cells[iRow, 2].Text = "";
            string sNew = _qFDL["ProjectName"].ToString();
            // The project name goes in as plain text rather than through SetSpreadFormula, so
            // whatever characters it holds are shown as typed and never parsed as a formula.
            OpexSheet.Cells[iRow, 3].Text = sNew;
            // Formulas refer to cells by these custom names; line 760, for example, uses _f_431.
            // Renaming a name or dropping an AddCustomName breaks every formula that uses it.
            OpexSheet.AddCustomName("_Project_Name", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;


            OpexSheet.Cells[iRow, 1].Text = "Reporting currency";
            OpexSheet.Cells[iRow, 2].Text = "";
            string currSym;
            // The OffOn profile flag only chooses which reader supplies the currency symbol, Cost
            // when true and CostOnshore when false. Every other cost item in this method comes
            // from _dbCostReader whichever way the flag is set.
            if (_profile.Properties["OffOn"].ToBoolean())
            {
                currSym = JetDBReader.Cost.GetCurrencySymbol();
            }
            else
            {
                currSym = JetDBReader.CostOnshore.GetCurrencySymbol();
            }

            // The symbol is wrapped in double quotes so the formula evaluates to a text literal
            // rather than being parsed as a name.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "\"" + currSym + "\"");
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            // Curr is the only name registered before the Profiles block without a leading
            // underscore, so formulas must use it exactly as it is registered here.
            OpexSheet.AddCustomName("Curr", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Population centre to PF distance";
            OpexSheet.Cells[iRow, 2].Text = "km";
            var distanceToInfrastructure = _qFDL["DistanceToInfrastructure"].ToDouble(QUnitID.Kilometre);
            // InvariantCulture keeps a dot as the decimal separator in the formula text, whatever
            // the machine's locale is. The numeric SetSpreadFormula calls below rely on the same
            // rule.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], distanceToInfrastructure.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_PopCentreToPFDist", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Population centre to LNG distance";
            OpexSheet.Cells[iRow, 2].Text = "km";
            // The LNG distance is a fixed 15 km default, not taken from the project.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "15");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_PopCentreToLNGDist", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Field life";
            OpexSheet.Cells[iRow, 2].Text = "years";
            // Field life is read a second time from the same property, so the Field life cell
            // always shows the value that set the sheet width and the year ranges.
            _fieldLife = _qFDL["FieldLife"].ToInt(); 
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _fieldLife.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
            // _NumYears holds the same _fieldLife that fixes the Year and Gas_Production_Profile
            // ranges when they are built. Editing this cell later changes any formula that reads
            // _NumYears, but the ranges keep the column span they were given in code.
            OpexSheet.AddCustomName("_NumYears", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Onstream days";
            OpexSheet.Cells[iRow, 2].Text = "days";
            // These onstream days come from the field data and feed only the gas-led plateau rate
            // and the _OnstreamDays cell. The send-out profile further down reads the profile's
            // own OnstreamDays, so the two can differ when those properties disagree.
            int onstreamDays = _qFDL["OnstreamDays"].ToInt();
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], onstreamDays.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            // _OnstreamDays carries the field-data onstream days, the figure the gas-led plateau
            // rate below is scaled by.
            OpexSheet.AddCustomName("_OnstreamDays", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Plateau year";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The plateau year is counted from 1. With 2 years to plateau, the value is 3.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], (_qFDL["ActualYearsToPlateau"].ToInt() + 1).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            // _PlateauYear is 1-based like the Year row in the Profiles block, whose first cell
            // holds 1, so a formula can compare a year number with it directly. iRow is not moved
            // on yet; that happens once the plateau rate is known.
            OpexSheet.AddCustomName("_PlateauYear", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            // Both plateau rows below receive this single value, in Bscf/yr.
            double dPlateauRate = 0;
            if (_qFDL["MainProduct"].ToBoolean())
            {
                // Both branches produce Bscf/yr, so the rows below hold either result under the
                // same names whatever MainProduct says.
                double OilPlateauRate = _qFDL["OilPlateauRate"].ToDouble(QUnitID.MegaBarrelsPerYear);
                double dGOR = _qFDL["GorCalculated"].ToDouble(QUnitID.StandardCubicFeetPerBarrel);
                // For an oil-led field, the gas rate comes from the oil rate times the GOR. For
                // example, 10 MMbbl/yr * 1e6 * 5000 scf/bbl / 1e9 gives 50.
                dPlateauRate = OilPlateauRate * 1000000 * dGOR / 1000000000.0;
            }
            else
            {
                // For a gas-led field, a daily rate is scaled to the year. For example, 500
                // MMscf/d * 365 / 1000 gives 182.5 Bscf/yr.
                dPlateauRate = _qFDL["GasPlateauRate"].ToDouble(QUnitID.MillionStandardCubicFeetPerDay) * onstreamDays / 1000.0;
            }


            // Only now does iRow leave the plateau-year row, so the two plateau-rate rows follow
            // it with no gap.
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Plateau rate liquid";
            OpexSheet.Cells[iRow, 2].Text = "MMbbl/yr - now Bscf/yr";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], dPlateauRate.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            // An oil-led rate of 10 MMbbl/yr at 5000 scf/bbl gives 50, and both _PlateauRateLiq
            // and _PlateauRateGas then hold 50; a formula reading either name gets the same
            // gas-equivalent rate.
            OpexSheet.AddCustomName("_PlateauRateLiq", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Plateau rate gas";
            OpexSheet.Cells[iRow, 2].Text = "BScf/yr";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], dPlateauRate.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_PlateauRateGas", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Use expats";
            OpexSheet.Cells[iRow, 2].Text = "";
            var useExPats = false;
            // Only an item value of exactly -1 turns expats on; any other value leaves them off.
            if (_dbTechReader.GetItem(DataItem.T27003001_ON_ExpatTaxAbsorbedByContractor) == -1)
            {
                useExPats = true;
            }
            // The flag goes in as a boolean Value rather than as formula text, so formulas reading
            // _UseExPats see a boolean directly; the CO2 tax flag further down is written the same
            // way.
            OpexSheet.Cells[iRow, 3].Value = useExPats;
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
            OpexSheet.AddCustomName("_UseExPats", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "NHV of gas";
            OpexSheet.Cells[iRow, 2].Text = "MJ/sm3";
            // The fuel and diesel constants come from the global tech reader and are named _f_
            // plus a number. The diesel formulas in the Consumables Usage block refer to _f_431,
            // _f_432 and _f_433 by these names, so renaming any of them requires the same change
            // in those formula strings.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(DataItem.TGLOB618010_ON_GasWetNhv, QUnitID.MegaJoulePerStandardCubicMetre).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_421", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Average fuel efficiency expressed as a fraction";
            OpexSheet.Cells[iRow, 2].Text = "";
            // _f_422 is held as a fraction, not a percentage, so an efficiency of 35 percent is
            // entered as 0.35.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(DataItem.TGLOB617940_ON_AverageFuelEfficiency).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_422", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Net calorific value of diesel";
            OpexSheet.Cells[iRow, 2].Text = "KJ/kg";
            // _f_431, _f_432 and _f_433 are multiplied together as the divisor of the
            // _Con_BoostRqd and _Con_EmerRqd formulas. A zero in any one of them, for example
            // _f_432 = 0, makes the product 0 and leaves those two cells with a division error
            // rather than a number.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(DataItem.TGLOB618020_ON_NetCalorificValDiesel, QUnitID.KiloJoulePerKilogram).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_f_431", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Diesel fuel efficiency";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(DataItem.TGLOB617950_ON_DieselFuelEfficiency).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_f_432", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Diesel density";
            OpexSheet.Cells[iRow, 2].Text = "kg/m3";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(DataItem.TGLOB617960_ON_DieselDensity, QUnitID.KilogramPerCubicMetre).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_f_433", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "ON_DieselEngineNoDaysEmergencyPower";
            OpexSheet.Cells[iRow, 2].Text = "days";
            // _f_434 is named here, but neither per-day diesel formula in the Consumables Usage
            // block reads it.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(DataItem.TGLOB617970_ON_DieselEngineNoDaysEmergencyPower, QUnitID.Day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_f_434", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "BaseLoadReqPowerDemand";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(DataItem.TGLOB617980_ON_BaseLoadReqPowerDemand).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_600", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;
            
            OpexSheet.Cells[iRow, 1].Text = "Entrainment losses of TEG in dehydrated gas";
            OpexSheet.Cells[iRow, 2].Text = "USgal/mmscf";
            // The TEG loss is a fixed default, not read from a database, and the user can edit the
            // cell.
            OpexSheet.Cells[iRow, 3].Value = 0.2;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_f_601", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Glycol inventory factor";
            OpexSheet.Cells[iRow, 2].Text = "bbl/mmscf/d";
            // The glycol inventory factor is a fixed default the user can edit.
            OpexSheet.Cells[iRow, 3].Value = 0.25;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_602", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Vapourisation losses in amine regenerator";
            OpexSheet.Cells[iRow, 2].Text = "USGal/mmscf";
            // The amine vapourisation loss is a fixed default the user can edit.
            OpexSheet.Cells[iRow, 3].Value = 0.5;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_f_603", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "CO2 tax rate";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The CO2 rate is read in tonnes and kept apart from the applied flag on the next row,
            // so the rate and the on/off choice can be edited separately.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8008801_ON_CO2_Rate_TonnesCO2, QUnitID.Tonne).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_CO2TaxRate", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "CO2 tax applied";
            OpexSheet.Cells[iRow, 2].Text = "";
            var CO2TaxPaid = true;
            // The cast to int truncates, so any stored value between -1 and 1 counts as zero and
            // marks the tax as not applied.
            if ((int) _dbCostReader.GetItem(DataItem.C8008901_ON_CO2Tax_Applied) == 0)
            {
                CO2TaxPaid = false;
            }
            // No style is set on this cell, so it keeps the MainBackground style put on the whole
            // sheet at the start, unlike the _UseExPats flag, which is restyled LcNo.
            OpexSheet.Cells[iRow, 3].Value = CO2TaxPaid;
            OpexSheet.AddCustomName("_CO2TaxPaid", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            // The personnel table has two header rows, names then units, over columns 3 to 7. Each
            // staff row below fills only the cells that apply to it, and every filled cell is
            // named with the staff prefix and the column, for example _Expats_DaysOn.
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
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Expats";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The annual cost comes from the cost reader and the rotation days from the tech
            // reader; the $/yr heading above marks column 3 as a yearly amount for each staff
            // type.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8000301_ON_ExPatriate_Cost).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Expats_Rate", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(DataItem.T27001401_ON_ExPatrirateDayRate, QUnitID.Day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Expats_DaysOn", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(DataItem.T27001501_ON_ExPatriateDaysOff, QUnitID.Day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Expats_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            // The expat share starts at 0 percent.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_Expats_Percentage", OpexSheet.Cells[iRow, 6].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Management";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8000201_ON_Management_Cost).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Management_Rate", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(DataItem.T27001201_ON_Management_DaysOnSite, QUnitID.Day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Management_DaysOn", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(DataItem.T27001301_ON_Management_DaysOffSite, QUnitID.Day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Management_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            // The management share starts at 10 percent.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "10");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_Management_Percentage", OpexSheet.Cells[iRow, 6].ToString(), 0, 0);
            iRow = iRow + 1;



            // Operating personnel writes no Percentage cell in column 6, so no
            // _OpPersonnel_Percentage name exists; the expat and management rows are the only ones
            // with a share.
            OpexSheet.Cells[iRow, 1].Text = "Operating personnel";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8000101_ON_OperationsPersonnel_Cost).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_OpPersonnel_Rate", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(DataItem.T27001001_ON_OperationsPersonnel_DaysOnSite, QUnitID.Day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
            OpexSheet.AddCustomName("_OpPersonnel_DaysOn", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(DataItem.T27001101_ON_Operations_DaysOffSite, QUnitID.Day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("_OpPersonnel_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            // Only this row writes column 7, so _Labour_Rate is a single cell with no expat or
            // management counterpart. The rate is read per hour, matching the $/hr heading above.
            SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(DataItem.C8000701_ON_Operations_LabourRate, QUnitID.Hour).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Labour_Rate", OpexSheet.Cells[iRow, 7].ToString(), 0, 0);
            iRow = iRow + 1;
            
            // Header rows like this hold only a label in column 1 and no name, so adding or
            // removing one shifts the rows below without breaking any name, because each name is
            // registered against its cell as that cell is written.
            OpexSheet.Cells[iRow, 1].Text = "Inspection & Maintenance";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "% of Equipment & Materials";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The inspection value is a percentage of equipment and materials, read with no unit
            // argument and shown to two decimals, while the next row's hours per tonne is read
            // with the HoursPerTonne unit.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8000601_ON_Inspection_Maintenance_Percentage).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_Inspection", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Maint. hours per tonne";
            OpexSheet.Cells[iRow, 2].Text = "hrs";

            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.T27001601_ON_MaintenanceHoursPerTonne, QUnitID.HoursPerTonne).ToString(CultureInfo.InvariantCulture));

            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_MaintHrPerTonne", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Consumables";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Nitrogen";
            OpexSheet.Cells[iRow, 2].Text = "$/mmscf";
            // Each consumable rate is read in the unit passed to GetItem and named on its own row;
            // nitrogen, for example, is read per million standard cubic feet and named _Nitrogen.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8008601_ON_Consumables_NitrogenUnitRate, QUnitID.PerMillionStandardCubicFeet).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Nitrogen", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Fuel Gas";
            OpexSheet.Cells[iRow, 2].Text = "$/mmscf";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8001101_ON_FuelGas_Cost_Per_Unit, QUnitID.PerThousandStandardCubicFeet).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Fuel_Gas", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Electricity";
            OpexSheet.Cells[iRow, 2].Text = "$/MWhr";
            // Electricity is read per megawatt hour, matching the $/MWhr label.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8001201_ON_Electricity_Power_ValueMWHr, QUnitID.MegaWattHour).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Electricity", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Diesel";
            OpexSheet.Cells[iRow, 2].Text = "$/bbl";
            // Diesel is priced per barrel, the same unit in which the _Con_BoostRqd and
            // _Con_EmerRqd rows give the daily diesel need.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8001301_ON_Diesel_Power_ValueBbl, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Diesel", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Operation Chemicals Costs";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Others";
            OpexSheet.Cells[iRow, 2].Text = "bbl";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8002601_ON_LngOp_Chem_Other_UnitRate_Bbl).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Others_Chemicals", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            // The transport table has two header rows and then Road, Rail and Air rows, with the
            // labour cost per km per man in column 3 and the consumables percentage in column 4.
            OpexSheet.Cells[iRow, 1].Text = "Transportation";
            OpexSheet.Cells[iRow, 3].Text = "Labour";

            OpexSheet.Cells[iRow, 4].Text = "Consumables";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 3].Text = "/km/man";
            OpexSheet.Cells[iRow, 4].Text = "%";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Road";
            OpexSheet.Cells[iRow, 2].Text = "";
            // Road, Rail and Air unit costs are read with the Kilometre unit and shown to four
            // decimals, and their percentages to two.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8003001_ON_Transportation_Road_UnitCostManKm, QUnitID.Kilometre).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            // This name covers three rows of column 3: Road, Rail and Air, in that order. Those
            // rows must stay contiguous and in this sequence, because the name refers to them by
            // position.
            OpexSheet.AddCustomName("_Transportation_Labour", OpexSheet.Cells[iRow, 3, iRow + 2, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(DataItem.C8002701_ON_Transportation_PercentageMarine).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";
            // This name covers the same three rows in column 4, so the percentages keep the Road,
            // Rail, Air order.
            OpexSheet.AddCustomName("_Transportation_Percent", OpexSheet.Cells[iRow, 4, iRow + 2, 4].ToString(), 0, 0);
            iRow = iRow + 1;

            // Rail and Air get no names of their own; formulas reach them only by position through
            // the three-row _Transportation_Labour and _Transportation_Percent ranges started on
            // the Road row, Rail as the second entry and Air as the third.
            OpexSheet.Cells[iRow, 1].Text = "Rail";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8003101_ON_Rail_UnitCostManKm, QUnitID.Kilometre).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(DataItem.C8002801_ON_Cost_Rail_Percentage).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Air";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8003201_ON_Air_UnitCostManKm, QUnitID.Kilometre).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(DataItem.C8002901_ON_Cost_Air_Percentage).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";
            iRow = iRow + 1;

            // Tugs, Vehicle lease, Messing, Insurance and Admin each follow the same pattern: a
            // header row with only a label, then one named rate row per item.
            OpexSheet.Cells[iRow, 1].Text = "Tugs";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Tugs";
            OpexSheet.Cells[iRow, 2].Text = "$/tanker";
            // The tug cost is a rate per tanker, read with no unit argument.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8008701_ON_Tugs_UnitCostPerTanker).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Tugs", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Vehicle lease";
            iRow = iRow + 1;

            // Cars, pick-ups and trucks have no unit label in column 2, and each rate is read with
            // no unit argument and given its own name.
            OpexSheet.Cells[iRow, 1].Text = "Cars";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8003301_ON_Cars_UnitCostMonthly).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Cars", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Pick-ups / 4 - W.D.";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8003401_ON_Pickups_UnitCostMonth).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Pick_ups", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Trucks";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8003501_ON_Trucks_UnitCostPerDay).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Trucks", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Messing";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Messing";
            OpexSheet.Cells[iRow, 2].Text = "$/manday";
            // Messing is read per man-day, matching the $/manday label.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8003601_ON_Messing_UnitCostOnshore, QUnitID.ManDay).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Messing", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Insurance percent rates";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Percent of LNG cost";
            OpexSheet.Cells[iRow, 2].Text = "%";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8004631_ON_Ins_Percentage).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_Ins_PctLNG", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Admin and Overheads";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Admin % of personnel cost";
            OpexSheet.Cells[iRow, 2].Text = "%";
            // The three admin rates are percentages read with no unit argument, each named on its
            // own row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8004701_ON_Admin_PercentageOfPersonnelCost).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_PctAdmin", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Warehousing % of personnel cost";
            OpexSheet.Cells[iRow, 2].Text = "%";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8004801_ON_Admin_PercentageOfPersonnelCostWarehouse).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_PctAdminWarehousing", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Operations support % of direct costs";
            OpexSheet.Cells[iRow, 2].Text = "%";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8004901_ON_Admin_OpsSupportCorporate).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_PctAdminCorporate", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Land rental per m2";
            iRow = iRow + 1;

            // Rented is labelled per square metre per year and Purchased per square metre, both
            // read with the SquareMetre unit; None has no database item and is fixed at 0.
            OpexSheet.Cells[iRow, 1].Text = "Rented";
            OpexSheet.Cells[iRow, 2].Text = "$/m2/yr";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8005101_ON_Land_RentalPerSquareMeter, QUnitID.SquareMetre).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            // This name spans Rented, Purchased and None, in that order. Adding or moving a row
            // between them shifts what the range covers.
            OpexSheet.AddCustomName("_LandCost", OpexSheet.Cells[iRow, 3, iRow + 2, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Purchased";
            OpexSheet.Cells[iRow, 2].Text = "$/m2";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8005201_ON_Land_PricePerSquareMeter, QUnitID.SquareMetre).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "None";
            OpexSheet.Cells[iRow, 2].Text = "$/m2";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "0");
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            iRow = iRow + 1;

            // The tariff table puts product rows under column headings 3 to 9. Gas fills only
            // pipeline, processing and storage; Ngl, Lpg and Gasoline fill all seven columns;
            // Other stops before the Plateau column. Each filled cell is named _Tariff plus
            // product plus column kind, for example _TariffLpgTransportRoad, except the plateau
            // cells, which are named _Tariff_Plateau plus the product.
            OpexSheet.Cells[iRow, 1].Text = "Tariffs";
            OpexSheet.Cells[iRow, 3].Text = "Pipeline";
            OpexSheet.Cells[iRow, 4].Text = "Processing";
            OpexSheet.Cells[iRow, 5].Text = "Storage";
            OpexSheet.Cells[iRow, 6].Text = "Transport - Marine";
            OpexSheet.Cells[iRow, 7].Text = "Transport - Road";
            OpexSheet.Cells[iRow, 8].Text = "Transport - Rail";
            OpexSheet.Cells[iRow, 9].Text = "Plateau";
            iRow = iRow + 1;

            // Only the Plateau column carries a unit; its Ngl, Lpg and Gasoline cells receive the
            // regas export totals, which are summed in Mbbl/d.
            OpexSheet.Cells[iRow, 9].Text = "Mbbl/d";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Gas";
            // Gas tariffs are read per million standard cubic feet, while the Ngl, Lpg and
            // Gasoline rows read theirs per barrel.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8005901_ON_Transfer_GasPipelineTransportTariff, QUnitID.PerMillionStandardCubicFeet).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasPipeline", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(DataItem.C8006001_ON_Transfer_GasProcessTransportTariff, QUnitID.PerMillionStandardCubicFeet).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasProcessing", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(DataItem.C8006101_ON_Transfer_GasStorageTransportTariff, QUnitID.PerMillionStandardCubicFeet).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasStorage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Ngl";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8006201_ON_Transfer_NglPipelineTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglPipeline", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(DataItem.C8006301_ON_Transfer_NglProcessTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglProcessing", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(DataItem.C8006401_ON_Transfer_NglStorageTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglStorage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(DataItem.C8006501_ON_Transfer_NglMarineTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglTransportMarine", OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(DataItem.C8006601_ON_Transfer_NglRoadTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglTransportRoad", OpexSheet.Cells[iRow, 7].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(DataItem.C8006701_ON_Transfer_NglRailTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffNglTransportRail", OpexSheet.Cells[iRow, 8].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
            OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_Tariff_PlateauNGL", OpexSheet.Cells[iRow, 9].ToString(), 0, 0);
            // The row is remembered so the plateau cell can be filled at line 771. The NGL export
            // total is only known after the component loop.
            var row4OffProduction = iRow;
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Lpg";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8006801_ON_Transfer_LpgPipelineTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgPipeline", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(DataItem.C8006901_ON_Transfer_LpgProcessTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgProcessing", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(DataItem.C8007001_ON_Transfer_LpgStorageTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgStorage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(DataItem.C8007101_ON_Transfer_LpgMarineTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgTransportMarine", OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(DataItem.C8007201_ON_Transfer_LpgRoadTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgTransportRoad", OpexSheet.Cells[iRow, 7].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(DataItem.C8007301_ON_Transfer_LpgRailTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffLpgTransportRail", OpexSheet.Cells[iRow, 8].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
            OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_Tariff_PlateauLPG", OpexSheet.Cells[iRow, 9].ToString(), 0, 0);
            // This row is kept for the LPG plateau value, which is also written after the
            // component loop.
            var row5OffProduction = iRow;
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Gasoline";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8007401_ON_Transfer_GasolinePipelineTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolinePipeline", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(DataItem.C8007501_ON_Transfer_GasolineProcessTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineProcessing", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(DataItem.C8007601_ON_Transfer_GasolineStorageTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineStorage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(DataItem.C8007701_ON_Transfer_GasolineMarineTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineTransportMarine", OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(DataItem.C8007801_ON_Transfer_GasolineRoadTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineTransportRoad", OpexSheet.Cells[iRow, 7].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(DataItem.C8007901_ON_Transfer_GasolineRailTransportTariff, QUnitID.Barrel).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffGasolineTransportRail", OpexSheet.Cells[iRow, 8].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 9], "0");
            OpexSheet.Cells[iRow, 9].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_Tariff_PlateauGasoline", OpexSheet.Cells[iRow, 9].ToString(), 0, 0);
            // This row is kept for the gasoline plateau value, which is also written after the
            // component loop.
            var row6OffProduction = iRow;
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Other";
            // The Other row reads its tariffs with no unit argument, has no plateau cell and keeps
            // no row index, so nothing is written back to it after the regas loop.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.C8008001_ON_Transfer_OtherPipelineTransportTariff).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherPipeline", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(DataItem.C8008101_ON_Transfer_OtherProcessTransportTariff).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherProcessing", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(DataItem.C8008201_ON_Transfer_OtherStorageTransportTariff).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherStorage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(DataItem.C8008301_ON_Transfer_OtherMarineTransportTariff).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherTransportMarine", OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(DataItem.C8008401_ON_Transfer_OtherRoadTransportTariff).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 7].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherTransportRoad", OpexSheet.Cells[iRow, 7].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(DataItem.C8008501_ON_Transfer_OtherRailTransportTariff).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 8].StyleName = "EdNo4dp";
            OpexSheet.AddCustomName("_TariffOtherTransportRail", OpexSheet.Cells[iRow, 8].ToString(), 0, 0);

            // These usage flags and sizes are fixed for this plant type. They are still written to
            // named cells because the consumable formulas refer to the names.
            var useFuelGas = true;
            var useGasSweetening = false;
            var useGasDehy = false;
            var useCondDehy = false;
            var useMolSieve = false;
            double molSieveBedWeight = 0;

            double powerBalanceEmergencyPower = 0;
            double boostPower = 0;
            double dehyType = 0;
            double condDehyBedWeight = 0;
            // The three export totals are in Mbbl/d, matching the _Mbbld export-rate members they
            // sum.
            double productionNGLoffproduction = 0,
                productionLPGoffproduction = 0,
                productionGasolineroffproduction = 0;


            // Export rates and emergency power are summed over every onshore regas component. If
            // there are none, all totals stay zero.
            foreach (var component in _project.Components.OfType<LngRegasOnshore>())
            {
                IComponentLngRegasOnshore regas = component;
                // Rates add per product across components: two regas plants exporting 3 and 2
                // Mbbl/d of NGL give 5, which is written into the Ngl plateau cell once the loop
                // ends.
                productionNGLoffproduction = productionNGLoffproduction + regas.ExportRateNgl_Mbbld;
                productionLPGoffproduction = productionLPGoffproduction + regas.ExportRateLpg_Mbbld;
                productionGasolineroffproduction = productionGasolineroffproduction + regas.ExportRateGasoline_Mbbld;

                // Power is taken from the LngRegasOnshore itself, while the export rates above are
                // read through its IComponentLngRegasOnshore view; both refer to the same
                // component.
                var power = component.Power;
                // A component without a power object adds nothing to the emergency power total.
                if (power != null)
                {
                    QProperties properties = power.Properties;
                    // The MW value is summed as is. For example, 50 MW adds 50.
                    powerBalanceEmergencyPower = powerBalanceEmergencyPower +
                                                 properties["EmergencyPower"].ToDouble(QUnitID.MegaWatt);
                }
            }

            // This increment leaves the Other tariff row. The regas loop above writes no cells, so
            // the Consumables Usage header follows that row directly.
            iRow = iRow + 1;

            // Every Consumables Usage row uses column 3 only and is named with the text of its
            // column 1 label plus a leading underscore, for example Con_EmerPwr and _Con_EmerPwr.
            OpexSheet.Cells[iRow, 1].Text = "Consumables Usage";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_IgnoreFuelGas";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The cell holds the inverse of the flag: 0 when fuel gas is used and 1 when it is
            // ignored.
            if (useFuelGas)
            {
                // The 0 or 1 is stored as a Value, whereas the flags below go in as formula text
                // through SetSpreadFormula. With useFuelGas fixed true, _Con_IgnoreFuelGas is
                // always written as 0.
                OpexSheet.Cells[iRow, 3].Value = 0;
            }
            else
            {
                OpexSheet.Cells[iRow, 3].Value = 1;
            }
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_IgnoreFuelGas", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_GasSweet";
            OpexSheet.Cells[iRow, 2].Text = "";
            // bool.ToString gives "True" or "False", which the sheet reads as a boolean literal in
            // the formula.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], useGasSweetening.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_GasSweet", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_GasDehy";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], useGasDehy.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_GasDehy", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_CondDehy";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], useCondDehy.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_CondDehy", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_UseMolSieve";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], useMolSieve.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_UseMolSieve", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_MolSieveBedWeight";
            OpexSheet.Cells[iRow, 2].Text = "te";
            // molSieveBedWeight is fixed at 0, in line with the false mol sieve flag on the row
            // above.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], molSieveBedWeight.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdText";
            OpexSheet.AddCustomName("_Con_MolSieveBedWeight", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_EmerPwr";
            OpexSheet.Cells[iRow, 2].Text = "";
            // _Con_EmerPwr receives the summed regas emergency power in MW, 0 when the project has
            // no regas component with a power object; _Con_EmerRqd further down turns it into
            // diesel barrels per day.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], powerBalanceEmergencyPower.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_EmerPwr", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_BoostPwr";
            OpexSheet.Cells[iRow, 2].Text = "";
            // boostPower is fixed at 0, so _Con_BoostRqd works out to 0 until a user edits the
            // boost power cell.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], boostPower.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_BoostPwr", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_DehyType";
            OpexSheet.Cells[iRow, 2].Text = "";
            // The dehydration type and the condensate dehydration bed weight are both written as 0
            // from fixed locals.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], dehyType.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_DehyType", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Con_CondDehyBedWeight";
            OpexSheet.Cells[iRow, 2].Text = "";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], condDehyBedWeight.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_CondDehyBedWeight", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            // _Con_BoostRqd refers to _Con_BoostPwr and the _f_ names, all registered on rows
            // above, so every name the formula uses already exists when it is written.
            OpexSheet.Cells[iRow, 1].Text = "Con_BoostRqd";
            OpexSheet.Cells[iRow, 2].Text = "";
            // Power times 1000 * 24 * 3600 gives the energy per day, and 6.29 converts cubic
            // metres to barrels. Dividing by the diesel calorific value, efficiency and density
            // yields the diesel barrels needed per day.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "(_Con_BoostPwr*1000*24*3600*6.29)/(_f_431*_f_432*_f_433)");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_BoostRqd", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            // Through the formula below, _Con_EmerPwr = 1 with _f_431 = 43000, _f_432 = 0.35 and
            // _f_433 = 850 gives 1*1000*24*3600*6.29 = 543,456,000 divided by 43000*0.35*850 =
            // 12,792,500, about 42.5.
            OpexSheet.Cells[iRow, 1].Text = "Con_EmerRqd";
            OpexSheet.Cells[iRow, 2].Text = "";
            // This uses the same conversion as the boost row, applied to the summed emergency
            // power.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "(_Con_EmerPwr*1000*24*3600*6.29)/(_f_431*_f_432*_f_433)");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Con_EmerRqd", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            // These writes come after the component loop so the plateau cells hold the final
            // summed rates. Moving them earlier would write zeros.
            SetSpreadFormula(OpexSheet.Cells[row4OffProduction, 9], productionNGLoffproduction.ToString(CultureInfo.InvariantCulture));
            SetSpreadFormula(OpexSheet.Cells[row5OffProduction, 9], productionLPGoffproduction.ToString(CultureInfo.InvariantCulture));
            SetSpreadFormula(OpexSheet.Cells[row6OffProduction, 9], productionGasolineroffproduction.ToString(CultureInfo.InvariantCulture));

            // The plateau writes target the saved tariff rows, not iRow, so iRow only leaves the
            // Con_EmerRqd row here.
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Logistics and vehicles";
            iRow = iRow + 1;

            // The three Log_ rows follow the same naming rule as the consumables rows: the label
            // text with a leading underscore.
            OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodExpat";
            OpexSheet.Cells[iRow, 2].Text = "";
            // Each transport method cell starts at 3; the meaning of the code is defined by the
            // formulas that read it.
            OpexSheet.Cells[iRow, 3].Value = 3;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Log_TransMethodExpat", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodManage";
            OpexSheet.Cells[iRow, 2].Text = "";
            OpexSheet.Cells[iRow, 3].Value = 3;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Log_TransMethodManage", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Log_TransMethodOther";
            OpexSheet.Cells[iRow, 2].Text = "";
            OpexSheet.Cells[iRow, 3].Value = 3;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Log_TransMethodOther", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            // This Admin & Overheads block holds only the land-cost switch; the admin percentages
            // were written under the earlier Admin and Overheads header.
            OpexSheet.Cells[iRow, 1].Text = "Admin & Overheads";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Admin_LandCosts";
            OpexSheet.Cells[iRow, 2].Text = "";
            // Land costs are switched on by default with the value 1.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "1");
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Admin_LandCosts", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            iRow = iRow + 1;

            // The Production row holds three named values with no heading over columns 4 and 5: a
            // frequency read in years, a duration read in days and a cost from the cost reader.
            OpexSheet.Cells[iRow, 1].Text = "Production";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.T27002301_ON_Freq_Production, QUnitID.Year).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Freq_Prod", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(DataItem.T27002701_ON_Duration_Production, QUnitID.Day).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
            OpexSheet.AddCustomName("_Dur_Prod", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(DataItem.C8003801_ON_OperationsMaterialDecomissioncost).ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("_Mat_Prod", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            // The profile section starts after one blank row.
            iRow = iRow + 2;

            // The Profiles header sits in column 0 like General, with the Year row directly
            // beneath it.
            OpexSheet.Cells[iRow, 0].Text = "Profiles";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow = iRow + 1;

            // _yearRow points at the row after the Year header, which is the gas production
            // profile row.
            _yearRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Year";
            OpexSheet.Cells[iRow, 2].Text = "";

            // Years are numbered from 1 and placed from column 6 onwards. The Year range therefore
            // ends at column fieldLife + 5.
            for (int i = 0; i < _fieldLife; i++)
            {
                // Year cells are plain Values, not formula text, so 1, 2, 3 and so on are stored
                // as numbers.
                OpexSheet.Cells[iRow, i + 6].Value = (i + 1);
            }
            // With a 25-year life, years 1 to 25 fill columns 6 to 30 and the range ends at 25 + 5
            // = 30. With 10 years they fill columns 6 to 15, and columns 16 to 18 stay empty
            // before the conversion column at 19.
            OpexSheet.AddCustomName("Year", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
            OpexSheet.Cells[iRow, 2].Text = "Bcf/yr";
            // The array is only used for its length. Every entry is overwritten with the plant
            // send-out below, and it must hold at least _fieldLife entries for the loop at line
            // 851.
            double[]  dPro = (double[])_qFDL["GasProfile"].ToArray(QUnitID.StandardCubicFeet);
            int iOnDays = _profile.Properties["OnstreamDays"].ToInt();
            // Onstream days here come from the profile properties, not the field data. For
            // example, 500 MMscf/d * 350 days / 1000 gives 175 Bcf/yr in every year.
            double plantSendoutMMScfd = GetCombinedLngSendOutRate_MMscfd()*iOnDays/1000;
            for (int i = 0; i < dPro.Length; i++)
            {
                dPro[i] = plantSendoutMMScfd;
            }

            // Only the first _fieldLife entries are written; any further GasProfile entries are
            // ignored.
            for (int i = 0; i < _fieldLife; i++)
            {
                // Each year's value goes in as formula text in invariant form, so a send-out of
                // 175 becomes "175" in every year column.
                SetSpreadFormula(OpexSheet.Cells[iRow, i + 6], dPro[i].ToString(CultureInfo.InvariantCulture));
                OpexSheet.Cells[iRow, i + 6].StyleName = "LcNo2dp";
            }
            // Gas_Production_Profile spans the same columns as Year, so a formula can pair each
            // year with its gas volume by position.
            OpexSheet.AddCustomName("Gas_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            iRow = iRow + 1;

            // The LNG facility rows follow the profiles, and they set the counters used by the two
            // lines below.
            GetLNGFacilityData(OpexSheet, ref iRow);

            // _noComponents must be set before SetComponentPresence, which lays out rows per
            // component.
            _noComponents = _noLNG;
            SetComponentPresence(ref iRow);

            // The last column holds conversion values, referenced as an absolute column such as
            // "$AA$". It must be set before OpexCalculation builds formulas that use it.
            _colConversionn = _opexSheet.ColumnCount - 1;
            // With a 25-year life the sheet has 32 columns and the index is 31; the $ on each side
            // makes the column part of a reference absolute.
            _colConversions = "$" + GetColLetter(_colConversionn) + "$";

            // OpexCalculation sets the row-position fields stored in the tags below, so it has to
            // run first.
            OpexCalculation(OpexSheet, ref iRow);

            // SizeColumns runs after OpexCalculation, so whatever it measures includes the
            // calculation rows as well as the inputs.
            SizeColumns(OpexSheet);

            OpexSheet.ColumnHeaderVisible = false;
            OpexSheet.RowHeaderVisible = false;
            GridLine gl = new GridLine(GridLineType.None);
            OpexSheet.HorizontalGridLine = gl;
            OpexSheet.VerticalGridLine = gl;

            // Row positions are stored in the Tag of fixed cells in columns 0 to 2 so reporting
            // can find the totals later. Readers depend on these exact cell coordinates, so any
            // tag moved here must be moved there too.
            OpexSheet.Cells[0, 0].Tag = _rowGrandStart;
            // Column 0 tags sit at row 0, rows 2 to 26 and rows 32, 34 and 35; the other rows of
            // that column get no tag from this method.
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
            // Field life and the year row are tagged so readers can locate the year columns
            // without recounting.
            OpexSheet.Cells[20, 0].Tag = _fieldLife;
            OpexSheet.Cells[21, 0].Tag = _yearRow;
            // Apart from _fieldLife, _yearRow and _colConversionn, none of the tagged values is
            // assigned in this method; each holds what the calls above left in it.
            OpexSheet.Cells[22, 0].Tag = _rowPwR;
            OpexSheet.Cells[23, 0].Tag = _rowPnR;
            OpexSheet.Cells[24, 0].Tag = _rowPS;
            OpexSheet.Cells[25, 0].Tag = _OpsSupportRow;
            // The conversion column index is stored as a number; the letter form is held only in
            // _colConversions.
            OpexSheet.Cells[26, 0].Tag = _colConversionn;

            // The component counts sit in rows 32 to 35 of column 0, apart from the row totals
            // above.
            OpexSheet.Cells[32, 0].Tag = _noLNG;
            OpexSheet.Cells[34, 0].Tag = _noDrilling;
            OpexSheet.Cells[35, 0].Tag = _noPipelines;

            // Column 1 holds the start rows of each cost block, matched by position with the
            // totals in column 0.
            _opexSheet.Cells[2, 1].Tag = _rowOPStart;
            _opexSheet.Cells[3, 1].Tag = _rowOPWGPFStart;
            _opexSheet.Cells[4, 1].Tag = _rowOPLNGStart;
            _opexSheet.Cells[5, 1].Tag = _rowOPPLStart;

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

            // Column 2 holds the tariff and lease rows.
            _opexSheet.Cells[2, 2].Tag = _rowTarrifsPaid;
            _opexSheet.Cells[3, 2].Tag = _rowTarrifsReceived;
            _opexSheet.Cells[4, 2].Tag = _rowLeasesTotal;
        }
    }
}
