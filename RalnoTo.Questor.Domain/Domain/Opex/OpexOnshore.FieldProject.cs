/*
 * Builds the field and project cost block of an onshore opex spreadsheet, first as input rows for
 * percentages, land option, land rate and areas, then as yearly cost rows that are totalled. Each
 * input cell gets a sheet-level custom name so the yearly formulas can refer to it by name rather
 * than by address. Each yearly row is also registered as an OpexNode under a "FieldProj" parent,
 * and the row index is passed by reference, so the caller continues below this block. Optional
 * rows appear only when the matching component count or total row field is positive.
 */
using System;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.SharedResources;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOnshore : OpexBase
	{
		/// <summary>
		/// Writes the whole block starting at the row after iRow and leaves iRow on the spacer row
		/// below "Total cost". Yearly rows write their formula only in column 6, and a single
		/// FillRange at the end copies them across the remaining years. stryrs collects an
		/// absolute-row reference for each cost row, and these are summed into the total.
		/// </summary>
		private void FieldProjectOpex(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			#region Local definitions

			// Starts empty, and every cost row adds a "+" in front of its reference, so the total
			// formula begins with a unary plus. "Special items" always adds a term, so the string
			// is never empty when it is used.
			string stryrs = "";

			#endregion Local definitions

			// Add the row for titles
			iRow ++;
			// The row index is kept in a field, and iTag is used at the end to tag the title cell
			// with the row just past this block.
			_rowFPStart = iRow;

			int iTag = iRow;
			DefineColumnWidths(iRow, 6);

			// Add the H2 headers
			iRow++;
			OpexSheet.Cells[iRow, 0].Text = "Field / project costs";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			OpexNode nodeFieldProject = OpexNode.Create(nodeParent, "FieldProj", "Field / project costs");

			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;

			// The percentage inputs below exist only when a personnel total row is known. Their
			// names (PctAdmin and the others) are used later only under the same condition, so no
			// formula refers to an undefined name.
			if (_rowOPTotal > 0)
			{
				// Write the values into cells
				iRow++;
								
				// Add the line for Admin cost. 
				OpexSheet.Cells[iRow, 1].Text = "Admin (% of personnel costs)";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";					

				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PctAdmin");
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
				// Names the cell so the yearly administration formula can use PctAdmin, whatever
				// row this input ends up on.
				OpexSheet.AddCustomName("PctAdmin", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "AdminPc", "Admin (% of personnel costs)", QValueType.Original, iRow, 5, "%");

				iRow++;
				// Add the line for warehousing costs
				OpexSheet.Cells[iRow, 1].Text = "Warehousing (% of personnel costs)";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";						
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PctAdminWarehousing");
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
				OpexSheet.AddCustomName("PctAdminWarehousing", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "WarehousingPc", "Warehousing (% of personnel costs)", QValueType.Original, iRow, 5, "%");
				
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Operations support (% of direct costs)";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";						
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PctAdminCorporate");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				OpexSheet.AddCustomName("PctAdminCorporate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "OpsSupportPc", "Operations support (% of direct costs)", QValueType.Original, iRow, 5, "%");
			}
			
			#region Optional inputs
				
			// The infrastructure percentage is defined under the same count test as the yearly row
			// that uses it.
			if (_noInfrastructure > 0)
			{
				// Write the values into cells
				iRow++;

				OpexSheet.Cells[iRow, 1].Text = "Infrastructure support (% of infrastructure costs)";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";						
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PctAdminInfrastructure");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				OpexSheet.AddCustomName("PctAdminInfrastructure", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "InfraSupportPc", "Infrastructure support (% of infrastructure costs)", QValueType.Original, iRow, 5, "%");
			}
						
			if (_noUserdefinedcomponents > 0)
			{						
				// Calculate Userdefined component summed expression
				string total = "0";
				// Starting from "0" keeps the sum valid and adds one term per component. For 3
				// components the result is
				// "0+_UDC_Field_Project_Cost_1+_UDC_Field_Project_Cost_2+_UDC_Field_Project_Cost_3".
				for (int i = 1; i <= _noUserdefinedcomponents; i++)
				{
					total = total + "+_UDC_Field_Project_Cost_" + i;
				}
				// Write the values into cells
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "User defined components";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";						
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], total); 
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				// This per-year total is referenced by name in the yearly user-defined components
				// row, so every year shows the same value.
				OpexSheet.AddCustomName("_CostUserDefinedComponentPerYear", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "nodeUserDefinedComponentTotalCostPerYear", "User defined components total cost per year", QValueType.Original, iRow, 5, GetCurrency() + "/yr");
			}
			#endregion Optional inputs	
			
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			
			// Land rows show areas and rates in the default small-area unit, and AreaConv links
			// that unit to QUnitID.A4_.
			QUnit qUnitArea = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Areasmall).DefaultQUnit;
			// Get the conversion factor between the default area unit and acre
			double conversionFactor = CoreUnitDatabase.Convert(QUnitCategoryID.Areasmall,
				qUnitArea.ID, QUnitID.A4_, 1);
			// Stored as a plain value in the conversion column, not as a formula, and named so
			// formulas can divide or multiply by it.
			OpexSheet.Cells[iRow, _colConversionn].Value = conversionFactor;
			OpexSheet.AddCustomName("AreaConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Land costs";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";						
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
			OpexSheet.Cells[iRow, 5].StyleName = "ELandCombo";
			OpexSheet.AddCustomName("LandRate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// LandRate holds the chosen index in OpexOptionLists.LandCosts. It starts at 0, so
			// formulas add 1 before using it with INDEX or CHOOSE.
			OpexNode.CreateListValue(OpexSheet, nodeFieldProject, "LandRate", "Land costs", iRow, 5, 
				OpexOptionLists.LandCosts);

			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Land cost per " + qUnitArea.Abbr;
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";						
			// Looks up the rate for the selected option in the named range _LandCost and scales it
			// by AreaConv. The areas below are divided by AreaConv, so area times rate cancels the
			// factor apart from the 3-significant-figure rounding.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INDEX(_LandCost,LandRate+1,1)*AreaConv");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("LandCostPerUnitArea", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeFieldProject, "LandCost", "Land cost", QValueType.Original, iRow, 5, GetCurrencyPerUnit(qUnitArea.Abbr));
			
			//Sum up the area input if they are non-zero
			if ((_noPF + _noWellpadGroups) > 0)
			{
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Production facility and wellpad groups land area";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = qUnitArea.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName = "unit";						
				string areaArray = string.Empty;
				// SUM names only the area ranges whose component counts are positive. With no
				// production facilities only WG_Area is used, with no wellpad groups only PF_Area,
				// and otherwise both.
				if(_noPF == 0)
					areaArray = "WG_Area";
				else if(_noWellpadGroups == 0)
					areaArray = "PF_Area";
				else
					areaArray = "PF_Area,WG_Area";
				
				// The area expression goes through ConvertToSigFigs with 3, so the displayed area
				// and any cost built from AreaPF use that rounded figure.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], this.ConvertToSigFigs("SUM(" + areaArray + ")/AreaConv", 3));
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
				OpexSheet.AddCustomName("AreaPF", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "PFAndWGLandArea", "Production facility and wellpad groups land area", QValueType.Original, iRow, 5, qUnitArea.Abbr);
			}
			
			// Sum up the area inputs if they are non-zero
			if (_noTF > 0)
			{
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Terminal facility land area";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = qUnitArea.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName = "unit";						
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], this.ConvertToSigFigs("SUM(TF_Area)/AreaConv", 3));
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
				OpexSheet.AddCustomName("AreaTF", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "TFLandArea", "Terminal facility land area", QValueType.Original, iRow, 5, qUnitArea.Abbr);
			}

			// Sum up the area inputs if they are non-zero
			if (_noPipelines > 0)
			{
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Pipeline station land area";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = qUnitArea.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName = "unit";						
				// Pipeline station areas come from a prebuilt expression held in
				// _stationAreaTotalExpression instead of a named range. It is wrapped in brackets
				// so the division applies to the whole sum.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], this.ConvertToSigFigs("(" + _stationAreaTotalExpression + ")/AreaConv", 3));
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
				OpexSheet.AddCustomName("AreaPL", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "PLLandArea", "Pipeline station land area", QValueType.Original, iRow, 5, qUnitArea.Abbr);
			}
						
			// Sum up the area inputs if they are non-zero
			if (_noUserdefinedcomponents > 0)
			{
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "User defined components land area";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = qUnitArea.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName = "unit";						
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], this.ConvertToSigFigs("SUM(Udc_Area)/AreaConv", 3));
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
				OpexSheet.AddCustomName("AreaUdc", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, nodeFieldProject, "UdcLandArea", "User defined components land area", QValueType.Original, iRow, 5, qUnitArea.Abbr);
			}

			iRow++; // Row for editable row spacer
			OpexSheet.Rows[iRow].Height = 7f;

			// Write years into row below editable rows.
			InsertYears(ref iRow);

			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			// FillRange starts here, so every yearly row between this spacer and "Total cost" is
			// copied across the year columns.
			int iLandRow = iRow;

			#region Create total cost (UI only + LC case business logic)
			// Administration, Warehousing, operations support
			// Start 
			if (_rowOPTotal  > 0)
			{
			// Administration
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Administration";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// Column 5 sums the year columns 6 through _fieldLife + 5. For a 20-year field
				// life that is columns 6 to 25.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			
				// Uses the personnel total in the data column at row _rowOPTotal. The column part
				// is relative, so after FillRange each year uses its own column. The result goes
				// through SpreadHelper.Round with -3.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("PctAdmin/100*" +  _dataCol1s + _rowOPTotal, -3));
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFieldProject, "AdminCost", "Administration", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());
				// Adds 1 because sheet rows are counted from 0 while A1 references count from 1.
				// The "$" fixes the row so the filled copies keep pointing at this row while the
				// column shifts.
				stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
		
				// Warehousing
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Warehousing";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("PctAdminWarehousing/100*" + _dataCol1s + _rowOPTotal, -3));
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFieldProject, "WarehousingCost", "Warehousing", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());
				stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
		
				// OPS
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Operations support";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				// Operations Support is based on all the direct costs....
			
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("PctAdminCorporate/100*" + _dataCol1s + _rowDCTotal, -3));
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFieldProject, "OpsSupportCost", "Operations support", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());
				// Records this row in a field so other code in the class can find it.
				_OpsSupportRow = iRow;
				stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
			}

			#region Optional inputs
			if (_noInfrastructure > 0)
			{					
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Infrastructure support";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				
				#region Infrastructure support expression
				// Builds one term per infrastructure item: its total CAPEX times its presence in
				// the current year, taken by INDEX from row 1 of IN_Presence_i at the year column.
				// For 2 items the result is "((IN_TotalCAPEX_1 *
				// INDEX(IN_Presence_1,1,y))+(IN_TotalCAPEX_2 * INDEX(IN_Presence_2,1,y)))", where
				// y is the year cell.
				string newExp = "(";
				for (int i = 1; i <= _noInfrastructure; i++)
				{
					// Iterate through the list
					newExp = newExp + "(IN_TotalCAPEX_" + i + " * INDEX(IN_Presence_" + i + ",1," + _dataCol1s + _yearRow + "))+";
				}
				// Removes the trailing "+" left by the loop. With _noInfrastructure at least 1,
				// newExp always ends in "+" at this point.
				newExp = newExp.Substring(0, newExp.Length-1);
				newExp = newExp + ")";
				#endregion Infrastructure support expression

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("PctAdminInfrastructure/100 * " + newExp, -3)); 
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFieldProject, "InfraSupportCost", "Infrastructure support", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());	
				stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
			}
			
			if (_noUserdefinedcomponents > 0)
			{		
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "User defined components";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr"); 
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

				// Refers to the per-year total input above instead of repeating its sum of
				// components.
				string yearlyTotalExp = "_CostUserDefinedComponentPerYear";

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], yearlyTotalExp);

				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFieldProject, "NodeUserDefinedComponentCost", "User defined components", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());	
				stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
			}
			#endregion Optional inputs
			#endregion Create total cost (UI only + LC case business logic)

			// The land cost section appears only when some component with land area exists. Each
			// inner test matches the one that defined the Area name it uses.
			if ((_noPF + _noWellpadGroups + _noTF + _noPipelines + _noUserdefinedcomponents) > 0)
			{
				// Land costs
				iRow++;
				OpexSheet.Rows[iRow].Height = 7f;
			
				// Write the values into cells
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Land costs";
				ShowHeaderText(iRow);

				// Create node
				OpexNode nodeLandCosts = OpexNode.Create(nodeFieldProject, "LandCosts", "Land costs");

				if ((_noPF + _noWellpadGroups) > 0)
				{
					iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Production facilities and wellsites";
					ShowHeaderText(iRow);

					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
						
					// LandRate picks one of three CHOOSE branches. Index 0 charges area times rate
					// in every year, 1 charges it only where the year cell equals 1, and 2 gives
					// 0. Any other index makes CHOOSE fail in the sheet.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("CHOOSE((LandRate+1)," + 
						"AreaPF*LandCostPerUnitArea,IF(" + _dataCol1s + _yearRow + "=1,AreaPF*LandCostPerUnitArea,0),0)", -3));
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";							
					OpexNode.CreateYearlyValue(OpexSheet, nodeLandCosts, "PFAndWGLandCost", "Production facilities and wellsites", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());
					stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
				}

				if (_noTF > 0)
				{
					iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Terminal facilities";
					ShowHeaderText(iRow);
						SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
					
					// Same three-way land option logic as the production facility row, applied to
					// the terminal facility area AreaTF.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("CHOOSE((LandRate+1)," + 
						"AreaTF*LandCostPerUnitArea,IF(" + _dataCol1s + _yearRow + "=1,AreaTF*LandCostPerUnitArea,0),0)", -3));
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexNode.CreateYearlyValue(OpexSheet, nodeLandCosts, "TFLandCost", "Terminal facilities", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());
					stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
				}

				if (_noPipelines > 0)
				{
					iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Pipeline stations";
					ShowHeaderText(iRow);
						SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

					// Same land option logic, using the pipeline station area AreaPL.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("CHOOSE((LandRate+1)," + 
						"AreaPL*LandCostPerUnitArea,IF(" + _dataCol1s + _yearRow + "=1,AreaPL*LandCostPerUnitArea,0),0)", -3));
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexNode.CreateYearlyValue(OpexSheet, nodeLandCosts, "PLLandCost", "Pipeline stations", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());
					stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
				}

				#region Optional inputs
				if (_noUserdefinedcomponents > 0)
				{
					iRow++;
					OpexSheet.Cells[iRow, 2].Text = "User defined components";
					ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
					
					// Same land option logic, using the user defined components area AreaUdc.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("CHOOSE((LandRate+1)," + 
						"AreaUdc*LandCostPerUnitArea,IF(" + _dataCol1s + _yearRow + "=1,AreaUdc*LandCostPerUnitArea,0),0)", -3));
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexNode.CreateYearlyValue(OpexSheet, nodeLandCosts, "UdcLandCost", "User defined components", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());
					stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);
				}
				#endregion Optional inputs
			}

			iRow ++;
			OpexSheet.Rows[iRow].Height = 7f;

			// Write the values into cells
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Special items";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			
			// Starts at zero in every year; the cell is editable and is included in the total.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
			OpexNode.CreateYearlyValue(OpexSheet, nodeFieldProject, "Specials", "Special items", QValueType.Original, iRow, 6, _fieldLife, GetCurrency());
			stryrs = stryrs + "+" + _dataCol1s + "$" + (iRow + 1);

			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;

			// Write the values into cells
			iRow ++;
			OpexSheet.Cells[iRow, 1].Text = "Total cost";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			
			// Sums every cost row collected in stryrs, land cost rows included, for this year's
			// column, and rounds the result with -3.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(stryrs, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// Copies column 6 from iLandRow down to the total row into the next _fieldLife - 1
			// columns to the right. Relative column references move with each year, while the "$"
			// rows and named cells stay fixed. Changing the row count or the start row here
			// changes which rows become yearly.
			OpexSheet.FillRange(iLandRow, 6, iRow-iLandRow+1, 1, _fieldLife - 1, FillDirection.Right);
			AddRowToFixedOpexCost(iRow);
			iRow++; // space
			// The title row keeps, in its Tag, the first row after this block, including the
			// spacer just added.
			OpexSheet.Cells[iTag,1].Tag = iRow;
			
		}


	}
}
