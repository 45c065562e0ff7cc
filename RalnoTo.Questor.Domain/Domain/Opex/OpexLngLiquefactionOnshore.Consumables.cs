/*
 * Builds the consumables block of the onshore LNG liquefaction opex sheet. It writes labels, unit
 * cells, named conversion factors and spreadsheet formulas, so the sheet itself works out every
 * figure. Consumables moves down the sheet with the shared iRow cursor. It lays out per-unit power
 * inputs, a fuel gas requirement, the gas production profile, then Nitrogen, Fuel gas, Diesel,
 * Power (only when there are LNG units) and Others, each as unit cost, quantity and cost rows,
 * followed by a total. First-year formulas go in column 6 only, and one FillRange at the end
 * copies them to the other years.
 */
namespace RalnoTo.Questor.Domain.Opex
{
    using FarPoint.Win.Spread;
    using RalnoTo.Questor.Core;
    using RalnoTo.Questor.QuestorShared;
    using System;

    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        /// <summary>
        /// Expects iRow on the row before the block. On return, iRow is one past the Total cost
        /// row, and the method returns that total row's index. The height of the block depends on
        /// _noLNG, which adds one input row per LNG unit and the Power block. The width depends on
        /// _fieldLife, the number of year columns.
        /// </summary>
        private int Consumables(SheetView OpexSheet, ref int iRow)
        {
            // Page counter passed by reference to each InsertPageBreak call below, so every break
            // sees the count left by the one before.
            int PageNumber				= 14;
            // Collects a reference to each cost row, each preceded by a plus sign, to build the
            // Total cost formula.
            string costFormula			= string.Empty;
            string PowerFormulaOnStream = string.Empty;
			string PowerFormula			= string.Empty;

            // Formula text, not a literal label: each cost row's unit cell points at the sheet's
            // Curr name, so the currency shown follows that cell.
            const string PowerCFormula = "Curr";
            QUnit barrelQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.LiquidVolume).DefaultQUnit;
            // Number of barrels in one default liquid volume unit; diesel barrels are divided by
            // it for display.
            double barrelQUnitConversion = CoreUnitDatabase.Convert(QUnitCategoryID.LiquidVolume, barrelQUnit.ID, QUnitID.BBL, 1);
            QUnit gasVolQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasVolume).DefaultQUnit;
			// Number of mSCF in one default gas volume unit, stored below as GasVolumeConversion
			// for the fuel gas unit cost and quantity.
			double gasVolQUnitConversion = CoreUnitDatabase.Convert( QUnitCategoryID.GasVolume, gasVolQUnit.ID, QUnitID.mSCF, 1 );

			iRow = iRow + 1;
			// Column 1 of this first row receives the block's end row as a Tag at the very end.
			int startRow = iRow;
			this._rowCNStart = iRow;
			this.DefineColumnWidths( iRow, 3 );

			iRow++;

            OpexSheet.Cells[iRow, 0].Text = "Consumables";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			// PFPower and LNGPower both name column 5 of the Consumables heading row.
			OpexSheet.AddCustomName("PFPower", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexSheet.AddCustomName("LNGPower", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

            // Power/ fuel gas calculations

			if (this._noLNG > 0)
            {
                // Power generation inputs exist only when there are LNG units; otherwise
                // _Con_FuelGasRqd gets the formula 0.
                iRow = iRow + 1;
                OpexSheet.Rows[iRow].Height = 7;

                iRow = iRow + 1;
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Power generation";

				QUnit PowerQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory( QUnitCategoryID.Power ).DefaultQUnit;
				double PowerMWQUnitConversion2 = CoreUnitDatabase.Convert( QUnitCategoryID.Power, PowerQUnit.ID, QUnitID.KiloWatts, 1 );

				// Number of kilowatts in one default power unit. It is named PowerMWConversion,
				// and formulas multiply each unit's displayed power by it.
				OpexSheet.Cells[iRow, this._colConversionn].Value = PowerMWQUnitConversion2;
				OpexSheet.AddCustomName( "PowerMWConversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0 );

               
                // Power generation input begin

                if (this._noLNG > 0)
                {
                    iRow = iRow + 1;
                    this.ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 1].Text = "LNG liquefaction facilities";

                    // One row per LNG unit, counted from 1 to match the numbered _LNG_*_n input
                    // names.
                    for (int count = 1; count <= this._noLNG; count++)
                    {
                        iRow = iRow + 1;
                        this.ShowHeaderText(iRow);
                        SetSpreadFormula(OpexSheet.Cells[iRow, 2], "LNG_Name_" + count.ToString());

                        SetSpreadFormula(OpexSheet.Cells[iRow, 3], "_LNG_PowerSource_" + count.ToString());
                        OpexSheet.Cells[iRow, 3].StyleName = "EPowerGenCombo";
						// LNGPowerGenSource_n is read by two formulas. Source 0 adds the unit's
						// power to fuel gas demand, and source 1 adds it to bought electricity, so
						// each unit is counted in at most one of them.
						OpexSheet.AddCustomName( "LNGPowerGenSource_" + count.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0 );

                        OpexSheet.Cells[iRow, 4].Text = PowerQUnit.Abbr;
                        OpexSheet.Cells[iRow, 4].StyleName = "unit";

                        // The input is divided by PowerMWConversion so it shows in the default
                        // power unit; the formulas multiply it back to MW.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_LNG_Power_" + count.ToString() + "/PowerMWConversion");
                        OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                        OpexSheet.AddCustomName("LNGPower_" + count.ToString(), OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

                        // Each term ends in a plus. With two units the string is
                        // IF(LNGPowerGenSource_1=0,LNGPower_1*PowerMWConversion,0)+IF(LNGPowerGenSource_2=0,LNGPower_2*PowerMWConversion,0)+
                        PowerFormulaOnStream += "IF(LNGPowerGenSource_" + count.ToString() + "=0,LNGPower_" + count.ToString() + "*PowerMWConversion,0)+";


                    }
                }

                // Power generation input end

                PowerFormula = "((";
                PowerFormula += PowerFormulaOnStream;
                // The 0 closes the trailing plus left by the loop. With two units the full formula
                // reads ((term1+term2+0)*24*3600*35.315)/(1000000*_f_422*_f_421).
                PowerFormula += "0)*24*3600*35.315)/(1000000*_f_422*_f_421)";

            }
            else
            {
                PowerFormula = "0";
            }
            
			// Written to the conversion column of the current row. That row is the last LNG unit
			// row, or the Consumables heading row when there are none. The Fuel gas quantity reads
			// it by the name _Con_FuelGasRqd.
			SetSpreadFormula(OpexSheet.Cells[iRow, this._colConversionn], PowerFormula);
			OpexSheet.AddCustomName( "_Con_FuelGasRqd", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0 );

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            iRow = iRow + 1;
            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Ignore cost of fuel gas";
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], "_Con_IgnoreFuelGas" );
			OpexSheet.Cells[iRow, 5].StyleName = "EYesNoCombo";
			// IgnoreFuel_Gas is tested in the Fuel gas cost row: when it equals 0, that cost is 0
			// in every year.
			OpexSheet.AddCustomName( "IgnoreFuel_Gas", OpexSheet.Cells[iRow, 5].ToString(), 0, 0 );

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			// iRow is passed by reference, so the rows InsertYears writes are stepped over before
			// gas production is placed.
			this.InsertYears( ref iRow );

	//gas production begin

			QUnit gasQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory( QUnitCategoryID.GasFlowRate ).DefaultQUnit;
			// Number of MMscfd in one default gas flow unit. Production is shown divided by it,
			// and the load factor formulas multiply it back.
			double gasQUnitConversion = CoreUnitDatabase.Convert( QUnitCategoryID.GasFlowRate, gasQUnit.ID, QUnitID.MMscfd, 1 );

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Gas production";
			OpexSheet.Cells[iRow, 4].Text = gasQUnit.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, this._colConversionn].Value = gasQUnitConversion;
			OpexSheet.AddCustomName( "GasFlowConversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0 );

			for (int count = 1; count <= this._fieldLife; count++)
			{
				// Year count goes to column count+5, so year 1 is column 6 and the last year is
				// column _fieldLife+5, the same span every SUM below covers. Each year is written
				// explicitly because this row lies above the range copied by FillRange.
				SetSpreadFormula(OpexSheet.Cells[iRow, (6 + count) - 1], "INDEX(Gas_Production_Profile,1," + count.ToString() + ")/GasFlowConversion");
				OpexSheet.Cells[iRow, (6 + count) - 1].StyleName = "EdNo2dp";
			}
			// rowSourceData is a 0-based row index; the formulas below add 1 to it to form the
			// sheet's 1-based row number.
			int rowSourceData = iRow;

			iRow++;
			OpexSheet.Rows[iRow].Height = 7;

			// First row of the final FillRange: the spacer just under gas production. Every
			// formula from Nitrogen to Total cost is copied across the years, but the production
			// row is not.
			int rowNitrogenCalcsFrom = iRow;
			QUnit nitrogenVolQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory( QUnitCategoryID.Volume ).GetQUnit( QUnitID.mSCF );
			// Multiplier applied to the _Nitrogen input to give the unit cost.
			double nitrogenVolQUnitConversion = 1000;

			QUnit nitrogenThousandVolQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory( QUnitCategoryID.GasFlowRate ).GetQUnit( QUnitID.THSCFD);
			double nitrogenThousandVolQUnitConversion = CoreUnitDatabase.Convert( QUnitCategoryID.GasFlowRate, nitrogenThousandVolQUnit.ID, QUnitID.THSCFD, 1 );
			string nitrogenFormula = string.Empty;
			if (this._noLNG > 0)
			{
				// With two units this builds
				// ((_LNG_NitrogenFlowrate_1+_LNG_NitrogenFlowrate_2)*_OnstreamDays), a yearly
				// volume from the summed flow rates. A plus goes before every rate but the first.
				nitrogenFormula = "(";

                nitrogenFormula += "(";
				string plus = string.Empty;
				for (int count = 1; count <= this._noLNG; count++)
				{
					nitrogenFormula += plus;
					nitrogenFormula += "_LNG_NitrogenFlowrate_" + count.ToString();
					plus = "+";
				}
				nitrogenFormula += ")";

				nitrogenFormula += "*_OnstreamDays";

				nitrogenFormula += ")";
			}
			else
			{
				nitrogenFormula = "0";
			}

            // InsertPageBreak gets the row and a count, 5 here and 7 before Others, and updates
            // the shared PageNumber.
            this.InsertPageBreak(ref PageNumber, iRow, 5);
			iRow = iRow + 1;

			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Nitrogen";
			
			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Unit cost";
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr&\"/" + nitrogenVolQUnit.Abbr + "\"" );
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, this._colConversionn].Value = nitrogenVolQUnitConversion;
			OpexSheet.AddCustomName( "NitrogenVolumeConversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0 );
			// The unit cost is set once in the first year column; FillRange repeats this
			// name-based formula in every year.
			SetSpreadFormula( OpexSheet.Cells[iRow, 6], "_Nitrogen*NitrogenVolumeConversion" );
			OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Quantity";
			OpexSheet.Cells[iRow, 4].Text = nitrogenThousandVolQUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, this._colConversionn].Value = nitrogenThousandVolQUnitConversion;
			OpexSheet.AddCustomName( "NitrogenFlowConversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0 );
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], nitrogenFormula + "*NitrogenFlowConversion");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], PowerCFormula );
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
           
			// Column 5 totals this row over the year columns 6 to _fieldLife+5.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// iRow is 0-based and sheet rows are 1-based, so row number iRow-1 is the Unit cost
			// row and iRow is the Quantity row. Their product is passed to SpreadHelper.Round with
			// -3.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(this._dataCol1s + (iRow - 1).ToString() + "*" + this._dataCol1s + iRow.ToString(), -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            _RowConsumablesFuelGas = iRow;
            // Adds a term such as +X$N, where N is this cost row's 1-based number. The $ keeps the
            // row fixed when the formula is filled across the years, and the leading plus is
            // harmless at the start of the total.
            costFormula = costFormula + "+" + this._dataCol1s + "$" + (iRow + 1).ToString();

			iRow++;
			OpexSheet.Rows[iRow].Height = 7;

			this.InsertPageBreak(ref PageNumber, iRow, 5);
			iRow = iRow + 1;

			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Fuel gas";
			
			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Unit cost";
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr&\"/" + gasVolQUnit.Abbr + "\"" );
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, this._colConversionn].Value = gasVolQUnitConversion;
			OpexSheet.AddCustomName( "GasVolumeConversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0 );
			SetSpreadFormula( OpexSheet.Cells[iRow, 6], "_Fuel_Gas*GasVolumeConversion" );
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Quantity";
			OpexSheet.Cells[iRow, 4].Text = gasVolQUnit.Abbr + "/yr";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			
			// The quantity is 0 in a year without gas production. Otherwise it is _Con_FuelGasRqd
			// in the default gas volume unit, times a load factor, times _OnstreamDays, rounded
			// with 0. The load factor is _f_600+(1-_f_600)*production/_PlateauRateGas. For
			// example, with _f_600 at 0.4 and production at half the plateau rate, it is
			// 0.4+0.6*0.5 = 0.7.
			PowerFormula = "IF(SUM(" + this._dataCol1s + (rowSourceData + 1).ToString() + ":" + this._dataCol1s + (rowSourceData + 1).ToString() + ")>0";
			PowerFormula = PowerFormula + "," + SpreadHelper.Round("(_Con_FuelGasRqd/GasVolumeConversion)*((_f_600+((1-_f_600)*(" + this._dataCol1s + (rowSourceData + 1).ToString() + "*GasFlowConversion/_PlateauRateGas)))*_OnstreamDays)", 0);
			PowerFormula = PowerFormula + ",0)";

			SetSpreadFormula(OpexSheet.Cells[iRow, 6], PowerFormula);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], PowerCFormula );
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// Unit cost times quantity, as in the other cost rows, except that it is 0 when
			// IgnoreFuel_Gas equals 0.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("IF((IgnoreFuel_Gas=0),0," + this._dataCol1s + (iRow - 1).ToString() + "*" + this._dataCol1s + iRow.ToString() + ")", -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// OwnFuelGas_Profile names this cost row across all year columns.
			OpexSheet.AddCustomName( "OwnFuelGas_Profile", OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString(), 0, 0 );

			this._RowConsumablesFuelGas = iRow;
			costFormula = costFormula + "+" + this._dataCol1s + "$" + (iRow + 1).ToString();

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			this.InsertPageBreak(ref PageNumber, iRow, 5);
			iRow = iRow + 1;

			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Diesel";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Unit cost";
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr&\"/" + barrelQUnit.Abbr + "\"" );
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, this._colConversionn].Value = barrelQUnitConversion;
			OpexSheet.AddCustomName( "LiquidVolumeConversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0 );
			// The _Diesel input is scaled by the barrel factor, so the unit cost is per default
			// liquid volume unit.
			SetSpreadFormula( OpexSheet.Cells[iRow, 6], "_Diesel*LiquidVolumeConversion" );
			OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Quantity";
			OpexSheet.Cells[iRow, 4].Text = barrelQUnit.Abbr + "/yr";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			PowerFormula = "IF(SUM(" + this._dataCol1s + (rowSourceData + 1).ToString() + ":" + this._dataCol1s + (rowSourceData + 1).ToString() + ")>0";
			// The diesel quantity has two parts. _Con_EmerRqd times _f_434 does not depend on
			// production. _Con_BoostRqd is scaled by the same load factor and onstream days as
			// fuel gas. The sum is divided by LiquidVolumeConversion to turn barrels into the
			// default unit, and the quantity is 0 in years without production.
			PowerFormula = PowerFormula + "," + SpreadHelper.Round("((_Con_EmerRqd*_f_434)+(_Con_BoostRqd*(_f_600+((1-_f_600)*(" + this._dataCol1s + (rowSourceData + 1).ToString() + "*GasFlowConversion/_PlateauRateGas)))*_OnstreamDays))/LiquidVolumeConversion", 0);
			PowerFormula = PowerFormula + ",0)";

			SetSpreadFormula(OpexSheet.Cells[iRow, 6], PowerFormula);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

			// DieselFuel_Profile names the quantity row, not the cost row, across all years.
			OpexSheet.AddCustomName( "DieselFuel_Profile", OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString(), 0, 0 );

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], PowerCFormula);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
           
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(this._dataCol1s + (iRow - 1).ToString() + "*" + this._dataCol1s + iRow.ToString(), -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			costFormula = costFormula + "+" + this._dataCol1s + "$" + (iRow + 1).ToString();

			// Power

			if (this._noLNG > 0)
			{
                // The Power block is built only with LNG units. Without it, the total adds four
                // cost rows instead of five.
                this.InsertPageBreak(ref PageNumber, iRow, 5);
				iRow = iRow + 1;
				OpexSheet.Rows[iRow].Height = 7;

				iRow = iRow + 1;
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Power";

                QUnit ElectricityMWQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.ElectricalEnergy).GetQUnit(QUnitID.MWH);
				// Stored as EnergyMWhConversion to scale the _Electricity unit cost, which is
				// shown per MWh.
				double ElectricityMWQUnitConversion = CoreUnitDatabase.Convert(QUnitCategoryID.ElectricalEnergy, ElectricityMWQUnit.ID, QUnitID.MWH, 1);

				iRow = iRow + 1;
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Unit cost";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/" + ElectricityMWQUnit.Abbr + "\"");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexSheet.Cells[iRow, this._colConversionn].Value = ElectricityMWQUnitConversion;
				OpexSheet.AddCustomName("EnergyMWhConversion", OpexSheet.Cells[iRow, this._colConversionn].ToString(), 0, 0);
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Electricity*EnergyMWhConversion");
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

				iRow = iRow + 1;
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Quantity";
				OpexSheet.Cells[iRow, 4].Text = ElectricityMWQUnit.Abbr + "/yr";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";

				PowerFormula = "IF(SUM(" + this._dataCol1s + (rowSourceData + 1).ToString() + ":" + this._dataCol1s + (rowSourceData + 1).ToString() + ")>0,";

				// With two units the bracket becomes
				// (IF(LNGPowerGenSource_1=1,LNGPower_1*PowerMWConversion,0)+IF(LNGPowerGenSource_2=1,LNGPower_2*PowerMWConversion,0)+0).
				string Power1String = "(";
				if (this._noLNG > 0)
				{
					for (int count = 1; count <= this._noLNG; count++)
					{
						Power1String = Power1String + "IF(LNGPowerGenSource_" + count.ToString() + "=1,LNGPower_" + count.ToString() + "*PowerMWConversion,0)+";
					}

					Power1String = Power1String + "0";

				}
				else
				{
					Power1String = Power1String + "0";
				}
				Power1String = Power1String + ")";

				// Only units whose power source is 1 are counted as bought electricity; units with
				// source 0 are counted in fuel gas instead (PowerFormulaOnStream). Power in MW
				// times 24 × onstream days times the load factor gives yearly energy in MWh.
				Power1String = Power1String + "*24*_OnstreamDays*(_f_600+((1-_f_600)*(" + this._dataCol1s + (rowSourceData + 1).ToString() + "*GasFlowConversion/_PlateauRateGas)))";

				PowerFormula = PowerFormula + SpreadHelper.Round(Power1String, 0);
				PowerFormula = PowerFormula + ",0)";

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], PowerFormula);
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

				iRow = iRow + 1;
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Cost";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], PowerCFormula);
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(this._dataCol1s + (iRow - 1).ToString() + "*" + this._dataCol1s + iRow.ToString(), -3));
				OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

				// _RowConsumablesPower is assigned only when this block is built.
				this._RowConsumablesPower = iRow;
				costFormula = costFormula + "+" + this._dataCol1s + "$" + (iRow + 1).ToString();
			}

            // Power end

			// Others begin

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			this.InsertPageBreak(ref PageNumber, iRow, 7);
			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Others";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Unit cost";
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr&\"/unit\"" );
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Others_Chemicals");
			OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Quantity";
			OpexSheet.Cells[iRow, 4].Text = "unit/yr";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The quantity is the constant formula 0 in the first year, and the fill copies it, so
			// the Others cost evaluates to 0 as written.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

			iRow = iRow + 1;
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], PowerCFormula);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(this._dataCol1s + (iRow - 1).ToString() + "*" + this._dataCol1s + iRow.ToString(), -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			costFormula = costFormula + "+" + this._dataCol1s + "$" + (iRow + 1).ToString();

			// Others end

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;

			iRow = iRow + 1;
            
			this.ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], PowerCFormula);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// The total is the collected string, for example +X$a+X$b+X$c+X$d+X$e with LNG units,
			// or four terms without them.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], costFormula);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			this._RowConsumablesTotal = iRow;
			AddRowToVariableOpexCost(iRow);

			// Copies column 6, from the spacer under gas production down to the total row, into
			// the next _fieldLife-1 columns. Years 2 onward get the first year's formulas, with
			// their $-fixed rows unchanged.
			OpexSheet.FillRange(rowNitrogenCalcsFrom, 6, iRow - rowNitrogenCalcsFrom + 1, 1, this._fieldLife - 1, FillDirection.Right);

			// iRow now points one past the total row, and the caller sees this value through ref.
			iRow = iRow + 1;

			// The block's first row records, in its column 1 tag, the row that follows the block.
			OpexSheet.Cells[startRow,1].Tag = iRow;

            return this._RowConsumablesTotal;
        }
    }
}
