/*
 * Builds the tariffs-received section of the onshore opex sheet row by row, writing labels, input
 * cells, named ranges and spreadsheet formulas, and mirrors the profiles, checks, rates and line
 * costs into an OpexNode tree. Five production-profile rows come first. Then come one block per
 * product (oil/condensate, gas, NGL, LPG, gasoline), each holding yes/no service rows with a rate,
 * a yearly cost and a rounded subtotal, followed by a grand total. The cost formulas embed the
 * profile rows and their own rows as fixed 1-based row numbers, so the profiles are written before
 * the blocks that read them. Per-year cells are written only in column 6, and one FillRange at the
 * end copies that column across the remaining years of field life. The method uses instance fields
 * such as _fieldLife, the column fields and _rowTRRStart, and returns its finishing position
 * through the iRow reference.
 */
using System;
using System.Text;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using Microsoft.VisualBasic;

using RalnoTo.Questor.Core;

using RalnoTo.Questor.QuestorShared;



namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOnshore : OpexBase
	{
		#region Private fields

		# endregion

		#region SheetInput_TariffsReceived

		/// <summary>
		/// Lays out the whole tariffs-received block from iRow downward and leaves iRow on the
		/// first row after it. Row order matters. Every cost formula points at its product's
		/// profile row and at its own row by absolute row number, and each subtotal sums a fixed
		/// number of rows above it. Adding or removing a line means updating those offsets too.
		/// </summary>
		private void TariffsReceived(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			// Passed by reference to InsertPageBreak, so each call can read and change it before
			// the next section is laid out.
			int sumCol = 10;
			// Collects the year-1 grand-total formula while the blocks are laid out. It starts
			// empty, and each of the five product blocks appends one term pointing at its own
			// subtotal. It is complete only after the gasoline block has run, just before the
			// grand-total row reads it.
			string TariffReceived = "";
			// Column 3 with both column and row anchored by "$". Each cost formula appends its own
			// 1-based row number, so the yes/no check of that row controls the cost. The column
			// stays fixed when the formula is filled across the year columns.
			string pipelineInputCellAddress = "$" + this.GetColLetter(3) + "$";

			// Liquid tariffs are quoted per default tariff unit. Gas tariffs are quoted per
			// default liquid volume-flow unit.
			QUnit tariffUnits = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Tariff).DefaultQUnit;
			// Used only by the gas block, both in its heading text and as the unit of each gas
			// rate node. The four liquid blocks use tariffUnits for the same two purposes.
			QUnit productionProfileUnits = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VolumeFlowLiquid).DefaultQUnit;
			
			// Steps past the row the caller passed in, so the section begins on the row below it
			// and the caller's row is left alone.
			iRow++;
			// Kept so the row after the finished section can be stored on this row's label cell at
			// the end.
			int processRow = iRow;
			
			// The section start row is recorded for use outside this method.
			_rowTRRStart = iRow;
			// The start row is now held twice, in _rowTRRStart and in processRow. Together with
			// the Tag written on processRow at the very end, both the first row of the section and
			// the row after it can be found once layout is done.
			this.DefineColumnWidths(iRow, 7);

			iRow++;
			// The section title sits in column 0, profile and block labels sit in column 1, and
			// service labels sit in column 2. The three levels read as an indented outline.
			OpexSheet.Cells[iRow, 0].Text = "Tariffs received";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            
			// Parent node for the whole section. The five profile values are registered directly
			// under it, and each product block creates its own child node under it for its service
			// rows.
			OpexNode nodeTariff = OpexNode.Create(nodeParent, "TariffsReceived", "Tariffs received");

			iRow++;
			// A thin spacer row of height 7. The same height is used for every later spacer in
			// this section, between the profiles and the blocks and between one block and the
			// next.
			OpexSheet.Rows[iRow].Height = 7F;
            
			// The year headings go above the profiles so that column 6 onward lines up with year 1
			// for every yearly row below.
			this.InsertYears(ref iRow);
			// InsertYears receives iRow by reference and may move it past the rows it writes. This
			// increment therefore lands on the first free row after the year headings, and that
			// row becomes the oil profile row.
			iRow++;

			// oil production profile
			OpexSheet.Cells[iRow, 1].Text = "Oil production rate";
			// ShowHeaderText is called for every profile, block heading, service and total row in
			// this section. It is not called for the title, the spacer rows or the Tariff rate
			// label row.
			ShowHeaderText(iRow);

			// Factor from the default liquid mass-flow unit to thousand tonnes per annum, taken as
			// the value of 1 unit. The same factor is reused for the NGL, LPG and gasoline
			// profiles and for every liquid tariff line.
			QUnit oilRateUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassFlowLiquidDay).DefaultQUnit;
			double oilTariffConversion = CoreUnitDatabase.Convert(QUnitCategoryID.MassFlowLiquidDay, oilRateUnit.ID, QUnitID.KTonnePerAnnum, 1);

			// Column 4 labels the profile with the unit its yearly values are entered in. This is
			// the same unit the conversion factor above was computed from, so the label and the
			// factor stay consistent if the default unit changes.
			OpexSheet.Cells[iRow, 4].Text = oilRateUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The factor is written into the row's conversion column so the cost formulas can read
			// it by cell reference.
			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Only the oil and gas factors get sheet names. The other liquid rows carry the oil
			// factor in their conversion cell but are not named.
			OpexSheet.AddCustomName("Tariff_Oil_Profile_Conversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0);
			// Only year 1 gets a seed of 0. The FillRange at the end copies column 6 across the
			// remaining years.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			// Every oil/condensate cost formula reads this row by its 1-based number. Whatever
			// value ends up in a year column here feeds all six oil/condensate costs for that
			// year.
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
			// The named range covers columns 6 to fieldLife+5, which is exactly fieldLife year
			// columns. For example, with a 20-year life it covers columns 6 to 25.
			OpexSheet.AddCustomName("Tariff_Received_Oil_Profile", OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString(), 0, 0);
			// Registers the profile as a yearly value under nodeTariff. It spans fieldLife columns
			// from column 6 and carries the oil rate unit abbreviation. The other four profiles
			// and every service cost use the same call shape, with different keys, units and
			// parents.
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariff, "OilProdRate", "Oil production rate", QValueType.T, iRow, 6, this._fieldLife, oilRateUnit.Abbr);
			// Remembered so each product's tariff lines can point back to this profile row.
			int oilProdRow = iRow;
			// Moves to the gas profile row. The five profiles take five consecutive rows in the
			// same order as the product blocks that follow: oil, gas, NGL, LPG, gasoline.
			iRow++;
			// Gas production profile
			OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
			ShowHeaderText(iRow);
			// Gas is entered in the default unit of its own mass-flow category, which can differ
			// from the oil unit. It therefore needs its own abbreviation and conversion factor.
			QUnit gasRateUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassFlowGasDay).DefaultQUnit;
			// Gas uses a separate unit category and converts to million tonnes per annum, not
			// thousand, so its factor differs from the liquid one.
			double gasTariffConversion = CoreUnitDatabase.Convert(QUnitCategoryID.MassFlowGasDay, gasRateUnit.ID, QUnitID.MilTonnePerAnnum, 1);

			OpexSheet.Cells[iRow, 4].Text = gasRateUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Holds the gas factor. Each gas service row later stores the same value in its own
			// conversion cell, and the gas cost formulas read it from there.
			OpexSheet.Cells[iRow, this._colConversionn].Value = gasTariffConversion;
			OpexSheet.AddCustomName("Tariff_Gas_Profile_Conversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
			// The gas profile named range covers the same year columns as the oil one, so both
			// span exactly fieldLife cells and line up year for year.
			OpexSheet.AddCustomName("Tariff_Received_Gas_Profile", OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString(), 0, 0);
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariff, "GasProdRate", "Gas production rate", QValueType.T, iRow, 6, this._fieldLife, gasRateUnit.Abbr);
			// Kept for the three gas cost formulas, which read each year's gas production from
			// this row.
			int gasProdRow = iRow;
			iRow++;
			// NGL production profile
			OpexSheet.Cells[iRow, 1].Text = "NGL production profile";
			ShowHeaderText(iRow);
			// NGL, LPG and gasoline are shown and converted in the oil rate unit, so they share
			// oilTariffConversion.
			OpexSheet.Cells[iRow, 4].Text = oilRateUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
			// Like the oil and gas profiles, the NGL profile gets a named range over its year
			// columns, even though its conversion cell has no name.
			OpexSheet.AddCustomName("Tariff_Received_NGL_Profile", OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString(), 0, 0);
			// The node is labelled with the oil rate unit, matching the unit shown in column 4 of
			// this row.
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariff, "NglProdRate", "NGL production rate", QValueType.T, iRow, 6, this._fieldLife, oilRateUnit.Abbr);
			// Read by all six NGL cost formulas for each year's production.
			int nglProdRow = iRow;
			iRow++;
			// LPG production profile
			OpexSheet.Cells[iRow, 1].Text = "LPG production profile";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 4].Text = oilRateUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
			// Named range for the LPG year values, built from column 6 to fieldLife+5 like the
			// other profiles.
			OpexSheet.AddCustomName("Tariff_Received_LPG_Profile", OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString(), 0, 0);
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariff, "LpgProdRate", "LPG production rate", QValueType.T, iRow, 6, this._fieldLife, oilRateUnit.Abbr);
			// Read by all six LPG cost formulas for each year's production.
			int lpgProdRow = iRow;
			iRow++;
			// Gasoline production profile
			OpexSheet.Cells[iRow, 1].Text = "Gasoline production profile";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 4].Text = oilRateUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
			// Named range for the gasoline year values. After this row, every profile that the
			// five product blocks refer to is in place.
			OpexSheet.AddCustomName("Tariff_Received_Gasoline_Profile", OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString(), 0, 0);
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariff, "GasolineProdRate", "Gasoline production rate", QValueType.T, iRow, 6, this._fieldLife, oilRateUnit.Abbr);
			// Last profile row, read by all six gasoline cost formulas. The fill at the end starts
			// at oilProdRow, so these five profile rows are part of the range copied across the
			// years.
			int gasolineProdRow = iRow;

			iRow++;
			// Spacer between the profile rows and the first tariff block.
			OpexSheet.Rows[iRow].Height = 7F;
			iRow++;
			// Labels column 5. In every block below, column 5 holds the rate of each service row
			// instead of a yearly value, and on each subtotal row it holds the lifetime total.
			OpexSheet.Cells[iRow, 5].Text = "Tariff rate";
			OpexSheet.Cells[iRow, 5].StyleName = "Years";
			
			// A candidate page break before the tariff blocks. The last argument differs per block
			// (9, 6, 9, 11).
			InsertPageBreak(ref sumCol, iRow, 9);
			
			/*** OIL / CONDENSATE ***/

			iRow++;
			ShowHeaderText(iRow);
			// Block heading in column 1. The service rows under it carry their labels one column
			// further right, in column 2.
			OpexSheet.Cells[iRow, 1].Text = "-- Oil / condensate --";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The heading reads as the currency followed by "/" and the tariff unit abbreviation.
			// It is built in the sheet from the Curr name so it follows a currency change.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + tariffUnits.Abbr + "\"");
			// Styled like the year headings so the currency-per-unit label lines up under the
			// Tariff rate label above it.
			OpexSheet.Cells[iRow, 5].StyleName = "Years";
			
			// Child node for the oil/condensate service rows. Every product node gets the same
			// keys for its rows: Pipeline, Processing, Storage and, for the liquids, TransRoad,
			// TransRail and TransMarine, each also with Rate and Cost variants. Only the parent
			// node tells them apart.
			OpexNode nodeOilCond = OpexNode.Create(nodeTariff, "OilCond", "Oil / condensate");

			iRow++;
			ShowHeaderText(iRow);
			// Service label in column 2. From left to right, each service row holds the label, the
			// yes/no check in column 3, the currency label in column 4, the rate in column 5 and
			// the yearly costs from column 6 on.
			OpexSheet.Cells[iRow, 2].Text = "Pipeline";
			// Every tariff line starts switched off, so every yearly cost is 0 until the user
			// ticks its check.
			OpexSheet.Cells[iRow, 3].Value = false;
			// For a service row on zero-based row 35, the cost formula's check reference is
			// pipelineInputCellAddress followed by 36, which points back at this very cell.
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			// The check is registered with value type TLl at column 3. The rate and cost nodes of
			// the same row are registered with type T.
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "Pipeline", "Pipeline", QValueType.TLl, iRow, 3);
			// Column 4 shows the sheet's Curr name, so the currency label follows whatever Curr
			// currently holds.
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The displayed rate is the named tariff input divided by Tariff_Liquid_Conversion.
			// The cost formula multiplies by the same name again, so that name cancels out of the
			// cost.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilPipeline/Tariff_Liquid_Conversion");
			// Rates are shown to four decimals, finer than the two used for the profiles. For
			// example, a named input of 10 with Tariff_Liquid_Conversion at 2 shows 5.0000.
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";

			// Only the rate and the yearly cost are exposed as nodes. The unit label cell is not.
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "PipelineRate", "Pipeline rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			// Each service row stores its product's factor in its own conversion cell, and its
			// cost formula reads that cell on this row. A change to one row's cell therefore
			// affects only that row's costs.
			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Spreadsheet rows are 1-based, hence every "+ 1". When the check is false the year's
			// cost is 0. Otherwise it is 1,000,000 × the year's production × the rate cell, then
			// scaled by this row's conversion cell and by Tariff_Liquid_Conversion. The production
			// and check references keep their rows when filled right, while the year column moves
			// with each copy.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (oilProdRow + 1).ToString() + 
				"*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			// For example, take a ticked check, a year production of 2, a rate cell of 0.5, a
			// conversion cell of 1 and Tariff_Liquid_Conversion equal to 1. The year's cost is
			// then 1,000,000 × 2 × 0.5 × 1 × 1 = 1,000,000. With the check cleared, the IF yields
			// 0 and the outer products stay 0.
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// The yearly cost node carries the plain currency unit, while the rate node above
			// carries currency per tariff unit.
			OpexNode.CreateYearlyValue(OpexSheet, nodeOilCond, "PipelineCost", "Pipeline cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Processing";
			// Processing repeats the Pipeline row exactly. Only the label, the node keys and the
			// named input differ.
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "Processing", "Processing", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The rate comes from _TariffOilProcessing. Every service row reads a name built from
			// _Tariff, the product and the service, divided by its product group's conversion
			// name.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilProcessing/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";

			// Rate node keyed ProcessingRate, the Processing stem plus Rate, with the same
			// currency-per-tariff-unit unit as the Pipeline rate.
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "ProcessingRate", "Processing rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// The check reference is built from pipelineInputCellAddress but with this row's
			// number, so it reads this line's own Processing check.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (oilProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeOilCond, "ProcessingCost", "Processing cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			// Third service row. The subtotal counts back a fixed five rows from its own, so the
			// six service rows must stay contiguous with nothing between them.
			OpexSheet.Cells[iRow, 2].Text = "Storage";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "Storage", "Storage", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilStorage/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "StorageRate", "Storage rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Same formula shape as the rows above, bound to this row's own check, rate and
			// conversion cells and to the oil profile row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (oilProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeOilCond, "StorageCost", "Storage cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			// The three transport rows (road, rail, marine) appear only in the four liquid blocks.
			// The gas block stops after storage.
			OpexSheet.Cells[iRow, 2].Text = "Transport - road";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "TransRoad", "Transport - road", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilTransportRoad/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "TransRoadRate", "Transport - road rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (oilProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeOilCond, "TransRoadCost", "Transport - road cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			// Check node key TransRail. Its rate and cost nodes add Rate and Cost to the same
			// stem, the pattern every service row follows.
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "TransRail", "Transport - rail", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilTransportRail/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "TransRailRate", "Transport - rail rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (oilProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeOilCond, "TransRailCost", "Transport - rail cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			// Last oil/condensate service row. The subtotal row comes directly after it, and the
			// -5 offset in the subtotal formula depends on that.
			OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "TransMarine", "Transport - marine", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffOilTransportMarine/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeOilCond, "TransMarineRate", "Transport - marine rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (oilProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Registers the last yearly cost of the block. No node is created for the subtotal or
			// grand-total rows; those exist only on the sheet.
			OpexNode.CreateYearlyValue(OpexSheet, nodeOilCond, "TransMarineCost", "Transport - marine cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			// The subtotal row's column 5 sums across all years for a lifetime total. Column 6
			// holds the year-1 subtotal, and the fill at the end extends it to the other years.
			iRow++;
			ShowHeaderText(iRow);
			// For example, if this subtotal is zero-based row 40, its range is 1-based rows 35 to
			// 40, which are zero-based rows 34 to 39, the six service rows. The term later
			// appended to TariffReceived points at 1-based row 41.
			OpexSheet.Cells[iRow, 1].Text = "Total oil / condensate";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Each year's subtotal is rounded before this sum, so the lifetime figure adds rounded
			// values. For example, years of 1,234,567 and 2,000,400 round to 1,235,000 and
			// 2,000,000, giving 3,235,000 here.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// In 1-based terms the current row is iRow+1, so iRow-5 to iRow covers the six oil
			// lines directly above. The result is rounded to the nearest thousand (-3). For
			// example, 1,234,567 becomes 1,235,000.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + this._dataCol1s + (iRow - 5).ToString() + ":" + this._dataCol1s + iRow.ToString() + ")", -3));
			// Totals use the LcCur style in both the lifetime and the year columns, unlike the
			// EdNo style of the service costs.
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			
			// Each block appends "+" and its subtotal's cell, for example "+G40". The leading "+"
			// leaves the final formula valid as a unary plus.
			TariffReceived += "+" + this._dataCol1s + (iRow + 1).ToString();
			
			iRow++;
			// Spacer between the oil/condensate subtotal and the next block.
			OpexSheet.Rows[iRow].Height = 7F;
			
			// Called on the spacer after the oil subtotal. sumCol carries into this call whatever
			// the previous call left in it.
			InsertPageBreak(ref sumCol, iRow, 6);

			/*** GAS ***/

			iRow++;
			ShowHeaderText(iRow);
			// Gas block heading. Its service rows follow with the same column layout as the oil
			// rows.
			OpexSheet.Cells[iRow, 1].Text = "-- Gas --";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The gas heading uses the liquid volume-flow unit, not the tariff unit, to match the
			// gas rate units below.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + productionProfileUnits.Abbr + "\"");
			OpexSheet.Cells[iRow, 5].StyleName = "Years";
			
			// Child node for the three gas service rows. It uses the same keys as the liquid
			// blocks, minus the transport ones.
			OpexNode nodeGas = OpexNode.Create(nodeTariff, "Gas", "Gas");

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Pipeline";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGas, "Pipeline", "Pipeline", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Gas rates are scaled by Tariff_Gas_Conversion instead of the liquid name.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasPipeline/Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			// The gas rate node takes currency per liquid volume-flow unit, the same unit as the
			// gas heading, not the tariff unit.
			OpexNode.CreateValue(OpexSheet, nodeGas, "PipelineRate", "Pipeline rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(productionProfileUnits.Abbr));

			// Gas service rows store gasTariffConversion, not the oil factor, in their conversion
			// cell.
			OpexSheet.Cells[iRow, this._colConversionn].Value = gasTariffConversion;
			// This uses the same pattern as the oil lines but reads the gas profile row and
			// Tariff_Gas_Conversion.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Gas pipeline cost node, keyed PipelineCost like the oil one but registered under
			// nodeGas.
			OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "PipelineCost", "Pipeline cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Processing";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGas, "Processing", "Processing", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The gas processing rate comes from _TariffGasProcessing. The gas input names follow
			// the pattern _TariffGas plus the service.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasProcessing/Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeGas, "ProcessingRate", "Processing rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(productionProfileUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = gasTariffConversion;
			// Second gas service row. It uses the same formula with this row's own check, rate and
			// conversion cells and the gas profile row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "ProcessingCost", "Processing cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Storage";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGas, "Storage", "Storage", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasStorage/Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeGas, "StorageRate", "Storage rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(productionProfileUnits.Abbr));
			
			OpexSheet.Cells[iRow, this._colConversionn].Value = gasTariffConversion;
			// Last gas service row. The gas subtotal is the next row, and its three-row range ends
			// here.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "StorageCost", "Storage cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			// Gas has only three lines (pipeline, processing, storage) and no transport lines. Its
			// subtotal therefore spans three rows.
			iRow++;
			ShowHeaderText(iRow);
			// Gas subtotal row. For example, at zero-based row 60 its range is 1-based rows 58 to
			// 60, which are zero-based rows 57 to 59, the three gas service rows.
			OpexSheet.Cells[iRow, 1].Text = "Total gas";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// In 1-based terms, iRow-2 to iRow covers the three gas lines above this row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + this._dataCol1s + (iRow - 2).ToString() + ":" + this._dataCol1s + iRow.ToString() + ")", -3));
			// Same LcCur style as the oil subtotal, so all five subtotals look alike.
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// Second term of the grand-total formula, pointing at the gas subtotal's 1-based row.
			TariffReceived += "+" + this._dataCol1s + (iRow + 1).ToString();

			iRow++;
			OpexSheet.Rows[iRow].Height = 7F;

			// Page-break call before the NGL block, with 9 as the last argument. sumCol carries
			// over from the call before the gas block.
			InsertPageBreak(ref sumCol, iRow, 9);

			/*** NGL ***/

			iRow++;
			ShowHeaderText(iRow);
			// NGL block heading. The NGL, LPG and gasoline blocks all repeat the oil/condensate
			// layout, differing only in node, named inputs and profile row.
			OpexSheet.Cells[iRow, 1].Text = "-- NGL --";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Heading unit is currency per tariff unit, as for oil, not the volume-flow unit used
			// by gas.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + tariffUnits.Abbr + "\"");
			OpexSheet.Cells[iRow, 5].StyleName = "Years";
			
			// Child node for the six NGL service rows.
			OpexNode nodeNGL = OpexNode.Create(nodeTariff, "Ngl", "NGL");

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Pipeline";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "Pipeline", "Pipeline", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// NGL rates read names starting _TariffNGL and divide by Tariff_Liquid_Conversion,
			// like the oil rates.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLPipeline/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "PipelineRate", "Pipeline rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			// Holds the oil factor, since NGL is converted in the oil rate unit.
			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Each NGL line reads the NGL profile row, which carries the oil conversion factor.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (nglProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeNGL, "PipelineCost", "Pipeline cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Processing";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "Processing", "Processing", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLProcessing/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "ProcessingRate", "Processing rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Processing cost for NGL. It reads nglProdRow for production and this row for the
			// check, rate and conversion.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (nglProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeNGL, "ProcessingCost", "Processing cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Storage";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "Storage", "Storage", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLStorage/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "StorageRate", "Storage rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Storage cost for NGL, the third of the six rows the subtotal sums.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (nglProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeNGL, "StorageCost", "Storage cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - road";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "TransRoad", "Transport - road", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRoad/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "TransRoadRate", "Transport - road rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Road transport cost for NGL, the fourth of the six rows the subtotal sums.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (nglProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeNGL, "TransRoadCost", "Transport - road cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "TransRail", "Transport - rail", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportRail/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "TransRailRate", "Transport - rail rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Rail transport cost for NGL, the fifth of the six rows the subtotal sums.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (nglProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeNGL, "TransRailCost", "Transport - rail cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "TransMarine", "Transport - marine", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffNGLTransportMarine/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeNGL, "TransMarineRate", "Transport - marine rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Marine transport cost for NGL, the last row before the NGL subtotal.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (nglProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeNGL, "TransMarineCost", "Transport - marine cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			// NGL subtotal row. Its lifetime and year-1 cells are built the same way as the oil
			// subtotal's.
			OpexSheet.Cells[iRow, 1].Text = "Total NGL";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// The NGL block has six lines, like oil, so it uses the same offset of -5.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + this._dataCol1s + (iRow - 5).ToString() + ":" + this._dataCol1s + iRow.ToString() + ")", -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// Third term of the grand-total formula, for the NGL subtotal.
			TariffReceived += "+" + this._dataCol1s + (iRow + 1).ToString();

			iRow++;
			OpexSheet.Rows[iRow].Height = 7F;

			// Page-break call before the LPG block, again with 9 as the last argument.
			InsertPageBreak(ref sumCol, iRow, 9);

			/*** LPG ***/

			iRow++;
			ShowHeaderText(iRow);
			// LPG block heading, with the same layout as the NGL block.
			OpexSheet.Cells[iRow, 1].Text = "-- LPG --";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + tariffUnits.Abbr + "\"");
			OpexSheet.Cells[iRow, 5].StyleName = "Years";
			
			// Child node for the six LPG service rows.
			OpexNode nodeLPG = OpexNode.Create(nodeTariff, "Lpg", "LPG");

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Pipeline";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "Pipeline", "Pipeline", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// LPG rates read names starting _TariffLPG, scaled by Tariff_Liquid_Conversion.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGPipeline/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "PipelineRate", "Pipeline rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			// Holds the oil factor again, since LPG shares the oil rate unit.
			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Each LPG line reads the LPG profile row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (lpgProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeLPG, "PipelineCost", "Pipeline cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Processing";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "Processing", "Processing", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGProcessing/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "ProcessingRate", "Processing rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Processing cost for LPG. It reads lpgProdRow for production and this row for the
			// check, rate and conversion.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (lpgProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeLPG, "ProcessingCost", "Processing cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Storage";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "Storage", "Storage", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGStorage/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "StorageRate", "Storage rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (lpgProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeLPG, "StorageCost", "Storage cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - road";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "TransRoad", "Transport - road", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRoad/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "TransRoadRate", "Transport - road rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Road transport cost for LPG, the fourth of the six rows the subtotal sums.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (lpgProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeLPG, "TransRoadCost", "Transport - road cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "TransRail", "Transport - rail", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportRail/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "TransRailRate", "Transport - rail rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (lpgProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeLPG, "TransRailCost", "Transport - rail cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());
			 
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "TransMarine", "Transport - marine", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffLPGTransportMarine/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeLPG, "TransMarineRate", "Transport - marine rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Marine transport cost for LPG, the last row before the LPG subtotal.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (lpgProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeLPG, "TransMarineCost", "Transport - marine cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			// LPG subtotal row. Its lifetime and year-1 cells are built the same way as the oil
			// subtotal's.
			OpexSheet.Cells[iRow, 1].Text = "Total LPG";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			
			// The LPG block has six lines, so it uses the same offset of -5.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + this._dataCol1s + (iRow - 5).ToString() + ":" + this._dataCol1s + iRow.ToString() + ")", -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			
			// Fourth term of the grand-total formula, for the LPG subtotal.
			TariffReceived += "+" + this._dataCol1s + (iRow + 1).ToString();

			iRow++;
			// Spacer between the LPG subtotal and the gasoline block.
			OpexSheet.Rows[iRow].Height = 7F;


			// The same page-break call, with 11 as the last argument for the gasoline block.
			InsertPageBreak(ref sumCol, iRow, 11);

			/*** GASOLINE ***/

			iRow++;
			ShowHeaderText(iRow);
			// Gasoline block heading, the last of the five product blocks.
			OpexSheet.Cells[iRow, 1].Text = "-- Gasoline --";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr&\"/" + tariffUnits.Abbr + "\"");
			OpexSheet.Cells[iRow, 5].StyleName = "Years";

			// Child node for the six gasoline service rows.
			OpexNode nodeGasoline = OpexNode.Create(nodeTariff, "Gasoline", "Gasoline");

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Pipeline";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "Pipeline", "Pipeline", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Gasoline rates read names starting _TariffGasoline, scaled by
			// Tariff_Liquid_Conversion.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolinePipeline/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "PipelineRate", "Pipeline rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			// Holds the oil factor, since gasoline shares the oil rate unit.
			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Each gasoline line reads the gasoline profile row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasolineProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "PipelineCost", "Pipeline cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Processing";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "Processing", "Processing", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineProcessing/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "ProcessingRate", "Processing rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Processing cost for gasoline. It reads gasolineProdRow for production and this row
			// for the check, rate and conversion.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasolineProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "ProcessingCost", "Processing cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Storage";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "Storage", "Storage", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineStorage/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "StorageRate", "Storage rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasolineProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "StorageCost", "Storage cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - road";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransRoad", "Transport - road", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRoad/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransRoadRate", "Transport - road rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Road transport cost for gasoline, the fourth of the six rows the subtotal sums.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasolineProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "TransRoadCost", "Transport - road cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - rail";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransRail", "Transport - rail", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportRail/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransRailRate", "Transport - rail rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasolineProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "TransRailCost", "Transport - rail cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transport - marine";
			OpexSheet.Cells[iRow, 3].Value = false;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransMarine", "Transport - marine", QValueType.TLl, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_TariffGasolineTransportMarine/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeGasoline, "TransMarineRate", "Transport - marine rate", QValueType.T, iRow, 5, GetCurrencyPerUnit(tariffUnits.Abbr));

			OpexSheet.Cells[iRow, this._colConversionn].Value = oilTariffConversion;
			// Last gasoline service row. The gasoline subtotal directly follows it.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + pipelineInputCellAddress + (iRow + 1).ToString() + "=false,0,1000000*" + this._dataCol1s + (gasolineProdRow + 1).ToString() + "*" + this._dataColns + (iRow + 1).ToString() + ")*" + this._colConversions + (iRow + 1).ToString() + "*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGasoline, "TransMarineCost", "Transport - marine cost", QValueType.T, iRow, 6, this._fieldLife, GetCurrency());

			iRow++;
			ShowHeaderText(iRow);
			// Gasoline subtotal row, the last subtotal that the grand total refers to.
			OpexSheet.Cells[iRow, 1].Text = "Total gasoline";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// The gasoline block has six lines, so it uses the same offset of -5.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + this._dataCol1s + (iRow - 5).ToString() + ":" + this._dataCol1s + iRow.ToString() + ")", -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			
			// After this line the string holds one term for each of the five product subtotals.
			TariffReceived += "+" + this._dataCol1s + (iRow + 1).ToString();

			iRow++;
			// Spacer before the grand total.
			OpexSheet.Rows[iRow].Height = 7F;

			iRow++;
			// Grand-total row. Its year-1 cell adds the five subtotals, which are already rounded,
			// and does not round again. For example, subtotals of 1,235,000, 0, 40,000, 0 and
			// 2,000 give 1,277,000.
			OpexSheet.Cells[iRow, 1].Text = "Total tariffs received";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The lifetime grand total is the sum of the yearly grand totals across all fieldLife
			// year columns.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString() + ")");
			// Same LcCur style as the subtotals' lifetime cells.
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// With an empty string, year 1 is given a plain 0 instead of a formula.
			if (TariffReceived.Length == 0)
				OpexSheet.Cells[iRow, 6].Value = 0;
			else
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], TariffReceived);

			// The grand-total row is the last row of the range that the fill below copies across
			// the year columns.
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// This copies column 6 from the oil profile row down to this total row into the next
			// fieldLife-1 columns. Relative references step one year per column, while $-anchored
			// and named references stay put. For example, with a 20-year life columns 7 to 25 are
			// filled, giving 20 year columns. Rows with nothing in column 6, such as headings,
			// spacers and check rows' empty cells, copy as empty.
			OpexSheet.FillRange(oilProdRow, 6, iRow - oilProdRow + 1, 1, this._fieldLife - 1, FillDirection.Right);

			// Leaves iRow one row below the grand total. That row is both the position returned to
			// the caller and the value stored in the Tag below.
			iRow++;

			// The row just after the section is stored on the section's first row, so later code
			// can read it from the sheet.
			OpexSheet.Cells[processRow, 1].Tag = iRow;
		}
		#endregion
		
	}
}
