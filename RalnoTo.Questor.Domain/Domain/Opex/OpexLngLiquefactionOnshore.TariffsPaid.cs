/*
 * Builds the "Tariffs paid" block of an onshore LNG liquefaction opex spreadsheet, starting just
 * below the row the caller passes in iRow. It first writes yearly production profile rows for gas,
 * NGL, LPG and gasoline. The gas profile comes from a workbook range, while the liquid profiles
 * come from export rates summed over the project's non-ghosted liquefaction components. Each
 * product then gets tariff rows, each gated by a Yes/No check and scaled by a named rate and a
 * unit conversion factor, followed by a product total; a grand total adds the four product totals.
 * Every formula is written only in the first year column, and a final FillRange copies them across
 * the field life. The method records the section start in _rowTRPStart, leaves iRow past the last
 * row, and stores that next row in the Tag of the section's top row.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using FarPoint.CalcEngine;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexLngLiquefactionOnshore : OpexBase
	{
		// Columns of the tariffs paid section, as OpexLngRegasOnshore lays them out: the labels,
		// the Yes/No switch, the unit, and the first year; the section spans 7 column widths.
		private const int _colLabel = 0;
		/// <summary>
		/// _colParam is the column holding each tariff row's Yes/No check (_colLabel + 3 is the
		/// same column 3), so _rateColName, which is built from it, points at those checks.
		/// </summary>
		private const int _colParam = 3;
		/// <summary>
		/// colUnit is 4, the same column as 1 + _shiftColumns, where the profile rows write their
		/// unit abbreviations.
		/// </summary>
		private const int colUnit = 4;
		/// <summary>
		/// _colYear equals _colLabel + 6, so each tariff row's first-year formula lands in the
		/// column that the final FillRange copies from.
		/// </summary>
		private const int _colYear = 6;
		private const int _shiftColumns = 3;
		private const int COST_SHEET_NO_COLS = 7;

		/// <summary>
		/// Appends the tariffs paid section below iRow and returns with iRow on the first row after
		/// it. The formulas refer to workbook names this method does not create
		/// (Gas_Production_Profile, _OnstreamDays, Curr and the _Tariff... rates), so those names
		/// must exist for the cells to evaluate.
		/// </summary>
		private void TariffsPaid(SheetView OpexSheet, ref int iRow)
		{
			// Used to reset worksheet row every time a new PageBreak is created.
			int _pageBreakRowReset = 10;

			// Collects one "+<cell>" term per product total row and becomes the Total tariffs paid
			// year formula; after the four products it reads like "+X12+X20+X28+X36", where X is
			// _dataCol1s, and the leading plus is a harmless unary plus.
			string _sumRow = string.Empty;
			// Column part of an absolute reference to the Yes/No column. Appending a one-based row
			// number gives a fully $-anchored cell, so every filled year copy still reads the same
			// check cell.
			string _rateColName = "$" + GetColLetter(_colParam) + "$";

			// Skipping a row leaves a blank row as the section's first row, which is what
			// _rowTRPStart and topRow record.
			iRow++;
			_rowTRPStart = iRow;
			int topRow = iRow;

			DefineColumnWidths(iRow, COST_SHEET_NO_COLS);

			iRow++;
			OpexSheet.Cells[iRow, _colLabel].Text = "Tariffs paid";
			OpexSheet.Cells[iRow, _colLabel].StyleName = "LcTxtBold";

			iRow++;
			// 7-point rows act as thin spacers between blocks; the same height is used before
			// every product block and before the grand total.
			OpexSheet.Rows[iRow].Height = 7.0F;

			// Populate year headers
			InsertYears(ref iRow);

			//**************************
			// Conversion factors
			//**************************
			QUnitCategory qUnitCategory = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory((int)QUnitCategoryID.Mass_GasMass_Mscf_MMscf_Scf_MMscf_Sm3);
			// The default unit of the gas mass category is the starting unit for the liquid rows'
			// factor and also supplies their unit label.
			QUnit defaultQUnit = qUnitCategory.DefaultQUnit;
			// Converting the value 1 from the default unit to Mscf yields a per-unit factor. It is
			// written as a fixed value into the conversion cell of every NGL, LPG and gasoline
			// row.
			double MassToVolumeConversionFactor = CoreUnitDatabase.Convert((int)QUnitCategoryID.Mass_GasMass_Mscf_MMscf_Scf_MMscf_Sm3, defaultQUnit.ID, (int)QUnitID.Mscf, 1);

			iRow++;
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "Gas production profile";
			ShowHeaderText (iRow);

			QUnitCategory mass2VolumeCategory = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory((int)QUnitCategoryID.MassToVolume_natGas_GsrvOilMass_GsrvOilVol_Sm3_MMscf_Scf);
			QUnit mass2Default = mass2VolumeCategory.DefaultQUnit;
			// Same approach for the mass-to-volume category, converting 1 default unit to scf_sM3.
			// This factor goes into the gas profile row and the gas Processing and Storage rows.
			double Mass2VolumeConversionFactor = CoreUnitDatabase.Convert((int)QUnitCategoryID.MassToVolume_natGas_GsrvOilMass_GsrvOilVol_Sm3_MMscf_Scf, mass2Default.ID, (int)(QUnitID.scf_sM3), 1);

			OpexSheet.Cells[iRow, 1 + _shiftColumns].Text = mass2Default.Abbr;
			OpexSheet.Cells[iRow, 1 + _shiftColumns].StyleName = "unit";

			// Stored as a plain value, not a formula, so it is fixed when the sheet is built.
			// Formulas on this row read it through _colConversions plus the one-based row number.
			OpexSheet.Cells[iRow, _colConversionn].Value = Mass2VolumeConversionFactor;
			OpexSheet.AddCustomName("Tariff_Gas_Profile_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

			// First-year gas profile: INDEX takes row 1 of Gas_Production_Profile at the column
			// number held in the year header cell, annualises it by 365.25/_OnstreamDays and
			// divides by this row's conversion factor. For example, 350 onstream days gives a
			// multiplier of 365.25/350 ≈ 1.0436.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colYear],
				"INDEX(Gas_Production_Profile,1," + _dataCol1s + (_yearRow) + ")*(365.25/_OnstreamDays)/" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colYear].StyleName = "EdNo2dp";


			// Names the row's whole year span, _fieldLife cells starting at _colYear; a field life
			// of 20 covers columns 6 through 25. Only the first cell has a formula until the
			// FillRange at the end.
			OpexSheet.AddCustomName("Tariff_Paid_Gas_Profile", OpexSheet.Cells[iRow, _colYear, iRow, _fieldLife + _colYear - 1].ToString(), 0, 0);

			// Kept zero-based. Gas tariff formulas refer to it as gasProdTariffRow + 1, the
			// one-based row number that A1-style references need.
			int gasProdTariffRow = iRow;

			//******************************
			// Calculate NGL production rates
			//******************************

			double nglRate = 0.0;
			double lpgRate = 0.0;
			double gasolineRate = 0.0;
		
			// Adds up export rates over every project component of type LngLiquefactionOnshore
			// whose GhostedOpex is false. With no such component, all three rates stay 0 and the
			// liquid profiles come out as 0.
			foreach (QFieldDevComponent component in ((QProject)_project).Components)
			{
				if ((component.ComponentType == ComponentType.LngLiquefactionOnshore) && !component.GhostedOpex)
				{
					LngRegasOnshore qComponent = (LngRegasOnshore)(object)component;

					IComponentLngRegasOnshore icomponent = (IComponentLngRegasOnshore)qComponent;
					nglRate = nglRate + icomponent.ExportRateNgl_Mbbld;
					lpgRate = lpgRate + icomponent.ExportRateLpg_Mbbld;
					gasolineRate = gasolineRate + icomponent.ExportRateGasoline_Mbbld;
				}
			}

			double daysPerYear = 365.25;
			// Turns a daily rate into a yearly figure over 365.25 days, then divides by 1000; an
			// NGL rate of 10 gives 365.25 × 10 / 1000 = 3.6525.
			var nglProductionProfile = daysPerYear * nglRate / 1000.0; // mbbl per annum
			var lpgProductionProfile = daysPerYear * lpgRate / 1000.0; // mbbl per annum
			var gasolineProductionProfile = daysPerYear * gasolineRate / 1000.0; // mbbl per annum

			iRow++;
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "NGL production profile";
			ShowHeaderText (iRow);
			OpexSheet.Cells[iRow, 1 + _shiftColumns].Text = defaultQUnit.Abbr;
			OpexSheet.Cells[iRow, 1 + _shiftColumns].StyleName = "unit";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			// The yearly figure is baked into the formula text with invariant culture, so a
			// decimal-comma locale cannot produce a broken formula. It is divided by this row's
			// conversion factor and rounded to 2 places, so once filled every year shows the same
			// value, unlike the gas row.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colYear], RalnoTo.Questor.QuestorShared.SpreadHelper.Round("(" + nglProductionProfile.ToString(CultureInfo.InvariantCulture) + "/" + _colConversions + (iRow + 1) + ")", 2));
			OpexSheet.Cells[iRow, _colYear].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Tariff_Paid_NGL_Profile", OpexSheet.Cells[iRow, _colYear, iRow, _fieldLife + _colYear - 1].ToString(), 0, 0);

			// Zero-based row of the NGL profile; all five NGL tariff formulas point at it as
			// NGLTariffRow + 1.
			int NGLTariffRow = iRow;

			iRow++;
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "LPG production profile";
			ShowHeaderText (iRow);
			OpexSheet.Cells[iRow, 1 + _shiftColumns].Text = defaultQUnit.Abbr;
			OpexSheet.Cells[iRow, 1 + _shiftColumns].StyleName = "unit";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colYear], RalnoTo.Questor.QuestorShared.SpreadHelper.Round("(" + lpgProductionProfile.ToString(CultureInfo.InvariantCulture) + "/" + _colConversions + (iRow + 1) + ")", 2));
			OpexSheet.Cells[iRow, _colYear].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Tariff_Paid_LPG_Profile", OpexSheet.Cells[iRow, _colYear, iRow, _fieldLife + _colYear - 1].ToString(), 0, 0);

			// Zero-based row of the LPG profile, used the same way by the LPG tariff rows.
			int LPGTariffRow = iRow;

			iRow++;
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "Gasoline production profile";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1 + _shiftColumns].Text = defaultQUnit.Abbr;
			OpexSheet.Cells[iRow, 1 + _shiftColumns].StyleName = "unit";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colYear], RalnoTo.Questor.QuestorShared.SpreadHelper.Round("(" + gasolineProductionProfile.ToString(CultureInfo.InvariantCulture) + "/" + _colConversions + (iRow + 1) + ")", 2));
			OpexSheet.Cells[iRow, _colYear].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Tariff_Paid_Gasoline_Profile", OpexSheet.Cells[iRow, _colYear, iRow, _fieldLife + _colYear - 1].ToString(), 0, 0);

			// Zero-based row of the gasoline profile, used the same way by the gasoline tariff
			// rows.
			int gasolineTariffRow = iRow;


			iRow++;
			OpexSheet.Rows[iRow].Height = 7.0F;

			iRow++;
			// Heading for column 5, which holds the named rate on each tariff row and the
			// life-of-field sum on each total row.
			OpexSheet.Cells[iRow, _colLabel + 5].Text = "Tariff rate";
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "Years";

			// Create page break after Gas TRP process/storage parameters
			InsertPageBreak(ref _pageBreakRowReset, iRow, 6);

			iRow++;
			//***** Gas Transportation and Processing
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "-- Gas --";
			OpexSheet.Cells[iRow, _colLabel + 4].StyleName = "unit";
			// The gas rate heading joins whatever text the Curr name holds with "/Mscf"; the
			// liquid blocks use "/bbl" instead.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "Curr&\"/Mscf\"");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "Years";

			//*****Processing
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Processing";

			// Every tariff row starts unchecked, so its cost formula yields 0 until the user ticks
			// the box in this column.
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			// The rate cell is a formula pointing at a workbook name, so changing that named rate
			// changes this row without rebuilding the sheet.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffGasProcessing");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = Mass2VolumeConversionFactor;
			// First-year cost is 0 when the check is false. Otherwise it is 1,000,000 × the gas
			// profile's first-year value × the cell _dataColns gives on this row, all times this
			// row's conversion factor. For example, a profile of 2, a rate cell of 0.5 and a
			// factor of 1 give 1,000,000. Filling right shifts the year column but keeps the
			// profile row.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasProdTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Storage
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Storage";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffGasStorage");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = Mass2VolumeConversionFactor;
			// Storage repeats the Processing formula. It reads the same gas profile row but uses
			// its own check, rate and conversion cell.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasProdTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "Total gas";
			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			// On a total row, column 5 sums this row's own year cells from the first to the last
			// year, giving a life-of-field total rather than a rate.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "SUM(" + OpexSheet.Cells[iRow, _colLabel + 6, iRow, _fieldLife + _colYear - 1] + ")");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "LcCur";
			// One-based rows iRow-2 to iRow are zero-based rows iRow-3 to iRow-1: the "-- Gas --"
			// header, whose year cell is empty, then Processing and Storage. The -3 digit count
			// rounds to thousands, as spreadsheet ROUND does, so 1,234,567 becomes 1,235,000.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colYear], RalnoTo.Questor.QuestorShared.SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + (iRow) + ")", -3));
			OpexSheet.Cells[iRow, _colYear].StyleName = "LcCur";

			// Store total of gas transportation & processing
			_sumRow = _sumRow + "+" + _dataCol1s + (iRow + 1);

			iRow++;
			OpexSheet.Rows[iRow].Height = 7.0F;

			// Break requested on the spacer row before the NGL block, as before the LPG block.
			InsertPageBreak(ref _pageBreakRowReset, iRow, 9);

			//***** NGL Transportation and Processing
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "-- NGL --";
			OpexSheet.Cells[iRow, _colLabel + 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "Curr&\"/bbl\"");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "Years";
			//*****Processing
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Processing";

			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffNGLProcessing");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			// NGL rows use the liquids factor and point at NGLTariffRow; otherwise the IF pattern
			// matches the gas rows.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (NGLTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Storage
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Storage";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffNGLStorage");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (NGLTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - road
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - road";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffNGLTransportRoad");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (NGLTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));

			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - rail
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - rail";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffNGLTransportRail");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (NGLTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));

			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - marine
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - marine";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffNGLTransportMarine");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (NGLTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "Total NGL";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "SUM(" + OpexSheet.Cells[iRow, _colLabel + 6, iRow, _fieldLife + _colYear - 1] + ")");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "LcCur";
			// One-based iRow-5 to iRow covers the six zero-based rows above: the header plus five
			// tariff rows. If a tariff row is added to or removed from a block, this offset has to
			// change with it.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colYear], RalnoTo.Questor.QuestorShared.SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + (iRow) + ")", -3));
			OpexSheet.Cells[iRow, _colYear].StyleName = "LcCur";

			// Store total of NGL transportation & processing
			_sumRow = _sumRow + "+" + _dataCol1s + (iRow + 1);

			iRow++;
			OpexSheet.Rows[iRow].Height = 7.0F;

			InsertPageBreak(ref _pageBreakRowReset, iRow, 9);

			//***** LPG Transportation and Processing
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "-- LPG --";
			OpexSheet.Cells[iRow, _colLabel + 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "Curr&\"/bbl\"");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "Years";
			//*****Processing
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Processing";

			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffLPGProcessing");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			// LPG rows follow the NGL pattern exactly but read the LPG profile row.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (LPGTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Storage
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Storage";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffLPGStorage");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (LPGTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - road
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - road";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffLPGTransportRoad");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (LPGTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));

			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - rail
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - rail";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffLPGTransportRail");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (LPGTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));

			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - marine
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - marine";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffLPGTransportMarine");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (LPGTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "Total LPG";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "SUM(" + OpexSheet.Cells[iRow, _colLabel + 6, iRow, _fieldLife + _colYear - 1] + ")");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "LcCur";
			// Same six-row span as the NGL total: the LPG header and its five tariff rows.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colYear], RalnoTo.Questor.QuestorShared.SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + (iRow) + ")", -3));
			OpexSheet.Cells[iRow, _colYear].StyleName = "LcCur";

			// Store total of LPG transportation & processing
			_sumRow = _sumRow + "+" + _dataCol1s + (iRow + 1);

			//******* Gasoline
			iRow++;
			OpexSheet.Rows[iRow].Height = 7.0F;

			//***** Gasoline Transportation and Processing
			iRow++;
			// Here the break is requested on the gasoline header row itself, after the spacer row
			// has already been passed.
			InsertPageBreak(ref _pageBreakRowReset, iRow, 10);

			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "-- Gasoline --";
			OpexSheet.Cells[iRow, _colLabel + 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "Curr&\"/bbl\"");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "Years";
			//*****Processing
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Processing";

			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffGasolineProcessing");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			// Gasoline rows follow the same pattern, reading the gasoline profile row.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Storage
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Storage";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffGasolineStorage");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - road
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - road";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffGasolineTransportRoad");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));

			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - rail
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - rail";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffGasolineTransportRail");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			//***** Transport - marine
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 2].Text = "Transport - marine";
			OpexSheet.Cells[iRow, _colLabel + 3].Value = false;
			OpexSheet.Cells[iRow, _colLabel + 3].StyleName = "EYesNoCheck";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "_TariffGasolineTransportMarine");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "EdNo4dp";

			OpexSheet.Cells[iRow, _colConversionn].Value = MassToVolumeConversionFactor;
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 6], "IF(" + _rateColName + (iRow + 1) + "=false,0,1000000*" + _dataCol1s + (gasolineTariffRow + 1) + "*" + _dataColns + (iRow + 1) + ")*" + _colConversions + (iRow + 1));
			OpexSheet.Cells[iRow, _colLabel + 6].StyleName = "EdNo";

			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "Total gasoline";

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "SUM(" + OpexSheet.Cells[iRow, _colLabel + 6, iRow, _fieldLife + _colYear - 1] + ")");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "LcCur";
			// Same six-row span again: the gasoline header and its five tariff rows.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colYear], RalnoTo.Questor.QuestorShared.SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 5) + ":" + _dataCol1s + (iRow) + ")", -3));
			OpexSheet.Cells[iRow, _colYear].StyleName = "LcCur";

			// Store total of gasoline transportation & processing
			_sumRow = _sumRow + "+" + _dataCol1s + (iRow + 1);

			iRow++;
			OpexSheet.Rows[iRow].Height = 7.0F;

			iRow++;
			// Write TARIFFS PAID sum of yearly totals
			OpexSheet.Cells[iRow, _colLabel + 1].Text = "Total tariffs paid";
			ShowHeaderText(iRow);

			SetSpreadFormula(OpexSheet.Cells[iRow, colUnit], "Curr");
			OpexSheet.Cells[iRow, colUnit].StyleName = "unit";

			// Life-of-field total of the grand-total row, summed across its year cells like the
			// product totals.
			SetSpreadFormula(OpexSheet.Cells[iRow, _colLabel + 5], "SUM(" + OpexSheet.Cells[iRow, _colLabel + 6, iRow, _fieldLife + _colYear - 1] + ")");
			OpexSheet.Cells[iRow, _colLabel + 5].StyleName = "LcCur";
			// The first-year formula is _sumRow, the chain of first-year cells from the four
			// product total rows.
			if (_sumRow.Length == 0)
				OpexSheet.Cells[iRow, _colYear].Value = 0; // If sum row is empty, set to zero
			else
				SetSpreadFormula(OpexSheet.Cells[iRow, _colYear], _sumRow); // Else set as total of yearly cost (calculated in FPSpread as B11+B12+ ... +B27)
			// After this, FillRange covers (iRow - gasProdTariffRow) + 1 rows, from the gas
			// profile row to this grand total, one column wide, repeated _fieldLife - 1 times to
			// the right. A 20-year field gets 19 more year columns. Rows above the gas profile,
			// including the year headers, are not filled.
			OpexSheet.Cells[iRow, _colYear].StyleName = "LcCur";

			// Fill row ready for reporting
			OpexSheet.FillRange(gasProdTariffRow, _colYear, (iRow - gasProdTariffRow) + 1, 1, _fieldLife - 1, FillDirection.Right);

			// Moving past the grand total gives the caller its next free row. The same number is
			// stored in the Tag of the top row's column 1, so the section's end can be found from
			// its start.
			iRow++;
			// Store start of next row.
			OpexSheet.Cells[topRow, _colLabel + 1].Tag = iRow;
		}
	}
}
