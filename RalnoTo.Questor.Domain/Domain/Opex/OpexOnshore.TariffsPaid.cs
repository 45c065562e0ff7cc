/*
 * Lays out a tariffs-paid section on a spreadsheet: yearly production rows for oil, gas, NGL, LPG,
 * gasoline and sulphur, then one block per product whose rows hold a tick box, a per-unit rate
 * formula and a yearly cost formula, followed by product totals and a grand total. Yearly formulas
 * are written only in column 6, and a final FillRange copies that column across the field life so
 * relative addresses step one year per column. Each value row is also bound to a node in an
 * OpexNode tree under nodeParent. Rows must be added in the order shown, because formulas reach
 * neighbouring rows by fixed offsets.
 */
using System;
using System.Globalization;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore : OpexBase
    {
        /// <summary>
        /// Builds the section from the row after iRow down to the grand total and leaves iRow one
        /// row past it. The formulas rely on instance state and workbook names set outside this
        /// method: _fieldLife fixes how many year columns are filled, the strings _dataCol1s,
        /// _dataColns and _colConversions prefix cell addresses, _yearRow gives the year header
        /// row, and names such as Curr, OilFlowConversion, GasFlowConversion and the _Tariff inputs
        /// must exist for the cells to evaluate.
        /// </summary>
        private void TariffsPaid(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Page counter passed by ref to each InsertPageBreak call, so every call continues
            // from the value the previous call left. It starts at 10 for this section and is
            // local, so nothing outside this method sees it.
            int Pc = 10;
            // Collects a plus sign and an address for each product total row, e.g. '+X60' after
            // the oil block, and becomes the grand-total formula. The leading plus is a valid
            // unary operator, so the string needs no trimming.
            string qtyTotal = "";
            // Absolute column prefix for the tick-box column, index 3. The dollar signs stop the
            // final fill from shifting it, so every year copy of a cost formula tests the same
            // tick box. Only the row number is appended for each line.
            var colcondition = "$" + GetColLetter(3) + "$";
            // Only the abbreviation of this dimensionless default unit is used, in the rate
            // captions of the oil, NGL, LPG and gasoline blocks.
            var unitOne = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Dimensionless).DefaultQUnit;
            // Its abbreviation labels the gas block's rate header and the gas rate values.
            var qUnitMassYear = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassLTperY).DefaultQUnit;
            // Its abbreviation labels the sulphur production row, with '/yr' appended, and the
            // sulphur rate.
            var qUnitMassTeday = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassTonnesPerDay).DefaultQUnit;
            
            // Tariffs paid
            iRow += 1;
            // Keeps the first row of the section in a field, so code outside this method can find
            // it after iRow has moved on.
            _rowTRPStart = iRow;
            int rowStart = iRow;		//-- used for back formulas
            DefineColumnWidths(iRow, 7);

            iRow += 1;
            OpexSheet.Cells[iRow, 0].Text = "Tariffs paid";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            // Root node of the section under nodeParent, and each product node below is created
            // beneath it. Every value row binds a node value to a sheet cell by row and column, so
            // the node tree mirrors the sheet layout.
            OpexNode nodetariff = OpexNode.Create(nodeParent, "TariffsPaid", "Tariffs paid");

            iRow += 1;
            // Thin spacer row. The same height of 7 separates the later blocks.
            OpexSheet.Rows[iRow].Height = 7;

            // InsertYears moves iRow past the year header rows it writes, so every row number from
            // here on depends on it. The INDEX lookups below read the year header through
            // _yearRow.
            InsertYears(ref iRow);

            // Sets the basis of the NGL, LPG and gasoline rows. When true they are scaled from the
            // oil row against _PlateauRateLiq, and when false from the gas row against
            // _PlateauRateGas.
            bool isMainProduct = _qFDL["MainProduct"].ToBoolean();

            //-- Oil
            iRow += 1;
            // Production rows come in the fixed order oil, gas, NGL, LPG, gasoline, sulphur. The
            // NGL, LPG and gasoline formulas reach back to oil or gas by fixed row offsets, so
            // this order must not change.
            OpexSheet.Cells[iRow, 1].Text = "Oil production rate";
            ShowHeaderText(iRow);
            var unitOilRate = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VolumeTherms).DefaultQUnit;
            // Factor found by converting a quantity of 1 from the default oil-rate unit to
            // QUnitID.MassTonnesLngMetricTonsPerYr. It is stored in the _colConversionn column of
            // the oil, NGL, LPG and gasoline production rows and of every liquid tariff row.
            double dConversion = CoreUnitDatabase.Convert(QUnitCategoryID.VolumeTherms, unitOilRate.ID, QUnitID.MassTonnesLngMetricTonsPerYr, 1);
            OpexSheet.Cells[iRow, 4].Text = unitOilRate.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            // Gives this conversion cell a workbook name, so other formulas can reach it without
            // knowing its row.
            OpexSheet.AddCustomName("Tariff_Oil_Profile_Conversion", (OpexSheet.Cells[iRow, _colConversionn]).ToString(), 0, 0);

            // INDEX takes the value in row 1 of Oil_Production_Profile at the column number held
            // in this column's year header cell; if that cell holds 3, the third profile value is
            // used. The row of that address is fixed by _yearRow, while its column comes from
            // _dataCol1s and moves with the final fill, so each year column reads its own header.
            // The result is divided by OilFlowConversion and rounded with 2 digits.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("INDEX(Oil_Production_Profile," + "1," + _dataCol1s + _yearRow + ")/OilFlowConversion", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            // Names the year span of this row, columns 6 to _fieldLife + 5, which is exactly
            // _fieldLife cells. With _fieldLife = 20 that is columns 6 to 25, the same span the
            // final FillRange covers.
            OpexSheet.AddCustomName("Tariff_Paid_Oil_Profile", (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString(), 0, 0);
            // Binds the node value OilProdRate to the same _fieldLife cells starting at column 6,
            // so the node reads each year after the fill has run.
            OpexNode.CreateYearlyValue(OpexSheet, nodetariff, "OilProdRate", "Oil production rate", QValueType.Float, iRow, 6, _fieldLife, unitOilRate.Abbr);

            // 0-based row of the oil profile. Liquid cost formulas add 1 to it to form a 1-based
            // address, and the final FillRange starts from this row.
            int rowStart_OIll = iRow;
            // Sales gas factor from the profile. It is computed once here and placed in the gas
            // formula as a literal, not as a cell reference.
            double Conversion = SalesGasFactor.Calculate(_profile);

            // gas production
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
            ShowHeaderText(iRow);
            var unitGasRate = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Mass1000kgsPerCD).DefaultQUnit;
            // Same approach for gas: a quantity of 1 is converted from the default gas-rate unit
            // to QUnitID.PressureMillioncmsd. The factor is stored on the gas production row and
            // on the three gas tariff rows.
            double dConversion1 = CoreUnitDatabase.Convert(QUnitCategoryID.Mass1000kgsPerCD, unitGasRate.ID, QUnitID.PressureMillioncmsd, 1);
            OpexSheet.Cells[iRow, 4].Text = unitGasRate.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion1;
            OpexSheet.AddCustomName("Tariff_Gas_Profile_Conversion", (OpexSheet.Cells[iRow, _colConversionn]).ToString(), 0, 0);

            // Computes profile value × sales gas factor ÷ GasFlowConversion. The factor is
            // formatted with the invariant culture so the literal always uses a point as its
            // decimal separator. Under a comma-decimal culture, 0.95 would be written as 0,95 and
            // change the meaning of the formula.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("INDEX(Gas_Production_Profile," + "1," + _dataCol1s + _yearRow + ")*" + Conversion.ToString(CultureInfo.InvariantCulture) + "/GasFlowConversion", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("Tariff_Paid_Gas_Profile", (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodetariff, "GasProdRate", "Gas production rate", QValueType.Float, iRow, 6, _fieldLife, unitGasRate.Abbr);
            
            // 0-based gas row, which the three gas cost formulas read as rowStart_Gas + 1.
            int rowStart_Gas = iRow;

            //-- NGL
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "NGL production profile";
            ShowHeaderText(iRow);

            // NGL, LPG and gasoline reuse the oil unit label and the oil factor dConversion.
            OpexSheet.Cells[iRow, 4].Text = unitOilRate.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;

            if (isMainProduct)
            {
                // The 1-based row (iRow - 1) is 0-based row iRow - 2, the oil row two lines up.
                // The value is the oil share of the liquid plateau times
                // (_Tariff_PlateauNGL/1000)/_DesignFactor*_OnstreamDays. Example: oil 50, plateau
                // 100, tariff plateau 2000, design factor 1 and 365 days give 0.5 × 730 = 365,
                // which is then divided by OilFlowConversion.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + (iRow - 1) + "/_PlateauRateLiq)" + "*" +
                                                                                "((_Tariff_PlateauNGL/1000)/_DesignFactor*_OnstreamDays)/OilFlowConversion", 2));
            }
            else
            {
                // The 1-based row iRow is 0-based row iRow - 1, the gas row directly above, and it
                // is measured against _PlateauRateGas.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + iRow + "/_PlateauRateGas)" + "*" +
                                                                               "((_Tariff_PlateauNGL/1000)/_DesignFactor*_OnstreamDays)/OilFlowConversion", 2));
            }
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            // Named range over the same _fieldLife year cells, as for oil and gas.
            OpexSheet.AddCustomName("Tariff_Paid_NGL_Profile", (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodetariff, "NglProdRate", "NGL production rate", QValueType.Float, iRow, 6, _fieldLife, unitOilRate.Abbr);
            
            // 0-based NGL row, which the six NGL cost formulas read.
            int rowStart_NGL = iRow;

            //-- LPG
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "LPG production profile";
            ShowHeaderText(iRow);

            OpexSheet.Cells[iRow, 4].Text = unitOilRate.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;

            if (isMainProduct)
            {
                // The 1-based row (iRow - 2) reaches back three rows to the oil row. A row
                // inserted between oil and LPG would make this read the wrong line.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + (iRow - 2) + "/_PlateauRateLiq)" + "*" +
                                                                                "((_Tariff_PlateauLPG/1000)/_DesignFactor*_OnstreamDays)/OilFlowConversion", 2));
            }
            else
            {
                // The 1-based row (iRow - 1) reaches back two rows to the gas row.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + (iRow - 1) + "/_PlateauRateGas)" + "*" +
                                                                               "((_Tariff_PlateauLPG/1000)/_DesignFactor*_OnstreamDays)/OilFlowConversion", 2));
            }
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("Tariff_Paid_LPG_Profile", (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodetariff, "LpgProdRate", "LPG production rate", QValueType.Float, iRow, 6, _fieldLife, unitOilRate.Abbr);
            
            int rowStart_LPG = iRow;

            //--Gasoline
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Gasoline production profile";
            ShowHeaderText(iRow);

            OpexSheet.Cells[iRow, 4].Text = unitOilRate.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;

            if (isMainProduct)
            {
                // The 1-based row (iRow - 3) reaches back four rows to the oil row, the same oil
                // basis that NGL and LPG use.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + (iRow - 3) + "/_PlateauRateLiq)" + "*" +
                                                                                "((_Tariff_PlateauGasoline/1000)/_DesignFactor*_OnstreamDays)/OilFlowConversion", 2));
            }
            else
            {
                // The 1-based row (iRow - 2) reaches back three rows to the gas row.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + (iRow - 2) + "/_PlateauRateGas)" + "*" +
                                                                                "((_Tariff_PlateauGasoline/1000)/_DesignFactor*_OnstreamDays)/OilFlowConversion", 2));
            }
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("Tariff_Paid_Gasoline_Profile", (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodetariff, "GasolineProdRate", "Gasoline production rate", QValueType.Float, iRow, 6, _fieldLife, unitOilRate.Abbr);
            
            // 0-based gasoline row, which the six gasoline cost formulas read.
            int rowStart_GASO = iRow;

            // sulpher
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Sulphur production profile";
            ShowHeaderText(iRow);
            // The label is the tonnes-per-day abbreviation with '/yr' added, because the row holds
            // a yearly quantity built from a daily plant rate and _OnstreamDays.
            OpexSheet.Cells[iRow, 4].Text = qUnitMassTeday.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // Scales the sulphur plant output by the gas profile: year gas × (plant quantity per
            // day × _OnstreamDays ÷ peak gas) × Tariff_Mass_Conversion, so the peak gas year
            // carries the full yearly plant output. The IF returns 0 when the peak is zero or
            // negative, which avoids dividing by zero. Example: plant 10, 350 days, peak 100 and
            // year gas 50 give 50 × 35 = 1,750 before the mass conversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("INDEX(Gas_Production_Profile," + "1," + _dataCol1s + _yearRow + ")*" + // Sales gas profile
                                                                           "IF(MAX(Gas_Production_Profile)" + "<=0,0,(_sulphurRemoverPlantQuantity_teday*_OnstreamDays)/MAX(Gas_Production_Profile))*" +
                                                                           "Tariff_Mass_Conversion", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexNode.CreateYearlyValue(OpexSheet, nodetariff, "SulphurProdRate", "Sulphur production rate", QValueType.Float, iRow, 6, _fieldLife, unitOilRate.Abbr);
            
            // 0-based sulphur row, which the sulphur transport cost reads.
            int rowStart_Sulphur = iRow;

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            iRow = iRow + 1;
            // Caption over column 5, where each tariff row below holds its rate.
            OpexSheet.Cells[iRow, 5].Text = "Tariff rate";
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // The third argument differs from block to block: 9 here, then 6, 9, 9, 10 and 4 for
            // the later blocks. Pc carries state between the calls.
            InsertPageBreak(ref Pc, iRow, 9);

            //--Oil ---------------------------------------------------------------------------------------------------- Q91040
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Oil / condensate --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Formula caption: the value of the workbook name Curr, a slash and the unit
            // abbreviation. The caption therefore follows any change to Curr.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + unitOne.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Product node for the oil rows. Each of the six oil tariff rows adds a tick box, a
            // rate and a yearly cost value under it.
            OpexNode nodeOil = OpexNode.Create(nodetariff, "OilCond", "Oil / condensate");
            
            //-- pipeline
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Pipeline";
            QValue exportMethodT = _profile.Properties["OilExportMethodID"];
            // Starts ticked when IsExportMethodThisType(OilExportMethodID, 5000) returns true. The
            // NGL, LPG and gasoline pipelines read their own export method IDs in the same way.
            OpexSheet.Cells[iRow, 3].Value = IsExportMethodThisType(exportMethodT.ToInt(), 5000);
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            // Bool node value bound to the tick box, so the model reads the same on/off state that
            // the cost formula tests.
            OpexNode.CreateValue(OpexSheet, nodeOil, "Pipeline", "Pipeline", QValueType.Bool, iRow, 3);
            
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Rate cell: the input _TariffOilPipeline divided by Tariff_Liquid_Conversion. The
            // cost formula of this row multiplies by Tariff_Liquid_Conversion again.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilPipeline/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            // The rate node carries a currency-per-unit caption built from the dimensionless unit.
            OpexNode.CreateValue(OpexSheet, nodeOil, "PipelineRate", "Pipeline rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            // Each tariff row holds its own copy of the factor in the _colConversionn column.
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            // The 1-based row iRow + 1 is this row, and rowStart_OIll + 1 is the oil production
            // row. When the tick box is false the result is 0; otherwise it is 1,000,000 × oil
            // value × this row's _dataColns cell, then × this row's _colConversions cell ×
            // Tariff_Liquid_Conversion. Example: oil 2, a _dataColns cell of 0.5, conversion 1 and
            // Tariff_Liquid_Conversion 1 give 1,000,000. Only the oil address is fixed; every
            // other address follows iRow, so the later oil rows reuse the same text.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_OIll + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            // Yearly cost node over _fieldLife cells starting at column 6, captioned in the model
            // currency.
            OpexNode.CreateYearlyValue(OpexSheet, nodeOil, "PipelineCost", "Pipeline cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- Processing
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            // Processing starts ticked when ProcessingTariffPaid(OILSTREAM) returns true. The gas
            // block does the same with GASSTREAM.
            OpexSheet.Cells[iRow, 3].Value = ProcessingTariffPaid(OILSTREAM);
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeOil, "Processing", "Processing", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeOil, "ProcessingRate", "Processing rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            // Same cost shape as the pipeline row. Only the tick box, rate and conversion cells
            // change, because they are addressed through iRow.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_OIll + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOil, "ProcessingCost", "Processing cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- storage
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            // Storage starts unticked, as do the road, rail and marine rows below. Their cost
            // therefore stays 0 until the box is set.
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeOil, "Storage", "Storage", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeOil, "StorageRate", "Storage rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_OIll + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOil, "StorageCost", "Storage cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //transrd
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeOil, "TransRoad", "Transport - road", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Each transport mode has its own tariff input name, but each is divided by the same
            // Tariff_Liquid_Conversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeOil, "TransRoadRate", "Transport - road rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_OIll + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOil, "TransRoadCost", "Transport - road cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- transrl
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeOil, "TransRail", "Transport - rail", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeOil, "TransRailRate", "Transport - rail rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_OIll + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOil, "TransRailCost", "Transport - rail cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- transm
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeOil, "TransMarine", "Transport - marine", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeOil, "TransMarineRate", "Transport - marine rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_OIll + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOil, "TransMarineCost", "Transport - marine cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- oil total
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total oil / condensate";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Lifetime total of this row: sums its year columns 6 to _fieldLife + 5. Those columns
            // hold values only after the final FillRange has copied column 6 across.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The 1-based rows (iRow - 5) to iRow are 0-based rows iRow - 6 to iRow - 1, the six
            // oil cost rows from pipeline to marine. Example: a total on 0-based row 40 sums
            // 1-based rows 35 to 40, which are 0-based rows 34 to 39. The sum goes through
            // SpreadHelper.Round with -3 digits.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // iRow + 1 is the 1-based address of this total row. Appending it here puts oil first
            // in the grand-total formula.
            qtyTotal = qtyTotal + "+" + _dataCol1s + (iRow + 1);

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            // Requested on the spacer row before iRow moves to the gas header, as for the oil
            // block.
            InsertPageBreak(ref Pc, iRow, 6);

            //-------------------------------------------------------------------------------------------------- gas ------- Q91080
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Gas --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Gas rates are captioned per qUnitMassYear unit instead of per dimensionless unit.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + qUnitMassYear.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Product node for the three gas tariff rows.
            OpexNode nodeGas = OpexNode.Create(nodetariff, "Gas", "Gas");
            
            //-- pipeline
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Pipeline";
            // Unlike the liquid blocks, the gas pipeline starts unticked. Gas has no export-method
            // lookup.
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeGas, "Pipeline", "Pipeline", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Gas rates are divided by Tariff_Gas_Conversion, and the gas cost formulas multiply
            // by it.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasPipeline/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGas, "PipelineRate", "Pipeline rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(qUnitMassYear.Abbr));
            // Gas rows hold dConversion1, the gas factor, instead of dConversion.
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion1;
            // Same shape as the oil cost, but it reads the gas production row (rowStart_Gas + 1)
            // and Tariff_Gas_Conversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_Gas + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "PipelineCost", "Pipeline cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- processing
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            // Default from ProcessingTariffPaid(GASSTREAM), matching the oil processing row.
            OpexSheet.Cells[iRow, 3].Value = ProcessingTariffPaid(GASSTREAM);
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeGas, "Processing", "Processing", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasProcessing/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGas, "ProcessingRate", "Processing rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(qUnitMassYear.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion1;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_Gas + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "ProcessingCost", "Processing cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- storage
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeGas, "Storage", "Storage", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasStorage/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGas, "StorageRate", "Storage rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(qUnitMassYear.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion1;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_Gas + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "StorageCost", "Storage cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- gas total
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total gas";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The gas block has only pipeline, processing and storage rows, so the sum covers
            // three rows: 1-based iRow - 2 to iRow, i.e. 0-based iRow - 3 to iRow - 1. A new gas
            // row would need this range widened.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Gas total is appended second.
            qtyTotal = qtyTotal + "+" + _dataCol1s + (iRow + 1);

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;


            //---------------------------------------- NGL -------------------------------------------- Q91100
            InsertPageBreak(ref Pc, iRow, 9);
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- NGL --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Same Curr-based caption as the oil header.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + unitOne.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Product node for the six NGL tariff rows.
            OpexNode nodeNgl = OpexNode.Create(nodetariff, "Ngl", "NGL");
            
            //-- pipeline
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Pipeline";
            
            QValue exportMethodT3 = _profile.Properties["NGLExportMethodID"];
            // The pipeline tick follows NGLExportMethodID through the same IsExportMethodThisType
            // check that oil uses.
            OpexSheet.Cells[iRow, 3].Value = IsExportMethodThisType(exportMethodT3.ToInt(), 5000);
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "Pipeline", "Pipeline", QValueType.Bool, iRow, 3);

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // NGL is treated as a liquid, so its rates use Tariff_Liquid_Conversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLPipeline/Tariff_Liquid_Conversion");
            
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "PipelineRate", "Pipeline rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            // Reads the NGL production row through rowStart_NGL + 1. That row itself follows oil
            // or gas, depending on isMainProduct.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_NGL + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeNgl, "PipelineCost", "Pipeline cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- processing
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            // NGL processing starts unticked. Only oil and gas get a computed processing default.
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "Processing", "Processing", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "ProcessingRate", "Processing rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_NGL + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeNgl, "ProcessingCost", "Processing cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- storage
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "Storage", "Storage", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "StorageRate", "Storage rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_NGL + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeNgl, "StorageCost", "Storage cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- transrd
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "TransRoad", "Transport - road", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "TransRoadRate", "Transport - road rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_NGL + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeNgl, "TransRoadCost", "Transport - road cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- transrl
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "TransRail", "Transport - rail", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "TransRailRate", "Transport - rail rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_NGL + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeNgl, "TransRailCost", "Transport - rail cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- transm
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "TransMarine", "Transport - marine", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeNgl, "TransMarineRate", "Transport - marine rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_NGL + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeNgl, "TransMarineCost", "Transport - marine cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- NGL total
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total NGL";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Six NGL cost rows are summed, with the same offsets as for oil.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // NGL total is appended third.
            qtyTotal = qtyTotal + "+" + _dataCol1s + (iRow + 1);

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            //-------------------------------------- LPG ----------------------------------------- Q91120
            InsertPageBreak(ref Pc, iRow, 9);
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- LPG --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + unitOne.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Product node for the six LPG tariff rows.
            OpexNode nodeLpg = OpexNode.Create(nodetariff, "Lpg", "LPG");
            
            //-- pipeline
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Pipeline";
            QValue exportMethodT4 = _profile.Properties["LPGExportMethodID"];
            // The pipeline tick follows LPGExportMethodID in the same way.
            OpexSheet.Cells[iRow, 3].Value = IsExportMethodThisType(exportMethodT4.ToInt(), 5000);
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "Pipeline", "Pipeline", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGPipeline/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "PipelineRate", "Pipeline rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            // Reads the LPG production row through rowStart_LPG + 1.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_LPG + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeLpg, "PipelineCost", "Pipeline cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- processing
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "Processing", "Processing", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "ProcessingRate", "Processing rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_LPG + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeLpg, "ProcessingCost", "Processing cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- storage
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "Storage", "Storage", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "StorageRate", "Storage rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_LPG + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeLpg, "StorageCost", "Storage cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- transrd
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "TransRoad", "Transport - road", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "TransRoadRate", "Transport - road rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_LPG + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeLpg, "TransRoadCost", "Transport - road cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- transrl
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "TransRail", "Transport - rail", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "TransRailRate", "Transport - rail rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_LPG + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeLpg, "TransRailCost", "Transport - rail cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- transm
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "TransMarine", "Transport - marine", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeLpg, "TransMarineRate", "Transport - marine rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_LPG + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeLpg, "TransMarineCost", "Transport - marine cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- LPG total
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total LPG";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Six LPG cost rows are summed, with the same offsets as for oil.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            qtyTotal = qtyTotal + "+" + _dataCol1s + (iRow + 1);

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            // iRow is advanced before the page break here, so for gasoline the break is requested
            // on the header row itself rather than on the spacer row as in the earlier blocks. The
            // sulphur block does the same.
            iRow = iRow + 1;

            //---------------------------------- Gasoline ------------------------------- Q91020
            InsertPageBreak(ref Pc, iRow, 10);
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Gasoline --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + unitOne.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Product node for the six gasoline tariff rows.
            OpexNode nodeGasoline = OpexNode.Create(nodetariff, "Gasoline", "Gasoline");
            
            //--gasoline pipeline
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Pipeline";
            QValue exportMethodT2 = _profile.Properties["GasolineExportMethodID"];
            // The pipeline tick follows GasolineExportMethodID in the same way.
            OpexSheet.Cells[iRow, 3].Value = IsExportMethodThisType(exportMethodT2.ToInt(), 5000);
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "Pipeline", "Pipeline", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolinePipeline/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "PipelineRate", "Pipeline rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            // Reads the gasoline production row through rowStart_GASO + 1.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_GASO + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "PipelineCost", "Pipeline cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- gasoline processing
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "Processing", "Processing", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "ProcessingRate", "Processing rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_GASO + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "ProcessingCost", "Processing cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- gasoline storage
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "Storage", "Storage", QValueType.Bool, iRow, 3);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "StorageRate", "Storage rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_GASO + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "StorageCost", "Storage cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- gasoline transrd
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransRoad", "Transport - road", QValueType.Bool, iRow, 3);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransRoadRate", "Transport - road rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_GASO + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "TransRoadCost", "Transport - road cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- gasoline transrl
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransRail", "Transport - rail", QValueType.Bool, iRow, 3);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransRailRate", "Transport - rail rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_GASO + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "TransRailCost", "Transport - rail cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- gasoline transm
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransMarine", "Transport - marine", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransMarineRate", "Transport - marine rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(unitOne.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colcondition + (iRow + 1) + "=false,0,1000000" + "*" + _dataCol1s + (rowStart_GASO + 1) + "*" + _dataColns + (iRow + 1) + ")" + "*" + _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "TransMarineCost", "Transport - marine cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- gasoline total
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total gasoline";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Six gasoline cost rows are summed, with the same offsets as for oil.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            qtyTotal = qtyTotal + "+" + _dataCol1s + (iRow + 1);

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            //------------------------ Sulphur --------------------------------------- Q91060
            iRow = iRow + 1;

            // Requested on the sulphur header row with 4, after iRow has already moved.
            InsertPageBreak(ref Pc, iRow, 4);
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Sulphur --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Plain text from GetCurrencyPerUnit rather than a Curr formula, so this caption does
            // not follow later changes to Curr.
            OpexSheet.Cells[iRow, 5].Text = GetCurrencyPerUnit(qUnitMassTeday.Abbr);
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Product node for the single sulphur tariff row.
            OpexNode nodeSulphur = OpexNode.Create(nodetariff, "Sulphur", "Sulphur");
            
            //-- transrd
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            // The tick box is a formula that is true whenever _sulphurRemoverPlantQuantity_teday
            // is above 0. Sulphur transport cost therefore switches on with the plant, not through
            // a fixed default.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "_sulphurRemoverPlantQuantity_teday>0");
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeSulphur, "TransRoad", "Transport - road", QValueType.Bool, iRow, 3);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The rate is divided by Tariff_Mass_Conversion, the same name that scales the sulphur
            // production row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffSulphurTransportRoad/Tariff_Mass_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeSulphur, "TransRoadRate", "Transport - road rate", QValueType.Float, iRow, 5, GetCurrencyPerUnit(qUnitMassTeday.Abbr));
            // r1 is the tick box of this row, r2 is the sulphur production row in the current year
            // column (1-based rowStart_Sulphur + 1), and r3 is the _dataColns cell of this row.
            var r1 = string.Format("{0}{1}", colcondition, iRow + 1);
            var r2 = string.Format("{0}{1}", _dataCol1s, rowStart_Sulphur + 1);
            var r3 = string.Format("{0}{1}", _dataColns, iRow + 1);
            // The cost is sulphur quantity × r3 when ticked, else 0. Unlike the oil, gas and other
            // liquid rows, it has no 1,000,000 factor and no conversion cell. Example: sulphur
            // 1,750 and r3 = 2 give 3,500.
            var r = "IF(" + r1 + "=FALSE,0," + r2 + "*" + r3 + ")";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], r);
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeSulphur, "TransRoadCost", "Transport - road cost", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
            
            //-- sulphur total
            iRow = iRow + 1;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total Sulphur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The single sulphur cost row is 1-based row iRow, the row directly above, so no SUM
            // is needed.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("" + _dataCol1s + iRow + "", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Sulphur total is appended last, so qtyTotal now holds six references.
            qtyTotal = qtyTotal + "+" + _dataCol1s + (iRow + 1);

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            iRow = iRow + 1;
            // Grand total across all products, on its own row below a spacer.
            OpexSheet.Cells[iRow, 1].Text = "Total tariffs paid";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Lifetime grand total over the year columns of this row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // At this point qtyTotal holds six references, e.g. '+X70+X76+X86+X96+X106+X110' for
            // total rows at those 1-based positions. The zero branch applies only to an empty
            // string.
            if (qtyTotal.Length == 0)
            {
                OpexSheet.Cells[iRow, 6].Value = 0;
            }
            else
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], qtyTotal);
            }
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // Copies column 6 of every row from the oil production row down to the grand total to
            // the right, _fieldLife - 1 times. With _fieldLife = 20, this fills columns 7 to 25.
            // Relative addresses shift one column per copy, so each year gets its own profile and
            // cost, while the $-pinned tick-box addresses stay put. This must run after every
            // column-6 formula exists, and the row count iRow - rowStart_OIll + 1 includes the
            // grand total row.
            OpexSheet.FillRange(rowStart_OIll, 6, iRow - rowStart_OIll + 1, 1, _fieldLife - 1, FillDirection.Right);

            // Leaves iRow one row past the grand total. That value is then stored in the Tag of
            // column 1 on the section's first row, marking where the section ends.
            iRow = iRow + 1;

            // row number cell
            OpexSheet.Cells[rowStart, 1].Tag = iRow;
        }


    }
}
