/*
 * Builds the "Tariffs paid" section of the onshore LNG regasification operating-cost sheet. It
 * writes labels, unit cells, conversion factors and spreadsheet formulas row by row, advancing the
 * caller's row cursor as it goes. It first lays down four production-profile rows: gas comes from
 * a named sheet range, and NGL, LPG and gasoline come from export rates summed over the components
 * not ghosted for opex. Per-product tariff blocks follow, whose cost rows multiply a profile by a
 * rate when that row's yes/no checkbox is ticked. Each block ends in a subtotal, and a final row
 * adds the subtotals. Only the first year column is written directly; a closing FillRange copies
 * those formulas across the remaining years, so the recorded row positions must stay in step with
 * the formulas that reference them.
 */
#region OpEx for LNG Regasification Onshore

using System;
using System.Globalization;
using System.Linq;
using System.Text;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngRegasOnshore : OpexBase
    {
        /// <summary>
        /// Appends the section starting just below iRow and leaves iRow one past the last row
        /// written, so the caller can continue below it; OpexSheet receives the cells and
        /// nodeParent receives a "Paid" child node that mirrors the editable and yearly values.
        /// </summary>
        private void TariffsPaid(FarPoint.Win.Spread.SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Counter handed by reference to each InsertPageBreak call, so the breaks placed
            // between blocks share one running state that starts at 10.
            int pagebreak = 10;
            // Collects one "+<column><row>" term per product subtotal; the grand-total row uses
            // the concatenated string directly as its formula.
            string totalTariffsPaidFormula = string.Empty;
            // Absolute reference to column 3, where every yes/no checkbox sits; the $ markers keep
            // each filled year column pointing back at the same checkbox cell.
            string colNitrogen3 = "$" + GetColLetter(3) + "$";
            // The default liquid-volume unit labels the NGL, LPG and gasoline rate headings and
            // rate units, not only NGL.
            QUnit ngl = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.LiquidVolume).DefaultQUnit;
            // The default gas-volume unit is used only for the gas block's rate heading and rate
            // unit.
            QUnit gas = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasVolume).DefaultQUnit;

            // Tariffs paid
            iRow++;
            // Records the row where this section begins in a field shared with the rest of the
            // class.
            _rowTRPStart = iRow;
            // Kept so that, once the section is complete, the heading cell can be tagged with the
            // row that follows it.
            int heading = iRow;
            DefineColumnWidths(iRow, 7);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Tariffs paid"; OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            // Parent node for the four profile series and for the gas, NGL, LPG and gasoline
            // subnodes created further down.
            OpexNode nodeTRP = OpexNode.Create(nodeParent, "Paid", "Tariffs paid");
            iRow++;
            // Thin spacer row between the title and the year header.
            OpexSheet.Rows[iRow].Height = 7;
            // Passed by reference, so it may move iRow past any rows it writes; every later row is
            // placed relative to where it leaves the cursor.
            InsertYears(ref iRow);

            /* Production profiles */
            // Gas production profile
            QUnit dPeriodP = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Period).DefaultQUnit;
            // Factor for one default period unit expressed in days; the three liquid profile rows
            // and all liquid cost rows store it in their conversion column.
            double dPeriodConversion = CoreUnitDatabase.Convert(QUnitCategoryID.Period, dPeriodP.ID, QUnitID.Day, 1);
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
            ShowHeaderText(iRow);
            QUnit dGasFlowQUnitP = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasFlow).DefaultQUnit;
            // Factor from one default gas-flow unit to cubic metres per day; it is stored on the
            // gas profile row and on both gas cost rows.
            double dGasFlowConversion = CoreUnitDatabase.Convert(QUnitCategoryID.GasFlow, dGasFlowQUnitP.ID, QUnitID.MetresCubedPerDay, 1);
            // Column 4 shows the unit that the profile values are expressed in.
            OpexSheet.Cells[iRow, 4].Text = dGasFlowQUnitP.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dGasFlowConversion;
            // Names the conversion cell, so other formulas can reach it as
            // Tariff_Gas_Profile_Conversion instead of by address.
            OpexSheet.AddCustomName("Tariff_Gas_Profile_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0 ,0);


            // First-year formula. INDEX takes the Gas_Production_Profile entry whose position is
            // read from the year row, scales it by 365.25/_OnstreamDays, and divides by this row's
            // conversion cell. The iRow + 1 converts the zero-based sheet index into the one-based
            // row number that formulas use. With _OnstreamDays at 350, the scaling is 365.25/350 ≈
            // 1.0436.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(Gas_Production_Profile,1," + _dataCol1s + _yearRow + ")*" +
                                                           "(365.25/_OnstreamDays)/" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            // Names the row's whole year span: columns 6 to _fieldLife + 5 give exactly _fieldLife
            // cells, so 20 years occupy columns 6 to 25.
            OpexSheet.AddCustomName("Tariff_Paid_Gas_Profile",
                OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            // Registers the same span as a yearly series under the tariffs node, labelled with the
            // gas-flow unit.
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRP, "GasProdProfile", "Gas production profile", QValueType.Double, iRow, 6,
                                       _fieldLife, dGasFlowQUnitP.Abbr);
            // Remembered so both gas cost rows can read this profile; the + 1 added where it is
            // used turns it into a formula row number.
            int iRowGasProductionProfile = iRow;

            // Compute NGL, LPG and Gasoline production profiles from the export rates of the components
            double dGasProductionRatePkd_Mbpd = 0;
            double dNglProductionRatePkd_Mbpd1 = 0;
            double dLpgProductionRatePkd_Mbpd1 = 0;
            // Only LngRegasOnshore components not ghosted for opex contribute; if there are none,
            // all three sums stay 0 and the liquid profile rows show 0.
            foreach (IComponentLngRegasOnshore component in
                ((QProject)_project).Components.OfType<LngRegasOnshore>().Where(c => !c.GhostedOpex))
            {
                // Holds the summed NGL export rate, which feeds dAnnualNgl_kbbl.
                dGasProductionRatePkd_Mbpd += component.ExportRateNgl_Mbbld;
                // Holds the summed LPG export rate, which feeds dAnnualLpg_kbbl.
                dNglProductionRatePkd_Mbpd1 += component.ExportRateLpg_Mbbld;
                // Holds the summed gasoline export rate, which feeds dAnnualGasoline_kbbl.
                dLpgProductionRatePkd_Mbpd1 += component.ExportRateGasoline_Mbbld;
            }

            // Average year length including leap days; it matches the 365.25 written into the gas
            // profile formula.
            const double DaysPerYear = 365.25;
            // Annual volume from a daily rate: 365.25 times the summed rate, divided by 1000. A
            // summed rate of 4 gives 365.25 × 4 / 1000 = 1.461.
            double dAnnualNgl_kbbl = DaysPerYear * dGasProductionRatePkd_Mbpd / 1000;
            double dAnnualLpg_kbbl = DaysPerYear * dNglProductionRatePkd_Mbpd1 / 1000;
            double dAnnualGasoline_kbbl = DaysPerYear * dLpgProductionRatePkd_Mbpd1 / 1000;

            // NGL
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "NGL production profile";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = dPeriodP.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The period conversion stored here is the divisor that the formula below reads from
            // this row.
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // The annual value is embedded as an invariant-culture literal, so a locale with a
            // decimal comma cannot corrupt the formula text. It is divided by the row's conversion
            // and rounded to 2 decimals, so 1.461 with a conversion of 1 shows as 1.46. Unlike the
            // gas row, the formula contains no year lookup.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + dAnnualNgl_kbbl.ToString(CultureInfo.InvariantCulture) + "/" +
                                                           _colConversions + (iRow + 1) + ")", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

            // Names the NGL year span so it can be referenced by name, in the same way as the gas
            // profile.
            OpexSheet.AddCustomName("Tariff_Paid_NGL_Profile",
                OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            // Registers the NGL profile as a yearly series, labelled with the period unit.
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRP, "NglProdProfile", "NGL production profile", QValueType.Double, iRow, 6,
                                       _fieldLife, dPeriodP.Abbr);
            // Remembered for the five NGL cost rows, which read the profile from this row.
            int iRowNGLProductionProfile = iRow;

            // LPG
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "LPG production profile";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = dPeriodP.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Same period conversion as the NGL row, read by this row's formula.
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Same construction as the NGL profile, but carrying the annual LPG figure.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + dAnnualLpg_kbbl.ToString(CultureInfo.InvariantCulture) + "/" +
                                                           _colConversions + (iRow + 1) + ")", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

            // Names the LPG year span.
            OpexSheet.AddCustomName("Tariff_Paid_LPG_Profile",
                OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRP, "LpgProdProfile", "LPG production profile", QValueType.Double, iRow, 6,
                                       _fieldLife, dPeriodP.Abbr);
            // Remembered for the five LPG cost rows.
            int iRowLPGProductionProfile = iRow;

            // Gasoline
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Gasoline production profile";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = dPeriodP.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Same construction again, carrying the annual gasoline figure.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + dAnnualGasoline_kbbl.ToString(CultureInfo.InvariantCulture) + "/" +
                                                           _colConversions + (iRow + 1) + ")", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

            // Names the gasoline year span.
            OpexSheet.AddCustomName("Tariff_Paid_Gasoline_Profile",
                OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRP, "GasolineProdProfile", "Gasoline production profile", QValueType.Double,
                                       iRow, 6, _fieldLife, dPeriodP.Abbr);
            // Remembered for the five gasoline cost rows; it is also the last profile row before
            // the tariff blocks.
            int iRowGasolineProductionProfile = iRow;

            // Tariff rate
            iRow++;
            // Thin spacer separating the profiles from the tariff blocks.
            OpexSheet.Rows[iRow].Height = 7; //spacer
            iRow++;
            // Heading for column 5, which holds the rate in each block below.
            OpexSheet.Cells[iRow, 5].Text = "Tariff rate";
            OpexSheet.Cells[iRow, 5].StyleName = "Years";
            // May place a page break here, reading and updating the shared counter; the last
            // argument is 6 here and 9 or 10 before the later blocks.
            InsertPageBreak(ref pagebreak, iRow, 6);
            iRow++;

            // TariffRate Gas
            ShowHeaderText(iRow);
            // Block heading row; its column 6 stays empty, although the block subtotal's range
            // includes it.
            OpexSheet.Cells[iRow, 1].Text = "-- Gas --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Builds a text formula that joins the Curr name, "/" and the gas unit abbreviation,
            // so the heading follows whatever currency Curr holds; the abbreviation itself is
            // fixed when the sheet is built.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + gas.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";
            // Subnode grouping the gas checkboxes, rates and yearly costs.
            OpexNode nodeTRPGas = OpexNode.Create(nodeTRP, "Gas", "Gas");
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            // The checkbox starts unticked, so this row's cost evaluates to 0 until the user ticks
            // it.
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            // Exposes the checkbox as a boolean value on the gas node.
            OpexNode.CreateValue(OpexSheet, nodeTRPGas, "Processing", "Processing", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The displayed rate is _TariffGasProcessing divided by Tariff_Gas_Conversion, and the
            // cost formula multiplies by Tariff_Gas_Conversion again. While this cell keeps its
            // formula, the two factors cancel and the cost effectively uses _TariffGasProcessing.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasProcessing/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            // Exposes the rate, labelled as currency per gas unit.
            OpexNode.CreateValue(OpexSheet, nodeTRPGas, "ProcessingRate", "Processing rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(gas.Abbr));
            // The gas-flow conversion again, this time read by the cost formula on this row.
            OpexSheet.Cells[iRow, _colConversionn].Value = dGasFlowConversion;
            // Cost is 0 when this row's column-3 checkbox is false. Otherwise it is 1000000 × the
            // year's gas profile (row iRowGasProductionProfile + 1) × this row's _dataColns cell,
            // then multiplied by this row's conversion cell and Tariff_Gas_Conversion. Ticked,
            // with profile 2.5, rate 0.1 and both conversions 1, this gives 1000000 × 2.5 × 0.1 =
            // 250000.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowGasProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            // Exposes the year span of the cost row, labelled with the currency.
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPGas, "ProcessingCost", "Processing cost", QValueType.Double, iRow, 6,
                                       _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            // Storage row, laid out exactly like processing but driven by its own checkbox and
            // _TariffGasStorage.
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPGas, "Storage", "Storage", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Same cancelling pair as processing: the rate divided here by Tariff_Gas_Conversion
            // is multiplied back by it in the cost formula.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasStorage/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPGas, "StorageRate", "Storage rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(gas.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dGasFlowConversion;
            // Same formula shape as processing; only the checkbox and rate read from this row
            // differ.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowGasProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPGas, "StorageCost", "Storage cost", QValueType.Double, iRow, 6,
                                       _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            // Gas subtotal row.
            OpexSheet.Cells[iRow, 1].Text = "Total gas";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Lifetime total, summing this row's year span from column 6 to _fieldLife + 5.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // First-year subtotal. The one-based range iRow - 2 to iRow covers the block's
            // heading, processing and storage rows; the heading contributes nothing. Adding a gas
            // row means widening the 2. Rounding to -3 digits gives the nearest thousand, so
            // 251400 shows as 251000.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Adds this subtotal's one-based address to the grand-total formula.
            totalTariffsPaidFormula += "+" + _dataCol1s + (iRow + 1);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7; //spacer
            // Possible page break before the NGL block.
            InsertPageBreak(ref pagebreak, iRow, 9);

            // TariffRate NGL
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- NGL --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // NGL heading per liquid-volume unit.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + ngl.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";
            // Subnode for the NGL checkboxes, rates and costs.
            OpexNode nodeTRPNGL = OpexNode.Create(nodeTRP, "Ngl", "NGL");
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "Processing", "Processing", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Liquid rates divide by Tariff_Liquid_Conversion, and the cost formula multiplies by
            // it again, in the same cancelling pattern as gas.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "ProcessingRate", "Processing rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(ngl.Abbr));
            // Liquid cost rows store the period conversion, not the gas-flow one.
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Reads the NGL profile row; otherwise the formula has the same shape as the gas cost
            // formula.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowNGLProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPNGL, "ProcessingCost", "Processing cost", QValueType.Double, iRow, 6,
                                       _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            // NGL storage, driven by its own checkbox and _TariffNGLStorage.
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "Storage", "Storage", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "StorageRate", "Storage rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Same NGL profile reference; only this row's checkbox and rate differ.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowNGLProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPNGL, "StorageCost", "Storage cost", QValueType.Double, iRow, 6, _fieldLife,
                                       GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            // Road, rail and marine rows appear only in the liquid blocks; the gas block stops at
            // storage.
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            // Boolean for road transport, exposed as TransRoad under the NGL node.
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "TransRoad", "Transport - road", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "TransRoadRate", "Transport - road rate", QValueType.Double, iRow,
                                 5, GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Road transport cost from the NGL profile and this row's rate.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowNGLProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPNGL, "TransRoadCost", "Transport - road cost", QValueType.Double, iRow,
                                       6, _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            // Rail transport row, built the same way as road.
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "TransRail", "Transport - rail", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "TransRailRate", "Transport - rail rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Rail cost from the NGL profile and this row's rate.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowNGLProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPNGL, "TransRailCost", "Transport - rail cost", QValueType.Double, iRow,
                                       6, _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            // Marine transport row, the last cost row in the NGL block.
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "TransMarine", "Transport - marine", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPNGL, "TransMarineRate", "Transport - marine rate", QValueType.Double, iRow,
                                 5, GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Marine cost from the NGL profile and this row's rate.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowNGLProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPNGL, "TransMarineCost", "Transport - marine cost", QValueType.Double, iRow,
                                       6, _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            // NGL subtotal row.
            OpexSheet.Cells[iRow, 1].Text = "Total NGL";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Lifetime NGL total across the year span.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The one-based range iRow - 5 to iRow spans the heading and the five NGL cost rows;
            // inserting or removing a row in this block means changing the 5.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Second term of the grand-total formula.
            totalTariffsPaidFormula += "+" + _dataCol1s + (iRow + 1);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7; //spacer
            // Possible page break before the LPG block.
            InsertPageBreak(ref pagebreak, iRow, 9);

            // TariffRate LPG
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- LPG --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The LPG heading uses the liquid-volume abbreviation held in ngl.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + ngl.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";
            // Subnode for the LPG checkboxes, rates and costs.
            OpexNode nodeTRPLPG = OpexNode.Create(nodeTRP, "Lpg", "LPG");
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "Processing", "Processing", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // LPG processing rate, with the same cancelling liquid conversion.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "ProcessingRate", "Processing rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Reads the LPG profile row instead of the NGL one.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowLPGProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPLPG, "ProcessingCost", "Processing cost", QValueType.Double, iRow, 6,
                                       _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "Storage", "Storage", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // LPG storage rate.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "StorageRate", "Storage rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // LPG storage cost from the LPG profile.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowLPGProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" +
                                                            _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPLPG, "StorageCost", "Storage cost", QValueType.Double, iRow, 6,
                                       _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "TransRoad", "Transport - road", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "TransRoadRate", "Transport - road rate", QValueType.Double, iRow,
                                 5, GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // LPG road cost from the LPG profile.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowLPGProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPLPG, "TransRoadCost", "Transport - road cost", QValueType.Double, iRow,
                                       6, _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "TransRail", "Transport - rail", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "TransRailRate", "Transport - rail rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // LPG rail cost from the LPG profile.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowLPGProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPLPG, "TransRailCost", "Transport - rail cost", QValueType.Double, iRow, 6,
                                       _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "TransMarine", "Transport - marine", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPLPG, "TransMarineRate", "Transport - marine rate", QValueType.Double, iRow,
                                 5, GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // LPG marine cost, the fifth and last LPG cost row.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowLPGProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1) +
                                                            "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPLPG, "TransMarineCost", "Transport - marine cost", QValueType.Double, iRow,
                                       6, _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total LPG";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Same five-row span as the NGL subtotal, covering the heading and the five LPG cost
            // rows.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Third term of the grand-total formula.
            totalTariffsPaidFormula += "+" + _dataCol1s + (iRow + 1);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7; //spacer
            iRow++;
            // Here the cursor moves past the spacer before the page-break call, so the break is
            // considered at the gasoline heading row itself rather than at the spacer.
            InsertPageBreak(ref pagebreak, iRow, 10);

            // TariffRate Gasoline
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Gasoline --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The gasoline heading also uses the liquid-volume abbreviation.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + ngl.Abbr + "\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";
            // Subnode for the gasoline checkboxes, rates and costs.
            OpexNode nodeTRPGasoline = OpexNode.Create(nodeTRP, "Gasoline", "Gasoline");
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "Processing", "Processing", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Gasoline processing rate, with the liquid conversion.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "ProcessingRate", "Processing rate", QValueType.Double, iRow,
                                 5, GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Reads the gasoline profile row.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowGasolineProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" +
                                                            _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPGasoline, "ProcessingCost", "Processing cost", QValueType.Double, iRow, 6,
                                       _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "Storage", "Storage", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "StorageRate", "Storage rate", QValueType.Double, iRow, 5,
                                 GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Gasoline storage cost from the gasoline profile.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowGasolineProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" +
                                                            _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPGasoline, "StorageCost", "Storage cost", QValueType.Double, iRow, 6,
                                       _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "TransRoad", "Transport - road", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "TransRoadRate", "Transport - road rate", QValueType.Double, iRow,
                                 5, GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Gasoline road cost from the gasoline profile.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowGasolineProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" +
                                                            _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPGasoline, "TransRoadCost", "Transport - road cost", QValueType.Double, iRow,
                                       6, _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "TransRail", "Transport - rail", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "TransRailRate", "Transport - rail rate", QValueType.Double, iRow,
                                 5, GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Gasoline rail cost from the gasoline profile.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowGasolineProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" +
                                                            _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPGasoline, "TransRailCost", "Transport - rail cost", QValueType.Double, iRow,
                                       6, _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false; OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "TransMarine", "Transport - marine", QValueType.Boolean, iRow, 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet, nodeTRPGasoline, "TransMarineRate", "Transport - marine rate", QValueType.Double, iRow,
                                 5, GetCurrencyPerUnit(ngl.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dPeriodConversion;
            // Gasoline marine cost, the fifth and last gasoline cost row.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + colNitrogen3 + (iRow + 1) + "=false,0,1000000*" +
                                                            _dataCol1s + (iRowGasolineProductionProfile + 1) + "*" + _dataColns + (iRow + 1) + ")*" +
                                                            _colConversions + (iRow + 1) + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeTRPGasoline, "TransMarineCost", "Transport - marine cost", QValueType.Double, iRow,
                                       6, _fieldLife, GetCurrency());

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total gasoline";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Same five-row span, covering the heading and the five gasoline cost rows.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Fourth and last term of the grand-total formula.
            totalTariffsPaidFormula += "+" + _dataCol1s + (iRow + 1);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7; //spacer
            iRow++;
            // Grand-total row for all tariffs paid.
            OpexSheet.Cells[iRow, 1].Text = "Total tariffs paid";
            ShowHeaderText(iRow);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Lifetime grand total across the year span.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            if (totalTariffsPaidFormula.Length == 0)
            {
                OpexSheet.Cells[iRow, 6].Value = 0;
            }
            else
            {
                // The formula is the four "+cell" terms joined together, one per subtotal; the
                // leading + acts as a unary plus and does not change the sum.
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], totalTariffsPaidFormula);
            }
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies column 6 of every row from the gas profile row down to this total row into
            // the next _fieldLife - 1 columns. Each year column gets the first-year formulas with
            // relative references shifted, while $-marked references such as the checkbox column
            // stay fixed. With _fieldLife 20 this fills columns 7 to 25. It has to run after all
            // first-year cells are written.
            OpexSheet.FillRange(iRowGasProductionProfile, 6, iRow - iRowGasProductionProfile + 1, 1, _fieldLife - 1, FarPoint.Win.Spread.FillDirection.Right);
            // Leaves the cursor one row past the grand total, ready for the caller.
            iRow++;

            // Stores the row after the section on the heading row's Tag, linking the section's
            // start row to its end.
            OpexSheet.Cells[heading, 1].Tag = iRow;
        }
    }
}
#endregion
