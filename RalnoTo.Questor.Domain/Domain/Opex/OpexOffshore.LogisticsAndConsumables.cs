/*
 * Builds the "Logistics and consumables" block of an opex spreadsheet and a matching OpexNode
 * tree, as one method of the partial OpexOffshore class. A row cursor passed by ref walks down the
 * sheet, and each item gets its labels, unit text, conversion factors and formulas: helicopters,
 * boats and vessels, production profiles, the fuel gas and power balance, flaring, electricity,
 * diesel and chemicals. Key cells are published as custom names that later formulas read, so the
 * order of the sections matters, and many formulas reach back to earlier rows by fixed offsets
 * from the cursor. Yearly rows start in column 6 and are filled right over _fieldLife columns,
 * with column 5 holding the lifetime sum. Each section total is appended to a running formula that
 * becomes the grand total, and most totals are also registered as fixed or variable opex.
 */
namespace RalnoTo.Questor.Domain.Opex
{
	using FarPoint.Win.Spread;
	using RalnoTo.Questor.Core;
	using RalnoTo.Questor.DataAccess;
	using RalnoTo.Questor.QuestorShared;
	using RalnoTo.Questor.QuestorShared.ChemicalInjection;
	using System;
	using System.Globalization;
	using System.Linq;

	public sealed partial class OpexOffshore : OpexBase
	{
		/// <summary>
		/// Writes the whole section starting just below the incoming iRow and leaves iRow on the
		/// row after the grand total. Row indexes are 0-based, but the A1 references built into
		/// formula strings are 1-based, so iRow+1 in a formula means the current row and iRow means
		/// the row above. Every later reference such as iRow-1 or iRow-5 relies on the cursor
		/// stepping exactly as written, so adding or removing a row in one place shifts the rows
		/// those formulas point at.
		/// </summary>
		private void LogisticsAndConsumables(FarPoint.Win.Spread.SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
            // Collects "+column$row" references to each section's total row; the leading plus is
            // harmless in a spreadsheet formula, and the finished string becomes the grand total
            // formula at the end of the method.
            string sTotalRows = "";
            // Running count of rows on the current page. Each block adds its fixed row estimate,
            // and when the estimate would pass _PageSize the block's first row gets Tag 1 and the
            // count restarts.
            int iPage = 12;

            iRow+=1;

            // Kept so the last step can store the row after the block as a Tag on this first row;
            // _rowLCStart exposes the same row in a field.
            int iLCStart = iRow;
            _rowLCStart = iRow;

            DefineColumnWidths(iRow, 3);
            iRow = iRow + 1;

			OpexSheet.Cells[iRow, 0].Text="Logistics and consumables";
			OpexSheet.Cells[iRow, 0].StyleName="LcTxtBold";
            // Root node for every OpexNode created below, so the tree mirrors the sheet's
            // grouping.
            OpexNode nodeLogAndCons = OpexNode.Create(nodeParent, "LogAndCons", "Logistics and consumables");

			iRow = iRow + 1;

			// Height 7 gives a thin spacer row between the title and the first block.
			OpexSheet.Rows[iRow].Height =7;
			iRow = iRow + 1;


			// With iPage starting at 12 and a 12-row helicopter block, the test compares 24 with
			// _PageSize. If 24 is larger, the block's first row is tagged and the count becomes
			// 12. Otherwise the count grows to 24.
			if( (iPage + 12) > _PageSize )
			{
				OpexSheet.Cells[iRow, 2].Tag = 1;
				iPage = 12;
			}
			else
			{
				iPage = iPage + 12;
			}

		OpexSheet.Cells[iRow, 1].Text="Helicopter";
		ShowHeaderText(iRow);
		// The checkbox defaults to TRUE and is published as Helicopter_Enabled. The total
		// helicopter cost formula returns 0 when it is cleared.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "TRUE");
		OpexSheet.Cells[iRow, 5].StyleName = "EYesNoCheck";
        OpexSheet.AddCustomName("Helicopter_Enabled", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        // The returned value node becomes the parent of every helicopter sub-value, so the tree
        // nests them under the checkbox entry.
        var nodeHelicopter = OpexNode.CreateValue(OpexSheet, nodeLogAndCons, "Helicopter", "Helicopter", QValueType.Boolean, iRow, 5);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Speed";
		ShowHeaderText(iRow);

		// QQ is the user's default speed unit. Convert from QQ to kph of 1 gives how many kph one
		// default unit is, so the factor is 1 when the default is kph.
		QUnit QQ = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Speed).DefaultQUnit;
		double dConv = CoreUnitDatabase.Convert(QUnitCategoryID.Speed, QQ.ID, QUnitID.kph, 1);
		OpexSheet.Cells[iRow, 4].Text=QQ.Abbr;
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// The factor is stored in the conversion column of this row. The formula below divides by
		// this same cell through a 1-based A1 reference, and the trip time formula multiplies by
		// its published name to get back to kph.
		OpexSheet.Cells[iRow, _colConversionn].Value=dConv;
        OpexSheet.AddCustomName("Helicopter_Speed_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

		// _Helicopter_Speed is divided by the factor so a kph figure shows in the default unit.
		// $col$(iRow+1) is this row's own conversion cell, with an absolute reference so the
		// formula always points at it.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Helicopter_Speed/$"+_colConversions+"$"+(iRow+1).ToString());
		OpexSheet.Cells[iRow, 5].StyleName="ESpeed2dp";
        OpexSheet.AddCustomName("Helicopter_Speed", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeHelicopter, "Speed", "Speed", QValueType.Double, iRow, 5, QQ.Abbr);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Standing charge";
		ShowHeaderText(iRow);
		// Built as a formula so the unit text is whatever Curr holds joined to "/week".
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/week\"");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Reads the standing charge source value and republishes it as Helicopter_Standing_Charge,
		// which the total cost multiplies by weeks per year.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Helicopter_Standing_Charge");
		OpexSheet.Cells[iRow, 5].StyleName="EdCur";
        OpexSheet.AddCustomName("Helicopter_Standing_Charge", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeHelicopter, "StandingCharge", "Standing charge", QValueType.Double, iRow, 5, GetCurrencyPerUnit("week"));

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Seats";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";
		// Seat count has no unit, so the unit cell is blank. Trip formulas use
		// MAX(6,Helicopter_Seats), so counts below 6 act as 6.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Helicopter_Seats");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo";
        OpexSheet.AddCustomName("Helicopter_Seats", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeHelicopter, "Seats", "Seats", QValueType.Double, iRow, 5);

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Distance to heliport";
		ShowHeaderText(iRow);
		// Default distance unit and the number of km in one of it, used the same way as the speed
		// factor.
		QUnit QQDistance = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Distance).DefaultQUnit;
		double dConvDistance = CoreUnitDatabase.Convert(QUnitCategoryID.Distance, QQDistance.ID, QUnitID.km, 1);
		OpexSheet.Cells[iRow, 4].Text=QQDistance.Abbr;
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=dConvDistance;
        // Dist_To_Base_Conversion is also read by the boat and vessel distance and trip time
        // formulas further down, so those depend on this name.
        OpexSheet.AddCustomName("Dist_To_Base_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

		// Divides the km source value by the factor so the cell shows the default distance unit.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Distance_to_air_base/$"+_colConversions+"$"+(iRow+1).ToString());
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Distance_to_air_base", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeHelicopter, "Distance", "Distance to heliport", QValueType.Double, iRow, 5, QQDistance.Abbr);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Trip time";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="hr";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Both distance and speed are taken back to km and kph, the distance is doubled for the
		// return leg, and a fixed 3 hours is added. Example: 100 km at 200 kph gives 100*2/200+3 =
		// 4 hours.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "(Distance_to_air_base*Dist_To_Base_Conversion*2/(Helicopter_Speed*Helicopter_Speed_Conversion)+3)");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Helicopter_Trip_Time", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeHelicopter, "TripTime", "Trip time", QValueType.Double, iRow, 5, "hr");
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Cost";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/hr\"");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// The hourly rate multiplies trip time times trip count in the total cost.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Helicopter_Rate_Per_Hour");
		OpexSheet.Cells[iRow, 5].StyleName="EdCur";
        OpexSheet.AddCustomName("Helicopter_Rate_Per_Hour", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeHelicopter, "UnitCost", "Cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit("hr"));

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Usage";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="weeks/yr";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Weeks per year feed both the trip count and the standing charge term.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Helicopter_Weeks_Per_year");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo";
        OpexSheet.AddCustomName("Helicopter_Weeks_Per_year", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeHelicopter, "Usage", "Usage", QValueType.Double, iRow, 5, "weeks/yr");

        // Takes iRow by ref, so the rows after it start wherever InsertYears leaves the cursor.
        InsertYears(ref iRow);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Number of personnel on topsides";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";
		// Starts at "0" so the sum is valid even with no topsides.
		var sPersonnel = "0";
		for(int jj=1; jj<=_noTopsides; jj=jj+1)
		{
			// For each topside 1 to _noTopsides this adds its personnel for the column's year,
			// multiplied by 1 when it is present that year and by 0 otherwise. The year index
			// comes from the year row with a relative column, so after filling right each column
			// reads its own year.
			sPersonnel = sPersonnel + "+INDEX(T_Personnel_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*IF(INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")>0,1,0)";
		}
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], sPersonnel);
        OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
        // Copies the column 6 formula into the next _fieldLife-1 columns. With a 20-year life that
        // covers columns 6 to 25, which matches the 6 to _fieldLife+5 range the totals sum.
        OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Number of personnel on offloading";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";
		sPersonnel = "0";
		// Same build as the topsides row, over the offloading units' O_ names.
		for(int jj=1; jj<=_noOffshoreLoadings; jj=jj+1)
		{
			sPersonnel = sPersonnel + "+INDEX(O_Personnel_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*IF(INDEX(O_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")>0,1,0)";
		}
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], sPersonnel);
        OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
        OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
		// Sets both personnel rows to zero height. They still hold the counts that the two trip
		// rows below read.
		OpexSheet.Rows[iRow-1, iRow].Height =0f;

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Trips platforms";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Starts empty because the string is later placed after a literal 0 inside the IF.
		sPersonnel = "";
		for(int jj=1; jj<=_noTopsides; jj=jj+1)
		{
			sPersonnel = sPersonnel + "+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
		}
		// Gives 0 trips when there is no helideck or no topside is present, and 12 when the
		// present topsides carry no personnel. Otherwise the trip count is
		// ROUNDUP(personnel/MAX(6,seats)) trips per change, times 7/AVERAGE(On1,On2), times weeks.
		// Example: 40 people, 12 seats, On1=On2=14 and 52 weeks gives 4*7/14*52 = 104 trips.
		// _dataCol1s$(iRow-1) is the 1-based row of the topsides personnel, two rows up.
		sPersonnel = "IF(_HelideckCount=0,0,IF(0" + sPersonnel + "=0,0,"+
			"IF(" + _dataCol1s + "$" + (iRow-1).ToString() + "=0,12,"+ SpreadHelper.RoundUp(_dataCol1s + "$" + (iRow-1).ToString() + "/MAX(6,Helicopter_Seats)",0)+"*7/AVERAGE(On1,On2)*Helicopter_Weeks_per_Year)))";
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], sPersonnel);
		OpexSheet.Cells[iRow, 6].StyleName="EdNo";

		// Mirrors the _fieldLife cells starting at column 6 as one yearly node entry.
		OpexNode.CreateYearlyValue(OpexSheet, nodeHelicopter, "TripsPlat", "Trips platforms", QValueType.Double, iRow, 6, _fieldLife);
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        // The name spans the whole yearly range, not just the first cell.
        OpexSheet.AddCustomName("HelicopterTrips_Platforms", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Trips offloading";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// References the offloading personnel row just above. There is no zero-personnel branch,
		// so 0 people gives ROUNDUP(0/6)=0 trips for that year.
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.RoundUp(_dataCol1s + "$" + (iRow-1).ToString() + "/MAX(6,Helicopter_Seats)",0)+"*7*Helicopter_Weeks_per_Year/AVERAGE(On1,On2)");
		OpexSheet.Cells[iRow, 6].StyleName="EdNo";

		OpexNode.CreateYearlyValue(OpexSheet, nodeHelicopter, "TripsOffl", "Trips offloading", QValueType.Double, iRow, 6, _fieldLife);
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        OpexSheet.AddCustomName("HelicopterTrips_Offloading", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Total helicopter cost";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// The two 1-based references are the platform and offloading trip rows, in that order.
		// Cost is trip time times total trips times the hourly rate, plus weeks times standing
		// charge when there are any trips, scaled by ShareFactor_1 percent and rounded to
		// thousands through the -3 digits. Example: 4 h * 104 trips * 5000 = 2,080,000, plus
		// 52*10,000 = 520,000, gives 2,600,000; at a share of 50 that becomes 1,300,000.
		var sFormula = SpreadHelper.Round("(Helicopter_Trip_Time*("+_dataCol1s+"$"+(iRow-1).ToString()+"+"+_dataCol1s+"$"+iRow.ToString()+")*Helicopter_Rate_per_hour"+
			"+IF("+_dataCol1s+"$"+(iRow-1).ToString()+"+"+_dataCol1s+"$"+iRow.ToString()+"=0,0,Helicopter_Weeks_per_Year*Helicopter_Standing_Charge))"+
			"*ShareFactor_1/100", -3);

		SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(NOT(Helicopter_Enabled),0," + sFormula + ")");
		OpexSheet.Cells[iRow, 6].StyleName="LcCur";

		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

		// Column 5 sums the yearly cells 6 to _fieldLife+5, which is the lifetime total.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
		OpexSheet.Cells[iRow, 5].StyleName="LcCur";

        // sTotalRows takes the 1-based row, while AddRowToFixedOpexCost takes the 0-based index.
        sTotalRows = sTotalRows + "+" +_dataCol1s + "$" + (iRow+1).ToString();
        AddRowToFixedOpexCost(iRow);
				
			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;
			iRow = iRow + 1;

			// Same page test as the first block, again with a 12-row estimate.
			if( (iPage + 12) > _PageSize )
			{
				OpexSheet.Cells[iRow, 2].Tag =1;
				iPage = 12;
			}
			else
			{
				iPage = iPage + 12;
			}

		OpexSheet.Cells[iRow, 1].Text="Helicopter (small)";
		ShowHeaderText(iRow);
		// The small helicopter is ticked by default only when the study has wind farms.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], _noWindFarms > 0 ? "TRUE" : "FALSE");
		OpexSheet.Cells[iRow, 5].StyleName = "EYesNoCheck";
        OpexSheet.AddCustomName("Helicopter_Small_Enabled", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        var nodeSmallHelicopter = OpexNode.CreateValue(OpexSheet, nodeLogAndCons, "Helicopter (small)", "Helicopter (small)", QValueType.Boolean, iRow, 5);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Speed";
		ShowHeaderText(iRow);

		// Reuses the speed unit and factor from the main helicopter but writes them to this row
		// under its own name, so these formulas do not depend on the main helicopter's rows.
		OpexSheet.Cells[iRow, 4].Text=QQ.Abbr;
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=dConv;
        OpexSheet.AddCustomName("Helicopter_Small_Speed_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

		// The speed, standing charge, rate, trips and usage inputs come from the wind-farm
		// _WF_HeliSmall_ source names.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_HeliSmall_Speed/$"+_colConversions+"$"+(iRow+1).ToString());
		OpexSheet.Cells[iRow, 5].StyleName="ESpeed2dp";
        OpexSheet.AddCustomName("Helicopter_Small_Speed", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSmallHelicopter, "Speed", "Speed", QValueType.Double, iRow, 5, QQ.Abbr);

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Standing charge";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/week\"");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_HeliSmall_StandingCharge");
		OpexSheet.Cells[iRow, 5].StyleName="EdCur";
        OpexSheet.AddCustomName("Helicopter_Small_Standing_Charge", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSmallHelicopter, "StandingCharge", "Standing charge", QValueType.Double, iRow, 5, GetCurrencyPerUnit("week"));

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Distance to heliport";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text=QQDistance.Abbr;
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=dConvDistance;
        OpexSheet.AddCustomName("Distance_To_Heliport_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

		// With wind farms the distance comes from the wind-farm base, otherwise from the air base
		// used by the main helicopter.
		var distanceToBase = _noWindFarms > 0 ? "_WF_Distance_To_Base" : "_Distance_to_air_base";
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], distanceToBase + " / $"+_colConversions+"$"+(iRow+1).ToString());
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        // The cell is published as WF_Distance_To_Base, and the crew transfer vessel's distance
        // formula also reads it through the _WF_Distance_To_Base name when wind farms exist.
        OpexSheet.AddCustomName("WF_Distance_To_Base", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSmallHelicopter, "Distance", "Distance to heliport", QValueType.Double, iRow, 5, QQDistance.Abbr);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Trip time";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="hr";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Same shape as the main trip time. Example: 60 km at 150 kph gives 60*2/150+3 = 3.8
		// hours.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "(WF_Distance_To_Base*Distance_To_Heliport_Conversion*2/(Helicopter_Small_Speed*Helicopter_Small_Speed_Conversion)+3)");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Helicopter_Small_Trip_Time", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSmallHelicopter, "TripTime", "Trip time", QValueType.Double, iRow, 5, "hr");
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Cost";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/hr\"");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_HeliSmall_Rate");
		OpexSheet.Cells[iRow, 5].StyleName="EdCur";
        OpexSheet.AddCustomName("Helicopter_Small_Rate_Per_Hour", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSmallHelicopter, "UnitCost", "Cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit("hr"));

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Trips / turbine / year";
		ShowHeaderText(iRow);

		// Trips per turbine per year are multiplied by the turbine count each year to get the
		// yearly trip total.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_HeliSmall_TripsPerTurbinePerYr");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo";
        OpexSheet.AddCustomName("Helicopter_Small_Trips_Per_Turbine_Per_Year", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSmallHelicopter, "TripsPerTurbinePerYear", "Trips / turbine / year", QValueType.Double, iRow, 5);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Usage";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="weeks/yr";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_HeliSmall_Usage");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo";
        OpexSheet.AddCustomName("Helicopter_Small_Weeks_Per_Year", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSmallHelicopter, "Usage", "Usage", QValueType.Double, iRow, 5, "weeks/yr");

        InsertYears(ref iRow);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Total helicopter trips per year";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Multiplies the trips per turbine by that year's turbine count from WF_TurbinesYearly,
		// rounded up through SpreadHelper.RoundUp. Example: 2 trips per turbine and 30 turbines
		// gives 60 trips.
		sPersonnel = "Helicopter_Small_Trips_Per_Turbine_Per_Year * "+
			SpreadHelper.RoundUp(string.Format("INDEX(WF_TurbinesYearly, 1, {0}${1})", _dataCol1s, _yearRow),0);

		// Without wind farms the yearly trips are a literal 0, so the cost below has no trips
		// either.
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], _noWindFarms > 0 ? sPersonnel : "0");
		OpexSheet.Cells[iRow, 6].StyleName="EdNo";
        OpexNode.CreateYearlyValue(OpexSheet, nodeSmallHelicopter, "Helicopter_Small_TotalTrips", "Total helicopter trips per year", QValueType.Double, iRow, 6, _fieldLife);
        OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        OpexSheet.AddCustomName("Helicopter_Small_Trips", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Total helicopter cost";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Here the single trip row is the row just above, referenced through the 1-based iRow.
		// Example: 3.8 h * 60 trips * 4000 = 912,000, plus 52*5000 for the standing charge, gives
		// 1,172,000, which is then scaled by the share and rounded.
		sFormula = SpreadHelper.Round(
			"(Helicopter_Small_Trip_Time*("+_dataCol1s+"$"+iRow.ToString()+")*Helicopter_Small_Rate_Per_Hour"+
			"+IF("+_dataCol1s+"$"+iRow.ToString()+"=0,0,Helicopter_Small_Weeks_per_Year*Helicopter_Small_Standing_Charge))"+
			"*ShareFactor_1/100", -3);

		// Helicopter_Small_Enabled gates the cost the same way Helicopter_Enabled does.
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(NOT(Helicopter_Small_Enabled),0," + sFormula + ")");
		OpexSheet.Cells[iRow, 6].StyleName="LcCur";
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
		OpexSheet.Cells[iRow, 5].StyleName="LcCur";

        sTotalRows = sTotalRows + "+" +_dataCol1s + "$" + (iRow+1).ToString();
        AddRowToFixedOpexCost(iRow);
				
			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;

			// Conversion from kg/m3 to the default density unit. Marine diesel rates are divided
			// by it to show per default unit, and the cost formulas multiply by it again.
			RalnoTo.Questor.Core.QUnit QMarineDiesel=RalnoTo.Questor.Core.CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Density).DefaultQUnit;
			double dMarineDieselConv=CoreUnitDatabase.Convert(QUnitCategoryID.Density, QUnitID.kgpm3, QMarineDiesel.ID, 1);
			OpexSheet.Cells[iRow, _colConversionn].Value=dMarineDieselConv;
            // The factor sits on the spacer row because its conversion cell is otherwise unused.
            OpexSheet.AddCustomName("Marine_Diesel_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				iRow = iRow + 1;

				// This block is estimated at 13 rows for the page count.
				int iPageSize=0;
				iPageSize=13;
				if( (iPage + iPageSize) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = iPageSize;
				}
				else
				{
					iPage = iPage + iPageSize;
				}

		OpexSheet.Cells[iRow, 1].Text="Personnel transport boat";
		ShowHeaderText(iRow);

		// The personnel transport boat starts unticked, so its total is 0 until a user enables it.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "FALSE");
		OpexSheet.Cells[iRow, 5].StyleName="EYesNoCheck";
        OpexSheet.AddCustomName("PersonnelTransportBoat_Enabled", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        var nodePersonnelTransportBoat = OpexNode.CreateValue(OpexSheet, nodeLogAndCons, "PersonnelTransportBoat", "Personnel transport boat", QValueType.Boolean, iRow, 5);

				//Conversion knot to kph
				QUnit PersonnelTransportBoatConversionSpeed = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VesselSpeed).DefaultQUnit;
				// 1 knot is 1.852 kph, so this cell holds that value.
				double dPersonnelTransportBoatSpeedConvKphKnot = CoreUnitDatabase.Convert(QUnitCategoryID.VesselSpeed, QUnitID.knt, QUnitID.kph, 1);
				
				// The factor goes on the header row's conversion cell, and the cursor then moves
				// so the next factor has a cell of its own.
				OpexSheet.Cells[iRow, _colConversionn].Value=dPersonnelTransportBoatSpeedConvKphKnot;
                OpexSheet.AddCustomName("Speed_ConversionKnotToKph", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
				iRow = iRow + 1;
		
				//Conversion personnell transport speed
				double dPersonnelTransportBoatSpeedConv = CoreUnitDatabase.Convert(QUnitCategoryID.VesselSpeed, QUnitID.knt, PersonnelTransportBoatConversionSpeed.ID, 1);
				
				// Factor from knots to the default vessel speed unit. The speed row multiplies the
				// knot input by it, and trip time divides it out again before applying the
				// knot-to-kph factor.
				OpexSheet.Cells[iRow, _colConversionn].Value=dPersonnelTransportBoatSpeedConv;
                OpexSheet.AddCustomName("PersonnelTransportBoatSpeed_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

			// AddOpexItem receives the node, the row, the key and label, the formula, the unit
			// text, the name to publish and the style, in that order.
			AddOpexItem(nodePersonnelTransportBoat, OpexSheet, iRow, "Speed", "Speed",
						"_PersonnelTransportBoat_Speed*PersonnelTransportBoatSpeed_Conversion",
						PersonnelTransportBoatConversionSpeed.Abbr,
						"PersonnelTransportBoat_Speed",
						"ESpeed2dp");
				iRow = iRow + 1;

			// The km source value is divided by Dist_To_Base_Conversion, the km-per-unit factor
			// published in the helicopter section.
			AddOpexItem(nodePersonnelTransportBoat, OpexSheet, iRow, "Distance", "Distance to base",
						"_Distance_To_Boat_Base/Dist_To_Base_Conversion",						
						QQDistance.Abbr,
						"PersonnelTransportBoat_Distance_to_base",
						"EdNo2dp");
				iRow = iRow + 1;

			// The distance is taken back to km, the speed back to knots and then to kph, the
			// result is doubled for the round trip, and 8 hours are added. Example: 50 km at 20
			// knots gives 2*50/(20*1.852)+8, about 10.70 hours.
			AddOpexItem(nodePersonnelTransportBoat, OpexSheet, iRow, "TripTime", "Trip time",
						"(2*(PersonnelTransportBoat_Distance_to_base*Dist_To_Base_Conversion)/(PersonnelTransportBoat_Speed/PersonnelTransportBoatSpeed_Conversion*Speed_ConversionKnotToKph))+8",
						"hr",
						"PersonnelTransportBoat_TripTime",
						"EdNo2dp");
				iRow = iRow + 1;

			AddOpexItem(nodePersonnelTransportBoat, OpexSheet, iRow, "Seats", "Seats",
						"_PersonnelTransportBoat_Seats",
						"",
						"PersonnelTransportBoat_Seats",
						"EdNo" );
				iRow = iRow + 1;

			// The day rate is charged per whole day of each trip in the total cost.
			AddOpexItem(nodePersonnelTransportBoat, OpexSheet, iRow, "DayRate", "Day rate",
						"_PersonnelTransportBoat_Rate",
						GetCurrencyPerUnit("day"),
						"PersonnelTransportBoat_Rate",
						"EdCur");
				iRow = iRow + 1;

			// Default mass-per-time unit and the size of 1 kg/s in it. MassPerTime_Conversion
			// scales the diesel consumption input.
			QUnit QPersonnelTransportBoatDiesel = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassPerTime).DefaultQUnit;
			double dPersonnelTransportBoatDiesel = CoreUnitDatabase.Convert(QUnitCategoryID.MassPerTime, QUnitID.kgps, QPersonnelTransportBoatDiesel.ID, 1);
				
			OpexSheet.Cells[iRow, _colConversionn].Value=dPersonnelTransportBoatDiesel;
            OpexSheet.AddCustomName("MassPerTime_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

			// Scales the consumption input by a speed term, with speed taken back to knots.
			// Example: 20 knots gives 0.005*400+0.005*20 = 2.1 times the converted consumption.
			string sPersonnelTransportBoatFuelQuantityFormula = "(_PersonnelTransportBoat_DieselConsumption*MassPerTime_Conversion)*(0.005*(PersonnelTransportBoat_Speed/PersonnelTransportBoatSpeed_Conversion)^2+0.005*(PersonnelTransportBoat_Speed/PersonnelTransportBoatSpeed_Conversion))";
			AddOpexItem(nodePersonnelTransportBoat, OpexSheet, iRow, "DieselFuelConsumption", "Marine diesel fuel consumption",
				sPersonnelTransportBoatFuelQuantityFormula,
				QPersonnelTransportBoatDiesel.Abbr,
				"PersonnelTransportBoat_FuelConsumption",
				"EdNo2dp");

				iRow = iRow + 1;

			// Same diesel rate expression the supply boat uses, published under a boat-specific
			// name.
			AddOpexItem(nodePersonnelTransportBoat, OpexSheet, iRow, "DieselRate", "Marine diesel rate",
						"Marine_Diesel_Rate/Marine_Diesel_Rate_Conversion",
						GetCurrencyPerUnit(QMarineDiesel.Abbr),
						"PersonnelTransportBoat_DieselRate",
						"EdNo2dp");
				iRow = iRow + 1;

			AddOpexItem(nodePersonnelTransportBoat, OpexSheet, iRow, "Usage", "Usage",
						"_PersonnelTransportBoat_WeeksPerYear",
						"weeks/yr",
						"PersonnelTransportBoat_Weeks_Per_year",						
						"EdNo" );

        InsertYears(ref iRow);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Number of personnel";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";
		// Adds topsides and offloading personnel, each counted only in years its unit is present.
		sPersonnel = "0";
		for(int jj=1; jj<=_noTopsides; jj=jj+1)
		{
			sPersonnel = sPersonnel + 
				"+INDEX(T_Personnel_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")"+
				"*IF(INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")>0,1,0)";
		}
		for(int jj=1; jj<=_noOffshoreLoadings; jj=jj+1)
		{
			sPersonnel = sPersonnel+"+INDEX(O_Personnel_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")"+
				"*IF(INDEX(O_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")>0,1,0)";
		}
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], sPersonnel);
        OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
        OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
		// Zero height, like the helicopter personnel rows; the trips row below reads this value.
		OpexSheet.Rows[iRow, iRow].Height =0f;

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Trips";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Starts at "0" so the presence test is valid with no units.
		sPersonnel = "0";
		for(int jj=1; jj<=_noTopsides; jj=jj+1)
		{
			sPersonnel = sPersonnel + "+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
		}
		for(int jj=1; jj<=_noOffshoreLoadings; jj=jj+1)
		{
			sPersonnel = sPersonnel + "+INDEX(O_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
		}
		// Gives 0 trips when no unit is present and 12 when there are no personnel; otherwise it
		// uses the same crew-change count as the helicopter with this boat's seats and weeks. The
		// outer round-up turns a fractional yearly count into whole trips. Example: 90 people, 30
		// seats, On1=On2=14 and 26 weeks gives 3*7/14*26 = 39.
		sPersonnel = SpreadHelper.RoundUp("IF(" + sPersonnel + "=0,0," +
			"IF(" + _dataCol1s + "$" + iRow + "=0,12," +
			SpreadHelper.RoundUp(_dataCol1s + "$" + iRow + "/MAX(6,PersonnelTransportBoat_Seats)", 0) +
			"*7/AVERAGE(On1,On2)*PersonnelTransportBoat_Weeks_Per_year))", 0);
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], sPersonnel);

		OpexSheet.Cells[iRow, 6].StyleName="EdNo";

		OpexNode.CreateYearlyValue(OpexSheet, nodePersonnelTransportBoat, "Trips", "Trips", QValueType.Double, iRow, 6, _fieldLife);
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        OpexSheet.AddCustomName("PersonnelTransportBoatTrips", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Total personnel transport boat cost";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// The yearly trip count from the row above.
		string totalTrips = _dataCol1s+"$"+iRow.ToString();
		// Trip time in whole days rounded up, so 10.7 hours bills as 1 day.
		var tripDuration = SpreadHelper.RoundUp("PersonnelTransportBoat_TripTime/24", 0);
		// Dividing and then multiplying by Marine_Diesel_Rate_Conversion returns consumption and
		// rate to the figures behind their displayed units before they are multiplied.
		string fuelCosts = tripDuration + "*24*(PersonnelTransportBoat_FuelConsumption/Marine_Diesel_Rate_Conversion) * (PersonnelTransportBoat_DieselRate*Marine_Diesel_Rate_Conversion)";
		string chargeRateCosts = tripDuration + "*PersonnelTransportBoat_Rate";
		// Cost is trips times the fuel and day-rate cost of one trip, scaled by ShareFactor_1
		// percent and rounded up to thousands. Example: 39 trips * (1 day * 8000 + fuel 2000) =
		// 390,000 before the share.
		string totalCosts= SpreadHelper.RoundUp("(" + totalTrips + "*(" + fuelCosts + "+" + chargeRateCosts + "))*(ShareFactor_1/100)", -3);

		// PersonnelTransportBoat_Enabled gates the yearly cost.
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(NOT(PersonnelTransportBoat_Enabled),0,"+ totalCosts+")");
		OpexSheet.Cells[iRow, 6].StyleName="LcCur";

		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
		OpexSheet.Cells[iRow, 5].StyleName="LcCur";

        sTotalRows = sTotalRows + "+" +_dataCol1s + "$" + (iRow+1).ToString();
        AddRowToFixedOpexCost(iRow);
				
			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;
			
			// Writes the same marine diesel factor again under the same name, so either cell holds
			// an equal value.
			OpexSheet.Cells[iRow, _colConversionn].Value=dMarineDieselConv;
            OpexSheet.AddCustomName("Marine_Diesel_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
			iRow = iRow + 1;

				// The crew transfer vessel block is estimated at 15 rows.
				iPageSize = 15;
				if( (iPage + iPageSize) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = iPageSize;
				}
				else
				{
					iPage = iPage + iPageSize;
				}

		OpexSheet.Cells[iRow, 1].Text="Crew transfer vessel";
		ShowHeaderText(iRow);
		// Ticked by default only when wind farms exist, like the small helicopter.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], _noWindFarms > 0 ? "TRUE" : "FALSE");
		OpexSheet.Cells[iRow, 5].StyleName="EYesNoCheck";
        OpexSheet.AddCustomName("CrewTransferVessel_Enabled", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        var nodeCrewTransferVessel = OpexNode.CreateValue(OpexSheet, nodeLogAndCons, "CrewTransferVessel", "Crew transfer vessel", QValueType.Boolean, iRow, 5);

				//Conversion knot to kph								 
				OpexSheet.Cells[iRow, _colConversionn].Value=dPersonnelTransportBoatSpeedConvKphKnot;
                // The knot-to-kph factor is written again under its existing name, with the same
                // value.
                OpexSheet.AddCustomName("Speed_ConversionKnotToKph", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
				iRow = iRow + 1;
				//Conversion for speed
				double crewTransferSpeedConv = CoreUnitDatabase.Convert(QUnitCategoryID.VesselSpeed, QUnitID.knt, PersonnelTransportBoatConversionSpeed.ID, 1);
				
				// The vessel's own knot-to-default factor. Its trip time divides the speed by this
				// factor, while its fuel formula's squared term divides by
				// PersonnelTransportBoatSpeed_Conversion.
				OpexSheet.Cells[iRow, _colConversionn].Value = crewTransferSpeedConv;
				// Style is set on the value cell before AddOpexItem fills that cell in.
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("CrewTransferVesselSpeed_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

			// The converted speed is rounded to 0 decimals by SpreadHelper.Round before it is
			// shown.
			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "Speed", "Speed",
						SpreadHelper.Round("_WF_Ctv_Speed*CrewTransferVesselSpeed_Conversion", 0),
						PersonnelTransportBoatConversionSpeed.Abbr,
						"CrewTransferVessel_Speed",
						"ESpeed2dp");
				iRow = iRow + 1;

		//Conversion km -> defined unit
		distanceToBase = _noWindFarms > 0 ? "_WF_Distance_To_Base" : "_Distance_To_Boat_Base";
		AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "Distance", "Distance to base",
					distanceToBase + "/Dist_To_Base_Conversion",
					QQDistance.Abbr,
					"CrewTransferVessel_Distance_to_base",
					"EdNo2dp");
		// Column 5 gets the same two-decimal style after AddOpexItem runs.
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";

				iRow = iRow + 1;

			// Same form as the boat's trip time. Example: 40 km at 25 knots gives 80/(25*1.852)+8,
			// about 9.73 hours.
			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "TripTime", "Trip time",
						"(2*(CrewTransferVessel_Distance_to_base*Dist_To_Base_Conversion)/(CrewTransferVessel_Speed/CrewTransferVesselSpeed_Conversion*Speed_ConversionKnotToKph))+8",
						"hr",
						"CrewTransferVessel_TripTime",
						"EdNo2dp");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
				iRow = iRow + 1;

			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "DayRate", "Day rate",
						"_WF_Ctv_Rate",
						GetCurrencyPerUnit("day"),
						"CrewTransferVessel_Rate",
						"EdCur");
		OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				iRow = iRow + 1;

			// The mass-per-time factor is written again under MassPerTime_Conversion for this
			// block, with the same value.
			OpexSheet.Cells[iRow, _colConversionn].Value=dPersonnelTransportBoatDiesel;
            OpexSheet.AddCustomName("MassPerTime_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
			// Same shape as the boat's consumption term, driven by the vessel speed.
			string fuelConsumption = "(_WF_Ctv_DieselConsumption*MassPerTime_Conversion)*(0.005*(CrewTransferVessel_Speed/PersonnelTransportBoatSpeed_Conversion)^2+0.005*(CrewTransferVessel_Speed/CrewTransferVesselSpeed_Conversion))";
			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "DieselFuelConsumption", "Marine diesel fuel consumption",
				fuelConsumption,
				QPersonnelTransportBoatDiesel.Abbr,
				"CrewTransferVessel_FuelConsumption",
				"EdNo2dp");
				iRow = iRow + 1;

			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "DieselRate", "Marine diesel rate",
						"Marine_Diesel_Rate / Marine_Diesel_Rate_Conversion",
						GetCurrencyPerUnit(QMarineDiesel.Abbr),
						"CrewTransferVessel_DieselRate",
						"EdNo2dp");
		OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
				iRow = iRow + 1;

			// Preventive trips per turbine, taken from the wind-farm source.
			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "PreventiveTripsPerTurbinePerYear", "Preventive trips / turbine / year",
						"_WF_Ctv_PrevTripsPerYr",
						string.Empty,
						"CrewTransferVessel_PrevTripsPerYear",
						"EdNo");
				iRow = iRow + 1;

			// Days per trip are the round-trip hours plus the in-field hours, over 24, rounded up;
			// distance and speed are taken back to km and kph, as in the trip time.
			// Example: 2*40/20 = 4 hours plus 10 in the field gives ROUNDUP(14/24)=1 day.
			var preventiveDurationPerTrip = SpreadHelper.RoundUp("((2 * CrewTransferVessel_Distance_to_base * Dist_To_Base_Conversion / (CrewTransferVessel_Speed / CrewTransferVesselSpeed_Conversion * Speed_ConversionKnotToKph)) + _WF_Ctv_DurInField)/24", 0);
			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "WF_PreventiveDurationPerTrip", "Preventive duration / trip",
						preventiveDurationPerTrip,
						"days",
						"CrewTransferVessel_PrevDurPerTrip",
						"EdNo");
				iRow = iRow + 1;

			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "CorrectiveTripsPerTurbinePerYear", "Corrective trips / turbine / year",
						"_WF_Ctv_CorrTripsPerYr",
						string.Empty,
						"CrewTransferVessel_CorrTripsPerYear",
						"EdNo");
				iRow = iRow + 1;

			// Passes the preventive day formula again, so the corrective days per trip always
			// equal the preventive ones.
			AddOpexItem(nodeCrewTransferVessel, OpexSheet, iRow, "WF_CorrectiveDurationPerTrip", "Corrective duration / trip",
						preventiveDurationPerTrip,
						"days",
						"CrewTransferVessel_CorrDurPerTrip",
						"EdNo");

        InsertYears(ref iRow);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Preventive trip vessel days";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Preventive trips per turbine times days per trip times that year's turbines, rounded up.
		// Example: 2 trips, 1 day and 30 turbines gives 60 vessel days.
		sPersonnel = "CrewTransferVessel_PrevTripsPerYear * CrewTransferVessel_PrevDurPerTrip * "+
			SpreadHelper.RoundUp(string.Format("INDEX(WF_TurbinesYearly, 1, {0}${1})", _dataCol1s, _yearRow),0);

		// Without wind farms the yearly vessel days are 0.
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], _noWindFarms > 0 ? sPersonnel : "0");
		OpexSheet.Cells[iRow, 6].StyleName="EdNo";
        OpexNode.CreateYearlyValue(OpexSheet, nodeCrewTransferVessel, "PreventiveTripVesselDays", "Preventive trip vessel days", QValueType.Double, iRow, 6, _fieldLife);
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        OpexSheet.AddCustomName("CrewTransferVessel_PrevTripDays", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Corrective trip vessel days";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Same product, using the corrective trips and days.
		sPersonnel = "CrewTransferVessel_CorrTripsPerYear * CrewTransferVessel_CorrDurPerTrip * "+
			SpreadHelper.RoundUp(string.Format("INDEX(WF_TurbinesYearly, 1, {0}${1})", _dataCol1s, _yearRow),0);

		SetSpreadFormula(OpexSheet.Cells[iRow, 6], _noWindFarms > 0 ? sPersonnel : "0");
		OpexSheet.Cells[iRow, 6].StyleName="EdNo";
        OpexNode.CreateYearlyValue(OpexSheet, nodeCrewTransferVessel, "CorrectiveTripVesselDays", "Corrective trip vessel days", QValueType.Double, iRow, 6, _fieldLife);
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        OpexSheet.AddCustomName("CrewTransferVessel_CorrTripDays", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Total crew transfer vessel cost";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// The two 1-based references are the corrective days row just above and the preventive
		// days row above it, so their sum is the total vessel days.
		totalTrips = _dataCol1s+"$"+iRow.ToString()+"+"+_dataCol1s+"$"+(iRow-1).ToString();
		fuelCosts = "CrewTransferVessel_TripTime * CrewTransferVessel_FuelConsumption * CrewTransferVessel_DieselRate";
		tripDuration = SpreadHelper.RoundUp("CrewTransferVessel_TripTime/24", 0);
		chargeRateCosts = "CrewTransferVessel_Rate";
		var periodicChargeRateCosts = "(" + tripDuration + " * " + chargeRateCosts + ")";
		var shareFactor = "(ShareFactor_1 / 100)";
		// Vessel days times the sum of trip fuel cost and the day rate for the trip time in whole
		// days, times the share, rounded up to thousands. Example: 120 days * (9.73 h * 0.5 * 800
		// + 1 * 3000) is about 827,000 before the share.
		totalCosts= SpreadHelper.RoundUp("(" + totalTrips + ") * (" + fuelCosts + "+" + periodicChargeRateCosts + ") * " + shareFactor, -3);

		SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(NOT(CrewTransferVessel_Enabled),0,"+ totalCosts + ")");
		OpexSheet.Cells[iRow, 6].StyleName="LcCur";

		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
		OpexSheet.Cells[iRow, 5].StyleName="LcCur";

        sTotalRows = sTotalRows + "+" +_dataCol1s + "$" + (iRow+1).ToString();
        AddRowToFixedOpexCost(iRow);
				
			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;
				iRow = iRow + 1;

				// Supply boat block estimated at 10 rows.
				if( (iPage + 10) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = 10;
				}
				else
				{
					iPage = iPage + 10;
				}

			OpexSheet.Cells[iRow, 1].Text="Supply boat";
			ShowHeaderText(iRow);

			// Plain group node; the supply boat has no enable flag, so its cost is always
			// computed.
			var nodeSupplyBoat=OpexNode.Create(nodeLogAndCons, "SupplyBoat", "Supply boat");

			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Speed";
		ShowHeaderText(iRow);

		// Default vessel speed unit and how many kph one of it is.
		QUnit QVesselSpeed=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VesselSpeed).DefaultQUnit;
		double dConv2=CoreUnitDatabase.Convert(QUnitCategoryID.VesselSpeed, QVesselSpeed.ID, QUnitID.kph, 1);
		OpexSheet.Cells[iRow, 4].Text=QVesselSpeed.Abbr;
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=dConv2;
        OpexSheet.AddCustomName("Supply_Boat_Speed_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

		// Shows the kph source speed in the default unit, as the helicopter speed does.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Supply_Boat_Speed/$"+_colConversions+"$"+(iRow+1).ToString());
		OpexSheet.Cells[iRow, 5].StyleName="ESpeed2dp";
        OpexSheet.AddCustomName("Supply_Boat_Speed", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSupplyBoat, "Speed", "Speed", QValueType.Double, iRow, 5, QVesselSpeed.Abbr);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Distance to supply base";
		ShowHeaderText(iRow);
      
		OpexSheet.Cells[iRow, 4].Text=QQDistance.Abbr;
		OpexSheet.Cells[iRow, 4].StyleName="unit";
		OpexSheet.Cells[iRow, _colConversionn].Value=dConvDistance;
        // Same distance factor and name as the helicopter distance row, written to this row too.
        OpexSheet.AddCustomName("Dist_To_Base_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);


		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Distance_to_boat_base/$"+_colConversions+"$"+(iRow+1).ToString());
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Distance_to_boat_base", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSupplyBoat, "Distance", "Distance to supply base", QValueType.Double, iRow, 5, QQDistance.Abbr);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Trip time";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="hr";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Distance back to km, speed back to kph, doubled, plus 8 hours. Example: 100 km at 20 kph
		// gives 2*100/20+8 = 18 hours.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "(2*Distance_to_boat_base*Dist_To_Base_Conversion/(Supply_Boat_Speed*Supply_Boat_Speed_Conversion))+8");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Supply_Boat_Trip_Time", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSupplyBoat, "TripTime", "Trip time", QValueType.Double, iRow, 5, "hr");
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Day rate";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/day\"");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Supply_Boat_Day_Rate");
		OpexSheet.Cells[iRow, 5].StyleName="EdCur";
        OpexSheet.AddCustomName("Supply_Boat_Day_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSupplyBoat, "DayRate", "Day rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit("day"));
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Marine diesel fuel consumption";
		ShowHeaderText(iRow);

		// Default mass flow unit and how many tonnes per day one of it is.
		QUnit QMassPerTime=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassFlowRate).DefaultQUnit;
		double dConv3=CoreUnitDatabase.Convert(QUnitCategoryID.MassFlowRate, QMassPerTime.ID, QUnitID.tpd, 1);

		OpexSheet.Cells[iRow, 4].Text=QMassPerTime.Abbr;
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=dConv3;
        OpexSheet.AddCustomName("Supply_Boat_Oil_Usage_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

		// Shows the tpd source consumption in the default unit.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Supply_Boat_Oil_Usage/$"+_colConversions+"$"+(iRow+1).ToString());
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Supply_Boat_Oil_Usage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSupplyBoat, "DieselCons", "Marine diesel fuel consumption", QValueType.Double, iRow, 5, QMassPerTime.Abbr);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Marine diesel rate";
		ShowHeaderText(iRow);
		// Unit text is Curr joined to "/" and the default density unit's abbreviation.
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/"+QMarineDiesel.Abbr+"\"");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Published as SSDiesel_Rate; the total cost multiplies it back by
		// Marine_Diesel_Rate_Conversion.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Marine_Diesel_Rate/Marine_Diesel_Rate_Conversion");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("SSDiesel_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSupplyBoat, "DieselRate", "Marine diesel rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(QMarineDiesel.Abbr));
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Usage";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="weeks/yr";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Supply_Boat_Weeks_per_Year");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo";
        OpexSheet.AddCustomName("Supply_Boat_Weeks_per_Year", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeSupplyBoat, "Usage", "Usage", QValueType.Double, iRow, 5, "weeks/yr");

		InsertYears(ref iRow);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Trips per week";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";
		// Takes the largest present-gated T_Supply_Boat_days value over the topsides, not their
		// sum.
		sPersonnel="MAX(0";
		string sTotalRows3=")";
		int jj1=20;
		for(int jj=1; jj<=_noTopsides; jj=jj+1)
		{
			// When the topside index reaches 20, 40 and so on, a nested MAX(0 opens and one more
			// closing bracket is queued. With 45 topsides the result is
			// MAX(0,t1..t19,MAX(0,t20..t39,MAX(0,t40..t45))), and a maximum of nested maxima
			// equals the overall maximum.
			if(jj.CompareTo(jj1)==0)
			{
				sPersonnel=sPersonnel+",MAX(0";
				sTotalRows3=sTotalRows3+")";
				jj1+=20;
			}
			sPersonnel = sPersonnel + ",INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*T_Supply_Boat_days_"+jj.ToString();
		}
		// Appends all queued closing brackets at once.
		sPersonnel=sPersonnel+sTotalRows3;
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], sPersonnel);
		OpexSheet.Cells[iRow, 6].StyleName="EdNo";
		OpexNode.CreateYearlyValue(OpexSheet, nodeSupplyBoat, "TripsPerWeek", "Trips per week", QValueType.Double, iRow, 6, _fieldLife);
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        OpexSheet.AddCustomName("Supply_Boat_TripsPerWeek", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Total supply boat cost";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Each year runs trips per week times weeks times trip days, charged at the day rate plus
		// the converted fuel use times the converted diesel rate, then scaled by the share and
		// rounded to thousands. Example: 2 * 40 * 18/24 = 60 days at 10,000 gives 600,000 before
		// fuel.
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("("+ _dataCol1s+"$"+iRow.ToString()+"*Supply_Boat_Weeks_per_Year"+
			"*Supply_Boat_Trip_Time/24*Supply_Boat_Day_Rate" +
			"+"+_dataCol1s+"$"+iRow.ToString()+"*Supply_Boat_Weeks_per_Year*Supply_Boat_Trip_Time/24*(Supply_Boat_Oil_Usage*Supply_Boat_Oil_Usage_Conversion)*(SSDiesel_Rate*Marine_Diesel_Rate_Conversion))"+
			"*ShareFactor_1/100", -3));

		OpexSheet.Cells[iRow, 6].StyleName="LcCur";

		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
		OpexSheet.Cells[iRow, 5].StyleName="LcCur";

        sTotalRows = sTotalRows + "+" +_dataCol1s + "$" + (iRow+1).ToString();
        AddRowToFixedOpexCost(iRow);
				
			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;
				iRow = iRow + 1;

				// Rescue and recovery block estimated at 8 rows.
				if( (iPage + 08) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = 8;
				}
				else
				{
					iPage = iPage + 8;
				}
			OpexSheet.Cells[iRow, 1].Text="Rescue and recovery boat";
			ShowHeaderText(iRow);

			var nodeRescueAndRecoveryBoat=OpexNode.Create(nodeLogAndCons, "RAndRBoat", "Rescue and recovery boat");

			iRow = iRow + 1;
		OpexSheet.Cells[iRow, 2].Text="Required";
		ShowHeaderText(iRow);

		// A YesNo combo cell published as Rescue_And_Recovery_Boat_Required; the Days formula
		// tests it for 0.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Rescue_And_Recovery_Boat_Required");
		OpexSheet.Cells[iRow, 5].StyleName="EYesNoCombo";
        OpexSheet.AddCustomName("Rescue_And_Recovery_Boat_Required", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateListValue(OpexSheet, nodeRescueAndRecoveryBoat, "Required", "Required", iRow, 5, OpexOptionLists.YesNo);

			iRow = iRow + 1;
		OpexSheet.Cells[iRow, 2].Text="Day rate";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/day\"");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Rescue_And_Recovery_Boat_Day_Rate");
		OpexSheet.Cells[iRow, 5].StyleName="EdCur";
        OpexSheet.AddCustomName("Rescue_And_Recovery_Boat_Day_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeRescueAndRecoveryBoat, "DayRate", "Day rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit("day"));
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Marine diesel fuel consumption";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text=QMassPerTime.Abbr;
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// The source consumption is converted with the supply boat's mass flow factor.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Rescue_And_Recovery_Boat_Oil_Usage/Supply_Boat_Oil_Usage_Conversion");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Rescue_And_Recovery_Boat_Oil_Usage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeRescueAndRecoveryBoat, "DieselCons", "Marine diesel fuel consumption", QValueType.Double, iRow, 5, QMassPerTime.Abbr);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Marine diesel rate";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text=GetCurrencyPerUnit(QMarineDiesel.Abbr);
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Marine_Diesel_Rate/Marine_Diesel_Rate_Conversion");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Rescue_And_Recovery_Boat_Diesel_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeRescueAndRecoveryBoat, "DieselRate", "Marine diesel rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(QMarineDiesel.Abbr));
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Usage";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="days/yr";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Usage is counted in days per year here, not weeks.
		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Rescue_and_Recovery_Boat_Days_per_Year");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo";
        OpexSheet.AddCustomName("Rescue_and_Recovery_Boat_Days_per_Year", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeRescueAndRecoveryBoat, "Usage", "Usage", QValueType.Double, iRow, 5, "days/yr");

		InsertYears(ref iRow);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Days";
		ShowHeaderText(iRow);
		OpexSheet.Cells[iRow, 4].Text="";
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Collects presence over both topsides and floaters.
		sPersonnel="";
		for(int jj=1; jj<=_noTopsides; jj=jj+1)
		{
			sPersonnel = sPersonnel + "+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
		}
		for(int jj=1; jj<=_noFloaters; jj=jj+1)
		{
			sPersonnel = sPersonnel + "+INDEX(F_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
		}
		// A year gets the days-per-year figure only when the Required cell equals 0 and at least
		// one topside or floater is present; every other case gives 0.
		sPersonnel="IF(Rescue_and_Recovery_Boat_Required=0,IF(0"+sPersonnel+">0,Rescue_and_Recovery_Boat_Days_per_Year,0),0)";
		SetSpreadFormula(OpexSheet.Cells[iRow, 6], sPersonnel);
		OpexSheet.Cells[iRow, 6].StyleName="EdNo";
        OpexNode.CreateYearlyValue(OpexSheet, nodeRescueAndRecoveryBoat, "Days", "Days", QValueType.Double, iRow, 6, _fieldLife);
		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        OpexSheet.AddCustomName("Rescue_and_Recovery_Boat_Days", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
				
			iRow = iRow + 1;

		OpexSheet.Cells[iRow, 2].Text="Total rescue and recovery boat cost";
		ShowHeaderText(iRow);
		SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
		OpexSheet.Cells[iRow, 4].StyleName="unit";

		// Days times the day rate plus the daily fuel cost, with both fuel values converted back.
		// Example: 365 days * (5000 + 2 * 600) = 2,263,000 before rounding to thousands. No share
		// factor is applied in this formula.
		var s_e=_dataCol1s + "$" + iRow.ToString() + "*(" +
		"Rescue_and_Recovery_Boat_Day_Rate" +
		"+(Rescue_And_Recovery_Boat_Oil_Usage*Supply_Boat_Oil_Usage_Conversion)*(Rescue_And_Recovery_Boat_Diesel_Rate*Marine_Diesel_Rate_Conversion))";

		SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(s_e, -3));
		OpexSheet.Cells[iRow, 6].StyleName="LcCur";

		OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

		SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
		OpexSheet.Cells[iRow, 5].StyleName="LcCur";

			sTotalRows = sTotalRows + "+" + _dataCol1s + "$" + (iRow+1).ToString();
			AddRowToFixedOpexCost(iRow);
				
			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;
				// The profile block is estimated at 5 rows.
				if( (iPage + 5) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = 5;
				}
				else
				{
					iPage = iPage + 5;
				}

			// This InsertYears call passes an extra 0 argument.
			InsertYears(ref iRow,0);

			// Default liquid day-rate unit and how many bopd one of it is.
			QUnit QDailyProduction=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VolumeFlowInDayRate).DefaultQUnit;
			double convO=CoreUnitDatabase.Convert(QUnitCategoryID.VolumeFlowInDayRate, QDailyProduction.ID, QUnitID.bopd, 1);

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text="Oil production";
				OpexSheet.Cells[iRow, 4].Text=QDailyProduction.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=convO;
        OpexSheet.AddCustomName("OilFlowConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				// Each year's column is written with a literal year index instead of being filled
				// right, because the INDEX column is a number, not a cell reference.
				for(int jj=1; jj<=_fieldLife; jj=jj+1)
				{
					SetSpreadFormula(OpexSheet.Cells[iRow, 6+jj-1], "INDEX(Oil_Production_Profile,1,"+jj.ToString()+")/OilFlowConversion");
					OpexSheet.Cells[iRow, 6+jj-1].StyleName="EdNo2dp";
				}
				OpexNode.CreateYearlyValue(OpexSheet, nodeLogAndCons, "OilProd", "Oil production", QValueType.Double, iRow, 6, _fieldLife, QDailyProduction.Abbr);
				// Saved so the chemical cost formulas can read this row.
				int iOilProdRow=iRow;
		// Published over columns 6 to _fieldLife+5.
		OpexSheet.AddCustomName("Visible_Oil_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);

			QUnit QDailyGasProduction=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VolumeFlowInDayRateGas).DefaultQUnit;
			// Gas uses its own day-rate category, with Mm3/d as the reference unit.
			double convG=CoreUnitDatabase.Convert(QUnitCategoryID.VolumeFlowInDayRateGas, QDailyGasProduction.ID, QUnitID.Mm3pd, 1);
				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text="Gas production";
				OpexSheet.Cells[iRow, 4].Text=QDailyGasProduction.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

       OpexSheet.Cells[iRow, _colConversionn].Value = convG;
       OpexSheet.AddCustomName("GasFlowConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

        for (int jj = 1; jj <= _fieldLife; jj = jj + 1)
				{
					SetSpreadFormula(OpexSheet.Cells[iRow, 6+jj-1], "INDEX(Gas_Production_Profile,1,"+jj.ToString()+")/GasFlowConversion");
					OpexSheet.Cells[iRow, 6+jj-1].StyleName="EdNo2dp";
				}
				OpexNode.CreateYearlyValue(OpexSheet, nodeLogAndCons, "GasProd", "Gas production", QValueType.Double, iRow, 6, _fieldLife, QDailyGasProduction.Abbr);
				int iGasProdRow=iRow;
		OpexSheet.AddCustomName("Visible_Gas_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);

			QUnit QDailyWaterProduction=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VolumeFlowInDayRate).DefaultQUnit;
			// Produced water uses the same category and bopd reference as oil.
			double convW=CoreUnitDatabase.Convert(QUnitCategoryID.VolumeFlowInDayRate, QDailyWaterProduction.ID, QUnitID.bopd, 1);
				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text="Water production";
				OpexSheet.Cells[iRow, 4].Text=QDailyWaterProduction.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=convW;
        OpexSheet.AddCustomName("WaterProdFlowConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				for(int jj=1; jj<=_fieldLife; jj=jj+1)
				{
					SetSpreadFormula(OpexSheet.Cells[iRow, 6+jj-1], "INDEX(Water_Production_Profile,1,"+jj.ToString()+")/WaterProdFlowConversion");
					OpexSheet.Cells[iRow, 6+jj-1].StyleName="EdNo2dp";
				}
				OpexNode.CreateYearlyValue(OpexSheet, nodeLogAndCons, "WaterProd", "Water production", QValueType.Double, iRow, 6, _fieldLife, QDailyWaterProduction.Abbr);
				int iWaterProdRow=iRow;
		OpexSheet.AddCustomName("Visible_Water_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
			
			QUnit QDailyInjection=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VolumeFlowInDayRate).DefaultQUnit;
			double convWI=CoreUnitDatabase.Convert(QUnitCategoryID.VolumeFlowInDayRate, QDailyInjection.ID, QUnitID.bopd, 1);
				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text="Water injection";
				OpexSheet.Cells[iRow, 4].Text=QDailyInjection.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=convWI;
        OpexSheet.AddCustomName("WaterFlowConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				for(int jj=1; jj<=_fieldLife; jj=jj+1)
				{
					// The injection profile is divided by 1000, multiplied by Onstream_Days and
					// then divided by the bopd factor.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6 + jj - 1], "INDEX(Water_Injection_Profile,1," + jj.ToString()+")/1000*Onstream_Days/WaterFlowConversion");
					OpexSheet.Cells[iRow, 6 + jj - 1].StyleName = "EdNo2dp";
				}
				OpexNode.CreateYearlyValue(OpexSheet, nodeLogAndCons, "WIProfile", "Water injection", QValueType.Double, iRow, 6, _fieldLife, QDailyInjection.Abbr);
				int iWaterInjectionRow=iRow;
		OpexSheet.AddCustomName("Visible_Water_Injection_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text="Water injection pressure index";
				for(int jj=1; jj<=_fieldLife; jj=jj+1)
				{
					// Unitless index copied year by year from WI_Pressure_Profile.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6+jj-1], string.Format("INDEX(WI_Pressure_Profile,1,{0})", jj));
					OpexSheet.Cells[iRow, 6+jj-1].StyleName="EdNo2dp";
				}
				OpexNode.CreateYearlyValue(OpexSheet, nodeLogAndCons, "WIPressureProfile", "Water injection pressure index", QValueType.Double, iRow, 6, _fieldLife, string.Empty);
				OpexSheet.AddCustomName("Visible_WI_Pressure_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);

			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;
				iRow = iRow + 1;
				// Fuel gas header block estimated at 10 rows.
				int iPageSize1=10;
				if( (iPage + iPageSize1) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = iPageSize1;
				}
				else
				{
					iPage = iPage + iPageSize1;
				}

			OpexSheet.Cells[iRow, 1].Text="Fuel gas";
			ShowHeaderText(iRow);
			var nodeFuelGas=OpexNode.Create(nodeLogAndCons, "FuelGas", "Fuel gas");

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Rate";
				ShowHeaderText(iRow);

			// Convert gives how many MJ/kg one default unit is, and the reciprocal gives default
			// units per MJ/kg.
			QUnit QFuelGas=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.EnergyPerMass).DefaultQUnit;
			double xvf=CoreUnitDatabase.Convert(QUnitCategoryID.EnergyPerMass, QFuelGas.ID, QUnitID.MJpkg, 1);
				xvf=1/xvf;

				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/"+QFuelGas.Abbr+"\"");
				OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf;
        OpexSheet.AddCustomName("Fuel_Gas_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				// Divides the source rate by that reciprocal factor held in this row.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Fuel_Gas_Rate/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Fuel_Gas_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeFuelGas, "Rate", "Rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(QFuelGas.Abbr));

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Onstream days";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text="days";
				OpexSheet.Cells[iRow, 4].StyleName="unit";
			
				// The shared Onstream_Days value is republished as FGOnstream_Days for the fuel
				// gas quantity and subsea formulas.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Onstream_Days");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo";
        OpexSheet.AddCustomName("FGOnstream_Days", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeFuelGas, "daysOn", "Onstream days", QValueType.Double, iRow, 5, "days");

        InsertYears(ref iRow);

			// xvf7 is kW per default electric unit, and xvf2 is MW per default heat unit.
			QUnit QElectric=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Electric).DefaultQUnit;
			double xvf7=CoreUnitDatabase.Convert(QUnitCategoryID.Electric, QElectric.ID, QUnitID.kW, 1);

			QUnit QHeatingMedium=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Heat).DefaultQUnit;
			double xvf2=CoreUnitDatabase.Convert(QUnitCategoryID.Heat, QHeatingMedium.ID, QUnitID.MW, 1);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Power requirements";
			
			var nodePowerRequirement = OpexNode.Create(nodeFuelGas, "PowerRequirements", "Power requirements");
				ShowHeaderText(iRow);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="General demand";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";

				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					// For each topside this adds its present flag times its general electrical
					// demand for the column's year.
					sPersonnel=sPersonnel+string.Format("+INDEX(T_Present_{0},1,{1}${2})*INDEX(T_General_Elec_Power_Reqd_{3},1,{4}${5})",jj,_dataCol1s,_yearRow,jj,_dataCol1s,_yearRow);
				}

		// The demand is kept in the source unit and divided by this row's factor to show in the
		// default electric unit.
		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());

				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodePowerRequirement, "GeneralDemand", "General demand", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("General_Demand", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
				// 1-based row of general demand, the first row of the total SUM.
				int iPureFuelGasPowerRequired=iRow+1;
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Compressor demand";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					sPersonnel=sPersonnel+string.Format("+INDEX(T_Present_{0},1,{1}${2})*INDEX(T_Compressor_Elec_Power_Reqd_{3},1,{4}${5})",jj,_dataCol1s,_yearRow,jj,_dataCol1s,_yearRow);
				}

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodePowerRequirement, "CompressorDemand", "Compressor demand", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("Compressor_Demand", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Water injection demand";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					// Water injection demand adds the electrical and VFD demands for each topside.
					sPersonnel=sPersonnel+string.Format("+INDEX(T_Present_{0},1,{1}${2})*(INDEX(T_WI_Elec_Power_Reqd_{3},1,{4}${5})+INDEX(T_WI_VFD_Power_Reqd_{6},1,{7}${8}))",jj,_dataCol1s,_yearRow,jj,_dataCol1s,_yearRow,jj,_dataCol1s,_yearRow);
				}

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodePowerRequirement, "WaterInjectionDemand", "Water injection demand", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("WaterInjection_Demand", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
	
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Oil export demand";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					sPersonnel=sPersonnel+string.Format("+INDEX(T_Present_{0},1,{1}${2})*INDEX(T_OilExp_Elec_Power_Reqd_{3},1,{4}${5})",jj,_dataCol1s,_yearRow,jj,_dataCol1s,_yearRow);
				}

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodePowerRequirement, "OilExportDemand", "Oil export demand", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("OilExport_Demand", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
				// 1-based row of oil export demand, the last row of the total SUM.
				int iWIDemandRow=iRow+1;
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Total electrical demand";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				// Relative SUM over the four demand rows, so each filled column totals its own
				// year.
				sPersonnel="SUM("+_dataCol1s+iPureFuelGasPowerRequired.ToString()+":"+_dataCol1s+iWIDemandRow.ToString()+")";

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], sPersonnel);
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodePowerRequirement, "TotalElectricalDemand", "Total electrical demand", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("TotalElectrical_Demand", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
				// 1-based row of the total demand, read by the supply rows below.
				int iTotalElecDemandRow=iRow+1;

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Power sources";
				var nodePowerSources = OpexNode.Create(nodeLogAndCons, "PowerSources", "Power sources");
				ShowHeaderText(iRow);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="    Renewables";
				var nodeRenewables = OpexNode.Create(nodePowerSources, "Renewables", "Renewables");
				ShowHeaderText(iRow);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Offshore wind farm offset";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

	
		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				// The 1-based iRow-2 is the total demand row three rows up, past the two header
				// rows.
				var totalDemand = string.Format("{0}${1}", _dataCol1s, iRow - 2);
				var preventiveMaintenanceCoveredByWindFarmOffset = "(T_TotalWindFarmOffset)/$"+_colConversions+"$"+(iRow+1).ToString();
				// The wind farm offset is capped at 95% of demand. Example: demand 10 and offset
				// 12 gives MIN(9.5,12) = 9.5.
				var limitToAvailableTotalDemand = "MIN(" + totalDemand + "*0.95, " + preventiveMaintenanceCoveredByWindFarmOffset + ")";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], limitToAvailableTotalDemand);
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeRenewables, "OffWindFarmOffset", "Offshore wind farm offset", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				// 1-based row of the wind farm offset.
				int windfarmsRow = iRow + 1;

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="    Offsite generation";
				var nodeOffsiteGeneration = OpexNode.Create(nodePowerSources, "OffsiteGeneration", "Offsite generation");
				ShowHeaderText(iRow);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Third party power";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Sums the power cable capacity over all topsides.
				var s_d="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					s_d = s_d + string.Format("+T_PowerCable_Outside_Design_{0}", jj);
				}

				// Gives 0 when there is no cable capacity; otherwise it takes the demand left
				// after wind, capped at the capacity and floored at 0. Example: demand 10, wind 4
				// and cable 8 give MIN(6,8) = 6.
				string limit43 = "IF((" + s_d + ")/" + "$" + _colConversions + "$" + (iRow + 1).ToString() + "=0,0,MAX(MIN(" + _dataCol1s + iTotalElecDemandRow + "-" +
					_dataCol1s + windfarmsRow + ",(" + s_d + ")/" + "$" + _colConversions + "$" + (iRow + 1).ToString() + "),0))";

				string limit432 = "(" + limit43 + ")";

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], limit432);
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeOffsiteGeneration, "ThirdPartyPower", "Third party power", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("Third_Party_Power", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
				// Despite its name, this holds the 1-based third party power row; gas turbine and
				// electricity quantity formulas read it.
				int onSiteGeneration = iRow + 1;

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="    Onsite generation";
				var nodeOnsiteGeneration = OpexNode.Create(nodePowerSources, "OnsiteGeneration", "Onsite generation");
				ShowHeaderText(iRow);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Gas turbine generation";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

		string s_e1="0";
				string s_e12="0";
				string s_e31="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					// s_e1 sums design power times (1+ratio), s_e12 sums design power, and s_e31
					// sums design power times ratio, all over the topsides.
					s_e1 = s_e1 + string.Format("+T_Electric_Power_Reqd_Design_{0}*(1+T_OtsgPower_Ratio_{1})", jj, jj);
					s_e12 = s_e12 + string.Format("+T_Electric_Power_Reqd_Design_{0}", jj);
					s_e31 = s_e31 + string.Format("+T_Electric_Power_Reqd_Design_{0}*T_OtsgPower_Ratio_{1}", jj, jj);
				}

				var conversionCell = "$" + _colConversions + "$" + (iRow + 1).ToString();
				// Demand left after wind and third party power, floored at 0, then multiplied back
				// to kW to compare with the design sums.
				var remainingDemand = "MAX(" + _dataCol1s + iTotalElecDemandRow + "-" + _dataCol1s + windfarmsRow + "-" + _dataCol1s + onSiteGeneration + ",0)*" + conversionCell;
				// When the remaining demand exceeds design capacity plus recovery, the turbines
				// run at design power. Otherwise the remaining demand is split so that turbine
				// output plus steam share equals it. Example: design 10,000 kW, ratio 0.2 and
				// remaining 6000 kW give 6000/1.2 = 5000 kW. The result is then divided back to
				// the default unit.
				var piecewiseStatement= "(IF((" + remainingDemand + ")>(" + s_e1 + "),(" + s_e12 + "),(" + remainingDemand + ")/(1+IF(AND(OtsgRecovery_Selected,(" + s_e12 + ")>0),((" + s_e31 + ")/(" + s_e12 + ")),0))))/" + conversionCell;
				string s_e32 = "(" + piecewiseStatement + ")";

		OpexSheet.Cells[iRow, _colConversionn].Value = xvf7;

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], s_e32);
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeOnsiteGeneration, "GasTurbineGeneration", "Gas turbine generation", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("GasTurbine_Generation", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
				// 1-based gas turbine row, read by the steam, supply and electrical load rows.
				int iSSProfileRow=iRow+1;
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Steam turbine generation";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Defaults to TRUE and is published as OtsgRecovery_Selected, which both the gas
				// and steam turbine formulas test.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "TRUE");
				OpexSheet.Cells[iRow, 5].StyleName="EYesNoCheck";
        OpexSheet.AddCustomName("OtsgRecovery_Selected", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeOnsiteGeneration, "SteamTurbineGenerationAvailableSelected", "Steam turbine generation available selected", QValueType.Boolean, iRow, 5);

				var s_f = "0";
				var s_f2 = "0";
				var s_f3="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					s_f = s_f + string.Format("+T_Electric_Power_Reqd_Design_{0}", jj);
					s_f2 = s_f2 + string.Format("+T_Electric_Power_Reqd_Design_{0}*T_OtsgPower_Ratio_{1}", jj, jj);
				}

		// Steam output is gas turbine output times the design-weighted ratio, only while the flag
		// is set and design power is positive. Continuing the example, 5000 * 0.2 = 1000, so gas
		// plus steam covers the 6000 kW.
		s_f3 = "(" + s_f3 + string.Format("+IF(AND(OtsgRecovery_Selected,({0})>0),({1}{2}*({3})/({0}))))", s_f, _dataCol1s, iSSProfileRow, s_f2);

				OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;

				var s_f31 = "(" + s_f3 + ")";

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], s_f31);
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexNode.CreateYearlyValue(OpexSheet, nodeOnsiteGeneration, "SteamTurbineGeneration", "Steam turbine generation", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				// 1-based steam turbine row.
				int cableChanrac=iRow+1;
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Total electric supply";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				// Adds wind, third party, gas turbine and steam rows for each year.
				string s_g="SUM("+_dataCol1s+windfarmsRow.ToString()+","+_dataCol1s+onSiteGeneration.ToString()+","+_dataCol1s+iSSProfileRow.ToString()+","+_dataCol1s+cableChanrac.ToString()+")";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], s_g);
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeOnsiteGeneration, "TotalElectricalSupply", "Total electrical supply", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Fuel gas generation";
				var nodeFuelGenerationGeneration = OpexNode.Create(nodeFuelGas, "FuelGasGeneration", "Fuel gas generation");
				ShowHeaderText(iRow);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Electrical load";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
        // Electrical load is the gas turbine row, with a relative reference so each filled column
        // reads its own year.
        string electricalLoadProfile = $"{_dataCol1s}{iSSProfileRow}";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], electricalLoadProfile);
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFuelGenerationGeneration, "ElectLoad", "Electrical load", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Compressor load";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					// Unlike the demand rows above, the compressor load reads
					// T_Compressor_Power_Reqd_ rather than the electrical figure.
					sPersonnel=sPersonnel+"+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*INDEX(T_Compressor_Power_Reqd_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
				}

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFuelGenerationGeneration, "CompLoad", "Compressor load", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Water injection load";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					sPersonnel=sPersonnel+"+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*INDEX(T_WI_Power_Reqd_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
				}

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFuelGenerationGeneration, "WILoad", "Water injection load", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Oil export load";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj = 1; jj <= _noTopsides; jj = jj + 1)
				{
					sPersonnel = sPersonnel + "+INDEX(T_Present_" + jj.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")*INDEX(T_OilExp_Power_Reqd_" + jj.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")";
				}

		OpexSheet.Cells[iRow, _colConversionn].Value=xvf7;
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFuelGenerationGeneration, "OilExpLoad", "Oil export load", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Subsea intermittent load";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QElectric.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj=1; jj<=_noSubseas; jj=jj+1)
				{
					// Sums each subsea unit's intermittent power while it is present.
					sPersonnel = sPersonnel + string.Format("+INDEX(S_Present_{0},1,{1}${2})*S_IntermittentPower_{3}", jj, _dataCol1s, _yearRow, jj);
				}

		OpexSheet.Cells[iRow, _colConversionn].Value = xvf7;
				// FormattableString.Invariant writes numbers with a period decimal point
				// regardless of the machine culture.
				var sFormula2 = FormattableString.Invariant($"({sPersonnel})/${_colConversions}${iRow + 1}");
				var sFormula3 = FormattableString.Invariant($"({sFormula2})*{8.333333333333334}/FGOnstream_Days");
				// The load is used only in years whose year value is odd and when onstream days
				// are positive; otherwise the year gives 0, which also prevents division by zero
				// days.
				var sFormula4 = FormattableString.Invariant($"IF(AND(MOD({_dataCol1s}${_yearRow},{2})=1,FGOnstream_Days>0),{sFormula3},0)");
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula4);

				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFuelGenerationGeneration, "SubseaIntLoad", "Subsea intermittent load", QValueType.Double, iRow, 6, _fieldLife, QElectric.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 3].Text="Quantity";
				OpexSheet.Cells[iRow, 4].Text=QFuelGas.Abbr+"/yr";
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// The 1-based iRow-4 to iRow range covers the five load rows above, and $conv$iRow
				// is the subsea row's kW factor, which every load row shares. The sum is scaled by
				// _f_521, the hours and days, the rate conversion, 1/1000 and 1/_DesignFactor.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6],
					"(SUM("+_dataCol1s+(iRow-4).ToString()+":"+_dataCol1s+iRow.ToString()+")*"+"$"+_colConversions+"$"+(iRow).ToString()+")*_f_521*24*FGOnstream_Days"+
					"*Fuel_Gas_Rate_Conversion/1000/_DesignFactor*1.02"); // Gas Startup Volume: Considered +2% volume for Start-up fuel gas

		OpexSheet.Cells[iRow, 6].StyleName="EdNo";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexNode.CreateYearlyValue(OpexSheet, nodeFuelGenerationGeneration, "FuelGasQuantity", "Quantity", QValueType.Double, iRow, 6, _fieldLife, QFuelGas.Abbr+"/yr");

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Heating requirements";
				var nodeHeatingRequiements = OpexNode.Create(nodeFuelGas, "HeatingRequirements", "Heating requirements");
				ShowHeaderText(iRow);
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 3].Text="Heating medium demand";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QHeatingMedium.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					sPersonnel=sPersonnel+"+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*INDEX(T_HeatingMedium_Reqd_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
				}
		// Heat rows use the MW factor instead of the kW one.
		OpexSheet.Cells[iRow, _colConversionn].Value=xvf2;

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexNode.CreateYearlyValue(OpexSheet, nodeHeatingRequiements, "HeatingMediumDemand", "Heating medium demand", QValueType.Double, iRow, 6, _fieldLife, QHeatingMedium.Abbr);
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 3].Text="Recovered heat available";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QHeatingMedium.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				sPersonnel="0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					sPersonnel=sPersonnel+string.Format("+INDEX(T_Present_{0},1,{1}${2})*INDEX(T_HeatRecovered_{3},1,{4}${5})",jj,_dataCol1s,_yearRow,jj,_dataCol1s,_yearRow);
				}
		OpexSheet.Cells[iRow, _colConversionn].Value=xvf2;
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+sPersonnel+")/$"+_colConversions+"$"+(iRow+1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexNode.CreateYearlyValue(OpexSheet, nodeHeatingRequiements, "RecoveredHeatAvailable", "Recovered heat available", QValueType.Double, iRow, 6, _fieldLife, QHeatingMedium.Abbr);
				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 3].Text="Quantity";
				OpexSheet.Cells[iRow, 4].Text=QFuelGas.Abbr+"/yr";
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Demand minus recovered heat, each converted back to MW, floored at 0, then
				// scaled like the power quantity but with _f_523 and _AdditionalFuelGasFactor.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6],
					"("+
					"MAX("+_dataCol1s+(iRow-1).ToString()+"*"+"$"+_colConversions+"$"+(iRow-1).ToString()+"-"+_dataCol1s+(iRow).ToString()+"*"+"$"+_colConversions+"$"+(iRow).ToString()+",0)"+
					")"+
					"*_f_523*24*FGOnstream_Days"+
					"*Fuel_Gas_Rate_Conversion/1000/_DesignFactor"+
					"*"+_AdditionalFuelGasFactor+"");

		OpexSheet.Cells[iRow, 6].StyleName="EdNo";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexNode.CreateYearlyValue(OpexSheet, nodeHeatingRequiements, "HeatingRequirementsQuantity", "Quantity", QValueType.Double, iRow, 6, _fieldLife, QFuelGas.Abbr+"/yr");

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Total";
				ShowHeaderText(iRow);

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text="Quantity";
				OpexSheet.Cells[iRow, 4].Text=QFuelGas.Abbr+"/yr";
				OpexSheet.Cells[iRow, 4].StyleName="unit";
      // Sum up fuel gas quantity from power requirements and heating requirements
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s+(iRow-5).ToString()+"+"+_dataCol1s+(iRow-1).ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				// Published as FuelGas_Profile and subtracted from the gas available for
				// production flaring.
				OpexSheet.AddCustomName("FuelGas_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
				OpexNode.CreateYearlyValue(OpexSheet, nodeFuelGas, "Quantity", "Quantity", QValueType.Double, iRow, 6, _fieldLife, QFuelGas.Abbr+"/yr");

		// Stores the 0-based row of the combined fuel gas quantity in a field.
		_rowOwnFuelGasQuantity = iRow;

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Total fuel gas cost";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// The row above is the quantity; the cost is quantity times Fuel_Gas_Rate, rounded
				// to thousands.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s+iRow.ToString()+"*Fuel_Gas_Rate", -3));
				OpexSheet.Cells[iRow, 6].StyleName="LcCur";

				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
				OpexSheet.Cells[iRow, 5].StyleName="LcCur";

				sTotalRows=sTotalRows+"+"+_dataCol1s+"$"+(iRow+1).ToString();
				// Fuel gas counts as variable opex, unlike the transport items above.
				AddRowToVariableOpexCost(iRow);
				
			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;
				iRow = iRow + 1;
				// Flare block estimated at 22 rows.
				int iPageSize3=22;
				if( (iPage + iPageSize3) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = iPageSize3;
				}
				else
				{
					iPage = iPage + iPageSize3;
				}

			OpexSheet.Cells[iRow, 1].Text="Flare gas";
			ShowHeaderText(iRow);
			var nodeFlareGas = OpexNode.Create(nodeLogAndCons, "FlareGas", "Flare gas");

			InsertYears(ref iRow);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Operational flaring";
				var nodeFlareGasOperation = OpexNode.Create(nodeFlareGas, "FlareGasOperational", "Operational flaring");
				ShowHeaderText(iRow);
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 3].Text="First year";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text="%";
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Three percent of gas is flared in the first year when T_AnyFlare holds,
				// otherwise 0.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "IF(T_AnyFlare,3,0)");
		OpexSheet.AddCustomName("OpFlareYrOne", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 5].StyleName="EdNo1dp";
        OpexNode.CreateValue(OpexSheet, nodeFlareGasOperation, "FirstYear", "First year", QValueType.Double, iRow, 5, "%");

				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 3].Text="Remaining years";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text="%";
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// With any flare the later years flare 1%, or 1.5% when a test separator also
				// exists.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "IF(T_AnyFlare,1,0)+IF(AND(T_AnyFlare,T_AnyTestSep),0.5,0)");
		OpexSheet.AddCustomName("OpFlareYrOther", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 5].StyleName="EdNo1dp";
        OpexNode.CreateValue(OpexSheet, nodeFlareGasOperation, "RemainingYears", "Remaining years", QValueType.Double, iRow, 5, "%");

		QUnit QFlow=QFuelGas;
				// Per-MJ/kg factor for the flare quantity.
				double fv=CoreUnitDatabase.Convert(QUnitCategoryID.EnergyPerMass, QUnitID.MJpkg, QFlow.ID, 1);

		OpexSheet.Cells[iRow, _colConversionn].Value=fv;
        OpexSheet.AddCustomName("Flare_Gas_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				iRow = iRow + 1;

				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text="Quantity";
				OpexSheet.Cells[iRow, 4].Text=QFlow.Abbr+"/yr";
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Year 1 uses the first-year percentage and later years the other one. Example: 2
				// in the profile gives 2*1e6*3/100 = 60,000 before the factor.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6],
					string.Format("INDEX(Gas_Production_Profile,1,{0}${1})*1000*1000*if({2}${3}=1,"+
					"OpFlareYrOne"+
					",OpFlareYrOther)/100*Flare_Gas_Rate_Conversion",
						_dataCol1s, _yearRow, _dataCol1s, _yearRow));
				OpexSheet.Cells[iRow, 6].StyleName="EdNo";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("OpFlareGas_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
				OpexNode.CreateYearlyValue(OpexSheet, nodeFlareGasOperation, "Quantity", "Quantity", QValueType.Double, iRow, 6, _fieldLife, QFlow.Abbr+"/yr");

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Production flaring";
				var nodeFlareGasProduction = OpexNode.Create(nodeFlareGas, "FlareGasProduction", "Production flaring");
				ShowHeaderText(iRow);
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 3].Text="Flaring";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text="%";
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Production flaring defaults to 0%, which makes its quantity 0 until the value is
				// edited.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
		OpexSheet.AddCustomName("ProdFlare", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 5].StyleName="EdNo1dp";
        OpexNode.CreateValue(OpexSheet, nodeFlareGasProduction, "Flaring", "Flaring", QValueType.Double, iRow, 5, "%");

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text="Quantity";
				OpexSheet.Cells[iRow, 4].Text=QFlow.Abbr+"/yr";
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				
				// Sales gas share of production minus operational flare minus fuel gas, times
				// ProdFlare percent, floored at 0. Example: 100,000 - 20,000 - 30,000 = 50,000,
				// and at 10% that is 5000.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6],
				string.Format("MAX((INDEX(Gas_Production_Profile,1,{0}${1})*1000*1000*Flare_Gas_Rate_Conversion*SalesGasPct/100", _dataCol1s, _yearRow) +
					string.Format("-INDEX(OpFlareGas_Profile,1,{0}${1})", _dataCol1s, _yearRow) +
					string.Format("-INDEX(FuelGas_Profile,1,{0}${1}))*ProdFlare/100,0)", _dataCol1s, _yearRow));
				OpexSheet.Cells[iRow, 6].StyleName="EdNo";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("ProdFlareGas_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
				OpexNode.CreateYearlyValue(OpexSheet, nodeFlareGasProduction, "Quantity", "Quantity", QValueType.Double, iRow, 6, _fieldLife, QFlow.Abbr+"/yr");

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Total";
				ShowHeaderText(iRow);

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text="Quantity";
				OpexSheet.Cells[iRow, 4].Text=QFlow.Abbr+"/yr";
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Operational plus production flaring for each year.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], string.Format("INDEX(OpFlareGas_Profile,1,{0}${1})+INDEX(ProdFlareGas_Profile,1,{2}${3})", _dataCol1s, _yearRow, _dataCol1s, _yearRow));
				OpexSheet.Cells[iRow, 6].StyleName="EdNo";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("FlareGas_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);
				OpexNode.CreateYearlyValue(OpexSheet, nodeFlareGas, "Quantity", "Quantity", QValueType.Double, iRow, 6, _fieldLife, QFlow.Abbr+"/yr");

				// Stores the 0-based row of the total flare quantity in a field.
				_rowFlareGasQuantity = iRow;
				iRow = iRow + 1;

				OpexSheet.Rows[iRow].Height =7;
				iRow = iRow + 1;
				// Electricity block estimated at 8 rows.
				int iPageSize4=08;

				if( (iPage + iPageSize4) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = iPageSize4;
				}
				else
				{
					iPage = iPage + iPageSize4;
				}

			OpexSheet.Cells[iRow, 1].Text="Electricity";
			ShowHeaderText(iRow);
			var nodeElectricity = OpexNode.Create(nodeLogAndCons, "Electricity", "Electricity");

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text="Rate";
				// The MWh unit only labels the yearly nodes; the display uses the category's
				// default unit.
				QUnit QElectricity=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.CostPerSteamCongenerationPower).GetQUnit(QUnitID.Mwh);
			QUnit QElectricityNew=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.CostPerSteamCongenerationPower).DefaultQUnit;
				OpexSheet.Cells[iRow, 4].Text=GetCurrencyPerUnit(QElectricityNew.Abbr);
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// The rate comes from the cost reader in the default unit and is written as an
				// invariant-culture number formula.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(DataItem.COST_ELECTRICITY,QElectricityNew.ID).ToString(CultureInfo.InvariantCulture));
				OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("Electricity_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeElectricity, "Rate", "Rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(QElectricityNew.Abbr));

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text="Unit cost";
				OpexSheet.Cells[iRow, 4].Text=GetCurrencyPerUnit(QElectricityNew.Abbr);
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Repeats the rate in every year so the cost row can multiply column by column.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Electricity_Rate");
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";

				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("Electricity_UnitCost", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
				OpexNode.CreateYearlyValue(OpexSheet, nodeElectricity, "UnitCost", "Unit cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrencyPerUnit(QElectricityNew.Abbr));

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text="Quantity";
				OpexSheet.Cells[iRow, 4].Text=QElectricityNew.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

		QUnit QElectricity2=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.CostPerSteamCongenerationPower).DefaultQUnit;
				double dConv5=CoreUnitDatabase.Convert(QUnitCategoryID.CostPerSteamCongenerationPower, QUnitID.Mwh, QElectricity2.ID, 1);

		OpexSheet.Cells[iRow, _colConversionn].Value=dConv5;

				// The third party power row is multiplied by that row's kW factor and this row's
				// factor, then by DSOnstream_Days and 24 hours. DSOnstream_Days is the name the
				// diesel block publishes.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6],  string.Format("({0}{1}*${2}{1}*${2}{3}*DSOnstream_Days*24)", _dataCol1s, onSiteGeneration, _colConversions, iRow + 1));
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";

				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("Electricity_Quantity", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
				OpexNode.CreateYearlyValue(OpexSheet, nodeElectricity, "ElectricityQuantity", "Quantity", QValueType.Double, iRow, 6, _fieldLife, QElectricity.Abbr+"/yr");

				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text="Cost";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Quantity in the row above times unit cost in the same column, rounded to whole
				// units.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(string.Format("{0}{1}*{2}{3}", _dataCol1s, iRow, _dataCol1s, iRow - 1), 0));
				OpexSheet.Cells[iRow, 6].StyleName="LcCur";

				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("Electricity_Cost", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
				OpexNode.CreateYearlyValue(OpexSheet, nodeElectricity, "ElectricityCost", "Cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrencyPerUnit(QElectricity.Abbr));

				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
				OpexSheet.Cells[iRow, 5].StyleName="LcCur";

				// The electricity cost joins the grand total but is not registered as fixed or
				// variable opex.
				sTotalRows=sTotalRows+"+"+_dataCol1s+"$"+(iRow+1).ToString();
				
			iRow = iRow + 1;

			OpexSheet.Rows[iRow].Height =7;
				iRow = iRow + 1;
				int iPageSize5=8;
				if( (iPage + iPageSize5) > _PageSize )
				{
					OpexSheet.Cells[iRow, 2].Tag =1;
					iPage = iPageSize5;
				}
				else
				{
					iPage = iPage + iPageSize5;
				}

			OpexSheet.Cells[iRow, 1].Text="Diesel";
			ShowHeaderText(iRow);
			var nodeDiesel = OpexNode.Create(nodeLogAndCons, "Diesel", "Diesel");

			QUnit Q_Diesel_DensityOilStandard=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Density).DefaultQUnit;
			// Size of 1 kg/m3 in the default density unit; diesel rates and costs use it like the
			// marine diesel factor.
			double Xvf61=CoreUnitDatabase.Convert(QUnitCategoryID.Density, QUnitID.kgpm3, Q_Diesel_DensityOilStandard.ID, 1);

		OpexSheet.Cells[iRow, _colConversionn].Value=Xvf61;
        OpexSheet.AddCustomName("Diesel_Fuel_Oil_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Rate";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/"+Q_Diesel_DensityOilStandard.Abbr+"\"");
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Diesel_Fuel_Oil_Rate/Diesel_Fuel_Oil_Rate_Conversion");
				OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
        OpexSheet.AddCustomName("DSFuel_Oil_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeDiesel, "Rate", "Rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(Q_Diesel_DensityOilStandard.Abbr));

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Onstream days";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text="days";
				OpexSheet.Cells[iRow, 4].StyleName="unit";
			
				// Published as DSOnstream_Days, which the topsides consumption and electricity
				// quantity read.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Onstream_Days");
		OpexSheet.Cells[iRow, 5].StyleName="EdNo";
        OpexSheet.AddCustomName("DSOnstream_Days", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
        OpexNode.CreateValue(OpexSheet, nodeDiesel, "DaysOn", "Onstream days", QValueType.Double, iRow, 5, "days");

        InsertYears(ref iRow);

			QUnit QDSDensity21=CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Density).DefaultQUnit;
			// Size of one default density unit in kg/m3; the consumption rows divide by it.
			double Xv21=CoreUnitDatabase.Convert(QUnitCategoryID.Density, QDSDensity21.ID, QUnitID.kgpm3, 1);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Topsides consumption";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QDSDensity21.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// Each string opens with "(0" so it can be summed and closed with a bracket.
				var s_w="(0";
				var s_w2="(0";
				var s_w3="(0";
				for(int jj=1; jj<=_noTopsides; jj=jj+1)
				{
					s_w=s_w+"+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*T_EmergencyPower_"+jj.ToString();
					s_w2=s_w2+"+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*IF(T_QuartersPresent_"+jj.ToString()+",1,0)";
					s_w3=s_w3+"+INDEX(T_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*T_MechHandlingWt_"+jj.ToString();
				}

		// Combines three terms: emergency power times the off-stream hours through the given
		// constants, plus 14 per quarters flag, plus half of the mechanical handling weight.
		var s_h1=s_w+")*1000*(365-DSOnstream_Days+1.5)*24/(3.6*1000/0.85)+"+s_w2+")*14+"+s_w3+")*0.5";

		OpexSheet.Cells[iRow, _colConversionn].Value=Xv21;
				OpexSheet.AddCustomName("ConversionFactorDW", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+s_h1+")/ConversionFactorDW");
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeDiesel, "Topsides", "Topsides consumption", QValueType.Double, iRow, 6, _fieldLife, QDSDensity21.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Floaters consumption";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QDSDensity21.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				s_w="(0";
				for(int jj=1; jj<=_noFloaters; jj=jj+1)
				{
					s_w=s_w+"+INDEX(F_Present_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")*INDEX(F_Power_Requirement_"+jj.ToString()+",1,"+_dataCol1s+"$"+_yearRow.ToString()+")";
				}
				// Floater power sums are divided by 11.7, then multiplied by 0.25 and by the hours
				// in a year.
				s_w=s_w+")/11.7*0.25*24*365";

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "("+s_w+")/ConversionFactorDW");
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeDiesel, "Floaters", "Floaters consumption", QValueType.Double, iRow, 6, _fieldLife, QDSDensity21.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Diesel profile";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text=QDSDensity21.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				
				// 1-based references to the topsides row two up and the floaters row above.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s+"$"+(iRow-1).ToString()+"+"+_dataCol1s+"$"+iRow.ToString());
				OpexSheet.Cells[iRow, 6].StyleName="EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeDiesel, "DieselProfile", "Diesel profile", QValueType.Double, iRow, 6, _fieldLife, QDSDensity21.Abbr);
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				OpexSheet.AddCustomName("DieselFuel_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString(), 0, 0);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 2].Text="Total diesel cost";
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName="unit";

				// The profile is converted back, then multiplied by the diesel rate converted
				// back, and rounded to thousands.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("((" + _dataCol1s + "$" + iRow.ToString() + ")*ConversionFactorDW)" +
					"*(DSFuel_Oil_Rate*Diesel_Fuel_Oil_Rate_Conversion)", -3));

				OpexSheet.Cells[iRow, 6].StyleName="LcCur";

				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
				OpexSheet.Cells[iRow, 5].StyleName="LcCur";

				sTotalRows=sTotalRows+"+"+_dataCol1s+"$"+(iRow+1).ToString();
				AddRowToVariableOpexCost(iRow);
			
				iRow = iRow + 1;
				OpexSheet.Rows[iRow].Height =7;
			// Only when user-defined components exist; the returned row is taken as their total
			// row for the grand total.
			if (_noUserdefinedcomponents > 0)
			{
				iRow = iRow + 1;
				OpexSheet.Rows[iRow].Height = 7;
				iRow = LogisticsAndConsumablesUDC(OpexSheet, iRow, nodeLogAndCons);
				sTotalRows = sTotalRows + "+" + _dataCol1s + "$" + (iRow+1).ToString();
				iRow = iRow + 1;
			}

			// Chemicals always start a new page, and the count restarts at 5.
			OpexSheet.Cells[iRow, 2].Tag = 1;
			iPage = 5;
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text="Chemicals";
			var nodeChemicalInjections = OpexNode.Create(nodeLogAndCons, "Chemicals", "Chemicals");

			InsertYears(ref iRow);

			var qDosageRate = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VolumePerVolume);
			QUnit dosageRateFromQuestor=qDosageRate.DefaultQUnit;
			// Default dosage unit expressed in l/m3.
			double convFromPpm=qDosageRate.Convert(dosageRateFromQuestor.ID, QUnitID.l_per_m3, 1);

				OpexSheet.Cells[iRow, _colConversionn].Value=convFromPpm;
				OpexSheet.AddCustomName("ChemicalDosageRateConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

			var qTankVolume = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Volume);
			QUnit tankVolumeInEsklip = qTankVolume.DefaultQUnit;
			string tankVolumeInEsklipAbbreviation = tankVolumeInEsklip.Abbr;
			double tankVolumeConvFromBBl = qTankVolume.Convert(tankVolumeInEsklip.ID, QUnitID.bbl, 1);

				// Goes on the next row, since this row's conversion cell already holds the dosage
				// factor.
				OpexSheet.Cells[iRow + 1 , _colConversionn].Value = tankVolumeConvFromBBl;
				OpexSheet.AddCustomName("TankVolumeConversion",  OpexSheet.Cells[iRow + 1, _colConversionn].ToString(), 0, 0);

			// One sub-block per injection group: a spacer, two rows per system, a spacer and a
			// group total.
			foreach (var chemicalInjectionGroup in _chemicalInjectionData)
			{
				iRow = iRow + 1;
				// Page estimate of two rows per system plus two. Example: 3 systems give 8.
				var pageSizeStep = (chemicalInjectionGroup.Systems.Count() * 2) + 2;
				if ((iPage + pageSizeStep) > _PageSize)
				{
					OpexSheet.Cells[iRow, 2].Tag = 1;
					iPage = pageSizeStep;
				}
				else
				{
					iPage = iPage + pageSizeStep;
				}
				OpexSheet.Rows[iRow].Height = 7;
				string totalRowsReference = string.Empty;
				var nodeInjectionGroup = OpexNode.Create(nodeChemicalInjections, chemicalInjectionGroup.Name, chemicalInjectionGroup.Name);

				foreach (var chemicalInjection in chemicalInjectionGroup.Systems)
				{
					// Label for both the row and the node; the node key is the system ID written
					// in invariant culture.
					var linkReference = $"{chemicalInjectionGroup.Name} - {chemicalInjection.Name}";
					OpexNode nodeChemicalInjection = OpexNode.Create(nodeInjectionGroup, chemicalInjection.ID.ToString(CultureInfo.InvariantCulture), linkReference);

					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = linkReference;

					SetSpreadFormula(OpexSheet.Cells[iRow, 4], $"Curr&\"/{tankVolumeInEsklipAbbreviation}\"");
					OpexSheet.Cells[iRow, 4].StyleName="unit";
					// Converts the per-bbl unit rate to a rate per default volume unit.
					double ww = qTankVolume.ConvertUnitRate(QUnitID.bbl, tankVolumeInEsklip.ID, chemicalInjection.UnitRate_bbl);
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], ww.ToString(CultureInfo.InvariantCulture));
					OpexSheet.Cells[iRow, 5].StyleName="EdNo2dp";
					OpexNode.CreateValue(OpexSheet, nodeChemicalInjection, "UnitCost", "Unit cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit(tankVolumeInEsklipAbbreviation));
					// Row of the unit cost, read by the cost formula on the next row.
					int iFlowRow = iRow;

					string chemicalInjectionFormula;
					int profileRowReference;
					string convFlowReference;
					// Picks the profile row, the formula template and the flow conversion name for
					// the stream the system doses.
					switch (chemicalInjection.AppliesToStream)
					{
						case ChemicalInjectionStream.OilProduction:
							profileRowReference = iOilProdRow;
							chemicalInjectionFormula = "({0} * ChemicalDosageRateConversion) * ({1} * {3}) * ({2} / TankVolumeConversion)";
							convFlowReference = "OilFlowConversion";
							break;
						case ChemicalInjectionStream.GasProduction:
							profileRowReference = iGasProdRow;
							// The gas template adds *1000*7.48/42 to the oil template.
							chemicalInjectionFormula = "({0} * ChemicalDosageRateConversion) * ({1} * {3}) * ({2} / TankVolumeConversion) * 1000 * 7.48 / 42";
							convFlowReference = "GasFlowConversion";
							break;
						case ChemicalInjectionStream.InjectedWater:
							profileRowReference = iWaterInjectionRow;
							chemicalInjectionFormula = "({0} * ChemicalDosageRateConversion) * ({1} * {3}) * ({2} / TankVolumeConversion)";
							convFlowReference = "WaterFlowConversion";
							break;
						case ChemicalInjectionStream.ProducedWater:
							profileRowReference = iWaterProdRow;
							chemicalInjectionFormula = "({0} * ChemicalDosageRateConversion) * ({1} * {3}) * ({2} / TankVolumeConversion)";
							convFlowReference = "WaterProdFlowConversion";
							break;
						case ChemicalInjectionStream.PowerConsumption:
							// -1 marks the power case, whose template has no profile cell.
							profileRowReference = -1;
							chemicalInjectionFormula = "{0} * 18.2625 * {1} / TankVolumeConversion";
							convFlowReference = string.Empty;
							break;
						default:
							// Any other stream value stops the build with an exception.
							throw new InvalidOperationException($"Unsupported chemical stream {chemicalInjection.AppliesToStream}");
					}
					iRow = iRow + 1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text="Cost";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName="unit";

					// The dosage is written with a period decimal point.
					string chemicalUsageDefinition = chemicalInjection.DosageRate_ppm.ToString(CultureInfo.InvariantCulture);
					if (profileRowReference == -1)
					{
						// Dosage times the constant times the unit cost, over the tank factor; the
						// value is the same in every year.
						SetSpreadFormula(OpexSheet.Cells[iRow, 6], string.Format(chemicalInjectionFormula, chemicalUsageDefinition, OpexSheet.Cells[iFlowRow, 5].ToString()));
					}
					else
					{
						// {0} is the dosage, {1} the 1-based profile cell, {2} the unit cost cell
						// and {3} the flow conversion name. The profile reference is relative, so
						// each filled column reads its own year.
						SetSpreadFormula(OpexSheet.Cells[iRow, 6], string.Format(chemicalInjectionFormula , chemicalUsageDefinition, "" + _dataCol1s + (profileRowReference + 1), OpexSheet.Cells[iFlowRow, 5].ToString(), convFlowReference));
					}

					OpexSheet.Cells[iRow, 6].StyleName="EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodeChemicalInjection, "Cost", "Cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					// Collects the 1-based cost rows of this group's systems for the group total.
					totalRowsReference = totalRowsReference + $"+{_dataCol1s}${iRow + 1}";
				}
				iRow = iRow + 1;
				OpexSheet.Rows[iRow].Height = 7;
				iRow = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = $"Total {chemicalInjectionGroup.Name.ToLower()} chemicals";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName="unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
				OpexSheet.Cells[iRow, 5].StyleName="LcCur";
				// The group total sums its systems each year, rounded to thousands.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(totalRowsReference, -3));
				OpexSheet.Cells[iRow, 6].StyleName="LcCur";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				sTotalRows = sTotalRows + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
				// Each group total counts as variable opex and joins the grand total.
				AddRowToVariableOpexCost(iRow);
			}
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 1].Text="Total logistics & consumables cost";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName="unit";

		// An empty string would leave no formula, so it falls back to 0.
		if (sTotalRows.Length == 0)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], sTotalRows);
			}
			OpexSheet.Cells[iRow, 6].StyleName="LcCur";

			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM("+OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString()+")");
			OpexSheet.Cells[iRow, 5].StyleName="LcCur";
				
			iRow = iRow + 1;
			// The block's first row gets a Tag holding the row after the block, so the block's
			// extent can be read back from that cell.
			OpexSheet.Cells[iLCStart, 1].Tag =iRow ;
		}
	}
}
