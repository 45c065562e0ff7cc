/*
 * Builds the offshore operating-expense spreadsheet. OpexCalculation lays out each cost section in
 * turn, then a summary block whose formulas link back to each section's total row. DirectCosts and
 * OperatingPersonnel build the direct-cost part under that summary. One row cursor, passed by
 * reference, runs through every builder, so each section starts where the previous one stopped and
 * the call order fixes the layout. Total rows are kept in shared fields and written as
 * row-absolute A1 references, so a first-year formula filled rightward across the field-life
 * columns picks up each later year.
 */
namespace RalnoTo.Questor.Domain.Opex
{
    using FarPoint.Win.Spread;

    using RalnoTo.Questor.Core;
    using RalnoTo.Questor.QuestorShared;

    public sealed partial class OpexOffshore : OpexBase
    {
        #region Operating Expenses

        /// <summary>
        /// Appends the five cost sections, then a summary whose first-year column references their
        /// totals. In the summary, column 5 of each row sums its yearly columns 6 to _fieldLife +
        /// 5, and the grand total row adds the section totals together.
        /// </summary>
        void OpexCalculation(SheetView OpexSheet, ref int iRow)
        {
            // Collects one "+column$row" term for each direct-cost component row shown in the
            // summary; the terms together become the first-year formula of the direct costs total
            // row.
            string clearText = "";

            iRow = iRow + 1;
            // Keeps the 0-based first row of all sections; the summary's Direct costs header
            // stores it in a tag.
            _rowOpexStart = iRow;
            OpexNode oNode = Structure;

            // DirectCosts must run first, because it sets _rowOPTotal, _rowIMTotal, _rowLCTotal,
            // _rowWCTotal and _rowINTotal, which the summary reads below.
            DirectCosts(OpexSheet, oNode, ref iRow);
            // At this point the value only marks direct costs as present (anything above -1). The
            // summary's own direct-costs total row overwrites it later, and that later row is the
            // one the grand total uses.
            _rowDCTotal = iRow + 1;

            this.FieldProjectOpex(OpexSheet, oNode, ref iRow);
            // Each total row is read from iRow straight after its call. For comparison,
            // OperatingPersonnel leaves iRow one past its 0-based total row, which is the same
            // number as that row's 1-based A1 row.
            _rowFPTotal = iRow;
            // gt starts the grand-total formula. Each term keeps the column relative and the row
            // absolute: with _rowFPTotal at 120 the term ends in $120, and filling right moves
            // only the column letter.
            string gt = "+" + _dataCol1s + "$" + _rowFPTotal.ToString();

            this.Tariffs(OpexSheet, Structure, ref iRow);
            _rowTRTotal = iRow;
            gt = gt + "+" + _dataCol1s + "$" + _rowTRTotal.ToString();

            this.CO2Emissions(OpexSheet, oNode , ref iRow);
            _rowCO2Total = iRow;
            gt = gt + "+" + _dataCol1s + "$" + _rowCO2Total.ToString();

            this.Leases(OpexSheet, Structure, ref iRow);
            _rowLSTotal = iRow;
            // gt now holds the four non-direct terms. The direct-costs term is added inside the
            // direct-costs branch, once the summary's own direct-costs total row exists.
            gt = gt + "+" + _dataCol1s + "$" + _rowLSTotal.ToString();

            iRow = iRow + 1;

            // The top-left cell's tag records where the summary block starts. row0 keeps the same
            // row so that its column 1 can be tagged with the block's end at the finish.
            OpexSheet.Cells[0, 0].Tag = iRow;
            int row0 = iRow;

            this.DefineColumnWidths(iRow, 0);
            iRow = iRow + 1;

            // Grand total of offshore operating cost.
            OpexSheet.Cells[iRow, 0].Text = "Offshore operating cost summary";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBoldRed";
            // InsertYears takes the row cursor by ref, and the grand total row goes on the row
            // after wherever it leaves it.
            this.InsertYears(ref iRow);
            iRow = iRow + 1;

            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Grand total operating cost";
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtMedBoldRed";
            // The label spans columns 1 to 3, so columns 2 and 3 only receive the background
            // style.
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, 2].StyleName = "MainBackground";
            OpexSheet.Cells[iRow, 3].StyleName = "MainBackground";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, 6].StyleName = "LcCurRed";
            // Sums the yearly columns 6 through _fieldLife + 5. With _fieldLife at 20 that is
            // columns 6 to 25, which is twenty years.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCurRed";

            // row00 keeps the grand total row so its first-year formula can be set at the end,
            // after gt has gained the direct-costs term.
            int row00 = iRow;

            _rowGrandTotal = iRow + 1;
            // _rowGrandTotal is the 1-based row number: row index 300 becomes 301. Cell [0,5]
            // shows the grand total through _totalsColns joined to that number.
            SetSpreadFormula(OpexSheet.Cells[0, 5], _totalsColns + _rowGrandTotal.ToString());
            OpexSheet.Cells[0, 5].StyleName = "LcCurRed";

            // nRow counts every row from the first one below the Direct costs header down to the
            // variable OPEX row, hidden and blank rows included. One FillRange can then copy all
            // their first-year formulas rightward at once.
            int nRow = 0;

            // Direct Operating cost
            if (_rowDCTotal > -1)
            {
                iRow = iRow + 1;
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Direct costs";
                OpexSheet.Cells[iRow, 1].StyleName = "DirectCostText";
                // Column 1 tags on summary rows hold section rows; this header's tag is the
                // 0-based start of all sections.
                OpexSheet.Cells[iRow, 1].Tag = _rowOpexStart;

                if (_rowOPTotal > -1)
                {
                    iRow = iRow + 1;
                    nRow += 1;
                    this.ShowHeaderText(iRow);
                    // Each component row tags column 0 with the component's start row and column 1
                    // with its total row. Its column 6 simply references that total.
                    OpexSheet.Cells[iRow, 0].Tag = _rowOPStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnOperatingCost";
                    OpexSheet.Cells[iRow, 2].Value = "Operating personnel";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    OpexSheet.Cells[iRow, 1].Tag = _rowOPTotal;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowOPTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    // Adding 1 converts this 0-based summary row into its 1-based A1 number. For
                    // example, row index 305 appends a term ending in $306 for the direct costs
                    // total.
                    clearText = clearText + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }

                if (_rowIMTotal > -1)
                {
                    iRow = iRow + 1;
                    nRow += 1;
                    // An extra zero-height row carries in its column 1 tag _rowIMTop, the value
                    // InspectionAndMaintenance returned. The row still counts toward nRow, so the
                    // block fill spans it.
                    OpexSheet.Cells[iRow, 1].Tag = _rowIMTop;
                    OpexSheet.Rows[iRow].Height = 0;

                    iRow = iRow + 1;
                    nRow += 1;
                    this.ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowIMStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnInspectionCost";
                    OpexSheet.Cells[iRow, 2].Value = "Inspection and maintenance";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    OpexSheet.Cells[iRow, 1].Tag = _rowIMTotal;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowIMTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    clearText = clearText + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }

                if (_rowLCTotal > -1)
                {
                    iRow = iRow + 1;
                    nRow += 1;
                    this.ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowLCStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnLogisticsCost";
                    OpexSheet.Cells[iRow, 2].Value = "Logistics and consumables";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    OpexSheet.Cells[iRow, 1].Tag = _rowLCTotal;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowLCTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    clearText = clearText + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }

                if (_rowWCTotal > -1)
                {
                    iRow = iRow + 1;
                    nRow += 1;
                    this.ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowWCStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnWellsCost";
                    OpexSheet.Cells[iRow, 2].Value = "Wells";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    OpexSheet.Cells[iRow, 1].Tag = _rowWCTotal;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowWCTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    clearText = clearText + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }

                if (_rowINTotal > -1)
                {
                    iRow = iRow + 1;
                    nRow += 1;
                    this.ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowINStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnInsuranceCost";
                    OpexSheet.Cells[iRow, 2].Value = "Insurance";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    OpexSheet.Cells[iRow, 1].Tag = _rowINTotal;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowINTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    clearText = clearText + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }


                // The direct costs total row is written whenever direct costs are present. Its
                // first-year formula is the clearText sum of the component rows above it.
                iRow = iRow + 1;
                nRow += 1;
                OpexSheet.Cells[iRow, 1].Text = "Direct costs total";
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].StyleName = "DirectCostText";
                OpexSheet.Cells[iRow, 1].Tag = _rowDCTotal;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], clearText);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // _rowDCTotal is repointed to this summary row as a 1-based number. The grand
                // total and the operations support formula therefore use this summary sum, not the
                // section's own total.
                _rowDCTotal = iRow + 1;
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                gt = gt + "+" + _dataCol1s + "$" + (iRow + 1).ToString();

                // Add Offshore operations support
                SetSpreadFormula(OpexSheet.Cells[_OpsSupportRow, 6], _dataCol1s + "$" + _rowDCTotal.ToString() + "*Offshore_Support/100");
                // Operations support per year is the direct costs total times Offshore_Support
                // read as a percent: 2,000,000 with 5 gives 100,000. The fill copies it across the
                // remaining _fieldLife - 1 years, while $ keeps the row fixed.
                OpexSheet.FillRange(_OpsSupportRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            }

            // Field/Project cost
            if (_rowFPTotal > -1)
            {
                // Sections after the direct costs each show as one row, labelled across columns 1
                // to 3, whose first year references the section's total row.
                iRow = iRow + 1;
                nRow += 1;
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowFPStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnFieldCost";
                OpexSheet.Cells[iRow, 1].Value = "Field / project costs";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                OpexSheet.Cells[iRow, 1].Tag = _rowFPTotal;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowFPTotal.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }

            // Tariff Fields
            if (_rowTRTotal > -1)
            {
                iRow = iRow + 1;
                nRow += 1;
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowTRStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnTariffCost";
                OpexSheet.Cells[iRow, 1].Value = "Tariff costs";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                OpexSheet.Cells[iRow, 1].Tag = _rowTRTotal;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowTRTotal.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }

            // CO2 emissions taxes
            if (_rowCO2Total > -1)
            {
                iRow = iRow + 1;
                nRow += 1;
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowCO2Start;
                OpexSheet.Cells[iRow, 1].StyleName = "btnCO2Tax";
                OpexSheet.Cells[iRow, 1].Value = "CO2 emissions tax";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                OpexSheet.Cells[iRow, 1].Tag = _rowCO2Total;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowCO2Total.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }

            // Lease costs
            if (_rowLSTotal > -1)
            {
                iRow = iRow + 1;
                nRow += 1;
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowLSStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnLeasesCost";
                OpexSheet.Cells[iRow, 1].Value = "Lease costs";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                OpexSheet.Cells[iRow, 1].Tag = _rowLSTotal;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowLSTotal.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }

            // Steps two rows, leaving a blank row before the fixed and variable OPEX rows. Both
            // steps are added to nRow so the block fill still reaches the variable row.
            iRow = iRow + 2;
            nRow += 2;

            // Fixed Opex Costs
            OpexSheet.Cells[iRow, 1].Value = "Fixed OPEX costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // _FixedOpex is a formula string set outside this method and is used here as-is, like
            // _VariableOpex below.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _FixedOpex);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Unlike the section totals, _rowFixedOpex and _rowVariableOpex hold 0-based row
            // indices.
            _rowFixedOpex = iRow;

            iRow = iRow + 1;
            nRow += 1;

            // Variable Opex Costs
            OpexSheet.Cells[iRow, 1].Value = "Variable OPEX costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _VariableOpex);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _rowVariableOpex = iRow;

            // Height 0 hides the blank, fixed and variable rows without removing their formulas.
            OpexSheet.Rows[iRow - 2, iRow].Height = 0;
            // The fill starts at iRow - nRow + 1: the first row under the Direct costs header, or
            // under the grand total when direct costs are skipped. With iRow 320 and nRow 14 it
            // covers rows 307 to 320 and copies column 6 into _fieldLife - 1 more columns.
            OpexSheet.FillRange(iRow - nRow + 1, 6, nRow, 1, _fieldLife - 1, FillDirection.Right);

            // Set only here because gt receives its direct-costs term inside the direct-costs
            // branch above.
            SetSpreadFormula(OpexSheet.Cells[row00, 6], gt);
            OpexSheet.FillRange(row00, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            // Takes the 1-based number of the variable OPEX row, which is the last summary row.
            _rowOCTotal = iRow + 1;

            iRow = iRow + 1;

            // Tags the summary's first row with the row after its end, the same way
            // OperatingPersonnel tags its own section.
            OpexSheet.Cells[row0, 1].Tag = iRow;
        }

        /// <summary>
        /// Creates the Direct costs node and builds its five components under it in order. Each
        /// component starts where the previous one left iRow, and each total field is read right
        /// after its call.
        /// </summary>
        void DirectCosts(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            OpexNode nodeDirectCosts = OpexNode.Create(nodeParent, "DirectCosts", "Direct costs");
            // OperatingPersonnel returns its 0-based total row, so adding 1 gives the 1-based A1
            // row used in the summary formulas.
            _rowOPTotal = this.OperatingPersonnel(OpexSheet, nodeDirectCosts, ref iRow) + 1;
            // _rowIMTop keeps what InspectionAndMaintenance returns, while the component's total
            // is taken from iRow after the call, as for the components that follow.
            _rowIMTop = this.InspectionAndMaintenance(OpexSheet, nodeDirectCosts, ref iRow);
            _rowIMTotal = iRow;

            this.LogisticsAndConsumables(OpexSheet, nodeDirectCosts, ref iRow);
            _rowLCTotal = iRow;

            this.WellCosts(OpexSheet, nodeDirectCosts, ref iRow);
            _rowWCTotal = iRow;

            this.Insurance(OpexSheet, nodeDirectCosts, ref iRow);
            _rowINTotal = iRow;
        }

        /// <summary>
        /// Builds the operating personnel section: shift rotation inputs, cost per man, then yearly
        /// men and cost rows for each topsides, each offshore loading and, when there are any, the
        /// user-defined components. It ends in a total row and returns that row's 0-based index.
        /// </summary>
        int OperatingPersonnel(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Collects one "+column$row" term per component Total row; together they form the
            // section total.
            string clearText = "";

            iRow = iRow + 1;
            // RowOpexStart marks the section's first row; at the end its column 1 tag receives the
            // row after the section.
            int RowOpexStart = iRow;
            _rowOPStart = iRow;
            this.DefineColumnWidths(iRow, 1);
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 0].Text = "Operating personnel (excluding drill crew)";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexNode nodeOperPers = OpexNode.Create(nodeParent, "OperPersExclDrilCr", "Operating personnel (excluding drill crew)");

            iRow = iRow + 1;
            // A height of 7 makes a thin spacer row.
            OpexSheet.Rows[iRow].Height = 7;
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Shift rotation pattern";
            this.ShowHeaderText(iRow);
            OpexNode nodeShiftRotPat = OpexNode.Create(nodeOperPers, "ShiftRotPat", "Shift rotation pattern");

            iRow = iRow + 1;
            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days onsite 1";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Each input cell takes its value from an underscore-prefixed name and is itself named
            // without the underscore (On1 here). The cost formulas below use the names without the
            // underscore.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_On1");
            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            OpexSheet.AddCustomName("On1", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeShiftRotPat, "DaysOnsite1", "Days onsite 1", QValueType.Integer, iRow, 5, "days");

            iRow = iRow + 1;
            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days offsite 1";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Off1");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("Off1", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeShiftRotPat, "DaysOffsite1", "Days offsite 1", QValueType.Interval, iRow, 5, "days");

            iRow = iRow + 1;

            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days onsite 2";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_On2");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("On2", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeShiftRotPat, "DaysOnsite2", "Days onsite 2", QValueType.Interval, iRow, 5, "days");

            iRow = iRow + 1;

            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days offsite 2";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Off2");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("Off2", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            // Rotational_Pattern names the four day cells in column 5, rows iRow - 3 to iRow.
            // SUM(Rotational_Pattern)/(On1+On2) is the cycle length over the onsite days: 14, 21,
            // 14, 21 gives 70 / 28 = 2.5. If On1 + On2 is 0, the formula gives the spreadsheet's
            // division error.
            OpexSheet.AddCustomName("Rotational_Pattern", OpexSheet.Cells[iRow - 3, 5, iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeShiftRotPat, "DaysOffsite2", "Days offsite 2", QValueType.Interval, iRow, 5, "days");


            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Cost per man";
            this.ShowHeaderText(iRow);
            // The unit label joins the text of Curr with "/yr".
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Cost_Per_Man");
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("Cost_Per_Man", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeOperPers, "CostPerMen", "Cost per man", QValueType.Interval, iRow, 5, GetCurrencyPerUnit("yr"));

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            // InsertYears takes the row cursor by ref. The INDEX formulas below read each column's
            // year position from row _yearRow.
            this.InsertYears(ref iRow);
            // Runs once per topsides, from 1 to _noTopsides. With none, nothing is added here and
            // clearText gets no topsides terms.
            for (int i = 1; i <= _noTopsides; i++)
            {
                iRow = iRow + 1;
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "T_Name_" + i.ToString());
                this.ShowHeaderText(iRow);
                OpexNode nodeTopsides = OpexNode.Create(nodeOperPers, this.GetComponentId("T", i), this.GetComponentAlias("T", i));

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Number of men";
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // INDEX takes from _T_Personnel_i the entry at the position held in this column's
                // _yearRow cell. The column letter is relative, so the fill moves it one year per
                // column.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(_T_Personnel_" + i.ToString() + ", 1, " + _dataCol1s + "$" + _yearRow.ToString() + ")");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                // The filled yearly cells, columns 6 to _fieldLife + 5, are named T_Personnel_i so
                // the Total formula can read them.
                OpexSheet.AddCustomName("T_Personnel_" + i.ToString(), OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                OpexNode.CreateYearlyValue(OpexSheet, nodeTopsides, "NumMen", "Number of men", QValueType.Interval, iRow, 6, _fieldLife, "");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Total";
                this.ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The yearly cost is men × Cost_per_man × rotation multiplier × the year's
                // T_Present_i entry, passed to SpreadHelper.Round with -3. For example, 10 ×
                // 100,000 × 2 × 1 gives 2,000,000, and a 0 presence entry gives 0.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(INDEX(T_Personnel_" + i.ToString() + ", 1, " + _dataCol1s + "$" + _yearRow.ToString() + ") * Cost_per_man * (SUM(Rotational_Pattern) / (On1+On2))) * INDEX(T_Present_" + i.ToString() + ", 1, " + _dataCol1s + "$" + _yearRow.ToString() + ")", -3));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeTopsides, "CostPerMan", "Total", QValueType.Interval, iRow, 6, _fieldLife, GetCurrency());

                // Only topsides get the lease payment section. It takes iRow by ref, so the Total
                // reference below uses the row iRow is left on after that call.
                this.AddLeaseCompanyPaymentSection(nodeTopsides, ref iRow, "T", i, _definedNameOperatingPersonnelSection);

                // Adding 1 turns the 0-based row into its A1 number, so row index 57 appends a
                // term ending in $58.
                clearText = clearText + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
            }

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            // Offshore loadings repeat the topsides rows with O_ names and the same cost factors
            // in a different order, but have no lease section.
            for (int i = 1; i <= _noOffshoreLoadings; i++)
            {
                iRow = iRow + 1;
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "O_Name_" + i.ToString());
                this.ShowHeaderText(iRow);
                OpexNode nodeOffshoreloadings = OpexNode.Create(nodeOperPers, this.GetComponentId("O", i), this.GetComponentAlias("O", i));

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Number of men";
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(_O_Personnel_" + i.ToString() + ", 1, " + _dataCol1s + "$" + _yearRow.ToString() + ")");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexSheet.AddCustomName("O_Personnel_" + i.ToString(), OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                OpexNode.CreateYearlyValue(OpexSheet, nodeOffshoreloadings, "NumMen", "Number of men", QValueType.Interval, iRow, 6, _fieldLife, "");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Total";
                this.ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("Cost_per_man*(SUM(Rotational_Pattern)/(On1+On2))*INDEX(O_Personnel_" + i.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")*INDEX(O_Present_" + i.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")", -3));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeOffshoreloadings, "CostPerMan", "Total", QValueType.Interval, iRow, 6, _fieldLife, GetCurrency());

                clearText = clearText + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
            }

            //Operating Personnel UDC calculation
            if (_noUserdefinedcomponents > 0)
                OperatingPersonnelUDC(OpexSheet, nodeOperPers, ref iRow, ref clearText);

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Total operating personnel cost";
            this.ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Without any component, clearText is empty, so the total is given the formula 0
            // instead of an empty one.
            if (clearText.Length == 0)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            }
            else
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], clearText);
            }
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The section total row index is passed on to AddRowToFixedOpexCost.
            AddRowToFixedOpexCost(iRow);

            iRow = iRow + 1;
            // Tags the first row with the row after the total. The return value is the total's
            // 0-based index, one less than iRow, which DirectCosts turns into an A1 row by adding
            // 1.
            OpexSheet.Cells[RowOpexStart, 1].Tag = iRow;
            return iRow - 1;
        }

        #endregion Operating Expenses
    }
}
