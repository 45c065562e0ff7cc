/*
 * Builds two sections of the onshore LNG liquefaction opex sheet: field/project costs and a
 * tariffs summary. Each method writes rows downward from the shared row cursor iRow, passed by
 * ref, and leaves it just past its section. It also stores that next row in the Tag of the
 * section's heading row. Year-one formulas go in column 6, column 5 sums the year columns, and
 * FillRange copies column 6 across the remaining years. Named cells such as PctAdmin, AreaConv and
 * LandRate hold inputs that later formulas use by name, so those rows must be written before the
 * rows that refer to them.
 */
using System;
using System.Text;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.SharedResources;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        /// <summary>
        /// Writes one insurance row whose year-one value is the component's total CAPEX times the
        /// presence flag for the current year. It appends a reference to that cell to
        /// sumExpression, converting the 0-based row to a 1-based A1 row number without a $ anchor.
        /// </summary>
        private void BuildInsuranceRow(SheetView opexSheet, int row, string compPrefix, int compNo, ref string sumExpression)
        {

            ShowHeaderText(row);
            SetSpreadFormula(opexSheet.Cells[row, 2], compPrefix + "_Name_" + compNo.ToString());
            opexSheet.Cells[row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[row, 6], compPrefix + "_TotalCAPEX_" + compNo.ToString() + "*INDEX(" + compPrefix + "_Presence_" + compNo.ToString() + ",1," + ThisYearRef() + ")");
            opexSheet.Cells[row, 6].StyleName = "EdNo";

            // For row 30 this appends "+" plus the data column and 31.
            sumExpression += "+" + _dataCol1s + (row + 1);
        }
        /// <summary>
        /// Builds the field/project cost block from a top section of inputs and a second section of
        /// yearly cost rows. It accumulates each yearly cost cell in sumExpression so that the
        /// Total cost row can add them.
        /// </summary>
        private void FieldProjectOpex(SheetView OpexSheet, ref int iRow)
        {
            string sumExpression = string.Empty;
            iRow++;
            // Stores the section's start row for use outside this method, while rowFPheading keeps
            // it locally for the closing Tag.
            _rowFPStart = iRow;
            int rowFPheading = iRow;

            DefineColumnWidths(iRow, 6);

            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Field / project costs";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            // The three percentage input rows exist only when a personnel cost total row has been
            // set. The Administration, Warehousing and Operations support rows later depend on
            // these names.
            if (_rowOPTotal > 0)
            {
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "Admin (% of personnel costs)";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = string.Empty;
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PctAdmin");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                // Each input cell is registered as a workbook name so the yearly formulas below
                // can refer to it independently of column when filled right.
                OpexSheet.AddCustomName("PctAdmin", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "Warehousing (% of personnel costs)";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = string.Empty;
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PctAdminWarehousing");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("PctAdminWarehousing", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "Operations support (% of direct costs)";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = string.Empty;
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PctAdminCorporate");
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexSheet.AddCustomName("PctAdminCorporate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            }

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            // The conversion between the user's default area unit and hectares is placed in a
            // spacer row's conversion column as AreaConv. The land cost and LNG area formulas use
            // it to move between hectare-based data and the displayed unit.
            QUnit defArea = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.SizeAreaCategoryID).DefaultQUnit;
            double val = CoreUnitDatabase.Convert(QUnitCategoryID.SizeAreaCategoryID, defArea.ID, QUnitID.ha, 1);
            OpexSheet.Cells[iRow, _colConversionn].Value = val;
            OpexSheet.AddCustomName("AreaConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Land costs";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
            // The ELandCombo style makes this a choice cell: its value, starting at 0, selects
            // both the _LandCost row and the CHOOSE branch in the land cost formula.
            OpexSheet.Cells[iRow, 5].StyleName = "ELandCombo";
            OpexSheet.AddCustomName("LandRate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            // Land Cost row
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Land cost per " + defArea.Abbr;
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // LandRate+1 turns the 0-based combo choice into the 1-based row that INDEX expects.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INDEX(_LandCost,LandRate+1,1)*AreaConv");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("LandCostPerUnitArea", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            if (_noLNG > 0)
            {
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "LNG liquefaction facility land area";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = defArea.Abbr;
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The summed LNG area is divided by AreaConv and rounded to three significant
                // figures before display.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], ConvertToSigFigs("SUM(LNG_Area)/AreaConv", 3));
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("AreaLNG", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            }

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            InsertYears(ref iRow);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            // rowFPstart is the spacer row before the first yearly cost row. FillRange starts
            // here, so every row from here to Total cost is copied across the years.
            int rowFPstart = iRow;
            if (_rowOPTotal > 0)
            {
                iRow++;
                // Administration row
                OpexSheet.Cells[iRow, 1].Text = "Administration";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Column 5 sums year columns 6 to _fieldLife+5, so a 20-year field life covers
                // columns 6 to 25.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // Year-one admin cost is PctAdmin percent of the personnel total in the same
                // column, rounded to the nearest thousand by the -3 digits. _rowOPTotal is used as
                // the row number as stored, without the +1 applied to iRow.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("PctAdmin/100*" + _dataCol1s + _rowOPTotal.ToString(), -3));
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

                // The $ fixes the row but leaves the column relative, so when filled right each
                // year's total adds that year's cost cells.
                sumExpression += "+" + _dataCol1s + "$" + (iRow + 1).ToString();

                iRow++;
                // Warehousing row
                OpexSheet.Cells[iRow, 1].Text = "Warehousing";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("PctAdminWarehousing/100*" + _dataCol1s + _rowOPTotal.ToString(), -3));
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

                sumExpression += "+" + _dataCol1s + "$" + (iRow + 1).ToString();

                iRow++;
                // Operations support row
                OpexSheet.Cells[iRow, 1].Text = "Operations support";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // Operations support is a percentage of the direct-cost total row rather than the
                // personnel total.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("PctAdminCorporate/100*" + _dataCol1s + _rowDCTotal.ToString(), -3));
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                // The row index is kept in _OpsSupportRow for use after this section is built.
                _OpsSupportRow = iRow;

                sumExpression += "+" + _dataCol1s + "$" + (iRow + 1).ToString();
            }

            if (_noLNG > 0)
            {
                iRow++;
                OpexSheet.Rows[iRow].Height = 7f;

                // Land Cost section
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "Land costs";
                ShowHeaderText(iRow);
                if (_noLNG > 0)
                {
                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "LNG liquefaction facilities";
                    ShowHeaderText(iRow);
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    // CHOOSE on the land option gives three behaviours. Option 0 charges area
                    // times rate every year, option 1 charges it only where the year row equals 1,
                    // and option 2 charges nothing. The result is rounded to thousands.
                    string expYearExp = SpreadHelper.Round("CHOOSE((LandRate+1),AreaLNG*LandCostPerUnitArea,IF(" + _dataCol1s + _yearRow.ToString() + "=1,AreaLNG*LandCostPerUnitArea,0),0)", -3);
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], expYearExp);
                    OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

                    sumExpression += "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }
            }

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            // Special items row
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Special items";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Special items start at zero as an editable year value and are always added to the
            // total. As a result, sumExpression is never empty when the total formula is built.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

            sumExpression += "+" + _dataCol1s + "$" + (iRow + 1).ToString();

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            // Total row
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Total cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // sumExpression begins with "+", as in "+G$45+G$46", which a formula accepts as a
            // leading unary plus. The whole sum is then rounded to thousands.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sumExpression, -3));
            AddRowToFixedOpexCost(iRow);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // FillRange copies column 6 for the rows from rowFPstart to the total into
            // _fieldLife-1 further columns. Relative columns advance while $-anchored rows and
            // named inputs stay fixed.
            OpexSheet.FillRange(rowFPstart, 6, iRow - rowFPstart + 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow++;
            // The heading row's Tag records the first row after this section.
            OpexSheet.Cells[rowFPheading, 1].Tag = iRow;
        }
        /// <summary>
        /// Builds the tariffs summary block after the detailed paid and received sections. It must
        /// run those two first, because each leaves iRow one past its last row, and that row is
        /// what the summary links to.
        /// </summary>
        private void Tariffs(SheetView OpexSheet, ref int iRow)
        {
            TariffsPaid(OpexSheet, ref iRow);
            // iRow-1 is the last row written by TariffsPaid, taken as the row holding its yearly
            // values.
            int tariffsPaidRow = iRow - 1;
            TariffsReceived(OpexSheet, ref iRow);
            int tariffsReceivedRow = iRow - 1;

            iRow++;
            int tariffsHeading = iRow;
            _rowTRStart = iRow;
            DefineColumnWidths(iRow, 7);

            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Tariffs";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            InsertYears(ref iRow);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            iRow++;
            _rowTarrifsPaid = iRow;
            ShowHeaderText(iRow);
            // The Tag links this button-styled row to the start row of the detailed tariffs-paid
            // section.
            OpexSheet.Cells[iRow, 0].Tag = _rowTRPStart;
            OpexSheet.Cells[iRow, 1].Text = "Tariffs paid";
            OpexSheet.Cells[iRow, 1].StyleName = "btnTariffPaidCost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Adds 1 to turn the 0-based detail row into an A1 row number. The column stays
            // relative so the fill moves it to each year.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + $"{tariffsPaidRow + 1}");
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            iRow++;
            _rowTarrifsReceived = iRow;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 0].Tag = _rowTRRStart;
            OpexSheet.Cells[iRow, 1].Text = "Tariffs received";
            OpexSheet.Cells[iRow, 1].StyleName = "btnTariffReceivedCost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + $"{tariffsReceivedRow + 1}");
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Tariffs total";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // With paid at row p (0-based), received at p+1, a spacer and the total at p+3 = iRow,
            // the A1 rows iRow-2 and iRow-1 are p+1 and p+2. These are the paid and received rows,
            // so the total is paid minus received.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], $"{_dataCol1s}{iRow - 2}-{_dataCol1s}{iRow - 1}");
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // The fill covers four rows: paid, received, the spacer and the total. Each is copied
            // across _fieldLife-1 further year columns.
            OpexSheet.FillRange(iRow - 3, 6, 4, 1, _fieldLife - 1, FillDirection.Right);

            iRow++;
            OpexSheet.Cells[tariffsHeading, 1].Tag = iRow;
        }
    }
}
