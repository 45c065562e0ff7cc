/*
 * Builds the topsides block of the offshore opex spreadsheet. For each topside component not
 * ghosted from opex, it tallies the wells on directly connected drilling and subsea components,
 * then writes labelled design values, registers each under a sheet name numbered by topside, and
 * adds yearly formula rows. Yearly formulas start in column 6 and are copied across the field
 * life. They scale design figures by production, injection or pressure profiles, using the value
 * in the year row as the column position into each profile. Well counts are also added into shared
 * summary rows whose row indices are class fields. The method ends with sheet-wide flags, the wind
 * farm offset total and a call to GetTotalWellCounts that continues from the same row cursor.
 */
using System.Diagnostics.CodeAnalysis;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.Leasing;
using RalnoTo.Questor.QuestorShared;
using FarPoint.Win.Spread;
using System.Windows.Forms;


namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOffshore : OpexBase
    {
        /// <summary>
        /// Writes rows downward from the caller's cursor and leaves iRow on the last row written,
        /// so the caller continues below it. Relies on class state set before the call: _project,
        /// _profile, _fieldLife, _dataCol1s, _yearRow and the summary row indices _rowPwFull,
        /// _rowPwOther, _rowPwR and _rowPnR. The summary cells in those rows must already hold
        /// boxed int values, because they are unboxed with an (int) cast, and unboxing any other
        /// type throws InvalidCastException.
        /// </summary>
        private void GetTopsidesData(SheetView OpexSheet, ref int iRow)
        {
            // These three accumulate over every counted topside and are written only once, after
            // the loop. The two flags become true as soon as any one topside has the feature.
            bool havefacnflareData = false;
            bool haveTestSepData = false;
            double totWindFarmConnenctionFuelGasReqd_MW = 0;

            // Only Topside components that are not ghosted from opex get a block. Other component
            // types and ghosted topsides add nothing to the sheet, the counters or the wind farm
            // total.
            foreach (QFieldDevComponent comp in _project.Components)
            {
                if (comp.ComponentType == ComponentType.Topside)
                {
                    if (!comp.GhostedOpex)
                    {
                        // _noTopsides is a field that is not reset here, so numbering continues
                        // from its value on entry. Every name registered below ends with or
                        // contains this number, which keeps one topside's names apart from the
                        // next. For example, the third counted topside gets T_Name_3 and
                        // T_3_Lease_Total_Capex.
                        _noTopsides++;

                        Topside topsides = comp as Topside;

                        // Read from the profile on every pass but the same for all topsides. True
                        // routes the production well counts into the oil rows below, and false
                        // routes them into the gas rows.
                        bool isMainProduct = _profile.Properties["MainProduct"].ToBoolean();

                        // A topside with any drilling facilities weight sends its well counts to
                        // the _rowPwR summary row, and any other topside sends them to _rowPnR.
                        bool nomDrillfacn = false;
                        if (topsides.DrillingFacilitiesWeight > 0)
                        {
                            nomDrillfacn = true;
                        }

                        Drilling drilling = null;
                        string text2Search = string.Empty;

                        // Wells are bucketed three ways. The gas* counters hold fixed and mobile
                        // rig wells (the "Full / TLP Spar" rows), the nr* counters hold jackup,
                        // jackup sand and tender wells (the "Jackup / TSV" rows), and the oil*
                        // counters hold subsea wells. Despite the gas and oil prefixes, each
                        // bucket is written to both the gas and the oil rows according to
                        // isMainProduct.
                        int gasprod = 0, gasAB = 0, gasEx = 0;
                        int nrgasprod = 0, nrgasab = 0, nrgasex = 0;
                        int oilprod = 0, oilinj = 0, oilwi = 0;
                        // Running totals across all three buckets. They feed the "total" well rows
                        // and the share sent to the _rowPwOther summary row.
                        int ProdWells = 0, InjWells = 0, WiWells = 0;

                        // Counts production wells only on drilling components that use ESPs.
                        // Subsea components never add to it.
                        int espWells = 0;


                        // Only components linked downward from this topside are inspected, so
                        // wells on components reached only by other links are not counted here.
                        foreach (QFieldDevComponent connectedComponent in topsides.ComponentList(LinkDirection.Down))
                        {
                            if (connectedComponent.ComponentType == ComponentType.Drilling)
                            {
                                drilling = connectedComponent as Drilling;
                                // A failed cast skips the rest of this connected component,
                                // including the subsea check below.
                                if (drilling == null) continue;

                                QProperties properties = drilling.Properties;
                                // Rig types with no case here fall through the switch and add no
                                // wells to any counter.
                                switch (drilling.RigSpecific())
                                {
                                    case DrillingRigSpecificType.OffshoreFixed:
                                    case DrillingRigSpecificType.OffshoreMobile:
                                        {
                                            gasprod = gasprod + properties["ProductionWells"].ToInt();
                                            gasAB = gasAB + properties["GIWells"].ToInt();
                                            gasEx = gasEx + properties["WIWells"].ToInt();
                                            ProdWells = ProdWells + properties["ProductionWells"].ToInt();
                                            InjWells = InjWells + properties["GIWells"].ToInt();
                                            WiWells = WiWells + properties["WIWells"].ToInt();

                                            // ESP wells
                                            if (!properties["UseESPs"].ToBoolean()) { break; }
                                            // Reached only when UseESPs is true. The break inside
                                            // the if above leaves the switch early otherwise, so
                                            // the ESP count always stays at or below the drilling
                                            // production wells summed in this loop.
                                            espWells = espWells + properties["ProductionWells"].ToInt();
                                            break;
                                        }
                                    case DrillingRigSpecificType.OffshoreJackup:
                                    case DrillingRigSpecificType.OffshoreJackupSand:
                                    case DrillingRigSpecificType.Tender:
                                        {
                                            nrgasprod = nrgasprod + properties["ProductionWells"].ToInt();
                                            nrgasab = nrgasab + properties["GIWells"].ToInt();
                                            nrgasex = nrgasex + properties["WIWells"].ToInt();
                                            ProdWells = ProdWells + properties["ProductionWells"].ToInt();
                                            InjWells = InjWells + properties["GIWells"].ToInt();
                                            WiWells = WiWells + properties["WIWells"].ToInt();

                                            // ESP wells
                                            if (!properties["UseESPs"].ToBoolean()) { break; }
                                            espWells = espWells + properties["ProductionWells"].ToInt();
                                            break;
                                        }
                                }
                            }

                            // This is checked separately rather than as an else branch, so a
                            // component is tested against both types. Subsea well counts are read
                            // from differently named properties than the drilling ones.
                            if (connectedComponent.ComponentType == ComponentType.Subsea)
                            {
                                Subsea subsea = connectedComponent as Subsea;
                                if (subsea == null) continue;

                                QProperties properties = subsea.Properties;

                                oilprod += properties["ProductionWells"].ToInt();
                                oilinj += properties["GasInjectionWells"].ToInt();
                                oilwi += properties["WaterInjectionWells"].ToInt();

                                ProdWells = ProdWells + properties["ProductionWells"].ToInt();
                                InjWells = InjWells + properties["GasInjectionWells"].ToInt();
                                WiWells = WiWells + properties["WaterInjectionWells"].ToInt();
                            }
                        }

                        // Advances two rows, leaving one blank row between this topside's block
                        // and whatever was written above it.
                        iRow = iRow + 2; // leave a blank line
                        OpexSheet.Cells[iRow, 0].Value = "Topside " + _noTopsides;
                        OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
                        OpexSheet.Cells[++iRow, 1].Value = "Name";
                        OpexSheet.Cells[iRow, 2].Value = string.Empty;
                        OpexSheet.Cells[iRow, 3].Value = topsides.Alias;
                        // Registers the cell holding the alias under T_Name_n, using the cell's
                        // ToString text. The same pattern, a value in column 3 or 4 followed by
                        // AddCustomName, repeats for every design value below so that formulas can
                        // refer to these values by name.
                        OpexSheet.AddCustomName("T_Name_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[iRow, 5].Value = "ID";
                        OpexSheet.Cells[iRow, 6].Value = topsides.ID;
                        OpexSheet.Cells[iRow, 6].StyleName = "EdText";
                        // text2Search first holds the ID name from GetComponentIdDefinedName. It
                        // is then reused as scratch space, first for the supply boat days name
                        // chosen below and later for assembled formula text.
                        text2Search = GetComponentIdDefinedName("T", _noTopsides);
                        OpexSheet.AddCustomName(text2Search, OpexSheet.Cells[iRow, 6].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Dry weight";
                        OpexSheet.Cells[iRow, 2].Value = "te";
                        // The dry weight is kept in camount because it also selects the supply
                        // boat days bucket further down.
                        double camount = topsides.DryWeight;
                        OpexSheet.Cells[iRow, 3].Value = camount;
                        OpexSheet.AddCustomName("T_Weight_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Production";
                        OpexSheet.Cells[iRow, 2].Value = string.Empty;
                        bool bval = topsides.functionProduction();
                        // _Production is only ever set to true here, never cleared, so one
                        // producing topside is enough to keep it true after this method returns.
                        if (bval) { _Production = true; }
                        OpexSheet.Cells[iRow, 3].Value = bval;
                        OpexSheet.AddCustomName("T_Production_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Equipment Cost";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                        // Both explicit casts throw if the line item is missing or holds a
                        // different type. The keys "Equipment" and "Materials" must match the cost
                        // tree's line item names.
                        OpexSheet.Cells[iRow, 3].Value = ((QCostValue)topsides.RootCostValue.LineItems["Equipment"]).CostValue;
                        OpexSheet.AddCustomName("T_Equipment_Cost_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Material Cost";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                        OpexSheet.Cells[iRow, 3].Value = ((QCostValue)topsides.RootCostValue.LineItems["Materials"]).CostValue;
                        OpexSheet.AddCustomName("T_Material_Cost_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Total Cost";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                        double dval = (double)topsides.RootCostValue.CostValue;
                        OpexSheet.Cells[iRow, 3].Value = dval;
                        OpexSheet.AddCustomName("T_Total_Cost_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        // The explicit cast throws InvalidCastException if the topside does not
                        // implement ILease. The three lease names place the topside number in the
                        // middle, unlike most other names here.
                        var lease = (ILease)topsides;
                        OpexSheet.Cells[++iRow, 1].Value = "Lease total CAPEX";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                        OpexSheet.Cells[iRow, 3].Value = lease.TotalCapexCost;
                        OpexSheet.AddCustomName($"T_{_noTopsides}_Lease_Total_Capex", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Lease total decom";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                        OpexSheet.Cells[iRow, 3].Value = lease.TotalDecomCost;
                        OpexSheet.AddCustomName($"T_{_noTopsides}_Lease_Total_Decom", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Lease total scrap";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                        OpexSheet.Cells[iRow, 3].Value = lease.ScrapCost;
                        OpexSheet.AddCustomName($"T_{_noTopsides}_Lease_Total_Scrap", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Muliphase meter count";
                        OpexSheet.Cells[iRow, 2].Text = "-";
                        OpexSheet.Cells[iRow, 3].Value = topsides.MultiphaseMeterCount();
                        OpexSheet.AddCustomName("T_MultiphaseMeterCount_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "AGR CO2 emission";
                        OpexSheet.Cells[iRow, 2].Value = "MMscf/y";
                        double d = topsides.CO2Emission_MMscfy;
                        OpexSheet.Cells[iRow, 3].Value = d;
                        OpexSheet.AddCustomName("T_CO2Emission_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        // These flags only record the features for the summary rows written after
                        // the loop. Nothing is written per topside.
                        if (topsides.HasFlareStructure)
                        {
                            havefacnflareData = true;
                        }
                        if (topsides.HasTestSeparator)
                        {
                            haveTestSepData = true;
                        }
                        OpexSheet.Cells[++iRow, 1].Value = "Quarters present";
                        OpexSheet.Cells[iRow, 2].Value = string.Empty;
                        bool haveQuarters = topsides.functionQuarters();
                        OpexSheet.Cells[iRow, 3].Value = haveQuarters;
                        OpexSheet.AddCustomName("T_QuartersPresent_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Mechanical handling weight";
                        OpexSheet.Cells[iRow, 2].Value = "te";
                        d = topsides.UtilitiesMechanicalHandlingWeight_te;
                        OpexSheet.Cells[iRow, 3].Value = d;
                        OpexSheet.AddCustomName("T_MechHandlingWt_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Emergency power required";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        d = topsides.EmergencyPowerRequired_MW;
                        OpexSheet.Cells[iRow, 3].Value = d;
                        OpexSheet.AddCustomName("T_EmergencyPower_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);


                        // isFixed starts true and is cleared only when the substructure is a
                        // floater. A topside with no substructure counts as fixed.
                        bool isFixed = true;
                        if (topsides.SubStructure() != null)
                        {
                            // The substructure is fetched a second time for the floater test, and
                            // the cast throws if it does not implement IComponentSubstructure.
                            if (((IComponentSubstructure)topsides.SubStructure()).IsFloater())
                            {
                                isFixed = false;
                            }
                        }
                        // True only when the topside has quarters and none of the compression,
                        // drilling, production or wellhead functions. A topside with quarters plus
                        // any of those falls into the "Quarters_Plus" branch instead.
                        var haveOnlyQuarters = topsides.functionQuarters() &&
                            (!(topsides.functionCompression()
                            || topsides.functionDrilling()
                            || topsides.functionProduction()
                            || topsides.functionWellhead()));

                        // Picks the name of a supply boat days value from three rules, each with
                        // its own dry weight bands and a fixed or floater variant. Quarters only
                        // uses bands below 1000, below 5000 and 5000 or more. Quarters plus other
                        // functions uses below 5000, below 20000 and 20000 or more. No quarters
                        // uses below 300, below 3000 and 3000 or more. The comparisons are strict,
                        // so 1000 te in the quarters-only rule lands in the To_5000 band. For
                        // example, a 2500 te floater with quarters only gives
                        // Quarters_ONLY_To_5000_Floater.
                        if (haveOnlyQuarters)
                        {
                            if (camount < 1000)
                            {
                                if (isFixed)
                                {
                                    text2Search = "Quarters_ONLY_To_1000_Fixed";
                                }
                                else
                                {
                                    text2Search = "Quarters_ONLY_To_1000_Floater";
                                }
                            }
                            else
                            {
                                if (camount < 5000)
                                {
                                    if (isFixed)
                                    {
                                        text2Search = "Quarters_ONLY_To_5000_Fixed";
                                    }
                                    else
                                    {
                                        text2Search = "Quarters_ONLY_To_5000_Floater";
                                    }
                                }
                                else
                                {
                                    if (isFixed)
                                    {
                                        text2Search = "Quarters_ONLY_5000_Fixed";
                                    }
                                    else
                                    {
                                        text2Search = "Quarters_ONLY_5000_Floater";
                                    }
                                }
                            }
                        }
                        else if (haveQuarters && haveOnlyQuarters == false)
                        {
                            // Same pattern as above, with the higher 5000 and 20000 band edges for
                            // quarters combined with other functions.
                            if (camount < 5000)
                            {
                                if (isFixed)
                                {
                                    text2Search = "Quarters_Plus_To_5000_Fixed";
                                }
                                else
                                {
                                    text2Search = "Quarters_Plus_To_5000_Floater";
                                }
                            }
                            else
                            {
                                if (camount < 20000)
                                {
                                    if (isFixed)
                                    {
                                        text2Search = "Quarters_Plus_To_20000_Fixed";
                                    }
                                    else
                                    {
                                        text2Search = "Quarters_Plus_To_20000_Floater";
                                    }
                                }
                                else
                                {
                                    if (isFixed)
                                    {
                                        text2Search = "Quarters_Plus_20000_Fixed";
                                    }
                                    else
                                    {
                                        text2Search = "Quarters_Plus_20000_Floater";
                                    }
                                }
                            }
                        }
                        else if (!haveQuarters)
                        {
                            // Topsides without quarters use the lowest band edges, 300 and 3000.
                            if (camount < 300)
                            {
                                if (isFixed)
                                {
                                    text2Search = "No_Quarters_To_300_Fixed";
                                }
                                else
                                {
                                    text2Search = "No_Quarters_To_300_Floater";
                                }
                            }
                            else
                            {
                                if (camount < 3000)
                                {
                                    if (isFixed)
                                    {
                                        text2Search = "No_Quarters_To_3000_Fixed";
                                    }
                                    else
                                    {
                                        text2Search = "No_Quarters_To_3000_Floater";
                                    }
                                }
                                else
                                {
                                    if (isFixed)
                                    {
                                        text2Search = "No_Quarters_3000_Fixed";
                                    }
                                    else
                                    {
                                        text2Search = "No_Quarters_3000_Floater";
                                    }
                                }
                            }
                        }

                        // The Present row puts 1 in the first yearly column (6). Its name spans
                        // columns 6 through _fieldLife + 5, which is exactly _fieldLife columns,
                        // one per year of field life.
                        OpexSheet.Cells[++iRow, 1].Value = "Present";
                        OpexSheet.Cells[iRow, 6].Value = 1;
                        OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                        OpexSheet.AddCustomName("T_Present_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        // Copies the single cell in column 6 rightward _fieldLife - 1 more times,
                        // so every year of the named range starts at 1.
                        OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                        // Called after the fill, and given this row together with the topside ID.
                        SetComponentPresentValues(ComponentType.Topside, topsides.ID, iRow);
                        OpexSheet.Cells[++iRow, 1].Value = "Supply Boat Days";
                        OpexSheet.Cells[iRow, 2].Value = string.Empty;
                        // The formula is just the name chosen in the bucket selection above, so
                        // this cell shows the supply boat days value defined under that name
                        // elsewhere.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 3], text2Search);
                        OpexSheet.AddCustomName("T_Supply_Boat_Days_" + _noTopsides, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                        // Marks the first row of the block whose column 6 formulas are copied
                        // across all years by the FillRange at the end of this topside. Any new
                        // yearly row must be written before that fill to be extended.
                        int startRow = iRow;

                        // The same topside is viewed through IComponentSuperstructure for the
                        // power and personnel figures. The explicit cast throws if the topside
                        // does not implement it.
                        var personnel = (IComponentSuperstructure)topsides;
                        OpexSheet.Cells[++iRow, 1].Value = "Personnel";
                        OpexSheet.Cells[iRow, 2].Value = string.Empty;
                        OpexSheet.Cells[iRow, 4].Value = personnel.OpexNumberOfPersonnel();
                        OpexSheet.AddCustomName("_T_Personnel_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Column 6 refers to the design personnel name. After the fill, every year
                        // therefore shows the same design figure.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_T_Personnel_Design_" + _noTopsides);
                        OpexSheet.AddCustomName("_T_Personnel_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Electric Power Demand";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        // The demand with the flag true has no name of its own. cell_nr1 records
                        // its one-based sheet row, because row indices in code are zero-based
                        // while formula references are one-based. The general electric power
                        // formula further down reads this cell through that row number.
                        OpexSheet.Cells[iRow, 4].Value = personnel.ElectricalPowerGenerationRequiringFuelGas_MW(true);
                        int cell_nr1 = iRow + 1;
                        OpexSheet.Cells[++iRow, 1].Value = "Electric Power Reqd (GT Driven)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        OpexSheet.Cells[iRow, 4].Value = personnel.ElectricalPowerGenerationRequiringFuelGas_MW(false);
                        OpexSheet.AddCustomName("T_Electric_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Yearly power blends a constant share with a profile-scaled share: _f_600
                        // × design + (1 − _f_600) × design × (oil in this year ÷ peak oil). For
                        // example, with _f_600 at 0.4, a 10 MW design and oil at half its peak,
                        // the result is 4 + 3 = 7 MW. The result is 0 in every year when the oil
                        // profile peaks at 0. _dataCol1s has no $ so it moves with the fill, while
                        // $_yearRow pins the row that holds the year position.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Visible_Oil_Production_Profile)=0,0,"
                            + "_f_600*T_Electric_Power_Reqd_Design_" + _noTopsides
                            + "+((1-_f_600)*(" + "T_Electric_Power_Reqd_Design_" + _noTopsides + "*INDEX(Visible_Oil_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Oil_Production_Profile))))");
                        OpexSheet.AddCustomName("T_Electric_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Compressor Power Reqd (GT Driven)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        OpexSheet.Cells[iRow, 4].Value = personnel.CompressorPowerNonElectricRequiredMW();
                        OpexSheet.AddCustomName("T_Compressor_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Same blend as the electric demand, but scaled by the gas production
                        // profile, because compressor power follows gas rather than oil.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Visible_Gas_Production_Profile)=0,0,"
                            + "_f_600*T_Compressor_Power_Reqd_Design_" + _noTopsides + "+((1-"
                            + "_f_600)*(" + "T_Compressor_Power_Reqd_Design_" + _noTopsides + "*INDEX(Visible_Gas_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Gas_Production_Profile))))");
                        OpexSheet.AddCustomName("T_Compressor_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Water Injection Power Reqd (GT Driven)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";

                        OpexSheet.Cells[iRow, 4].Value = personnel.WaterInjectionPowerRequiredMW();

                        OpexSheet.AddCustomName("T_WI_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

                        // Water injection power is scaled by two ratios multiplied together:
                        // injection over its peak and WI pressure over its peak. For example, at
                        // 80% of peak injection and 50% of peak pressure, the variable part is 0.4
                        // of the design. The result is 0 if either profile peaks at 0.
                        text2Search = "IF(OR(MAX(Visible_WI_Pressure_Profile)=0,MAX(Visible_Water_Injection_Profile)=0),0,"
                            + "_f_600*T_WI_Power_Reqd_Design_" + _noTopsides + "+((1-"
                            + "_f_600)*(" + "T_WI_Power_Reqd_Design_" + _noTopsides
                            + "*INDEX(Visible_Water_Injection_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Water_Injection_Profile)"
                            + "*INDEX(Visible_WI_Pressure_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_WI_Pressure_Profile))))";

                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], text2Search);

                        OpexSheet.AddCustomName("T_WI_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Water Injection effective pump power fraction";

                        // One-based sheet row of the effective pump power fraction row. The VFD
                        // power factor formula reads it in the same yearly column.
                        int cell_nr2 = iRow + 1;

                        // The same two-ratio product as above without the _f_600 blend, giving a
                        // plain fraction between 0 and 1. For example, 0.8 × 0.5 gives 0.4.
                        text2Search = "IF(OR(MAX(Visible_WI_Pressure_Profile)=0,MAX(Visible_Water_Injection_Profile)=0),0,"
                            + "(" + "INDEX(Visible_WI_Pressure_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_WI_Pressure_Profile))"
                            + "*INDEX(Visible_Water_Injection_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Water_Injection_Profile))";

                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], text2Search);
                        OpexSheet.AddCustomName("T_WI_Power_Effective_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Water Injection VFD power factor";

                        // One-based row of the VFD power factor, which the Electric+VFD power row
                        // multiplies by.
                        int cell_nr4 = iRow + 1;

                        // A quartic in this year's effective fraction x, capped at 1 by MIN. At x
                        // = 0 it gives 0.18. At x = 1 the terms sum to about 1.0062, so the cap
                        // returns 1. The column is relative, so each year reads its own fraction.
                        text2Search = $"MIN(1, 5.4692 * ({_dataCol1s}{cell_nr2}) ^ 4 - " +
                            $"9.8458 * ({_dataCol1s}{cell_nr2}) ^ 3 + " +
                            $"7.0541 * ({_dataCol1s}{cell_nr2}) ^ 2 - " +
                            $"1.8513 * ({_dataCol1s}{cell_nr2}) + " +
                            $"0.18)";

                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], text2Search);

                        OpexSheet.Cells[++iRow, 1].Value = "Water Injection power Reqd (Electric+VFD)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";

                        // The design figure is 0 unless water injection is electrically VFD
                        // driven. In that case every yearly value is 0 too, since the yearly value
                        // is design × factor.
                        OpexSheet.Cells[iRow, 4].Value = topsides.IsWaterInjectionElectricallyVFDDriven
                            ? topsides.TotalWIPowerRequirement_ElectricVFD_MW : 0;

                        OpexSheet.AddCustomName("T_WI_VFD_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

                        // Yearly VFD power is the design value times the same year's power factor
                        // from the row above.
                        text2Search = $"T_WI_VFD_Power_Reqd_Design_{_noTopsides}*{_dataCol1s}{cell_nr4}";

                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], text2Search);

                        OpexSheet.AddCustomName("T_WI_VFD_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Oil Export Power Reqd (GT Driven)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        OpexSheet.Cells[iRow, 4].Value = topsides.OilExportFuelGasPowerRequirement_MW;
                        OpexSheet.AddCustomName("T_OilExp_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Oil export power uses the oil-profile blend, the same as electric
                        // demand.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Visible_Oil_Production_Profile)=0,0,"
                            + "_f_600*T_OilExp_Power_Reqd_Design_" + _noTopsides + "+((1-"
                            + "_f_600)*(" + "T_OilExp_Power_Reqd_Design_" + _noTopsides + "*INDEX(Visible_Oil_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Oil_Production_Profile))))");
                        OpexSheet.AddCustomName("T_OilExp_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Compressor Power Reqd (Electric driven)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        OpexSheet.Cells[iRow, 4].Value = personnel.TotalElectricalCompressionPowerMW();
                        OpexSheet.AddCustomName("T_Compressor_Elec_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Electric-driven compression is blended against the gas profile like the
                        // GT-driven row.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Visible_Gas_Production_Profile)=0,0,"
                            + "_f_600*T_Compressor_Elec_Power_Reqd_Design_" + _noTopsides + "+((1-"
                            + "_f_600)*(" + "T_Compressor_Elec_Power_Reqd_Design_" + _noTopsides + "*INDEX(Visible_Gas_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Gas_Production_Profile))))");
                        OpexSheet.AddCustomName("T_Compressor_Elec_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Water Injection Power Reqd (Electric driven)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        OpexSheet.Cells[iRow, 4].Value = personnel.TotalElectricalWaterInjectionPowerMW();
                        OpexSheet.AddCustomName("T_WI_Elec_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Electric-driven water injection uses the two-ratio blend from the
                        // GT-driven row.
                        text2Search = "IF(OR(MAX(Visible_WI_Pressure_Profile)=0,MAX(Visible_Water_Injection_Profile)=0),0,"
                            + "_f_600*T_WI_Elec_Power_Reqd_Design_" + _noTopsides + "+((1-"
                            + "_f_600)*(" + "T_WI_Elec_Power_Reqd_Design_" + _noTopsides
                            + "*INDEX(Visible_Water_Injection_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Water_Injection_Profile)"
                            + "*INDEX(Visible_WI_Pressure_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_WI_Pressure_Profile))))";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], text2Search);
                        OpexSheet.AddCustomName("T_WI_Elec_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Oil Export Power Reqd (Electric driven)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        OpexSheet.Cells[iRow, 4].Value = topsides.TotalOilExportFuelGasPowerRequirement_MW;
                        OpexSheet.AddCustomName("T_OilExp_Elec_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Electric-driven oil export follows the oil-profile blend, with its
                        // design taken from TotalOilExportFuelGasPowerRequirement_MW.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Visible_Oil_Production_Profile)=0,0,"
                            + "_f_600*T_OilExp_Elec_Power_Reqd_Design_" + _noTopsides + "+((1-"
                            + "_f_600)*(" + "T_OilExp_Elec_Power_Reqd_Design_" + _noTopsides + "*INDEX(Visible_Oil_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Oil_Production_Profile))))");
                        OpexSheet.AddCustomName("T_OilExp_Elec_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "General electric power (-Comp -WI -OilExp -WthnPwr)";
                        OpexSheet.Cells[iRow, 2].Value = "MW";

                        // General electric power is the design demand from row cell_nr1 minus the
                        // electric compression, WI, oil export, WI VFD and within-project cable
                        // design figures, floored at 0. T_PowerCable_Within_Design_n is only
                        // registered further down at the inside-project power row, so this formula
                        // resolves only once that name exists.
                        text2Search = "MAX(0," + GetColLetter(4) + cell_nr1
                            + "-T_Compressor_Elec_Power_Reqd_Design_" + _noTopsides
                            + "-T_WI_Elec_Power_Reqd_Design_" + _noTopsides
                            + "-T_OilExp_Elec_Power_Reqd_Design_" + _noTopsides
                            + "-T_WI_VFD_Power_Reqd_Design_" + _noTopsides
                            + "-T_PowerCable_Within_Design_" + _noTopsides + ")";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 4], text2Search);
                        OpexSheet.AddCustomName("T_General_Elec_Power_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // The general power is then blended against the oil profile like the other
                        // electric rows.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Visible_Oil_Production_Profile)=0,0,"
                            + "_f_600*T_General_Elec_Power_Reqd_Design_" + _noTopsides + "+((1-_f_600)*("
                            + "T_General_Elec_Power_Reqd_Design_" + _noTopsides + "*INDEX(Visible_Oil_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Oil_Production_Profile))))");
                        OpexSheet.AddCustomName("T_General_Elec_Power_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Heating medium reqd";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        OpexSheet.Cells[iRow, 4].Value = topsides.UtilitiesHeatingMediumPowerRequirement_MW;
                        OpexSheet.AddCustomName("T_HeatingMedium_Reqd_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Heating medium has no _f_600 term. It scales fully with oil in this year
                        // over peak oil, so a year at 25% of peak gets 25% of the design.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                            "IF(MAX(Visible_Oil_Production_Profile)=0,0,"
                            + "T_HeatingMedium_Reqd_Design_" + _noTopsides + "*INDEX(Visible_Oil_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Oil_Production_Profile))");
                        OpexSheet.AddCustomName("T_HeatingMedium_Reqd_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Heat recovered";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        double heatRecovered_MW = 0;
                        heatRecovered_MW = topsides.TotalDesignWasteHeatRecovered_MW;
                        OpexSheet.Cells[iRow, 4].Value = heatRecovered_MW;
                        OpexSheet.AddCustomName("T_HeatRecovered_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // Heat recovered is scaled the same way as heating medium, purely by the
                        // oil profile ratio.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6],
                            "IF(MAX(Visible_Oil_Production_Profile)=0,0,"
                            + "T_HeatRecovered_Design_" + _noTopsides + "*INDEX(Visible_Oil_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Oil_Production_Profile))");
                        OpexSheet.AddCustomName("T_HeatRecovered_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "OTSG power available";
                        OpexSheet.Cells[iRow, 2].Value = "MW";
                        double otsgpowAvail_MW = 0;
                        otsgpowAvail_MW = topsides.TotalOtsgPowerAvailable_MW;
                        OpexSheet.Cells[iRow, 4].Value = otsgpowAvail_MW;
                        OpexSheet.AddCustomName("T_OtsgPower_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        // OTSG power available is also scaled purely by the oil profile ratio.
                        text2Search =
                            "IF(MAX(Visible_Oil_Production_Profile)=0,0,"
                            + "T_OtsgPower_Design_" + _noTopsides + "*INDEX(Visible_Oil_Production_Profile"
                            + ",1," + _dataCol1s + "$" + _yearRow + ")/MAX(Visible_Oil_Production_Profile))";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], text2Search);

                        OpexSheet.AddCustomName("T_OtsgPower_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "OTSG power ratio";
                        // The name is registered before the formula is set. This ratio is a single
                        // design cell in column 4, not a yearly row. It guards against division by
                        // zero and returns 0 when the electric design requirement is 0.
                        OpexSheet.AddCustomName("T_OtsgPower_Ratio_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        SetSpreadFormula(OpexSheet.Cells[iRow, 4],
                            $"IF(T_Electric_Power_Reqd_Design_{_noTopsides}=0,0,T_OtsgPower_Design_{_noTopsides}/T_Electric_Power_Reqd_Design_{_noTopsides})");
                        // These column letters are used by the well count formulas. yy_col carries
                        // a $, so the design count column stays fixed when the formula is filled
                        // right. xx_col has none, so each filled copy points one column further
                        // right, always the column just before its own year.
                        string xx_col = GetColLetter(5);
                        string yy_col = "$" + GetColLetter(4);

                        OpexSheet.Cells[++iRow, 1].Value = "Power into topsides from inside project";
                        OpexSheet.Cells[iRow, 2].Value = "MW";

                        double WCableMW = 0;

                        // WCableMW stays 0 when the topside has no power requirements
                        // subcomponent.
                        var powerRequirement = (PowerRequirements)topsides.GetSubComponent(Topside.TopsidesSubComponent.PowerRequirements);
                        if (powerRequirement != null)
                        {
                            double powerFactor = powerRequirement.PowerGenerationAndDistribution.Properties["PowerFactor"]
                                .ToDouble();
                            // Within-project power is divided by the PowerFactor property. For
                            // example, 9 MW with a PowerFactor of 0.9 gives 10 MW.
                            WCableMW = topsides.Adapter.PowerToTopsideFromWithinProject_MW / powerFactor;
                        }

                        OpexSheet.Cells[iRow, 4].Value = WCableMW;
                        OpexSheet.AddCustomName("T_PowerCable_Within_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Power into topsides from outside project";
                        OpexSheet.Cells[iRow, 2].Value = "MW";

                        // Power from outside the project is written as is, with no power factor
                        // applied.
                        double OCableMW = topsides.Adapter.PowerToTopsideFromOutsideProject_MW;

                        OpexSheet.Cells[iRow, 4].Value = OCableMW;
                        OpexSheet.AddCustomName("T_PowerCable_Outside_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Gas Prod Wells (Full / TLP Spar)";
                        // Gas rows get the well count only when isMainProduct is false. When it is
                        // true they show 0, and the oil rows show the counts instead.
                        int val = isMainProduct ? 0 : gasprod;
                        OpexSheet.Cells[iRow, 4].Value = val;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        // Yearly well count = MAX(previous year's count, ROUNDUP(design count ×
                        // gas this year ÷ peak gas)). Because xx_col moves with the fill, this is
                        // a running maximum, so the count never falls from one year to the next.
                        // For example, 8 design wells at 60% of peak gives ROUNDUP(4.8) = 5. The
                        // result is 0 in all years if the gas profile peaks at 0.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Gas_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_Gas_Prod_Wells_Full_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        // Adds this topside's full gas wells to column 4 of the _rowPwFull summary
                        // row and the rest of ProdWells to _rowPwOther. For example, with
                        // isMainProduct true, gasprod 4 and ProdWells 10, the value is 0, so Full
                        // gains 0 and Other gains 10 in column 4.
                        OpexSheet.Cells[_rowPwFull, 4].Value = (int)OpexSheet.Cells[_rowPwFull, 4].Value + val;
                        OpexSheet.Cells[_rowPwOther, 4].Value = (int)OpexSheet.Cells[_rowPwOther, 4].Value + (ProdWells - val);
                        // Only one of the two summary rows _rowPwR and _rowPnR receives the count,
                        // chosen by whether the topside has drilling facilities weight.
                        if (nomDrillfacn)
                        {
                            OpexSheet.Cells[_rowPwR, 4].Value = (int)OpexSheet.Cells[_rowPwR, 4].Value + val;
                        }
                        else
                        {
                            OpexSheet.Cells[_rowPnR, 4].Value = (int)OpexSheet.Cells[_rowPnR, 4].Value + val;
                        }

                        OpexSheet.Cells[++iRow, 1].Value = "Gas Prod Wells (Jackup / TSV)";
                        // The jackup/TSV and subsea gas rows are not added into any summary row.
                        // Only the full rows and the "other" remainder feed the summaries.
                        val = isMainProduct ? 0 : nrgasprod;
                        OpexSheet.Cells[iRow, 4].Value = val;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Gas_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_Gas_Prod_Wells_Tsv_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Gas Prod Wells (Subsea)";
                        val = isMainProduct ? 0 : oilprod;
                        OpexSheet.Cells[iRow, 4].Value = val;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Gas_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_Gas_Prod_Wells_Subsea_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Gas Prod Wells total";
                        // The total row registers its design cell as T_Gas_Prod_Wells_Design_n.
                        // The production profile share rows below read this name.
                        val = isMainProduct ? 0 : ProdWells;
                        OpexSheet.Cells[iRow, 4].Value = val;
                        OpexSheet.AddCustomName("T_Gas_Prod_Wells_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Gas_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_Gas_Prod_Wells_Total_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Oil Prod Wells (Full / TLP Spar)";
                        // The oil rows mirror the gas rows with the isMainProduct test reversed.
                        // So when isMainProduct is true, each gas bucket count appears here
                        // instead of in the gas rows.
                        val = isMainProduct ? gasprod : 0;
                        OpexSheet.Cells[iRow, 4].Value = val;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Oil_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Oil_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Oil_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_Oil_Prod_Wells_Full_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        // Oil counts use column 3 of the same summary rows, next to the gas counts
                        // in column 4. Continuing the earlier example with isMainProduct true,
                        // gasprod 4 and ProdWells 10, Full gains 4 and Other gains 6 in column 3.
                        OpexSheet.Cells[_rowPwFull, 3].Value = (int)OpexSheet.Cells[_rowPwFull, 3].Value + val;
                        OpexSheet.Cells[_rowPwOther, 3].Value = (int)OpexSheet.Cells[_rowPwOther, 3].Value + (ProdWells - val);
                        if (nomDrillfacn)
                        {
                            OpexSheet.Cells[_rowPwR, 3].Value = (int)OpexSheet.Cells[_rowPwR, 3].Value + val;
                        }
                        else
                        {
                            OpexSheet.Cells[_rowPnR, 3].Value = (int)OpexSheet.Cells[_rowPnR, 3].Value + val;
                        }
                        // ESP wells go to column 7 of _rowPwR only when this topside has full oil
                        // production wells. This applies whether or not the topside has drilling
                        // facilities weight.
                        if (val > 0)
                        {
                            OpexSheet.Cells[_rowPwR, 7].Value = (int)OpexSheet.Cells[_rowPwR, 7].Value + espWells;
                        }
                        OpexSheet.Cells[++iRow, 1].Value = "Oil Prod Wells (Jackup / TSV)";
                        val = isMainProduct ? nrgasprod : 0;
                        OpexSheet.Cells[iRow, 4].Value = val;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Oil_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Oil_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Oil_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_Oil_Prod_Wells_Tsv_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        // Column 7 of _rowPwOther gets the same espWells total when there are
                        // jackup/TSV oil wells. A topside with both kinds adds espWells to both
                        // rows.
                        if (val > 0)
                        {
                            OpexSheet.Cells[_rowPwOther, 7].Value = (int)OpexSheet.Cells[_rowPwOther, 7].Value + espWells;
                        }
                        OpexSheet.Cells[++iRow, 1].Value = "Oil Prod Wells (Subsea)";
                        val = isMainProduct ? oilprod : 0;
                        OpexSheet.Cells[iRow, 4].Value = val;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Oil_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Oil_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Oil_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_Oil_Prod_Wells_Subsea_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "Oil Prod Wells total";
                        val = isMainProduct ? ProdWells : 0;
                        OpexSheet.Cells[iRow, 4].Value = val;
                        OpexSheet.AddCustomName("T_Oil_Prod_Wells_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Oil_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Oil_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Oil_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_Oil_Prod_Wells_Total_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "WI Wells (Full / TLP Spar)";
                        // WI and GI rows are not gated by isMainProduct and always show their
                        // counts. The WI yearly counts follow the gas production profile.
                        OpexSheet.Cells[iRow, 4].Value = gasEx;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Gas_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_WI_Prod_Wells_Full_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        // WI counts use column 5 of the summary rows. The "other" share is WiWells
                        // minus the full WI wells.
                        OpexSheet.Cells[_rowPwFull, 5].Value = (int)OpexSheet.Cells[_rowPwFull, 5].Value + gasEx;
                        OpexSheet.Cells[_rowPwOther, 5].Value = (int)OpexSheet.Cells[_rowPwOther, 5].Value + (WiWells - gasEx);
                        if (nomDrillfacn)
                        {
                            OpexSheet.Cells[_rowPwR, 5].Value = (int)OpexSheet.Cells[_rowPwR, 5].Value + gasEx;
                        }
                        else
                        {
                            OpexSheet.Cells[_rowPnR, 5].Value = (int)OpexSheet.Cells[_rowPnR, 5].Value + gasEx;
                        }
                        OpexSheet.Cells[++iRow, 1].Value = "WI Wells (Jackup / TSV)";
                        OpexSheet.Cells[iRow, 4].Value = nrgasex;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Gas_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_WI_Prod_Wells_Tsv_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "WI Prod Wells (Subsea)";
                        OpexSheet.Cells[iRow, 4].Value = oilwi;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Gas_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_WI_Prod_Wells_Subsea_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "WI Wells total";
                        OpexSheet.Cells[iRow, 4].Value = WiWells;
                        OpexSheet.AddCustomName("T_WI_Prod_Wells_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Gas_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Gas_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_WI_Prod_Wells_Total_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "GI Wells (Full / TLP Spar)";
                        // GI yearly counts follow the oil production profile, unlike WI, which
                        // follows gas.
                        OpexSheet.Cells[iRow, 4].Value = gasAB;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Oil_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Oil_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Oil_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_GI_Prod_Wells_Full_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        // GI counts use column 6 of the summary rows. The "other" share is
                        // InjWells minus the full GI wells.
                        OpexSheet.Cells[_rowPwFull, 6].Value = (int)OpexSheet.Cells[_rowPwFull, 6].Value + gasAB;
                        OpexSheet.Cells[_rowPwOther, 6].Value = (int)OpexSheet.Cells[_rowPwOther, 6].Value + (InjWells - gasAB);
                        if (nomDrillfacn)
                        {
                            OpexSheet.Cells[_rowPwR, 6].Value = (int)OpexSheet.Cells[_rowPwR, 6].Value + gasAB;
                        }
                        else
                        {
                            OpexSheet.Cells[_rowPnR, 6].Value = (int)OpexSheet.Cells[_rowPnR, 6].Value + gasAB;
                        }
                        OpexSheet.Cells[++iRow, 1].Value = "GI Wells (Jackup / TSV)";
                        OpexSheet.Cells[iRow, 4].Value = nrgasab;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Oil_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Oil_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Oil_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_GI_Prod_Wells_Tsv_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "GI Prod Wells (Subsea)";
                        OpexSheet.Cells[iRow, 4].Value = oilinj;
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Oil_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Oil_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Oil_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_GI_Prod_Wells_Subsea_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        OpexSheet.Cells[++iRow, 1].Value = "GI Wells total";
                        OpexSheet.Cells[iRow, 4].Value = InjWells;
                        OpexSheet.AddCustomName("T_GI_Prod_Wells_Design_" + _noTopsides, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                        OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MAX(Oil_Production_Profile)=0,0,MAX(" + xx_col + (iRow + 1) + ","
                            + SpreadHelper.RoundUp("(" + yy_col + (iRow + 1) + "*INDEX(Oil_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")/MAX(Oil_Production_Profile))", 0) + "))");
                        OpexSheet.AddCustomName("T_GI_Prod_Wells_Total_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Oil production profile";
                        OpexSheet.Cells[iRow, 2].Text = "MMbbl/yr";
                        // This topside's share of the field oil profile is its oil plus gas design
                        // well count over all oil plus gas wells. For example, 5 of 20 wells gives
                        // 25% of each year's oil. The result is 0 when the total is 0.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF((AllWellCounts_Total_Oil+AllWellCounts_Total_Gas)=0,0,INDEX(Oil_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/(AllWellCounts_Total_Oil+AllWellCounts_Total_Gas)*(T_Oil_Prod_Wells_Design_"
                            + _noTopsides + "+T_Gas_Prod_Wells_Design_" + _noTopsides + "))");
                        OpexSheet.AddCustomName("T_Oil_Production_Profile_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Gas production profile";
                        OpexSheet.Cells[iRow, 2].Text = "Bscf/yr";
                        // The gas profile is split by the same well-count share as oil.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF((AllWellCounts_Total_Oil+AllWellCounts_Total_Gas)=0,0,INDEX(Gas_Production_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/(AllWellCounts_Total_Oil+AllWellCounts_Total_Gas)*(T_Oil_Prod_Wells_Design_"
                            + _noTopsides + "+T_Gas_Prod_Wells_Design_" + _noTopsides + "))");
                        OpexSheet.AddCustomName("T_Gas_Production_Profile_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Water injection profile";
                        OpexSheet.Cells[iRow, 2].Text = "bbl/day";
                        // The water injection share uses only WI well counts: this topside's
                        // design WI wells over all WI wells.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(AllWellCounts_Total_WI=0,0,INDEX(Water_Injection_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/AllWellCounts_Total_WI*T_WI_Prod_Wells_Design_" + _noTopsides + ")");

                        OpexSheet.AddCustomName("T_Water_Injection_Profile_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);

                        OpexSheet.Cells[++iRow, 1].Value = "Gas injection profile";
                        OpexSheet.Cells[iRow, 2].Text = "Bcf/yr";
                        // This guard differs from the others. It tests this topside's yearly GI
                        // well count rather than the AllWellCounts_Total_GI divisor, so a topside
                        // with GI wells in a year divides by that total as is.
                        SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(INDEX(T_GI_Prod_Wells_Total_" + _noTopsides + ",1,"
                            + _dataCol1s + "$" + _yearRow + ")=0,0,INDEX(Gas_Injection_Profile,1,"
                            + _dataCol1s + "$" + _yearRow + ")/AllWellCounts_Total_GI*T_GI_Prod_Wells_Design_" + _noTopsides + ")");

                        OpexSheet.AddCustomName("T_Gas_Injection_Profile_" + _noTopsides, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                        // Copies every column 6 formula from the Supply Boat Days row down to the
                        // gas injection profile row rightward _fieldLife - 1 times. The relative
                        // references step one column per year, while the $-fixed design column and
                        // year row stay put.
                        OpexSheet.FillRange(startRow, 6, iRow - startRow + 1, 1, _fieldLife - 1, FillDirection.Right);

                        // The superstructure cast is applied to comp, the same object as topsides.
                        // Each counted topside's offset is added to the total written after the
                        // loop.
                        totWindFarmConnenctionFuelGasReqd_MW = totWindFarmConnenctionFuelGasReqd_MW + ((IComponentSuperstructure)comp).OffshoreWindPowerFuelGasOffset_MW();
                    }
                }
            }

            // Written once for the whole sheet after all topsides. True if any counted topside had
            // a flare structure.
            OpexSheet.Cells[++iRow, 1].Value = "Topsides: any flare structure";
            OpexSheet.Cells[iRow, 2].Text = "boolean";
            OpexSheet.Cells[iRow, 3].Value = havefacnflareData;
            OpexSheet.AddCustomName("T_AnyFlare", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            OpexSheet.Cells[++iRow, 1].Value = "Topsides: any test separator";
            OpexSheet.Cells[iRow, 2].Text = "boolean";
            OpexSheet.Cells[iRow, 3].Value = haveTestSepData;
            OpexSheet.AddCustomName("T_AnyTestSep", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            // Leaves one blank row before the wind farm total.
            iRow = iRow + 2;

            OpexSheet.Cells[iRow, 1].Value = "Total wind farm offset power";
            OpexSheet.Cells[iRow, 2].Text = "MW";
            OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";



            // The summed offset is divided by 0.75 before it is written. For example, a 3 MW total
            // is written as 4 MW, and no counted topsides gives 0.
            double dVAL22 = totWindFarmConnenctionFuelGasReqd_MW / 0.75;
            OpexSheet.Cells[iRow, 4].Value = dVAL22;
            OpexSheet.AddCustomName("T_TotalWindFarmOffset", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);

            // The row cursor is passed on by ref, so the well count totals are written directly
            // below this block.
            GetTotalWellCounts(ref iRow);
        }
    }
}
