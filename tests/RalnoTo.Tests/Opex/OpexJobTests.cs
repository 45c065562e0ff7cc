/*
 * Runs the OPEX model end to end on small projects and checks the sheets and yearly figures it
 * produces. Builder methods make an offshore field (topside, jacket, subsea wells, drilling,
 * export line), an onshore field (wellpads, production facility, pipeline, terminal) and a pair of
 * LNG plants. Each test builds an OpexModel on a project and calls Create before reading any
 * segment, sheet cell or yearly array. Several tests also go through other paths: typing into a
 * component's input sheet, stored OpexValue edits and their locked cells, lease fees, and printing
 * report sections onto a bitmap.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation;
using RalnoTo.Questor.Presentation.CustomControl;
using RalnoTo.Questor.Presentation.QValueControls;
using RalnoTo.Tests.Domain;
using RalnoTo.Tests.Projects;
using Xunit;
using OpexModel = RalnoTo.Questor.Domain.Opex.Opex;

namespace RalnoTo.Tests.Opex
{
	/// <summary>
	/// The OPEX jobs: the segment sheets a project needs, their yearly results, the summary over
	/// segments, stored user edits, report sections and leases.
	/// </summary>
	public class OpexJobTests
	{
		/// <summary>
		/// Passing true marks the topside as leased, which the lease test uses. By default nothing
		/// in this project is leased.
		/// </summary>
		private static QFieldDevProject OffshoreProject(bool leasedTopside = false)
		{
			QFieldDevProject project = OpexProjects.NewProject(true);
			Topside topside = OpexProjects.Add<Topside>(project, ComponentType.Topside);
			// Quarters are on here, and one test turns them off to reach the supply-boat band for
			// a topside without quarters.
			topside.FunctionProduction = true;
			topside.FunctionQuarters = true;
			topside.Properties["DryWeight"].Parse(8000.0, QUnitID.tonne);
			topside.Properties["NumberOfPersonnel"].Parse(60);
			topside.Properties["ElectricalPowerAllLoads"].Parse(30.0, QUnitID.MW);
			topside.Properties["ElectricalPowerGasTurbineLoads"].Parse(25.0, QUnitID.MW);
			topside.Properties["CompressorPowerNonElectric"].Parse(10.0, QUnitID.MW);
			topside.Properties["CO2Emission_MMscfy"].Parse(40.0);
			// Equipment of 300 million plus materials of 150 million make the 450 million topside
			// total that the insurance and lease expectations start from.
			topside.RootCostValue.ReturnQCostValue("Equipment").CostValue = 300000000m;
			topside.RootCostValue.ReturnQCostValue("Materials").CostValue = 150000000m;
			topside.Properties["IsLeased"].Parse(leasedTopside);
			// This 10 million scrap value is the scrap figure in the topside's expected lease fee.
			topside.Properties["ScrapCost"].Parse(10000000.0);
			Jacket jacket = OpexProjects.Add<Jacket>(project, ComponentType.Jacket);
			jacket.Properties[Jacket.QWaterDepth].Parse(110.0, QUnitID.m);
			jacket.RootCostValue.ReturnQCostValue("Materials").CostValue = 120000000m;
			Subsea subsea = OpexProjects.Add<Subsea>(project, ComponentType.Subsea);
			subsea.Properties["ProductionWells"].Parse(4);
			subsea.Properties["WellTemplates4"].Parse(1);
			subsea.RootCostValue.ReturnQCostValue("Equipment").CostValue = 80000000m;
			Drilling drilling = OpexProjects.Add<Drilling>(project, ComponentType.Drilling);
			drilling.Properties["ProductionWells"].Parse(4);
			drilling.Rig = DrillingRigSpecificType.OffshoreFixed;
			Pipeline export = OpexProjects.Add<Pipeline>(project, ComponentType.Pipeline);
			export.Properties["Length"].Parse(60.0, QUnitID.km);
			// Linking the jacket under the topside makes a fixed platform. The floater test
			// removes this link to put the topside on an FPSO instead.
			project.CreateLink(jacket, topside);
			project.CreateLink(drilling, topside);
			project.CreateLink(subsea, topside);
			project.CreateLink(topside, export);
			return project;
		}

		private static QFieldDevProject OnshoreProject()
		{
			QFieldDevProject project = OpexProjects.NewProject(false);
			// The onshore parts are added by a separate method so the offshore project can also
			// take them and get both segments and a summary.
			AddOnshoreComponents(project);
			return project;
		}

		private static void AddOnshoreComponents(QFieldDevProject project)
		{
			WellpadGroup wells = OpexProjects.Add<WellpadGroup>(project, ComponentType.WellpadGroup);
			wells.Properties["WellCount_ProductionNatural"].Parse(10);
			wells.Properties["WellCount_WaterInjection"].Parse(4);
			// The wellpads' OPEX weight is set directly on the component rather than through a
			// property.
			wells.TotalEquipmentWeightForOpex_te = 400;
			wells.RootCostValue.ReturnQCostValue("Equipment").CostValue = 20000000m;
			ProductionFacility plant = OpexProjects.Add<ProductionFacility>(project, ComponentType.ProductionFacility);
			plant.Manning = 40;
			plant.TotalEquipmentWeight_te = 3000;
			plant.CO2Emission_MMscfy = 30;
			// Design power is set on the facility's power generation subcomponent, not on the
			// facility itself.
			ProductionFacilityPowerGeneration power = (ProductionFacilityPowerGeneration)plant.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.PowerGeneration);
			power.PowerGenerationAndDistribution.Properties["CapacityDesignPower"].Parse(20.0, QUnitID.MW);
			plant.Properties["CapacityExportGas"].Parse(15.0, QUnitID.MMscfd);
			plant.RootCostValue.ReturnQCostValue("Equipment").CostValue = 150000000m;
			plant.RootCostValue.ReturnQCostValue("Materials").CostValue = 60000000m;
			Terminal terminal = OpexProjects.Add<Terminal>(project, ComponentType.Terminal);
			terminal.ManningLevelBySystemTotal = 20;
			terminal.TotalEquipmentWeightForConstruction_te = 1000;
			terminal.RootCostValue.ReturnQCostValue("Equipment").CostValue = 50000000m;
			PipelineOnshore pipeline = OpexProjects.Add<PipelineOnshore>(project, ComponentType.PipelineOnshore);
			// The chain runs wellpads, then facility, then pipeline, then terminal.
			project.CreateLink(wells, plant);
			project.CreateLink(plant, pipeline);
			project.CreateLink(pipeline, terminal);
		}

		private static QFieldDevProject LngProject()
		{
			QFieldDevProject project = OpexProjects.NewProject(false);
			// The two LNG plants are not linked to anything. Each still gets its own segment
			// sheet.
			LngRegasOnshore regas = OpexProjects.Add<LngRegasOnshore>(project, ComponentType.LngRegasOnshore);
			regas.Properties["SendOutRate"].Parse(500.0, QUnitID.MMscfd);
			regas.Properties["OperatingCrew"].Parse(30);
			regas.Properties["MaintenanceCrew"].Parse(20);
			regas.Properties["TotalEquipmentWeight"].Parse(5000.0, QUnitID.tonne);
			regas.Properties["CO2Emission_MMscfy"].Parse(20.0);
			regas.Properties["FuelGasRequirements"].Parse(1.5, QUnitID.MMscfd);
			regas.Power.PowerGenerationAndDistribution.Properties["CapacityDesignPower"].Parse(20.0, QUnitID.MW);
			regas.RootCostValue.ReturnQCostValue("Equipment").CostValue = 200000000m;
			LngLiquefactionOnshore liquefaction = OpexProjects.Add<LngLiquefactionOnshore>(project, ComponentType.LngLiquefactionOnshore);
			// This 400 MMscfd send-out rate is the input to the liquefaction gas production test.
			liquefaction.Properties["SendOutRate"].Parse(400.0, QUnitID.MMscfd);
			liquefaction.Properties["OperatingCrew"].Parse(40);
			liquefaction.Properties["MaintenanceCrew"].Parse(30);
			liquefaction.Properties["TotalEquipmentWeight"].Parse(9000.0, QUnitID.tonne);
			liquefaction.Properties["CO2Emission_MMscfy"].Parse(60.0);
			liquefaction.Properties["FuelGasRequirements"].Parse(5.0, QUnitID.MMscfd);
			liquefaction.Power.PowerGenerationAndDistribution.Properties["CapacityDesignPower"].Parse(80.0, QUnitID.MW);
			liquefaction.RootCostValue.ReturnQCostValue("Equipment").CostValue = 900000000m;
			return project;
		}

		/// <summary>
		/// The grand total of the segment's sheet over the field life, shown at its top.
		/// </summary>
		private static double GrandTotal(IOpexSummary segment)
		{
			// Column 5 holds the total over the field life, and year y sits in column 5 + y, as
			// the summary test reads it.
			return (double)segment.OpexSheet.Cells[0, 5].Value;
		}

		/// <summary>
		/// The segment's yearly results: fixed OPEX, variable OPEX and CO2 tax in every year, and a
		/// grand total that is their sum with the tariffs and leases.
		/// </summary>
		private static void AssertYearlyResults(IOpexSummary segment)
		{
			// Each array has FieldLife + 1 entries. Index 0 holds the life total and the years run
			// from 1, as the lease test's sum over indexes 1 and up confirms.
			double[] fixedOpex = segment.OpexFixed();
			double[] variable = segment.OpexVariable();
			double[] co2 = segment.OpexCO2Emissions();
			Assert.Equal(OpexProjects.FieldLife + 1, fixedOpex.Length);
			for (int year = 1; year <= OpexProjects.FieldLife; year++)
			{
				// The loop starts at 1 so the total in index 0 is not checked as if it were a
				// year.
				Assert.True(fixedOpex[year] > 0 && variable[year] > 0 && co2[year] > 0, "year " + year);
			}
			// Precision 0 compares after rounding to whole units, so small floating point
			// differences between the sheet and the arrays pass.
			Assert.Equal(fixedOpex[0] + variable[0] + segment.OpexTariff()[0] + segment.OpexLeases()[0] + co2[0], GrandTotal(segment), 0);
		}

		[Fact]
		public void OffshoreSheetGivesYearlyOpexThatFollowsTheProfile()
		{
			// With only offshore components and the offshore profile flag, no onshore segment is
			// made.
			OpexModel opex = new OpexModel(OffshoreProject());
			opex.Create();

			Assert.Null(opex.Onshore);
			AssertYearlyResults(opex.Offshore);
			// Year 1 produces nothing, year 3 is the peak.
			Assert.True(opex.Offshore.OpexVariable()[3] > opex.Offshore.OpexVariable()[1]);
			Assert.True(opex.Offshore.OpexCO2Emissions()[3] > opex.Offshore.OpexCO2Emissions()[1]);
		}

		[Fact]
		public void OnshoreSheetGivesYearlyOpexThatFollowsTheProfile()
		{
			OpexModel opex = new OpexModel(OnshoreProject());
			opex.Create();

			Assert.Null(opex.Offshore);
			AssertYearlyResults(opex.Onshore);
			Assert.True(opex.Onshore.OpexVariable()[3] > opex.Onshore.OpexVariable()[1]);
			Assert.True(opex.Onshore.OpexCO2Emissions()[3] > opex.Onshore.OpexCO2Emissions()[1]);
		}

		[Fact]
		public void GasInjectionProfilesHoldTheGasProfileInBcfAYear()
		{
			QFieldDevProject project = OffshoreProject();
			// Adding the onshore parts gives both an offshore and an onshore segment.
			AddOnshoreComponents(project);
			OpexModel opex = new OpexModel(project);
			opex.Create();

			foreach (IOpexSummary segment in new IOpexSummary[] { opex.Offshore, opex.Onshore })
			{
				// The named range starts at year 1, so Column + 2 is the cell for year 3.
				FarPoint.CalcEngine.RangeExpression profile = (FarPoint.CalcEngine.RangeExpression)segment.OpexSheet.GetCustomName("Gas_Injection_Profile");
				// Year 3 of the gas profile is 6 Bscf/yr.
				Assert.Equal(6.0, (double)segment.OpexSheet.Cells[profile.Row, profile.Column + 2].Value, 6);
			}
		}

		[Fact]
		public void LngPlantsGetTheirOwnSheetsAndYearlyResults()
		{
			OpexModel opex = new OpexModel(LngProject());
			opex.Create();

			AssertYearlyResults(opex.LngRegasificationOnshore);
			AssertYearlyResults(opex.LngLiquefactionOnshore);
			Assert.NotNull(opex.CombinedSummary);
		}

		[Fact]
		public void LngSheetsOfAnOilFieldMadeFromTheDefaultsHaveNoErrorCells()
		{
			// The profile as a new project makes it: the database's defaults, then the profile
			// and its gas-oil ratio worked out.
			ProductionProfile profile = ProjectFileTests.NewProfile(false, true);
			// The project comes from the default concept for that profile, so the LNG sheets run
			// on defaults rather than on hand-set inputs.
			QFieldDevProject project = DomainManager.Instance().CreateProjectFromConcept(ConceptDetails.GetDefaultConcept(profile, true), profile);
			OpexProjects.Add<LngRegasOnshore>(project, ComponentType.LngRegasOnshore);
			OpexProjects.Add<LngLiquefactionOnshore>(project, ComponentType.LngLiquefactionOnshore);
			OpexModel opex = new OpexModel(project);
			opex.Create();

			foreach (IOpexSummary segment in new IOpexSummary[] { opex.LngRegasificationOnshore, opex.LngLiquefactionOnshore })
			{
				FarPoint.Win.Spread.SheetView sheet = segment.OpexSheet;
				// Every cell of the whole sheet is scanned, so a CalcError value anywhere fails
				// the test.
				Assert.DoesNotContain(Enumerable.Range(0, sheet.RowCount).SelectMany(row => Enumerable.Range(0, sheet.ColumnCount).Select(column => sheet.Cells[row, column].Value)),
					value => value is FarPoint.CalcEngine.CalcError);
			}
		}

		[Fact]
		public void LngConsumablesTransportTakesThePercentageOfTheOtherLabourMethod()
		{
			OpexModel opex = new OpexModel(LngProject());
			opex.Create();

			foreach (IOpexSummary segment in new IOpexSummary[] { opex.LngRegasificationOnshore, opex.LngLiquefactionOnshore })
			{
				FarPoint.Win.Spread.SheetView sheet = segment.OpexSheet;
				// Single fails if no row, or more than one row, has a label in column 2 ending in
				// that text. The value sits in column 5 of the same row.
				int row = Enumerable.Range(0, sheet.RowCount).Single(r => sheet.Cells[r, 2].Text.EndsWith("% of consumable costs)"));
				// Other labour goes by road, the first of the road, rail and air percentages.
				Assert.Equal(sheet.Cells["_Transportation_Percent"].Value, sheet.Cells[row, 5].Value);
			}
		}

		[Fact]
		public void LiquefactionGasProductionIsTheSendOutInMMscfdOverTheOnstreamDays()
		{
			OpexModel opex = new OpexModel(LngProject());
			opex.Create();

			// 400 MMscfd over 350 days is 140 Bcf a year.
			Assert.Equal(140.0, (double)opex.LngLiquefactionOnshore.OpexSheet.Cells["Gas_Production_Profile"].Value, 6);
		}

		[Fact]
		public void TopsidePersonnelTypedOnItsInputSheetRaisesTheOffshoreOpex()
		{
			QFieldDevProject project = OffshoreProject();
			OpexModel before = new OpexModel(project);
			before.Create();
			// The edit goes through the input sheet's text box and Commit, the path a user's
			// typing takes, rather than setting the property in code.
			using (Form host = new Form())
			{
				QInputSheetProperties sheet = new QInputSheetProperties(project.Components.OfType<Topside>().Single());
				host.Controls.Add(sheet);
				host.Show();
				// The QValueTextBox controls are looked for in the first child of the input sheet
				// and picked by the name of their value.
				QValueTextBox personnel = sheet.Controls[0].Controls.OfType<QValueTextBox>().Single(box => box.QValue.Name == "NumberOfPersonnel");
				// 120 doubles the 60 personnel set in OffshoreProject.
				personnel.Controls.OfType<TextBox>().Single().Text = "120";
				Assert.True(personnel.Commit());
			}
			// A new model is built on the same project, so the committed value must have reached
			// the topside itself.
			OpexModel after = new OpexModel(project);
			after.Create();

			Assert.True(after.Offshore.OpexFixed(3) > before.Offshore.OpexFixed(3));
		}

		[Fact]
		public void AFixedTopsideWithoutQuartersTakesTheSupplyBoatDaysOfItsWeightBand()
		{
			QFieldDevProject project = OffshoreProject();
			// With quarters off, the fixed topside falls into the no-quarters band. The cell is
			// compared by value, so the test holds whatever number that band holds.
			project.Components.OfType<Topside>().Single().FunctionQuarters = false;
			OpexModel opex = new OpexModel(project);
			opex.Create();

			FarPoint.Win.Spread.SheetView sheet = opex.Offshore.OpexSheet;
			Assert.Equal(sheet.Cells["No_Quarters_3000_Fixed"].Value, sheet.Cells["T_Supply_Boat_Days_1"].Value);
		}

		[Fact]
		public void ATopsideOnAFloaterTakesTheFloaterSupplyBoatDaysOfItsWeightBand()
		{
			QFieldDevProject project = OffshoreProject();
			Topside topside = project.Components.OfType<Topside>().Single();
			// Removing the jacket link and linking an FPSO puts the topside on a floater.
			// CreateLink reports whether the link was made.
			project.RemoveLink(project.Components.OfType<Jacket>().Single(), topside);
			Assert.True(project.CreateLink(OpexProjects.Add<Floater>(project, ComponentType.FPSO), topside));
			OpexModel opex = new OpexModel(project);
			opex.Create();

			FarPoint.Win.Spread.SheetView sheet = opex.Offshore.OpexSheet;
			Assert.Equal(sheet.Cells["Quarters_Plus_To_20000_Floater"].Value, sheet.Cells["T_Supply_Boat_Days_1"].Value);
		}

		/// <summary>
		/// The offshore sheet of the offshore project with a wind farm of 40 turbines 60 km from
		/// its operations base.
		/// </summary>
		private static FarPoint.Win.Spread.SheetView WindFarmSheet()
		{
			QFieldDevProject project = OffshoreProject();
			// The wind farm is added without links, and its 60 km to base gives the 120 km round
			// trip used below.
			WindFarmOffshore farm = OpexProjects.Add<WindFarmOffshore>(project, ComponentType.WindFarmOffshore);
			farm.NumberOfTurbines = 40;
			farm.DistanceToOperationsBaseKm = 60;
			OpexModel opex = new OpexModel(project);
			opex.Create();
			return opex.Offshore.OpexSheet;
		}

		[Fact]
		public void ACrewTransferVesselTripToTheWindFarmTakesTheWholeDaysOfItsHours()
		{
			FarPoint.Win.Spread.SheetView sheet = WindFarmSheet();

			// 120 km out and back at the vessel's knots (1.852 km/hr each), and the hours in the field.
			double hours = 120 / ((double)sheet.Cells["_WF_Ctv_Speed"].Value * 1.852) + (double)sheet.Cells["_WF_Ctv_DurInField"].Value;
			// Ceiling counts a part day as a whole one; for example, 26 hours becomes 2 days. Both
			// preventive and corrective trips use the same duration.
			Assert.Equal(Math.Ceiling(hours / 24), sheet.Cells["CrewTransferVessel_PrevDurPerTrip"].Value);
			Assert.Equal(Math.Ceiling(hours / 24), sheet.Cells["CrewTransferVessel_CorrDurPerTrip"].Value);
		}

		[Fact]
		public void TheSmallHelicopterFliesToTheWindFarmAtTheHelicopterSpeed()
		{
			FarPoint.Win.Spread.SheetView sheet = WindFarmSheet();

			// 120 km out and back at the helicopter's km/hr, and 3 hours more.
			Assert.Equal(120 / (double)sheet.Cells["_Helicopter_Speed"].Value + 3, (double)sheet.Cells["Helicopter_Small_Trip_Time"].Value, 6);
		}

		[Fact]
		public void GasProcessingOfTheFacilitySetsTheOnshoreSulphurProductionAndTariff()
		{
			// The sweet baseline is built from its own onshore project, so the sour project's
			// changes cannot reach it.
			OpexModel sweet = new OpexModel(OnshoreProject());
			sweet.Create();
			QFieldDevProject project = OnshoreProject();
			ProductionFacility plant = project.Components.OfType<ProductionFacility>().Single();
			// Passing the project's facility fills its own train. plant.Calculate then runs that
			// train, so the remover's plant exists before OPEX reads it.
			GasProcessing train = GasProcessingTests.CreateTrain(5000, 3, AcidGasRemovalProcess.Amine, plant);
			plant.Calculate();
			OpexModel sour = new OpexModel(project);
			sour.Create();

			// The onshore sheet copies the sulphur plant's tonnes a day exactly, and the sour
			// field's tariff in year 3 must come out higher.
			Assert.Equal(train.SulphurRemoverUnit().Plant.Quantity_teday, (double)sour.Onshore.OpexSheet.Cells["_sulphurRemoverPlantQuantity_teday"].Value, 6);
			Assert.True(sour.Onshore.OpexTariff(3) > sweet.Onshore.OpexTariff(3));
		}

		[Fact]
		public void SummaryOfTwoSegmentsAddsUpTheirTotals()
		{
			QFieldDevProject project = OffshoreProject();
			AddOnshoreComponents(project);
			OpexModel opex = new OpexModel(project);
			opex.Create();

			OpexSummary summary = opex.CombinedSummary;
			// The summary's grand total row uses the same layout as the segment sheets, with the
			// total in column 5 and year y in column 5 + y.
			Assert.Equal(GrandTotal(opex.Offshore) + GrandTotal(opex.Onshore), (double)summary.OpexSheet.Cells[summary.RowGT(), 5].Value, 0);
			for (int year = 1; year <= OpexProjects.FieldLife; year++)
			{
				// Leases are left out of the sum. OffshoreProject is called here without a leased
				// topside.
				double segments = opex.Offshore.OpexFixed(year) + opex.Offshore.OpexVariable(year) + opex.Offshore.OpexTariff(year) + opex.Offshore.OpexCO2Emissions(year)
					+ opex.Onshore.OpexFixed(year) + opex.Onshore.OpexVariable(year) + opex.Onshore.OpexTariff(year) + opex.Onshore.OpexCO2Emissions(year);
				Assert.Equal(segments, (double)summary.OpexSheet.Cells[summary.RowGT(), 5 + year].Value, 0);
			}
		}

		[Fact]
		public void StoredEditIsAppliedLockedAndCountedAndUnlockingRestoresTheTotals()
		{
			// The baseline comes from a separate, unedited project built the same way.
			OpexModel unedited = new OpexModel(OffshoreProject());
			unedited.Create();
			double before = unedited.Offshore.OpexFixed(3);
			QFieldDevProject project = OffshoreProject();
			// The key path names the topside insurance rate item, and the value is stored as the
			// text "5".
			OpexValue edit = new OpexValue("Offshore/DirectCosts/Insurance/Topsides/InsRate", "5");
			// The Year property limits the edit to year 3, so year 4 must match the unedited
			// model.
			edit.Properties.CreateProperty("Year", QValueType.Integer).Parse(3);
			project.Opex.Add(edit);
			OpexModel opex = new OpexModel(project);
			opex.Create();

			OpexNode node = opex.Offshore.Structure.Root[new OpexKey("Offshore/DirectCosts/Insurance/Topsides/InsRate")];
			OpexItemValue item = (OpexItemValue)node.Value;
			// Location is the item's year 1 column, so adding 2 gives the year 3 cell that the
			// edit targets.
			FarPoint.Win.Spread.Cell cell = opex.Offshore.OpexSheet.Cells[item.Location.Row, item.Location.Column + 2];
			Assert.True(OpexModel.IsCellLocked(cell));
			Assert.Equal(5.0, (double)cell.Value);
			// 4 points more of the topside's 450 million, and the 15% support on direct costs.
			Assert.Equal(before + 18000000 * 1.15, opex.Offshore.OpexFixed(3), 0);
			Assert.Equal(unedited.Offshore.OpexFixed(4), opex.Offshore.OpexFixed(4), 0);

			// Unlocking works on the already created model. Without a new Create, the year 3 total
			// must go back to the unedited figure.
			OpexModel.UnlockCell(cell);
			Assert.False(OpexModel.IsCellLocked(cell));
			Assert.Equal(before, opex.Offshore.OpexFixed(3), 0);
		}

		[Fact]
		public void ReportSectionsPrintAndLeasedTopsideAndTankerCostALeaseFeeEachYear()
		{
			// Both the topside and the FPSO below are leased, and the tanker is not linked to
			// anything.
			QFieldDevProject project = OffshoreProject(true);
			Floater tanker = OpexProjects.Add<Floater>(project, ComponentType.FPSO);
			tanker.RootCostValue.ReturnQCostValue("Equipment").CostValue = 200000000m;
			tanker.Properties["IsLeased"].Parse(true);
			OpexModel opex = new OpexModel(project);
			opex.Create();

			double[] leases = opex.Offshore.OpexLeases();
			// The yearly fee is four quarterly payments. The quarterly rate comes from 15 % a year
			// (1.15^0.25 − 1, about 3.56 %), with 25 % tax, 100 quarters of straight-line
			// depreciation, FieldLife × 4 lease quarters and no upfront payment.
			Func<double, double, double, double> fee = (capex, scrap, decom) => 4 * LeaseCashFlow.CalculateIncomePerPeriod(Math.Pow(1.15, 0.25) - 1,
				0, 0.25, capex, scrap, decom, 25 * 4, OpexProjects.FieldLife * 4, 0, LeaseDepreciationMethod.StraightLine);
			// The topside's cost tree totals 450 million; its decommissioning is 10% of its
			// equipment and materials (the sample defaults), 45 million; its scrap fetches 10
			// million. The tanker's 200 million of equipment costs 5%, 10 million, to decommission.
			for (int year = 1; year <= OpexProjects.FieldLife; year++)
			{
				// The tolerance is 1000 in absolute terms, loose against fees on hundreds of
				// millions of capex.
				Assert.Equal(fee(450000000, 10000000, 45000000) + fee(200000000, 0, 10000000), leases[year], 1000.0);
			}
			// Index 0 of the lease array must equal the sum of the yearly fees.
			Assert.Equal(leases[0], leases.Skip(1).Sum(), 0);

			// Each offshore report section is printed by itself. Item2 picks the section and Item1
			// is its name, used as the failure message.
			foreach (OpexReportTuple section in opex.GetSegment(OpexSegmentType.Offshore).ReportSections)
			{
				OpexReportDocumentSection report = new OpexReportDocumentSection(opex, OpexSegmentType.Offshore, section.Item2);
				report.BeginSection();
				int pages = 1;
				using (Bitmap page = new Bitmap(1100, 850))
				using (Graphics gfx = Graphics.FromImage(page))
				{
					// The clip matches the page bitmap, so each printed page has a fixed area to
					// fill.
					gfx.SetClip(new Rectangle(0, 0, 1100, 850));
					// PrintPage returns true once the section is finished. The cap of 100 pages
					// stops a section that never finishes, and the assert after the loop fails it.
					while (!report.PrintPage(gfx) && pages < 100)
					{
						pages++;
					}
				}
				Assert.True(pages < 100, section.Item1);
			}
		}
	}
}
