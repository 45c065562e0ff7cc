/*
 * Builds the "Tariffs received" block of the opex sheet by writing labels, styles, named ranges
 * and formulas into a FarPoint SheetView, starting below the caller's row. Four production profile
 * rows come first: a gas row, then NGL, LPG and gasoline rows that are each derived from the gas
 * row. Each product then gets a group of tariff rows and a rounded subtotal row. A tariff row's
 * yearly charge is the profile times a rate times a unit conversion, and a per-row checkbox
 * switches it on or off. A final row adds the four subtotals, and one FillRange copies every
 * first-year formula across the field life; the caller's row index advances by reference and the
 * block's first row is recorded in _rowTRRStart.
 */
using System;

using FarPoint.Win.Spread;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        /// <summary>
        /// Expects iRow to hold the last row already used, because every step pre-increments it; on
        /// return it is one past the grand total row. Formulas write a row as its zero-based index
        /// plus one, since the sheet's A1-style references number rows from 1. A bare iRow in a
        /// formula therefore points at the row above.
        /// </summary>
        void TariffsReceived(SheetView OpexSheet, ref int iRow)
        {
            // Running counter that is passed by reference to each InsertPageBreak call, so its
            // value carries over from one product group to the next; it starts at 10.
            int count = 10;
            string total = "";
            // Absolute-reference prefix for column 3, the checkbox column. The row number is
            // appended after the second dollar sign, so both column and row stay fixed when
            // FillRange copies the year formulas to the right, and every year of a tariff row
            // reads the same checkbox.
            string trrCol = "$" + GetColLetter(3) + "$";

            // The block's first row stays blank apart from column widths and, at the very end, a
            // Tag. Its index is kept locally and in the shared field _rowTRRStart.
            iRow++;
            int subtotalRowId = iRow;
            _rowTRRStart = iRow;

            DefineColumnWidths(iRow, 7);

            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Tariffs received";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            // A thin 7-point spacer separates the title from the year header that InsertYears
            // writes; that call also takes iRow by reference.
            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            InsertYears(ref iRow);

            // Factor that converts one unit of the default hydrocarbon liquid volume unit into
            // barrels, for example 1 when the default unit is already barrels. It is computed once
            // here and shared by the NGL, LPG and gasoline profile rows and by every liquid tariff
            // row.
            QUnit qunitNGL = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.HydrocarbonLiquidVolume).DefaultQUnit;
            double liqConversion = CoreUnitDatabase.Convert(QUnitCategoryID.HydrocarbonLiquidVolume, qunitNGL.ID, QUnitID.BBL, 1);

            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
            ShowHeaderText(iRow);
            // Same approach for gas: one default gas volume unit expressed in Mscf, used by the
            // gas profile row and its two tariff rows.
            QUnit qunitGas = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasVolume).DefaultQUnit;
            double gasConversion = CoreUnitDatabase.Convert(QUnitCategoryID.GasVolume, qunitGas.ID, QUnitID.MSCF, 1);
            OpexSheet.Cells[iRow, 4].Text = qunitGas.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The factor is stored as a plain value in the conversion column so formulas on this
            // row can multiply by it. The name Tariff_Gas_Profile_Conversion exposes this cell to
            // formulas elsewhere in the workbook.
            OpexSheet.Cells[iRow, _colConversionn].Value = gasConversion;
            OpexSheet.AddCustomName("Tariff_Gas_Profile_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            // The gas profile starts as a literal 0 in the first year column, styled as an
            // editable number. FillRange at the end copies it to every year, so the whole profile
            // starts at zero.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            // The named range spans columns 6 through _fieldLife + 5, which is exactly _fieldLife
            // year columns; for a 20-year field life that is columns 6 to 25.
            OpexSheet.AddCustomName("Tariff_Received_Gas_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            // Kept so the gas tariff rows below can point back at this profile, written as
            // gasProfileRowId + 1 in A1 numbering.
            int gasProfileRowId = iRow;

            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "NGL production profile";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = qunitNGL.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;

            // Appending the zero-based iRow addresses the gas profile row directly above. The NGL
            // profile is that gas value times _Tariff_PlateauNGL / _PlateauRateLiq, rounded to 2
            // decimals. With gas 100, plateau liquid rate 50 and NGL plateau 10, the first year is
            // ROUND((100/50)*10,2) = 20. This method does not define either name.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + iRow + "/_PlateauRateLiq)*_Tariff_PlateauNGL", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexSheet.AddCustomName("Tariff_Received_NGL_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            int nglProfileRowId = iRow;

            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "LPG production profile";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = qunitNGL.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;

            // iRow - 1 reaches back two rows, past the NGL row, to the gas profile row. LPG is
            // therefore also a fraction of gas, scaled by _Tariff_PlateauLPG.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + (iRow - 1) + "/_PlateauRateLiq)*_Tariff_PlateauLPG", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexSheet.AddCustomName("Tariff_Received_LPG_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            int lpgProfileRowId = iRow;

            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Gasoline production profile";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = qunitNGL.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;

            // iRow - 2 likewise lands on the gas profile row three rows up. Inserting or
            // reordering profile rows means adjusting these offsets.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(" + _dataCol1s + (iRow - 2) + "/_PlateauRateLiq)*_Tariff_PlateauGasoline", 2));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexSheet.AddCustomName("Tariff_Received_Gasoline_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            int gasolineProfileRowId = iRow;

            // -------------------ACQUIRE TARIFFS---------------------
            iRow++;
            // The spacer and the "Tariff rate" caption sit above column 5, which holds each tariff
            // row's rate.
            OpexSheet.Rows[iRow].Height = 7f;
            iRow++;
            OpexSheet.Cells[iRow, 5].Text = "Tariff rate";
            OpexSheet.Cells[iRow, 5].StyleName = "Years";
            // Page-break bookkeeping for the gas group. The third argument differs by group: 6
            // here, 9 for NGL and LPG, and 11 for gasoline.
            InsertPageBreak(ref count, iRow, 6);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Gas --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The column 5 header joins the sheet name Curr with "/Mscf", so the caption follows
            // whatever text Curr evaluates to.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/Mscf\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            // The checkbox in column 3 starts unchecked, so each tariff row yields 0 until it is
            // ticked.
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The rate cell takes its value from the named input _TariffGasProcessing instead of
            // holding a number, and is shown with four decimals.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasProcessing");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            // Each tariff row carries its own copy of the conversion factor, and its year formula
            // reads that copy from the same row.
            OpexSheet.Cells[iRow, _colConversionn].Value = gasConversion;
            // Yearly charge is IF(checkbox=false, 0, 1000000 × profile × rate) × conversion. The
            // profile comes from gasProfileRowId through _dataCol1s; the rate (through _dataColns)
            // and the conversion (through _colConversions) come from this row. With profile 2,
            // rate 0.5 and conversion 1 the result is 1,000,000. When the box is unchecked the
            // result is 0, because the conversion multiplies the IF result.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasStorage");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = gasConversion;
            // Storage uses the same formula shape against the same gas profile row; only its own
            // checkbox and rate differ.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total gas";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // Column 5 sums this row across every year column, 6 to _fieldLife + 5, giving a
            // life-of-field figure.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Sums A1 rows iRow-2 to iRow, which are zero-based rows iRow-3 to iRow-1: the "-- Gas
            // --" header, whose column 6 is empty, plus processing and storage. ROUND with -3
            // rounds to the nearest thousand, so 1,234,567 becomes 1,235,000.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // Appends "+" and a reference to this total row, written as iRow + 1 in A1 numbering.
            // After all four groups the string reads like "+r1+r2+r3+r4", and the leading plus
            // still forms a valid formula.
            total += "+" + _dataCol1s + (iRow + 1);

            //--------------------NGL--------------------

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            InsertPageBreak(ref count, iRow, 9);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- NGL --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/bbl\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLProcessing");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            // The NGL group has five tariff rows (processing, storage, road, rail, marine) instead
            // of gas's two. All five point at nglProfileRowId and carry liqConversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (nglProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLStorage");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (nglProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRoad");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (nglProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRail");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (nglProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportMarine");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (nglProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total NGL";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // With five tariff rows the offset widens to iRow - 5, covering the header and all
            // five rows above this total. Adding or removing a tariff row in this group means
            // changing this offset.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // Adds the NGL subtotal reference to the grand-total string.
            total += "+" + _dataCol1s + (iRow + 1);

            //--------------------LPG--------------------

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            InsertPageBreak(ref count, iRow, 9);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- LPG --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/bbl\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGProcessing");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            // LPG tariff rows repeat the NGL row shape, but read the LPG profile through
            // lpgProfileRowId.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (lpgProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGStorage");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (lpgProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRoad");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (lpgProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRail");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (lpgProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportMarine");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (lpgProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total LPG";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Same iRow - 5 span as the NGL total: the LPG header plus its five tariff rows.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            total += "+" + _dataCol1s + (iRow + 1);

            //--------------------GASOLINE--------------------

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            // The gasoline group passes 11 to the page-break helper, the largest of the four
            // values.
            InsertPageBreak(ref count, iRow, 11);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "-- Gasoline --";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/bbl\"");
            OpexSheet.Cells[iRow, 5].StyleName = "Years";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Processing";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineProcessing");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            // Gasoline tariff rows read the gasoline profile through gasolineProfileRowId, with
            // the same five-row shape as NGL and LPG.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Storage";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineStorage");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - road";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRoad");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRail");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
            OpexSheet.Cells[iRow, 3].Value = false;
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportMarine");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
            OpexSheet.Cells[iRow, _colConversionn].Value = liqConversion;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + trrCol + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineProfileRowId + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total gasoline";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Same iRow - 5 span: the gasoline header plus its five tariff rows.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + iRow + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // The fourth and last subtotal reference, which completes the grand-total string.
            total += "+" + _dataCol1s + (iRow + 1);

            //--------------------Totals--------------------

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Total tariffs received";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // The grand total's column 5 sums its own year columns, in the same way as each
            // subtotal row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

            // Writes a literal 0 when no subtotal reference was collected; otherwise the collected
            // string becomes the first-year formula.
            if (total.Length == 0)
            {
                OpexSheet.Cells[iRow, 6].Value = 0;
            }
            else
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], total);
            }
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // Copies column 6, from the gas profile row down through this grand total row (iRow -
            // gasProfileRowId + 1 rows), into the next _fieldLife - 1 columns. Together with
            // column 6 this fills all _fieldLife year columns. A row added to this block gets
            // later-year formulas only if it lies inside this range.
            OpexSheet.FillRange(gasProfileRowId, 6, (iRow - gasProfileRowId) + 1, 1, (_fieldLife - 1), FillDirection.Right);

            iRow++;
            // Stores the index of the row after the block in the Tag of the block's first row, so
            // the end of this section can be found from the row recorded in _rowTRRStart.
            OpexSheet.Cells[subtotalRowId, 1].Tag = iRow;
        }
    }
}
