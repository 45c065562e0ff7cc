/*
 * Lays out the tariff part of the offshore opex sheet and registers its inputs and results as
 * OpexNode values. Tariffs creates the "Tar" node, calls TariffsPaid and then TariffsReceived, and
 * adds a summary block of paid, received and net totals. All of them share the iRow cursor, which
 * each step advances past the rows it writes. Cell formulas are written only in the first year
 * column (6) and then copied across the remaining years with FillRange, so their relative
 * references move to each year. Row indexes are 0-based in the sheet API but 1-based inside
 * formula strings, which is why many references add 1.
 */
using System;
using System.Globalization;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using RalnoTo.Questor.Core;
using System.Text;
using System.Linq;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
    {
		/// <summary>
		/// Each section's first row gets a Tag holding the row just past that section. The summary
		/// rows' Tags point back to where the paid and received sections start.
		/// </summary>
		private void Tariffs(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			OpexNode nodeTariffs = OpexNode.Create(nodeParent, "Tar", "Tariffs");
			// Tariffs paid
			int iRowTariffPaidTotal = iRow + 1;
			// TariffsPaid first moves iRow down one and uses that row as its section start.
			// iRowTariffPaidTotal therefore names the same row, and the summary row stores it in
			// its Tag.
			TariffsPaid(OpexSheet, nodeTariffs, ref iRow);
			// TariffsPaid leaves iRow one past its "Total tariffs paid" row, so iRow - 1 is that
			// total row (0-based).
			int iRowTariffPaidTotal0 = iRow - 1;
			// Tariffs Received
			int iRowTariffReceivedTotal = iRow + 1;
			TariffsReceived(OpexSheet, nodeTariffs, ref iRow);
			// Same rule for TariffsReceived: this is the row just before the one it leaves in
			// iRow.
			int iRowTariffReceivedTotal0 = iRow - 1;

			// Tariffs Total
			iRow = iRow + 1;
			int iRowTariffTotal = iRow;
			// First row of the summary block. This row also receives the block-end Tag at the
			// bottom of the method.
			_rowTRStart = iRow;

			DefineColumnWidths(iRow, 7);

			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 0].Text = "Tariffs";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";		

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;


			// Insert years
			QUnit qUnitProdRate1 = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Rate1).DefaultQUnit;
			// Stores the reciprocal of the default-unit-to-b/d factor. If Convert returns 4, the
			// cell holds 0.25. A zero result is left at zero so there is no division by zero.
			double dblRateConv1 = CoreUnitDatabase.Convert(QUnitCategoryID.Rate1, qUnitProdRate1.ID, QUnitID.Rate1_b_d, 1.0);
			if (dblRateConv1 != 0.0)
				dblRateConv1 = 1 / dblRateConv1;

			QUnit qUnitProdRate2 = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Rate).DefaultQUnit;
			double dblRateConv2 = CoreUnitDatabase.Convert(QUnitCategoryID.Rate, qUnitProdRate2.ID, QUnitID.Rate_MMSCF_d, 1.0);
			if (dblRateConv2 != 0.0)
				dblRateConv2 = 1 / dblRateConv2;

			// Tariffs adds these two named cells only after TariffsPaid has already written
			// formulas that divide by Tariff_Liquid_Conversion and Tariff_Gas_Conversion. The
			// names must exist before the sheet evaluates those formulas.
			OpexSheet.Cells[iRow, _colConversionn].Value = dblRateConv1;
			OpexSheet.AddCustomName("Tariff_Liquid_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
			OpexSheet.Cells[iRow + 1, _colConversionn].Value = dblRateConv2;
			OpexSheet.AddCustomName("Tariff_Gas_Conversion", OpexSheet.Cells[iRow + 1, _colConversionn].ToString(), 0, 0);

			InsertYears(ref iRow);

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			iRow = iRow + 1;
			// Kept in a field so that other code can find the paid summary row.
			_rowTariffPaidTotal = iRow;

			ShowHeaderText(iRow);
			// Links this summary row back to the first row of the paid section.
			OpexSheet.Cells[iRow, 0].Tag = iRowTariffPaidTotal;
			OpexSheet.Cells[iRow, 1].Text = "Tariffs paid";
			OpexSheet.Cells[iRow, 1].StyleName = "btnTariffPaidCost";
			OpexSheet.Cells[iRow, 1].ColumnSpan = 2;

			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			// Sums exactly _fieldLife year cells, columns 6 to _fieldLife + 5. For example, a
			// 20-year field gives columns 6 to 25.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// The 0-based total row plus 1 gives the 1-based reference to the first year cell of
			// "Total tariffs paid". FillRange later shifts the column for each year.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRowTariffPaidTotal0 + 1).ToString());
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			iRow = iRow + 1;
			_rowTariffReceivedTotal = iRow;

			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 0].Tag = iRowTariffReceivedTotal;
			OpexSheet.Cells[iRow, 1].Text = "Tariffs received";
			OpexSheet.Cells[iRow, 1].StyleName = "btnTariffReceivedCost";
			OpexSheet.Cells[iRow, 1].ColumnSpan = 2;

			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// Same reference pattern, pointing at the received section's total row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRowTariffReceivedTotal0 + 1).ToString());
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Tariffs total";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// The summary rows sit at R (paid), R + 1 (received), R + 2 (spacer) and R + 3
			// (total). Here iRow is R + 3, so iRow - 2 and iRow - 1 are the 1-based numbers of the
			// paid and received rows. The total is paid minus received.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRow - 2).ToString() + "-" + _dataCol1s + (iRow - 1).ToString());
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// Copies column 6 of the four rows from the paid summary to the total into the next
			// _fieldLife - 1 columns. This covers every year after the first; the spacer row has
			// nothing in column 6.
			OpexSheet.FillRange(iRow - 3, 6, 4, 1, _fieldLife - 1, FillDirection.Right);

			iRow = iRow + 1;

			// The block's start row records the row just past the block.
			OpexSheet.Cells[iRowTariffTotal, 1].Tag = iRow;
		}


		/// <summary>
		/// Writes the liquid and gas production profiles as literal yearly values. It then adds
		/// transportation and processing cost rows for each product, each gated by a checkbox,
		/// followed by product totals and a grand total.
		/// </summary>
		private void TariffsPaid(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			// MainProduct decides which export method counts as nExport. It also decides which
			// rule sets the default checkbox values.
			bool blnPresumeProduct = _qFDL["MainProduct"].ToBoolean();
			string strExportTotalReceived = "";
			// An absolute reference to column 3, where the checkboxes sit. Each cost formula
			// appends its own 1-based row number.
			string nCarrier = @"$" + GetColLetter(3) + @"$";


			iRow = iRow + 1;
			// Section start row. Its Tag is set at the end to the row after the section.
			int iRowTariffPaidTotal = iRow;
			DefineColumnWidths(iRow, 7);

			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 0].Text = "Tariffs paid";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			OpexNode nodeTariffPaid = OpexNode.Create(nodeParent, "Paid", "Tariffs paid");
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			// Insert years
			InsertYears(ref iRow);

			// Liquid production profile
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 1].Text = "Liquid production profile";
			ShowHeaderText(iRow);

			QUnit qUnitProdRate1 = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.LiquidRate).DefaultQUnit;
			double dblRateConv1 = CoreUnitDatabase.Convert(QUnitCategoryID.LiquidRate, qUnitProdRate1.ID, QUnitID.LiquidRate_b_d, 1.0);
			OpexSheet.Cells[iRow, 4].Text = qUnitProdRate1.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = dblRateConv1;
			OpexSheet.AddCustomName(@"Tariff_Liquid_Profile_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
			// The profile must hold at least _fieldLife values, otherwise the loop indexes past
			// its end. The invariant culture keeps '.' as the decimal separator in the formula
			// text.
			double[] pdblRateProfile1 = _qFDL["OilProfile"].ToArray(qUnitProdRate1.ID);
			for (int iYear = 0; iYear < _fieldLife; iYear++)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, iYear + 6], pdblRateProfile1[iYear].ToString(CultureInfo.InvariantCulture));
				OpexSheet.Cells[iRow, iYear + 6].StyleName = "EdNo2dp";
			}
			OpexSheet.AddCustomName(@"Tariffs_Paid_Profile_Liquids", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

			OpexNode.CreateYearlyValue(OpexSheet, nodeTariffPaid, @"LiqPP", "Liquid production profile", QValueType.Rate1, iRow, 6, _fieldLife, qUnitProdRate1.Abbr);
			// Kept so the liquid cost formulas can reference the first-year profile cell.
			int iRowLiqProdProfile = iRow;

			// Gas Production profile
			double dblSalesGasFactor = SalesGasFactor.Calculate(_profile);
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
			ShowHeaderText(iRow);

			QUnit qUnitProdRate = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasRate).DefaultQUnit;
			double dblRateConv = CoreUnitDatabase.Convert(QUnitCategoryID.GasRate, qUnitProdRate.ID, QUnitID.GasRate_MMSCF_d, 1.0);
			OpexSheet.Cells[iRow, 4].Text = qUnitProdRate.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, _colConversionn].Value = dblRateConv;
			OpexSheet.AddCustomName(@"Tariff_Gas_Profile_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
			double[] pdblRateProfile = _qFDL["GasProfile"].ToArray(qUnitProdRate.ID);
			for (int iYear = 0; iYear < _fieldLife; iYear++)
			{
				double dblValue = pdblRateProfile[iYear] * dblSalesGasFactor;
				SetSpreadFormula(OpexSheet.Cells[iRow, iYear + 6], dblValue.ToString(CultureInfo.InvariantCulture));
				OpexSheet.Cells[iRow, iYear + 6].StyleName = "EdNo2dp";
			}
			OpexSheet.AddCustomName(@"Tariffs_Paid_Profile_Gas", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

			OpexNode.CreateYearlyValue(OpexSheet, nodeTariffPaid, @"GasPP", "Gas production profile", QValueType.Rate1, iRow, 6, _fieldLife, qUnitProdRate.Abbr);

			int iRowGasProdProfile = iRow;

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			int nPrimary = _profile.Properties["PrimaryExportMethodID"].ToInt();
			int nSecondary = _profile.Properties["SecondaryExportMethodID"].ToInt();
			int nExport = 0;
			int nExport2 = 0;
			// When MainProduct is false the two export methods are swapped, so nExport takes the
			// secondary method.
			if (blnPresumeProduct)
			{
				nExport = nPrimary;
				nExport2 = nSecondary;
			}
			else
			{
				nExport = nSecondary;
				nExport2 = nPrimary;
			}

			// Default for the liquid processing checkbox. It is true only when MainProduct is set,
			// _Production is false, and either nExport is not 2 or _noOffshoreLoadings is nonzero.
			bool blnExportOil = false;
			if (blnPresumeProduct)
			{
				if (_Production == false)
				{
					if (nExport != 2 || _noOffshoreLoadings != 0)
					{
						blnExportOil = true;
					}
				}
			}

			// Default for the liquid transportation checkbox. With MainProduct set, nExport 2 and
			// no offshore loadings, it stays false. Without MainProduct, the export must exceed 2
			// or loadings must be nonzero.
			bool blnExportTrans = false;
			if (!blnPresumeProduct)
			{
				if (nExport > 2 || _noOffshoreLoadings != 0)
				{
					blnExportTrans = true;
				}
			}
			else
			{
				if (nExport != 2 || _noOffshoreLoadings != 0)
				{
					blnExportTrans = true;
				}
			}


			// Default for the gas processing checkbox. It can be true only when MainProduct is
			// false and _Production is false, and then only if nExport2 is not 1.
			bool blnExportOil2 = false;
			if (!blnPresumeProduct)
			{
				if (_Production == false)
				{
					if (nExport2 != 1)
					{
						blnExportOil2 = true;
					}
				}
			}

			// Default for the gas transportation checkbox. With MainProduct it needs nExport2 of
			// at least 4; otherwise any nExport2 other than 1.
			bool blnExportTrans2 = false;
			if (blnPresumeProduct)
			{
				if (nExport2 >= 4)
				{
					blnExportTrans2 = true;
				}
			}
			else
			{
				if (nExport2 != 1)
				{
					blnExportTrans2 = true;
				}
			}



			// These default units only label the rate column and give the unit text for the rate
			// nodes.
			QUnit qUnitPropRate = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Rate1).DefaultQUnit;
			QUnit qUnitGasRate = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Rate).DefaultQUnit;



			// tariff rate
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 5].Text = "Tariff rate";
			OpexSheet.Cells[iRow, 5].StyleName = "Years";


			// Oil / Condensate Tariff
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "-- Oil / condensate --";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Builds a label such as the currency followed by "/" and the unit abbreviation.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"Curr&""/" + qUnitPropRate.Abbr + @"""");
			OpexSheet.Cells[iRow, 5].StyleName = "Years";

			OpexNode nodeTariffPaidLiq = OpexNode.Create(nodeTariffPaid, "OilCond", "Oil / condensate");

			// The same default-to-b/d factor as the profile row. It is written into each liquid
			// cost row's conversion column.
			double dblcnv = CoreUnitDatabase.Convert(QUnitCategoryID.LiquidRate, qUnitProdRate1.ID, QUnitID.LiquidRate_b_d, 1.0);

			// Transportation
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation";
			// Only the starting state of the checkbox. The cost formula reads the cell, so a user
			// change takes effect.
			OpexSheet.Cells[iRow, 3].Value = blnExportTrans;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeTariffPaidLiq, "TransEnabled", "Transportation", QValueType.YesNo, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The rate is the named input rate divided by Tariff_Liquid_Conversion, a name that
			// Tariffs defines after this method returns.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"_Transportation_Paid_Rate_Liquid/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeTariffPaidLiq, "TransRate", "Transportation rate", QValueType.Rate1, iRow, 5, GetCurrencyPerUnit(qUnitPropRate.Abbr));
			OpexSheet.Cells[iRow, _colConversionn].Value = dblcnv;
			// If the checkbox in this row is false, the year's cost is 0. Otherwise the cost is
			// 1000000 × the profile cell for that year × the _dataColns cell of this row × the
			// _colConversions cell of this row × Tariff_Liquid_Conversion. The profile reference
			// column is relative, so FillRange moves it year by year.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], @"IF(" + nCarrier.ToString() + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iRowLiqProdProfile + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + @")*$" + _colConversions + (iRow + 1).ToString() + @"*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariffPaidLiq, "TransCost", "Transportation cost", QValueType.Rate1, iRow, 6, _fieldLife, GetCurrency());

			// Processing
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Processing";
			OpexSheet.Cells[iRow, 3].Value = blnExportOil;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeTariffPaidLiq, "ProcEnabled", "Processing", QValueType.YesNo, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"_Processing_Paid_Rate_Liquid/Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeTariffPaidLiq, "ProcRate", "Processing rate", QValueType.Rate1, iRow, 5, GetCurrencyPerUnit(qUnitPropRate.Abbr));
			OpexSheet.Cells[iRow, _colConversionn].Value = dblcnv;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], @"IF(" + nCarrier.ToString() + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iRowLiqProdProfile + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + @")*$" + _colConversions + (iRow + 1).ToString() + @"*Tariff_Liquid_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariffPaidLiq, "ProcCost", "Processing cost", QValueType.Rate1, iRow, 6, _fieldLife, GetCurrency());

			// Total Tariff
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total oil / condensate";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The sum runs over 1-based rows iRow - 2 to iRow. That is the product header row,
			// whose column 6 is empty, plus the transportation and processing rows. The result is
			// passed to SpreadHelper.Round with -3.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(@"SUM(" + _dataCol1s + (iRow - 2).ToString() + @":" + _dataCol1s + iRow.ToString() + @")", -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// Collects "+cell" references to each product total. This yields a formula such as
			// "+X12+X20" for the grand total.
			strExportTotalReceived = strExportTotalReceived + @"+" + _dataCol1s + (iRow + 1).ToString();

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;


			// Gas Tariff
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "-- Gas --";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"Curr&""/" + qUnitGasRate.Abbr + @"""");
			OpexSheet.Cells[iRow, 5].StyleName = "Years";

			OpexNode nodeTariffPaidGas = OpexNode.Create(nodeTariffPaid, "Gas", "Gas");
			// The same default-to-MMSCF/d gas factor as the profile row, written into each gas
			// cost row.
			double dbl2cnv = CoreUnitDatabase.Convert(QUnitCategoryID.GasRate, qUnitProdRate.ID, QUnitID.GasRate_MMSCF_d, 1.0);


			// Transportation
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation";
			OpexSheet.Cells[iRow, 3].Value = blnExportTrans2;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeTariffPaidGas, "TransEnabled", "Transportation", QValueType.YesNo, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"_Transportation_Paid_Rate_Gas/Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeTariffPaidGas, "TransRate", "Transportation rate", QValueType.Rate1, iRow, 5, GetCurrencyPerUnit(qUnitGasRate.Abbr));
			OpexSheet.Cells[iRow, _colConversionn].Value = dbl2cnv;
			// The same structure as the liquid cost formula, but it reads the gas profile row and
			// Tariff_Gas_Conversion.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], @"IF(" + nCarrier.ToString() + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iRowGasProdProfile + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + @")*$" + _colConversions + (iRow + 1).ToString() + @"*Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariffPaidGas, "TransCost", "Transportation cost", QValueType.Rate1, iRow, 6, _fieldLife, GetCurrency());

			// Processing
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Processing";
			OpexSheet.Cells[iRow, 3].Value = blnExportOil2;
			OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeTariffPaidGas, "ProcEnabled", "Processing", QValueType.YesNo, iRow, 3);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"_Processing_Paid_Rate_Gas/Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo4dp";
			OpexNode.CreateValue(OpexSheet, nodeTariffPaidGas, "ProcRate", "Processing rate", QValueType.Rate1, iRow, 5, GetCurrencyPerUnit(qUnitGasRate.Abbr));
			OpexSheet.Cells[iRow, _colConversionn].Value = dbl2cnv;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], @"IF(" + nCarrier.ToString() + (iRow + 1).ToString() + @"=false,0,1000000*" + _dataCol1s + (iRowGasProdProfile + 1).ToString() + "*" + _dataColns + (iRow + 1).ToString() + @")*$" + _colConversions + (iRow + 1).ToString() + @"*Tariff_Gas_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeTariffPaidGas, "ProcCost", "Processing cost", QValueType.Rate1, iRow, 6, _fieldLife, GetCurrency());

			// Total Tariff
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total gas";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(@"SUM(" + _dataCol1s + (iRow - 2).ToString() + @":" + _dataCol1s + iRow.ToString() + @")", -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			strExportTotalReceived = strExportTotalReceived + @"+" + _dataCol1s + (iRow + 1).ToString();

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;


			// Tariffs Total
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 1].Text = "Total tariffs paid";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			SetSpreadFormula(OpexSheet.Cells[iRow, 5], @"SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Falls back to a literal 0 when no product total has been appended.
			if (strExportTotalReceived.Length == 0)
			{
				OpexSheet.Cells[iRow, 6].Value = 0;
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], strExportTotalReceived);
			}
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// Copies the first-year formulas from the row below the gas profile down through the
			// grand total into the remaining years. The profile rows above already hold a literal
			// value for each year, so they are left out.
			OpexSheet.FillRange(iRowGasProdProfile + 1, 6, iRow - iRowGasProdProfile + 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow = iRow + 1;

			// Marks the end of this section on its start row. Tariffs relies on iRow now being one
			// past "Total tariffs paid".
			OpexSheet.Cells[iRowTariffPaidTotal, 1].Tag = iRow;
		}

    }
}
