/*
 * Runs the project creation wizard from start to end by answering each of its modal dialogs from a
 * timer. The Execute method starts a 20 ms WinForms timer whose ticks run inside the modal loops,
 * picks the newest visible modal form not yet answered, logs its type name in _shown and closes it
 * with the step at the same position. The test then checks the order of dialogs, the profile
 * values and the components the controller made, or the null it returns when backed out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation;
using RalnoTo.Questor.Presentation.QValueControls;
using Xunit;

namespace RalnoTo.Tests.Projects
{
	public class ProjectCreationControllerTests
	{
		/// <summary>
		/// Serves both as the log of dialogs shown and as the index of the next step, so it is
		/// cleared before each run.
		/// </summary>
		private readonly List<string> _shown = new List<string>();

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Runs the controller, answering each dialog it shows with the next step.
		/// </summary>
		private QFieldDevProject Execute(params Func<Form, DialogResult>[] steps)
		{
			HashSet<Form> answered = new HashSet<Form>();
			// A WinForms timer ticks through the message loop on the UI thread, so it keeps firing
			// while the controller sits in ShowDialog.
			Timer timer = new Timer { Interval = 20 };
			timer.Tick += (sender, e) =>
			{
				// The newest open modal form is the one on top; answered forms are skipped because
				// a closing form can still be visible on the next tick.
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
				if (dialog != null)
				{
					answered.Add(dialog);
					_shown.Add(dialog.GetType().Name);
					// If a dialog opens with no step left for it, indexing past the steps throws.
					dialog.DialogResult = steps[_shown.Count - 1](dialog);
				}
			};
			timer.Start();
			try
			{
				return new ProjectCreationController(DomainManager.Instance(), null, true).Execute();
			}
			finally
			{
				// Disposing the timer stops it, so no tick runs after the controller returns.
				timer.Dispose();
			}
		}

		[Fact]
		public void OkStepsOnCancelStepsBackAndOnlyTheLastStepMakesAProject()
		{
			int lifeAfterBack = 0;
			QFieldDevProject project = Execute(
				f => { Find<RadioButton>(f, "optGas").Checked = true; return DialogResult.OK; },
				f => DialogResult.OK,
				f => { Find<QValueTextBox>(f, "qvalFieldLife").QValue.Parse(30); return DialogResult.Cancel; },
				f => DialogResult.OK,
				f => { lifeAfterBack = Find<QValueTextBox>(f, "qvalFieldLife").QValue.ToInt(); return DialogResult.OK; },
				f => DialogResult.Cancel,
				f => DialogResult.OK,
				f => { Find<ListBox>(f, "lstConcepts").SelectedIndex = 0; return DialogResult.OK; });

			Assert.Equal(new[] { "frmProjectProperties", "frmProjectDefaults", "frmProfile", "frmProjectDefaults", "frmProfile",
				"frmConceptOffshore", "frmProfile", "frmConceptOffshore" }, _shown);
			// The 30 typed into the cancelled profile step is not kept; going back shows a field
			// life of 20 again.
			Assert.Equal(20, lifeAfterBack);
			Assert.Equal(new[] { ComponentType.Topside, ComponentType.Pipeline, ComponentType.Terminal }, project.Components.Select(c => c.ComponentType).ToArray());
			Assert.True(project.FieldDevProfile.Properties["ConceptCreated"].ToBoolean());
			Assert.False(project.FieldDevProfile.Properties["MainProduct"].ToBoolean());
			Assert.Equal(20, project.FieldDevProfile.Properties["GasProfile"].ToArray().Length);

			// Backing out of the first step, or cancelling the properties, makes nothing.
			_shown.Clear();
			// Cancelling the second dialog steps back past the first, and the controller returns
			// null.
			Assert.Null(Execute(f => DialogResult.OK, f => DialogResult.Cancel));
			Assert.Equal(new[] { "frmProjectProperties", "frmProjectDefaults" }, _shown);
			_shown.Clear();
			Assert.Null(Execute(f => DialogResult.Cancel));

			// Skipping the detailed configuration makes the default concept's project at once.
			_shown.Clear();
			project = Execute(f => { Find<CheckBox>(f, "chkSkipDetailedConfiguration").Checked = true; return DialogResult.OK; });
			Assert.Equal(new[] { "frmProjectProperties" }, _shown);
			Assert.Equal(new[] { ComponentType.Topside, ComponentType.OffshoreLoading }, project.Components.Select(c => c.ComponentType).ToArray());
		}
	}
}
