/*
 * Builds the offshore OPEX worksheet sections for well counts, drilling components and jackets by
 * writing labels, values and formulas into Spread cells and registering named ranges for them.
 * GetTotalWellCounts collects well numbers from drilling and subsea components linked into each
 * topside and writes two named tables, and AssignProductionWells decides whether production wells
 * show as oil or gas. GetDrillingData and GetJacketsData each write one block per non-ghosted
 * component, numbered by the shared _noDrilling and _noJackets counters, which are not reset here.
 * Every method advances the caller's iRow by ref, so each section starts below the previous one.
 */
using FarPoint.Win.Spread;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOffshore : OpexBase
	{
        /// <summary>
        /// Walks each topside's inbound links and sorts the well counts of linked drilling and
        /// subsea components into three groups: full platform, TSV and subsea. Each group is kept
        /// twice, once over all components and once over only those not ghosted for OPEX. The first
        /// table holds the non-ghosted counts and the second holds all counts. On return iRow sits
        /// on the last row of the second table.
        /// </summary>
        void GetTotalWellCounts(ref int iRow)
        {
            // We need to generate two sets of well counts. 
            // The first is the total regardless of ghosting and the second is the actual as used to calculate OPEX
            int accTotalProductionWells = 0;
            int accTotalGIWells = 0;
            int accTotalWIWells = 0;

            // The running totals without Total in their names skip ghosted components and feed the
            // "WellCounts" table, while the Total ones feed "AllWellCounts".
            int accProductionWells = 0;
            int accGIWells = 0;
            int accWIWells = 0;

            // The TSV group covers the TSV drilling rig, FPSO drilling rig and BDR rig types, as
            // set by the switch below.
            int accTSVProductionWells = 0;
            int accTSVGIWells = 0;
            int accTSVWIWells = 0;

            int accTSVTotalProductionWells = 0;
            int accTSVTotalGIWells = 0;
            int accTSVTotalWIWells = 0;

            int accSubseaProductionWells = 0;
            int accSubseaGIWells = 0;
            int accSubseaWIWells = 0;

            int accSubseaTotalProductionWells = 0;
            int accSubseaTotalGIWells = 0;
            int accSubseaTotalWIWells = 0;

            // Only topsides are scanned at this level, so a drilling or subsea component that is
            // not an inbound link of any topside adds nothing. One linked into two topsides is
            // counted once for each.
            QFieldDevComponent[] comps = ((QProject)_project).Components;
            for (int i = 0; i < comps.Length; i++)
            {
                QFieldDevComponent comp = comps[i];
                if (comp.ComponentType == ComponentType.Topside)
                {
                    // Get all drilling components
                    // Topside as a lot of cases (Reg and Cmp etc) so cast to base type and check component type. 
                    Topside topside = (Topside)comp;

                    Drilling drill = null;
                    foreach (QFieldDevComponent subComp in topside.ComponentList(LinkDirection.AllInboundLinks))
                    {
                        if (subComp.ComponentType == ComponentType.Drilling)
                        {
                            // Topside can have all kind of drilling offshore components
                            drill = (Drilling)subComp;

                            if (drill == null)
                            {
                                continue;
                            }

                            // Get the well counts from the drilling component
                            QProperties props = drill.Properties;
                            // The drilling property keys differ from the subsea ones read further
                            // down.
                            int prodWells = props["ProductionWells"].ToInt();
                            int giWells = props["GIWells"].ToInt();
                            int wiWells = props["WIWells"].ToInt();

                            // The rig types listed first jump to the next linked component via
                            // continue, and any type not named in a case adds nothing. For
                            // example, a ghosted Spar with 4 production and 2 GI wells raises
                            // accTotalProductionWells by 4 and accTotalGIWells by 2, but leaves
                            // accProductionWells and accGIWells unchanged.
                            switch ((DrillingRigSpecificType)drill.RigSpecific())
                            {
                                case DrillingRigSpecificType.ODR:
                                case DrillingRigSpecificType.FloatingDrillingRig:
                                case DrillingRigSpecificType.FPSOMountedDR:
                                case DrillingRigSpecificType.RELSmallPlaform:
                                case DrillingRigSpecificType.RELUnmannedMonotower:
                                case DrillingRigSpecificType.RELUnmannedWellheadPletform:
                                case DrillingRigSpecificType.RELMediumPlaform:
                                case DrillingRigSpecificType.RELLargePlaform:
                                    continue;
                                case DrillingRigSpecificType.FullDrillingPlatform:
                                case DrillingRigSpecificType.Spar:
                                    accTotalProductionWells += prodWells;
                                    accTotalGIWells += giWells;
                                    accTotalWIWells += wiWells;

                                    // Only non-ghosted components reach the counts that OPEX uses.
                                    if (subComp.GhostedOpex == false)
                                    {
                                        accProductionWells += prodWells;
                                        accGIWells += giWells;
                                        accWIWells += wiWells;
                                    }

                                    break;
                                case DrillingRigSpecificType.TSVDrillingRig:
                                case DrillingRigSpecificType.FPSODrillingRig:
                                case DrillingRigSpecificType.BDR:
                                    accTSVTotalProductionWells += prodWells;
                                    accTSVTotalGIWells += giWells;
                                    accTSVTotalWIWells += wiWells;

                                    if (subComp.GhostedOpex == false)
                                    {
                                        accTSVProductionWells += prodWells;
                                        accTSVGIWells += giWells;
                                        accTSVWIWells += wiWells;
                                    }

                                    break;
                            }
                        }
                        else if (subComp.ComponentType == ComponentType.Subsea)
                        {
                            Subsea subsea = (Subsea)subComp;

                            if (subsea != null)
                            {
                                QProperties props = subsea.Properties;
                                int prodWells = props["ProductionWells"].ToInt();
                                // Subsea components store injection wells under longer key names
                                // than drilling components do.
                                int giWells = props["GasInjectionWells"].ToInt();
                                int wiWells = props["WaterInjectionWells"].ToInt();

                                accSubseaTotalProductionWells += prodWells;
                                accSubseaTotalGIWells += giWells;
                                accSubseaTotalWIWells += wiWells;

                                if (subComp.GhostedOpex == false)
                                {
                                    accSubseaProductionWells += prodWells;
                                    accSubseaGIWells += giWells;
                                    accSubseaWIWells += wiWells;
                                }
                            }
                        }
                    }
                }
            }

            int oilWells = 0;
            int gasWells = 0;

            // The table starts one row below the incoming iRow and spans four data columns.
            // MakeCell addresses a cell by one of the keys Oil, Gas, GI or WI.
            CustomNameTable custTable = new CustomNameTable(_opexSheet, ++iRow, 4, "WellCounts", new string[] { "Oil", "Gas", "GI", "WI" });

            custTable.MakeTitle("Accumulated well counts for all topsides and subsea components accounting for OPEX ghosting");
            custTable.MakeHeadings("Well counts", new string[] { "Oil production", "Gas production", "Gas Injection", "Water Injection" });

            // Now add the data to the table
            // Full platform
            custTable.MakeRow("Full platform / TLP spar", "Full");

            // Production wells go wholly into the Oil column or wholly into the Gas column. GI and
            // WI counts are written as they are.
            AssignProductionWells(accProductionWells, out oilWells, out gasWells);
            custTable.MakeCell("Oil", oilWells.ToString());
            custTable.MakeCell("Gas", gasWells.ToString());
            custTable.MakeCell("GI", accGIWells.ToString());
            custTable.MakeCell("WI", accWIWells.ToString());

            // TSV
            custTable.MakeRow("TSV", "Tsv");
            AssignProductionWells(accTSVProductionWells, out oilWells, out gasWells);
            custTable.MakeCell("Oil", oilWells.ToString());
            custTable.MakeCell("Gas", gasWells.ToString());
            custTable.MakeCell("GI", accTSVGIWells.ToString());
            custTable.MakeCell("WI", accTSVWIWells.ToString());

            // Subsea
            custTable.MakeRow("Subsea", "Subsea");
            AssignProductionWells(accSubseaProductionWells, out oilWells, out gasWells);
            custTable.MakeCell("Oil", oilWells.ToString());
            custTable.MakeCell("Gas", gasWells.ToString());
            custTable.MakeCell("GI", accSubseaGIWells.ToString());
            custTable.MakeCell("WI", accSubseaWIWells.ToString());

            // Total
            int accTotalOilProductionWells = accProductionWells + accTSVProductionWells + accSubseaProductionWells;
            int accTotalOilGIWells = accGIWells + accTSVGIWells + accSubseaGIWells;
            int accTotalOilWIWells = accWIWells + accTSVWIWells + accSubseaWIWells;

            custTable.MakeRow("Total", "Total");
            AssignProductionWells(accTotalOilProductionWells, out oilWells, out gasWells);
            custTable.MakeCell("Oil", oilWells.ToString());
            custTable.MakeCell("Gas", gasWells.ToString());
            custTable.MakeCell("GI", accTotalOilGIWells.ToString());
            custTable.MakeCell("WI", accTotalOilWIWells.ToString());

            // Setting Row + 1 and then pre-incrementing in the constructor places the second table
            // two rows past custTable.Row.
            iRow = custTable.Row + 1;
            custTable = new CustomNameTable(_opexSheet, ++iRow, 4, "AllWellCounts", new string[] { "Oil", "Gas", "GI", "WI" });
            custTable.MakeTitle("Accumulated well counts for all topsides and subsea components regardless of OPEX ghosting");
            custTable.MakeHeadings("Well counts", new string[] { "Oil production", "Gas production", "Gas Injection", "Water Injection" });

            // Full platform
            custTable.MakeRow("Full platform / TLP spar", "Full");
            AssignProductionWells(accTotalProductionWells, out oilWells, out gasWells);
            custTable.MakeCell("Oil", oilWells.ToString());
            custTable.MakeCell("Gas", gasWells.ToString());
            custTable.MakeCell("GI", accTotalGIWells.ToString());
            custTable.MakeCell("WI", accTotalWIWells.ToString());

            // TSV
            custTable.MakeRow("TSV", "Tsv");
            AssignProductionWells(accTSVTotalProductionWells, out oilWells, out gasWells);
            custTable.MakeCell("Oil", oilWells.ToString());
            custTable.MakeCell("Gas", gasWells.ToString());
            custTable.MakeCell("GI", accTSVTotalGIWells.ToString());
            custTable.MakeCell("WI", accTSVTotalWIWells.ToString());

            // Subsea
            custTable.MakeRow("Subsea", "Subsea");
            AssignProductionWells(accSubseaTotalProductionWells, out oilWells, out gasWells);
            custTable.MakeCell("Oil", oilWells.ToString());
            custTable.MakeCell("Gas", gasWells.ToString());
            custTable.MakeCell("GI", accSubseaTotalGIWells.ToString());
            custTable.MakeCell("WI", accSubseaTotalWIWells.ToString());

            // Total
            int accTotalAllOilProductionWells = accTotalProductionWells + accTSVTotalProductionWells + accSubseaTotalProductionWells;
            int accTotalAllOilGIWells = accTotalGIWells + accTSVTotalGIWells + accSubseaTotalGIWells;
            int accTotalAllOilWIWells = accTotalWIWells + accTSVTotalWIWells + accSubseaTotalWIWells;

            custTable.MakeRow("Total", "Total");
            AssignProductionWells(accTotalAllOilProductionWells, out oilWells, out gasWells);
            custTable.MakeCell("Oil", oilWells.ToString());
            custTable.MakeCell("Gas", gasWells.ToString());
            custTable.MakeCell("GI", accTotalAllOilGIWells.ToString());
            custTable.MakeCell("WI", accTotalAllOilWIWells.ToString());

            // Leaves iRow on the second table's last row so that the caller continues from there.
            iRow = custTable.Row;
        }

        /// <summary>
        /// Never splits a count. If the profile's MainProduct converts to true, every production
        /// well is oil, otherwise every one is gas. For example, 5 gives (5, 0) or (0, 5).
        /// </summary>
        void AssignProductionWells(int prodWells, out int oilWells, out int gasWells)
        {
            if (_profile.Properties["MainProduct"].ToBoolean() == true)
            {
                oilWells = prodWells;
                gasWells = 0;
            }
            else
            {
                oilWells = 0;
                gasWells = prodWells;
            }
        }

		/// <summary>
		/// Writes one block for each top-level Drilling component of the project that is not
		/// ghosted for OPEX. It then writes the HPHT day rate factor and a subsea drilling rig day
		/// rate formula, and both of those are written even when no drilling block was produced.
		/// Unlike the well counts, this method reads drilling components straight from the project
		/// list rather than through topside links.
		/// </summary>
		void GetDrillingData(SheetView OpexSheet, ref int iRow)
		{
			// These three values gather information across all drilling components so that the
			// single day rate after the loop can be chosen.
			DrillingFloaterPetroCategory floaterType = DrillingFloaterPetroCategory.NotSet;
			bool bIsMobileDrillingRig = false;
            bool bIsHpHt = false;

			foreach (QFieldDevComponent comp in ((QProject)_project).Components)
			{
				if (comp.ComponentType == ComponentType.Drilling)
				{
					if (!comp.GhostedOpex)
					{
						_noDrilling++;
						Drilling drill = (Drilling)comp;

						QProperties props = drill.Properties;

						// Assign the name
						iRow = iRow + 2;
						// The block is a bold heading, then a Name row with the alias in column 3
						// and the ID in column 6, then Present and Total Cost rows.
						OpexSheet.Cells[iRow, 0].Value = "Drilling " + _noDrilling;
						OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
						OpexSheet.Cells[++iRow, 1].Value = $"Name";

                        OpexSheet.Cells[iRow, 2].Value = "";
						OpexSheet.Cells[iRow, 3].Value = drill.Alias;
						// Names carry the running counter, so the first block defines D_Name_1.
						// Because _noDrilling is a field, a second call would keep counting
						// upward.
						OpexSheet.AddCustomName("D_Name_" + _noDrilling, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                        OpexSheet.Cells[iRow, 5].Value = "ID";
						OpexSheet.Cells[iRow, 6].Value = drill.ID;
                        OpexSheet.Cells[iRow, 6].StyleName = "EdText";

						string strName = GetComponentIdDefinedName("D", _noDrilling);
						OpexSheet.AddCustomName(strName, OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

						OpexSheet.Cells[++iRow, 1].Value = $"Present";
						OpexSheet.Cells[iRow, 6].Value = 1;
                        OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
						// The Present range covers _fieldLife columns starting at column 6. For
						// example, with _fieldLife 20 it spans columns 6 to 25. FillRange then
						// copies the 1 across the remaining _fieldLife - 1 cells.
						OpexSheet.AddCustomName("D_Present_" + _noDrilling, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
						OpexSheet.FillRange(iRow, 6, 1, 1, (_fieldLife - 1), FillDirection.Right);
						SetComponentPresentValues(ComponentType.Drilling, drill.ID, iRow);

						// Need to get the largest of any Drillings floaters
						DrillingRigSpecificType rigType = (DrillingRigSpecificType)drill.RigSpecific();
						// Only floating drilling rigs feed the floater category, and only BDR rigs
						// set the mobile rig flag.
						if (rigType == DrillingRigSpecificType.FloatingDrillingRig)
						{
							DrillingFloaterPetroCategory petroId = drill.DrillingFlPetroCategory();
							// Merges this rig's category into the running one, so that one floater
							// category is left to pick the day rate below.
							floaterType = Drilling.MaxPriorityDrillingFloaterCategory(floaterType, petroId);
						}
						else if (rigType == DrillingRigSpecificType.BDR)
						{
							bIsMobileDrillingRig = true;
						}

                        // Capture this components cost data
                        OpexSheet.Cells[++iRow, 1].Value = "Total Cost";
                        SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");

                        double dbTotalDrillingCost = 0.0;

                        if (comp.GhostedOpex)
						    dbTotalDrillingCost = 0.0;
                        else
                            dbTotalDrillingCost = (double)drill.RootCostValue.CostValue;

                        // Writes the component's root cost value as its total drilling cost and
                        // names it D_Total_Cost_n.
                        OpexSheet.Cells[iRow, 3].Value = dbTotalDrillingCost;
                        OpexSheet.AddCustomName("D_Total_Cost_" + _noDrilling, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                        // _UseEsp is only ever set to true here, so one drilling component using
                        // ESPs is enough to set it.
                        if (props["UseESPs"].ToBoolean())
                        {
                            _UseEsp = true;
                        }

                        // If any one drilling component is HPHT, the factor is looked up once
                        // after the loop.
                        if (drill.IsHpHt)
                        {
                            bIsHpHt = true;
                        }
                    }
				}
			}

            
            // Get the HPHT rig rate factor.
            // We may not actually have a drilling rig.
            // Either way we need to capture the relevant day rate multiplier 
            double dbHpHtRigFactor = 1.0;

            if (bIsHpHt == true)
            {
                // Without an HPHT drilling component the factor stays at 1.0. D_RigRateHpHtFactor
                // is defined either way.
                dbHpHtRigFactor = _dbCostReader.GetItem(DataItem.HpHtRigDayRateFactor, (QUnitID)QUnitType.Unknown);
            }

            // Now we can add the day rates
            // First dump out the HPHT rig day rate factor
            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 1].Text = "HPHT rig day rate factor";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "");
            OpexSheet.Cells[iRow, 3].Value = dbHpHtRigFactor;
            OpexSheet.AddCustomName("D_RigRateHpHtFactor", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            


            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 1].Text = "Subsea drilling rig day rate";
			SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/day\"");

			string strDrillRate = "";
			// A floater category takes precedence over the mobile rig flag. For example, a
			// Deepwater floater together with a BDR selects D_Floater_Deepwater_Day_Rate. Only
			// when the category is still NotSet, or is a value not listed here, does the default
			// branch choose between the mobile rig rate and the literal 0.
			switch (floaterType)
			{
                case DrillingFloaterPetroCategory.Standard:
                    strDrillRate = "D_Floater_Standard_Day_Rate";
                    break;
                case DrillingFloaterPetroCategory.Deepwater:
					strDrillRate = "D_Floater_Deepwater_Day_Rate";
					break;
				case DrillingFloaterPetroCategory.UltraDeepwater:
					strDrillRate = "D_Floater_UltraDeeptwater_Day_Rate";
					break;
				case DrillingFloaterPetroCategory.HighSpecUltraDeepwater:
					strDrillRate = "D_Floater_HighSpecUltraDeepwater_Day_Rate";
					break;
				case DrillingFloaterPetroCategory.HarshStandard:
					strDrillRate = "D_Floater_HarshStandard_Day_Rate";
					break;
				case DrillingFloaterPetroCategory.HarshHighSpec:
					strDrillRate = "D_Floater_HarshHighSpec_Day_Rate";
					break;
				case DrillingFloaterPetroCategory.HarshDeepwater:
					strDrillRate = "D_Floater_HarshDeepwater_Day_Rate";
					break;
				default:
				{
					if (bIsMobileDrillingRig)
						strDrillRate = "Mobile_Drilling_Rig_Day_Rate";
					else
						strDrillRate = "0";  // may not have a drilling rig we will ghost 
					break;
				}
			}
			// The chosen text is set as a formula, so the cell refers to another named range or
			// holds 0.
			SetSpreadFormula(OpexSheet.Cells[iRow, 3], strDrillRate);
			// This name is always defined, so formulas that refer to it find a value even when
			// there is no drilling rig.
			OpexSheet.AddCustomName("Subsea_Drilling_Rig_Day_Rate", OpexSheet.Cells[iRow, 3].ToString(), 0, 0); 
		}

		/// <summary>
		/// Writes one block for each top-level Jacket component of the project that is not ghosted
		/// for OPEX. Each block holds a heading, name and ID, a Present row across the field life,
		/// material cost, total cost and water depth. Each value is registered under a J_ name
		/// numbered by the shared _noJackets counter.
		/// </summary>
		void GetJacketsData(SheetView OpexSheet, ref int iRow)
		{
			foreach (QFieldDevComponent comp in ((QProject)_project).Components)
			{
				if (comp.ComponentType == ComponentType.Jacket)
				{
					if (!comp.GhostedOpex)
					{
						_noJackets++;
						Jacket jacket = (Jacket)comp;

						// Assign the name
						iRow = iRow + 2;
						OpexSheet.Cells[iRow, 0].Value = "Jacket " + _noJackets;
						OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
						OpexSheet.Cells[++iRow, 1].Value = $"Name";

                        OpexSheet.Cells[iRow, 2].Value = "";
						OpexSheet.Cells[iRow, 3].Value = jacket.Alias;
						OpexSheet.AddCustomName("J_Name_" + _noJackets, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                        OpexSheet.Cells[iRow, 5].Value = "ID";
						OpexSheet.Cells[iRow, 6].Value = jacket.ID;
                        OpexSheet.Cells[iRow, 6].StyleName = "EdText";

						string strName = GetComponentIdDefinedName("J", _noJackets);
						OpexSheet.AddCustomName(strName, OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

						OpexSheet.Cells[++iRow, 1].Value = $"Present";
						OpexSheet.Cells[iRow, 6].Value = 1;
                        OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
						// Same layout as the drilling Present row: _fieldLife columns starting at
						// column 6, filled with 1.
						OpexSheet.AddCustomName("J_Present_" + _noJackets, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
						OpexSheet.FillRange(iRow, 6, 1, 1, (_fieldLife - 1), FillDirection.Right);
						SetComponentPresentValues(ComponentType.Jacket, jacket.ID, iRow);

						OpexSheet.Cells[++iRow, 1].Value = $"Material Cost";
						SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
						// Material cost comes from the "Materials" line item of the root cost, and
						// total cost comes from the root cost itself.
						OpexSheet.Cells[iRow, 3].Value = ((QCostValue)jacket.RootCostValue.LineItems["Materials"]).CostValue;
						OpexSheet.AddCustomName("J_Material_Cost_" + _noJackets, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

						OpexSheet.Cells[++iRow, 1].Value = $"Total Cost";
						SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
						double dbTotalJacketCost = (double)jacket.RootCostValue.CostValue;
						OpexSheet.Cells[iRow, 3].Value = dbTotalJacketCost;
						OpexSheet.AddCustomName("J_Total_Cost_" + _noJackets, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

						OpexSheet.Cells[++iRow, 1].Value = $"Water Depth";
						OpexSheet.Cells[iRow, 2].Value = "m";
						// Water depth is converted to metres to match the "m" unit label written
						// in column 2.
						OpexSheet.Cells[iRow, 3].Value = jacket.Properties[Jacket.QWaterDepth].ToDouble(QUnitID.Meter);
						OpexSheet.AddCustomName("J_Water_Depth_" + _noJackets, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

						OpexSheet.FillRange(iRow - 2, 6, 1, 1, (_fieldLife - 1), FillDirection.Right);
					}
				}
			}
		}
	}
}
