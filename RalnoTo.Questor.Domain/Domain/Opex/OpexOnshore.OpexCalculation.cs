/*
 * Lays out parts of the onshore operating-cost sheet on a FarPoint SheetView: a drilling table, a
 * component-presence grid and the onshore operating cost summary. Each method takes the current
 * row by ref, advances it as it writes and registers custom names, so later formulas can refer to
 * cells by name. OpexCalculation first runs the category builders, starting with DirectCosts, and
 * records the row of each category total in fields. It then writes summary rows whose formulas
 * point back at those rows and fills them across the field-life year columns. The summary
 * therefore depends on those fields being set first.
 */
using RalnoTo.Questor.QuestorShared;
using System.Linq;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Core;
using FarPoint.Win.Spread;



namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore : OpexBase
    {
        #region DRILLING

        /// <summary>
        /// Writes one row per onshore drilling component whose GhostedOpex is false, giving its
        /// alias, ID and root CAPEX. Each cell gets a custom name, such as DR_Name_n and
        /// DR_TotalCAPEX_n, numbered by the running counter _noDrilling. A rig day-rate factor row
        /// then follows.
        /// </summary>
        void GetDrillingData(SheetView OpexSheet, ref int iRow)
        {
            // The two-row step leaves one empty row before the section heading.
            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 0].Text = "Drilling";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 2].Value = "Number";
            OpexSheet.Cells[iRow, 3].Value = "Alias";
            OpexSheet.Cells[iRow, 4].Value = "GUID";
            OpexSheet.Cells[iRow, 5].Value = "CAPEX";
            // Set when any listed drilling component is in an HPHT region; it decides below
            // whether the database factor is read.
            bool hasDrillingHpHt = false;

            // Cleared before the loop and left true if any listed drilling component reports
            // winterisation.
            _Winterisation = false;
            foreach (DrillingOnshore dr in _project.Components.OfType<DrillingOnshore>().Where(d => !d.GhostedOpex))
            {
                if (((IComponentOnshoreDrilling)dr).Winterisation())
                {
                    _Winterisation = true;
                }

                // _noDrilling is not reset in this method, so numbering continues from the field's
                // current value.
                _noDrilling++;
                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Value = _noDrilling;
                OpexSheet.Cells[iRow, 3].Value = dr.Alias;
                // The name is bound to the A1-style reference string of the cell itself, so
                // formulas can read the alias through DR_Name_n.
                OpexSheet.AddCustomName("DR_Name_" + _noDrilling, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                OpexSheet.Cells[iRow, 3].StyleName = "EdText";
                OpexSheet.Cells[iRow, 4].Value = dr.ID;
                // The ID cell's defined name comes from GetComponentIdDefinedName with the "DR"
                // prefix and the same counter.
                string drID = GetComponentIdDefinedName("DR", _noDrilling);
                OpexSheet.AddCustomName(drID, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                OpexSheet.Cells[iRow, 4].StyleName = "EdText";
                // CAPEX is the component's root cost value through IQCostEngine, cast to double
                // before it is stored.
                double nCapexValue = (double)((IQCostEngine)dr).RootCostValue.CostValue;
                OpexSheet.Cells[iRow, 5].Value = nCapexValue;
                OpexSheet.AddCustomName("DR_TotalCAPEX_" + _noDrilling, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";

                if (dr.InHphtRegion())
                {
                    hasDrillingHpHt = true;
                }
            }

            // The default of 1 leaves any rate multiplied by D_RigRateHpHtFactor unchanged when no
            // drilling is in an HPHT region. The database item is only read when such a component
            // exists.
            double rigRateHpHtFactor = 1;
            if (hasDrillingHpHt)
            {
                rigRateHpHtFactor = _dbCostReader.GetItem(DataDictionaryAttributeIDs.RigRateHpHtFactor, QUnitID.Dimensionless);
            }

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "HPHT rig day rate factor";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "");
            OpexSheet.Cells[iRow, 3].Value = rigRateHpHtFactor;
            // The name is registered whatever the factor's value, so formulas using
            // D_RigRateHpHtFactor always have a target.
            OpexSheet.AddCustomName("D_RigRateHpHtFactor", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
        }
        #endregion
        #region OPEX
        /// <summary>
        /// Writes the component-presence block on the OpexSheet member rather than a passed sheet.
        /// Each component type has its own loop, so rows are grouped by type. The index restarts at
        /// 1 per type: for example, three drilling components and then two wellpad groups give rows
        /// DR: 1 to DR: 3, then WG: 1 and WG: 2. The same GhostedOpex filter as the drilling table
        /// is applied.
        /// </summary>
        void SetComponentPresence(ref int iRow)
        {
            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 0].Text = "Component presence";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow = iRow + 1;
            InsertYears(ref iRow);
            OpexSheet.Cells[iRow, 1].Text = "Component";
            OpexSheet.Cells[iRow, 2].Text = "Install";
            OpexSheet.Cells[iRow, 2].StyleName = "LcTxt";
            OpexSheet.Cells[iRow, 3].Text = "Abandonded";
            OpexSheet.Cells[iRow, 3].StyleName = "LcTxt";

            int index = 0;
            foreach (QFieldDevComponent fdc in _project.Components)
            {
                if (fdc.ComponentType == ComponentType.DrillingOnshore && !fdc.GhostedOpex)
                {
                    index++;
                    // In every loop the install year is fixed at 1 and the abandonment year at
                    // _fieldLife.
                    double installationYear = 1;
                    double nAbandonmentYear = _fieldLife;
                    AddComponentPresence(ref iRow, "DR", index, installationYear, nAbandonmentYear);
                }
            }
            index = 0;
            foreach (QFieldDevComponent fdc in _project.Components)
            {
                if (fdc.ComponentType == ComponentType.WellpadGroup && !fdc.GhostedOpex)
                {
                    index++;
                    double installationYear = 1;
                    double nAbandonmentYear = _fieldLife;
                    AddComponentPresence(ref iRow, "WG", index, installationYear, nAbandonmentYear);
                }
            }
            index = 0;
            foreach (QFieldDevComponent fdc in _project.Components)
            {
                if (fdc.ComponentType == ComponentType.ProductionFacility && !fdc.GhostedOpex)
                {
                    index++;
                    double installationYear = 1;
                    double nAbandonmentYear = _fieldLife;
                    AddComponentPresence(ref iRow, "PF", index, installationYear, nAbandonmentYear);
                }
            }
            index = 0;
            foreach (QFieldDevComponent fdc in _project.Components)
            {
                if (fdc.ComponentType == ComponentType.Terminal && !fdc.GhostedOpex)
                {
                    index++;
                    double installationYear = 1;
                    double nAbandonmentYear = _fieldLife;
                    AddComponentPresence(ref iRow, "TF", index, installationYear, nAbandonmentYear);
                }
            }
            index = 0;
            foreach (QFieldDevComponent fdc in _project.Components)
            {
                if (fdc.ComponentType == ComponentType.Infrastructure && !fdc.GhostedOpex)
                {
                    index++;
                    double installationYear = 1;
                    double nAbandonmentYear = _fieldLife;
                    AddComponentPresence(ref iRow, "IN", index, installationYear, nAbandonmentYear);
                }
            }
            index = 0;
            foreach (QFieldDevComponent fdc in _project.Components)
            {
                if (fdc.ComponentType == ComponentType.PipelineOnshore && !fdc.GhostedOpex)
                {
                    index++;
                    double installationYear = 1;
                    double nAbandonmentYear = _fieldLife;
                    AddComponentPresence(ref iRow, "PLO", index, installationYear, nAbandonmentYear);
                }
            }
            index = 0;
            foreach (QFieldDevComponent fdc in _project.Components)
            {
                if (fdc.ComponentType == ComponentType.UserDefinedOnshore && !fdc.GhostedOpex)
                {
                    index++;
                    double installationYear = 1;
                    double nAbandonmentYear = _fieldLife;
                    AddComponentPresence(ref iRow, "UDC", index, installationYear, nAbandonmentYear);
                }
            }
        }
        /// <summary>
        /// Writes one presence row and names its cells sTypeName_n_Install, sTypeName_n_Abandon and
        /// sTypeName_Presence_n; the presence name puts the number last. For WG and 2 those are
        /// WG_2_Install, WG_2_Abandon and WG_Presence_2. Year 1 sits in column 6, so with
        /// _fieldLife 20 the presence range covers columns 6 to 25.
        /// </summary>
        void AddComponentPresence(ref int iRow, string sTypeName, int nNoType, double nInstall, double nAbandon)
        {
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = sTypeName + ": " + nNoType;
            double nInstallYear = nInstall;
            OpexSheet.Cells[iRow, 2].Value = nInstallYear;
            OpexSheet.Cells[iRow, 2].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName(sTypeName + "_" + nNoType + "_Install", OpexSheet.Cells[iRow, 2].ToString(), 0, 0);
            OpexSheet.Cells[iRow, 3].Value = nAbandon;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName(sTypeName + "_" + nNoType + "_Abandon", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            // Presence is written as 1 for every year of field life; the install and abandon
            // values passed in are not consulted here.
            for (int ii = 1; ii <= _fieldLife; ii++)
            {
                double nPresence = 1;
                OpexSheet.Cells[iRow, 6 + ii - 1].Value = nPresence;
            }
            // 6 + _fieldLife - 1 equals _fieldLife + 5, so the styled range and the named range on
            // the next line are the same cells.
            OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName(sTypeName + "_Presence_" + nNoType, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
        }
        /// <summary>
        /// Builds every opex category section, then the summary block, whose column-6 formulas
        /// reference the category totals. It finally copies those formulas right across the
        /// remaining years. Row fields ending in Total are used inside A1 formulas, so they hold
        /// 1-based row numbers; iRow is the 0-based Cells index, which is why many of them are iRow
        /// + 1.
        /// </summary>
        void OpexCalculation(SheetView OpexSheet, ref int iRow)
        {
            string sTotals2 = "";
            // Stored 1-based: the row after the current 0-based index.
            _rowOpexStart = (iRow + 1);

            OpexNode rootNodeTopLevel = Structure;

            DirectCosts(OpexSheet, rootNodeTopLevel, ref iRow);
            _rowDCTotal = iRow + 1;
            FieldProjectOpex(OpexSheet, rootNodeTopLevel, ref iRow);
            // These totals take iRow as left by each builder, without the + 1 used after
            // DirectCosts.
            _rowFPTotal = iRow;
            // Each term is "+" plus the column in _dataCol1s, "$" and a row number. The "$" pins
            // the row but leaves the column relative, so when the formula is filled right each
            // year column reads the same year column of the total row.
            string sTotalsAll2 = "+" + _dataCol1s + "$" + _rowFPTotal;
            Tariffs(OpexSheet, rootNodeTopLevel, ref iRow);
            _rowTRTotal = iRow;
            sTotalsAll2 = sTotalsAll2 + "+" + _dataCol1s + "$" + _rowTRTotal;
            CO2Emissions(OpexSheet, rootNodeTopLevel, ref iRow);
            _rowCO2Total = iRow;
            sTotalsAll2 = sTotalsAll2 + "+" + _dataCol1s + "$" + _rowCO2Total;
            Leases(OpexSheet, rootNodeTopLevel, ref iRow);
            _rowLSTotal = iRow;
            sTotalsAll2 = sTotalsAll2 + "+" + _dataCol1s + "$" + _rowLSTotal;

            iRow = iRow + 1;
            _rowGrandStart = iRow;
            DefineColumnWidths(iRow, 0);
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "Onshore operating cost summary";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBoldRed";
            InsertYears(ref iRow);
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Grand total operating cost";
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtMedBoldRed";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, 2].StyleName = "MainBackground";
            OpexSheet.Cells[iRow, 3].StyleName = "MainBackground";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Column 5 holds the lifetime total: the sum of year columns 6 to _fieldLife + 5 in
            // the same row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCurRed";
            OpexSheet.Cells[iRow, 6].StyleName = "LcCurRed";

            // The grand-total row index is kept so its year formula can be written at the end,
            // once sTotalsAll2 also holds the direct-costs total term.
            int iRowTemp = iRow;
            _rowGrandTotal = iRow + 1;
            // Cell [0, 5] at the top of the sheet mirrors the grand total, using _totalsColns and
            // the grand-total row as a 1-based number.
            SetSpreadFormula(OpexSheet.Cells[0, 5], _totalsColns + _rowGrandTotal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            OpexSheet.Cells[0, 5].StyleName = "LcCurRed";

            int iCat5 = 0;
            if (_rowDCTotal > -1)
            {
                iRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Direct costs";
                OpexSheet.Cells[iRow, 1].StyleName = "DirectCostText";

                // Each direct-cost line stores its section start row in column 0's Tag and reads
                // the section total in column 6. It also adds its own 1-based row to sTotals2, so
                // the Direct costs total sums these summary lines rather than the detail sections.
                if (_rowOPTotal > -1)
                {
                    iRow = iRow + 1;
                    iCat5++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowOPStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnOperatingCost";
                    OpexSheet.Cells[iRow, 2].Value = "Operating personnel";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    // _rowOPTotal already carries the + 1 added in DirectCosts.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowOPTotal);
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    sTotals2 = sTotals2 + "+" + _dataCol1s + "$" + (iRow + 1);
                }
                if (_rowIMTotal > -1)
                {
                    iRow = iRow + 1;
                    iCat5++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowIMStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnInspectionCost";
                    OpexSheet.Cells[iRow, 2].Value = "Inspection and maintenance";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowIMTotal);
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    sTotals2 = sTotals2 + "+" + _dataCol1s + "$" + (iRow + 1);
                }
                if (_rowLCTotal > -1)
                {
                    iRow = iRow + 1;
                    iCat5++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowLCStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnLogisticsCost";
                    OpexSheet.Cells[iRow, 2].Value = "Logistics and consumables";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowLCTotal);
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    sTotals2 = sTotals2 + "+" + _dataCol1s + "$" + (iRow + 1);
                }
                if (_rowWCTotal > -1)
                {
                    iRow = iRow + 1;
                    iCat5++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowWCStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnWellsCost";
                    OpexSheet.Cells[iRow, 2].Value = "Wells";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowWCTotal);
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    sTotals2 = sTotals2 + "+" + _dataCol1s + "$" + (iRow + 1);
                }
                if (_rowINTotal > -1)
                {
                    iRow = iRow + 1;
                    iCat5++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowINStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnInsuranceCost";
                    OpexSheet.Cells[iRow, 2].Value = "Insurance";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowINTotal);
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    sTotals2 = sTotals2 + "+" + _dataCol1s + "$" + (iRow + 1);
                }

                iRow = iRow + 1;
                iCat5++;
                OpexSheet.Cells[iRow, 1].Text = "Direct costs total";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].StyleName = "DirectCostText";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // Direct costs total = the sum of whichever of the five lines above were written;
                // an empty sTotals2 gives an empty formula.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], (sTotals2));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // Now the summary row (1-based) rather than the provisional value, and that is the
                // row added to the grand-total terms.
                _rowDCTotal = (iRow + 1);
                sTotalsAll2 = sTotalsAll2 + "+" + _dataCol1s + "$" + (iRow + 1);

                // A row written earlier by a section builder can only get its formula now, because
                // the direct-costs total row is known only at this point. Its year-1 cell becomes
                // PctAdminCorporate/100 times that total, passed through SpreadHelper.Round with
                // -3. Both references are relative, so filling right keeps each year aligned.
                if (_OpsSupportRow > 0)
                {
                    SetSpreadFormula(OpexSheet.Cells[_OpsSupportRow, 6], SpreadHelper.Round("PctAdminCorporate/100*" + _dataCol1s + _rowDCTotal.ToString(), -3));
                    OpexSheet.FillRange(_OpsSupportRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                }
            }

            // Non-direct categories are placed in column 1 spanning three columns, one level above
            // the direct-cost lines in columns 2 and 3.
            if (_rowFPTotal > -1)
            {
                iRow = iRow + 1;
                iCat5++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowFPStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnFieldCost";
                OpexSheet.Cells[iRow, 1].Value = "Field / project costs";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowFPTotal);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            }

            if (_rowTRTotal > -1)
            {
                iRow = iRow + 1;
                iCat5++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowTRStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnTariffCost";
                OpexSheet.Cells[iRow, 1].Value = "Tariff costs";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowTRTotal);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            }

            if (_rowCO2Total > -1)
            {
                iRow = iRow + 1;
                iCat5++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowCO2Start;
                OpexSheet.Cells[iRow, 1].StyleName = "btnCO2Tax";
                OpexSheet.Cells[iRow, 1].Value = "CO2 emissions tax";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                // Column 1's Tag keeps the CO2 total row, alongside the section start in column 0.
                OpexSheet.Cells[iRow, 1].Tag = _rowCO2Total;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowCO2Total);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }

            if (_rowLSTotal > -1)
            {
                iRow = iRow + 1;
                iCat5++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowLSStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnLeasesCost";
                OpexSheet.Cells[iRow, 1].Value = "Lease costs";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                // As for CO2, column 1's Tag keeps the lease total row.
                OpexSheet.Cells[iRow, 1].Tag = _rowLSTotal;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowLSTotal);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }

            iRow = iRow + 2;
            iCat5 = iCat5 + 2;
            OpexSheet.Cells[iRow, 1].Value = "Fixed OPEX costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // _FixedOpex and _VariableOpex are formula strings built outside this method; their
            // rows are recorded 0-based in _rowFixedOpex and _rowVariableOpex.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _FixedOpex);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _rowFixedOpex = iRow;
            iRow = iRow + 1;
            iCat5++;
            OpexSheet.Cells[iRow, 1].Value = "Variable OPEX costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _VariableOpex);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _rowVariableOpex = iRow;

            // Hides the skipped row and the Fixed and Variable rows with zero height; their
            // formulas are still computed and can be referenced.
            OpexSheet.Rows[iRow - 2, iRow].Height = 0f;

            // Copies each counted row's year-1 formula right over the other _fieldLife - 1 years.
            // The start row iRow - iCat5 + 1 is the first line after the Direct costs heading.
            OpexSheet.FillRange(iRow - iCat5 + 1, 6, iCat5, 1, _fieldLife - 1, FillDirection.Right);
            // Grand total per year = the field/project, tariff, CO2 and lease detail totals plus
            // the summary's direct-costs total row. It is then filled across the years like the
            // rows above.
            SetSpreadFormula(OpexSheet.Cells[iRowTemp, 6], sTotalsAll2);
            OpexSheet.FillRange(iRowTemp, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            // 1-based number of the Variable OPEX row, the last summary row.
            _rowOCTotal = iRow + 1;
            iRow = iRow + 1;
            // The row after the summary is stored in the Tag of the grand-start row, column 1.
            OpexSheet.Cells[_rowGrandStart, 1].Tag = iRow;
        }
        /// <summary>
        /// Groups five direct-cost sections under a new Direct costs node and runs them in a fixed
        /// order, stepping one row between sections. It records where each section's total is, and
        /// OpexCalculation uses those values for the summary lines and their formulas. Operating
        /// personnel takes its total from its return value + 1; the other four take iRow as their
        /// builder leaves it.
        /// </summary>
        void DirectCosts(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            var rootNode = OpexNode.Create(nodeParent, "DirectCosts", "Direct costs");
            _rowOPTotal = OperatingPersonnel(OpexSheet, rootNode, ref iRow) + 1;
            iRow = iRow + 1;
            // Inspection and maintenance's return value goes to _rowIMTop, while the position of
            // its total comes from iRow.
            _rowIMTop = InspectionAndMaintenance(OpexSheet, rootNode, ref iRow);
            _rowIMTotal = iRow;

            iRow = iRow + 1;
            LogisticsAndConsumables(OpexSheet, rootNode, ref iRow);
            _rowLCTotal = iRow;

            iRow = iRow + 1;
            WellCosts(OpexSheet, rootNode, ref iRow);
            _rowWCTotal = iRow;

            iRow = iRow + 1;
            Insurance(OpexSheet, rootNode, ref iRow);
            _rowINTotal = iRow;
        }
        #endregion
    }
}
