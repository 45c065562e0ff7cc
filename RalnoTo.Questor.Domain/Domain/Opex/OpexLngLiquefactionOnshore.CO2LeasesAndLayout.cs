/*
 * Builds the CO2 emissions and leases sections of the onshore LNG liquefaction OPEX spreadsheet,
 * and supplies the sheet name, report menu, pagination width and column and page-break helpers.
 * Each section method takes a zero-based row cursor by ref, writes labels, units and a first-year
 * formula on each row, then copies that first-year cell across the field life with FillRange.
 * Formulas point at other rows with 1-based A1 row numbers worked out from the cursor, so the
 * order of row increments must stay as it is. Named cells for conversion factors are created
 * before the formulas that use them, and key row indices are stored in class fields for use
 * elsewhere.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.QuestorShared;
using System;
using System.Data.Common;
using System.Globalization;
using System.Text;
using FarPoint.Win.Spread;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        // Columns of the CO2 and leases sections, as OpexLngRegasOnshore lays them out: the
        // labels, the unit, the total and the first year; the page-break tag sits in column 2.
        private const int BASE_COL = 0;
        private const int BASE_COL1 = 1;
        private const int BASE_COL2 = 2;
        private const int BASE_COL3 = 3;
        private const int UNITN = 4;
        private const int LCOST = 5;
        private const int INSOTUPDN = 6;
        /// <summary>
        /// Same column as BASE_COL2; a Tag of 1 in this column marks a page break at that row, as
        /// set by CO2Emissions and InsertPageBreak.
        /// </summary>
        private const int COL_PAGE_BREAK = 2;

        /// <summary>
        /// Holds report item name constants for the report menu.
        /// </summary>
        private static class ReportItems
        {
            /// <summary>
            /// Menu labels that ReportSections pairs with their OpexReportSectionType values, nine
            /// entries in all.
            /// </summary>
            public const string Summary = "OPEX LNG liquefaction summary";
            public const string OperatingPersonnel = "OPEX LNG liquefaction operating personnel";
            public const string InspectionAndMaintenance = "OPEX LNG liquefaction inspection and maintenance";
            public const string LogisticsAndConsumables = "OPEX LNG liquefaction logistics and consumables";
            public const string Insurance = "OPEX LNG liquefaction insurance";
            public const string FieldProject = "OPEX LNG liquefaction field / project";
            public const string Tariffs = "OPEX LNG liquefaction tariffs";
            public const string CO2Emissions = "OPEX LNG liquefaction CO2 emissions";
            public const string Leases = "OPEX LNG liquefaction leases";
        }

        public override string SheetName
        {
            // A fixed name, the same on every read.
            get {return "LNG liquefaction onshore";}
        }

        public override OpexReportTuple[] ReportSections
        {
            get
            {
                // A new array is built on each get, so changing one result does not alter later
                // reads.
                return new OpexReportTuple[]
                {
                    new OpexReportTuple(ReportItems.Summary, OpexReportSectionType.OverallSummary),
                    new OpexReportTuple(ReportItems.OperatingPersonnel, OpexReportSectionType.OperatingPersonnel),
                    new OpexReportTuple(ReportItems.InspectionAndMaintenance, OpexReportSectionType.InspectionAndMaintenance),
                    new OpexReportTuple(ReportItems.LogisticsAndConsumables, OpexReportSectionType.LogisticsAndConsumables),
                    new OpexReportTuple(ReportItems.Insurance, OpexReportSectionType.Insurance),
                    new OpexReportTuple(ReportItems.FieldProject, OpexReportSectionType.FieldProject),
                    new OpexReportTuple(ReportItems.Tariffs, OpexReportSectionType.Tariffs),
                    new OpexReportTuple(ReportItems.CO2Emissions, OpexReportSectionType.CO2Emissions),
                    new OpexReportTuple(ReportItems.Leases, OpexReportSectionType.Leases)
                };
            }
        }

        /// <summary>
        /// Ten year columns fit on each printed page.
        /// </summary>
        public override int PaginationYearsPerPage => 10;

        /// <summary>
        /// Lays out the CO2 section: six emission source rows, a total volume row and a total mass
        /// row, then a tax switch, a tax rate and a yearly tax row. Every per-year row is written
        /// once in column INSOTUPDN and filled right for _fieldLife - 1 more columns.
        /// </summary>
        private void CO2Emissions(SheetView OpexSheet, ref int iRow)
        {
            // The first row after the incoming cursor is the section start row; at the end it gets
            // a Tag holding the row after the section.
            iRow++;
            int rStart = iRow;
            _rowCO2Start = iRow;
            iRow++;
            OpexSheet.Cells[iRow, BASE_COL].Text = "CO2 Emissions";
            OpexSheet.Cells[iRow,BASE_COL].StyleName = "LcTxtBold";
            // Marks a page break at the heading row.
            OpexSheet.Cells[iRow, COL_PAGE_BREAK].Tag = 1;
            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            // InsertYears gets the cursor by ref, so the rows that follow begin after whatever
            // rows it uses.
            InsertYears(ref iRow);
            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            // Both sums start at "0" so the formula still parses when _noLNG is 0; with _noLNG = 2
            // the emissions sum becomes "0+LNG_CO2Emission_1+LNG_CO2Emission_2".
            string SumOfEmissions="0";
            string SumOfGasFlow="0";

            for (int i=1; i<=_noLNG; i++)
            {
                SumOfEmissions += "+LNG_CO2Emission_" + i;
                SumOfGasFlow += "+LNG_FlareRate_" + i;
            }
            //Convert to gas flow output
            iRow++;
            // Unit factor between the default gas surface flow unit and MMSCFD, stored in a cell
            // named Fuel_Gas_Rate_Conversion so the year formulas can divide by it.
            QUnit QunitTo = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasSurfaceFlow).DefaultQUnit;
            double dConversion = CoreUnitDatabase.Convert(QUnitCategoryID.GasSurfaceFlow, QunitTo.ID, QUnitID.MMSCFD, 1);
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
            OpexSheet.AddCustomName("Fuel_Gas_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            OpexSheet.Cells[iRow,BASE_COL1].Value = "Process fluids";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, UNITN].Value = QunitTo.Abbr + "/y";
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            // Scales the summed emissions by this year's gas production over peak production,
            // returning 0 when the profile peaks at 0 so it never divides by zero. In "col$row"
            // the row is absolute and the column relative, so each filled year reads its own year
            // column.
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], "IF(MAX(Gas_Production_Profile)=0,0,(" +SumOfEmissions+")*INDEX(Gas_Production_Profile,1," + _dataCol1s+"$" + _yearRow+ ")*1000/Fuel_Gas_Rate_Conversion/MAX(Gas_Production_Profile))");
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "EdNo";
            
            iRow++;
            OpexSheet.Cells[iRow,BASE_COL1].Value = "Fuel gas";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, UNITN].Value = QunitTo.Abbr + "/y";
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], "INDEX(OwnFuelGas_Profile,1,"+ _dataCol1s+"$"+_yearRow+")*1.1");
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "EdNo";

            //Convert diesel volume flow to barrels per day
            iRow++;
            QUnit QunitVolDiesel = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VolumeFlow).DefaultQUnit;
            // Unit factor between the default volume flow unit and barrels per day, named
            // DSDiesel_Rate_Conversion for the diesel formula.
            double dConversionVol = CoreUnitDatabase.Convert(QUnitCategoryID.VolumeFlow, QunitVolDiesel.ID, QUnitID.BarrelsPerDay, 1);
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversionVol;
            OpexSheet.AddCustomName("DSDiesel_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            OpexSheet.Cells[iRow,BASE_COL1].Value = "Diesel fuel";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, UNITN].Value = QunitTo.Abbr + "/y";
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            // Converts the year's diesel profile value with fixed factors and both conversion
            // names, so the result is shown in the same gas flow unit as the other source rows.
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], "INDEX(DieselFuel_Profile,1,"+ _dataCol1s+"$"+_yearRow+ ")/6.2898*0.87*61281.0/1e3*DSDiesel_Rate_Conversion/Fuel_Gas_Rate_Conversion");
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "EdNo";

            iRow++;
            OpexSheet.Cells[iRow,BASE_COL1].Value = "Flare load";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, UNITN].Value = QunitTo.Abbr + "/y";
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            // Same peak scaling as the process fluids row, but applied to the summed flare rates.
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], "IF(MAX(Gas_Production_Profile)=0,0,(" + SumOfGasFlow + ")*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")*1000/Fuel_Gas_Rate_Conversion/MAX(Gas_Production_Profile))");
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "EdNo";
            
            //Other CO2 emissions source 1
            iRow++;
            ShowHeaderText(iRow);
            // Label written as a string formula and spread over three columns; the first-year
            // value starts as 0.
            SetSpreadFormula(OpexSheet.Cells[iRow, BASE_COL1], "\"Other CO2 emissions source 1\"");
            OpexSheet.Cells[iRow, BASE_COL1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, BASE_COL1].StyleName = "EdH1";
            OpexSheet.Cells[iRow, BASE_COL2].StyleName = "EdH2";
            OpexSheet.Cells[iRow, BASE_COL3].StyleName = "EdH3";
            OpexSheet.Cells[iRow, UNITN].Value = QunitTo.Abbr + "/yr";           
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], "0");
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "EdNo";

            //Other CO2 emissions source 2
            iRow++;
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, BASE_COL1], "\"Other CO2 emissions source 2\"");
            OpexSheet.Cells[iRow, BASE_COL1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, BASE_COL1].StyleName = "EdH1";
            OpexSheet.Cells[iRow, BASE_COL2].StyleName = "EdH2";
            OpexSheet.Cells[iRow, BASE_COL3].StyleName = "EdH3";
            OpexSheet.Cells[iRow, UNITN].Value = QunitTo.Abbr + "/yr";          
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], "0");
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "EdNo";

            // Copies the six source rows (process fluids up to other source 2, rows iRow-5 to
            // iRow) into the following _fieldLife - 1 year columns.
            OpexSheet.FillRange(iRow - 5, INSOTUPDN, 6, 1, _fieldLife - 1, FillDirection.Right);

            //Total volume CO2 released
            iRow++;
            // Spacer row; the SUM below stops just before it.
            OpexSheet.Rows[iRow].Height = 7f;

            iRow++;
            OpexSheet.Cells[iRow, BASE_COL1].Text = "Total volume CO2 released";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, UNITN].Value = QunitTo.Abbr + "/y";            
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            // A1 rows are 1-based, so iRow-6 to iRow-1 cover zero-based rows iRow-7 to iRow-2.
            // With the total on zero-based row 30, the SUM covers A1 rows 24 to 29, from process
            // fluids to other source 2, and leaves out spacer row 29.
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], "SUM(" + _dataCol1s + (iRow-6) + ":" + _dataCol1s + (iRow-1) + ")");
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "LcNo";
            //Convert to mass output
            QUnit QunitToMass = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Mass).DefaultQUnit;
            double dConversionMass = CoreUnitDatabase.Convert(QUnitCategoryID.Mass, QunitToMass.ID, QUnitID.Tonnes, 1);
            OpexSheet.Cells[iRow, _colConversionn].Value = dConversionMass;
            // Named on the total volume row, one row before the mass formula that divides by it.
            OpexSheet.AddCustomName("CO2_WeightConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);


            //Total mass CO2 released
            iRow ++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, BASE_COL1].Text = "Total mass CO2 released";
            OpexSheet.Cells[iRow, UNITN].Value = QunitToMass.Abbr + "/yr";
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            // A1 row iRow is zero-based row iRow-1, the total volume row just above. That volume
            // is turned into a mass with fixed factors, then divided by CO2_WeightConversion and
            // multiplied by Fuel_Gas_Rate_Conversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], _dataCol1s + iRow + "*1000/379.48/2.20462*44.01/1000/" +
                "CO2_WeightConversion*Fuel_Gas_Rate_Conversion");
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "LcNo";

            // Stores the total mass row for code outside this method.
            _rowCO2Emissions = iRow;

            // Fills both the volume and mass total rows across the field life.
            OpexSheet.FillRange(iRow - 1, INSOTUPDN, 2, 1, _fieldLife - 1, FillDirection.Right);

            //INCLUDE CO2 TAXES
            //empty row
            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            //include checkbox
            iRow ++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, BASE_COL1].Text = "Include CO2 tax in OPEX";
            // Yes/no check cell tied to _CO2TaxPaid; the yearly tax formula tests it.
            SetSpreadFormula(OpexSheet.Cells[iRow, BASE_COL3], "_CO2TaxPaid");
            OpexSheet.Cells[iRow, BASE_COL3].StyleName = "EYesNoCheck";

            // Absolute column reference to the check cell's column; adding a row number gives a
            // fully absolute cell.
            string R = "$" + GetColLetter(BASE_COL3) + "$";

            //CO2 tax
            iRow ++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, BASE_COL1].Text = "CO2 tax";
            SetSpreadFormula(OpexSheet.Cells[iRow, UNITN], "Curr&\"/"+QunitToMass.Abbr+"\"");
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            // The tax per default mass unit is the _CO2TaxRate value times CO2_WeightConversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, LCOST], "_CO2TaxRate*CO2_WeightConversion");
            OpexSheet.Cells[iRow, LCOST].StyleName = "EdNo2dp";

            //total CO2 tax
            iRow ++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, BASE_COL1].Text = "Total CO2 tax";
            SetSpreadFormula(OpexSheet.Cells[iRow, UNITN], "Curr");
            OpexSheet.Cells[iRow, UNITN].StyleName = "unit";
            // Sums the _fieldLife year cells starting at INSOTUPDN; with _fieldLife = 25 that
            // covers columns 6 to 30.
            SetSpreadFormula(OpexSheet.Cells[iRow, LCOST],"SUM(" + OpexSheet.Cells[iRow, INSOTUPDN, iRow, _fieldLife + (INSOTUPDN - 1)] + ")");
            OpexSheet.Cells[iRow, LCOST].StyleName = "LcCur";
            // A1 row iRow-1 is the check row, A1 row iRow is the tax rate row, and A1 row iRow-3
            // is the total mass row. The year's tax is 0 when the check is false, otherwise rate
            // times mass, passed with -3 digits to SpreadHelper.Round.
            SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], RalnoTo.Questor.QuestorShared.SpreadHelper.Round(
                "IF(" + R + (iRow - 1) + "=false,0," + _dataColns + iRow + "*" + _dataCol1s + (iRow - 3) + ")", -3)
                );
            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, INSOTUPDN, 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow ++;
            // Tags the start row with the row just after the section.
            OpexSheet.Cells[rStart,BASE_COL1].Tag = iRow;
        }

        /// <summary>
        /// Lays out twenty editable lease cost rows, each with a rounded lifetime total, then a
        /// total row that adds the twenty rows year by year.
        /// </summary>
        private void Leases(SheetView OpexSheet, ref int iRow)
        {
            string LOLease = "";
            iRow ++;
            int rStart = iRow;
            _rowLSStart = iRow;
            DefineColumnWidths(iRow, 8);
            iRow ++;
            OpexSheet.Cells[iRow,BASE_COL].Text = "Leases";
            OpexSheet.Cells[iRow,BASE_COL].StyleName = "LcTxtBold";
            iRow ++;
            OpexSheet.Rows[iRow].Height = 7f;

            InsertYears(ref iRow);

            // The count is fixed at twenty and does not depend on any input.
            for (int i = 1; i <= 20; ++i)
            {
                iRow ++;
                // Label written as a string formula over three columns; yearly values start at 0
                // and are filled across the field life.
                SetSpreadFormula(OpexSheet.Cells[iRow, BASE_COL1], "\"Lease cost " + i + "\"");
                OpexSheet.Cells[iRow, BASE_COL1].ColumnSpan = 3;
                _opexSheet.Cells[iRow,BASE_COL1].StyleName = "EdH1";
                _opexSheet.Cells[iRow,BASE_COL2].StyleName = "EdH2";
                _opexSheet.Cells[iRow,BASE_COL3].StyleName = "EdH3";
                _opexSheet.Cells[iRow,UNITN].StyleName = "EdH4";
                SetSpreadFormula(OpexSheet.Cells[iRow,UNITN], "Curr");
                OpexSheet.Cells[iRow,UNITN].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow,INSOTUPDN], "0");
                OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "EdCur";
                OpexSheet.FillRange(iRow, INSOTUPDN, 1, 1, _fieldLife - 1, FillDirection.Right);
                // Lifetime total of the row, passed with -3 digits to SpreadHelper.Round.
                SetSpreadFormula(OpexSheet.Cells[iRow,LCOST],
                    RalnoTo.Questor.QuestorShared.SpreadHelper.Round("SUM(" + OpexSheet.Cells[iRow,INSOTUPDN,iRow,_fieldLife + (INSOTUPDN - 1)] + ")", -3));
                OpexSheet.Cells[iRow,LCOST].StyleName = "LcCur";
                // Adds this row as a 1-based A1 reference with an absolute row and a relative
                // column; zero-based row 20 gives "+G$21" if the data column letter is G.
                LOLease += "+" + _dataCol1s + "$" + (iRow + 1);
            }
            //Total row
            iRow ++;
            // Stores the total row for code outside this method.
            _rowLeasesTotal = iRow;
            OpexSheet.Cells[iRow, BASE_COL1].Text = "Total lease cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow,UNITN], "Curr");
            OpexSheet.Cells[iRow,UNITN].StyleName = "unit";

            // Wraps the twenty summed lease references in SpreadHelper.Round; because their
            // columns are relative, each filled year adds its own column.
            if (LOLease.Length == 0)
                OpexSheet.Cells[iRow, INSOTUPDN].Value = 0;
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, INSOTUPDN], RalnoTo.Questor.QuestorShared.SpreadHelper.Round(LOLease, -3));

            OpexSheet.Cells[iRow, INSOTUPDN].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, INSOTUPDN, 1, 1, _fieldLife - 1, FillDirection.Right);
            // Lifetime total of the yearly lease totals, rounded the same way.
            SetSpreadFormula(OpexSheet.Cells[iRow,LCOST],
                RalnoTo.Questor.QuestorShared.SpreadHelper.Round("SUM(" + OpexSheet.Cells[iRow,INSOTUPDN, iRow, _fieldLife + (INSOTUPDN - 1)] +")", -3));
            OpexSheet.Cells[iRow, LCOST].StyleName = "LcCur";
            iRow ++;
            // Tags the start row with the row just after the section.
            OpexSheet.Cells[rStart,BASE_COL1].Tag = iRow;
        }

        /// <summary>
        /// Returns the text of a spreadsheet formula that rounds an expression to a given number of
        /// significant figures, choosing ROUND's digit count from the base-10 logarithm. With 12345
        /// and 3, INT(LOG) is 4 and the digits are 0-4+3-1 = -2, giving 12300. With 0.0456 and 2,
        /// INT(LOG) is -2 and the digits are 3, giving 0.046.
        /// </summary>
        private string ConvertToSigFigs(string originalArgument, int significantFigures)
        {
            var simpleDivide = new StringBuilder("0-INT(LOG(");
            simpleDivide.Append(originalArgument);
            simpleDivide.Append(",10))");
            simpleDivide.Append("+");
            simpleDivide.Append(significantFigures.ToString(CultureInfo.InvariantCulture).Trim());
            simpleDivide.Append("-1");
            // Tests for 0 first because LOG of 0 has no value; the argument text appears three
            // times in the result.
            var DivideExpresion = new StringBuilder("IF(");
            DivideExpresion.Append(originalArgument);
            DivideExpresion.Append("=0,0,ROUND(");
            DivideExpresion.Append(originalArgument);
            DivideExpresion.Append(",");
            DivideExpresion.Append(simpleDivide.ToString());
            DivideExpresion.Append("))");
            return DivideExpresion.ToString();
        }

        /// <summary>
        /// Sets fixed widths for the label, page-break, description and total columns, and gives
        /// every column from INSOTUPDN to the last one a width of 75.
        /// </summary>
        private void SizeColumns(SheetView OpexSheet)
        {
            OpexSheet.Columns[BASE_COL].Width = 30;

            OpexSheet.Columns[BASE_COL1].Width = 20;

            OpexSheet.Columns[COL_PAGE_BREAK].Width = 5;

            OpexSheet.Columns[BASE_COL3].Width = 175;

            OpexSheet.Columns[LCOST].Width = 100;

            OpexSheet.Columns[INSOTUPDN, OpexSheet.ColumnCount - 1].Width = 75;
        }

        /// <summary>
        /// Selects four width values by section number and stores them through SetColumnWidths;
        /// numbers with no case write nothing.
        /// </summary>
        private void DefineColumnWidths(int iRow, int nSection)
        {
            switch (nSection)
            {
                case 1:
                    SetColumnWidths(iRow, 80, 80, 80, 75);
                    break;
                case 2:
                    SetColumnWidths(iRow, 20, 5, 175, 75);
                    break;
                case 3:
                    SetColumnWidths(iRow, 20, 120, 100, 75);
                    break;
                case 4:
                    SetColumnWidths(iRow, _PageSize, 110, 110, 75);
                    break;
                case 5:
                    SetColumnWidths(iRow, _PageSize, 80, 140, 75);
                    break;
                case 6:
                    SetColumnWidths(iRow, _PageSize, 120, 120, 75);
                    break;
                case 7:
                    SetColumnWidths(iRow, _PageSize, 160, 60, 75);
                    break;
                // Section 0 uses the same values as section 2.
                case 0:
                    SetColumnWidths(iRow, 20, 5, 175, 75);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the widths as cell Tags in columns 1 to 4 of the row below iRow instead of
        /// applying them to the columns.
        /// </summary>
        private void SetColumnWidths(int iRow, int nColWidth1, int nColWidth2, int nColWidth3, int nColUnitsWidth)
        {
            _opexSheet.Cells[iRow + 1, 1].Tag = nColWidth1;
            _opexSheet.Cells[iRow + 1, 2].Tag = nColWidth2;
            _opexSheet.Cells[iRow + 1, 3].Tag = nColWidth3;
            _opexSheet.Cells[iRow + 1, 4].Tag = nColUnitsWidth;
        }

        /// <summary>
        /// Keeps a running count of rows on the page. When the count plus CheckSectionSize goes
        /// over _PageSize, it tags the row as a page break and restarts the count at SectionSize;
        /// otherwise it adds SectionSize. With _PageSize 50, a count of 45 and a size of 8, 53 &gt;
        /// 50 gives a break and a count of 8; a count of 40 would grow to 48.
        /// </summary>
        private void InsertPageBreak(ref int PageRowCount, int iRow, int SectionSize, int CheckSectionSize)
        {
            if ((PageRowCount + CheckSectionSize) > _PageSize)
            {
                OpexSheet.Cells[iRow, COL_PAGE_BREAK].Tag = 1;
                PageRowCount = SectionSize;
            }
            else PageRowCount = PageRowCount + SectionSize;
        }

        /// <summary>
        /// Checks against the same size it adds.
        /// </summary>
        private void InsertPageBreak(ref int PageRowCount, int iRow, int SectionSize)
        {
            InsertPageBreak(ref PageRowCount, iRow, SectionSize, SectionSize);
        }
    }
}
