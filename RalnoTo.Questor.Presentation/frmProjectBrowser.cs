/*
 * Fills a tree with the open project, its field profile and each of its components. Each node's
 * Tag holds the object it stands for, and selecting a node shows that object in the property grid.
 */
using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// Support tool: browses the open project, its field profile and each component, with the
	/// public properties of the one selected.
	/// </summary>
	internal class frmProjectBrowser : QuestorForm
	{
		private TreeView tvwProject;
		private PropertyGrid pgdSelected;
		private Splitter splBrowser;

		public frmProjectBrowser(QFieldDevProject project)
		{
			InitializeComponent();

			TreeNode projectNode = tvwProject.Nodes.Add("Project");
			projectNode.Tag = project;
			// The Tag carries the object itself, which tvwProject_AfterSelect passes to the
			// property grid.
			projectNode.Nodes.Add("Field profile").Tag = project.FieldDevProfile;
			foreach (QFieldDevComponent component in project.Components)
			{
				// Node text combines the alias and the component type, for example "Pump A (TX)".
				projectNode.Nodes.Add(component.Alias + " (" + component.ComponentType + ")").Tag = component;
			}
			projectNode.Expand();
			// Selecting the root raises AfterSelect, so the grid shows the project when the form
			// opens.
			tvwProject.SelectedNode = projectNode;
		}

		private void InitializeComponent()
		{
			tvwProject = new TreeView();
			pgdSelected = new PropertyGrid();
			splBrowser = new Splitter();
			SuspendLayout();

			tvwProject.Name = "tvwProject";
			tvwProject.Dock = DockStyle.Left;
			tvwProject.Width = 240;
			tvwProject.HideSelection = false;
			tvwProject.AfterSelect += new TreeViewEventHandler(tvwProject_AfterSelect);

			splBrowser.Dock = DockStyle.Left;

			pgdSelected.Name = "pgdSelected";
			pgdSelected.Dock = DockStyle.Fill;

			ClientSize = new Size(720, 480);
			Controls.Add(pgdSelected);
			Controls.Add(splBrowser);
			Controls.Add(tvwProject);
			ShowInTaskbar = false;
			Name = "frmProjectBrowser";
			Text = "Project browser";
			ResumeLayout(false);
		}

		private void tvwProject_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The grid lists the public properties of whatever object is tagged.
			pgdSelected.SelectedObject = e.Node.Tag;
		}
	}
}
