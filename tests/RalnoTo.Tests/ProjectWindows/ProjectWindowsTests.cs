/*
 * Drives the project's dialogs in process, the way the main window's handlers open them, and then
 * checks what the project keeps afterwards. Each test builds a small project through the
 * OpexProjects helpers and opens a dialog through Answer, which runs the edits from the dialog's
 * Shown event inside its modal loop and closes it with the returned result. The test then reads
 * GetEdits or the project's state. Raise calls a control's protected On* method by reflection in
 * place of a user event, and Type and Click build on it. The constructor points XDG_CONFIG_HOME at
 * a fresh temporary folder, and Dispose restores the variable and deletes that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Economics;
using RalnoTo.Questor.Domain.Emissions;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Scheduling;
using RalnoTo.Questor.Presentation;
using RalnoTo.Tests.Opex;
using Xunit;

namespace RalnoTo.Tests.ProjectWindows
{
	/// <summary>
	/// The project's windows, used as the main window's handlers use them.
	/// </summary>
	public class ProjectWindowsTests : IDisposable
	{
		/// <summary>
		/// May be null when the variable was unset, in which case Dispose removes the variable
		/// again rather than leaving the test folder in place.
		/// </summary>
		private readonly string _oldSettings = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		/// <summary>
		/// The "N" format gives 32 hex digits without hyphens, so every instance gets its own
		/// folder name; xUnit creates a new instance per test.
		/// </summary>
		private readonly string _settings = Path.Combine(Path.GetTempPath(), "ProjectWindowsTests" + Guid.NewGuid().ToString("N"));

		public ProjectWindowsTests()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _settings);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldSettings);
			// The folder exists only if something wrote settings during the test, so deleting it
			// is conditional.
			if (Directory.Exists(_settings))
			{
				Directory.Delete(_settings, true);
			}
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants, and Single throws on zero or several matches, so a renamed
			// or duplicated control fails at once instead of being silently picked.
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Shows the dialog the action opens and answers it with what the answer returns.
		/// </summary>
		private static void Answer(Form dialog, Func<Form, DialogResult> answer, Action<Form> show)
		{
			// Shown fires once the modal form is on screen, inside ShowDialog's loop; setting
			// DialogResult there closes the form after the whole answer has run.
			dialog.Shown += (sender, e) => dialog.DialogResult = answer(dialog);
			// The opening step is passed in because some forms are shown through their own
			// methods, such as ShowOnshore or ShowForm, rather than ShowDialog.
			show(dialog);
		}

		/// <summary>
		/// Raises the control's event as the user's action does.
		/// </summary>
		private static void Raise(Control control, string onEvent, EventArgs e)
		{
			// NonPublic without DeclaredOnly also finds protected methods inherited from base
			// classes; if no method matches, GetMethod returns null and Invoke throws.
			control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// Types the text into a grid's cell and leaves it, as the user does.
		/// </summary>
		private static void Type(DataGridView grid, int column, int row, object text)
		{
			// The current cell is moved first so that an end-edit handler reading the grid's
			// current cell sees the cell being typed into.
			grid.CurrentCell = grid[column, row];
			// The value is written straight into the cell with no editing control, and the
			// end-edit event is then raised by hand.
			grid[column, row].Value = text;
			Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(column, row));
		}

		/// <summary>
		/// Clicks the cell of the sheet the spread shows.
		/// </summary>
		private static void Click(FpSpread spread, int row, int column)
		{
			spread.ActiveSheet.SetActiveCell(row, column);
			// The mouse position passed is 0,0 with no cell under it, so the clicked cell is given
			// only by the active cell set just before.
			Raise(spread, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
		}

		private static QFieldDevProject OffshoreProject()
		{
			// Called with true here and with false for the onshore pipeline project below.
			QFieldDevProject project = OpexProjects.NewProject(true);
			Topside topside = OpexProjects.Add<Topside>(project, ComponentType.Topside);
			topside.FunctionProduction = true;
			topside.FunctionQuarters = true;
			topside.Properties["DryWeight"].Parse(8000.0, QUnitID.tonne);
			topside.Properties["NumberOfPersonnel"].Parse(60);
			// 300,000,000 of topside equipment, the only cost set on this project.
			topside.RootCostValue.ReturnQCostValue("Equipment").CostValue = 300000000m;
			Jacket jacket = OpexProjects.Add<Jacket>(project, ComponentType.Jacket);
			jacket.Properties[Jacket.QWaterDepth].Parse(110.0, QUnitID.m);
			project.CreateLink(jacket, topside);
			return project;
		}

		private static QFieldDevProject OnshorePipelineProject(out PipelineOnshore pipe)
		{
			QFieldDevProject project = OpexProjects.NewProject(false);
			// The pipe is calculated from its 400 km length before the costs are set, so the
			// calculation cannot overwrite them.
			pipe = OpexProjects.Add<PipelineOnshore>(project, ComponentType.PipelineOnshore);
			((IQTechnicalEngine)pipe).Properties["Length"].Parse(400.0, QUnitID.km);
			((IQTechnicalEngine)pipe).Calculate();
			((IQCostEngine)pipe).RootCostValue.ReturnQCostValue("Equipment").CostValue = 90000000m;
			((IQCostEngine)pipe).RootCostValue.ReturnQCostValue("Construction").CostValue = 30000000m;
			// Capex is 90,000,000 plus 30,000,000, which the tests read back from
			// GetTotalCapexCosts as 120.
			return project;
		}

		[Fact]
		public void OpexEditsAreKeptByTheProjectAndAppliedWhenTheOpexIsBuiltAgain()
		{
			QFieldDevProject project = OffshoreProject();
			// A value kept for a year past the field's life has no cell, but stays kept.
			OpexValue pastLife = new OpexValue("Offshore/NoSuchValue", "7");
			project.Opex.Add(pastLife);
			// -1 means no cell has been found yet, and both loops stop as soon as row is set.
			int row = -1, column = -1;
			frmOpex form = new frmOpex(new Questor.Domain.Opex.Opex(project));
			Answer(form, f =>
			{
				FpSpread spread = Find<FpSpread>(f, "fpsOffshore");
				SheetView sheet = spread.ActiveSheet;
				// Looks for the first calculated single value: a cell tagged with a non-yearly
				// item value that has a formula and a numeric result.
				for (int r = 0; r < sheet.RowCount && row < 0; r++)
				{
					for (int c = 0; c < sheet.ColumnCount && row < 0; c++)
					{
						Cell cell = sheet.Cells[r, c];
						OpexCellData data = cell.Tag as OpexCellData;
						if (data != null && data.Node.Value is OpexItemValue && !(data.Node.Value is OpexItemYearlyValue)
							&& cell.GetFormula() != null && cell.Value is double)
						{
							row = r;
							column = c;
						}
					}
				}
				// Selects the cell so the lock and comment buttons act on it.
				Click(spread, row, column);
				Find<TextBox>(f, "txtValue").Text = "50";
				Find<Button>(f, "cmdLock").PerformClick();
				Find<TextBox>(f, "txtComment").Text = "Checked with the operator";
				Find<Button>(f, "cmdComment").PerformClick();
				return DialogResult.OK;
			}, f => f.ShowDialog());
			// Checked after the dialog has returned, outside the Shown handler that set it.
			Assert.True(row >= 0, "The offshore sheet has a calculated value.");
			// GetEdits replaces the project's kept opex values with those of the form.
			project.Opex = form.GetEdits();
			form.Dispose();

			Assert.Contains(pastLife, project.Opex.Values);
			// Single proves the lock and the comment were kept as one value for the one cell.
			OpexValue kept = project.Opex.Values.Single(v => v != pastLife);
			Assert.Equal(50, kept.Properties["Value"].ToDouble());
			Questor.Domain.Opex.Opex again = new Questor.Domain.Opex.Opex(project);
			// Create rebuilds the sheets from the project, applying each kept value at the same
			// row and column.
			again.Create();
			Cell applied = again.Offshore.OpexSheet.Cells[row, column];
			Assert.Equal(50d, Convert.ToDouble(applied.Value));
			Assert.True(Questor.Domain.Opex.Opex.IsCellLocked(applied));
			Assert.Equal("Checked with the operator", Questor.Domain.Opex.Opex.GetUserComment(applied).Text);

			// Unlocked again, the value is calculated and the project keeps nothing.
			form = new frmOpex(new Questor.Domain.Opex.Opex(project));
			Answer(form, f =>
			{
				Click(Find<FpSpread>(f, "fpsOffshore"), row, column);
				Find<Button>(f, "cmdUnlock").PerformClick();
				return DialogResult.OK;
			}, f => f.ShowDialog());
			project.Opex = form.GetEdits();
			form.Dispose();
			// Unlocking removes the cell's kept value, so only the value past the field's life is
			// left.
			Assert.Equal(new[] { pastLife }, project.Opex.Values);
		}

		[Fact]
		public void AValueTypedIntoACalculatedOpexCellIsLockedAtOnceAndTheLockBoxTakesOnlyANumberForIt()
		{
			bool unlockable = false;
			double computed = 0, afterText = 0, afterUnlock = 0;
			using (frmOpex form = new frmOpex(new Questor.Domain.Opex.Opex(OffshoreProject())))
			{
				Answer(form, f =>
				{
					FpSpread spread = Find<FpSpread>(f, "fpsOffshore");
					SheetView sheet = spread.ActiveSheet;
					// The first cell in row-major order that is a numeric, calculated, opex-tagged
					// cell.
					var (row, column) = (from r in Enumerable.Range(0, sheet.RowCount) from c in Enumerable.Range(0, sheet.ColumnCount) select (r, c)).First(rc =>
						sheet.Cells[rc.r, rc.c].Tag is OpexCellData && sheet.Cells[rc.r, rc.c].CellType is FarPoint.Win.Spread.CellType.NumberCellType
						&& sheet.Cells[rc.r, rc.c].GetFormula() != null && sheet.Cells[rc.r, rc.c].Value is double);
					Cell cell = sheet.Cells[row, column];
					computed = (double)cell.Value;
					Click(spread, row, column);
					spread.EditMode = true;
					// Entering and leaving edit mode commits the text as the user would;
					// CurrentCulture formatting makes the typed number parse back to computed + 1.
					spread.EditingControl.Text = (computed + 1).ToString(System.Globalization.CultureInfo.CurrentCulture);
					spread.EditMode = false;
					// The unlock button is enabled only if the typed value already locked the
					// cell, before any press of the lock button.
					unlockable = Find<Button>(f, "cmdUnlock").Enabled;
					Find<TextBox>(f, "txtValue").Text = "abc";
					// Locking with "abc" must leave the cell at the typed computed + 1 rather than
					// replace it.
					Find<Button>(f, "cmdLock").PerformClick();
					afterText = Convert.ToDouble(cell.Value);
					Find<Button>(f, "cmdUnlock").PerformClick();
					// Unlocking brings back the calculated value.
					afterUnlock = Convert.ToDouble(cell.Value);
					return DialogResult.OK;
				}, f => f.ShowDialog());
			}
			Assert.True(unlockable, "The typed value is locked.");
			Assert.Equal(computed + 1, afterText);
			Assert.Equal(computed, afterUnlock);
		}

		[Fact]
		public void ALinkRowOfAnLngSheetShowsItsSectionWhenClicked()
		{
			QFieldDevProject project = OpexProjects.NewProject(false);
			OpexProjects.Add<LngRegasOnshore>(project, ComponentType.LngRegasOnshore);
			using (frmOpex form = new frmOpex(new Questor.Domain.Opex.Opex(project)))
			{
				FpSpread spread = Find<FpSpread>(form, "fpsLngRegasOnshore");
				SheetView sheet = spread.ActiveSheet;
				// The link cell has no text of its own: its named style's cell type carries the label.
				int link = Enumerable.Range(0, sheet.RowCount).Single(r => sheet.Cells[r, 2].StyleName == "btnInspectionCost");
				Answer(form, f =>
				{
					Click(spread, link, 2);
					return DialogResult.OK;
				}, f => f.ShowDialog());
				// Column 0 of the link row holds the row index of its section, which becomes
				// visible while the link row is hidden.
				Assert.True(sheet.Rows[(int)sheet.Cells[link, 0].Tag].Visible);
				Assert.False(sheet.Rows[link].Visible);
			}
		}

		[Fact]
		public void TheOpexSummaryTotalsTheSegmentsSheetsAsTheyAreEdited()
		{
			QFieldDevProject project = OffshoreProject();
			OpexProjects.Add<Terminal>(project, ComponentType.Terminal);
			Questor.Domain.Opex.Opex opex = new Questor.Domain.Opex.Opex(project);
			// A year's costs of a sheet, by the rows that the summary totals.
			Func<IOpexSummary, int, double> costs = (sheet, column) => new[] { sheet.RowOP(), sheet.RowIM(), sheet.RowLC(), sheet.RowWC(), sheet.RowIN(), sheet.RowFP(), sheet.RowTR() }
				.Sum(row => Convert.ToDouble(sheet.OpexSheet.Cells[row, column].Value));
			int year = -1;
			double before = 0;
			Answer(new frmOpex(opex), f =>
			{
				// A yearly value that the offshore sheet calculates is locked a million higher.
				FpSpread spread = Find<FpSpread>(f, "fpsOffshore");
				SheetView sheet = spread.ActiveSheet;
				for (int r = 0; r < sheet.RowCount && year < 0; r++)
				{
					for (int c = 0; c < sheet.ColumnCount && year < 0; c++)
					{
						OpexCellData data = sheet.Cells[r, c].Tag as OpexCellData;
						if (data != null && data.Node.Value is OpexItemYearlyValue && sheet.Cells[r, c].GetFormula() != null && sheet.Cells[r, c].Value is double)
						{
							// The year counts from the item's first column, which is year 1. For
							// example an item starting at column 7 and a cell at column 9 gives
							// year 3, read in the summary at column 5 + 3 = 8.
							year = c - ((OpexItemValue)data.Node.Value).Location.Column + 1;
							// The combined total is taken before the lock, so the change made by
							// the lock can be compared afterwards.
							before = costs(opex.CombinedSummary, 5 + year);
							Click(spread, r, c);
							Find<TextBox>(f, "txtValue").Text = ((double)sheet.Cells[r, c].Value + 1e6).ToString(System.Globalization.CultureInfo.CurrentCulture);
						}
					}
				}
				// Acts on the cell clicked inside the loop, which is the last one selected because
				// both loops stop once year is set.
				Find<Button>(f, "cmdLock").PerformClick();
				Find<TabControl>(f, "tabSegments").SelectedIndex = 2;
				return DialogResult.OK;
			}, f => f.ShowDialog());

			IOpexSummary[] segments = { opex.Offshore, opex.Onshore };
			// The combined summary must equal the offshore and onshore sheets added together for
			// that year, to three decimals.
			Assert.Equal(segments.Sum(s => costs(s, 5 + year)), costs(opex.CombinedSummary, 5 + year), 3);
			Assert.NotEqual(before, costs(opex.CombinedSummary, 5 + year));
		}

		[Fact]
		public void GhgEmissionsFollowTheProductionProfileAndTheOpexCo2()
		{
			QFieldDevProject project = OffshoreProject();
			UserDefined udc = OpexProjects.Add<UserDefined>(project, ComponentType.UserDefined);
			udc.Properties["IncludeGhgEmission"].Parse(true);
			// The user-defined component is calculated before its Ghg properties are read, and the
			// locked 1000 keeps its combustion emission from being recalculated.
			udc.Calculate();
			QProperties ghg = ((IQTechnicalEngine)udc.Ghg).Properties;
			ghg["CombustionEmission"].Parse(1000.0);
			ghg["CombustionEmission"].IsLocked = true;

			GhgEmissions emissions;
			using (frmGhgEmissions form = new frmGhgEmissions(project))
			{
				// GetEdits is read without showing the form; constructing it is enough to fill the
				// table.
				emissions = form.GetEdits();
			}
			Questor.Domain.Opex.Opex opex = new Questor.Domain.Opex.Opex(project);
			opex.Create();
			// The array is indexed by year, so co2[1] is year 1, matching the table's 1-based
			// years.
			double[] co2 = ((IOpexSummary)opex.Offshore).OpexCO2EmissionsWeight();
			YearlyValueTable table = emissions.Table;
			Assert.Equal(OpexProjects.FieldLife, table.Years);
			for (int year = 1; year <= table.Years; year++)
			{
				// Negative yearly CO2 from the opex becomes 0 in the table; values are compared to
				// six decimals.
				Assert.Equal(Math.Max(0, co2[year]), table["CO2 from OPEX: Offshore", year], 6);
			}
			// Year 1 produces nothing; the others do.
			Assert.Equal(0, table["Combustion (user-defined components)", 1]);
			Assert.Equal(1000, table["Combustion (user-defined components)", 2]);
			// Every producing year adds 1000, so the total is 1000 for each year of the field's
			// life except the first.
			Assert.Equal(1000 * (OpexProjects.FieldLife - 1), table.Total("Combustion (user-defined components)"));

			// A year the user locks is kept by the project and stands when calculated again.
			table.SetValue("Flaring (user-defined components)", 3, 250);
			project.GhgEmissions = emissions;
			// The project's emissions count as non-empty once the table holds the year set above.
			Assert.False(project.GhgEmissions.IsEmpty);
			using (frmGhgEmissions form = new frmGhgEmissions(project))
			{
				// A new form starts from the table the project keeps, so the set year is still
				// there and still locked.
				Assert.Equal(250, form.GetEdits().Table["Flaring (user-defined components)", 3]);
				Assert.True(form.GetEdits().Table.IsLocked("Flaring (user-defined components)", 3));
			}
		}

		[Fact]
		public void AScheduleOrdersItsActivitiesByTheirLinksAndUndoRestoresIt()
		{
			PipelineOnshore pipe;
			QFieldDevProject project = OnshorePipelineProject(out pipe);
			DomainManager domainManager = DomainManager.Instance();
			Schedule schedule = new Schedule(project);
			schedule.Calculate();
			ScheduleActivitiesDictionary activities = schedule.Activities.Single();
			// A finish-to-start activity starts at its predecessor's start plus duration plus lag,
			// and any other link starts at the predecessor's start plus lag. For example start 10,
			// duration 30 and lag 5 give 45, or 15.
			foreach (ScheduleActivity activity in activities.Values.Where(a => a.LinkedToActivity != null))
			{
				ScheduleActivityLink link = activity.LinkedToActivity;
				double expected = link.LinkType == ScheduleActivityLinkType.FinishToStart
					? link.LinkedActivity.StartDay + link.LinkedActivity.Duration + link.Lag
					: link.LinkedActivity.StartDay + link.Lag;
				Assert.Equal(expected, activity.StartDay, 6);
			}
			ScheduleActivity procurement = activities.GetItem(SchedulingActivityCode.Procurement);
			ScheduleActivity construction = activities.GetItem(SchedulingActivityCode.Construction);
			Assert.Equal(ScheduleActivityLinkType.FinishToStart, construction.LinkedToActivity.LinkType);
			// Strictly after the end of procurement, so the link's lag here is positive.
			Assert.True(construction.StartDay > procurement.StartDay + procurement.Duration);
			// First oil is the end of construction, which the schedule reports as FirstOilDay.
			double firstOil = construction.StartDay + construction.Duration;
			Assert.Equal(firstOil, schedule.Properties["FirstOilDay"].ToDouble(QUnitID.Day), 6);
			Assert.Equal(pipe.ID, schedule.MainProjectComponent().ID);

			// As the scheduling handler does: clone, edit in the display, cancel.
			domainManager.CloneScheduling(schedule);
			using (ScheduleDisplay display = new ScheduleDisplay(schedule))
			{
				DataGridView grid = Find<DataGridView>(display, "grdActivities");
				// Column 3 is typed into, on the row at procurement's position in the activities'
				// order.
				Type(grid, 3, activities.Values.ToList().IndexOf(procurement), "500");
			}
			// The display edits the live schedule and recalculates it, so first oil moves later
			// before any undo.
			Assert.Equal(500, procurement.Duration);
			Assert.True(schedule.Properties["FirstOilDay"].ToDouble(QUnitID.Day) > firstOil);
			// Undo restores the cloned durations, and with them first oil and construction's end.
			domainManager.UndoScheduleClone(schedule);
			Assert.Equal(firstOil, schedule.Properties["FirstOilDay"].ToDouble(QUnitID.Day), 6);
			Assert.Equal(firstOil, construction.StartDay + construction.Duration, 6);
		}

		[Fact]
		public void TheInvestmentProfileSpreadsTheCostsOverTheScheduleAndTotalsToTheProjectsCost()
		{
			PipelineOnshore pipe;
			QFieldDevProject project = OnshorePipelineProject(out pipe);
			Schedule schedule = new Schedule(project);
			schedule.Calculate();
			// The investment profile reads the project's schedule, so the schedule is assigned
			// before the profile is built.
			project.Scheduling = schedule;

			InvestmentProfile profile = new InvestmentProfile(project);
			// One section, because the project has onshore components only.
			Assert.Equal(1, profile.SectionCount);
			profile.Create();
			using (frmInvestmentProfile form = new frmInvestmentProfile(profile))
			{
				project.InvestmentProfile = form.GetEdits();
			}

			YearlyValueTable onshore = project.InvestmentProfile.Sections.Single();
			Assert.Equal("Onshore", onshore.Name);
			// 90 + 30 million of pipeline costs, with no contingency applied yet since
			// CalculateAll has not run.
			Assert.Equal(120, project.GetTotalCapexCosts(), 6);
			Assert.Equal(project.GetTotalCapexCosts(), onshore.Total(InvestmentProfile.CapexRow), 6);
			int years = project.InvestmentProfile.PreProductionYears;
			Assert.True(years >= 2, "The schedule runs over more than a year.");
			// At least two pre-production years carry capex, so the cost is spread rather than put
			// in one year.
			Assert.True(Enumerable.Range(1, years).Count(year => onshore[InvestmentProfile.CapexRow, year] > 0) >= 2);
			// No capex after first oil, and production only after it.
			Assert.Equal(0, onshore[InvestmentProfile.CapexRow, years + 1]);
			Assert.Equal(0, onshore[InvestmentProfile.OilRow, years]);
			// The production profile's entry at index 1 appears two years after the last
			// pre-production year.
			Assert.Equal(project.FieldDevProfile.Properties["OilProfile"].ToArray()[1], onshore[InvestmentProfile.OilRow, years + 2], 6);
			// Still empty although the sections have values.
			Assert.True(project.InvestmentProfile.IsEmpty);
		}

		[Fact]
		public void TheContingencyPercentageChangesTheProjectsTotal()
		{
			PipelineOnshore pipe;
			QFieldDevProject project = OnshorePipelineProject(out pipe);
			project.CalculateAll();
			// The default onshore contingency of 10 % gives 120 × 1.1 = 132.
			Assert.Equal(120 * 1.1, project.GetTotalCapexCosts(), 6);

			// Cancel leaves the contingency as it was.
			Answer(new frmContingency(project.Contingency), f =>
			{
				Find<Questor.Presentation.QValueControls.QValueTextBox>(f, "qvalOnshore").QValue.Parse(25.0);
				return DialogResult.Cancel;
			}, f => f.ShowDialog());
			// The QValue was parsed to 25 before Cancel, yet the project's percentage stays at 10.
			Assert.Equal(10, project.Contingency.Percentage(ComponentLocationType.Onshore));

			Answer(new frmContingency(project.Contingency), f =>
			{
				Find<Questor.Presentation.QValueControls.QValueTextBox>(f, "qvalOnshore").QValue.Parse(25.0);
				return DialogResult.OK;
			}, f => f.ShowDialog());
			// The total is recalculated before it is read; with 25 % it is 120 × 1.25 = 150.
			project.CalculateAll();
			Assert.Equal(120 * 1.25, project.GetTotalCapexCosts(), 6);
		}

		[Fact]
		public void ANumberTypedOverARefusedValueIsTakenWhenTheBoxIsLeft()
		{
			QFieldDevProject project = OffshoreProject();
			Exception fault = null;
			// Exceptions thrown by handlers inside the modal loop reach
			// Application.ThreadException rather than the test, so they are recorded and asserted
			// afterwards.
			ThreadExceptionEventHandler onFault = (sender, e) => fault = e.Exception;
			bool refusedKeptFocus = false;
			Application.ThreadException += onFault;
			try
			{
				Answer(new frmProjectDefaults(project), f =>
				{
					// The QValueTextBox holds exactly one TextBox, which is what takes the typed
					// text and the focus.
					TextBox box = Find<Questor.Presentation.QValueControls.QValueTextBox>(f, "qvalWaterDepth").Controls.OfType<TextBox>().Single();
					// A Tab key pressed where the focus is, as the message loop hands it on.
					Action tab = () =>
					{
						Control focused = f.ActiveControl;
						// Goes down through nested containers to the innermost control that has
						// the focus, where the key must arrive.
						while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
						{
							focused = ((ContainerControl)focused).ActiveControl;
						}
						Message key = Message.Create(focused.Handle, 0x100, (IntPtr)Keys.Tab, IntPtr.Zero);
						// PreProcessMessage hands the key to the dialog's key processing, which
						// moves the focus as a real Tab key would; DoEvents then runs the queued
						// focus and validation messages.
						focused.PreProcessMessage(ref key);
						Application.DoEvents();
					};
					box.Focus();
					Application.DoEvents();
					box.Text = "abc";
					tab();
					// Text that is not a number is refused and the focus stays in the box.
					refusedKeptFocus = box.Focused;
					box.Text = "120";
					tab();
					tab();
					return DialogResult.Cancel;
				}, f => f.ShowDialog());
			}
			finally
			{
				// ThreadException is a static event, so the handler is always removed, even when
				// the dialog throws.
				Application.ThreadException -= onFault;
			}
			Assert.Null(fault);
			Assert.True(refusedKeptFocus);
			// The number reaches the project when the box is left, although the dialog itself is
			// cancelled.
			Assert.Equal(120, project.FieldDevProfile.Properties["WaterDepth"].ToDouble(QUnitID.m), 6);
		}

		[Fact]
		public void DecommissioningOptionsChangeWhatTheProjectCounts()
		{
			PipelineOnshore pipe;
			QFieldDevProject project = OnshorePipelineProject(out pipe);
			// Only the infrastructure's decommissioning is counted here.
			pipe.GhostedDecomm = true;
			Infrastructure infrastructure = OpexProjects.Add<Infrastructure>(project, ComponentType.Infrastructure);
			infrastructure.RootCostValue.ReturnQCostValue("Equipment").CostValue = 10000000m;
			project.ProjectCost.IsEnabled = true;
			// Decommissioning management is 5 % of the decommissioning cost: 10 % of the equipment.
			project.ProjectCost.PostSanctionCosts.Single(i => i.OfDecommissioning).Enabled = true;
			// Decommissioning is 10 % of the infrastructure's 10,000,000 equipment, which
			// GetTotalDecommCosts reports as 1.
			Assert.Equal(1, project.GetTotalDecommCosts(), 6);

			Answer(new frmDecomOptions(project), f =>
			{
				DataGridView grid = Find<DataGridView>(f, "grdValues");
				Type(grid, grid.Columns["colEquipment"].Index, 0, "30");
				return DialogResult.OK;
			}, f => ((frmDecomOptions)f).ShowOnshore(null));
			Assert.Equal(30, ((ICompDecommValuesAdapter)infrastructure.DecommAdapter).PercentageEquipment);
			// 30 % of 10,000,000 equipment is read as 3.
			Assert.Equal(3, project.GetTotalDecommCosts(), 6);
			project.ProjectCost.Calculate();
			// The project cost is recalculated before it is read: 5 % of 3 is 0.15.
			Assert.Equal(0.15, project.ProjectCost.PostSanctionCosts.Single(i => i.OfDecommissioning).Cost, 6);

			// Ghosting the component's decommissioning leaves it out; the defaults come back.
			infrastructure.GhostedDecomm = true;
			Assert.Equal(0, project.GetTotalDecommCosts(), 6);
			project.DecommissioningDefaultsOnshore.SetDefaults(Questor.Domain.Component.Licensing.LicenceType.DecomOnshore);
			// SetDefaults puts the component's equipment percentage back at its default of 10.
			Assert.Equal(10, ((ICompDecommValuesAdapter)infrastructure.DecommAdapter).PercentageEquipment);
		}

		[Fact]
		public void GhostOptionsChosenAreKeptForTheKindOfComponent()
		{
			// The ghost settings start unset because each instance has its own empty settings
			// folder.
			Assert.False(UserData.GetGhostSetting("Drilling", GhostedOption.GHOSTED));
			Answer(new frmGhostOptions(), f =>
			{
				// Row 0 is the Drilling kind, and column 2 is its ghosted option.
				Type(Find<DataGridView>(f, "grdOptions"), 2, 0, true);
				return DialogResult.OK;
			}, f => ((frmGhostOptions)f).ShowForm());
			Assert.True(UserData.GetGhostSetting("Drilling", GhostedOption.GHOSTED));
			Assert.False(UserData.GetGhostSetting("Drilling", GhostedOption.DEFAULT));
			// Only the ghosted option of that one kind changes; onshore drilling keeps its own
			// setting.
			Assert.False(UserData.GetGhostSetting("DrillingOnshore", GhostedOption.GHOSTED));

			Answer(new frmGhostOptions(), f =>
			{
				Type(Find<DataGridView>(f, "grdOptions"), 2, 0, false);
				return DialogResult.Cancel;
			}, f => ((frmGhostOptions)f).ShowForm());
			// Cancel discards the unchecking, so the saved setting stays true.
			Assert.True(UserData.GetGhostSetting("Drilling", GhostedOption.GHOSTED));
		}

		[Fact]
		public void EditingTheFieldDataOrTheProductionProfileAndCancellingLeavesTheProjectAsItWas()
		{
			QFieldDevProject project = OffshoreProject();
			QProperties profile = project.FieldDevProfile.Properties;
			profile["PlateauYears"].Parse(3);
			profile["DeclineRate"].Parse(10.0);
			double depth = profile["WaterDepth"].ToDouble();
			// A copy taken before the dialogs, to compare against after each undo.
			double[] oil = profile["OilProfile"].ToArray();
			DomainManager domainManager = DomainManager.Instance();

			// As the field level data handler does.
			domainManager.CloneProfile(project.FieldDevProfile);
			Answer(new frmProjectDefaults(project), f =>
			{
				QValue value = Find<Questor.Presentation.QValueControls.QValueTextBox>(f, "qvalWaterDepth").QValue;
				value.Parse(300.0, QUnitID.m);
				value.IsLocked = true;
				return DialogResult.Cancel;
			}, f => f.ShowDialog());
			domainManager.UndoProfileClone(project.FieldDevProfile);
			Assert.Equal(depth, profile["WaterDepth"].ToDouble(), 6);
			// The undo restores the lock as well as the value.
			Assert.False(profile["WaterDepth"].IsLocked);

			// As the production profile handler does: the dialog recalculates the profile as it goes.
			domainManager.CloneProfile(project.FieldDevProfile);
			// The dialog recalculates the profile while it is edited, so the oil profile changes
			// before Cancel and only the undo brings it back.
			Answer(new frmProfile(domainManager, project, false), f =>
			{
				Find<Questor.Presentation.QValueControls.QValueTextBox>(f, "qvalFieldLife").QValue.Parse(20);
				return DialogResult.Cancel;
			}, f => f.ShowDialog());
			domainManager.UndoProfileClone(project.FieldDevProfile);
			Assert.Equal(OpexProjects.FieldLife, profile["FieldLife"].ToInt());
			Assert.Equal(oil, profile["OilProfile"].ToArray());
		}
	}
}
