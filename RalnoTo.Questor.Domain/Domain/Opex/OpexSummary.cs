/*
 * Builds a combined operating-cost summary sheet from up to four segment cost sheets (offshore,
 * onshore, LNG regas, LNG liquefaction), and any of them may be absent. GetOpexData drives the
 * sequence. It takes the field life from the first segment that has a sheet, lays out the label,
 * unit and formula rows in SetUpSheet, and turns on automatic calculation. It then fills each year
 * column in UpdateOverallSummary by adding the segment values found through their row accessors.
 * SetUpSheet records each cost line's row index in the _Row fields, and UpdateOverallSummary and
 * the row accessors depend on these, so the layout must be built first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using FarPoint.Win.Spread;

namespace RalnoTo.Questor.Domain.Opex
{
    public class OpexSummary : OpexBase
    {
        #region class ReportItems

        /// <summary>
        /// Holds the title text for the single report section this summary offers.
        /// </summary>
        private static class ReportItems
        {
            public const string Summary = "OPEX combined summary";
        }
        #endregion

        #region Variables

        /// <summary>
        /// Segment cost objects whose sheets are added together; any of them may be null, and a
        /// null offshore segment makes the currency symbol come from the onshore cost source.
        /// </summary>
        private OpexOffshore          _OffshoreOpex;
        private OpexOnshore           _OnshoreOpex;
        private OpexLngRegasOnshore   _LngRegasOnshoreOpex;
        private OpexLngLiquefactionOnshore _LngLiquefactionOnshoreOpex;

        /// <summary>
        /// Zero-based sheet row indices of each cost line, set by SetUpSheet; they stay -1 until
        /// then, which UpdateOverallSummary checks for the grand total row before sizing columns.
        /// </summary>
        private int                   _RowOP  = -1 , _RowIM = -1,
                                      _RowLC  = -1 , _RowWC = -1,
                                      _RowIN  = -1 , _RowFP = -1,
                                      _RowTR  = -1 , _RowCO2 = -1,
                                      _RowLS  = -1 , _RowGT = -1;
        #endregion

        #region Constructors

        /// <summary>
        /// The base is given the Offshore segment type; the four segment objects are only stored
        /// here, and nothing is computed until GetOpexData runs.
        /// </summary>
        public OpexSummary(QFieldDevProject Project,
                           OpexOffshore Offshore,
                           OpexOnshore Onshore,
                           OpexLngRegasOnshore LngRegasOnshore,
                           OpexLngLiquefactionOnshore LngLiquefactionOnshore)
            : base(OpexSegmentType.Offshore, Project, null)
        {
            InitialiseOpexSummary(Offshore, Onshore, LngRegasOnshore, LngLiquefactionOnshore);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Lays out the summary rows so that column 4 holds the currency unit, column 5 the
        /// all-years total, and columns 6 to _fieldLife + 5 one column per year, which means
        /// _fieldLife must already be set; each cost row's index is stored in its _Row field for
        /// later filling.
        /// </summary>
        public void SetUpSheet(ref SheetView opexSheet)
        {
            _opexSheet = opexSheet;
            int Row = 0;
            // Provisional row count large enough for the layout; it is cut down to the used rows
            // near the end of this method.
            opexSheet.RowCount = 100;
            // Letter of column 6, the first year column, used to build A1-style range text in the
            // direct-cost and grand-total formulas.
            String SumCol = GetColLetter(6);
          

            // Set Background color
            opexSheet.Cells[0, 0, opexSheet.RowCount - 1, opexSheet.ColumnCount - 1].StyleName = "MainBackground";

            // The currency symbol comes from the offshore cost source when an offshore segment is
            // present, otherwise from the onshore one.
            string     tmpCurr;
            if (_OffshoreOpex != null)
                tmpCurr = JetDBReader.Cost.GetCurrencySymbol();
            else
                tmpCurr = JetDBReader.CostOnshore.GetCurrencySymbol();

            // Set column headers
            Row = Row + 1;

            opexSheet.Cells[Row, 0].Text = "Total operating cost summary";
            opexSheet.Cells[Row, 0].StyleName = "LcTxtBoldRed";

            // Row is passed by reference, so any header lines InsertYears writes move the
            // following rows down.
            InsertYears(ref Row);

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 1].Text = "Grand total operating cost";
            opexSheet.Cells[Row, 1].StyleName = "LcTxtMedBoldRed";
            opexSheet.Cells[Row, 1].ColumnSpan = 3;
            opexSheet.Cells[Row, 2].StyleName = "MainBackground";
            opexSheet.Cells[Row, 3].StyleName = "MainBackground";
            opexSheet.Cells[Row, 4].Value = tmpCurr;
            // Names the grand-total row's currency cell "Curr"; every later row sets its unit cell
            // to the formula Curr so all rows show the same symbol.
            opexSheet.AddCustomName("Curr", opexSheet.Cells[Row, 4].ToString(), 0, 0);
            opexSheet.Cells[Row, 4].StyleName = "unit";
            // Total over all years of this row: with _fieldLife 20 the range runs from column 6 to
            // column 25; every cost row below repeats this formula.
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCurRed";
            opexSheet.Cells[Row, 6].StyleName = "LcCurRed";
            // Grand total row, later given per-year formulas and used to size the columns in
            // UpdateOverallSummary.
            _RowGT = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 1].Text = "Direct costs";
            opexSheet.Cells[Row, 1].ColumnSpan = 3;
            opexSheet.Cells[Row, 1].StyleName = "DirectCostText";

            // The five direct-cost rows from personnel through insurance must stay consecutive and
            // directly above the Direct costs total row, since that row's formula counts back from
            // its own position.
            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 2].Text = "Operating personnel costs";
            opexSheet.Cells[Row, 2].ColumnSpan = 2;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCurLt";
            _RowOP = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 2].Text = "Inspection & maintenance costs";
            opexSheet.Cells[Row, 2].ColumnSpan = 2;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCurLt";
            _RowIM = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 2].Text = "Logistics & consumables costs";
            opexSheet.Cells[Row, 2].ColumnSpan = 2;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCurLt";
            _RowLC = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            // UpdateOverallSummary adds no LNG regas or liquefaction values into this row.
            opexSheet.Cells[Row, 2].Text = "Well costs";
            opexSheet.Cells[Row, 2].ColumnSpan = 2;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCurLt";
            _RowWC = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 2].Text = "Insurance costs";
            opexSheet.Cells[Row, 2].ColumnSpan = 2;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCurLt";
            _RowIN = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 1].Text = "Direct costs total";
            opexSheet.Cells[Row, 1].ColumnSpan = 3;
            opexSheet.Cells[Row, 1].StyleName = "DirectCostText";
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            // Spread formula text uses 1-based rows while Row is 0-based, so Row - 4 to Row covers
            // the five rows above: with the total at row 10, the formula sums rows 6 to 10 in A1
            // terms, which are rows 5 to 9 here, personnel through insurance. Only the first year
            // column gets this formula; FillRange below copies it across.
            SetSpreadFormula(opexSheet.Cells[Row, 6],
                                            "SUM(" + SumCol + (Row - 4) + ":" + SumCol + Row + ")");
            opexSheet.Cells[Row, 6].StyleName = "LcCur";
            // Remembered as the start of the grand-total range.
            int RowLt = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            // The remaining rows (field/project, tariff, CO2, lease) go straight into the grand
            // total together with the direct-cost total, so a row added below lease is only
            // covered because the grand-total range ends at the final Row.
            opexSheet.Cells[Row, 1].Text = "Field / project costs";
            opexSheet.Cells[Row, 1].ColumnSpan = 3;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCur";
            _RowFP = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 1].Text = "Tariff costs";
            opexSheet.Cells[Row, 1].ColumnSpan = 3;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCur";
            _RowTR = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 1].Text = "CO2 emission taxes";
            opexSheet.Cells[Row, 1].ColumnSpan = 3;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCur";
            _RowCO2 = Row;

            Row = Row + 1;
            ShowHeaderText(Row);
            opexSheet.Cells[Row, 1].Text = "Lease costs";
            opexSheet.Cells[Row, 1].ColumnSpan = 3;
            SetSpreadFormula(opexSheet.Cells[Row, 4], "Curr");
            opexSheet.Cells[Row, 4].StyleName = "unit";
            SetSpreadFormula(opexSheet.Cells[Row, 5],
                                            "SUM(" + opexSheet.Cells[Row, 6, Row, _fieldLife + 5] + ")");
            opexSheet.Cells[Row, 5].StyleName = "LcCur";
            opexSheet.Cells[Row, 6].StyleName = "LcCur";
            _RowLS = Row;


            // Total Fill
            SetSpreadFormula(opexSheet.Cells[_RowGT , 6],
                                            "SUM(" + SumCol + (RowLt + 1) + ":" + SumCol + (Row + 1) + ")");
            // The grand-total formula just above spans 1-based RowLt + 1 to Row + 1, that is the
            // direct-cost total through the lease row, so individual direct-cost rows are not
            // counted twice. FillRange then copies column 6 of every row from the grand total to
            // lease into the next _fieldLife - 1 columns, moving relative references so each year
            // column sums its own cells.
            opexSheet.FillRange(_RowGT , 6, Row - _RowGT + 1, 1, _fieldLife - 1, FillDirection.Right);


            // Update view sheet.                                   
            opexSheet.FrozenColumnCount = 6;
            // Freezing six columns keeps the labels, unit and all-years total in view while the
            // year columns scroll; UpdateOverallSummary reads FrozenColumnCount - 1 to find the
            // total column.
            opexSheet.ColumnHeaderVisible = false;
            opexSheet.RowHeaderVisible = false;
            GridLine gl1 = new GridLine(GridLineType.None);
            opexSheet.HorizontalGridLine = gl1;
            opexSheet.VerticalGridLine = gl1;
            Row = Row + 1;
            // Trims the sheet to the lease row plus one blank row; GetOpexData relies on this when
            // it takes RowCount - 2 as the last content row.
            opexSheet.RowCount = Row + 1;
            // Columns 0 to 5 for labels, unit and total, one column per year, and one spare
            // column: _fieldLife 20 gives 27 columns.
            opexSheet.ColumnCount = _fieldLife + 5 + 2;

            opexSheet.Columns[0].Width = 30;
            opexSheet.Columns[1].Width = 20;
            opexSheet.Columns[2].Width = 5;
            opexSheet.Columns[3].Width = 175;
            opexSheet.Columns[4].Width = 75;
            opexSheet.Columns[5, opexSheet.ColumnCount-1].Width = 100;

            opexSheet.Protect = true;
        }

        /// <summary>
        /// Writes each year's value of every cost row as a plain number by resetting it to 0 and
        /// adding each segment's value at the matching row and year column. The results are
        /// literals, not links, so a change in a segment sheet shows only after this runs again,
        /// while the Direct costs total and grand total rows keep their formulas and recompute from
        /// these numbers.
        /// </summary>
        public void UpdateOverallSummary()
        {
            // Null segments stay in the list and are skipped in the loop, so any mix of the four
            // may be present.
            var allCostReports = new ArrayList();
            allCostReports.Add(_OffshoreOpex);
            allCostReports.Add(_OnshoreOpex);
            allCostReports.Add(_LngRegasOnshoreOpex);
            allCostReports.Add(_LngLiquefactionOnshoreOpex);
                
            Double SumCell = 0;
            Double AddCell = 0;

            // i runs from 1 to _fieldLife, so column 5 + i covers the year columns 6 to _fieldLife
            // + 5; with _fieldLife 0 no column is touched.
            for (int i = 1; i <= _fieldLife; i++)
            {
                // Initialise each total row to 0 before adding together each individual opex costs.
                // The reset of each grand total row is done separately from the accruing row as the
                // LNG regas areas do not have these rows, which could cause a failure to reset.

                SetSpreadFormula(OpexSheet.Cells[_RowOP, 5+i], "0"); 
                SetSpreadFormula(OpexSheet.Cells[_RowIM, 5+i], "0");
                SetSpreadFormula(OpexSheet.Cells[_RowLC, 5 + i], "0");
                SetSpreadFormula(OpexSheet.Cells[_RowWC, 5 + i], "0");
                SetSpreadFormula(OpexSheet.Cells[_RowIN, 5 + i], "0");
                SetSpreadFormula(OpexSheet.Cells[_RowFP, 5 + i], "0");
                SetSpreadFormula(OpexSheet.Cells[_RowTR, 5 + i], "0");
                SetSpreadFormula(OpexSheet.Cells[_RowCO2, 5 + i], "0");
                SetSpreadFormula(OpexSheet.Cells[_RowLS, 5 + i], "0");

                // The foreach casts each entry to IOpexSummary; null entries pass the cast and are
                // filtered out by the check below.
                foreach (IOpexSummary AccruedOpex in allCostReports)
                {
                    if (AccruedOpex != null && AccruedOpex.OpexSheet != null)
                    {
                        // The (Double) casts read computed cell values, here the 0 or running sum
                        // just written, and GetOpexData turns automatic calculation on before this
                        // method runs. Each sum is written in invariant culture so the formula
                        // text always uses a dot as decimal separator, whatever the user's locale.
                        SumCell = (Double)OpexSheet.Cells[_RowOP, 5+i].Value;
                        AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowOP(), 5 + i].Value;
                        SetSpreadFormula(OpexSheet.Cells[_RowOP, 5+i],
                                         (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));

                        SumCell = (Double)OpexSheet.Cells[_RowIM, 5+i].Value;
                        AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowIM(), 5 + i].Value;
                        SetSpreadFormula(OpexSheet.Cells[_RowIM, 5+i],
                                         (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));

                        SumCell = (Double)OpexSheet.Cells[_RowLC, 5 + i].Value;
                        AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowLC(), 5 + i].Value;
                        SetSpreadFormula(OpexSheet.Cells[_RowLC, 5 + i],
                                         (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));

                        // LNG regas and liquefaction segments contribute no well costs, so this
                        // summary row holds only offshore and onshore values.
                        if (!(AccruedOpex is OpexLngRegasOnshore) && !(AccruedOpex is OpexLngLiquefactionOnshore))
                        {
                            SumCell = (Double)OpexSheet.Cells[_RowWC, 5 + i].Value;
                            AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowWC(), 5 + i].Value;
                            SetSpreadFormula(OpexSheet.Cells[_RowWC, 5 + i],
                                             (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));
                        }

                        SumCell = (Double)OpexSheet.Cells[_RowIN, 5 + i].Value;
                        AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowIN(), 5 + i].Value;
                        SetSpreadFormula(OpexSheet.Cells[_RowIN, 5 + i],
                                         (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));

                        SumCell = (Double)OpexSheet.Cells[_RowFP, 5 + i].Value;
                        AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowFP(), 5 + i].Value;
                        SetSpreadFormula(OpexSheet.Cells[_RowFP, 5 + i],
                                         (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));

                        SumCell = (Double)OpexSheet.Cells[_RowTR, 5 + i].Value;
                        AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowTR(), 5 + i].Value;
                        SetSpreadFormula(OpexSheet.Cells[_RowTR, 5 + i],
                                         (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));

                        // A segment whose CO2 row index is 0 or -1 is skipped, leaving the CO2
                        // total to the other segments; lease costs below follow the same rule.
                        if (AccruedOpex.RowCO2() > 0)
                        {
                            SumCell = (Double)OpexSheet.Cells[_RowCO2, 5 + i].Value;
                            AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowCO2(), 5 + i].Value;
                            SetSpreadFormula(OpexSheet.Cells[_RowCO2, 5 + i],
                                             (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));
                        }

                        if (AccruedOpex.RowLS() > 0)
                        {
                            SumCell = (Double)OpexSheet.Cells[_RowLS, 5 + i].Value;
                            AddCell = (Double)AccruedOpex.OpexSheet.Cells[AccruedOpex.RowLS(), 5 + i].Value;
                            SetSpreadFormula(OpexSheet.Cells[_RowLS, 5 + i],
                                             (SumCell + AddCell).ToString(CultureInfo.InvariantCulture));    
                        }
                    }
                }
            }

            // Set Grand Total Row column width based on the result and add a gap to the right
            if (_RowGT > -1)
            {
                // Column FrozenColumnCount - 1 is the all-years total. The grand-total cell's
                // preferred width, at least 40, is scaled by 1.1 and increased by 5: a preferred
                // width of 80 gives 93 for every year column, while the total column gets at least
                // 105.
                Int32 Col = OpexSheet.FrozenColumnCount - 1;
                Size tmpSize = OpexSheet.GetPreferredCellSize(_RowGT, Col);
                Int32 tmpWidth = (Int32)(Math.Max(tmpSize.Width, 40) * 1.1 + 5);
                OpexSheet.Columns[Col + 1, OpexSheet.ColumnCount - 1].Width = tmpWidth;
                OpexSheet.Columns[Col].Width = Math.Max(tmpWidth, 105);
            }
            else
            {
                // Without a laid-out grand total row, fixed widths are used; Math.Max keeps the
                // column index non-negative when no column is frozen.
                Int32 Col = Math.Max(OpexSheet.FrozenColumnCount - 1, 0); 
                OpexSheet.Columns[Col + 0].Width = 105;
                OpexSheet.Columns[Col + 1, OpexSheet.ColumnCount - 1].Width = 100;
            }

        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Only stores the segment references; the field life and the sheet are derived later in
        /// GetOpexData.
        /// </summary>
        private void InitialiseOpexSummary(OpexOffshore Offshore,
                                           OpexOnshore Onshore,
                                           OpexLngRegasOnshore LngRegasOnshore,
                                           OpexLngLiquefactionOnshore LngLiquefactionOnshore)
        {
          
            _OffshoreOpex               = Offshore;
            _OnshoreOpex                = Onshore;
            _LngRegasOnshoreOpex        = LngRegasOnshore;
            _LngLiquefactionOnshoreOpex = LngLiquefactionOnshore;
        }

        /// <summary>
        /// Field life is taken from the first segment that has a sheet, checked in the order
        /// offshore, onshore, LNG regas, LNG liquefaction, without comparing the other segments'
        /// lives; returns 0 when no segment has a sheet.
        /// </summary>
        private int OpexDurationInYears(OpexOffshore Offshore, OpexOnshore Onshore, OpexLngRegasOnshore LngRegasOnshore, OpexLngLiquefactionOnshore LngLiquefactionOnshore)
        {
            int opexDuration = 0;
            if (Offshore != null && Offshore.OpexSheet != null)
            {
                opexDuration = Offshore.FieldLife;
            }
            else if (Onshore != null && Onshore.OpexSheet != null)
            {
                opexDuration = Onshore.FieldLife;
            }
            else if (LngRegasOnshore != null && LngRegasOnshore.OpexSheet != null)
            {
                opexDuration = LngRegasOnshore.FieldLife;
            }
            else if (LngLiquefactionOnshore != null && LngLiquefactionOnshore.OpexSheet != null)
            {
                opexDuration = LngLiquefactionOnshore.FieldLife;
            }

            return opexDuration;
        }

        #endregion
        #region Public Properties
        /// <summary>
        /// Cell bounds of the whole sheet, from cell (0, 0) to the last column and row, given as
        /// left, top, right and bottom indices.
        /// </summary>
        internal override Rectangle AreaSummary
        {
            get
            {
               return Rectangle.FromLTRB(0
		                        , 0
		                        , OpexSheet.ColumnCount - 1
		                        , OpexSheet.RowCount - 1);
            }
        }

        /// <summary>
        /// Order matters here: _fieldLife must be set before SetUpSheet sizes the columns, and
        /// automatic calculation must be on before UpdateOverallSummary reads computed cell values.
        /// </summary>
        protected override void GetOpexData(ref SheetView OpexSheet, ref int iRow)
        {
            // Create sheet.
            _fieldLife = OpexDurationInYears(_OffshoreOpex, _OnshoreOpex, _LngRegasOnshoreOpex, _LngLiquefactionOnshoreOpex);
            SetUpSheet(ref OpexSheet);
            OpexSheet.AutoCalculation = true;
            UpdateOverallSummary();

            // RowCount - 2 is the lease row, the last row with content, because SetUpSheet leaves
            // one blank row at the end.
            iRow = OpexSheet.RowCount - 2;
        }

        public override string SheetName
        {
            get { return "Summary"; }
        }
        public override OpexReportTuple[] ReportSections
        {
            get
            {
                // A single overall-summary section titled with ReportItems.Summary.
                return new[] { new OpexReportTuple(ReportItems.Summary, OpexReportSectionType.OverallSummary) };
            }
        }
        /// <summary>
        /// Fixed at 10 whatever the field life.
        /// </summary>
        public override int PaginationYearsPerPage
        {
            get { return 10; }
        }
        #endregion

        #region Rows

        /// <summary>
        /// These accessors return the indices recorded by SetUpSheet, or -1 before it has run.
        /// </summary>
        public override int RowOP()
        {
            return _RowOP;
        }

        public override int RowIM()
        {
            return _RowIM;
        }

        public override int RowLC()
        {
            return _RowLC;
        }

        public override int RowWC()
        {
            return _RowWC;
        }

        public override int RowIN()
        {
            return _RowIN;
        }

        public override int RowFP()
        {
            return _RowFP;
        }

        public override int RowTR()
        {
            return _RowTR;
        }

        public override int RowCO2()
        {
            return _RowCO2;
        }

        public override int RowLS()
        {
            return _RowLS;
        }

        public override int RowGT()
        {
            return _RowGT;
        }

        /// <summary>
        /// The summary has no rows of its own for CO2 emissions, tariffs paid and received, or the
        /// lease total, so these report -1.
        /// </summary>
        public override int RowCO2Emissions()
        {
            return -1;
        }

        public override int RowTariffPaid()
        {
            return -1;
        }

        public override int RowTariffReceived()
        {
            return -1;
        }

        public override int RowLeases()
        {
            return -1;
        }

        public override int OpexDurationYears()
        {
            return FieldLife;
        }
        #endregion
    }
}
