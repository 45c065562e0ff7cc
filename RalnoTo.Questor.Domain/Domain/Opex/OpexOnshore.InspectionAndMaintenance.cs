/*
 * Builds the inspection-and-maintenance block of an onshore operating-cost sheet in a FarPoint
 * Spread SheetView, writing labels, unit text, styles and formulas row by row while advancing a
 * shared row cursor. Sections for wellpad groups, production facilities, terminal facilities,
 * pipelines and user-defined components are each emitted only when their count field is above
 * zero. Every input or yearly cell is also registered as a node under one OpexNode parent, so the
 * tree mirrors the sheet. Named cells defined with AddCustomName let later formulas refer to
 * earlier rows. Yearly formulas are written in the first data column and then copied right across
 * the field life with FillRange.
 */
using System;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component.PipeSize;
using RalnoTo.Questor.QuestorShared;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOnshore : OpexBase
	{
		#region Private Methods

		/// <summary>
		/// Writes the whole inspection-and-maintenance section starting below iRow, leaves iRow on
		/// the row after the grand total, and returns the first row after the year headings minus
		/// four. Each formula that points at a row uses the zero-based row index plus one, because
		/// spreadsheet formula row numbers count from one. For example, a row at index 20 is
		/// written as "21" in a formula, and writing the bare index 20 points at the row above.
		/// </summary>
		private int InspectionAndMaintenance(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			// Running page-break counter handed by reference to every InsertPageBreak call, so its
			// value carries from one section to the next.
			int iPageBreak = 4;
			// Collects "+<cell>" references to each section's total row; it stays empty if no
			// section is written, and is turned into "0" before the grand total.
			string sTotalInspAndMaint = string.Empty;

            // The row after the caller's position becomes the section header row; its description
            // cell later gets the final row index as its Tag.
            iRow ++;
			int iHeaderRow = iRow;

			// Records in a class field where this block starts, for use outside this method.
			_rowIMStart = iRow;

			DefineColumnWidths(iRow, 2);

			iRow++;

			OpexSheet.Cells[iRow, (int)CurrColumn.scHeading].Text = "Inspection and maintenance";
			OpexSheet.Cells[iRow, (int)CurrColumn.scHeading].StyleName = "LcTxtBold";

			// Root node for this block; each section node below hangs from it, and each component
			// node hangs from its section node.
			OpexNode nodeInspAndMaint = OpexNode.Create(nodeParent, "InsAndMaint", "Inspection and maintenance");

            iRow++;

            // Set up headings for years of project etc
            InsertYears(ref iRow);
            // First row after the year headings; the grand-total fill and the return value are
            // both measured from it.
            int YearNumberRow = iRow + 1;

            // Get hrs per tonne conversion factor.
            QUnit qNewUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Mass).DefaultQUnit;
            // Factor CoreUnitDatabase gives for one unit between the default mass unit and tonne.
            // It is written into the conversion column of each weight and per-tonne row so
            // formulas can turn displayed values back into tonne-based ones.
            double dFromTonne = CoreUnitDatabase.Convert(QUnitCategoryID.Mass, qNewUnit.ID, QUnitID.tonne, 1);

            iRow++;
			// A 7-point row serves as a thin spacer between groups; the same pattern repeats
			// before and after each section and component.
			OpexSheet.Rows[iRow ].Height = 7f;

			
            #region Wellpad groups

            // Wellpad-group section: four shared input rows (labour rate, maintenance hours per
            // mass unit, meter operating cost, spares percentage), then one block per group, then
            // a section total.
            if(_noWellpadGroups > 0)
            {
                // Set before the component loop; the loop's spares formulas point at the
                // spares-percentage row through this index.
                int iRowSpares = -1;
                string sTotalWPG = string.Empty;

                #region Page Break
                // Arguments after the row are the section-specific values this helper takes; the
                // counter passed by ref is updated for the following sections.
                InsertPageBreak(ref iPageBreak, iRow, 5);
                #endregion Page Break

                iRow++;

                OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Wellpad groups";
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].StyleName = "LcTxtBold";
                OpexNode nodeWPGs = OpexNode.Create(nodeInspAndMaint, "WPGs", "Wellpad groups");

                #region Labour rate
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Labour rate";
                // Units text is a formula that appends "/hr" to the sheet's currency cell, so the
                // label follows whatever currency the sheet uses.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr&\"/hr\"");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                // The labour rate comes from the named input _Labour_Rate; each group's
                // labour-cost row multiplies its yearly hours by this cell through the name
                // defined next.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_Labour_Rate");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
                // Names this cell WG_Inspection; every wellpad group's labour-cost row refers to
                // it by that name rather than by address.
                OpexSheet.AddCustomName("WG_Inspection", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWPGs, "LabRate", "Labour rate", QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, GetCurrencyPerUnit("hr"));
                #endregion Labour rate

                #region Maintenance hours per tonne
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Maintenance hrs per " + qNewUnit.Abbr;
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].Text = "hr/" + qNewUnit.Abbr;
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                OpexSheet.Cells[iRow, _colConversionn].Value = dFromTonne;
                // Shows the per-tonne input scaled by the conversion cell written just above in
                // the same row (row index + 1 in formula terms), so the value appears per default
                // mass unit.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_MaintHrPerTonne*" + _colConversions + (iRow + 1).ToString());
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("WG_MaintHrPerTonne", OpexSheet.Cells[iRow,(int)CurrColumn.scTotal].ToString(),0,0);
                // The conversion cell gets its own name so the manhours formula can divide the
                // displayed rate by it and recover the per-tonne figure.
                OpexSheet.AddCustomName("WG_MaintHrPerTonneConv", OpexSheet.Cells[iRow, _colConversionn].ToString(),0,0);
                OpexNode.CreateValue(OpexSheet, nodeWPGs, "Maint", "Maintenance hrs per " + qNewUnit.Abbr, QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, "hr/" + qNewUnit.Abbr); 
                #endregion Maintenance hours per tonne

                #region Multiphase meter op. cost
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Multiphase meter op. cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                // A single meter operating cost shared by every group; each group multiplies it by
                // its own meter count.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_MultiphaseMeterOpCost");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
                OpexSheet.AddCustomName("WG_MultiphaseMeterPerUnit",
                    OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWPGs,
                    "MeterOpCost", "Multiphase meter op. cost", QValueType.Input, iRow
                    , (int)CurrColumn.scTotal, GetCurrency());
                #endregion Multiphase meter op. cost

                #region Spares
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Spares % of equip & matl cost";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].Text = "%";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                // Only the first data column gets this formula; it is copied across the field life
                // by the final FillRange over the facility rows.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ], "_Inspection");
                OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdNo2dp";
                // Saved so each group's spares formula can reference this row; for a spares row at
                // index 40 the formula term is the column letter followed by "41".
                iRowSpares = iRow;
                // Registered as a yearly value across _fieldLife columns, so the percentage can
                // differ by year.
                OpexNode.CreateYearlyValue(OpexSheet, nodeWPGs, "Spares",
                    "Spares % of equip & matl cost", QValueType.Input, iRow
                    , (int)CurrColumn.scData , _fieldLife, "%");
                #endregion Spares

                iRow ++;
                OpexSheet.Rows[iRow].Height = 7f; 
                
                // Groups are numbered from 1 to _noWellpadGroups, matching the "_1", "_2" suffixes
                // of the named cells the formulas read.
                for(int iComponentIndex = 1; iComponentIndex <= _noWellpadGroups; iComponentIndex++)
                {
                    #region Page Break
                    // Checked before each group's seven-row block so a page break can fall between
                    // groups.
                    InsertPageBreak(ref iPageBreak, iRow, 7, 9);
                    #endregion Page Break

                    iRow ++;

                    ShowHeaderText(iRow);
                    // The description cell is a formula pointing at the group's name cell, so
                    // renaming the group elsewhere in the sheet updates this label.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scDescription], "WG_Name_" + iComponentIndex.ToString());
                    // Component id and alias come from helpers keyed by the "WG" prefix and the
                    // same index used in the cell names.
                    OpexNode nodeWPG = OpexNode.Create(nodeWPGs
                        , GetComponentId("WG", iComponentIndex)
                        , GetComponentAlias("WG", iComponentIndex));

                    #region Equipment weight
                    iRow += 1;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Equipment weight";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text = qNewUnit.Abbr;
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    OpexSheet.Cells[iRow, _colConversionn].Value = dFromTonne;
                    // Divides the group's stored weight by this row's conversion cell, giving the
                    // weight in the default mass unit for display.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "WG_EquipWt_" + iComponentIndex.ToString() + "/" + _colConversions + (iRow + 1).ToString());
                    OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdNo";
                    OpexNode.CreateValue(OpexSheet, nodeWPG, "EqWt", "Equipment weight", QValueType.Input
                        , iRow, (int)CurrColumn.scTotal, qNewUnit.Abbr); 
                    #endregion Equipment weight

                    #region Manhours for specialist maint.
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Manhours for specialist maint.";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text ="hrs";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    // Yearly manhours multiply the weight row's cell (formula row iRow is the row
                    // above) by that row's conversion factor, then by the per-tonne rate divided
                    // by its conversion. The two factors undo the display scaling, so the product
                    // is weight in tonnes times hours per tonne. For example, 50 t and 2 hr/t give
                    // 100 hrs. ComponentPresenceStr appends a term tied to whether the group
                    // exists in that year.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ], _dataColns + iRow.ToString() + "*" + _colConversions + iRow.ToString() + "*(WG_MaintHrPerTonne/WG_MaintHrPerTonneConv)" + ComponentPresenceStr("WG", iComponentIndex));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeWPG, "SpecMaint", "Manhours for specialist maint."
                        , QValueType.Input, iRow, (int)CurrColumn.scData, _fieldLife, "hrs");
                    #endregion Manhours for specialist maint.

                    #region Labour cost
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Labour cost";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    // Labour cost is the WG_Inspection rate times the manhours in the row directly
                    // above, read from the first data column; FillRange later shifts that column
                    // reference for each year.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ], "WG_Inspection*"+_dataCol1s+iRow.ToString());
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeWPG, "LabCost", "Labour cost"
                        , QValueType.Input, iRow, (int)CurrColumn.scData, _fieldLife, GetCurrency()); 
                    #endregion Labour cost

                    #region Equip & matl spares
                    iRow++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Equip & matl spares";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                    // Spares cost is the group's equipment cost plus material cost times that
                    // year's spares percentage divided by 100. For example, 2,000,000 + 500,000 at
                    // 3% gives 75,000. The percentage comes from the shared spares row saved in
                    // iRowSpares.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ]
                                                      , "(WG_EquipCost_" + iComponentIndex.ToString() + "+WG_MatCost_" + iComponentIndex.ToString() + ")*" + _dataCol1s + (iRowSpares + 1).ToString() + "/100" + ComponentPresenceStr("WG", iComponentIndex));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeWPG, "Spares",
                                               "Equip & matl spares", QValueType.Input
                                               , iRow, (int)CurrColumn.scData, _fieldLife, GetCurrency()); 
                    #endregion Equip & matl spares

                    #region Multiphase meters
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Multiphase meters";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                    // Meter cost is this group's meter count times the shared per-meter cost named
                    // WG_MultiphaseMeterPerUnit, with the presence term appended.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ],
                                     "WG_MultiphaseMeterCount_" + iComponentIndex.ToString()
                                     + "*WG_MultiphaseMeterPerUnit" + ComponentPresenceStr("WG", iComponentIndex));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeWPG, "MultiMeters", "Multiphase meters"
                        , QValueType.Input, iRow, (int)CurrColumn.scData, _fieldLife, GetCurrency()); 
                    #endregion Multiphase meters

                    #region Component total
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Costs";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                    // The total column sums this row across all _fieldLife data columns, from
                    // scData to scData + _fieldLife - 1; for a 20-year life that is 20 cells.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
                        , "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
                    // The yearly total adds formula rows iRow-2 to iRow, the three rows above:
                    // labour cost, equipment and material spares, and meters. Manhours and weight
                    // are left out because they are not money. The sum is passed to
                    // SpreadHelper.Round with -3.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], 
                        SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2).ToString() + ":" + _dataCol1s + iRow.ToString() + ")", -3));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData  ].StyleName = "LcCur";
                    // Appends this group's Costs row to the section sum; with two groups whose
                    // totals sit at indices 20 and 28 the string becomes "+X21+X29", using the
                    // column letter in _dataCol1s.
                    sTotalWPG += "+" + _dataCol1s +(iRow + 1).ToString();
                    #endregion Component total

                    iRow ++;
                    OpexSheet.Rows[iRow].Height = 7f; 
                }

                // Moves past the last group's spacer row to the section total row.
                iRow ++;

                #region Opex total

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Total cost wellpad groups";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
                    , "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
                // The section's yearly total is the "+"-joined list of group Costs cells built in
                // the loop; the loop runs at least once here because _noWellpadGroups is above
                // zero.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], sTotalWPG);
                OpexSheet.Cells[iRow, (int)CurrColumn.scData].StyleName = "LcCur";

                #endregion Opex total

                // Adds this section total row to the grand-total formula.
                sTotalInspAndMaint = sTotalInspAndMaint + "+" + _dataCol1s + (iRow + 1).ToString();
            }
            #endregion Wellpad groups

            #region Production facilities

            // Production-facility section repeats the wellpad layout with "PF_" names: shared
            // rate, per-tonne, meter-cost and spares rows, then one block per facility, then a
            // total.
            if (_noPF > 0)
			{
			    // Declared inside this block, separate from the wellpad variable of the same name;
			    // it is set to this section's own spares row before the loop.
			    int iRowSpares = -1;
                string sTotalPF = string.Empty;

                iRow ++;
                OpexSheet.Rows[iRow].Height = 7f; 
			    #region Page Break
                InsertPageBreak(ref iPageBreak, iRow, 6, 13);
			    #endregion Page Break
                iRow ++;
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Production facilities";
                OpexSheet.Cells[iRow, (int) CurrColumn.scDescription].StyleName = "LcTxtBold";
                OpexNode nodePFs = OpexNode.Create(nodeInspAndMaint, "PFs", "Production facilities");

                #region Labour rate
                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Labour rate";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr&\"/hr\"");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_Labour_Rate");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
                // Labour rate is named PF_Inspection so this section's labour-cost rows read it
                // instead of the wellpad rate.
                OpexSheet.AddCustomName("PF_Inspection", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodePFs, "LabRate", "Labour rate", QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, GetCurrencyPerUnit("hr"));
                #endregion Labour rate
                
                #region Maintenance hours per tonne
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Maintenance hrs per " + qNewUnit.Abbr;
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].Text = "hr/" + qNewUnit.Abbr;
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                OpexSheet.Cells[iRow, _colConversionn].Value = dFromTonne;
                // Same display scaling as in the wellpad section: the per-tonne input times this
                // row's conversion cell.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_MaintHrPerTonne*" + _colConversions + (iRow + 1).ToString());
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("PF_MaintHrPerTonne", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(),0,0);
                
				OpexSheet.AddCustomName("PF_MaintHrPerTonneConv", OpexSheet.Cells[iRow, _colConversionn].ToString(),0,0);
                OpexNode.CreateValue(OpexSheet, nodePFs, "Maint", "Maintenance hrs per " + qNewUnit.Abbr, QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, "hr/" + qNewUnit.Abbr); 
                #endregion Maintenance hours per tonne

                #region Multiphase meter op. cost
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Multiphase meter op. cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_MultiphaseMeterOpCost");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
                // Facilities multiply their own meter counts by this PF-named cost.
                OpexSheet.AddCustomName("PF_MultiphaseMeterPerUnit", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodePFs,
                    "MeterOpCost", "Multiphase meter op. cost", QValueType.Input, iRow
                    , (int)CurrColumn.scTotal, GetCurrency()); 
                #endregion Multiphase meter op. cost

                #region Spares
                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Spares % of equip & matl cost";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].Text = "%";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ], "_Inspection");
                OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdNo2dp";
                iRowSpares = iRow;
                OpexNode.CreateYearlyValue(OpexSheet, nodePFs, "Spares",
                    "Spares % of equip & matl cost"
                    , QValueType.Input, iRow, (int)CurrColumn.scData , _fieldLife, "%");
                #endregion Spares

                iRow ++;
                OpexSheet.Rows[iRow].Height = 7f; 
                
                // Each facility block takes eight rows: name, weight, manhours, labour, spares,
                // meters, Costs and a spacer.
                for(int iComponentIndex = 1; iComponentIndex <= _noPF; iComponentIndex++)
                {
				#region Page Break
                    InsertPageBreak(ref iPageBreak, iRow, 7, 8);
				#endregion Page Break
                    iRow ++;

                    // Get component name
                    ShowHeaderText(iRow);
                    // Label comes from the facility's name cell, as for wellpad groups.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scDescription], "PF_Name_" + iComponentIndex.ToString());

                    OpexNode nodePF = OpexNode.Create(nodePFs
                        , GetComponentId("PF", iComponentIndex)
                        , GetComponentAlias("PF", iComponentIndex));

                    #region Equipment weight
                    iRow++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Equipment weight";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text = qNewUnit.Abbr;
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    OpexSheet.Cells[iRow, _colConversionn].Value = dFromTonne;
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "PF_EquipWt_" + iComponentIndex.ToString() + "/" + _colConversions + (iRow + 1).ToString());
                    OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdNo";
                    OpexNode.CreateValue(OpexSheet, nodePF, "EqWt", "Equipment weight", QValueType.Input
                        , iRow, (int)CurrColumn.scTotal, qNewUnit.Abbr);
                    #endregion Equipment weight

                    #region Manhours for specialist maint.
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Manhours for specialist maint.";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text ="hrs";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    // Weight times hours per tonne with both conversion factors cancelling, using
                    // the PF-named per-tonne cells and the facility's presence term.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ], _dataColns + iRow.ToString() + "*" + _colConversions + iRow.ToString() + "*(PF_MaintHrPerTonne/PF_MaintHrPerTonneConv)" + ComponentPresenceStr("PF", iComponentIndex));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodePF, "SpecMaint", "Manhours for specialist maint."
                        , QValueType.Input, iRow, (int)CurrColumn.scData , _fieldLife, "hrs");
                    #endregion Manhours for specialist maint.

                    #region Labour cost
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Labour cost";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    // Labour cost is the PF_Inspection rate times the manhours in the row above.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], "PF_Inspection*"+_dataCol1s+iRow.ToString());
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodePF, "LabCost", "Labour cost", QValueType.Input
                        , iRow, (int)CurrColumn.scData, _fieldLife, GetCurrency()); 
                    #endregion Labour cost

                    #region Equip & matl spares
                    iRow++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Equip & matl spares";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                    // Equipment plus material cost times this section's spares percentage over
                    // 100, read from the PF spares row.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ]
                                     , "(PF_EquipCost_" + iComponentIndex.ToString() + "+PF_MatCost_" + iComponentIndex.ToString()
                                       + ")*" + _dataCol1s + (iRowSpares + 1).ToString() + "/100" + ComponentPresenceStr("PF", iComponentIndex));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodePF, "Spares", "Equip & matl spares", QValueType.Input
                        , iRow, (int)CurrColumn.scData , _fieldLife, GetCurrency());
                    #endregion Equip & matl spares

                    #region Multiphase meters
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Multiphase meters";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                    // Meter count times the PF per-meter cost.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ],
                                     "PF_MultiphaseMeterCount_" + iComponentIndex.ToString() + "*PF_MultiphaseMeterPerUnit"
                                     + ComponentPresenceStr("PF", iComponentIndex));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodePF, "MultiMeters", "Multiphase meters",
                        QValueType.Input, iRow, (int)CurrColumn.scData , _fieldLife, GetCurrency());
                    #endregion Multiphase meters

                    #region Component total
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Costs";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
                        , "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
                    // As for wellpad groups, the yearly total adds the labour, spares and meter
                    // rows just above the Costs row, then rounds.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData]
                    , SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2).ToString() + ":" + _dataCol1s +iRow.ToString() +")" , -3));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData  ].StyleName = "LcCur";
                    // Collects this facility's Costs row for the section total.
                    sTotalPF += "+" + _dataCol1s + (iRow + 1).ToString();
                    #endregion Component total
                    
                    iRow ++;
                    OpexSheet.Rows[iRow].Height = 7f; 
                }

                iRow ++;

                #region Opex total

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Total cost production facilities";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
                    , "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
                // Section yearly total is the sum of every facility Costs cell gathered in the
                // loop.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], sTotalPF);
                OpexSheet.Cells[iRow, (int)CurrColumn.scData].StyleName = "LcCur";

                #endregion Opex total

                // Adds the production-facility total to the grand total.
                sTotalInspAndMaint = sTotalInspAndMaint + "+" + _dataCol1s +(iRow + 1).ToString();
			}
            #endregion Production facilities

            #region Terminal facilities

            // Terminal-facility section uses "TF_" names and has no multiphase-meter rows, so each
            // terminal block is one row shorter and its total adds only two rows.
            if (_noTF > 0)
            {
                int iRowSpares = -1;
                string sTotalTF = string.Empty;

                iRow ++;
                OpexSheet.Rows[iRow ].Height = 7f; 
                #region Page Break
                InsertPageBreak(ref iPageBreak, iRow, 6, 13);
                #endregion Page Break
                iRow ++;

                OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Terminal facilities";
                OpexSheet.Cells[iRow, (int) CurrColumn.scDescription].StyleName = "LcTxtBold";
                OpexNode nodeTFs = OpexNode.Create(nodeInspAndMaint, "TFs", "Terminal facilities");

                #region Labour rate
                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Labour rate";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr&\"/hr\"");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_Labour_Rate");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
                OpexSheet.AddCustomName("TF_Inspection", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeTFs, "LabRate", "Labour rate", QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, GetCurrencyPerUnit("hr"));
                #endregion Labour rate
                
                #region Maintenance hours per tonne
                // Per-tonne input shown in the default mass unit via this row's conversion cell,
                // named TF_MaintHrPerTonne with its conversion as TF_MaintHrPerTonneConv.
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Maintenance hrs per " + qNewUnit.Abbr;
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].Text = "hr/" + qNewUnit.Abbr;
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                OpexSheet.Cells[iRow, _colConversionn].Value = dFromTonne;
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_MaintHrPerTonne*" + _colConversions + (iRow + 1).ToString());
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("TF_MaintHrPerTonne", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(),0,0);
                
				OpexSheet.AddCustomName("TF_MaintHrPerTonneConv", OpexSheet.Cells[iRow, _colConversionn].ToString(),0,0);
                OpexNode.CreateValue(OpexSheet, nodeTFs, "Maint", "Maintenance hrs per " + qNewUnit.Abbr, QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, "hr/" + qNewUnit.Abbr); 
                #endregion Maintenance hours per tonne
                

                #region Spares
                // No meter-cost row precedes this spares row, unlike the other two facility
                // sections.
                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Spares % of equip & matl cost";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].Text = "%";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ], "_Inspection");
                OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdNo2dp";
                iRowSpares = iRow;
                OpexNode.CreateYearlyValue(OpexSheet, nodeTFs, "Spares",
                    "Spares % of equip & matl cost", QValueType.Input, iRow
                    , (int)CurrColumn.scData , _fieldLife, "%");
                #endregion Spares

                iRow ++;
                OpexSheet.Rows[iRow].Height = 7f; 
                
                // Each terminal block covers name, weight, manhours, labour, spares, Costs and a
                // spacer.
                for(int iComponentIndex = 1; iComponentIndex <= _noTF; iComponentIndex++)
                {
				#region Page Break
                    InsertPageBreak(ref iPageBreak, iRow, 7, 8);
				#endregion Page Break
                    iRow ++;

                    // Get component name
                    ShowHeaderText(iRow);
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scDescription], "TF_Name_" + iComponentIndex.ToString());

                    OpexNode nodeTF = OpexNode.Create(nodeTFs
                        , GetComponentId("TF", iComponentIndex)
                        , GetComponentAlias("TF", iComponentIndex));

                    #region Equipment weight
                    iRow++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Equipment weight";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text = qNewUnit.Abbr;
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    OpexSheet.Cells[iRow, _colConversionn].Value = dFromTonne;
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "TF_EquipWt_" + iComponentIndex.ToString() + "/" + _colConversions + (iRow + 1).ToString());
                    OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdNo";
                    OpexNode.CreateValue(OpexSheet, nodeTF, "EqWt", "Equipment weight", QValueType.Input
                        , iRow, (int)CurrColumn.scTotal, qNewUnit.Abbr);
                    #endregion Equipment weight

                    #region Manhours for specialist maint.
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Manhours for specialist maint.";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text ="hrs";
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    // Weight times hours per tonne using the TF-named cells, with the terminal's
                    // presence term appended.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ], _dataColns + iRow.ToString() + "*" + _colConversions + iRow.ToString() + "*(TF_MaintHrPerTonne/TF_MaintHrPerTonneConv)"  + ComponentPresenceStr("TF", iComponentIndex));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeTF, "SpecMaint", "Manhours for specialist maint."
                        , QValueType.Input, iRow, (int)CurrColumn.scData , _fieldLife, "hrs");
                    #endregion Manhours for specialist maint.

                    #region Labour cost
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Labour cost";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    // Labour cost is TF_Inspection times the manhours in the row above.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], "TF_Inspection*"+_dataCol1s+iRow.ToString());
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeTF, "LabCost", "Labour cost", QValueType.Input
                        , iRow, (int)CurrColumn.scData, _fieldLife, GetCurrency()); 
                    #endregion Labour cost

                    #region Equip & matl spares
                    iRow++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Equip & matl spares";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                    // Equipment plus material cost times the TF spares percentage over 100.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData ]
                                     , "(TF_EquipCost_" + iComponentIndex.ToString() + "+TF_MatCost_" + iComponentIndex.ToString()
                                        + ")*" + _dataCol1s + (iRowSpares + 1).ToString() + "/100" + ComponentPresenceStr("TF", iComponentIndex));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeTF, "Spares", "Equip & matl spares", QValueType.Input
                        , iRow, (int)CurrColumn.scData , _fieldLife, GetCurrency());
                    #endregion Equip & matl spares

                    #region Component total
                    iRow ++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Costs";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
                        , "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
                    OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
                    // Adds only formula rows iRow-1 and iRow, which are labour cost and spares,
                    // because this section has no meter row; the sum is rounded as in the other
                    // sections.
                    SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], 
                    SpreadHelper.Round(_dataCol1s +(iRow - 1).ToString()+"+"+_dataCol1s +iRow.ToString(),-3));
                    OpexSheet.Cells[iRow, (int)CurrColumn.scData  ].StyleName = "LcCur";
                    // Collects this terminal's Costs row for the section total.
                    sTotalTF += "+" + _dataCol1s + (iRow + 1).ToString();
                    #endregion Component total
                    
                    iRow ++;
                    OpexSheet.Rows[iRow].Height = 7f; 
                }

                iRow ++;

                #region Opex total

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Total cost terminal facilities";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
                    , "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
                // Section yearly total is the joined list of terminal Costs cells.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], sTotalTF);
                OpexSheet.Cells[iRow, (int)CurrColumn.scData].StyleName = "LcCur";

                #endregion Opex total

                // Adds the terminal-facility total to the grand total.
                sTotalInspAndMaint = sTotalInspAndMaint + "+" + _dataCol1s +(iRow + 1).ToString();
			}
            #endregion Terminal facilities

            // Last row of the facility sections; the final FillRange copies year formulas from the
            // year headings down to here.
            int facilitiesEndRow = iRow;
            // Starts equal to the facilities end and moves past the pipeline blocks if they exist,
            // because those rows copy their own year formulas and are skipped by the final fill.
            int fillStartRow = iRow;

            #region Pipelines

            // Pipeline section: shared pigging inputs, then per-line length, diameter, repair and
            // pigging rows with yearly cost formulas, then a section total.
            if (_noPipelines > 0)
			{
				#region Page Break
                // Pipelines get larger page-break arguments because their blocks are much taller
                // than the facility blocks.
                InsertPageBreak(ref iPageBreak, iRow, 17, 24);
				#endregion Page Break

                string sTotalPipelines = string.Empty;

                iRow ++;
                OpexSheet.Rows[iRow ].Height = 7f; 

                iRow ++;
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Pipelines";
                OpexSheet.Cells[iRow, (int) CurrColumn.scDescription].StyleName = "LcTxtBold";
                OpexNode nodePipelines = OpexNode.Create(nodeInspAndMaint, "PLs", "Pipelines");
				
                #region Pigging headings

                iRow++;
                OpexSheet.Rows[iRow].Height = 7f;

                #region Pig analysis conversions

                // Get pig analysis conversion factor.
                QUnit newAnalysisUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Length).DefaultQUnit;
                // Conversion between the default length unit and km, stored in the spacer row's
                // conversion cell and named PLPigAnalysisConv for the analysis-cost formulas.
                double analysisConv = CoreUnitDatabase.Convert(QUnitCategoryID.Length, newAnalysisUnit.ID, QUnitID.km, 1);
                OpexSheet.Cells[iRow, _colConversionn].Value = analysisConv;
                OpexSheet.AddCustomName("PLPigAnalysisConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

                // Get length conversion factor.
                QUnit newLengthUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Length).DefaultQUnit;
                double lengthConv = CoreUnitDatabase.Convert(QUnitCategoryID.Length, newLengthUnit.ID, QUnitID.km, 1);

                // Get diameter conversion factor.
                QUnit newDiameterUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Diameter).DefaultQUnit;
                double diameterConv = CoreUnitDatabase.Convert(QUnitCategoryID.Dimension, newDiameterUnit.ID, QUnitID.inch, 1);

                // Get pig rate conversion factor.
                QUnit newPigFreqUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.PlOpExPigFreq).DefaultQUnit;
                double pigFreqPerYear = CoreUnitDatabase.Convert(QUnitCategoryID.PlOpExPigFreq, newPigFreqUnit.ID,
                                                                 QUnitID.pigsPerYear, 1);

                // Pig-rate conversion goes one row down, which becomes the "Intelligent pigging"
                // heading row after the next increment, and is named PLPigRateConv.
                OpexSheet.Cells[iRow + 1, _colConversionn].Value = pigFreqPerYear;
                OpexSheet.AddCustomName("PLPigRateConv", OpexSheet.Cells[iRow + 1, _colConversionn].ToString(), 0, 0);
                #endregion Pig analysis conversions

                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int) CurrColumn.scDescription].Text = "Intelligent pigging";

                OpexNode nodePigging = OpexNode.Create(nodePipelines, "Pigging", "Intelligent pigging");

                // Start with pig rate
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Pig rate";
                OpexSheet.Cells[iRow, (int) CurrColumn.scUnits].Text = newPigFreqUnit.Abbr;
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
                // The displayed pig rate is the input divided by PLPigRateConv; the pigging
                // formula multiplies it back by the same factor.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_PLPigRate/PLPigRateConv");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "ESpeed2dp";
                OpexSheet.AddCustomName("PLPigRate", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodePigging , "PigRate", "Pig rate", QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, newPigFreqUnit.Abbr);

                // Then the cost
                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Day rate";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr & \"/day\"");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                // Day rate is used per crew day in the pigging cost.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_PLPigCostPerDay");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
                OpexSheet.AddCustomName("PLPigCostPerDay", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodePigging 
                    , "PigDayRate", "Day rate", QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, GetCurrencyPerUnit("day"));

                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Min crew days";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text = "days";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_PLPigMinCrewDays");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName="EdNo";
                // Minimum crew days act as a floor on the days charged per pigging run.
                OpexSheet.AddCustomName("PLPigMinCrewDays", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodePigging 
                    , "MinCrewDays", "Min crew days", QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, "days");

                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Mob demob days";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text = "days";
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_PLPigMobDemob");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName="EdNo";
                OpexSheet.AddCustomName("PLPigMobDemob", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodePigging 
                    , "MobDemobDays", "Mob demob days", QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, "days");

                iRow ++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Analysis cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr & \"/"+ newAnalysisUnit.Abbr + "\"");
                OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                // Analysis cost per default length unit is shown as the per-km input times
                // PLPigAnalysisConv; the pigging formula divides by the factor again.
                SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_PLPigAnalysis*PLPigAnalysisConv");
                OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
                OpexSheet.AddCustomName("PLPigAnalysis", OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodePigging 
                    , "AnalysisCost", "Analysis cost", QValueType.Input
                    , iRow, (int)CurrColumn.scTotal, GetCurrencyPerUnit(newAnalysisUnit.Abbr));
                #endregion Pigging headings

                iRow++;
                OpexSheet.Rows[iRow].Height = 7f;
                
                #region Individual component costs

                // Builds the formula for total injection-line length; it starts with "(0" so the
                // sum is valid even if no line is injection.
                System.Text.StringBuilder sbTotal = new System.Text.StringBuilder("(0");

                // Tracks the length row of the latest pipeline; after the loop it points at the
                // last line's length row.
                int iLineRateRow = 1;

                // Pipelines are numbered from 1, matching the "PLO_..._i" and "P_FlowType_i"
                // names.
                for(int i = 1; i <= _noPipelines; i++)
				{
					#region Page Break
					InsertPageBreak(ref iPageBreak, iRow, 7, 8);
					#endregion Page Break
					
					iRow ++;

                    // Get component name 
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scDescription], "PLO_Name_" + i.ToString());
					OpexNode nodePl = OpexNode.Create(nodePipelines
                        , GetComponentId("PLO", i)
                        , GetComponentAlias("PLO", i));

                    #region Length

                    iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Length";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].Text = newLengthUnit.Abbr;
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
					OpexSheet.Cells[iRow, _colConversionn].Value = lengthConv;
					// Displayed length is the stored length divided by this row's conversion cell.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_PLO_Length_" + i.ToString() + "/" + _colConversions + (iRow + 1).ToString());
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdNo2dp";

					// Keep track of the row of the length, used for inj length
					iLineRateRow = iRow;
					// Names the displayed length and its conversion separately; lengthKm below
					// multiplies the two to get kilometres back.
					OpexSheet.AddCustomName("PLO_Length_" + i.ToString(), OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
					OpexSheet.AddCustomName("PLO_Length_" + i.ToString() + "Conv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
                    OpexNode.CreateValue(OpexSheet, nodePl
                        , "Len", "Length", QValueType.Input
                        , iRow, (int)CurrColumn.scTotal, newLengthUnit.Abbr);

					FlowType iFlowType;
                    // Flow type is read as a number from the named cell and cast to the enum.
                    iFlowType = (FlowType)(int)(NamedCellValue("P_FlowType_" + i.ToString()));
					// Only gas- or water-injection lines add their length-row reference to the
					// injection sum; with two such lines at indices 30 and 44 the builder holds
					// "(0+Y31+Y45", using the column letter in _dataColns.
					if(iFlowType == FlowType.GasInjection || iFlowType == FlowType.WaterInjection)
					{
						sbTotal.Append(string.Format("+{0}{1}", _dataColns, iLineRateRow + 1));
					}
					#endregion Length

					#region Diameter 
					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Diameter";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].Text = newDiameterUnit.Abbr;
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";

					OpexSheet.Cells[iRow, _colConversionn].Value = diameterConv;
					OpexSheet.AddCustomName("PLO_Diameter_" + i.ToString() + "Conv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

					// Displayed diameter is the stored diameter divided by this row's conversion
					// cell; the two names defined around it let diaIn rebuild inches.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_PLO_Diameter_" + i.ToString() + "/" + _colConversions + (iRow + 1).ToString());
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdNo2dp";

					OpexSheet.AddCustomName("PLO_Diameter_" + i.ToString(), OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                    OpexNode.CreateValue(OpexSheet, nodePl,
                        "Dia", "Diameter", QValueType.Input, iRow, (int)CurrColumn.scTotal, newDiameterUnit.Abbr);

					#endregion Diameter

					#region Repair interval
					string landLineRepairVariable = string.Empty;
					string sPipeSizingCalculation = string.Empty;

					// Material is read from the named material cell as a number and cast to the
					// enum.
					Material PLOMaterial = (Material)(int)OpexSheet.Cells["_PLO_Material_" + i.ToString()].Value;
					// The material picks the prefix for the repair-frequency and pig-frequency
					// input names. Steel grades use no prefix, the exotic group uses "_Exotic" for
					// repair only, and fibreglass and HDPE use their own prefix for both.
					switch (PLOMaterial)
					{

						case Material.Carbon:
						// The pipelines' own grades of carbon steel, by their line pipe specification.
						case Material.APISpec5L_X42:
						case Material.APISpec5L_X52:
						case Material.APISpec5L_X60:
						case Material.APISpec5L_X65:
						case Material.APISpec5L_X70:
						case Material.APISpec5L_X80:
						case Material.APIGrade5L_NACE_X52:
						case Material.APIGrade5L_NACE_X60:
						case Material.DNV_450:
						case Material.DNV_360:
						case Material.DNV_415:
						case Material.SMLS_415:
						case Material.SMLS_360:
						case Material.ma106:
						case Material.ma312:
						case Material.ma333:
						case Material.ma524:
							// An empty prefix makes the formulas below read the plain
							// "_PLRepairFreq" and "_PLPigFreq" inputs.
							landLineRepairVariable = string.Empty;
							sPipeSizingCalculation = string.Empty;
							break;

						case Material.Exotic:
						case Material.FlexPlastic:
						case Material.Duplex:
						case Material.Titanium:
							landLineRepairVariable = "_Exotic";
							sPipeSizingCalculation = string.Empty;
							break;

						case Material.FiberGlass:
							landLineRepairVariable = "_GRP";
							sPipeSizingCalculation = "_GRP";
							break;

						case Material.HighDensityPolyEthylene:
							landLineRepairVariable = "_Hdpe";
							sPipeSizingCalculation = "_Hdpe";
							break;

						default:
							// Any material not listed above stops the whole sheet build with
							// ArgumentException.
							throw new ArgumentException(string.Format("Unknown pipeline material type {0} in Onshore OPEX InspectionAndMaintenance", PLOMaterial));
					}

					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Repair interval";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text ="years";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
					// Reads the repair interval from the prefixed input, for example
					// "_Exotic_PLRepairFreq" for titanium.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], landLineRepairVariable + "_PLRepairFreq");
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdInterval";
					OpexSheet.AddCustomName("PLRepairFreq_" + i.ToString(), OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(),0 ,0 );
                    OpexNode.CreateValue(OpexSheet, nodePl, "RepairInterval"
                        , "Repair interval", QValueType.Input, iRow
                        , (int)CurrColumn.scTotal, "years");

					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "  Year of first repair";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text = "yr";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
					// Year of first repair reads the cell in column _dataColns of the row above,
					// which is the repair-interval row.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal],   _dataColns + iRow.ToString());
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdInterval";
					OpexSheet.AddCustomName("PLRepairFirst_" + i.ToString(), OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                    OpexNode.CreateValue(OpexSheet, nodePl
                        , "FirstRepairYear", "Repair first year", QValueType.Input
                        , iRow, (int)CurrColumn.scTotal, "yr");
					#endregion Repair interval

					#region Unit repair rate
					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "  Unit repair rate";

					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr & \"/km/inch\"");
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_PLRepairRate");
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
					OpexSheet.AddCustomName("PLRepairRate_" + i.ToString(), OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                    OpexNode.CreateValue(OpexSheet, nodePl
                        , "UnitRate", "Repair unit rate", QValueType.Input, iRow
                        , (int)CurrColumn.scTotal, GetCurrencyPerUnit("km/inch"));

					#endregion Unit repair rate

					#region Repair cost
					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Repair cost";
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    OpexNode.CreateYearlyValue(OpexSheet, nodePl, "RepairCost", "Repair cost"
                        , QValueType.Input, iRow, (int)CurrColumn.scData
                        , _fieldLife, GetCurrency());

					// Relative reference to the year number in the first data column; once filled
					// right it reads each column's own year.
					string firstOfYear = _dataCol1s + _yearRow.ToString();
					// Length in km: displayed length times its conversion cell.
					string lengthKm    = "(PLO_Length_" + i.ToString() + "*PLO_Length_" + i.ToString() + "Conv)";
					string diaIn       = "(PLO_Diameter_" + i.ToString() + "*PLO_Diameter_" + i.ToString() + "Conv)";

					// Cost is charged only in years from the line's install year through its
					// abandon year; other years give 0.
					string sRepairCalculation = "IF(AND(" + firstOfYear + ">=PLO_" + i.ToString() + "_Install,"
												+ firstOfYear + "<=PLO_" + i.ToString() + "_Abandon),";

					// Repair years are those where year - (install - 1) - first is a multiple of
					// the interval and year - (install - 1) is at least first. For example, with
					// install 1, first 5 and interval 2, repairs fall in years 5, 7, 9. The second
					// test stops MOD from firing in years 1 and 3. Cost is km times inches times
					// the unit rate.
					sRepairCalculation = sRepairCalculation + lengthKm + "* NOT(MOD(" + firstOfYear + "-(PLO_" + i.ToString() + "_Install-1)-PLRepairFirst_" + i.ToString() + ",PLRepairFreq_" + i.ToString() + "))*IF("
										 + firstOfYear + ">=(PLRepairFirst_" + i.ToString() + "+(PLO_" + i.ToString() + "_Install-1)),1,0)*PLRepairRate_" + i.ToString()
										 + "*" + diaIn;

					sRepairCalculation = sRepairCalculation + ",0)";

					// Written in the first data column and then copied across the field life.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], sRepairCalculation);
					OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
					// Copies the first-year formula into the next _fieldLife - 1 columns so each
					// year's cell uses its own year reference.
					OpexSheet.FillRange(iRow, (int) CurrColumn.scData, 1, 1, _fieldLife - 1, FillDirection.Right);
					// The last two year columns are overwritten with 0, so no repair cost is
					// charged there; for a 20-year life these are columns scData + 18 and scData +
					// 19.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData + _fieldLife - 1], "0");

					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData + _fieldLife - 2], "0");
					// Saved so the line's Costs row can add the repair row.
					int intIntervalRow = iRow;

					#endregion Repair cost

					#region Pigging interval
					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Intelligent pigging interval";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text = "years";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
					// Pig interval input name uses the same material prefix logic, for example
					// "_GRP_PLPigFreq" for fibreglass.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], sPipeSizingCalculation + "_PLPigFreq");
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdInterval";
					OpexSheet.AddCustomName("PLPigFreq_" + i.ToString(), OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(),0 ,0 );
                    OpexNode.CreateValue(OpexSheet, nodePl
                        , "IPigInterval", "Intelligent pigging interval", QValueType.Input
                        , iRow, (int)CurrColumn.scTotal, "years");

					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "  Year of first pig";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].Text = "yr";
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
					// Year of first pig reads the cell in column _dataColns of the
					// pigging-interval row above.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal],   _dataColns + iRow.ToString());
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdInterval";
					OpexSheet.AddCustomName("PLPigFirst_" + i.ToString(), OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].ToString(), 0, 0);
                    OpexNode.CreateValue(OpexSheet, nodePl
                        , "FirstPig", "Year of first pig", QValueType.Input
                        , iRow, (int)CurrColumn.scTotal, "yr");

					#endregion Pigging interval

					#region Pigging cost

					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Pigging cost";
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
                    OpexNode.CreateYearlyValue(OpexSheet, nodePl, "PiggingCost", "Pigging cost"
                        , QValueType.Input, iRow, (int)CurrColumn.scData
                        , _fieldLife, GetCurrency());

					// Same install-to-abandon window as the repair cost.
					string sPiggingCalculation = "IF(AND(" + firstOfYear + ">=PLO_" + i.ToString() + "_Install,"
												+ firstOfYear + "<=PLO_" + i.ToString() + "_Abandon),";

					// On pig years, the cost is crew days times the day rate plus km times the
					// per-km analysis cost. Crew days are the larger of the minimum and mob/demob
					// plus km divided by the pig rate. For example, 100 km at 20 per day with 2
					// mob days and a 5-day minimum gives max(5, 7) = 7 days.
					sPiggingCalculation = sPiggingCalculation + "NOT(MOD(" + firstOfYear + "-(PLO_" + i.ToString() + "_Install-1) - PLPigFirst_" + i.ToString() + ", PLPigFreq_" + i.ToString() + "))*"
										  + "IF(" + firstOfYear + "-(PLO_" + i.ToString() + "_Install-1)>=PLPigFirst_" + i.ToString() + ",1,0) * "
										  + "((MAX(PLPigMinCrewDays, PLPigMobDemob + (" + lengthKm + "/(PLPigRate*PLPigRateConv)))*PLPigCostPerDay) + ("
										  + lengthKm + "*(PLPigAnalysis/PLPigAnalysisConv)))";

					sPiggingCalculation = sPiggingCalculation + ",0)";

					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], sPiggingCalculation);
					OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "EdCur";
					// Filled across the field life, then the last two years are forced to 0, as
					// for repair cost.
					OpexSheet.FillRange(iRow, (int) CurrColumn.scData, 1, 1, _fieldLife - 1, FillDirection.Right);
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData + _fieldLife - 1], "0");
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData + _fieldLife - 2], "0");

					#endregion Pigging cost

					#region Total

					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Costs";
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
						, "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";

					// Line total adds the repair-cost row (saved index + 1 in formula terms) and
					// the pigging-cost row just above, then rounds.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData]
						, SpreadHelper.Round(_dataCol1s + (intIntervalRow + 1).ToString()
									 + "+" + _dataCol1s + iRow.ToString(), -3));

					OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "LcCur";
					// Copies the total across all years here, because pipeline rows are not
					// covered by the final fills.
					OpexSheet.FillRange(iRow, (int)CurrColumn.scData, 1, 1, _fieldLife - 1, FillDirection.Right);

					// Collects this line's Costs row for the pipeline section total.
					sTotalPipelines += "+" + _dataCol1s + (iRow + 1).ToString();

					#endregion Total

					iRow ++;
					OpexSheet.Rows[iRow ].Height = 7f; 
				}

                // The final fill starts here, after the last pipeline spacer, so it covers the
                // section total and everything below.
                fillStartRow = iRow;

                #endregion Individual component costs

				// Sum the detail to get total injection line length
				sbTotal.Append(string.Format(")*{0}{1}", _colConversions, iLineRateRow + 1));
				// Closes the sum and multiplies it by the last line's length conversion cell, then
				// writes it to the named cell gasgasinjlength_km. Every length row holds the same
				// lengthConv factor.
				SetSpreadFormula("gasgasinjlength_km", sbTotal.ToString());
				
				// Pipeline section total row; its yearly sum relies on the final fill to reach
				// later years.
				iRow++;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Total cost pipelines";
				SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
				OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
					, "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
				OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
				SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], sTotalPipelines);
				OpexSheet.Cells[iRow, (int)CurrColumn.scData  ].StyleName = "LcCur";
				// Adds the pipeline total to the grand total.
				sTotalInspAndMaint = sTotalInspAndMaint +"+" + _dataCol1s + (iRow + 1).ToString();

			}
            #endregion Pipelines

			#region User defined components total

			// User-defined components each have a fixed annual cost repeated in every year.
			if (_noUserdefinedcomponents > 0)
			{
                string sTotalUserDefined = string.Empty;

				#region Page Break
                InsertPageBreak(ref iPageBreak, iRow, 17, 24);
				#endregion Page Break

				iRow ++;
				OpexSheet.Rows[iRow ].Height = 7f; 

				iRow ++;
				OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "User defined components";
				OpexSheet.Cells[iRow, (int) CurrColumn.scDescription].StyleName = "LcTxtBold";
                OpexNode nodeUDCs = OpexNode.Create(nodeInspAndMaint, "UDCs", "User defined components");

				// Components are numbered from 1, matching "UDC_Name_i" and "_UDC_Inspection_i".
				for (int i = 1; i <= _noUserdefinedcomponents; i++)
				{
					#region Page Break
					InsertPageBreak(ref iPageBreak, iRow, 3);
					#endregion Page Break

					iRow ++;

					// Get component name
					ShowHeaderText(iRow);
					// Label comes from the component's name cell.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scDescription], "UDC_Name_" + i.ToString());
					OpexNode nodeUDC = OpexNode.Create(nodeUDCs
						, GetComponentId("UDC", i)
						, GetComponentAlias("UDC", i));

					#region Original Cost
					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Annual cost";
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr & \"/yr\"");
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
					// Annual cost is read from the component's own named input.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal], "_UDC_Inspection_" + i.ToString());
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "EdCur";
                    OpexNode.CreateValue(OpexSheet, nodeUDC
                        , "AnnCost", "Annual unit cost", QValueType.Input
                        , iRow, (int)CurrColumn.scTotal, GetCurrencyPerUnit("yr")); 
					#endregion Original cost

					#region Component total
					iRow ++;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, (int)CurrColumn.scDescrip1].Text = "Total";
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ], "Curr");
					OpexSheet.Cells[iRow, (int)CurrColumn.scUnits ].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
						, "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
					OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";


					// Yearly cost in the first data column points at the annual-cost cell in the
					// row above.
					SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], OpexSheet.Cells[iRow - 1, (int)CurrColumn.scTotal].ToString());
					OpexSheet.Cells[iRow, (int)CurrColumn.scData].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeUDC, "Total", "Total cost"
                        , QValueType.Input, iRow, (int)CurrColumn.scData
                        , _fieldLife, GetCurrency()); 

					// Copies that yearly cell across the field life so each year shows the annual
					// cost.
					OpexSheet.FillRange(iRow, (int)CurrColumn.scData, 1, 1, _fieldLife - 1, FillDirection.Right);
					#endregion Component total

                    sTotalUserDefined += "+" + _dataCol1s + (iRow + 1).ToString();
				}

				iRow ++;

				#region Total

				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Total cost user defined components";
				SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
				OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
					, "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
				OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
				// Starting with "0" keeps the formula valid before the "+"-joined component rows,
				// and the sum is rounded like the other totals.
				SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], SpreadHelper.Round("0" + sTotalUserDefined, -3));
				OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "LcCur";
                // Unlike the other section totals, this total row is also registered as a yearly
                // node under the user-defined component node.
                OpexNode.CreateYearlyValue(OpexSheet, nodeUDCs, "Total UDC", "Total UDC cost"
                    , QValueType.Input, iRow,(int)CurrColumn.scData
                    , _fieldLife, GetCurrency());
				OpexSheet.FillRange(iRow, (int)CurrColumn.scData, 1, 1, _fieldLife - 1, FillDirection.Right);

				#endregion Total

                sTotalInspAndMaint = sTotalInspAndMaint + "+" + _dataCol1s + (iRow + 1).ToString();
			}
			#endregion User defined components

			// With no sections written the grand total would have no terms, so it becomes the
			// constant 0.
			if (sTotalInspAndMaint == string.Empty)
                sTotalInspAndMaint = "0";

			#region OpEx Total

			iRow ++;
			OpexSheet.Rows[iRow ].Height = 7f; 

			iRow ++;
			OpexSheet.Cells[iRow, (int)CurrColumn.scDescription].Text = "Total cost inspection & maintenance";
			ShowHeaderText(iRow);

			SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scUnits], "Curr");
			OpexSheet.Cells[iRow, (int)CurrColumn.scUnits].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scTotal]
				, "SUM(" + OpexSheet.Cells[iRow, (int)CurrColumn.scData, iRow, _fieldLife + (int)CurrColumn.scData - 1].ToString() + ")");
			OpexSheet.Cells[iRow, (int)CurrColumn.scTotal].StyleName = "LcCur";
			// The grand total's first-year cell adds every section total row collected above.
			SetSpreadFormula(OpexSheet.Cells[iRow, (int)CurrColumn.scData], sTotalInspAndMaint);
			OpexSheet.Cells[iRow, (int)CurrColumn.scData ].StyleName = "LcCur";
            // Copies first-year formulas right across the field life for every row from the year
            // headings down to the end of the facility sections.
            OpexSheet.FillRange(YearNumberRow, (int)CurrColumn.scData, facilitiesEndRow - YearNumberRow + 1, 1
                                , _fieldLife - 1, FillDirection.Right);
            // Copies first-year formulas right for the rows after the pipelines, including the
            // grand total. With no pipelines this starts at the facilities end row, so that row
            // falls in both fills.
            OpexSheet.FillRange(fillStartRow, (int)CurrColumn.scData, iRow - fillStartRow + 1, 1
                                , _fieldLife - 1, FillDirection.Right);
            // Passes the grand-total row to the helper that records fixed operating costs.
            AddRowToFixedOpexCost(iRow);
			#endregion OpEx Total

			iRow++;
			// Stores the row after the block in the header row's Tag, so the next section's start
			// can be found from this header.
			OpexSheet.Cells[iHeaderRow, (int)CurrColumn.scDescription].Tag = iRow;
			// Returns the year-heading row offset by four; callers get a row relative to the
			// headings, not the end of the block.
			return YearNumberRow - 4;
		}

		#endregion Private Methods
	}
}
