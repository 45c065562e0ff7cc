/*
 * Each test works on a project built from the default concept and then emptied of its components,
 * so every count, ID and cost total it asserts comes only from what the test itself adds.
 * Components are dropped through the shared Drop helper and linked with CreateLink. Costs are
 * typed in through EditCost, which leaves each value locked. Save and open go through a temporary
 * folder that is unique to this instance and is removed in Dispose. xUnit builds a new instance
 * for each test, so no test sees another test's project or files.
 */
using System;
using System.IO;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Tests.Projects;
using Xunit;

namespace RalnoTo.Tests.Schematic
{
	/// <summary>
	/// What the schematic's toolbars, node and link menus and cost sheet do to the project, done
	/// through the project and the domain manager as the window does it.
	/// </summary>
	public class ComponentActionsTests : IDisposable
	{
		/// <summary>
		/// The "N" format gives the GUID as bare hex digits, so two instances never share a folder;
		/// the constructor creates it and Dispose deletes it with everything written into it.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "schematic-" + Guid.NewGuid().ToString("N"));
		private readonly DomainManager _dm = DomainManager.Instance();
		private readonly QFieldDevProject _project;

		public ComponentActionsTests()
		{
			Directory.CreateDirectory(_folder);
			ProductionProfile profile = ProjectFileTests.NewProfile(true, true);
			// The default concept comes with components of its own, and the loop below removes
			// them all, which is why the first Topside dropped gets ID Topside1.
			_project = _dm.CreateProjectFromConcept(ConceptDetails.GetDefaultConcept(profile, true), profile);
			foreach (QFieldDevComponent component in _project.Components)
			{
				_project.RemoveComponent(component);
			}
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// The project is always this test's own; T is the class the caller expects the dropped
		/// component to be.
		/// </summary>
		private T Drop<T>(ComponentType type) where T : QFieldDevComponent
		{
			return LinkRulesTests.Drop<T>(_project, type);
		}

		/// <summary>
		/// What the cost sheet does with a number typed into a cost.
		/// </summary>
		private static void EditCost(QFieldDevComponent component, string name, decimal value)
		{
			QCostValue cost = ((IQCostEngine)component).RootCostValue.ReturnQCostValue(name);
			// The value is unlocked before it is set and locked again afterwards, so that a later
			// CalculateAll keeps the typed number instead of recalculating it, as the locked-cost
			// test shows.
			cost.IsLocked = false;
			cost.CostValue = value;
			cost.IsLocked = true;
		}

		/// <summary>
		/// Each row gives a toolbar tag, the component type, the expected name and the expected
		/// class; the tag serves only as the failure message, and several types share a class such
		/// as Floater or FieldBoundary.
		/// </summary>
		[Theory]
		// The toolbar tags and the types schMain_AddNodeFinished makes of them; then the linking
		// components the pipeline dialogs add.
		[InlineData("TX", ComponentType.Topside, "Topside", typeof(Topside))]
		[InlineData("JK", ComponentType.Jacket, "Jacket", typeof(Jacket))]
		[InlineData("BA", ComponentType.Barge, "Barge", typeof(Floater))]
		[InlineData("TA", ComponentType.FPSO, "FPSO", typeof(Floater))]
		[InlineData("CYL", ComponentType.Cylindrical, "CylindricalHull", typeof(Floater))]
		[InlineData("SS", ComponentType.Subsea, "Subsea", typeof(Subsea))]
		[InlineData("GB", ComponentType.GBS, "GBS", typeof(GBS))]
		[InlineData("DR", ComponentType.Drilling, "Drilling", typeof(Drilling))]
		[InlineData("OL", ComponentType.OffshoreLoading, "OffshoreLoading", typeof(OffshoreLoading))]
		[InlineData("SE", ComponentType.SeaPipeline, "Semisub", typeof(Floater))]
		[InlineData("SI", ComponentType.SeaPowerCable, "SinkOffshore", typeof(FieldBoundary))]
		[InlineData("SR", ComponentType.LandPipeline, "SourceOffshore", typeof(FieldBoundary))]
		[InlineData("SB", ComponentType.SparBuoy, "SparBuoy", typeof(SparBuoy))]
		[InlineData("TL", ComponentType.TLP, "TLP", typeof(TLP))]
		[InlineData("UD", ComponentType.UserDefined, "UserDefined", typeof(UserDefined))]
		[InlineData("BridgeLink", ComponentType.BridgeLink, "BridgeLink", typeof(BridgeLink))]
		[InlineData("OffWind", ComponentType.OffshoreWindFarm, "WindFarmOffshore", typeof(WindFarmOffshore))]
		[InlineData("WG", ComponentType.WellGroup, "WellpadGroup", typeof(WellpadGroup))]
		[InlineData("DN", ComponentType.WellPad, "DrillingOnshore", typeof(DrillingOnshore))]
		[InlineData("PF", ComponentType.ProductionFaclities, "ProductionFacility", typeof(ProductionFacility))]
		[InlineData("TF", ComponentType.Terminal, "Terminal", typeof(Terminal))]
		[InlineData("IS", ComponentType.GasInjector, "Infrastructure", typeof(Infrastructure))]
		[InlineData("UDN", ComponentType.UserDefinedOnshore, "UserDefinedOnshore", typeof(UserDefinedOnshore))]
		[InlineData("Landfall", ComponentType.Landfall, "Landfall", typeof(FieldBoundary))]
		[InlineData("SCN", ComponentType.SourceOnshore, "SourceOnshore", typeof(SourceOnshore))]
		[InlineData("SKN", ComponentType.SKN, "SinkOnshore", typeof(SinkOnshore))]
		[InlineData("LNGRegasOnshore", ComponentType.LngRegasOnshore, "LngRegasOnshore", typeof(LngRegasOnshore))]
		[InlineData("LngLiquefactionOnshore", ComponentType.LNGLiquefactionOnshore, "LngLiquefactionOnshore", typeof(LngLiquefactionOnshore))]
		[InlineData("", ComponentType.Pipeline, "Pipeline", typeof(Pipeline))]
		[InlineData("", ComponentType.PowerCableOffshore, "PowerCableOffshore", typeof(PowerCableOffshore))]
		[InlineData("", ComponentType.PipelineOnshore, "PipelineOnshore", typeof(PipelineOnshore))]
		public void EachToolbarTagCreatesItsComponent(string tag, ComponentType type, string name, Type kind)
		{
			QFieldDevComponent component = Drop<QFieldDevComponent>(type);

			// Assert.True is used with the tag as its message so that a failing row names the
			// toolbar tag it came from.
			Assert.True(kind == component.GetType(), tag);
			Assert.Equal(type, component.ComponentType);
			Assert.Equal(name, component.Name);
			// The ID is the name plus a counter: the first Topside is Topside1, and after that
			// drop the project offers Topside2.
			Assert.Equal(name + "1", component.ID);
			Assert.Equal(name + "2", _project.NextComponentID(type));
			Assert.Contains(component, _project.Components);
		}

		[Fact]
		public void AKindPickedFromAMenuIsTheOneItsCaptionNames()
		{
			// The captions less the words SelectedGbsType and the others cut off.
			Assert.Equal(SpecificType.GBSConventional, GBS.TypeID("Conventional"));
			// TypeID maps a menu caption to its SpecificType; "Mini TLP" and "Mini" are separate
			// captions with separate results.
			Assert.Equal(SpecificType.CylindricalHullTrussTopped, SparBuoy.TypeID("Truss"));
			Assert.Equal(SpecificType.CylindricalHullCellTopped, SparBuoy.TypeID("Cell-topped"));
			Assert.Equal(SpecificType.TensionLegPlatformMiniTLP, TLP.TypeID("Mini TLP"));
			Assert.Equal(SpecificType.TensionLegPlatformMini, TLP.TypeID("Mini"));
			Assert.Equal(SpecificType.CALMWithOilStorage, OffshoreLoading.TypeID("CALM with oil storage"));
			Assert.Equal(SpecificType.InlandFacility, Terminal.TypeID("Inland"));
			Assert.Equal(SpecificType.JacketLegs3Or4Lightweight, Jacket.TypeID("Jacket legs 3 or 4 lightweight"));
			// A caption that belongs to another class's menu is rejected with ArgumentException.
			Assert.Throws<ArgumentException>(() => GBS.TypeID("Truss"));

			// ModifyNewTLP: the kind picked is the node's kind, kept with its properties.
			TLP tlp = Drop<TLP>(ComponentType.TLP);
			// A newly dropped TLP starts as Monotower until a kind is picked.
			Assert.Equal(SpecificType.Monotower, tlp.SpecificType);
			tlp.SpecificType = TLP.TypeID("Mini TLP");
			// The setter stores the kind as an int in the SpecificType property, so it travels
			// with the rest of the properties.
			Assert.Equal((int)SpecificType.TensionLegPlatformMiniTLP, tlp.Properties["SpecificType"].ToInt());
			// A Subsea has no SpecificType property, so setting the kind throws
			// KeyNotFoundException.
			Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Drop<Subsea>(ComponentType.Subsea).SpecificType = SpecificType.Barge);
		}

		[Fact]
		public void DeletingAComponentRemovesItsLinks()
		{
			Topside topside = Drop<Topside>(ComponentType.Topside);
			Jacket jacket = Drop<Jacket>(ComponentType.Jacket);
			Drilling rig = Drop<Drilling>(ComponentType.Drilling);
			Terminal terminal = Drop<Terminal>(ComponentType.Terminal);
			Pipeline pipeline = Drop<Pipeline>(ComponentType.Pipeline);
			// The links are rig to topside to jacket, and topside to pipeline to terminal.
			_project.CreateLink(topside, jacket);
			_project.CreateLink(rig, topside);
			_project.CreateLink(topside, pipeline);
			_project.CreateLink(pipeline, terminal);

			// DeleteNodes: the pipelines and power cables linked to the node go with it.
			QFieldDevComponent[] linking = topside.InboundLinks.Union(topside.OutboundLinks)
				.Where(c => c is Pipeline || c is PowerCableOffshore || c is PipelineOnshore).ToArray();
			// Only the pipeline qualifies here, while the jacket and rig stay; ToArray fixed the
			// list first, so removing components does not change what is being enumerated.
			foreach (QFieldDevComponent component in linking)
			{
				_project.RemoveComponent(component);
			}
			// The topside is removed only after the pipelines linked to it.
			_project.RemoveComponent(topside);
			_project.CalculateAll();

			// The survivors keep their drop order, and the pipeline is gone even though it was
			// never the deleted node.
			Assert.Equal(new QFieldDevComponent[] { jacket, rig, terminal }, _project.Components);
			// The removal clears the links on both ends, including on the components that stay.
			Assert.Equal(0, jacket.InboundLinks.Count + rig.OutboundLinks.Count + terminal.InboundLinks.Count);
			Assert.Equal(0, topside.InboundLinks.Count + topside.OutboundLinks.Count);
			// After recalculation, the three unlinked survivors give three entries in the network
			// list.
			Assert.Equal(3, _project.NetworkList.Length);
		}

		[Fact]
		public void DuplicatingAComponentCopiesItsPropertiesUnderANewID()
		{
			Topside topside = Drop<Topside>(ComponentType.Topside);
			Jacket jacket = Drop<Jacket>(ComponentType.Jacket);
			_project.CreateLink(topside, jacket);
			topside.Alias = "North";
			topside.FunctionProduction = true;
			topside.Properties["WaterDepth"].Parse(120.0, QUnitID.m);
			topside.Properties["WaterDepth"].IsLocked = true;
			EditCost(topside, "Equipment", 5000000m);
			((IQCostEngine)topside).RootCostValue.ReturnQCostValue("Equipment").UserComment = new UserComment("Vendor quote");

			// schMain_DuplicateNodesFinished.
			QFieldDevComponent duplicate = _dm.CreateDuplicateComponent(topside);
			// The duplicate is added, calculated on its own, given its deferred cost values and
			// then recalculated with the project, in that order.
			_project.AddComponent(duplicate);
			duplicate.CalculateMeOnly();
			duplicate.ApplyDeferredCostValues();
			_project.CalculateAll();

			Topside copy = Assert.IsType<Topside>(duplicate);
			// Topside1 is taken, so the copy gets the next ID.
			Assert.Equal("Topside2", copy.ID);
			Assert.Equal("North", copy.Alias);
			Assert.True(copy.FunctionProduction);
			Assert.Equal(120.0, copy.Properties["WaterDepth"].ToDouble(QUnitID.m), 6);
			Assert.True(copy.Properties["WaterDepth"].IsLocked);
			QCostValue equipment = copy.RootCostValue.ReturnQCostValue("Equipment");
			Assert.Equal(5000000m, equipment.CostValue);
			Assert.True(equipment.IsLocked);
			Assert.Equal("Vendor quote", equipment.UserComment.Text);
			// Links are not copied: the copy stands alone while the original keeps its jacket.
			Assert.Equal(0, copy.InboundLinks.Count + copy.OutboundLinks.Count);
			Assert.Same(jacket, topside.SubStructure());
		}

		[Fact]
		public void GhostingAComponentTakesItsCostOutOfTheProjectsTotals()
		{
			Topside topside = Drop<Topside>(ComponentType.Topside);
			OffshoreLoading loading = Drop<OffshoreLoading>(ComponentType.OffshoreLoading);
			_project.CreateLink(topside, loading);
			EditCost(topside, "Equipment", 100000000m);
			EditCost(loading, "Installation", 20000000m);
			// In millions, capex is 100 + 20 = 120; decommissioning is 10 % of the topside's 100
			// plus 60 % of the loading's 20, which is 10 + 12 = 22.
			double decomm = _project.GetTotalDecommCosts();
			Assert.Equal(120.0, _project.GetTotalCapexCosts(), 6);
			Assert.Equal(100.0 * 0.1 + 20.0 * 0.6, decomm, 6);

			// The node menu's Ghost CAPEX and Ghost decommissioning.
			Assert.True(topside.IsCapexGhostable && loading.IsDecommGhostable);
			// Each flag is toggled from its default, and the two ghost kinds are independent of
			// each other.
			topside.GhostedCapex = !topside.GhostedCapex;
			loading.GhostedDecomm = !loading.GhostedDecomm;

			// Only the loading's 20 remains in capex, and only the topside's 10 remains in
			// decommissioning.
			Assert.Equal(20.0, _project.GetTotalCapexCosts(), 6);
			// The topside's capex is ghosted, not its decommissioning.
			Assert.Equal(10.0, _project.GetTotalDecommCosts(), 6);
			Assert.True(topside.IsGhosted);
			// Ghosting leaves the component's own cost untouched; only the project totals drop it.
			Assert.Equal(100000000m, topside.RootCostValue.CostValue);
		}

		[Fact]
		public void EachTypeWithDecommissioningDefaultsOffersItsDecommissioningSheet()
		{
			// The node menu offers "Edit / view decommissioning" to a decommissioning cost engine.
			DecommTypeValues[] sections = { _project.DecommissioningDefaultsOffshore, _project.DecommissioningDefaultsOnshore,
				_project.DecommissioningDefaultsLngRegas, _project.DecommissioningDefaultsLngLiquefaction };
			// Each section lists component types as strings; Enum.Parse throws on a name that is
			// not a ComponentType, and that fails the test.
			foreach (string type in sections.SelectMany(section => section.ComponentTypes))
			{
				// Every type named in any section is dropped, and its component must support
				// decommissioning default costs.
				QFieldDevComponent component = Drop<QFieldDevComponent>((ComponentType)Enum.Parse(typeof(ComponentType), type));
				Assert.True(component is IQDecommDefaultCostEngine, type);
			}
		}

		[Fact]
		public void ACancelledCostSheetPutsTheComponentBackAndAnAcceptedOneKeepsItsEdits()
		{
			Topside topside = Drop<Topside>(ComponentType.Topside);
			EditCost(topside, "Materials", 30000000m);
			// The value is left unlocked before cloning, so a correct undo must bring back the
			// unlocked state as well as the value.
			topside.RootCostValue.ReturnQCostValue("Materials").IsLocked = false;

			// ShowCostSheet clones the component; the sheet edits it; CostSheetClosed undoes.
			_dm.CloneComponent(topside);
			// These edits after the clone are the cancelled sheet's changes: 45 × 1.15 = 51.75
			// against 30 × 1.15 = 34.5 before them.
			EditCost(topside, "Materials", 45000000m);
			topside.Properties["WaterDepth"].Parse(80.0, QUnitID.m);
			topside.Alias = "Renamed";
			topside.ApplyChanges();
			// With its 15 % contingency.
			Assert.Equal(45.0 * 1.15, _project.GetTotalCapexCosts(), 6);

			// The undo restores the same object in place instead of swapping in the clone, which
			// the Same assertion checks.
			QFieldDevComponent parent = _dm.UndoChanges(topside, _project);
			parent.CalculateMeOnly();
			parent.ApplyChanges();

			Assert.Same(topside, parent);
			Assert.Equal(30.0 * 1.15, _project.GetTotalCapexCosts(), 6);
			Assert.False(topside.RootCostValue.ReturnQCostValue("Materials").IsLocked);
			// The water depth was never set before the clone, so it returns to null.
			Assert.True(topside.Properties["WaterDepth"].IsNull);
			Assert.Equal("Topside", topside.Alias);

			// Accepted: the clone is dropped and a later undo leaves the edits.
			_dm.CloneComponent(topside);
			EditCost(topside, "Materials", 45000000m);
			// ResetLastClone discards the clone, so the following undo has nothing to restore and
			// the 45 million stays.
			_dm.ResetLastClone();
			_dm.UndoChanges(topside, _project);
			Assert.Equal(45000000m, topside.RootCostValue.ReturnQCostValue("Materials").CostValue);
		}

		[Fact]
		public void ALockedCostKeepsItsValueThroughTheCalculationAndTheProjectFile()
		{
			Topside topside = Drop<Topside>(ComponentType.Topside);
			Terminal terminal = Drop<Terminal>(ComponentType.Terminal);
			Pipeline pipeline = Drop<Pipeline>(ComponentType.Pipeline);
			// These dimensions give the calculation enough input for a positive installation cost.
			pipeline.Properties["Length"].Parse(40.0, QUnitID.km);
			pipeline.Properties["Diameter"].Parse(16.0, QUnitID.inch);
			pipeline.Properties["WaterDepth"].Parse(100.0, QUnitID.m);
			pipeline.Properties["WallThickness"].Parse(0.5, QUnitID.inch);
			pipeline.Properties["Material"].Parse(3);
			_project.CreateLink(topside, pipeline);
			_project.CreateLink(pipeline, terminal);
			_project.CalculateAll();
			QCostValue installation = pipeline.RootCostValue.ReturnQCostValue("Installation");
			Assert.True(installation.CostValue > 0m);

			EditCost(pipeline, "Installation", 1234567m);
			installation.UserComment = new UserComment("Contractor's price");
			// The length is doubled so that the recalculation would change an unlocked cost; the
			// locked one must not move.
			pipeline.Properties["Length"].Parse(80.0, QUnitID.km);
			_project.CalculateAll();
			Assert.Equal(1234567m, installation.CostValue);

			string file = Path.Combine(_folder, "Locked.qpr");
			System.Collections.Generic.List<Exception> exceptions;
			_dm.SaveProject(_project, null, null, null, file, string.Empty, out exceptions);
			string viewPort = null;
			SchematicPersisterElementList elements;
			SchematicPersisterLinkList links;
			SchematicPersisterInfoBoxList infoBoxes;
			ApplicationException profileException;
			// The reopened project is a separate object read back from the file that was just
			// written.
			QFieldDevProject back = _dm.OpenProject(file, ref viewPort, out elements, out links, out infoBoxes, out profileException, false);
			// Calculation is switched on for the reopened project before it is recalculated.
			back.CalculationOn();
			back.CalculateAll();

			QCostValue read = back.Components.OfType<Pipeline>().Single().RootCostValue.ReturnQCostValue("Installation");
			Assert.Equal(1234567m, read.CostValue);
			Assert.True(read.IsLocked);
			Assert.Equal("Contractor's price", read.UserComment.Text);
			// With the same locked value, the two projects' capex totals agree to six decimal
			// places.
			Assert.Equal(_project.GetTotalCapexCosts(), back.GetTotalCapexCosts(), 6);

			// Unlocked, the cost is the calculation's again.
			read.UnlockAll();
			back.CalculateAll();
			Assert.NotEqual(1234567m, read.CostValue);
		}
	}
}
