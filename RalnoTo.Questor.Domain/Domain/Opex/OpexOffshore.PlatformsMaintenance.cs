/*
 * Lays out the platform inspection and maintenance block of the offshore opex sheet and mirrors
 * its values into an OpexNode tree. Platforms first writes a heading and shared rate inputs. It
 * then writes one section per component kind that is present (topsides, jackets, floaters, GBSs,
 * offshore loadings), each holding a block of rows per component. Yearly formulas are written once
 * in column 6 and filled right across _fieldLife columns, and column 5 of each total row sums
 * them. The method advances the caller's row counter, passes page-break bookkeeping through
 * TopOfPageRow, and chains each component's total row into one closing total formula.
 */
using System;
using System.Text;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;


namespace RalnoTo.Questor.Domain.Opex
{
	/// <summary>
	/// This domain object is responsible to evaluate offshore opex.
	/// </summary>
	public sealed partial class OpexOffshore : OpexBase
	{	// OpexOffshore


	#region Platforms

		/// <summary>
		/// Create spreadsheet contents for platforms.
		/// </summary>
		/// <param name="OpexSheet">Spreadsheet in which to output opex</param>
		/// <param name="iRow">Row index of spreadsheet</param>
		private void Platforms(FarPoint.Win.Spread.SheetView OpexSheet, OpexNode nodeParent, ref int iRow, ref int TopOfPageRow)
		{
			// Declare variables
			string sTotalFormula = "";

			// Declare row numbers
			int iLabourRateRow = 1;
			// iRow is a zero-based sheet index, but formula text uses one-based row numbers. So
			// iRow + 1 names the current row, and a bare iRow names the row just above. These row
			// holders start at 1 and are overwritten before any formula reads them. The labour
			// rate row is only read inside the topsides branch that sets it. The DSV rate row is
			// only read in sections that the DSV condition below also covers.
			int iSparesRow = 1;
			int iDsvDayRateRow = 1;

			// *****************
			// HEADING
			// *****************
			iRow++;
			// Kept so that, once the block is finished, the row just past it can be stored in this
			// header row's Tag.
			int iImplSectionHeaderRow = iRow;
			// Shared field that records the zero-based row where this block starts.
			_rowIMPLTStart = iRow;
			DefineColumnWidths(iRow, 2);
			iRow++;
			// The title is padded with spaces to _PageSize characters before the bold style is
			// applied.
			OpexSheet.Cells[iRow, 0].Text = "Platform inspection & maintenance".PadRight(_PageSize, ' ');
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			// Root node of the block; each section node below is created under it, and each
			// component node under its section.
			OpexNode nodeImplTAndM  = OpexNode.Create(nodeParent, "PlatInsAndMaint", "Platforms");

			// Assumptions
			iRow++;
			// Seven-point rows act as visual spacers throughout; they hold no data, and no formula
			// in this method refers to them.
			OpexSheet.Rows[iRow].Height = 7;
            // Meter hours and labour rate are read only by the topside manhour and labour cost
            // rows, so they are written only when at least one topside exists.
            if (_noTopsides > 0)
            {
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Multiphase meters";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "hrs/meter";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// The cell takes its value from the input name _MFM_hrs_per_unit.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_MFM_hrs_per_unit");
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                // The cell is published under MFM_hrs_per_unit so the topside manhour formula can
                // read it by that name.
                OpexSheet.AddCustomName("MFM_hrs_per_unit", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                // Registers this single input cell (column 5) in the node tree with its unit.
                OpexNode.CreateValue(OpexSheet, nodeImplTAndM, "MFM", "Multiphase meters", QValueType.RateDurationPerUnit, iRow, 5, "hrs/meter");

				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Labour rate";
                ShowHeaderText(iRow);
				// The unit text is itself a formula joining the currency in Curr with "/hr", so it
				// follows whatever currency the model uses.
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/hr\"");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Maintenance_Labour_Rate");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexNode.CreateValue(OpexSheet, nodeImplTAndM, "LabourRate", "Labour rate", QValueType.RateDurationPerUnit, iRow, 5, GetCurrencyPerUnit("hr"));
				// Stored one-based because it is pasted into formula text; every topside labour
				// cost row multiplies by this cell.
				iLabourRateRow = iRow + 1;
            }
            // The DSV rate is written when any of these counts is positive. The condition also
            // counts pipelines and subseas.
            if (_noJackets + _noFloaters + _noGBSs + _noOffshoreLoadings + _noPipelines + _noSubseas > 0)
            {
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "DSV day rate";
                ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/day\"");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "DSV_Day_Rate");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexNode.CreateValue(OpexSheet, nodeImplTAndM, "DsvDayRate", "DSV day rate", QValueType.RateDurationPerUnit, iRow, 5, GetCurrencyPerUnit("day"));
                // Read by the jacket DSV cost rows and by the floater, GBS and offshore loading
                // total rows.
                iDsvDayRateRow = iRow + 1;
			}

            // Force a page break here if at bottom of page 
            this.ForcePageBreak(iRow, ref TopOfPageRow);
			
			// *****************
			// TOPSIDES
			// *****************
            if (_noTopsides > 0)
            {
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Rotating equip changeout interval";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "years";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// Reads the underscored input name; the cell is published below under
				// Rotating_Equip_Changeout_Interval for the topsides spares formula.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Rotating_Equip_Changeout_Interval");
				OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexNode.CreateValue(OpexSheet, nodeImplTAndM, "RotEquipChgInt", "Rotating equip changeout interval", QValueType.RateDurationPerUnit, iRow, 5, "years");
				OpexSheet.AddCustomName("Rotating_Equip_Changeout_Interval", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

                iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Rotating equip (% of equip & matls)";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// Likewise published below as Rotating_Equip_Changeout_Percentage, the extra
				// spares percentage added in changeout years.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Rotating_Equip_Changeout_Percentage");
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                OpexNode.CreateValue(OpexSheet, nodeImplTAndM, "RotEquipChgPc", "Rotating equip (% of equip & matls)", QValueType.RateDurationPerUnit, iRow, 5, "%");
				OpexSheet.AddCustomName("Rotating_Equip_Changeout_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

                // Force a page break after the rotating equipment rows if the group does not fit
                this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 9);

                // Each section opens with a spacer and then InsertYears, which takes iRow by
                // reference, so the section title goes on whatever row that call leaves.
                iRow++;
				OpexSheet.Rows[iRow].Height = 7;
                InsertYears(ref iRow);
				OpexSheet.Cells[iRow, 1].Text = "Topsides";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].StyleName = "unit";

                // Section node; each topside gets its own child node below.
                OpexNode nodeTopsides  = OpexNode.Create(nodeImplTAndM, "Topsides", "Topsides");

                //New row for the spare parts with the formula
				iRow++;
                // Reference to the year header cell of the first data column. Its row holds fixed
                // when filled right while its column shifts, so each year cell reads its own year
                // number.
                string sColYear = _dataCol1s + _yearRow.ToString();
				OpexSheet.Cells[iRow, 1].Text = "Spares % of equip & matl cost";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Base spares percentage plus the rotating-equipment percentage in changeout
                // years. A changeout year must be above 1 and below Field_Life, and year − 1 must
                // be divisible by the interval. With interval 5 and Field_Life 20, years 6, 11 and
                // 16 get the extra percentage. Year 1 never does, and the final year is excluded
                // by the strict less-than.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Spare_Of_CAPEX_Topsides + IF(" + sColYear + ">1,IF(" + sColYear + "<Field_Life,IF(MOD(" + sColYear + "-1,Rotating_Equip_Changeout_Interval)=0,Rotating_Equip_Changeout_Percentage,0),0),0)");
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
				// Registers the yearly row in the node tree, starting at column 6 and spanning
				// _fieldLife cells.
				OpexNode.CreateYearlyValue(OpexSheet, nodeTopsides, "SparesPc", "Spares % of equip & matl cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "%");
				// Copies the column-6 formula into the next _fieldLife − 1 cells, so the row
				// covers columns 6 to _fieldLife + 5, e.g. 6 to 25 for a 20-year life.
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				// One-based row of this shared percentage row; every topside spares cost row reads
				// it.
				iSparesRow = iRow + 1;

				iRow++;
				OpexSheet.Rows[iRow].Height = 7;
				// Each topside block is six rows: name, dry weight, manhours, labour cost, spares
				// cost and total. Six is the group size passed to the page-break check.
				for (int iT = 1; iT <= _noTopsides; iT++)
				{
					// Force a page break here if at bottom of page 
					this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 6);

					iRow++;
					// The name cell is a formula reading T_Name_n, so it tracks the component's
					// name rather than holding a copy.
					SetSpreadFormula(OpexSheet.Cells[iRow, 1], "T_Name_" + iT.ToString());
                    ShowHeaderText(iRow);
                    OpexNode nodeTopside  = OpexNode.Create(nodeTopsides, GetComponentId("T", iT), GetComponentAlias("T", iT));

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Dry weight";
                    ShowHeaderText(iRow);
                    // Dry weight is shown in the default mass unit. The factor is one of that unit
                    // expressed in tonnes, and it is stored in this row's conversion column.
                    QUnit DefaultMassUnitForCategory = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Mass).DefaultQUnit;
                    double dbMassConvFactor = CoreUnitDatabase.Convert(QUnitCategoryID.Mass, DefaultMassUnitForCategory.ID, QUnitID.tonne, 1.0);
					OpexSheet.Cells[iRow, 4].Text = DefaultMassUnitForCategory.Abbr;
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					OpexSheet.Cells[iRow, _colConversionn].Value = dbMassConvFactor;
					// Shown weight is T_Weight_n divided by this row's factor, pinned by the
					// absolute $column$(iRow+1) reference. At 0.001 tonne per unit, a T_Weight of
					// 2000 shows as 2,000,000.
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "T_Weight_" + iT.ToString() + "/$" + _colConversions + "$" + (iRow + 1).ToString());
					OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                    OpexNode.CreateValue(OpexSheet, nodeTopside, "DryWt", "Dry weight", QValueType.RateDurationPerUnit, iRow, 5, DefaultMassUnitForCategory.Abbr);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Manhours for specialist maint.";
                    ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 4].Text = "hrs";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Multiplies the shown weight by the same factor, where the bare iRow is the
					// dry-weight row above. This round trip leaves Hrs_per_Tonne_Topsides_Repair
					// applied to the T_Weight figure. Meter count times MFM_hrs_per_unit is added,
					// and the sum is scaled by the topside's presence for that year, taken with
					// INDEX from T_Present_n.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "((" + _dataColns + iRow.ToString() + "*$" + _colConversions + "$" + iRow.ToString() + ")*Hrs_per_Tonne_Topsides_Repair+T_MultiphaseMeterCount_" + iT.ToString() + "*MFM_hrs_per_unit)*INDEX(T_Present_" + iT.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")");
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeTopside, "SpecialistMhr", "Manhours for specialist maint.", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "hrs");
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Labour cost";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The manhours from the row above for that year, times the labour rate cell
					// recorded in iLabourRateRow.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + iRow.ToString() + "*" + _dataColns + iLabourRateRow.ToString());
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeTopside, "LabCost", "Labour cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, GetCurrency());
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Spares cost";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Material plus equipment cost, times that year's shared percentage divided by
					// 100 (the percentage is held in whole percent), times presence. For example,
					// costs of 50 million at 3% give 1.5 million.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "(T_Material_Cost_" + iT.ToString() + "+T_Equipment_Cost_" + iT.ToString() + ")*" + _dataCol1s + "$" + iSparesRow.ToString() + "/100*INDEX(T_Present_" + iT.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")");
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeTopside, "SparesCost", "Spares cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, GetCurrency());
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Total";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Sums the two rows above, labour cost and spares cost, for the year, rounded
					// with −3 digits so that, under spreadsheet ROUND rules, 12,345 becomes
					// 12,000.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + "$" + (iRow - 1).ToString() + ":" + _dataCol1s + "$" + iRow.ToString() + ")", -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					// Column 5 holds the life total, summing exactly the filled columns 6 to
					// _fieldLife + 5.
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    // Takes iRow by reference, so it may add lease-company payment rows under this
                    // topside and move the row counter.
                    AddLeaseCompanyPaymentSection(nodeTopside, ref iRow, "T", iT, _definedNameInspectionMaintenanceSection);
                    // The reference is built from iRow after that call returns, so it points at
                    // the row iRow stands on then. Each reference carries a leading "+", and the
                    // chained text is later evaluated as one sum.
                    sTotalFormula = sTotalFormula + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
				}
			}

			// *****************
			// JACKETS
			// *****************
            if (_noJackets > 0)
            {
                // Force a page break here if at bottom of page 
                this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 7);
				
                iRow++;
				OpexSheet.Rows[iRow].Height = 7;
                InsertYears(ref iRow);
				OpexSheet.Cells[iRow, 1].Text = "Jackets";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexNode nodeJackets  = OpexNode.Create(nodeImplTAndM, "Jackets", "Jackets");

				//New row for the spare parts with the formula
				iRow++;
				// Jackets use a material-cost percentage shared by all jackets; unlike topsides,
				// it has no changeout term.
				OpexSheet.Cells[iRow, 1].Text = "Spares % of material cost";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Spare_Of_CAPEX_Jacket");
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                OpexNode.CreateYearlyValue(OpexSheet, nodeJackets, "SparesPc", "Spares % of material cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "%");
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				iSparesRow = iRow + 1;

				// Each jacket block is five rows: name, DSV days, DSV cost, spares cost and total.
				// This matches the group size of 5.
				for (int iJ = 1; iJ <= _noJackets; iJ++)
				{
					// Force a page break here if at bottom of page 
					this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 5);
					
					iRow++;
					SetSpreadFormula(OpexSheet.Cells[iRow, 1], "J_Name_" + iJ.ToString());
                    ShowHeaderText(iRow);
                    OpexNode nodeJacket  = OpexNode.Create(nodeJackets, GetComponentId("J", iJ), GetComponentAlias("J", iJ));

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "DSV days";
                    ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 4].Text = "days";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Mob/demob days count in full whenever presence is positive. Water depth over
					// 10 is added, scaled by presence, and the result is rounded up to whole days.
					// With 4 mob days, depth 85 and presence 1: 4 + 8.5 = 12.5, which becomes 13.
					// With presence 0 the result is 0.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.RoundUp("_DSV_Mob_Demob_Days*IF(INDEX(J_Present_" + iJ.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")>0,1,0)+J_Water_Depth_" + iJ.ToString() + "/10*INDEX(J_Present_" + iJ.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")",0));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeJacket, "DsvDays", "DSV days", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "days");
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					// Publishes the yearly DSV days, columns 6 to 6 + _fieldLife − 1, under a
					// per-jacket name so other formulas can read them by name.
					OpexSheet.AddCustomName(string.Format("DSVDays_Jacket{0}", iJ), OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "DSV cost";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// DSV days from the row above times the DSV day rate.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + iRow.ToString() + "*" + _dataColns + iDsvDayRateRow.ToString());
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeJacket, "DsvCost", "DSV cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, GetCurrency());
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Spares cost";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Material cost only, times the shared jacket percentage divided by 100, times
					// presence.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "(J_Material_Cost_" + iJ.ToString() + "*" + _dataCol1s + "$" + iSparesRow.ToString() + "/100)*INDEX(J_Present_" + iJ.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")");
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeJacket, "SparesCost", "Spares cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, GetCurrency());
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Total";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// DSV cost plus spares cost from the two rows above, rounded as for topsides.
					// No lease section follows for jackets.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + "$" + (iRow - 1).ToString() + "+" + _dataCol1s + "$" + iRow.ToString(), -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

                    sTotalFormula = sTotalFormula + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
				}
			}

			// *****************
			// FLOATERS
			// *****************
            if (_noFloaters > 0)
            {
                // Force a page break here if at bottom of page 
                this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 6);
				
                iRow++;
				OpexSheet.Rows[iRow].Height = 7;
                InsertYears(ref iRow);
				OpexSheet.Cells[iRow, 1].Text = "Floaters";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexNode nodeFloaters  = OpexNode.Create(nodeImplTAndM, "Floaters", "Floaters");

                // Floaters have no shared percentage row. Each floater carries its own, because
                // the rate depends on the floater's type.
                for (int iF = 1; iF <= _noFloaters; iF++)
				{
					// Force a page break here if at bottom of page 
					this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 5);
					
					iRow++;
					SetSpreadFormula(OpexSheet.Cells[iRow, 1], "F_Name_" + iF.ToString());
                    ShowHeaderText(iRow);
                    OpexNode nodeFloater  = OpexNode.Create(nodeFloaters, GetComponentId("F", iF), GetComponentAlias("F", iF));

					iRow++;
					OpexSheet.Cells[iRow, 2].Text = "DSV days";
                    ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 4].Text = "days";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Same pattern as jackets, but depth is divided by 30 and then by
					// F_DaysFactor_n. With 4 mob days, depth 300, factor 2 and presence 1: 4 + 5 =
					// 9 days.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.RoundUp("_DSV_Mob_Demob_Days*IF(INDEX(F_Present_" + iF.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")>0,1,0)+F_Water_Depth_" + iF.ToString() + "/30/F_DaysFactor_" + iF.ToString() + "*INDEX(F_Present_" + iF.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")", 0));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeFloater, "DsvDays", "DSV days", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "days");
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					OpexSheet.AddCustomName(string.Format("DSVDays_Floater{0}", iF), OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                    iRow++;
					string sSparesPcTitle = "Spares % of equip & matl cost";
					// The type is read from the cell named F_Type_n. Types 6, 7 and 9 change only
					// the label; the formula below handles every type alike.
					int iType = (int)OpexSheet.Cells["F_Type_" + iF.ToString()].Value;
					if( ( iType == 6 ) || ( iType == 7 ) || ( iType == 9))
					{
						sSparesPcTitle = "Spares % of material cost";
					}
					OpexSheet.Cells[iRow, 2].Text = sSparesPcTitle;
                    ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 4].Text = "%";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// CHOOSE maps F_Type values 1 to 9 onto the nine named percentages in the
					// listed order; for example, type 6 reads Spare_Of_CAPEX_TLP. Presence is
					// applied here, so the spares cost row does not repeat it.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "CHOOSE(F_Type_" + iF.ToString() + ",Spare_Of_CAPEX_SemiNew,Spare_Of_CAPEX_SemiConvDrill,Spare_Of_CAPEX_SemiConvNoDrill,Spare_Of_CAPEX_TKNew,Spare_Of_CAPEX_TKConv,Spare_Of_CAPEX_TLP,Spare_Of_CAPEX_Spar,Spare_Of_CAPEX_Barge,Spare_Of_CAPEX_CH)*INDEX(F_Present_" + iF.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")");
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeFloater, "SparesRate", sSparesPcTitle, QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "%");
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Spares cost";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The bare iRow points at the percentage row just above, which already
					// includes presence, divided by 100.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "(F_Equipment_Cost_" + iF.ToString() + "+F_Material_Cost_" + iF.ToString() + ")*" + _dataCol1s + "$" + iRow.ToString() + "/100");
										OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeFloater, "SparesCost", "Spares cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, GetCurrency());
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Total";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The bare iRow − 2 is the DSV days row, three rows up; it is multiplied by
					// the DSV day rate and added to the spares cost from the row above. Floaters
					// have no separate DSV cost row.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + "$" + (iRow - 2).ToString() + "*" + _dataColns + iDsvDayRateRow.ToString() + "+" + _dataCol1s + "$" + iRow.ToString(), -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
					// As for topsides, this may add lease rows and advance iRow before the total
					// reference is taken.
					AddLeaseCompanyPaymentSection(nodeFloater, ref iRow, "F", iF, _definedNameInspectionMaintenanceSection);
                    sTotalFormula = sTotalFormula + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
				}
			}

			// *****************
			// GBSs
			// *****************
            if (_noGBSs > 0)
            {
                // Force a page break here if at bottom of page 
                this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 6);
				
                iRow++;
				OpexSheet.Rows[iRow].Height = 7;
                InsertYears(ref iRow);
				OpexSheet.Cells[iRow, 1].Text = "GBSs";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexNode nodeGBSs  = OpexNode.Create(nodeImplTAndM, "GBSs", "GBSs");

				// New row for spare parts with formula
                iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Spares % of material cost";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// One GBS material-cost percentage, the same for every year and every GBS.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Spare_Of_CAPEX_GBS");
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                OpexNode.CreateYearlyValue(OpexSheet, nodeGBSs, "SparesPc", "Spares % of material cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "%");
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				iSparesRow = iRow + 1;

                // Each GBS block is four rows: name, DSV days, spares cost and total.
                for (int iG = 1; iG <= _noGBSs; iG++)
				{
					// Force a page break here if at bottom of page 
					this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 4);
					
					iRow++;
					SetSpreadFormula(OpexSheet.Cells[iRow, 1], "G_Name_" + iG.ToString());
                    ShowHeaderText(iRow);
                    OpexNode nodeGBS  = OpexNode.Create(nodeGBSs, GetComponentId("G", iG), GetComponentAlias("G", iG));

					iRow++;
					OpexSheet.Cells[iRow, 2].Text = "DSV days";
                    ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 4].Text = "days";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Depth is divided by 20 here. With 4 mob days, depth 100 and presence 1: 4 +
					// 5 = 9 days.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.RoundUp("_DSV_Mob_Demob_Days*IF(INDEX(G_Present_" + iG.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")>0,1,0)+G_Water_Depth_" + iG.ToString() + "/20*INDEX(G_Present_" + iG.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")", 0));
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeGBS, "DsvDays", "DSV days", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "days");
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					OpexSheet.AddCustomName(string.Format("DSVDays_GBS{0}", iG), OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Spares cost";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Material cost only, times the shared GBS percentage divided by 100, times
					// presence.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "G_Material_Cost_" + iG.ToString() + "*" + _dataCol1s + "$" + iSparesRow.ToString() + "/100*INDEX(G_Present_" + iG.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")");
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeGBS, "SparesCost", "Spares cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, GetCurrency());
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Total";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The bare iRow − 1 is the DSV days row two rows up, times the DSV day rate,
					// plus the spares cost row just above, rounded to thousands.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + "$" + (iRow - 1).ToString() + "*" + _dataColns + iDsvDayRateRow.ToString() + "+" + _dataCol1s + "$" + iRow.ToString(), -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

                    sTotalFormula = sTotalFormula + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
				}
			}

			// *****************
			// OFFSHORE LOADING
			// *****************
            if (_noOffshoreLoadings > 0)
            {
                // Force a page break here if at bottom of page 
                this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 6);
				
                iRow++;
				OpexSheet.Rows[iRow].Height = 7;
                InsertYears(ref iRow);
				OpexSheet.Cells[iRow, 1].Text = "Offshore loadings";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexNode nodeOLs  = OpexNode.Create(nodeImplTAndM, "OLs", "Offshore loadings");

                //New row for the spare parts with the formula
				iRow++;
				OpexSheet.Cells[iRow, 1].Text = "Spares % of equip & matl cost";
                ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Spare_Of_CAPEX_Offshore_Loading");
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOLs, "SparesPc", "Spares % of equip & matl cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "%");
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				iSparesRow = iRow + 1;

				for (int iO = 1; iO <= _noOffshoreLoadings; iO++)
				{
					// Force a page break here if at bottom of page 
					this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 4);
					
					iRow++;
					SetSpreadFormula(OpexSheet.Cells[iRow, 1], "O_Name_" + iO.ToString());
                    ShowHeaderText(iRow);
                    OpexNode nodeOL  = OpexNode.Create(nodeOLs, GetComponentId("O", iO), GetComponentAlias("O", iO));

					iRow++;
					OpexSheet.Cells[iRow, 2].Text = "DSV days";
                    ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 4].Text = "days";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// DSV days are 11 when O_Storage_n is positive and 4 otherwise, times
					// presence. There is no water depth term and no rounding.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(O_Storage_" + iO.ToString() + ">0,11,4)*INDEX(O_Present_" + iO.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")");
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeOL, "DsvDays", "DSV days", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, "days");
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					OpexSheet.AddCustomName(string.Format("DSVDays_OffshoreLoading{0}", iO), OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Spares cost";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Equipment plus material cost, times the shared offshore loading percentage
					// divided by 100, times presence.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "(O_Equipment_Cost_" + iO.ToString() + "+O_Material_Cost_" + iO.ToString() + ")*" + _dataCol1s + "$" + iSparesRow.ToString() + "/100*INDEX(O_Present_" + iO.ToString() + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")");
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeOL, "SparesCost", "Spares cost", QValueType.RateDurationPerUnit, iRow, 6, _fieldLife, GetCurrency());
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    iRow++;
					OpexSheet.Cells[iRow, 2].Text = "Total";
                    ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Same total rule as GBSs: DSV days two rows up times the DSV day rate, plus
					// spares cost.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + "$" + (iRow - 1).ToString() + "*" + _dataColns + iDsvDayRateRow.ToString() + "+" + _dataCol1s + "$" + iRow.ToString(), -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

                    sTotalFormula = sTotalFormula + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
				}
			}

			// *****************
			// PLATFORMS
			// *****************
			iRow++;
			OpexSheet.Rows[iRow].Height = 7;
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Total platform I&M cost";
            ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			// With no components of any kind, sTotalFormula is still empty, so a literal 0 is
			// written and the cell still holds a valid formula.
			if (sTotalFormula.Length == 0)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			}
			else
			{
				// Otherwise the chained references are written as built; the leading plus acts as
				// a unary sign, so the formula sums every component total.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], sTotalFormula);
			}
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// Filled right like every yearly row, so each year's column adds that year's component
			// totals.
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			iRow++;
			// The name cell of the header row stores in its Tag the zero-based row just past this
			// block, so the block's extent can be read back from its header row.
			OpexSheet.Cells[iImplSectionHeaderRow, 1].Tag = iRow;
		}	// Platforms

#endregion

    }	// OpexOffshore
}
