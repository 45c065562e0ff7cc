/*
 * Builds the sheet section that prices tariffs on gas and liquid production. It writes four
 * production profile rows, then gas, NGL, LPG and gasoline groups of tariff lines, each followed
 * by a total, and ends with a grand total. Each tariff line has a checkbox, a rate and a yearly
 * cost. Every cell is written only in the first-year column 6, and one FillRange at the end copies
 * it across the field life, so the formulas use relative references for the year and fixed ones
 * for what must not move. As each row is written, OpexNode values are bound to it, and the row
 * indexes captured for the profile rows feed the cost formulas further down.
 */
using System;
using System.Text;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using RalnoTo.Questor.Core;
using System.IO;
using RalnoTo.Questor.Domain.Scheduling;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngRegasOnshore : OpexBase
    {
        #region Tariffs
        /// <summary>
        /// Writes the "Tariffs received" section starting below iRow and leaves iRow on the
        /// section's last row. Only the first-year column (6) gets formulas here. The FillRange at
        /// the end copies them across the rest of the field life, so every formula below is written
        /// for year one and relies on relative references to move with the year.
        /// </summary>
        private void TariffsReceived(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Running counter handed to InsertPageBreak. Each call passes the number of rows in
            // the coming group, so that group can be kept on one page.
            int iPageBreakCounter = 10;

            // Despite its name, this collects one "+cell" term from each of the four group totals:
            // gas, NGL, LPG and gasoline. It starts empty and only grows, and the grand total
            // turns it into a formula at the very end.
            string sNGLTotal = "";
            // Absolute column prefix for the checkbox column (3), so the row number can be
            // appended to it. Because the column is absolute, FillRange keeps every year's IF test
            // pointed at the one checkbox on its row.
            string sConditionText = @"$" + GetColLetter(3) + @"$";

            // Default unit of category 83000. Its abbreviation is used only as a label: on the
            // NGL, LPG and gasoline rate headers and in the unit of their rate nodes. Nothing in
            // this method converts with it.
            QUnit quGLProfile = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(83000)
                                                .DefaultQUnit;

            // Default unit of category 79000. Despite the name, it labels only the gas group: its
            // rate header and the unit of the two gas rate nodes.
            QUnit quNGLProfile = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(79000)
                                                 .DefaultQUnit;

            //Fill in column widths for the headers
            iRow += 1;
            // Kept because iRow moves far past this row, and the very last statement writes the
            // section's end row onto this row's column-1 Tag.
            int iRowHeader = iRow;
            // Remembers where the tariffs-received block starts, for use outside this method.
            _rowTRRStart = iRow;
            // Column widths are set on the first row of the section, one row below where the
            // caller left iRow.
            DefineColumnWidths(iRow, 7);

            // The title row comes directly below the width row. Only the title uses the bold
            // style; the group labels further down use ShowHeaderText.
            iRow += 1;
            OpexSheet.Cells[iRow, 0].Text = "Tariffs received";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            // Root node of this section. The four profile values hang directly under it, and each
            // product group gets its own child node, created before any of that group's values are
            // bound.
            OpexNode nodeTariffs = OpexNode.Create(nodeParent,
                                                   "Received",
                                                   "Tariffs received");

            iRow += 1;
            // A thin 7-point spacer row separates the block visually. It holds no values, but it
            // is counted in the row offsets.
            OpexSheet.Rows[iRow].Height = 7F;

            // InsertYears advances iRow past the year header, so the profile rows start below it.
            InsertYears(ref iRow);

            // Default unit of category 75000. Its abbreviation appears in column 4 of the NGL, LPG
            // and gasoline profile rows, and its ID feeds the conversion factor below.
            QUnit quTariffProfile = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(75000)
                                                    .DefaultQUnit;

            // Factor that converts one unit of category 75000 into its default display unit. It is
            // written into each liquid row's conversion column, and liquid costs are multiplied by
            // it.
            double dTariffProfileConversion
                = CoreUnitDatabase.Convert(75000,
                                           quTariffProfile.ID,
                                           37060,
                                           1);


            // The gas profile row is the first row after the year header. It is also where the
            // closing FillRange starts, so column 6 is copied from this row down, and rows above
            // it are left as written.
            iRow += 1;
            OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
            ShowHeaderText(iRow);

            // Default unit of category 76000, the gas profile's unit. Its abbreviation labels the
            // profile row and the gas profile node, and its ID feeds dGPConversion.
            QUnit quGP = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(76000)
                                         .DefaultQUnit;
            // Same kind of factor for the gas profile's category. It is used on the gas profile
            // row and both gas cost rows.
            double dGPConversion = CoreUnitDatabase.Convert(76000,
                                                            quGP.ID,
                                                            41100,
                                                            1);

            // Column 4 holds the unit label. The next line stores the conversion factor, and each
            // cost row keeps its own copy of that factor, which its formula reads from its own row
            // rather than from this one.
            OpexSheet.Cells[iRow, 4].Text = quGP.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dGPConversion;
            // The name points at this row's conversion cell, so formulas elsewhere can refer to
            // the gas profile conversion by name.
            OpexSheet.AddCustomName(@"Tariff_Gas_Profile_Conversion",
                                    OpexSheet.Cells[iRow, _colConversionn].ToString(),
                                    0,
                                    0);
            // Year-one gas production starts at 0 as an editable input ("EdNo2dp"). FillRange
            // later copies this 0 across all years.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            // All four profile rows share this style, whether their first-year cell holds this
            // constant or a derived formula.
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

            // Named range for the whole field-life span of gas production, from column 6 to 5 +
            // _fieldLife.
            OpexSheet.AddCustomName(@"Tariff_Received_Gas_Profile",
                                    OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString(),
                                    0,
                                    0);
            // Binds the gas profile node to this row across columns 6 to 5 + _fieldLife, in the
            // gas unit. Every column after 6 stays empty until FillRange runs at the end of the
            // method.
            OpexNode.CreateYearlyValue(OpexSheet,
                                       nodeTariffs,
                                       "GasProdProfile",
                                       "Gas production profile",
                                       QValueType.Float,
                                       iRow,
                                       6,
                                       _fieldLife,
                                       quGP.Abbr);
            // Row indexes of the profile rows are kept because every cost formula below reads its
            // product's profile row. Each is used as index + 1 to match the 1-based formula rows.
            int iGasProdRow = iRow;

            // The three liquid profile rows must come directly after the gas row and in this
            // order: NGL, then LPG, then gasoline. Each formula reaches back to the gas row by a
            // fixed offset from its own row, so inserting a row between them would point them at
            // the wrong row.
            iRow += 1;
            OpexSheet.Cells[iRow, 1].Text = "NGL production profile";
            ShowHeaderText(iRow);

            OpexSheet.Cells[iRow, 4].Text = quTariffProfile.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            // Year-one NGL is derived from gas as (gas profile / _PlateauRateLiq) ×
            // _Tariff_PlateauNGL, passed to SpreadHelper.Round with 2. _dataCol1s + iRow uses the
            // 0-based iRow as a 1-based row, which names the row just above: the gas profile. For
            // example, with gas at index 19 and NGL at index 20, the text reads row 20, which is
            // index 19. A gas value of 10, _PlateauRateLiq of 5 and _Tariff_PlateauNGL of 3 give
            // 6.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                      SpreadHelper.Round("(" + _dataCol1s + iRow + "/_PlateauRateLiq)*_Tariff_PlateauNGL", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

            // The named range spans every year, even though only column 6 has a formula before
            // FillRange runs.
            OpexSheet.AddCustomName(@"Tariff_Received_NGL_Profile",
                                    OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString(),
                                    0,
                                    0);
            // Binds the NGL profile node across the field-life columns. Its unit is the
            // quTariffProfile abbreviation, not the gas unit.
            OpexNode.CreateYearlyValue(OpexSheet,
                                       nodeTariffs,
                                       "NglProdProfile",
                                       "NGL production profile",
                                       QValueType.Float,
                                       iRow,
                                       6,
                                       _fieldLife,
                                       quTariffProfile.Abbr);
            // Each of the five NGL cost formulas reads this row as iNGLProdRow + 1, so the value
            // must be captured before iRow moves on.
            int iNGLProdRow = iRow;

            iRow += 1;
            OpexSheet.Cells[iRow, 1].Text = "LPG production profile";
            ShowHeaderText(iRow);

            OpexSheet.Cells[iRow, 4].Text = quTariffProfile.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            // iRow - 1, read as a 1-based row, is two rows up, which is again the gas profile row.
            // LPG therefore scales gas by _Tariff_PlateauLPG and does not build on the NGL row
            // just above it.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                      SpreadHelper.Round("(" + _dataCol1s + (iRow - 1).ToString() + "/_PlateauRateLiq)*_Tariff_PlateauLPG", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

            // Like the other profile ranges, this named range covers 6 to 5 + _fieldLife. With a
            // 20-year life that is columns 6 to 25, which is 20 cells.
            OpexSheet.AddCustomName(@"Tariff_Received_LPG_Profile",
                                    OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString(),
                                    0,
                                    0);
            OpexNode.CreateYearlyValue(OpexSheet,
                                       nodeTariffs,
                                       "LpgProdProfile",
                                       "LPG production profile",
                                       QValueType.Float,
                                       iRow,
                                       6,
                                       _fieldLife,
                                       quTariffProfile.Abbr);
            // Read by the five LPG cost formulas.
            int iLPGProdRow = iRow;

            iRow += 1;
            OpexSheet.Cells[iRow, 1].Text = "Gasoline production profile";
            ShowHeaderText(iRow);

            OpexSheet.Cells[iRow, 4].Text = quTariffProfile.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            // iRow - 2 reaches back three rows to the gas profile. The offset grows by one on each
            // liquid row because each one sits one row further from gas.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                      SpreadHelper.Round("(" + _dataCol1s + (iRow - 2).ToString() + "/_PlateauRateLiq)*_Tariff_PlateauGasoline", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

            OpexSheet.AddCustomName(@"Tariff_Received_Gasoline_Profile",
                                    OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString(),
                                    0,
                                    0);
            OpexNode.CreateYearlyValue(OpexSheet,
                                       nodeTariffs,
                                       "GasolineProdProfile",
                                       "Gasoline production profile",
                                       QValueType.Float,
                                       iRow,
                                       6,
                                       _fieldLife,
                                       quTariffProfile.Abbr);
            // Read by the five gasoline cost formulas.
            int iGasolineProdRow = iRow;

            iRow += 1;
            // This spacer lies inside the range that FillRange later copies, but its column 6 is
            // empty, so it copies nothing.
            OpexSheet.Rows[iRow].Height = 7F;

            iRow += 1;
            // Column 5 holds each line's rate, so its heading goes there, styled like the year
            // headings.
            OpexSheet.Cells[iRow, 5].Text = "Tariff rate";
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Reserves 6 rows for the gas block before it starts.
            InsertPageBreak(ref iPageBreakCounter, iRow, 6);

            // Each group header puts its label in column 1 and the rate unit in column 5, and
            // leaves column 6 empty. That matters because the group total's SUM starts at this
            // header row.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Gas --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The column header shows the rate's unit, for example currency followed by "/" and
            // the unit abbreviation. The gas rates use the quNGLProfile unit.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"Curr&""/"+ quNGLProfile.Abbr + @"""");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // The node tree mirrors the sheet groups, and each CreateValue or CreateYearlyValue
            // binds a node to the row and column given. Cells must not move after these calls
            // without updating them.
            OpexNode nodeGas = OpexNode.Create(nodeTariffs, "Gas", "Gas");

            // Every tariff line uses the same columns: 2 for the name, 3 for the checkbox, 4 for
            // the currency label, 5 for the rate and 6 for the first-year cost.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            // Each tariff line is off by default, so its cost evaluates to 0 until the checkbox is
            // ticked.
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            // Node names such as Processing and ProcessingRate repeat in every group. They stay
            // distinct because each one is created under its own group node.
            OpexNode.CreateValue(OpexSheet,
                                 nodeGas,
                                 "Processing",
                                 "Processing",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            // The column-4 label is the formula Curr rather than fixed text, so it shows whatever
            // that name evaluates to.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The rate is the named tariff input divided by Tariff_Gas_Conversion. The cost
            // formula multiplies by the same factor, so the input's units come back in the yearly
            // cost.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasProcessing/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            // The rate node's unit is currency per quNGLProfile unit, which matches the group
            // header above.
            OpexNode.CreateValue(OpexSheet,
                                 nodeGas,
                                 "ProcessingRate",
                                 "Processing rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quNGLProfile.Abbr));
            // The gas cost rows use the gas conversion factor, not the liquid one, because they
            // scale the gas profile.
            OpexSheet.Cells[iRow, _colConversionn].Value = dGPConversion;
            // Cost = IF(checkbox off, 0, 1,000,000 × gas profile for this year × rate on this row)
            // × row conversion × Tariff_Gas_Conversion. The rate in column 5 was divided by
            // Tariff_Gas_Conversion, and the cost multiplies it back in, so the two cancel. For
            // example, a profile of 2 and a rate of 0.5 with both conversions at 1 give 1,000,000.
            // Row numbers get "+ 1" because the formula text uses 1-based sheet rows while iRow is
            // 0-based.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iGasProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            // Binds the yearly cost across the _fieldLife columns starting at 6, in the report
            // currency.
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeGas,
                                        "ProcessingCost",
                                        "Processing cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Storage repeats the processing line exactly. Only the named tariff input and the
            // node names differ, and it reads the same gas profile row through iGasProdRow.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGas,
                                 "Storage",
                                 "Storage",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasStorage/Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGas,
                                 "StorageRate",
                                 "Storage rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quNGLProfile.Abbr));
            // As on the processing line, only 1,000,000 × profile × rate sits inside the IF. When
            // the box is unticked the IF returns 0, and the two conversion factors outside it
            // multiply that 0, so a line that is off costs 0 whatever the factors are.
            OpexSheet.Cells[iRow, _colConversionn].Value = dGPConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iGasProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Gas_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeGas,
                                        "StorageCost",
                                        "Storage cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // The gas total must sit directly below its two lines, because its first-year SUM
            // counts fixed row offsets. Adding a gas tariff line means widening that range and
            // raising the 6-row page-break reservation.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total gas";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Column 5 on a total row holds the sum over all field-life years of that row's yearly
            // totals.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString() + ")");
            // This lifetime total in column 5 is written once and never copied, because FillRange
            // copies only column 6. With a 3-year field life it sums columns 6 to 8.
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The SUM covers 1-based rows iRow - 2 to iRow, which are indexes iRow - 3 to iRow -
            // 1. For example, with the header at 30, the lines at 31 and 32 and the total at 33,
            // it sums rows 31 to 33: the empty header cell, processing and storage.
            // SpreadHelper.Round is given -3 here, where the profile rows pass 2.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                      SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Records this total's first-year cell in 1-based sheet rows. The grand total later
            // adds up all the recorded cells.
            sNGLTotal += "+" + _dataCol1s + (iRow + 1);

            iRow += 1;
            // This spacer falls inside the FillRange span, but with nothing in column 6 it adds no
            // formula.
            OpexSheet.Rows[iRow].Height = 7F;

            // Reserves 9 rows for the NGL block: the header, five cost rows, the total, the spacer
            // and the next header.
            InsertPageBreak(ref iPageBreakCounter, iRow, 9);

            // Starting at this header, the NGL group takes seven rows: the header, five tariff
            // lines and the total. The total's -5 offset relies on there being exactly five lines.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- NGL --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The liquid groups label their rates with the quGLProfile unit, while the gas group
            // uses quNGLProfile.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"Curr&""/" + quGLProfile.Abbr + @"""");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Created once the header row is written and before any NGL line is bound, so every
            // NGL value node hangs under it.
            OpexNode nodeNgl = OpexNode.Create(nodeTariffs,
                                               "Ngl",
                                               "NGL");

            // The NGL lines follow the gas line layout, but their rate unit and conversions are
            // the liquid ones.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "Processing",
                                 "Processing",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Liquid rates are divided by Tariff_Liquid_Conversion, and the liquid cost formulas
            // multiply by it again.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            // Liquid rate nodes are labelled currency per quGLProfile unit, which matches the NGL
            // header.
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "ProcessingRate",
                                 "Processing rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            // Each liquid cost line keeps dTariffProfileConversion in its own conversion cell and
            // reads it back through _colConversions on the same row. For example, an NGL profile
            // of 4, _TariffNGLProcessing of 3 and Tariff_Liquid_Conversion of 2 make the rate 1.5.
            // With the row factor at 1, the cost is 1,000,000 × 4 × 1.5 × 1 × 2 = 12,000,000, the
            // same as 1,000,000 × 4 × 3.
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            // Same cost pattern as the gas rows, but it reads the NGL profile row and applies the
            // liquid conversions.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iNGLProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeNgl,
                                        "ProcessingCost",
                                        "Processing cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Storage and the three transport lines below repeat the NGL processing line. Only the
            // node names and the named tariff input in column 5 change.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "Storage",
                                 "Storage",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "StorageRate",
                                 "Storage rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iNGLProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeNgl,
                                        "StorageCost",
                                        "Storage cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // The transport lines are bound as TransRoad, TransRail and TransMarine, each with a
            // matching Rate and Cost node under the same group.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            // Like every line, road transport starts unticked, so it adds nothing to the NGL total
            // until its box is set.
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "TransRoad",
                                 "Transport - road",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "TransRoadRate",
                                 "Transport - road rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iNGLProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeNgl,
                                        "TransRoadCost",
                                        "Transport - road cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Rail follows the same pattern and reads the same NGL profile row.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "TransRail",
                                 "Transport - rail",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "TransRailRate",
                                 "Transport - rail rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iNGLProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeNgl,
                                        "TransRailCost",
                                        "Transport - rail cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Marine is the fifth and last NGL line. The total that follows counts back exactly
            // five lines to this one.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "TransMarine",
                                 "Transport - marine",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeNgl,
                                 "TransMarineRate",
                                 "Transport - marine rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iNGLProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeNgl,
                                        "TransMarineCost",
                                        "Transport - marine cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // The NGL total sums 1-based rows iRow - 5 to iRow, which are indexes iRow - 6 to iRow
            // - 1: the header and its five lines. For example, with the header at 36, the lines at
            // 37 to 41 and the total at 42, it sums rows 37 to 42.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total NGL";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                      SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // After this append, the grand-total string holds two terms: gas and NGL.
            sNGLTotal += "+" + _dataCol1s + (iRow + 1);

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7F;

            // LPG gets the same 9-row reservation as NGL, because its block has the same shape.
            InsertPageBreak(ref iPageBreakCounter, iRow, 9);

            // The LPG header uses the same liquid unit label as NGL.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- LPG --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"Curr&""/" + quGLProfile.Abbr + @"""");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Child node for the LPG lines. Its value names repeat the NGL ones, and the parent
            // node keeps them apart.
            OpexNode nodeLpg = OpexNode.Create(nodeTariffs,
                                               "Lpg",
                                               "LPG");

            // The five LPG lines copy the NGL lines exactly. Only the named inputs (_TariffLPG...)
            // and the profile row they read change.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "Processing",
                                 "Processing",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "ProcessingRate",
                                 "Processing rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            // Same liquid factor as the NGL lines, stored on this row for the formula below to
            // read.
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            // LPG costs read the LPG profile row captured in iLPGProdRow.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iLPGProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeLpg,
                                        "ProcessingCost",
                                        "Processing cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // LPG storage uses _TariffLPGStorage, divided by the liquid conversion like every
            // other liquid rate.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "Storage",
                                 "Storage",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "StorageRate",
                                 "Storage rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iLPGProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeLpg,
                                        "StorageCost",
                                        "Storage cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // LPG road transport follows the same pattern as the NGL road line.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "TransRoad",
                                 "Transport - road",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "TransRoadRate",
                                 "Transport - road rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iLPGProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeLpg,
                                        "TransRoadCost",
                                        "Transport - road cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // LPG rail transport keeps the same layout, so the LPG total's offsets match the NGL
            // ones.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "TransRail",
                                 "Transport - rail",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "TransRailRate",
                                 "Transport - rail rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iLPGProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeLpg,
                                        "TransRailCost",
                                        "Transport - rail cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Marine is the last of the five LPG lines that the LPG total counts back to.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "TransMarine",
                                 "Transport - marine",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeLpg,
                                 "TransMarineRate",
                                 "Transport - marine rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iLPGProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeLpg,
                                        "TransMarineCost",
                                        "Transport - marine cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // The LPG total uses the same -5 offset as NGL, so the header and five lines above are
            // summed.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total LPG";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                      SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // After this append, the string holds three terms.
            sNGLTotal += "+" + _dataCol1s + (iRow + 1);

            iRow += 1;
            // This spacer closes the LPG block before the gasoline page-break check.
            OpexSheet.Rows[iRow].Height = 7F;

            // The gasoline block is given 11 rows, which also covers the grand total that follows
            // it.
            InsertPageBreak(ref iPageBreakCounter, iRow, 11);

            // The gasoline header uses the liquid unit label, like NGL and LPG.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Gasoline --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"Curr&""/" + quGLProfile.Abbr + @"""");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            // Last group node. Its five lines follow the same layout as the NGL and LPG groups.
            OpexNode nodeGasoline = OpexNode.Create(nodeTariffs,
                                                    "Gasoline",
                                                    "Gasoline");

            // The gasoline lines read iGasolineProdRow and the _TariffGasoline... inputs. Apart
            // from that they match the other liquid groups.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "Processing",
                                 "Processing",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineProcessing/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "ProcessingRate",
                                 "Processing rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            // The liquid factor is stored once more on each gasoline line for its own formula.
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            // Gasoline costs read the gasoline profile row captured in iGasolineProdRow.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iGasolineProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeGasoline,
                                        "ProcessingCost",
                                        "Processing cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Gasoline storage follows the processing line above it.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "Storage",
                                 "Storage",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineStorage/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "StorageRate",
                                 "Storage rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iGasolineProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeGasoline,
                                        "StorageCost",
                                        "Storage cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Gasoline road transport uses the same IF and conversion pattern as every cost line.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "TransRoad",
                                 "Transport - road",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRoad/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "TransRoadRate",
                                 "Transport - road rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iGasolineProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeGasoline,
                                        "TransRoadCost",
                                        "Transport - road cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Gasoline rail transport reads the same gasoline profile row.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "TransRail",
                                 "Transport - rail",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRail/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "TransRailRate",
                                 "Transport - rail rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iGasolineProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeGasoline,
                                        "TransRailCost",
                                        "Transport - rail cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // Fifth gasoline line. The gasoline total's -5 offset ends here.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "TransMarine",
                                 "Transport - marine",
                                 QValueType.Bool,
                                 iRow,
                                 3);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportMarine/Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexNode.CreateValue(OpexSheet,
                                 nodeGasoline,
                                 "TransMarineRate",
                                 "Transport - marine rate",
                                 QValueType.Float,
                                 iRow,
                                 5,
                                 GetCurrencyPerUnit(quGLProfile.Abbr));
            OpexSheet.Cells[iRow, _colConversionn].Value = dTariffProfileConversion;
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                     @"IF(" + sConditionText + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iGasolineProdRow + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + ")*" + _colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet,
                                        nodeGasoline,
                                        "TransMarineCost",
                                        "Transport - marine cost",
                                        QValueType.Float,
                                        iRow,
                                        6,
                                        _fieldLife,
                                        GetCurrency());

            // The gasoline total sums the gasoline header and its five lines, with the same
            // offsets as NGL and LPG.
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total gasoline";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                      SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Fourth and last term, so the string is complete before the grand total reads it.
            sNGLTotal += "+" + _dataCol1s + (iRow + 1);

            iRow += 1;
            // This spacer separates the last group from the grand total. Because the grand total
            // adds named cells rather than a block of rows, the spacer is never counted.
            OpexSheet.Rows[iRow].Height = 7F;

            // The grand total has the same layout as the group totals. Its first-year cell adds
            // the four group-total cells instead of summing a range of rows.
            iRow += 1;
            OpexSheet.Cells[iRow, 1].Text = "Total tariffs received";
            ShowHeaderText(iRow);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, 5 + _fieldLife].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Every product group appends to sNGLTotal above, so the formula branch is the one
            // taken with the rows as laid out here.
            if (sNGLTotal.Length == 0)
            {
                // A plain number rather than a formula. FillRange would copy the 0 across the
                // years like any other column-6 value.
                OpexSheet.Cells[iRow, 6].Value = 0;
            }
            else
            {
                // The text starts with "+", for example "+G40+G48+G56+G64", which the sheet
                // accepts as a leading unary plus.
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                                          sNGLTotal);
            }
            // The style is set after either branch, so the grand total looks the same whether it
            // holds 0 or a formula.
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies column 6 from the gas profile row down to the grand total into the next
            // _fieldLife - 1 columns. For example, with a 20-year field life, columns 6 to 25 are
            // filled by copying into 19 columns. Relative column letters in the formulas then
            // point at each year, while the "$" in sConditionText keeps the checkbox column fixed.
            // Any row added to this section must sit between iGasProdRow and iRow to be copied.
            OpexSheet.FillRange(iGasProdRow,
                                6,
                                iRow - iGasProdRow + 1,
                                1,
                                _fieldLife - 1,
                                FillDirection.Right);

            // iRow ends one row below the grand total, and that same value is what the Tag on the
            // header row records.
            iRow += 1;
            // Stores the first row after the section on the header row's Tag, so code that reads
            // the sheet later can find where this section ends.
            OpexSheet.Cells[iRowHeader, 1].Tag = iRow;
        }
        #endregion
    }

}
