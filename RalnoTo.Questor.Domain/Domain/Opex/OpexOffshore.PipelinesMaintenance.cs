/*
 * Builds the offshore OPEX section for pipeline inspection and maintenance. It writes labels, unit
 * cells, input cells and yearly cost formulas into the Spread sheet, and mirrors each value into a
 * tree of OpexNode entries. Shared survey vessel and intelligent pigging inputs are laid out first
 * and given sheet-wide names. One block per pipeline then reads that pipeline's name, length, flow
 * type and material through names indexed by its number, and derives yearly survey, pigging and
 * repair costs from them. Position is threaded through the ref iRow counter, and later formulas
 * reach earlier rows by fixed offsets from the current row, so the order of rows must not change.
 * Per-pipeline totals are chained into a section total, and the lengths of import and export
 * pipelines are summed into the gasgasinjlength_km formula.
 */
namespace RalnoTo.Questor.Domain.Opex
{
    #region Using Directives

    using System;
    using System.Text;

    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;

    using RalnoTo.Questor.Core;
    using RalnoTo.Questor.QuestorShared;
    using System.Linq;
    using RalnoTo.Questor.Domain.Component.PipeSize;

    #endregion

    public sealed partial class OpexOffshore : OpexBase
    {
        #region Pipelines

        /// <summary>
        /// Fills in Pipelines' Inspection and Maintenance.
        /// </summary>
        /// <param name="OpexSheet">Opex Spread sheet</param>
        /// <param name="nodeParent">This node's parent</param>
        /// <param name="iRow">Current row</param>
        /// <param name="TopOfPageRow">Reference to the top of the page row</param>
        /// <returns>True or False</returns>
        /// <remarks>Handles offshore pipelines</remarks>
        private bool Pipelines(SheetView OpexSheet, OpexNode nodeParent, ref int iRow, ref int TopOfPageRow)
        {
            #region Local Variables

            // Grows by one "+<column>$<row>" term per pipeline, each pointing at that pipeline's
            // first-year Total cell, and becomes the first-year formula of the section total.
            var sF_CurPresent = string.Empty;       // Accum Present cost
            // Holds the 1-based spreadsheet row of the current pipeline's Length cell. Later rows
            // of the same block, and the closing factor of the import/export length sum, refer
            // back to it.
            int _rowDataLength = 1;               // Data row with length value stored for reference against the table of exotic flags

            #endregion

            // With no pipelines nothing is written, iRow and TopOfPageRow keep their values, and
            // false is returned.
            if (_noPipelines > 0)
            {
                // Runs before any row of the section is written, so a page break can come ahead of
                // the whole group.
                ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 26);
                iRow += 1;

                // Kept so that the section's first row can receive the end row in its Tag once
                // everything is written.
                int _rowPipelnStart = iRow;

                _rowIMPLNStart = iRow;
                this.DefineColumnWidths(iRow, 2);
                iRow += 1;

                #region Heading

                OpexSheet.Cells[iRow, 0].Text = "Pipelines inspection & maintenance";
                OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

                // Root node for the section under the caller's node; the survey vessel, pigging
                // and pipelines nodes all hang from it.
                OpexNode ndPipeImLong = OpexNode.Create(nodeParent, "PipeInsAndMaint", "Pipelines");

                #endregion

                #region Survey Vessel

                iRow += 1;
                // A thin spacer row, repeated between groups.
                OpexSheet.Rows[iRow].Height = 7F;
                iRow += 1;

                OpexSheet.Cells[iRow, 1].Text = "Survey vessel";
                this.ShowHeaderText(iRow);
                OpexNode ndSurveyVessel = OpexNode.Create(ndPipeImLong, "SurveyVessel", "Survey vessel");
                iRow += 1;

                // Create the user sheet "speed" cell with equivalent default fixed value in m/s
                OpexSheet.Cells[iRow, 2].Text = "Speed";
                this.ShowHeaderText(iRow);
                // The speed is shown in the user's default speed unit, and the factor from Convert
                // relates that unit to m/s.
                var nQUnitCatSpeed = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Speed);
                var qUnitDflt = nQUnitCatSpeed.DefaultQUnit;
                double dConvUserToDflt = CoreUnitDatabase.Convert(QUnitCategoryID.Speed,qUnitDflt.ID,QUnitID.msUnitSpeed,1);
                

                OpexSheet.Cells[iRow, 4].Text = qUnitDflt.Abbr;
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The formula below reads this cell as "$" + _colConversions + "$" + (iRow + 1),
                // because A1 references count rows from 1 while iRow counts from 0.
                OpexSheet.Cells[iRow, _colConversionn].Value = dConvUserToDflt;
                // AddCustomName takes the cell's ToString() text as the reference the name points
                // to, so later formulas can use the name instead of a row number.
                OpexSheet.AddCustomName("Survey_Vessel_Speed_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

                // Employ arithmetic conversion in formula
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Survey_Vessel_Speed/$" + _colConversions + "$" + (iRow + 1));
                // The displayed speed is the stored input divided by the factor. Multiplying it
                // back by Survey_Vessel_Speed_Conversion, as the survey cost formula does,
                // recovers the stored value.
                OpexSheet.Cells[iRow, 5].StyleName = "ESpeed2dp";
                OpexSheet.AddCustomName("Survey_Vessel_Speed", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                
                // Links the node to the cell at row iRow, column 5, so the node and the sheet
                // share one value.
                OpexNode.CreateValue(OpexSheet, ndSurveyVessel, "Speed", "Speed", 
                    QValueType.Fixed, iRow, 5, qUnitDflt.Abbr);
                iRow += 1;

                OpexSheet.Cells[iRow, 2].Text = "Day rate";
                this.ShowHeaderText(iRow);
                // The unit is a formula rather than text, so the shown currency follows whatever
                // the Curr name holds.
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/day\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Survey_Vessel_Day_Rate");
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexSheet.AddCustomName("Survey_Vessel_Day_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, ndSurveyVessel, "DayRate", "Day rate", 
                    QValueType.Fixed, iRow, 5, GetCurrencyPerUnit("day"));

                #endregion

                #region Intelligent pigging

                iRow += 1;
                OpexSheet.Rows[iRow].Height = 7F;
                iRow += 1;

                OpexSheet.Cells[iRow, 1].Text = "Intelligent pigging";
                this.ShowHeaderText(iRow);
                OpexNode ndIntPiggingLong = OpexNode.Create(ndPipeImLong, "IntPigging", "Intelligent pigging");
                iRow += 1;

                OpexSheet.Cells[iRow, 2].Text = "Interval";
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "years";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Intelligent_Pigging_Interval");
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexSheet.AddCustomName("Intelligent_Pigging_Interval", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, ndIntPiggingLong, "Interval", "Interval", 
                    QValueType.Fixed, iRow, 5, "years");
                iRow += 1;

                OpexSheet.Cells[iRow, 2].Text = "1st operation in year";
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The first-operation year defaults to the same input as the interval. By default,
                // the first run falls in the year equal to one interval.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Intelligent_Pigging_Interval");
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexSheet.AddCustomName("Intelligent_Pigging_Initial_Year", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, ndIntPiggingLong, "First", "1st operation in year", 
                    QValueType.Fixed, iRow, 5);
                iRow += 1;

                OpexSheet.Cells[iRow, 2].Text = "Day rate";
                this.ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/day\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Intelligent_Pigging_Rate");
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexSheet.AddCustomName("Intelligent_Pigging_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, ndIntPiggingLong, "DayRate", "Day rate", 
                    QValueType.Fixed, iRow, 5, GetCurrencyPerUnit("day"));
                iRow += 1;

                OpexSheet.Cells[iRow, 2].Text = "Analysis";
                this.ShowHeaderText(iRow);

                #region Rate per Analysis

                // retrieve the default unit for length using the CoreUnitDatabase
                QUnit qUnitCatInverseMass = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Length).DefaultQUnit;

                // use the CoreUnitDatabase to wrap the conversion from km to the current default unit
                double dConvUserFromDfltInMass = CoreUnitDatabase.Convert(QUnitCategoryID.Length, qUnitCatInverseMass.ID, QUnitID.km, 1);

                // since we need the inverse of this value, clientside conversion formula can't be wrapped by Convert above
                dConvUserFromDfltInMass = 1 / dConvUserFromDfltInMass;
                
                OpexSheet.Cells[iRow, 4].Text = qUnitCatInverseMass.Abbr;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                                 "Curr & \"/" + qUnitCatInverseMass.Abbr + "\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The analysis rate is priced per unit of length, so the stored factor is the
                // reciprocal of the length factor. Dividing the named input by 1/f multiplies it
                // by f; a factor of 1000, for example, is stored as 0.001.
                OpexSheet.Cells[iRow, _colConversionn].Value = dConvUserFromDfltInMass;
                SetSpreadFormula(OpexSheet.Cells[iRow, 5],
                                 "_Intelligent_Pigging_Analysis_Rate/$" + _colConversions + "$" + (iRow + 1));
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                // This name, together with Pigging_crew_minimum_days and the pigging day rate,
                // feeds every pipeline's pigging cost.
                OpexSheet.AddCustomName("Intelligent_Pigging_Analysis_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, ndIntPiggingLong, "Analysis", "Analysis", 
                    QValueType.Fixed, iRow, 5, GetCurrencyPerUnit(qUnitCatInverseMass.Abbr));

                #endregion

                #endregion

                iRow += 1;
                OpexSheet.Rows[iRow].Height = 7F;

                // A page break may come first. InsertYears then writes the year heading and moves
                // iRow on, and the Pipelines heading goes on the row it leaves.
                ForcePageBreak(iRow, ref TopOfPageRow);
                InsertYears(ref iRow);

                #region Pipelines

                OpexSheet.Cells[iRow, 1].Text = "Pipelines";
                // Each pipeline's node is created under this one inside the loop.
                OpexNode ndPipelinesLong = OpexNode.Create(ndPipeImLong, "Pipelines", "Pipelines");
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].StyleName = "unit";

                // collect the pipelength values as we go
                var sb = new StringBuilder("(0");

                // Each pass writes ten rows: name, length, repair interval, first repair year,
                // repair rate, hidden start year, then survey, pigging and repair costs, then the
                // total. The sum text starts as "(0" so the finished formula stays valid, as (0)
                // times the factor, when no pipeline is import or export.
                for (int i = 1; i <= _noPipelines; i++)
                {
                    // ForcePageBreak receives iRow by value, so a page break here does not change
                    // the row counter.
                    ForcePageBreak(iRow, ref TopOfPageRow);                    
                    iRow += 1;

                    SetSpreadFormula(OpexSheet.Cells[iRow, 1], "P_Name_" + i);
                    this.ShowHeaderText(iRow);

                    // Node keys come from GetComponentId and GetComponentAlias with the "P" prefix
                    // and the pipeline number.
                    OpexNode ndPipelinesPipeline = OpexNode.Create(ndPipelinesLong, 
                        GetComponentId("P", i), GetComponentAlias("P", i));

                    iRow += 1;

                    OpexSheet.Cells[iRow, 2].Text = "Length";
                    this.ShowHeaderText(iRow);

                    var nQUnitCatLength = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Length);
                    qUnitDflt = nQUnitCatLength.DefaultQUnit;
                    // The factor is computed the same way for every pipeline, so every length row
                    // holds the same conversion value.
                    dConvUserToDflt = CoreUnitDatabase.Convert(QUnitCategoryID.Length, qUnitDflt.ID, QUnitID.km, 1);

                    OpexSheet.Cells[iRow, 4].Text = qUnitDflt.Abbr;
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    OpexSheet.Cells[iRow, _colConversionn].Value = dConvUserToDflt;
                    // The displayed length is P_Length_i divided by the factor, so length times
                    // factor gives P_Length_i back.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "P_Length_" + i + "/$" + _colConversions + "$" + (iRow + 1));
                    OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                    
                    OpexNode.CreateValue(OpexSheet, ndPipelinesPipeline,
                        "Length", "Length", QValueType.Fixed, iRow, 5, qUnitDflt.Abbr);
                    // Converted to 1-based here because every later use is inside a formula.
                    _rowDataLength = iRow + 1;

                    // collect the pipe length for import and export pipelines
                    var flowType = (FlowType)(int)NamedCellValue("P_FlowType_" + i);
                    // Only import and export pipelines add to the length sum; other flow types are
                    // skipped.
                    if (flowType == FlowType.Import || flowType == FlowType.Export)
                    {
                        // If pipelines 1 and 3 are import or export with length rows 30 and 42,
                        // the sum reads "(0+<len col>30+<len col>42", and it is closed later with
                        // the conversion cell on row 42.
                        sb.Append(string.Format("+{0}{1}", _dataColns, _rowDataLength));
                    }

                    // Used as a prefix on default names, so it chooses between the standard and
                    // exotic repair inputs.
                    var sF_Exotic = string.Empty;
                    var materialType = (Component.PipeSize.Material)(int)OpexSheet.Cells["P_Material_" + i].Value;
                    // Every listed material is sorted as standard or exotic. Any other value
                    // throws ArgumentException and ends the build of the whole section, so a new
                    // Material value must be added to one of the two lists.
                    switch (materialType)
                    {
                        case Component.PipeSize.Material.CS:
                        case Component.PipeSize.Material.Corroded:
                        case Component.PipeSize.Material.Multi_Phase:
                        case Component.PipeSize.Material.Unknown:
                        // The pipelines' own grades of carbon steel, by their line pipe specification.
                        case Component.PipeSize.Material.APISpec5L_X42:
                        case Component.PipeSize.Material.APISpec5L_X52:
                        case Component.PipeSize.Material.APISpec5L_X60:
                        case Component.PipeSize.Material.APISpec5L_X65:
                        case Component.PipeSize.Material.APISpec5L_X70:
                        case Component.PipeSize.Material.APISpec5L_X80:
                        case Component.PipeSize.Material.APIGrade5L_NACE_X52:
                        case Component.PipeSize.Material.APIGrade5L_NACE_X60:
                        case Component.PipeSize.Material.DNV_450:
                        case Component.PipeSize.Material.DNV_360:
                        case Component.PipeSize.Material.DNV_415:
                        case Component.PipeSize.Material.SMLS_415:
                        case Component.PipeSize.Material.SMLS_360:
                            sF_Exotic = string.Empty;
                            break;
                        case Component.PipeSize.Material.CS_LX:
                        case Component.PipeSize.Material.Duplex_13CR:
                        case Component.PipeSize.Material.Duplex_22CR:
                        case Component.PipeSize.Material.Duplex_25CR:
                        case Component.PipeSize.Material.SS:
                        case Component.PipeSize.Material.Duplex:
                        case Component.PipeSize.Material.Titanium:
                            sF_Exotic = "_Exotic";
                            break;
                        default:
                            throw new System.ArgumentException(string.Format("Unknown pipeline material type {0} in Offshore OPEX Pipelines",materialType));
                    }

                    iRow += 1;
                    OpexSheet.Cells[iRow, 2].Text = "Repair interval";
                    this.ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 4].Text = "years";
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // With "_Exotic" the formula reads _Exotic_Pipeline_Repair_Interval; otherwise
                    // it reads _Pipeline_Repair_Interval.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], sF_Exotic + "_Pipeline_Repair_Interval");
                    OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                    // The pipeline number is added to the name so that only this pipeline's repair
                    // cost formula refers to it.
                    OpexSheet.AddCustomName("Pipeline_Repair_Interval_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                    OpexNode.CreateValue(OpexSheet, ndPipelinesPipeline, "Interval", 
                        "Repair interval", QValueType.Fixed, iRow, 5, "years");
                    iRow += 1;

                    OpexSheet.Cells[iRow, 2].Text = "Year of first repair";
                    this.ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 4].Value = "";
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // The first repair year defaults to the same input as the repair interval.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], sF_Exotic + "_Pipeline_Repair_Interval");
                    OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                    OpexSheet.AddCustomName("Pipeline_Repair_Initial_Year_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                    OpexNode.CreateValue(OpexSheet, ndPipelinesPipeline, "First", 
                        "Year of first repair", QValueType.Fixed, iRow, 5);
                    iRow += 1;

                    OpexSheet.Cells[iRow, 2].Text = "Repair unit rate";
                    this.ShowHeaderText(iRow);

                    // retrieve the default unit for length using the CoreUnitDatabase
                    QUnit qUnitCatInversems = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Length).DefaultQUnit;

                    // use the CoreUnitDatabase to wrap the conversion from km to the current default unit
                    dConvUserFromDfltInMass = CoreUnitDatabase.Convert(QUnitCategoryID.Length, qUnitCatInversems.ID, QUnitID.km, 1);

                    // since we need the inverse of this value, clientside conversion formula can't be wrapped by Convert above
                    dConvUserFromDfltInMass = 1 / dConvUserFromDfltInMass;
                    
                    OpexSheet.Cells[iRow, 4].Text = qUnitCatInversems.Abbr;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                                     "Curr & \"/" + qUnitCatInversems.Abbr + "\"");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // This is the same reciprocal length factor as for the analysis rate, because
                    // the repair rate is also priced per unit length.
                    OpexSheet.Cells[iRow, _colConversionn].Value = dConvUserFromDfltInMass;

                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], 
                        "_Pipeline_Repair_Rate/$" + _colConversions + "$" + (iRow + 1));
                    OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                    OpexSheet.AddCustomName("Pipeline_Repair_Rate_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                    OpexNode.CreateValue(OpexSheet, ndPipelinesPipeline, "UnitRate",
                        "Repair unit rate", QValueType.Fixed, iRow, 5, 
                        GetCurrencyPerUnit(qUnitCatInversems.Abbr));
                    iRow += 1;

                    OpexSheet.Cells[iRow, 2].Text = "Start year";
                    this.ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 4].Text = "";
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // Counts the years before the pipeline is present, plus one. With 20 year
                    // columns whose flags are 0 for five years and then 1 for fifteen, the result
                    // is 20-15+1=6. This gives the first present year only when the flags stay 1
                    // once they start. The row is hidden by its zero height.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], "COLUMNS(P_Present_" + i + ")-SUM(P_Present_" + i + ")+1");
                    OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
                    OpexSheet.Rows[iRow].Height = 0F;
                    iRow += 1;

                    OpexSheet.Cells[iRow, 2].Text = "Survey cost";
                    this.ShowHeaderText(iRow);
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // Picks the presence flag from P_Present_i at the year number held in this
                    // column's _yearRow cell.
                    string strPresentLength = "INDEX(P_Present_" + (i) + ",1," + _dataCol1s + "$" + _yearRow + " )";
                    // For a present year with stored length 100, stored speed 20, 3 mobilisation
                    // days and a day rate of 50000, the cost is (1*100/20+3*1)*50000 = 400000. In
                    // a year where the flag is 0, both terms vanish and the cost is 0.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                        // converted pipeline length over the survey vessel speed, plus mobilisation days
                        // in years where the pipeline is present, times the survey vessel day rate
                        "(" + strPresentLength + "*(" + _dataColns + _rowDataLength + "*$" + _colConversions + "$" + _rowDataLength + ")" +
                        "/(Survey_Vessel_Speed*Survey_Vessel_Speed_Conversion)" +
                        "+Survey_Vessel_Mob_Demob_Days*IF(" + strPresentLength + ">0,1,0))*Survey_Vessel_Day_Rate");                    
                    OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    // Copies the first-year formula across the remaining _fieldLife-1 year
                    // columns, so relative references move one year per column.
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    OpexNode.CreateYearlyValue(OpexSheet, ndPipelinesPipeline, "SurveyCost", "Survey cost", 
                        QValueType.Fixed, iRow, 6, _fieldLife, GetCurrency());
                    // The name covers all _fieldLife year cells of this row, from column 6 onward.
                    OpexSheet.AddCustomName(string.Format("Pipeline_SurveyCosts{0}", i), 
                        OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
                    iRow += 1;

                    OpexSheet.Cells[iRow, 2].Text = "Pigging cost";
                    this.ShowHeaderText(iRow);
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // The 1-based row (iRow - 1) is the hidden start year row two rows above. With
                    // start year 6, first operation year 3 and interval 4, year 8 costs (8>=8 and
                    // MOD(0,4)=0), as do years 12 and 16. Year 7 fails the first test, and the
                    // inner IF returns 1, so the cost is 0. A pigging year costs the crew days
                    // times the pigging rate, plus the displayed length times the analysis rate.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                        "IF(IF(" + _dataCol1s + "$" + _yearRow + ">=$" + _dataCol1s + "$" + (iRow - 1) + "+Intelligent_pigging_Initial_Year-1," +
                        "MOD(" + _dataCol1s + "$" + _yearRow + "-$" + _dataCol1s + "$" + (iRow - 1) + "-Intelligent_pigging_Initial_Year+1,Intelligent_pigging_Interval),1)=0," +
                        "(Pigging_crew_minimum_days*Intelligent_pigging_Rate+(" + _dataColns + _rowDataLength + "*1)*Intelligent_pigging_Analysis_Rate),0)");
                    OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    // The last two year columns are set to zero after the fill, so no pigging
                    // falls in the final two years of the field life.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6 + _fieldLife - 1], "0");
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6 + _fieldLife - 2], "0");
                    OpexNode.CreateYearlyValue(OpexSheet, ndPipelinesPipeline, "PiggingCost", "Pigging cost", 
                        QValueType.Fixed, iRow, 6, _fieldLife, GetCurrency());
                    iRow += 1;

                    OpexSheet.Cells[iRow, 2].Text = "Repair cost";
                    this.ShowHeaderText(iRow);
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // The same schedule test is used here, with this pipeline's own repair names.
                    // The 1-based row (iRow - 2) is again the start year row, and a repair year
                    // costs the displayed length times Pipeline_Repair_Rate_i.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                        "IF(IF(" + _dataCol1s + "$" + _yearRow + ">=$" + _dataCol1s + "$" + (iRow - 2) + "+Pipeline_repair_Initial_Year_" + i + "-1," +
                        "MOD(" + _dataCol1s + "$" + _yearRow + "-$" + _dataCol1s + "$" + (iRow - 2) + "-Pipeline_repair_Initial_Year_" + i + "+1,Pipeline_repair_Interval_" + i + "),1)=0," +
                        "(" + _dataColns + _rowDataLength + "*Pipeline_Repair_Rate_" + i + "),0)");
                    OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    // As with pigging, no repair is charged in the last two years.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6 + _fieldLife - 1], "0");
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6 + _fieldLife - 2], "0");
                    OpexNode.CreateYearlyValue(OpexSheet, ndPipelinesPipeline, "RepairCost", "Repair cost", 
                        QValueType.Fixed, iRow, 6, _fieldLife, GetCurrency());
                    iRow += 1;

                    OpexSheet.Cells[iRow, 2].Text = "Total";
                    this.ShowHeaderText(iRow);
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // The 1-based range from iRow - 2 to iRow covers the survey, pigging and
                    // repair rows just above. The sum is passed to SpreadHelper.Round with -3.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], 
                        SpreadHelper.Round("SUM(" + _dataCol1s + "$" + (iRow - 2) + ":" + _dataCol1s + "$" + iRow + ")", -3));
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    // Column 5 sums the year columns 6 to _fieldLife + 5, which is every year of
                    // the field life.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    // Adds this pipeline's first-year Total cell; iRow + 1 is its 1-based row.
                    sF_CurPresent += "+" + _dataCol1s + "$" + (iRow + 1);
                }
                // close the string builder
                sb.Append(string.Format(")*${0}${1}", _colConversions, _rowDataLength));

                
                // pass the collected length on to other calculations
                SetSpreadFormula("gasgasinjlength_km", sb.ToString());

                #endregion

                iRow += 1;
                OpexSheet.Rows[iRow].Height = 7F;

                #region Total pipeline I&M cost

                iRow += 1;

                OpexSheet.Cells[iRow, 1].Text = "Total pipeline I&M cost";
                this.ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The text is empty only when no term was appended. Otherwise it begins with "+",
                // such as "+<col>$40+<col>$50" for totals on rows 40 and 50, and the leading plus
                // is accepted as a unary sign.
                if (sF_CurPresent.Length == 0)
                {
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                }
                else
                {
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], sF_CurPresent);
                }
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // Filling right moves each term's column reference one year along, while the rows
                // stay fixed.
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                iRow += 1;

                #endregion

                // Stores in the Tag of the section's first row the row index just past the
                // section, so the section's end can be found from its start.
                OpexSheet.Cells[_rowPipelnStart, 1].Tag = iRow;
                ForcePageBreak(iRow, ref TopOfPageRow);

                // True tells the caller that the section was written and that iRow now points past
                // it.
                return true;
            }
            return false;
        }
        #endregion
    }
}
