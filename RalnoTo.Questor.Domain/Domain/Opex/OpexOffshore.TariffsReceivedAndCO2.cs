/*
 * Builds two sections of the OPEX spreadsheet, tariffs received and CO2 emissions, by writing
 * labels, unit cells, editable inputs and formulas row by row into a FarPoint SheetView. Each
 * method advances the caller's row cursor through ref iRow and, at its end, stores the row after
 * the section in the Tag of the section's first row. Cells are tied together through workbook
 * names such as Tariff_Liquid_Conversion and CO2_GasConversion, and also through A1 references
 * built from 0-based row indexes plus one. Every input is registered as an OpexNode value under a
 * section node. Each section fills its year-one formulas in column 6 first and then copies them
 * right across the remaining field-life columns with FillRange.
 */
#region Imports

using System;
using System.Globalization;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;
#endregion
namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
    {
        /// <summary>
        /// Show the tariff received section.
        /// </summary>
        /// <param name="OpexSheet">The OPEX sheet</param>
        /// <param name="nodeParent">The parent node.</param>
        /// <param name="iRow">Current row, increased to next row on output.</param> 
        private void TariffsReceived(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Collects the A1 references of the oil and gas subtotal cells as a "+G21+G30"-style
            // expression, which then becomes the grand total formula.
            string strTariffRow = "";
            // Absolute column reference to column 3, the Yes/No checkbox column; each cost formula
            // appends a 1-based row number to it, so filling right keeps reading the same row's
            // checkbox.
            string strLockColumn = "$" + GetColLetter(3) + "$";

            //   StartRow gets stored in TAG value for use in the iRow increment
            iRow = iRow + 1;
            // Kept so the row after the finished section can be written into this row's Tag once
            // all rows are laid out.
            int StartRow = iRow;
            DefineColumnWidths(iRow, 7);

            //   Title and node
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "Tariffs received";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexNode nodeTariffs = OpexNode.Create(nodeParent, "Received", "Tariffs received");

            //   Insert years and row heights
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7.00F;
            InsertYears(ref iRow);

            //Tariffs received - Liquids profile inputs
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Liquids received profile";
            ShowHeaderText(iRow);
            QUnit ouOpexRate = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Rate).DefaultQUnit;
            // Factor for one unit of the default rate unit expressed in StbPerDay; it is written
            // to the conversion column and named so that formulas can refer to it.
            double dFieldUnitToLiqTariff = CoreUnitDatabase.Convert(QUnitCategoryID.Rate, ouOpexRate.ID, QUnitID.StbPerDay, 1);
            OpexSheet.Cells[iRow, 4].Text = ouOpexRate.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dFieldUnitToLiqTariff;
            OpexSheet.AddCustomName("Tariff_Liquid_Profile_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            double dValueL = 0;
            // Seeds every year cell with the literal 0, formatted with the invariant culture so
            // the formula text never picks up a locale decimal separator.
            for (int i = 0; i < _fieldLife; i++)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, i + 6], dValueL.ToString(CultureInfo.InvariantCulture));
                OpexSheet.Cells[iRow, i + 6].StyleName = "EdNo2dp";
            }
            // Names the year cells from column 6 to column _fieldLife + 5; for a 20-year field
            // that is columns 6 to 25 of this row.
            OpexSheet.AddCustomName("Tariffs_Received_Profile_Liquids", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeTariffs, "LiqPP", "Liquid received profile", QValueType.Double, iRow, 6, _fieldLife, ouOpexRate.Abbr);
            // Remembered so the oil transportation and processing formulas can point at this
            // profile row.
            int iRowTariffLiq = iRow;

            //Tariffs received - Gas profile inputs
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Gas received profile";
            ShowHeaderText(iRow);
            QUnit ouRange = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.FlowScalar).DefaultQUnit;
            double dFieldUnitToGasTariff = CoreUnitDatabase.Convert(QUnitCategoryID.FlowScalar, ouRange.ID, QUnitID.MmscfPerDay, 1);
            OpexSheet.Cells[iRow, 4].Text = ouRange.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dFieldUnitToGasTariff;
            OpexSheet.AddCustomName("Tariff_Gas_Profile_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            for (int i = 0; i < _fieldLife; i++)
            {
                // Reuses dValueL, which is still 0, so the gas profile also starts at zero in
                // every year.
                SetSpreadFormula(OpexSheet.Cells[iRow, i + 6], dValueL.ToString(CultureInfo.InvariantCulture));
                OpexSheet.Cells[iRow, i + 6].StyleName = "EdNo2dp";
            }
            OpexSheet.AddCustomName("Tariffs_Received_Profile_Gas", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeTariffs, "GasPP", "Gas received profile", QValueType.Double, iRow, 6, _fieldLife, ouRange.Abbr);
            // The gas tariff formulas read this row, and it is also the anchor for the final
            // FillRange.
            int iRowTariffGas = iRow;
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7.00F;



            // ----------------------------
            // 'Tariffs received' spread block
            QUnit ou_tariff_liq = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MonetaryPerVolumeFlowUnit)
                .DefaultQUnit;

            QUnit ou_tariff_gas = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MonetaryPerVolume)
                .DefaultQUnit;

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 5].Text = "Tariff rate";
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Oil / condensate --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Builds a text formula that joins the currency cell named Curr with the tariff unit
            // abbreviation, for example "USD/abbr", as the rate column heading.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + ou_tariff_liq.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Node to ensure common field hashtable contains a value for this user-input field
            OpexNode nodeOil = OpexNode.Create(nodeTariffs, "OilCond", "Oil / condensate");



            // Oil tariff conversion setting up
            const double convert_factor_Liq = 1;
            // Computes the same value as dFieldUnitToLiqTariff above; this copy is written into
            // each oil tariff row's conversion cell.
            double dFieldUnitToLiqTariffs = CoreUnitDatabase.Convert(QUnitCategoryID.Rate, ouOpexRate.ID, QUnitID.StbPerDay,
                convert_factor_Liq);


            //   Transportation 
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transportation";
            // Checkbox starts unticked, so the cost formula in column 6 returns 0 until the user
            // enables this tariff.
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeOil, "TransEnabled", "Transportation", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Default rate comes from a named cell and is divided by the liquid conversion, so the
            // displayed rate is in the field unit; the user can overwrite it.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Transportation_Received_Rate_Liquid/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeOil, "TransRate", "Transportation rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(ou_tariff_liq.Abbr));
            // Row-level conversion cell that the cost formula reads through the absolute column
            // reference $_colConversions.
            OpexSheet.Cells[iRow, _colConversionn].Value = dFieldUnitToLiqTariffs;
            // iRow is 0-based and formulas are 1-based, so each row reference adds one. With this
            // row at index 14 and the liquid profile at index 9, the formula reads
            // IF($D$15=false,0,1000000*<col>10*<col>15)*$<conv>15*Tariff_Liquid_Conversion, where
            // <col> and <conv> stand for the _dataCol1s, _dataColns and _colConversions letters.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + strLockColumn + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (iRowTariffLiq + 1) + "*" + _dataColns + (iRow + 1) + ")*$" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOil, "TransCost", "Transportation cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());

            //   Processing 
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeOil, "ProcEnabled", "Processing", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Processing_Received_Rate_Liquid/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeOil, "ProcRate", "Processing rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(ou_tariff_liq.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dFieldUnitToLiqTariffs;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + strLockColumn + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (iRowTariffLiq + 1) + "*" + _dataColns + (iRow + 1) + ")*$" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOil, "ProcCost", "Processing cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());

            //   Total of oil / condensate table
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total oil / condensate";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Column 5 shows the lifetime total, the sum of this row's year cells from column 6 to
            // column _fieldLife + 5.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // In 1-based terms this sums rows iRow-2 to iRow, which are the 0-based rows of the
            // header, transportation and processing. For a total at index 16 that is rows 14 to
            // 16. The header has nothing in column 6, and the sum is passed to SpreadHelper.Round
            // with -3 digits.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Adds this subtotal's 1-based reference, so the grand total picks it up without
            // knowing the row numbers.
            strTariffRow = strTariffRow + "+" + _dataCol1s + (iRow + 1);

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7.00F;



            // -----------------------
            // 'Gas tariff'

            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Gas --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + ou_tariff_gas.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Node to ensure common field hashtable contains a value for this user-input field
            OpexNode nodeGas = OpexNode.Create(nodeTariffs, "Gas", "Gas");


            // Gas tariff conversion setting up
            const double convert_factor_Gas = 1;
            // Gas counterpart of the liquid factor, expressed in MmscfPerDay and written into each
            // gas tariff row's conversion cell.
            double dFieldUnitToGasTariffs = CoreUnitDatabase.Convert(QUnitCategoryID.FlowScalar, ouRange.ID,
                QUnitID.MmscfPerDay, convert_factor_Gas);


            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transportation";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeGas, "TransEnabled", "Transportation", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Transportation_Received_Rate_Gas/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGas, "TransRate", "Transportation rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(ou_tariff_gas.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dFieldUnitToGasTariffs;
            // Same structure as the oil cost formula, but it reads the gas profile row and
            // Tariff_Gas_Conversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + strLockColumn + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (iRowTariffGas + 1) + "*" + _dataColns + (iRow + 1) + ")*$" + _colConversions + (iRow + 1) + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "TransCost", "Transportation cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());

            //   Processing 
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeGas, "ProcEnabled", "Processing", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Processing_Received_Rate_Gas/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGas, "ProcRate", "Processing rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(ou_tariff_gas.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dFieldUnitToGasTariffs;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + strLockColumn + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (iRowTariffGas + 1) + "*" + _dataColns + (iRow + 1) + ")*$" + _colConversions + (iRow + 1) + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "ProcCost", "Processing cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());

            //   Total of gas table
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total gas";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // After this, strTariffRow holds two terms, for example "+G17+G24". The leading plus
            // still parses as a formula.
            strTariffRow = strTariffRow + "+" + _dataCol1s + (iRow + 1);
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7.00F;



            //    Totals
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Total tariffs received";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Writes a literal 0 when no subtotal reference was collected; otherwise the collected
            // sum becomes the formula.
            if (strTariffRow.Length == 0)
            {
                OpexSheet.Cells[iRow, 6].Value = 0;
            }
            else
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strTariffRow);
            }
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies the column-6 formulas, starting at the row after the gas profile and going
            // down through the totals, into the next _fieldLife - 1 year columns. Relative
            // references then move to each year's column.
            OpexSheet.FillRange(iRowTariffGas + 1, 6, iRow - iRowTariffGas + 1, 1, _fieldLife - 1, FillDirection.Right);

            //End of the tariffs section. Save the end row in the beginning row's TAG.
            iRow = iRow + 1;
            // iRow already points past the section, so the Tag records where the next section
            // starts.
            OpexSheet.Cells[StartRow, 1].Tag = iRow;
        }

        /// <summary>
        /// Show the CO2 emissions section.
        /// </summary>
        /// <param name="OpexSheet">The OPEX sheet</param>
        /// <param name="nodeParent">The parent node.</param>
        /// <param name="iRow">Current row, increased to next row on output.</param> 
        private void CO2Emissions(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // All CO2 inputs and yearly results are registered under this node.
            OpexNode nodeCO2Emissions = OpexNode.Create(nodeParent, "CO2EmissionTaxes", "CO2 Emissions");

            //   Start row
            iRow = iRow + 1;
            int iStartRow = iRow;
            // Saved in a shared field so other code in the class can locate the start of the CO2
            // block.
            _rowCO2Start = iRow;
            DefineColumnWidths(iRow, 9);

            //   Title
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "CO2 Emissions";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexSheet.Cells[iRow, 2].Tag = 1;

            //   Headers
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7.00F;
            // Writes the year header and advances iRow by reference, so the spacer that follows
            // sits below the years.
            InsertYears(ref iRow);
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7.00F;
            QUnit quGasRange = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MonetaryPerVolume).DefaultQUnit;
            // The spacer row's conversion cell carries the gas conversion factor, which the
            // process-fluid and diesel formulas read through the name CO2_GasConversion.
            OpexSheet.Cells[iRow, _colConversionn].Value = _CO2GasConversionFactorToMMscf;
            OpexSheet.AddCustomName("CO2_GasConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            // Builds a sum expression over the per-topside emission names. With _noTopsides = 2 it
            // reads "0+T_CO2Emission_1+T_CO2Emission_2", and with none it is just "0".
            string sumOfTopsideEmissions = "0";
            for (int i = 1; i <= _noTopsides; i++)
            {
                sumOfTopsideEmissions = sumOfTopsideEmissions + "+T_CO2Emission_" + i;
            }

            // Emission 1 - Process fluids
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Value = "Process fluids";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = quGasRange.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Scales the topside total by this year's gas production relative to peak production,
            // with the IF guarding against a zero maximum. The value in the year header row of
            // this column is the column index into the profile. Example: peak 100, this year 50,
            // topside sum 10 gives 5, which is then divided by CO2_GasConversion and passed to
            // SpreadHelper.Round with 3 digits.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("IF(MAX(Gas_Production_Profile)=0,0,(" + sumOfTopsideEmissions + ")" 
                + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile)/CO2_GasConversion)", 3));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Emissions, "ProcessFluids", "Process fluids", QValueType.Double, iRow, 6, _fieldLife, quGasRange.Abbr + "/yr");
            OpexSheet.AddCustomName(CO2EmissionsProcessFluids, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            // Emission 2 - Fuel gas
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Value = "Fuel gas";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = quGasRange.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Reads this year's fuel gas value from the named profile, using the year header as
            // the index, and scales it by 1.1.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(FuelGas_Profile,1," + _dataCol1s + "$" + _yearRow + ")*1.1");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Emissions, "FuelGas", "Fuel gas", QValueType.Double, iRow, 6, _fieldLife, quGasRange.Abbr + "/yr");
            OpexSheet.AddCustomName(CO2EmissionsFuelGas, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            // Emission 3 - Diesel fuel
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Value = "Diesel fuel";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = quGasRange.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Converts this year's diesel profile value with the fixed factors shown, the named
            // gas conversion and ConversionFactorDW.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(DieselFuel_Profile,1," + 
                _dataCol1s + "$" + _yearRow + ")*61281.0/1e6/CO2_GasConversion*ConversionFactorDW");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Emissions, "DieselFuel", "Diesel fuel", QValueType.Double, iRow, 6, _fieldLife, quGasRange.Abbr + "/yr");
            OpexSheet.AddCustomName(CO2EmissionsDieselFuel, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            // Emission 4 - Flare load
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Value = "Flare load";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = quGasRange.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Same pattern as fuel gas, but over the flare profile and without the $ row lock on
            // the year row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(FlareGas_Profile,1," + _dataCol1s + _yearRow + ")*1.1");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Emissions, "FlareLoad", "Flare load", QValueType.Double, iRow, 6, _fieldLife, quGasRange.Abbr + "/yr");
            OpexSheet.AddCustomName(CO2EmissionsFlareLoad, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            // User emission 1
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            // The label is written as a quoted string formula. The user can rename the source, and
            // its node is registered as a Literal value.
            SetSpreadFormula(OpexSheet.Cells[iRow, 1], "\"Other CO2 emissions source 1\"");
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, 1].StyleName = "EdH1";
            OpexSheet.Cells[iRow, 2].StyleName = "EdH2";
            OpexSheet.Cells[iRow, 3].StyleName = "EdH3";
            // The merged label cell spans columns 1 to 3, and only column 1 is registered and
            // named.
            OpexNode.CreateValue(OpexSheet, nodeCO2Emissions, "OtherSource1", "Other source 1 name", QValueType.Literal, iRow, 1);
            OpexSheet.AddCustomName(CO2EmissionsSource1Name, OpexSheet.Cells[iRow, 1].ToString(), 0, 0);
            
            OpexSheet.Cells[iRow, 4].Value = quGasRange.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // User-defined sources start at 0 in year one; the fill below copies that 0 across all
            // the years.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Emissions, "Source1", "Other source 1 load", QValueType.Double, iRow, 6, _fieldLife, quGasRange.Abbr + "/yr");
            OpexSheet.AddCustomName(CO2EmissionsSource1, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            // User emission 2
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 1], "\"Other CO2 emissions source 2\"");
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, 1].StyleName = "EdH1";
            OpexSheet.Cells[iRow, 2].StyleName = "EdH2";
            OpexSheet.Cells[iRow, 3].StyleName = "EdH3";
            OpexNode.CreateValue(OpexSheet, nodeCO2Emissions, "OtherSource2", "Other source 2 name", QValueType.Literal, iRow, 1);
            OpexSheet.AddCustomName(CO2EmissionsSource2Name, OpexSheet.Cells[iRow, 1].ToString(), 0, 0);
            
            OpexSheet.Cells[iRow, 4].Value = quGasRange.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Emissions, "Source2", "Other source 2 load", QValueType.Double, iRow, 6, _fieldLife, quGasRange.Abbr + "/yr");
            OpexSheet.AddCustomName(CO2EmissionsSource2, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            // iRow is the second user source row, so iRow - 5 is the process fluids row. The six
            // emission rows then get their column-6 formulas copied into the remaining year
            // columns.
            OpexSheet.FillRange(iRow - 5, 6, 6, 1, _fieldLife - 1, FillDirection.Right);

            // Volume CO2 released
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7.00F;
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Total volume CO2 released";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = quGasRange.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Works only because of the spacer above. In 1-based terms, iRow-6 to iRow-1 are the
            // six emission rows. For a total at index 30, this sums rows 24 to 29.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "SUM(" + _dataCol1s + (iRow - 6) + ":" + _dataCol1s + (iRow - 1) + ")");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";

            //   CO2 Tax paid
            QUnit ouCO2Category = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Mass).DefaultQUnit;
            // Factor for one unit of the default mass unit expressed in tonnes, stored on the
            // volume row and named CO2_WeightConversion for the mass and tax formulas.
            double dCO2Conversion = CoreUnitDatabase.Convert(QUnitCategoryID.Mass, ouCO2Category.ID, QUnitID.Tonne, 1);
            OpexSheet.Cells[iRow, _colConversionn].Value = dCO2Conversion;
            OpexSheet.AddCustomName("CO2_WeightConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            // Mass CO2 released
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total mass CO2 released";
            OpexSheet.Cells[iRow, 4].Value = ouCO2Category.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The 1-based reference _dataCol1s + iRow is the volume total directly above. The
            // fixed factors and the named conversions turn that volume into mass in the display
            // unit.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + iRow + "/379.48/2.20462*44.01/Fuel_Gas_Rate_Conversion/CO2_WeightConversion");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            // Shared field that lets other code locate the yearly CO2 mass row.
            _rowCO2Emissions = iRow;

            // Copies the volume and mass formulas across the remaining year columns in a single
            // pass.
            OpexSheet.FillRange(iRow - 1, 6, 2, 1, _fieldLife - 1, FillDirection.Right);

            // Include CO2 tax in OPEX
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7.00F;
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Include CO2 tax in OPEX";
            // The checkbox default comes from the named cell _CO2TaxPaid; the user can override
            // it.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "_CO2TaxPaid");
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            // Local copy of the absolute checkbox-column reference, used by the total tax formula
            // below.
            string strLockColumn = "$" + GetColLetter(3) + "$";
            OpexNode.CreateValue(OpexSheet, nodeCO2Emissions, "IncludeCO2Tax", "Include CO2 tax in OPEX", QValueType.Bool, iRow, 3);

            // CO2 tax
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "CO2 tax";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/" + ouCO2Category.Abbr + "\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Shows the named tax rate per display mass unit by multiplying it by the mass
            // conversion factor.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_CO2TaxRate*CO2_WeightConversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
            OpexNode.CreateValue(OpexSheet, nodeCO2Emissions, "CO2TaxRate", "CO2 tax", QValueType.Double, iRow, 5, GetCurrencyPerUnit(ouCO2Category.Abbr));

            //   Total CO2 taxes
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total CO2 tax";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // For a total at index 40, this reads the checkbox at $D$39 (include row), column
            // _dataColns on row 40 (the tax row) and _dataCol1s on row 37 (the mass row). When the
            // box is unticked it gives 0; otherwise the product is passed to SpreadHelper.Round
            // with -3 digits.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("IF(" + strLockColumn + (iRow - 1) + "=false,0," + _dataColns + iRow + "*" + _dataCol1s + (iRow - 3) + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies the year-one tax formula across the remaining year columns; the absolute
            // checkbox reference stays fixed.
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow = iRow + 1;
            // Records the row after the CO2 section in the Tag of the start row, the same
            // convention the tariff section uses.
            OpexSheet.Cells[iStartRow, 1].Tag = iRow;
        }
    }
}
