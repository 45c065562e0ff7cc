/*
 * Builds the lease section of the offshore OPEX spreadsheet and holds layout helpers used across
 * sections. Leases moves a pagination cursor down the sheet. It writes one block per leased
 * topsides component and one per leased floater of type 4 or 5 through LeasedComponent, then
 * twenty free-form lease rows, then totals, while building a formula that adds each block's total
 * row. Each leased component's named input cells feed a LEASE_COST_PER_YEAR sheet function. Its
 * lease-company OPEX reads defined names that AddLeaseCompanyPaymentSection creates in earlier
 * sections, so those sections must be laid out first for their payments to count. Row fields such
 * as the section totals are shared with the Area rectangles, which split the sheet into one band
 * per section.
 */
using System.Collections.Generic;
using System.Linq;
using FarPoint.Win.Spread;
using FarPoint.CalcEngine;
using System;
using System.Drawing;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.Leasing;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.SharedResources;

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Offshore Opex  (aka offshore LOE).
    /// </summary>
    public sealed partial class OpexOffshore : OpexBase
    {
        #region Leases
        /// <summary>
        /// Builds a new array of ten caption and section-type pairs on every access, with the lease
        /// section last.
        /// </summary>
        public override OpexReportTuple[] ReportSections => new OpexReportTuple[]
        {
            new OpexReportTuple("OPEX offshore summary", OpexReportSectionType.OverallSummary),
            new OpexReportTuple("OPEX offshore operating personnel", OpexReportSectionType.OperatingPersonnel),
            new OpexReportTuple("OPEX offshore inspection and maintenance", OpexReportSectionType.InspectionAndMaintenance),
            new OpexReportTuple("OPEX offshore logistics and consumables", OpexReportSectionType.LogisticsAndConsumables),
            new OpexReportTuple("OPEX offshore well costs", OpexReportSectionType.WellCosts),
            new OpexReportTuple("OPEX offshore insurance", OpexReportSectionType.Insurance),
            new OpexReportTuple("OPEX offshore field / project", OpexReportSectionType.FieldProject),
            new OpexReportTuple("OPEX offshore tariffs", OpexReportSectionType.Tariffs),
            new OpexReportTuple("OPEX offshore CO2 emissions", OpexReportSectionType.CO2Emissions),
            new OpexReportTuple("OPEX offshore leases", OpexReportSectionType.Leases)
        };

        /// <summary>
        /// Lays out the whole lease section starting below iRow and returns the first free row
        /// through iRow. The grand total adds the topsides total, the tankers total (each only if
        /// present) and the total of the twenty generic lease rows.
        /// </summary>
        private void Leases(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // The custom function is built with the field life and added to the sheet before any
            // LEASE_COST_PER_YEAR formula is written by LeasedComponent.
            LeaseCostPerYearFunction leaseCostPerYearFunction = new LeaseCostPerYearFunction(_fieldLife);
            OpexSheet.AddCustomFunction(leaseCostPerYearFunction);

            // All later rows come from this cursor, which starts one row below the caller's row.
            OpexPagination pag = new OpexPagination(OpexSheet, _PageSize, iRow + 1);

            // Collects "+ref" terms, one per block total, so the final formula reads like
            // "+X$12+X$30+X$55".
            var leasesTotalFormulaTemp = "";

            var rowStart = pag.CurrentRow;
            _rowLSStart = rowStart;
            // Section 8 is the lease layout. The widths are stored as tags on the row below
            // rowStart.
            DefineColumnWidths(rowStart, 8);
            pag.ItemNext();

            // 1.) Set leases root node

            OpexSheet.Cells[pag.CurrentRow, 0].Text = "Leases";
            OpexSheet.Cells[pag.CurrentRow, 0].StyleName = "LcTxtBold";
            // Parent node for every topsides, tanker and generic lease value created below.
            OpexNode leasesNode = OpexNode.Create(nodeParent, "Leases", "Leases");
            pag.ItemNext();

            // 2.) Set title UI for topsides

            if (_noTopsides > 0)
            {
                // Topsides indices 1.._noTopsides are kept only when GetLeasedComponent returns a
                // component with IsLeased true; a null result is skipped. The query is deferred,
                // so it runs when LeasedComponent enumerates it.
                var topsidesLeaseComponents = Enumerable.Range(1, _noTopsides)
                    .Select(f => new { f, leasedComponent = GetLeasedComponent("T", f) })
                    .Where(c => c.leasedComponent?.IsLeased == true)
                    .Select(c => c.f);

                // If no topsides is leased, LeasedComponent writes nothing and the cursor does not
                // move.
                LeasedComponent(OpexSheet, leasesNode, pag, "Topsides", "Topsides", "Total topsides lease cost",
                    topsidesLeaseComponents, "T"
                    );

                // After LeasedComponent moves past its total row, the zero-based CurrentRow read
                // as a one-based A1 row number points back at that total row. Example: a total at
                // zero-based row 29 with CurrentRow now 30 gives "$30", which is the same row.
                leasesTotalFormulaTemp = leasesTotalFormulaTemp + "+" + $"{_dataCol1s}${pag.CurrentRow}";
            }

            OpexSheet.Rows[pag.CurrentRow].Height = 7;
            pag.ItemNext();

            // - 1.) Set title UI for floaters

            if (_noFloaters > 0)
            {
                // Each floater's type is read from the named cell F_Type_{f} and cast to int. A
                // floater is kept only if its type is 4 or 5 and it is leased.
                var floaterLessees = Enumerable.Range(1, _noFloaters)
                    .Select(f => new { f, floaterTypeId = (int)OpexSheet.Cells[$"F_Type_{f}"].Value })
                    .Select(c => new { floater = c, leasedComponent = GetLeasedComponent("F", c.f) })
                    .Where(c => (c.floater.floaterTypeId == 4 || c.floater.floaterTypeId == 5) && c.leasedComponent?.IsLeased == true)
                    .Select(c => c.floater.f);

                // Unlike the topsides branch, the tanker total term is added only when at least
                // one floater qualifies, so no reference points at a row that was never written.
                if (floaterLessees.Any())
                {
                    LeasedComponent(OpexSheet, leasesNode, pag, "Tankers", "Tankers", "Total tankers lease cost",
                        floaterLessees, "F"
                        );

                    leasesTotalFormulaTemp = leasesTotalFormulaTemp + "+" + $"{_dataCol1s}${pag.CurrentRow}";
                }
            }

            OpexSheet.Rows[pag.CurrentRow].Height = 7;
            pag.ItemNext();

            // Insert years

            int yearRowStart = pag.CurrentRow - 1;
            InsertYears(ref yearRowStart);
            pag.SystemNext();

            // 3.) Set other leases

            var totalLeaseStart = pag.CurrentRow;

            // Writes a fixed set of twenty generic lease rows. Each has an editable name, a yearly
            // cost that starts at 0, and a rounded row total.
            for (var leaseNumber = 1; leaseNumber <= 20; leaseNumber++)
            {
                // The default name is a string literal formula, for example "Lease cost 3".
                SetSpreadFormula(OpexSheet.Cells[pag.CurrentRow, 1], $@"""Lease cost {leaseNumber}""");
                OpexNode.CreateValue(OpexSheet, leasesNode, $"Lease{leaseNumber}Name", $"Lease {leaseNumber} name", QValueType.String, pag.CurrentRow, 1);
                OpexSheet.Cells[pag.CurrentRow,1].ColumnSpan = 3;
                _opexSheet.Cells[pag.CurrentRow, 1].StyleName = "EdH1";
                _opexSheet.Cells[pag.CurrentRow, 2].StyleName = "EdH2";
                _opexSheet.Cells[pag.CurrentRow, 3].StyleName = "EdH3";
                _opexSheet.Cells[pag.CurrentRow, 4].StyleName = "EdH4";

                SetSpreadFormula(OpexSheet.Cells[pag.CurrentRow, 4], @"Curr");
                OpexSheet.Cells[pag.CurrentRow, 4].StyleName = "unit";

                SetSpreadFormula(OpexSheet.Cells[pag.CurrentRow, 6], @"0");
                OpexSheet.Cells[pag.CurrentRow, 6].StyleName = "EdCur";
                OpexNode.CreateYearlyValue(OpexSheet, leasesNode, $"Lease{leaseNumber}Cost", $"Lease {leaseNumber} cost", QValueType.Double, pag.CurrentRow, 6, _fieldLife, GetCurrency());
                // Copies the year-1 cell to the right _fieldLife-1 times, giving _fieldLife year
                // cells in columns 6.._fieldLife+5. For example, a 25-year life fills columns 6 to
                // 30.
                OpexSheet.FillRange(pag.CurrentRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                var spreadFormulaRef = ((OpexSheet.Cells[pag.CurrentRow, 6, pag.CurrentRow, _fieldLife + 5]).ToString());

                // Column 5 holds the sum of all year cells passed through SpreadHelper.Round with
                // -3 digits.
                SetSpreadFormula(OpexSheet.Cells[pag.CurrentRow, 5], SpreadHelper.Round($"SUM({spreadFormulaRef})", -3));
                OpexSheet.Cells[pag.CurrentRow, 5].StyleName = "LcCur";

                pag.ItemNext();
            }

            // A1 rows are one-based, so the zero-based rows totalLeaseStart..totalLeaseStart+19
            // become totalLeaseStart+1..+20. For example, a start of 40 gives SUM(col$41:col$60).
            var totalLeaseFormula = $"SUM({_dataCol1s}${totalLeaseStart + 1}:{_dataCol1s}${totalLeaseStart + 20})";
            AddTotalCostItem(OpexSheet, pag.CurrentRow, "Total", totalLeaseFormula);
            pag.ItemNext();

            // The generic total is always part of the grand total, even when no topsides or
            // tankers are leased.
            leasesTotalFormulaTemp = leasesTotalFormulaTemp + $"+{_dataCol1s}${pag.CurrentRow}";

            OpexSheet.Rows[pag.CurrentRow].Height = 7;
            pag.ItemNext();

            // 4.) Create Total Lease cost data value
            _rowLeasesTotal = pag.CurrentRow;
            AddTotalCostItem(OpexSheet, pag.CurrentRow, "Total lease cost", leasesTotalFormulaTemp);
            pag.ItemNext();
            iRow = pag.CurrentRow;

            // Stores the section's end row as a tag on the section's first row, column 1.
            OpexSheet.Cells[rowStart, 1].Tag = iRow;
        }

        /// <summary>
        /// Writes one block of lease inputs and a yearly lease cost for each index in
        /// componentIndexList, then a block total row. When the list is empty it writes nothing and
        /// leaves the cursor unchanged. componentFormulaPrefix ("T" or "F" as called here) is used
        /// to form every defined name.
        /// </summary>
        private void LeasedComponent(SheetView opexSheet, OpexNode nodeParent, OpexPagination pagination,
            string componentTypeName, string componentTypeDisplayName, string totalDisplayName, 
            IEnumerable<int> componentIndexList, string componentFormulaPrefix)
        {
            if (componentIndexList.Any())
            {
                String leasedComponentTotalFormula = "";

                opexSheet.Rows[pagination.CurrentRow].Height = 7;
                pagination.ItemNext();

                // Insert years

                int yearRowStart = pagination.CurrentRow - 1;
                InsertYears(ref yearRowStart);
                pagination.ItemNext();

                opexSheet.Cells[pagination.CurrentRow, 1].Text = componentTypeDisplayName;
                ShowHeaderText(pagination.CurrentRow);
                opexSheet.Cells[pagination.CurrentRow, 4].StyleName = "unit";
                OpexNode leasedComponentTypeNode = OpexNode.Create(nodeParent, componentTypeName, componentTypeDisplayName);
                pagination.SystemNext();

                foreach (var componentIndex in componentIndexList)
                {
                    // For example, prefix "T" with index 2 gives names like
                    // T_2_CapexValueForLease, T_2_LeaseCoOpex and T_2_UpfrontCost.
                    var leaseCompFormulaPrefix = $"{componentFormulaPrefix}_{componentIndex}_";
                    // The row title is a formula that points at the component's name cell, for
                    // example T_Name_2.
                    SetSpreadFormula(opexSheet.Cells[pagination.CurrentRow, 1], $"{componentFormulaPrefix}_Name_{componentIndex}");
                    ShowHeaderText(pagination.CurrentRow);
                    var componentAlias = GetComponentAlias(componentFormulaPrefix, componentIndex);
                    OpexNode leasedOpexNode = OpexNode.Create(leasedComponentTypeNode, GetComponentId(componentFormulaPrefix, componentIndex), componentAlias);
                    pagination.SubSystemNext();
                    // Each input is created under the given defined name with a default formula.
                    // Here the default is the component's Lease_Total_Capex name, and
                    // LEASE_COST_PER_YEAR refers to these names.
                    AddOpexCurrencyItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "CapexValueForLease", "CAPEX value for lease", $"{leaseCompFormulaPrefix}Lease_Total_Capex", $"{leaseCompFormulaPrefix}CapexValueForLease");
                    pagination.ItemNext();
                    AddOpexDropdownItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "CapexDepreciationMethod", "CAPEX depreciation method", "0", "ELeaseDepreciationCombo", OpexOptionLists.DepreciationMethod, $"{leaseCompFormulaPrefix}CapexDepreciationMethod");
                    pagination.ItemNext();
                    AddOpexItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "CapexDepreciationPeriod", "CAPEX depreciation period", "25", "years", $"{leaseCompFormulaPrefix}CapexDepreciationPeriod");
                    pagination.ItemNext();
                    AddOpexCurrencyItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "LeaseCoDecomCost", "Lease company decommissioning cost", $"{leaseCompFormulaPrefix}Lease_Total_Decom", $"{leaseCompFormulaPrefix}LeaseCoDecomCost");
                    pagination.ItemNext();
                    AddOpexCurrencyItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "LeaseCoScrapValue", "Lease company scrap value", $"{leaseCompFormulaPrefix}Lease_Total_Scrap", $"{leaseCompFormulaPrefix}LeaseCoScrapValue");
                    pagination.ItemNext();

                    string leaseCoOpexFormula;
                    // Lease-company OPEX depends on which payment names exist. With no
                    // inspection-and-maintenance name it is 0. With that name but no
                    // operating-personnel name it is the support-uplifted
                    // inspection-and-maintenance average. With both it adds the onshore share of
                    // operating personnel.
                    var inspMaintLeasePaymentsDefinedName = GetLeaseCompanyPaymentsDefinedName(componentFormulaPrefix, componentIndex, _definedNameInspectionMaintenanceSection);
                    if (OpexSheet.GetCustomName(inspMaintLeasePaymentsDefinedName) == null)
                    {
                        leaseCoOpexFormula = "0";
                    }
                    else
                    {
                        var operPersLeasePaymentsDefinedName = GetLeaseCompanyPaymentsDefinedName(componentFormulaPrefix, componentIndex, _definedNameOperatingPersonnelSection);
                        if (OpexSheet.GetCustomName(operPersLeasePaymentsDefinedName) == null)
                        {
                            // The support percentage is applied as a multiplier. For example,
                            // Offshore_Support 10 turns an average of 50 into 55.
                            leaseCoOpexFormula = "(1+Offshore_Support/100)*+AVERAGE(" + inspMaintLeasePaymentsDefinedName + ")";
                        }
                        else
                        { 
                            // Worked example: Offshore_Support 10, Onshore_Control_Allocation 20,
                            // operating personnel average 100 and inspection average 50 give
                            // 1.1*(100+50) + 0.2*100 = 165 + 20 = 185 before rounding.
                            var inspMaintCompanyPaymentsFormula = "(1+Offshore_Support/100)*(AVERAGE(" + operPersLeasePaymentsDefinedName + ")+AVERAGE(" + inspMaintLeasePaymentsDefinedName + "))";
                            var operPersCompanyPaymentsFormula = "(Onshore_Control_Allocation/100)*AVERAGE(" + operPersLeasePaymentsDefinedName + ")";
                            leaseCoOpexFormula = $"({inspMaintCompanyPaymentsFormula})+({operPersCompanyPaymentsFormula})";
                        }
                    }

                    // The OPEX formula is rounded with -3 digits and shown with a per-year unit.
                    AddOpexCurrencyItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "LeaseCoOpex", "Lease company OPEX payments", SpreadHelper.Round(leaseCoOpexFormula, -3), "yr", $"{leaseCompFormulaPrefix}LeaseCoOpex");
                    pagination.ItemNext();
                    AddOpexItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "LeaseCoCorpTax", "Lease company corporation tax", "25", "%", $"{leaseCompFormulaPrefix}LeaseCoCorpTax", "EdNo2dp");
                    pagination.ItemNext();
                    AddOpexItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "LeaseCoDiscountRate", "Lease company discount rate", "15", "%", $"{leaseCompFormulaPrefix}LeaseCoDiscountRate", "EdNo2dp");
                    pagination.ItemNext();
                    AddOpexCurrencyItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "UpfrontCost", "Upfront cost", "0", $"{leaseCompFormulaPrefix}UpfrontCost");
                    pagination.ItemNext();

                    // No $ on the row in this reference, and the year-row cell is compared with 1
                    // below.
                    var currentYearCellRef = $"{_dataCol1s}{_yearRow}";
                    // The upfront cost is added only in the column whose year-row value is 1, and
                    // 0 in every other year.
                    var upfrontCostTerm = $"IF({currentYearCellRef}=1,{leaseCompFormulaPrefix}UpfrontCost,0)";
                    // Passes the nine named inputs of this component, in a fixed order, to the
                    // custom function registered in Leases.
                    var leaseCalcFormula = $"LEASE_COST_PER_YEAR({leaseCompFormulaPrefix}CapexValueForLease,{leaseCompFormulaPrefix}CapexDepreciationMethod,{leaseCompFormulaPrefix}CapexDepreciationPeriod,{leaseCompFormulaPrefix}LeaseCoDecomCost,{leaseCompFormulaPrefix}LeaseCoScrapValue,{leaseCompFormulaPrefix}LeaseCoOpex,{leaseCompFormulaPrefix}LeaseCoCorpTax,{leaseCompFormulaPrefix}LeaseCoDiscountRate,{leaseCompFormulaPrefix}UpfrontCost)";
                    var leaseCostFormula = $"{upfrontCostTerm}+{leaseCalcFormula}";
                    
                    // The lease cost row adds the first-year upfront term to the per-year function
                    // result.
                    AddTotalCostItem(leasedOpexNode, opexSheet, pagination.CurrentRow, "LeaseCost", $"{componentAlias} lease cost", leaseCostFormula);
                    pagination.ItemNext();
                    // Uses the same one-based trick as Leases: after ItemNext, CurrentRow as an A1
                    // row number is the lease cost row just written.
                    leasedComponentTotalFormula += $"+{_dataCol1s}${pagination.CurrentRow}";
                }

                _rowLeasesTotal = pagination.CurrentRow;
                // Block total of all component lease cost rows, for example "+X$20+X$32".
                AddTotalCostItem(opexSheet, pagination.CurrentRow, totalDisplayName, leasedComponentTotalFormula);
                pagination.ItemNext();
            }
        }

        /// <summary>
        /// When the component's lease company incurs OPEX, adds two yearly rows below iRow in the
        /// calling section: the lease company payment and the remaining operating company payment.
        /// It also defines the name that LeasedComponent averages. For a null or non-lease
        /// component it writes nothing and leaves iRow unchanged.
        /// </summary>
        private void AddLeaseCompanyPaymentSection(OpexNode nodeParent, ref int iRow, string componentType, int componentIndex, string section)
        {
            var leasedComponent = GetLeasedComponent(componentType, componentIndex);
            if (leasedComponent?.LeaseCompanyIncursOpex ?? false)
            {
                iRow += 1;
                OpexSheet.Cells[iRow, 2].Text = "Lease company payment";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], @"Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // iRow is zero-based, so this one-based reference points at the row above. By
                // default the lease company pays the amount shown on the caller's preceding row.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], $"{_dataCol1s}${iRow}");
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexNode.CreateYearlyValue(OpexSheet, nodeParent, "LeaseCompanyPayment", "Lease company payment", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                var defName = GetLeaseCompanyPaymentsDefinedName(componentType, componentIndex, section);
                // The name covers all _fieldLife year cells of the lease company payment row, so
                // AVERAGE over it gives the mean yearly payment.
                OpexSheet.AddCustomName(defName, (OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString(), 0, 0);

                iRow += 1;
                OpexSheet.Cells[iRow, 2].Text = "Operating company payment";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], @"Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // A1 row iRow-1 is the caller's preceding row and A1 row iRow is the lease company
                // payment row. The operator pays the difference, never below 0. For example, a
                // cost of 100 and a lease company payment of 120 give 0.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round($"MAX(0,{_dataCol1s}${iRow - 1}-{_dataCol1s}${iRow})", -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexNode.CreateYearlyValue(OpexSheet, nodeParent, "OperatingCompanyPayment", "Operating company payment", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                var spreadFormulaRef = ((OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]).ToString());
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], $"SUM({spreadFormulaRef})");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }
        }

        /// <summary>
        /// Example: ("F", 3, section) gives "F_3_{section}_LeaseCompanyPayments". The same inputs
        /// must be used when writing and when looking up the name.
        /// </summary>
        private static string GetLeaseCompanyPaymentsDefinedName(string componentType, int componentIndex, string section) =>
            $"{componentType}_{componentIndex}_{section}_LeaseCompanyPayments";
        #endregion

        #region Wells
        /// <summary>
        /// Writes a title in column 1 and clears column 2 of the given row.
        /// </summary>
        private void Create_WellType_CustomNameRow(int row, string title)
        {
            this.OpexSheet.Cells[row, 1].Text = title;

            this.OpexSheet.Cells[row, 2].Text = string.Empty;
        }

        /// <summary>
        /// Maps the well type to a column: Oil to 3, Gas to 4, WI to 5, GI to 6. It writes the
        /// formula there and names that one cell "{customName}_{wellType}", for example X_Gas at
        /// column 4. An unlisted type leaves col at 0, so nothing is written.
        /// </summary>
        private void Create_WellType_CustomName(int row, string wellType, string customName, string formula)
        {
            string[] appliesTo = { "Oil", "Gas", "WI", "GI" };
            int colOffset = 3;
            int col = 0;

            for (var ii = 0; ii < appliesTo.Length; ii++)
            {
                if (wellType == appliesTo[ii])
                {
                    col = ii + colOffset;
                }
            }

            if (col > 0)
            {
                SetSpreadFormula(this.OpexSheet.Cells[row, col], formula);
                this.OpexSheet.AddCustomName($"{customName}_{wellType}", this.OpexSheet.Cells[row, col].ToString(), 0, 0);
            }
        }



        private void SetComponentPresentValues(Component.ComponentType cType, string cID, int nRow)
        {
            var nLife = 0.0;
            if (nLife > 0)
            {
                int nFullLifeYears = (int)nLife;
                int ii = 0;

                for (ii = 0; ii < nFullLifeYears; ii++)
                {
                    this.OpexSheet.Cells[nRow, 6 + ii].Value = 0;
                }

                if (nLife % 1 > 0) // Fractional year remains
                {
                    this.OpexSheet.Cells[nRow, 6 + ii].Value = 1 - (nLife % 1);
                }
            }
        }
        #endregion

        #region areas
        #region Operating personnel
        /// <summary>
        /// Each area spans every column from 0 to the last. Its rows run from one below the
        /// previous section's total row to this section's total row, so the bands depend on the
        /// _row*Total fields being set by the section builders.
        /// </summary>
        internal override Rectangle AreaOpPer
        {
            get { return Rectangle.FromLTRB(0, _rowOpexStart + 1, this.OpexSheet.ColumnCount - 1, _rowOPTotal); }
        }
        #endregion

        #region Inspection and Maintenance
        internal override Rectangle AreaInspMaint
        {
            get { return Rectangle.FromLTRB(0, _rowOPTotal + 1, this.OpexSheet.ColumnCount - 1, _rowIMTotal); }
        }
        #endregion

        #region Logistics & Consumables
        internal override Rectangle AreaLogistics
        {
            get { return Rectangle.FromLTRB(0, _rowIMTotal + 1, this.OpexSheet.ColumnCount - 1, _rowLCTotal); }
        }
        #endregion

        #region Wells
        internal override Rectangle AreaWells
        {
            get { return Rectangle.FromLTRB(0, _rowLCTotal + 1, this.OpexSheet.ColumnCount - 1, _rowWCTotal); }
        }
        #endregion

        #region Insurance
        internal override Rectangle AreaInsurance
        {
            get { return Rectangle.FromLTRB(0, _rowWCTotal + 1, OpexSheet.ColumnCount - 1, _rowINTotal); }
        }
        #endregion
        #endregion

        #region Helper Methods
        /// <summary>
        /// Section numbers choose a width set for the five layout columns. Sections 0, 1, 4, 5 and
        /// 6 share one set. Any other number writes no tags.
        /// </summary>
        private void DefineColumnWidths(int iRow, int nSection)
        {
            switch (nSection)
            {
                case 1: // Operating personnel
                    SetColumnWidths(iRow, 20, 5, 175, 75, 100);
                    break;
                case 2: // Inspection and maintenance
                    SetColumnWidths(iRow, 20, 5, 190, 70, 100);
                    break;
                case 3: // Project / Support Costs
                    SetColumnWidths(iRow, 20, 25, 222, 75, 100);
                    break;
                case 4: // Logistics & Consumables
                    SetColumnWidths(iRow, 20, 5, 175, 75, 100);
                    break;
                case 5: // Wells
                    SetColumnWidths(iRow, 20, 5, 175, 75, 100);
                    break;
                case 6: // Insurance
                    SetColumnWidths(iRow, 20, 5, 175, 75, 100);
                    break;
                case 7: // Tariff Costs
                    SetColumnWidths(iRow, _PageSize, 160, 60, 75, 100);
                    break;
                case 8: // Leases
                    SetColumnWidths(iRow, 275, 5, 5, 75, 140);
                    break;
                case 9: // CO2
                    SetColumnWidths(iRow, 180, 5, 60, 75, 100);
                    break;
                case 0:
                    SetColumnWidths(iRow, 20, 5, 175, 75, 100);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The widths are not applied to columns here. They are stored as tags on columns 1 to 5 of
        /// the row below iRow.
        /// </summary>
        private void SetColumnWidths(int iRow, int nColWidth1, int nColWidth2, int nColWidth3, int nColUnitsWidth, int nColTotalWidth)
        {
            _opexSheet.Cells[iRow + 1, 1].Tag = nColWidth1;
            _opexSheet.Cells[iRow + 1, 2].Tag = nColWidth2;
            _opexSheet.Cells[iRow + 1, 3].Tag = nColWidth3;
            _opexSheet.Cells[iRow + 1, 4].Tag = nColUnitsWidth;
            _opexSheet.Cells[iRow + 1, 5].Tag = nColTotalWidth;
        }

        /// <summary>
        /// Marks a page break with tag 1 in column 2 of iRow when CheckSectionSize would push the
        /// running count past _PageSize, then restarts the count at SectionSize. For example, with
        /// _PageSize 50, a count of 45 and a section of 8: 53 &gt; 50, so a break is marked and the
        /// count becomes 8. Otherwise the count grows by SectionSize.
        /// </summary>
        private void InsertPageBreak(ref int PageRowCount, int iRow, int SectionSize, int CheckSectionSize)
        {
            if (PageRowCount + CheckSectionSize > _PageSize)
            {
                OpexSheet.Cells[iRow, 2].Tag = 1;
                PageRowCount = SectionSize;
            }
            else
                PageRowCount += SectionSize;
        }

        /// <summary>
        /// Uses the section's own size as the fit check.
        /// </summary>
        private void InsertPageBreak(ref int PageRowCount, int iRow, int SectionSize)
        {
            InsertPageBreak(ref PageRowCount, iRow, SectionSize, SectionSize);
        }
        #endregion

        #region Override methods/properties
        public override int PaginationYearsPerPage => 10;
        public override string SheetName => "Offshore";
        #endregion
        #region OldCode
        /// <summary>
        /// Adds two yearly rows below iRow: service days, then their cost. iRow is advanced by two.
        /// </summary>
        private void AddWTCommonOPEX(SheetView opexSheet, OpexNode nodePCParent,
            string rangePrevTripsPer, string rangePrevTripsDur, string nodeDurationName, string uiDurationTitle,
            string nodeCostName, string uiCostTitle, ref int iRow, ref OpexSheetContext c)
        {
            iRow = iRow + 1;
            opexSheet.Cells[iRow, 2].Text = uiDurationTitle;
            ShowHeaderText(iRow);
            opexSheet.Cells[iRow, 4].Text = "days";
            opexSheet.Cells[iRow, 4].StyleName = "unit";

            // The number of turbines for each year comes from WF_TurbinesYearly at the column
            // given by that year's year-row cell. Days = trips × trip duration × turbines, rounded
            // up to whole days.
            var durationFormula = $"{rangePrevTripsPer}*{rangePrevTripsDur} * INDEX(WF_TurbinesYearly, 1, {_dataCol1s}${_yearRow})";
            SetSpreadFormula(opexSheet.Cells[iRow, 6], SpreadHelper.RoundUp(durationFormula,0));
            opexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(opexSheet, nodePCParent, nodeDurationName, uiDurationTitle, QValueType.Int, iRow, 6, _fieldLife, "days");
            opexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow = iRow + 1;
            opexSheet.Cells[iRow, 2].Text = uiCostTitle;
            ShowHeaderText(iRow);
            SetSpreadFormula(opexSheet.Cells[iRow, 4], @"Curr");
            opexSheet.Cells[iRow, 4].StyleName = "unit";

            // This reference has no $ and its one-based row iRow is the zero-based days row above,
            // so cost = WF_WindTurbine_Sov × days.
            SetSpreadFormula(opexSheet.Cells[iRow, 6], SpreadHelper.Round($"WF_WindTurbine_Sov * {_dataCol1s}{iRow}", -3));
            opexSheet.Cells[iRow, 6].StyleName = "EdCur";
            OpexNode.CreateYearlyValue(opexSheet, nodePCParent, nodeCostName, uiCostTitle, QValueType.Int, iRow, 6, _fieldLife, GetCurrency());
            opexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        }

        /// <summary>
        /// Adds one single-value (not yearly) cost row. The value in column 5 is given the defined
        /// name customName so that other formulas can reference it.
        /// </summary>
        private void AddWTCommonItems(SheetView opexSheet, OpexNode nodePmParent,
            string costDataSourceName, string customName,
            string nodeCostName, string uiCostTitle, ref int iRow, ref OpexSheetContext c)
        {
            iRow = iRow + 1;
            opexSheet.Cells[iRow, 2].Text = uiCostTitle;
            ShowHeaderText(iRow);
            // The unit is the currency text joined with "/yr".
            SetSpreadFormula(c.OpexSheet.Cells[iRow, 4], @"Curr & ""/yr""");
            opexSheet.Cells[iRow, 4].StyleName = "unit";

            SetSpreadFormula(c.OpexSheet.Cells[iRow, 5], costDataSourceName);
            opexSheet.Cells[iRow, 5].StyleName = "EdCur";
            opexSheet.AddCustomName(customName, (c.OpexSheet.Cells[iRow, 5]).ToString(), 0, 0);
            OpexNode.CreateValue(c.OpexSheet, nodePmParent, nodeCostName, uiCostTitle, QValueType.Double, iRow, 5, GetCurrencyPerUnit("yr"));
        }

        /// <summary>
        /// Adds one yearly cost row equal to the named cost times the year's turbine count, rounded
        /// with the caller's rounding digits.
        /// </summary>
        private void AddWTByDurationCommonItems(SheetView opexSheet, OpexNode nodePmParent,
            string costDataSourceName,
            string nodeCostName, string uiCostTitle, int rounding, ref int iRow, ref OpexSheetContext c)
        {
            iRow = iRow + 1;
            opexSheet.Cells[iRow, 2].Text = uiCostTitle;
            ShowHeaderText(iRow);
            SetSpreadFormula(c.OpexSheet.Cells[iRow, 4], @"Curr");
            opexSheet.Cells[iRow, 4].StyleName = "unit";
            var costFormula = SpreadHelper.Round($"{costDataSourceName} * INDEX(WF_TurbinesYearly, 1, {_dataCol1s}${_yearRow})", rounding);
            SetSpreadFormula(c.OpexSheet.Cells[iRow, 6], costFormula);
            opexSheet.Cells[iRow, 6].StyleName = "EdCur";
            OpexNode.CreateYearlyValue(opexSheet, nodePmParent, nodeCostName, uiCostTitle, QValueType.Int, iRow, 6, _fieldLife, GetCurrency());
            opexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        }

        /// <summary>
        /// Adds a row that sums the three rows directly above for each year. Its overall total goes
        /// in column 5, and the row is appended to the caller's running sum formula.
        /// </summary>
        private void AddWTCommonSum(SheetView opexSheet, string section, ref int iRow,
            ref string totalWindTurbinesSum, ref OpexSheetContext c)
        {
            iRow = iRow + 1;
            opexSheet.Cells[iRow, 1].Text = $"Total {section} parts and materials cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(c.OpexSheet.Cells[iRow, 4], @"Curr");
            opexSheet.Cells[iRow, 4].StyleName = "unit";

            // The one-based rows iRow, iRow-1 and iRow-2 are the zero-based rows iRow-1, iRow-2
            // and iRow-3, which are the three cost rows just above.
            SetSpreadFormula(c.OpexSheet.Cells[iRow, 6], SpreadHelper.Round($"{_dataCol1s}${iRow}+{_dataCol1s}${iRow - 1}+{_dataCol1s}${iRow - 2}", -3));
            opexSheet.Cells[iRow, 6].StyleName = "LcCur";
            opexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            SetSpreadFormula(c.OpexSheet.Cells[iRow, 5], $"SUM({c.OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5]})");
            opexSheet.Cells[iRow, 5].StyleName = "LcCur";

            // iRow+1 as a one-based row is this sum row itself.
            totalWindTurbinesSum = totalWindTurbinesSum + $"+{_dataCol1s}${iRow + 1}";
        }

        /// <summary>
        /// Like AddWTCommonOPEX, but service days occur only in years that are a multiple of the
        /// interval name's value. For example, an interval of 5 gives days in years 5, 10 and 15,
        /// and 0 in every other year.
        /// </summary>
        private void AddWTFloatingCommonOPEX(SheetView opexSheet, OpexNode nodePCParent,
            string nodeintervalName, string nodeDurationName,
            string nodeDaysName, string uiDaysTitle, string nodeCostName, string uiCostTitle, ref int iRow, ref OpexSheetContext c)
        {
            iRow = iRow + 1;

            opexSheet.Cells[iRow, 2].Text = uiDaysTitle;
            ShowHeaderText(iRow);
            opexSheet.Cells[iRow, 4].Text = "days";
            opexSheet.Cells[iRow, 4].StyleName = "unit";

            var totalWindTurbineNumber = $"INDEX(WF_TurbinesYearly, 1, {_dataCol1s}${_yearRow})";
            var conditionalModulo = $"IF(MOD({_dataCol1s}${_yearRow}, {nodeintervalName}) = 0";
            // Days in an active year = turbine count × the duration name's value.
            var durationFormula = conditionalModulo + ", " + totalWindTurbineNumber + " * " + nodeDurationName + ", 0)";
            SetSpreadFormula(opexSheet.Cells[iRow, 6], durationFormula);
            opexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(opexSheet, nodePCParent, nodeDaysName, uiDaysTitle, QValueType.Int, iRow, 6, _fieldLife, "days");
            opexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow = iRow + 1;
            opexSheet.Cells[iRow, 2].Text = uiCostTitle;
            ShowHeaderText(iRow);
            SetSpreadFormula(opexSheet.Cells[iRow, 4], @"Curr");
            opexSheet.Cells[iRow, 4].StyleName = "unit";
            
            // Cost = WF_WindTurbineFloatSubStruct_Sov × the days row above, rounded with -3
            // digits.
            SetSpreadFormula(opexSheet.Cells[iRow, 6], SpreadHelper.Round($"WF_WindTurbineFloatSubStruct_Sov * {_dataCol1s}{iRow}", -3));
            opexSheet.Cells[iRow, 6].StyleName = "EdCur";
            OpexNode.CreateYearlyValue(opexSheet, nodePCParent, nodeCostName, uiCostTitle, QValueType.Int, iRow, 6, _fieldLife, GetCurrency());
            opexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        }
        #endregion
    }
}
