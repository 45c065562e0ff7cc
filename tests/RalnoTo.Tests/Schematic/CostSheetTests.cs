using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation.CustomControl;
using RalnoTo.Tests.Projects;
using Xunit;

namespace RalnoTo.Tests.Schematic
{
	/// <summary>
	/// A component's cost sheet as the window drives it: the domain manager clones the
	/// component, the sheet shows its costs, and when the sheet closes the window keeps the edits
	/// or undoes them through the domain manager.
	/// </summary>
	public class CostSheetTests : System.IDisposable
	{
		private readonly DomainManager _domainManager = DomainManager.Instance();
		private readonly QFieldDevProject _project = new QFieldDevProject();
		private readonly QCostSheet _sheet = new QCostSheet { Dock = DockStyle.Fill };
		private readonly Form _host = new Form();
		private readonly FpSpread _spread;
		private bool? _closedCancelled;

		public CostSheetTests()
		{
			_host.Controls.Add(_sheet);
			_host.Show();
			_spread = (FpSpread)_sheet.Controls.Find("fpsCosts", true).Single();
			_sheet.Closed += CostSheetClosed;
		}

		public void Dispose()
		{
			_host.Dispose();
		}

		/// <summary>
		/// What the window does when its cost sheet closes.
		/// </summary>
		private void CostSheetClosed(QFieldDevComponent component, bool cancel)
		{
			_closedCancelled = cancel;
			if (cancel)
			{
				QFieldDevComponent parent = _domainManager.UndoChanges(component, _project);
				parent.CalculateMeOnly();
				parent.ApplyChanges();
			}
			else
			{
				_domainManager.ResetLastClone();
			}
		}

		private void ShowCostSheet(QFieldDevComponent component)
		{
			_domainManager.CloneComponent(component);
			_sheet.Reset(component, "", true);
		}

		/// <summary>
		/// Makes the row of the named cost the active one.
		/// </summary>
		private void SelectCost(string name)
		{
			SheetView sheet = _spread.ActiveSheet;
			int row = Enumerable.Range(1, sheet.RowCount - 1).Single(r => sheet.Cells[r, 0].Text.Trim() == name);
			sheet.SetActiveCell(row, 1);
		}

		/// <summary>
		/// Types the text into the cost's cell, as the user does.
		/// </summary>
		private void TypeCost(string name, string text)
		{
			SelectCost(name);
			_spread.EditMode = true;
			_spread.EditingControl.Text = text;
			_spread.EditMode = false;
		}

		private ToolStripMenuItem MenuItem(string name)
		{
			return (ToolStripMenuItem)_spread.ContextMenuStrip.Items[name];
		}

		/// <summary>
		/// Comments on the active cost through the comment dialog.
		/// </summary>
		private void Comment(string text)
		{
			Timer timer = new Timer { Interval = 20 };
			timer.Tick += (sender, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (dialog != null)
				{
					timer.Stop();
					dialog.Controls.Find("txtAnnotation", true).Single().Text = text;
					dialog.DialogResult = DialogResult.OK;
				}
			};
			timer.Start();
			try
			{
				MenuItem("ctxmnuComment").PerformClick();
			}
			finally
			{
				timer.Dispose();
			}
		}

		[Fact]
		public void ACostEditedAndLockedChangesTheComponentAndTheProjectAndCancelRestoresIt()
		{
			UserDefined component = (UserDefined)_domainManager.CreateComponent(ComponentType.UserDefined, "UD1", _project, "");
			_project.AddComponent(component);
			QCostValue equipment = component.RootCostValue.ReturnQCostValue("Equipment");
			QCostValue materials = component.RootCostValue.ReturnQCostValue("Materials");
			materials.CostValue = 500000;

			ShowCostSheet(component);
			TypeCost("Equipment", "2,000,000");
			Comment("From the vendor's quote");
			SelectCost("Materials");
			MenuItem("ctxmnuLock").PerformClick();
			Assert.True(_sheet.Accept());

			Assert.False(_closedCancelled);
			Assert.True(equipment.IsLocked);
			Assert.True(materials.IsLocked);
			Assert.Equal("From the vendor's quote", equipment.UserComment.Text);
			Assert.Equal(2500000m, component.RootCostValue.CostValue);
			Assert.Equal(2.5, _project.GetTotalCapexCosts(), 9);
			// A locked cost keeps its value when the calculation sets it.
			equipment.CostValue = 1;
			Assert.Equal(2000000m, equipment.CostValue);

			// Edits, an unlock and a comment are undone by Cancel.
			ShowCostSheet(component);
			TypeCost("Equipment", "3000000");
			MenuItem("ctxmnuRemoveComment").PerformClick();
			Assert.Null(equipment.UserComment);
			SelectCost("Materials");
			MenuItem("ctxmnuUnlock").PerformClick();
			materials.CostValue = 0;
			_sheet.Cancel();

			Assert.True(_closedCancelled);
			Assert.Equal(2000000m, equipment.CostValue);
			Assert.Equal("From the vendor's quote", equipment.UserComment.Text);
			Assert.True(materials.IsLocked);
			Assert.Equal(500000m, materials.CostValue);
			Assert.Equal(2.5, _project.GetTotalCapexCosts(), 9);
		}

		[Fact]
		public void WhatIsNotANumberIsNotTakenAndAStoppedAcceptKeepsTheSheetOpen()
		{
			UserDefined component = (UserDefined)_domainManager.CreateComponent(ComponentType.UserDefined, "UD1", _project, "");
			_project.AddComponent(component);
			ShowCostSheet(component);

			TypeCost("Equipment", "a lot");
			Assert.Equal(0m, component.RootCostValue.CostValue);
			Assert.False(component.RootCostValue.AnyLocked);
			Assert.Equal("0", _spread.ActiveSheet.Cells[_spread.ActiveSheet.ActiveRowIndex, 1].Text);

			// Typing into the total locks it at that value, whatever its items cost.
			TypeCost("Total", "750");
			Assert.Equal(750m, component.RootCostValue.CostValue);

			_sheet.PreApply += (sender, e) => e.Cancel = true;
			Assert.False(_sheet.Accept());
			Assert.Null(_closedCancelled);
		}

		[Fact]
		public void TheCostTreeIsToldAComponentsCostsEachTimeItIsCalculated()
		{
			UserDefined component = (UserDefined)_domainManager.CreateComponent(ComponentType.UserDefined, "UD1", _project, "");
			component.CalculationOn();
			_project.AddComponent(component);
			// What the window's cost tree row shows (Component_Calculated).
			List<decimal> shown = new List<decimal>();
			component.Calculated += c => shown.Add(((IQCostEngine)c).RootCostValue.CostValue);

			ShowCostSheet(component);
			TypeCost("Equipment", "1000000");
			// With its contingency (15 %), as the project's calculation gives it.
			Assert.Equal(1150000m, shown.Last());
			_sheet.Cancel();
			Assert.Equal(0m, shown.Last());

			ShowCostSheet(component);
			TypeCost("Equipment", "1000000");
			Assert.True(_sheet.Accept());
			Assert.True(component.RootCostValue.ReturnQCostValue("ContingTot").CostValue > 0);
			Assert.Equal(component.RootCostValue.CostValue, shown.Last());
		}

		[Fact]
		public void TheDecommissioningSheetOfADefaultCostedComponentShowsTheDefaultSharesOfItsCapex()
		{
			ProductionProfile profile = ProjectFileTests.NewProfile(false, true);
			QFieldDevProject project = _domainManager.CreateProjectFromConcept(ConceptDetails.GetDefaultConcept(profile, true), profile);
			PipelineOnshore pipeline = (PipelineOnshore)_domainManager.CreateComponent(ComponentType.PipelineOnshore, "PLO1", project, "");
			project.AddComponent(pipeline);
			((IQTechnicalEngine)pipeline).Properties["Length"].Parse(20.0, QUnitID.km);
			pipeline.RootCostValue.ReturnQCostValue("Equipment").CostValue = 1000000;
			pipeline.RootCostValue.ReturnQCostValue("Construction").CostValue = 2000000;
			pipeline.RootCostValue.ReturnQCostValue("ProjMan").CostValue = 1000000;
			pipeline.RootCostValue.ReturnQCostValue("Contingency").CostValue = 1000000;
			Dictionary<string, double> expected = project.GetDecommCosts(pipeline);
			// Its tree's ProjMan and Contingency take the defaults' DesignProjMan and ContingTot shares.
			Assert.Equal(100000, expected["ProjMan"], 6);
			Assert.Equal(200000, expected["Contingency"], 6);
			// Its type's Scrap of 1 credits its steel: 20 km of 12 in pipe (12.75 in across, a
			// 0.375 in wall) weigh 1,476.7 te, at 250 a tonne.
			Assert.Equal(-369176, expected["Scrap"], 0);

			_sheet.ResetDecomm(pipeline, "", true);

			SheetView sheet = _spread.ActiveSheet;
			Assert.Equal(expected.Values.Sum().ToString("#,##0"), sheet.Cells[1, 1].Text);
			Assert.Equal("100,000", sheet.Cells[Enumerable.Range(1, sheet.RowCount - 1).Single(r => sheet.Cells[r, 0].Text.Trim() == "Equipment"), 1].Text);
			// Its shares are changed in the decommissioning options, not typed here.
			SelectCost("Construction");
			_spread.EditMode = true;
			Assert.Null(_spread.EditingControl);
		}
	}
}
