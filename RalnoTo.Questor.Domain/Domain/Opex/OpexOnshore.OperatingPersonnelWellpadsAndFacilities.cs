/*
 * Builds the onshore opex sheet's operating-personnel section for wellpad groups and production
 * facilities on a FarPoint Spread sheet, and registers each value in the OpexNode tree. It first
 * writes rate, rotation and percentage inputs for expatriate, management and operating personnel,
 * and publishes them as custom names. It then writes three running-total rows, one
 * headcount-and-cost block per wellpad group, one per production facility, and the cost totals.
 * Cells hold spreadsheet formulas built as strings, where an A1 reference is _dataCol1s followed
 * by a zero-based row plus one. Only the first year column is written directly; a closing
 * FillRange copies it across the remaining field-life columns.
 */
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex 
{
	public sealed partial class OpexOnshore : OpexBase
	{		
		/// <summary>
		/// Operating personnel - wellpad groups and production facilities
		/// </summary>
		private int OperatingPersonnelWGandPF(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			if ((_noWellpadGroups + _noPF) == 0) 
			{
				// iRow keeps its incoming value here, so the caller sees no rows consumed.
				return -1;
			}
			
			// Gathers one "+cell" term per subtotal row (wellpad groups, then production
			// facilities); the final Total formula appends them to a leading 0.
			string PFTotalCell = string.Empty;
			// Passed by reference to InsertPageBreak before each block, and increased by 3 after
			// the wellpad group loop.
			int PageBreakRow = 27;

			iRow = iRow + 1;
			// This is the row above the title. At the end, its column-1 Tag receives the row just
			// past this section.
			int intstartOpex = iRow;
			_rowOPWGPFStart = iRow;
			DefineColumnWidths(iRow, 1);
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 0].Text = "Operating personnel - wellpad groups and production facilities";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexNode nodeWGPF = OpexNode.Create(nodeParent, "WpgPF", "Wellpad groups and production facilities");

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Expatriate personnel";
			OpexNode nodeExpat = OpexNode.Create(nodeWGPF, "ExPats", "Expatriate personnel");
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Annual" + " " + "unit cost";			
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The input cell is a formula naming _Expats_Rate. The custom name added below is what
			// the facility cost formulas use, not this source name.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_Rate");
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			// The cell is registered as ExpatsWGPF_Rate so later formulas can refer to it by name;
			// every rate, days and percentage row below repeats this pattern with its own name.
			OpexSheet.AddCustomName("ExpatsWGPF_" + "Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

			OpexNode.CreateValue(OpexSheet, nodeExpat, "AnnCost", "Annual unit cost", QValueType.UserInput, iRow, 5, GetCurrencyPerUnit("yr"));
			// Keeps this rate row's index in a field; _OPRowManage and _OPRowOther below do the
			// same for the other two personnel groups.
			_OPRowExpat = iRow;

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days on";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOn");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexNode.CreateValue(OpexSheet, nodeExpat, "DaysOn", "Days on", QValueType.UserInput, iRow, 5, "days");
			OpexSheet.AddCustomName("ExpatsWGPF_" + "DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days off";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOff");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("ExpatsWGPF_" + "DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeExpat, "DaysOff", "Days off", QValueType.UserInput, iRow, 5, "days");

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Percentage of staff";
			OpexSheet.Cells[iRow, 4].Text = "%";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_Percentage");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			// ExpatsWGPF_Percentage is later divided by 100 and multiplied into each facility's
			// headcount sum to get its expatriate count.
			OpexSheet.AddCustomName("ExpatsWGPF_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeExpat, "StaffPct", "Percentage of staff", QValueType.UserInput, iRow, 5, "%");

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Management personnel";
			OpexNode nodeMgt = OpexNode.Create(nodeWGPF, "Mgt", "Management personnel");
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Annual" + " " + "unit cost";			
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Rate");
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			OpexSheet.AddCustomName("ManagementWGPF_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

			OpexNode.CreateValue(OpexSheet, nodeMgt, "AnnCost", "Annual unit cost", QValueType.UserInput, iRow, 5, GetCurrencyPerUnit("yr"));
			_OPRowManage = iRow;

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days on";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOn");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("ManagementWGPF_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeMgt, "DaysOn", "Days on", QValueType.UserInput, iRow, 5, "days");

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days off";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOff");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("ManagementWGPF_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeMgt, "DaysOff", "Days off", QValueType.UserInput, iRow, 5, "days");

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Percentage of staff";
			OpexSheet.Cells[iRow, 4].Text = "%";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Percentage");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			// ManagementWGPF_Percentage scales a facility's headcount into its management count,
			// in the same way as the expatriate percentage.
			OpexSheet.AddCustomName("ManagementWGPF_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeMgt, "StaffPct", "Percentage of staff", QValueType.UserInput, iRow, 5, "%");

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Operating personnel";
			// Operating personnel gets rate and days rows but no percentage row. Its rate applies
			// directly to the headcount rows of every wellpad group and facility.
			OpexNode nodeOP = OpexNode.Create(nodeWGPF, "OpPers", "Operating personnel");
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Annual" + " " + "unit cost";			
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_Rate");
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			OpexSheet.AddCustomName("OpPersonnelWGPF_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

			OpexNode.CreateValue(OpexSheet, nodeOP, "AnnCost", "Annual unit cost", QValueType.UserInput, iRow, 5, GetCurrencyPerUnit("yr"));
			_OPRowOther = iRow;

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days on";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOn");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("OpPersonnelWGPF_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeOP, "DaysOn", "Days on", QValueType.UserInput, iRow, 5, "days");

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days off";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOff");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("OpPersonnelWGPF_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeOP, "DaysOff", "Days off", QValueType.UserInput, iRow, 5, "days");

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			// InsertYears receives iRow by reference, so the rows it writes are skipped before the
			// totals begin.
			InsertYears(ref iRow);

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			// Expatriates
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total expatriates";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Starts as the formula 0. Each facility's Expatriates row later appends "+cell" to it
			// through AppendSpreadFormula.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			int intStartIndexOpexExpats = iRow;

			// Management
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total management";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Starts as the formula 0. Each facility's Management row appends its own "+cell"
			// term.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			int intStartIndexOpexMngt = iRow;

			// Other
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total other";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			// Unlike the two rows above, this cell starts as plain empty text. It collects
			// comma-led range pieces from each block, and only becomes a SUM formula after both
			// loops.
			OpexSheet.Cells[iRow, 6].Text = string.Empty;
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			int intStartIndexOpexOp = iRow;

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			// Wellpad groups and production facilities
			string WGCell = string.Empty;
			// The three arrays have _noWellpadGroups + 1 slots so that indexes 1..n match the
			// group numbers; slot 0 is never used.
			int[] intPFHere = new int[_noWellpadGroups + 1];
			string[] strWGHere = new string[_noWellpadGroups + 1];
			int[] intGroup1 = new int[_noWellpadGroups + 1];

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			if (_noWellpadGroups > 0) 
			{
				WGCell = string.Empty;

				// WGs
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 1].Text = "Wellpad groups";
				OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBold";

				for (int WGNumber = 1; WGNumber <= _noWellpadGroups; WGNumber++) 
				{
					// Seven is the number of rows one group block writes: summary, four headcount
					// rows, cost and a spacer.
					InsertPageBreak(ref PageBreakRow, iRow, 7);

					// WG summary
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 1], "WG_Name_" + WGNumber);
					OpexNode nodeWellPadGroup = OpexNode.Create(nodeWGPF, GetComponentId("WG", WGNumber), GetComponentAlias("WG", WGNumber));

					if (_PrimePFNumber > 0) 
					{
						// The label names the facility held in _PrimePFNumber. Every group is
						// linked to that same facility further down.
						SetSpreadFormula(OpexSheet.Cells[iRow, 3], "\"(Linked to \" & PF_Name_" + _PrimePFNumber + "&\")\"");
					}

					// Operating personnel
					// Day Operators
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Day";
					OpexSheet.Cells[iRow, 2].Text = "Operators";			
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Day operators is the group's crew, divided by 1.5 when _VerticalWells is
					// false and then rounded to whole people. For example, WG_OpCrew 6 with
					// non-vertical wells gives 4. ComponentPresenceStr is appended after the
					// rounding.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], 
						SpreadHelper.Round("IF(_VerticalWells,WG_OpCrew_" + WGNumber + ",WG_OpCrew_" + WGNumber + "/1.5)", 0) + 
														ComponentPresenceStr("WG", WGNumber));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodeWellPadGroup, "DayOps", "Day operators", QValueType.UserInput, iRow, 6, _fieldLife);
					// The A1 rows iRow+1 to iRow+4 are the zero-based rows iRow to iRow+3: day
					// operators, day maintenance, night operators and night maintenance. With iRow
					// 40 the piece is ",<col>41:<col>44". The same piece is added to the
					// total-other row shown here and to the cell at _RowTotalOthr.
					OpexSheet.Cells[_RowTotalOthr, 6].Text += "," + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 4);
					OpexSheet.Cells[intStartIndexOpexOp, 6].Text += "," + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 4);

					// Day Maintenance
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Maintenance";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Uses the same divide-by-1.5 rule as day operators, applied to the group's
					// maintenance crew.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], 
						SpreadHelper.Round("IF(_VerticalWells,WG_MaintCrew_" + WGNumber + ",WG_MaintCrew_" + WGNumber + "/1.5)", 0) + 
														ComponentPresenceStr("WG", WGNumber));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodeWellPadGroup, "DayMnt", "Day maintenance", QValueType.UserInput, iRow, 6, _fieldLife);

					// NgtOps
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Night";
					OpexSheet.Cells[iRow, 2].Text = "Operators";			
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// A1 row iRow-1 is the zero-based row iRow-2, which is day operators. Night
					// operators is therefore half of that, rounded; 4 day operators give 2.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 1)  + "/2", 0) + 
						ComponentPresenceStr("WG", WGNumber));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodeWellPadGroup, "NgtOps", "Night operators", QValueType.UserInput, iRow, 6, _fieldLife);

					// NgtMnt
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Maintenance";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Night maintenance defaults to 0, but it is still registered as a user input.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodeWellPadGroup, "NgtMnt", "Night maintenance", QValueType.UserInput, iRow, 6, _fieldLife);

					// Now iRow is the night-maintenance row, so A1 iRow-2 to iRow+1 spans the
					// group's four headcount rows. intPFHere stores the A1 number of the
					// day-operators row.
					strWGHere[WGNumber] = _dataCol1s + (iRow - 2) + ":" + _dataCol1s + (iRow + 1);
					// Every group gets the same _PrimePFNumber. In the facility loop, only that
					// facility picks up wellpad-group headcount; when the value is 0, no facility
					// does.
					intGroup1[WGNumber] = _PrimePFNumber;
					intPFHere[WGNumber] = iRow - 2;

					// Cost
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Cost";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Column 5 is the life-of-field total: it sums this row from column 6 to
					// column _fieldLife+5, one column per year.
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
					// A1 iRow-3 to iRow are the four headcount rows above. Their sum is multiplied
					// by the operating rate and by the rotation factor (on+off)/on, then rounded
					// to thousands. For example, 10 people at 100000 with 14 days on and 14 off
					// give 10*100000*28/14 = 2000000.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 3) + ":" + _dataCol1s + iRow + ")*OpPersonnelWGPF_Rate*" + "(OpPersonnelWGPF_DaysOn+OpPersonnelWGPF_DaysOff)/OpPersonnelWGPF_DaysOn", -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					// Adds "+cell" for this cost row's A1 reference, which the wellpad group
					// subtotal sums.
					WGCell = WGCell + "+" + _dataCol1s + (iRow + 1);

					// blank space between groups
					iRow = iRow + 1;
					OpexSheet.Rows[iRow].Height = 7;
				}

				PageBreakRow = PageBreakRow + 3;
				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Total wellpad group costs";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				// The leading 0 lets the appended terms form a valid sum, e.g. 0+<col>52+<col>59.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0" + WGCell);
				OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
				// The wellpad-group subtotal becomes one term of the final Total.
				PFTotalCell = PFTotalCell + "+" + _dataCol1s + (iRow + 1);

				// blank space between summaries
				iRow = iRow + 1;
				OpexSheet.Rows[iRow].Height = 7;
			}
			////////////////////
			// Production facilities
			if (_noPF > 0)
			{
				string PFCell = string.Empty;
					//starting the incrementing PFs
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 1].Text = "Production facilities";
				OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBold";

				for (int PFNumber = 1; PFNumber <= _noPF; PFNumber++)
				{
					string wgHere = string.Empty;
					string PFRangeOps = string.Empty;
					string PFRangeMnt = string.Empty;

					// Scans all groups for those linked to this facility. It builds the list of
					// their headcount ranges, plus separate operator and maintenance term lists
					// used by the catering rows.
					for (int WGNumber = 1; WGNumber <= _noWellpadGroups; WGNumber++)
					{						
						if (intGroup1[WGNumber] == PFNumber) 
						{
							if (wgHere == string.Empty)
							{
								wgHere = strWGHere[WGNumber];
							}
							else
							{
								wgHere = wgHere + "," + strWGHere[WGNumber];
							}
							// Each piece starts with a comma. With intPFHere 30 it adds
							// ",<col>30+<col>32", the group's day and night operators; the
							// maintenance list uses +1 and +3 for the day and night maintenance
							// rows.
							PFRangeOps = PFRangeOps + "," + _dataCol1s + intPFHere[WGNumber] + "+" + _dataCol1s + (intPFHere[WGNumber] + 2);
							PFRangeMnt = PFRangeMnt + "," + _dataCol1s + (intPFHere[WGNumber] + 1) + "+" + _dataCol1s + (intPFHere[WGNumber] + 3);
						}
					}

					// wgSums is only spliced into formulas when wgHere is non-empty, meaning at
					// least one group is linked to this facility.
					string wgSums = Summit.Wrap(wgHere, Summit.Include.Outer);

					// Thirteen is the number of rows one facility block writes: summary, eight
					// headcount rows, management, expatriates, cost and a spacer.
					InsertPageBreak(ref PageBreakRow, iRow, 13);

					// Summary
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 1], "PF_Name_" + PFNumber);
					OpexNode nodePF = OpexNode.Create(nodeWGPF, GetComponentId("PF", PFNumber), GetComponentAlias("PF", PFNumber));

					// Operating personnel
					iRow = iRow + 1;

					// Operators
					int iRowStore = iRow + 1;
					// iRowStore, set just above, is the A1 number of this day-operators row, the
					// first of the facility's eight headcount rows. The Management, Expatriates
					// and Cost sums are measured from it.
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Others - day";
					OpexSheet.Cells[iRow, 2].Text = "Operators";			
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";

					// Day operators come straight from the facility's PF_TotalOperators name,
					// followed by the presence string.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "PF_TotalOperators_" + PFNumber + ComponentPresenceStr("PF", PFNumber));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "DayOps", "Day operators", QValueType.UserInput, iRow, 6, _fieldLife);
					// The A1 rows iRow+1 to iRow+8 cover all eight day and night headcount rows of
					// this facility. The piece goes to the same two "other" totals as the wellpad
					// group pieces.
					OpexSheet.Cells[_RowTotalOthr, 6].Text += "," + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 8);
					OpexSheet.Cells[intStartIndexOpexOp, 6].Text += "," + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 8);

					// Maintenance
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Maintenance";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// A1 row iRow is the zero-based row above, so day maintenance starts equal to
					// day operators.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + iRow + ComponentPresenceStr("PF", PFNumber));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "DayMnt", "Day maintenance", QValueType.UserInput, iRow, 6, _fieldLife);

					// Base personnel
					// Expatriates
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Base personnel";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// A1 rows iRow-1, iRow, iRow+3 and iRow+4 are day operators, day maintenance,
					// night operators and night maintenance. By operator precedence, only the
					// bracketed sum (plus any linked group ranges) is multiplied by 0.05, and
					// PF_Mss is added unscaled. For example, PF_Mss 2 with 40 people gives 2+2 =
					// 4.
					string sFormula = "PF_Mss_" + PFNumber + "+(" +  
						_dataCol1s + (iRow - 1) + "+" + 
						_dataCol1s + iRow + "+" + 
						_dataCol1s + (iRow + 3) + "+" +
						_dataCol1s + (iRow + 4);
					if (wgHere.Length > 0)
					{
						sFormula = sFormula + " + " + wgSums;
					}				
					sFormula = sFormula + ")*0.05";
					sFormula = SpreadHelper.Round(sFormula, 0);
					sFormula = sFormula + ComponentPresenceStr("PF", PFNumber);
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "DayBasePers", "Day base personnel", QValueType.UserInput, iRow, 6, _fieldLife);

					// Catering
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					sFormula = "IF(_PopCentreToPFDist>20,";
					// A1 rows iRow-2 to iRow are day operators, maintenance and base personnel,
					// plus the linked groups' operator terms. The total is divided by 6 when
					// _PopCentreToPFDist exceeds 20, otherwise by 20. For example, 30 people give
					// 5 or, after rounding, 2.
					sFormula = sFormula + "(SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s  + iRow  + Summit.Wrap(PFRangeOps) + "))/6,";
					sFormula = sFormula + "(SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s  + iRow  + Summit.Wrap(PFRangeOps) + "))/20)";
					sFormula = SpreadHelper.Round(sFormula, 0);
					// Catering applies to facility types 3 and above; other types get 0.
					sFormula = "IF(PF_Type_" + PFNumber + ">=3," + sFormula + ",0)";
					sFormula = sFormula + ComponentPresenceStr("PF", PFNumber);
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "DayCatering", "Day catering / cleaning", QValueType.UserInput, iRow, 6, _fieldLife);

					// Night: Operators
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Others - night";
					OpexSheet.Cells[iRow, 2].Text = "Operators";			
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// A1 row iRow-3 is the zero-based row iRow-4, which is the facility's day
					// operators. Night operators are half of them, rounded.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(
						_dataCol1s + (iRow - 3)  + "/2", 0) + 
														ComponentPresenceStr("PF", PFNumber));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "NgtOps", "Night operators", QValueType.UserInput, iRow, 6, _fieldLife);

					// Night: Maintenance
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Maintenance";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "NgtMnt", "Night maintenance", QValueType.UserInput, iRow, 6, _fieldLife);

					// Base personnel
					// Expatriates
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Base personnel";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Night base personnel defaults to 0, but it is still editable input.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "NgtBasePers", "Night base personnel", QValueType.UserInput, iRow, 6, _fieldLife);

					// Catering
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					sFormula = "IF(_PopCentreToPFDist>20,";
					// Night catering counts night operators, maintenance and base personnel, plus
					// the linked groups' maintenance terms from PFRangeMnt rather than their
					// operator terms. It uses the same 6-or-20 divisor.
					sFormula = sFormula + "(SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s  + iRow  + Summit.Wrap(PFRangeMnt) + "))/6,";
					sFormula = sFormula + "(SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s  + iRow  + Summit.Wrap(PFRangeMnt) + "))/20)";
					sFormula = SpreadHelper.Round(sFormula, 0);
					sFormula = "IF(PF_Type_" + PFNumber + ">=3," + sFormula + ",0)";
					sFormula = sFormula + ComponentPresenceStr("PF", PFNumber);
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "NgtCatering", "Night catering / cleaning", QValueType.UserInput, iRow, 6, _fieldLife);

					// Management
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Management";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The sum runs from iRowStore to iRowStore+7, the eight headcount rows, plus
					// any linked group ranges. The result is multiplied by the management
					// percentage. Only a facility of type exactly 3 gets a nonzero value, unlike
					// the >=3 test on catering.
					sFormula = "IF(PF_Type_" + PFNumber + "=3,(SUM(" + _dataCol1s + iRowStore + ":" + _dataCol1s + (iRowStore + 7) + ")";
					if (wgHere.Length > 0)						
					{
						sFormula = sFormula + " + " + wgSums;
					}	
					sFormula = sFormula + ") * (ManagementWGPF_Percentage/100),0)";
					sFormula = SpreadHelper.Round(sFormula, 0);
					sFormula = sFormula + ComponentPresenceStr("PF", PFNumber);
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					// Adds this cell to both management totals: the one in the other section and
					// the one in this section's header.
					OpexBase.AppendSpreadFormula(OpexSheet.Cells[_RowTotalMngt, 6],"+" + _dataCol1s + (iRow + 1));
					OpexBase.AppendSpreadFormula(OpexSheet.Cells[intStartIndexOpexMngt, 6],"+" + _dataCol1s + (iRow + 1));
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "Mgt", "Management", QValueType.UserInput, iRow, 6, _fieldLife);

					// Expatriates
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Expatriates";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The range runs one row further than the management sum, to iRowStore+8, so
					// the management headcount is included. It also needs _UseExpats to be true.
					sFormula = "IF(AND(PF_Type_" + PFNumber + "=3,_UseExpats),(SUM(" + _dataCol1s + iRowStore + ":" + _dataCol1s + (iRowStore + 8) + ")";
					if (wgHere.Length > 0)						
					{
						sFormula = sFormula + " + " + wgSums;
					}	
					sFormula = sFormula + ") * (ExpatsWGPF_Percentage/100),0)";
					sFormula = SpreadHelper.Round(sFormula, 0);
					sFormula = sFormula + ComponentPresenceStr("PF", PFNumber);
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexBase.AppendSpreadFormula(OpexSheet.Cells[_RowTotalExpat, 6], "+" + _dataCol1s + (iRow + 1));
					OpexBase.AppendSpreadFormula(OpexSheet.Cells[intStartIndexOpexExpats, 6], "+" + _dataCol1s + (iRow + 1));
					OpexNode.CreateYearlyValue(OpexSheet, nodePF, "Exp", "Expatriates", QValueType.UserInput, iRow, 6, _fieldLife);

					// Cost
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Cost";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
					// A1 iRow and iRow-1 are the expatriate and management rows, each priced at
					// its own rate and rotation factor. The SUM from iRowStore to A1 iRow-2 covers
					// the eight headcount rows at the operating rate. The whole expression is
					// rounded to thousands.
					string formulaStr = "(" + _dataCol1s + iRow  + "*ExpatsWGPF_Rate*(ExpatsWGPF_DaysOn+ExpatsWGPF_DaysOff)/ExpatsWGPF_DaysOn)";
					formulaStr = formulaStr + "+(" + _dataCol1s + (iRow - 1)  + "*ManagementWGPF_Rate*(ManagementWGPF_DaysOn+ManagementWGPF_DaysOff)/ManagementWGPF_DaysOn)";
					formulaStr = formulaStr + "+(SUM(" + _dataCol1s + iRowStore + ":" + _dataCol1s  + (iRow - 2) + 
										")*OpPersonnelWGPF_Rate*(OpPersonnelWGPF_DaysOn+OpPersonnelWGPF_DaysOff)/OpPersonnelWGPF_DaysOn)";
					formulaStr += ComponentPresenceStr("PF", PFNumber);
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(formulaStr, -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					// Adds "+cell" for this facility's cost row to the production-facilities
					// subtotal.
					PFCell = PFCell + "+" + _dataCol1s + (iRow + 1);

					// blank space between summaries
					iRow = iRow + 1;
					OpexSheet.Rows[iRow].Height = 7;
				}

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Total production facilities costs";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				// The facilities subtotal uses the same leading-0 pattern as the wellpad group
				// subtotal.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0" + PFCell);
				OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
				PFTotalCell = PFTotalCell + "+" + _dataCol1s + (iRow + 1);

				// blank space between summaries
				iRow = iRow + 1;
				OpexSheet.Rows[iRow].Height = 7;
			}

			////////////////////
			// Total
			if (OpexSheet.Cells[intStartIndexOpexOp, 6].Text.Length == 0) 
			{
				// With no pieces collected, the total-other cell becomes the formula 0.
				SetSpreadFormula(OpexSheet.Cells[intStartIndexOpexOp, 6], "0");
			}
			else
			{
				// The collected text is a comma-led list of ranges. It is cleared before being set
				// as the SUM formula so that the scratch text does not remain next to the formula.
				string sOpexOpTemp = OpexSheet.Cells[intStartIndexOpexOp, 6].Text;
				OpexSheet.Cells[intStartIndexOpexOp, 6].Text = string.Empty;
				SetSpreadFormula(OpexSheet.Cells[intStartIndexOpexOp, 6], "SUM(0" + Summit.Wrap(sOpexOpTemp)+ ")");
			}
						
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The grand total adds the wellpad-group subtotal and the production-facilities
			// subtotal, whichever were written.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0" + PFTotalCell);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// Copies the first-year column of every row from Total expatriates down to Total into
			// the next _fieldLife-1 columns. Relative references then point at each year's own
			// column, while the named rates stay fixed.
			OpexSheet.FillRange(intStartIndexOpexExpats, 6, iRow - intStartIndexOpexExpats + 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow = iRow + 1;
			// The Tag holds the row index just past this section, on the row above the title.
			OpexSheet.Cells[intstartOpex, 1].Tag = iRow;
			// Returns the Total row, which is one less than the iRow left for the caller.
			return iRow - 1;

		}
	}
}
