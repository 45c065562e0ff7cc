using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation.CustomControl;
using RalnoTo.Questor.Presentation.QValueControls;
using Xunit;

namespace RalnoTo.Tests.Schematic
{
	/// <summary>
	/// The input sheets of user-defined components, as the cost sheet shows them: their cost
	/// dialogs and their library of saved components.
	/// </summary>
	public class UserDefinedInputSheetTests
	{
		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		private static QProperties Props(QFieldDevSubComponent subComponent)
		{
			return ((IQTechnicalEngine)subComponent).Properties;
		}

		private static T Create<T>(ComponentType type, string id) where T : QFieldDevComponent, IQTechnicalEngine
		{
			T component = (T)DomainManager.Instance().CreateComponent(type, id, new QFieldDevProject(), "");
			component.Properties["IncludeOpex"].Parse(true);
			component.Properties["IncludeGhgEmission"].Parse(true);
			component.Calculate();
			return component;
		}

		/// <summary>
		/// Shows the sheet on a form, as the window shows it beside the cost sheet.
		/// </summary>
		private static Form Host(Control sheet)
		{
			Form host = new Form();
			sheet.Dock = DockStyle.Fill;
			host.Controls.Add(sheet);
			host.Show();
			return host;
		}

		/// <summary>
		/// Clicks the sheet's button and answers the dialog it opens: text is typed into the box
		/// named, then the dialog is closed with the result given.
		/// </summary>
		private static void EditInDialog(Control sheet, string button, string box, string text, DialogResult result)
		{
			Timer timer = new Timer { Interval = 20 };
			timer.Tick += (sender, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (dialog != null)
				{
					timer.Stop();
					Find<QValueTextBox>(dialog, box).Controls.OfType<TextBox>().Single().Text = text;
					dialog.DialogResult = result;
				}
			};
			timer.Start();
			try
			{
				Find<Button>(sheet, button).PerformClick();
			}
			finally
			{
				timer.Dispose();
			}
		}

		[Fact]
		public void TheFourCostDialogsPutWhatIsTypedIntoTheirSubComponentInItsUnit()
		{
			UserDefined offshore = Create<UserDefined>(ComponentType.UserDefined, "UD1");
			UserDefinedOnshore onshore = Create<UserDefinedOnshore>(ComponentType.UserDefinedOnshore, "UDN1");
			QProperties offOpex = Props(offshore.Opex);
			QProperties offGhg = Props(offshore.Ghg);
			QProperties onOpex = Props(onshore.Opex);
			QProperties onGhg = Props(onshore.Ghg);
			using (Form offshoreHost = Host(new QInputSheetUserDefinedLibrary(offshore, true)))
			using (Form onshoreHost = Host(new QInputSheetUserDefinedOnshoreLibrary(onshore, false)))
			{
				EditInDialog(offshoreHost, "subcmdOpex", "qValuePersonnelCost", "1,500", DialogResult.OK);
				EditInDialog(offshoreHost, "subcmdGhgEmission", "qValueFlaringEmission", "12", DialogResult.OK);
				EditInDialog(onshoreHost, "subcmdOpex", "qValueFieldProjectCostLandArea", "25000", DialogResult.OK);
				EditInDialog(onshoreHost, "subcmdGhg", "qValueCombustionEmission", "7.5", DialogResult.OK);

				Assert.Equal(1500, offOpex["PersonnelCost"].ToDouble());
				Assert.True(offOpex["PersonnelCost"].IsLocked);
				Assert.Equal(12, offGhg["FlaringEmission"].ToDouble());
				// The land area is typed in square metres and kept as an area.
				Assert.Equal(2.5, onOpex["FieldProjectCostLandArea"].ToDouble(QUnitID.ha), 9);
				Assert.Equal(7.5, onGhg["CombustionEmission"].ToDouble());

				// What is typed and then cancelled leaves the value as it was.
				EditInDialog(offshoreHost, "subcmdOpex", "qValuePersonnelCost", "99", DialogResult.Cancel);
				EditInDialog(onshoreHost, "subcmdGhg", "qValueCombustionEmission", "99", DialogResult.Cancel);
				Assert.Equal(1500, offOpex["PersonnelCost"].ToDouble());
				Assert.Equal(7.5, onGhg["CombustionEmission"].ToDouble());
			}
		}

		[Fact]
		public void AComponentSavedToTheLibraryAndLoadedIntoAnotherKeepsItsOpexAndGhgInputs()
		{
			UserDefined saved = Create<UserDefined>(ComponentType.UserDefined, "UD1");
			UserDefined loaded = Create<UserDefined>(ComponentType.UserDefined, "UD2");
			saved.Alias = "LibraryTest" + Guid.NewGuid().ToString("N");
			string file = Path.Combine(UserData.GetUserDefinedComponentFolder(), saved.Alias + ".xml");
			Props(saved.Opex)["PersonnelCost"].Parse(1500.0);
			Props(saved.Opex)["PersonnelCost"].IsLocked = true;
			Props(saved.Ghg)["FlaringEmission"].Parse(12.0);
			Props(saved.Ghg)["FlaringEmission"].IsLocked = true;
			loaded.GhostedCapex = true;
			try
			{
				using (Form savedHost = Host(new QInputSheetUserDefinedLibrary(saved, true)))
				{
					Find<Button>(savedHost, "btnAdd").PerformClick();
					// A second component of the same name is refused: the file keeps the first.
					Props(saved.Opex)["PersonnelCost"].IsLocked = false;
					Props(saved.Opex)["PersonnelCost"].Parse(9999.0);
					Find<Button>(savedHost, "btnAdd").PerformClick();
				}
				Assert.True(File.Exists(file));

				using (Form loadedHost = Host(new QInputSheetUserDefinedLibrary(loaded, true)))
				{
					Find<ComboBox>(loadedHost, "cboUDLibrary").SelectedItem = saved.Alias;
					Find<Button>(loadedHost, "btnLoad").PerformClick();
				}
				Assert.Equal(1500, Props(loaded.Opex)["PersonnelCost"].ToDouble());
				Assert.Equal(12, Props(loaded.Ghg)["FlaringEmission"].ToDouble());
				Assert.True(loaded.Properties["IncludeOpex"].ToBoolean());
				// The component keeps its own name and what of it is ghosted.
				Assert.Equal("UD2", loaded.ID);
				Assert.True(loaded.GhostedCapex);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
