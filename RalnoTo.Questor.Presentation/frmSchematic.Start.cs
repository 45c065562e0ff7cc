using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraTreeList.Nodes;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.CoreUI.FaultHandling;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.Licensing;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Licensing;
using RalnoTo.Questor.Presentation.CustomControl;

namespace RalnoTo.Questor.Presentation
{
	/// frmSchematic - the start of the main form: its construction, the start of the program, new
	/// projects, the component toolbars and the cost sheets.
	internal partial class frmSchematic : QuestorForm
	{
		#region Private Fields
		private readonly DomainManager _domainManager;

		/// <summary>
		/// The dock connections of the node whose context menu is open, by the index of their
		/// undock menu item.
		/// </summary>
		private readonly SortedList _UndockList = new SortedList();
		#endregion Private Fields

		#region Construction
		/// <param name="cmdLine">The arguments the program was started with: a project to open.</param>
		public frmSchematic(CommandLine cmdLine)
		{
			InitializeComponent();

			_Instance = this;
			_cmdLine = cmdLine;
			_domainManager = DomainManager.Instance();
			_ImageInfoList = LoadImageInfoList();
			_oRecentProjectsManager = new RecentFileManager(mnuRecentProjects, rbnFileRecentProjects, OpenRecentProject, "RecentProjects");

			LicenceEngine.LicenceRequestStart += Engine_LicenceRequestStart;
			LicenceEngine.LicenceRequestInProgress += Engine_LicenceRequestInProgress;
			LicenceEngine.LicenceRequestEnd += Engine_LicenceRequestEnd;
			frmUnhandledException.UnrecoverableError += frmUnhandledException_UnrecoverableError;

			bool overviewVisible;
			bool.TryParse(new QSettings(QSettingType.QuestorSettings, UserData.QuestorSettingsFilename).GetSetting(_SETTING_FDS_SCHEMATIC_OVERVIEW, bool.FalseString), out overviewVisible);
			SchematicOverviewVisible = overviewVisible;
			// The cost sheet takes the schematic's place while a component is edited.
			schMain.Dock = DockStyle.Fill;
			qCostSheet1.Dock = DockStyle.Fill;
			qCostSheet1.Visible = false;
		}

		/// <summary>
		/// Reads the node pictures of the schematic from the embedded XML, each in its plain and
		/// its ghosted form.
		/// </summary>
		private static Dictionary<string, ImageInfo> LoadImageInfoList()
		{
			Dictionary<string, ImageInfo> imageInfoList = new Dictionary<string, ImageInfo>();
			XmlDocument document = new XmlDocument();
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(_cDEFAULT_NAMESPACE + "." + _cFIELD_DEVELOPMENT_SCHEMATIC_IMAGE_FILE))
			{
				document.Load(stream);
			}
			foreach (XmlNode node in document.SelectNodes(_cELEMENT_NODE_GRAPHICS + "/" + _cELEMENT_NODE))
			{
				foreach (bool ghosted in new[] { false, true })
				{
					ImageInfo imageInfo = new ImageInfo(node, ghosted);
					imageInfoList[imageInfo.Name] = imageInfo;
				}
			}
			return imageInfoList;
		}

		/// <summary>
		/// The bitmap embedded in the assembly under the resource name.
		/// </summary>
		private static Bitmap GetEmbeddedResourceBitmap(Assembly assembly, string resourceName)
		{
			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			using (Bitmap bitmap = new Bitmap(stream))
			{
				// A copy, so that the bitmap outlives its stream and can be drawn on.
				return new Bitmap(bitmap);
			}
		}
		#endregion Construction

		#region Start and new projects
		/// <summary>
		/// Opens the project named on the command line, or asks the user how to begin.
		/// </summary>
		private void StartQuestor()
		{
			RestoreWindowSettings();
			SetMenusOnActiveProject(false);
			UpdateToolbarsVisible();
			SetTitleBarCaption();

			if (!string.IsNullOrEmpty(_cmdLine.ProjectFilename))
			{
				OpenProject(Path.GetFullPath(_cmdLine.ProjectFilename));
				return;
			}

			using (frmWelcome welcome = new frmWelcome(false))
			{
				if (welcome.ShowDialog(this) == DialogResult.OK)
				{
					switch (welcome.Choice)
					{
						case WelcomeChoices.NewOffshore:
							NewProject(true);
							break;
						case WelcomeChoices.NewOnshore:
							NewProject(false);
							break;
						case WelcomeChoices.OpenProject:
							mnuFileOpen_Click(this, EventArgs.Empty);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Opens the window as the user left it (frmSchematic_Closed keeps it): where it was and its
		/// size, the quick access toolbar's layout and position, the ribbon minimised or not and its
		/// layout.
		/// </summary>
		private void RestoreWindowSettings()
		{
			QSettings settings = new QSettings(QSettingType.AppData, UserData.QuestorSettingsFilename);
			settings.GetFormLocationAndSizeSettings(this, c_FORM_SETTINGS_ID);
			using (Stream qatStream = settings.GetFormQatSetting(c_FORM_SETTINGS_ID))
			{
				if (qatStream != null)
				{
					frmSchematicRibbonControl.Toolbar.RestoreLayoutFromStream(qatStream);
				}
			}
			frmSchematicRibbonControl.ToolbarLocation = (DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation)settings.GetFormQatPositionSetting(
				c_FORM_SETTINGS_ID, (int)frmSchematicRibbonControl.ToolbarLocation);
			frmSchematicRibbonControl.Minimized = settings.GetFormRibbonMinimizedSetting(c_FORM_SETTINGS_ID, frmSchematicRibbonControl.Minimized);
			// Only the classic layout is kept as such (frmSchematic_Closed).
			if (settings.GetFormRibbonLayoutSetting(c_FORM_SETTINGS_ID, true))
			{
				frmSchematicRibbonControl.CommandLayout = DevExpress.XtraBars.Ribbon.CommandLayout.Classic;
			}
		}

		/// <summary>
		/// Creates a project through the project dialogs and shows it; when the user backs out,
		/// the open project stays.
		/// </summary>
		private void NewProject(bool offshore)
		{
			QFieldDevProject project = new ProjectCreationController(_domainManager, this, offshore).Execute();
			if (project == null)
			{
				return;
			}

			// The new project is costed with the shipped databases, not those of a project open
			// before it.
			_domainManager.ResetDatabases();
			_qproject = project;
			ResetEditMenuChecks();
			SetDefaultDecommissioningValues(offshore);
			SetupProject();
			// No view is saved yet: the default one shows the labels above the top row of nodes.
			SetVisibleAreaTopLeft(string.Empty);
			SetupComponentToolbar(true);
			panRibbon.Visible = true;
			RefreshAllMessages();
		}

		/// <summary>
		/// Puts back the decommissioning defaults of the project's sections from the databases.
		/// </summary>
		private void SetDefaultDecommissioningValues(bool offshore)
		{
			if (offshore)
			{
				_qproject.DecommissioningDefaultsOffshore.SetDefaults(LicenceType.DecomOffshore);
			}
			else
			{
				_qproject.DecommissioningDefaultsOnshore.SetDefaults(LicenceType.DecomOnshore);
				_qproject.DecommissioningDefaultsLngRegas.SetDefaults(LicenceType.DecomLngRegas);
			}
		}

		/// <summary>
		/// Shows the open project afresh: a node for each component, laid out in blocks, the links
		/// between them and the cost summary tree; the project is calculated.
		/// </summary>
		private void SetupProject()
		{
			schMain.Clear();
			treelstCostSummary.ClearNodes();
			treelstCostSummary.BeginUnboundLoad();
			_CostSummaryRootNode = treelstCostSummary.AppendNode(new object[] { ProjectName, string.Empty }, null);
			_PreSanctionCostsNode = treelstCostSummary.AppendNode(new object[] { "Pre-sanction costs", string.Empty }, _CostSummaryRootNode);
			_PostSanctionCostsNode = treelstCostSummary.AppendNode(new object[] { "Post-sanction costs", string.Empty }, _CostSummaryRootNode);
			treelstCostSummary.EndUnboundLoad();

			CreateGUIBlocks();
			CreateOnshoreGUIBlocks();
			CreateLNGGUIBlocks();
			CreatePipelineLinks();
			CreateSubseaLinks();
			CreateOnshoreDrillingLinks();
			CreateBridgeLinkLinks();
			CreateOffshoreLoadingLinks();

			// Each component's row shows its costs as it is calculated (Component_Calculated).
			CalculateProject();
			_CostSummaryRootNode.Expanded = true;
			UpdateTotal();

			RefreshAllLinks();
			RefreshProjectStatus();
			RefreshOverview();
			SetTitleBarCaption();
			SetDefaultHelpProvider();
			SetMenusOnActiveProject(true);
		}

		/// <summary>
		/// The window's caption: the program and the open project.
		/// </summary>
		private void SetTitleBarCaption()
		{
			Text = _qproject == null ? Application.ProductName : Application.ProductName + " - " + ProjectName;
		}

		/// <summary>
		/// The edit just accepted can no longer be undone: the domain manager's clone of it is
		/// dropped.
		/// </summary>
		private void ResetUndo()
		{
			_domainManager.ResetLastClone();
		}
		#endregion Start and new projects

		#region Component toolbars
		/// <summary>
		/// Shows the component tabs when a project is open and sets up the toolbar of the tab
		/// shown; with selectProjectSection the tab of the project's own section (offshore or
		/// onshore) is shown first.
		/// </summary>
		private void SetupComponentToolbar(bool selectProjectSection)
		{
			UpdateToolbarsVisible();
			if (_qproject == null)
			{
				return;
			}
			if (selectProjectSection)
			{
				tabComponents.SelectedIndex = _qproject.FieldDevProfile.Properties.Items("OffOn").ToBoolean() ? (int)ComponentToolBar.Offshore : (int)ComponentToolBar.Onshore;
			}
			// A hidden tab control does not tell of a new selection, so the shown tab's toolbar is
			// set up here.
			tabComponents_SelectedIndexChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The component tabs and the common toolbar show only while a project is open.
		/// </summary>
		private void UpdateToolbarsVisible()
		{
			bool haveProject = _qproject != null;
			tabComponents.Visible = haveProject;
			tbrSchematicCommon.Visible = haveProject;
			if (!haveProject)
			{
				tbrSchematicOffshore.Visible = false;
				tbrSchematicOnshore.Visible = false;
				tbrSchematicLNGRegasOnshore.Visible = false;
				tbrSchematicLngLiquefactionOnshore.Visible = false;
			}
		}

		private void SetupOffshoreToolbar()
		{
			SetupSectionToolbar("OffshoreSection", LicenceType.Offshore, tbrSchematicOffshore, btnAddOffshore, btnRetryOffshoreLicenceRequest);
		}

		private void SetupOnshoreToolbar()
		{
			SetupSectionToolbar("OnshoreSection", LicenceType.Onshore, tbrSchematicOnshore, btnAddOnshore, btnRetryOnshoreLicenceRequest);
		}

		private void SetupLNGRegasOnshoreToolbar()
		{
			SetupSectionToolbar("LngRegasSection", LicenceType.LngRegas, tbrSchematicLNGRegasOnshore, btnAddLNGRegasOnshore, btnRetryLNGRegasOnshoreLicenceRequest);
		}

		private void SetupLngLiquefactionOnshoreToolbar()
		{
			SetupSectionToolbar("LngLiquefactionSection", LicenceType.LngLiquefaction, tbrSchematicLngLiquefactionOnshore, btnAddLngLiquefactionOnshore, btnRetryLngLiquefactionOnshoreLicenceRequest);
		}

		/// <summary>
		/// A section's components can be added only when the project has the section and its
		/// licence is held or granted: then its toolbar shows. Without the licence the retry
		/// button shows; without the section, the button that adds it.
		/// </summary>
		private void SetupSectionToolbar(string section, LicenceType licenceType, ToolBar toolbar, Button addSection, Button retryLicence)
		{
			bool inProject = _qproject != null && _qproject.FieldDevProfile.Properties[section].ToBoolean();
			bool licensed = inProject && (LicenceEngine.Engine.LicenceAlreadyHeld(licenceType) || LicenceEngine.Engine.RequestLicence(licenceType));
			addSection.Visible = _qproject != null && !inProject;
			retryLicence.Visible = inProject && !licensed;
			toolbar.Visible = licensed;
			ResizeComponentToolbar();
		}

		/// <summary>
		/// Makes the component tabs taller when the toolbar shown wraps its buttons onto more
		/// rows than the tab holds, in a narrow window.
		/// </summary>
		private void ResizeComponentToolbar()
		{
			TabPage page = tabComponents.SelectedTab;
			ToolBar toolbar = page == null ? null : page.Controls.OfType<ToolBar>().FirstOrDefault();
			if (toolbar == null || !toolbar.Visible || toolbar.Height <= page.ClientSize.Height)
			{
				return;
			}
			int extra = toolbar.Height - page.ClientSize.Height;
			tabComponents.Height += extra;
			panRibbon.Height += extra;
		}
		#endregion Component toolbars

		#region Nodes and labels
		/// <summary>
		/// A new schematic node with the picture and connection points of the image.
		/// </summary>
		private Node CreateNode(ImageInfo info)
		{
			Node node = new Node(info.ImageBitmap);
			foreach (ImageInfoConnectionPoint point in info.ConnectionPointList)
			{
				node.AddConnectionPoint(point.Name, point.Type, point.Offset);
			}
			return node;
		}

		/// <summary>
		/// Hides or shows the labels of all nodes and links, as the hide labels button does.
		/// </summary>
		private void SetHideLabels(bool hide)
		{
			tbnHideLabels.Pushed = hide;
			schMain.HideAllInfoBoxes = hide;
		}

		/// <summary>
		/// The component's row in the cost summary tree; null when it has none.
		/// </summary>
		private TreeListNode GetTreenodeFromComponent(QFieldDevComponent component)
		{
			return component.Tag as TreeListNode;
		}

		/// <summary>
		/// Gives parent the tree row and the schematic node that component held.
		/// </summary>
		private void SetComponentTag(QFieldDevComponent component, QFieldDevComponent parent)
		{
			parent.Tag = component.Tag;
			TreeListNode treeNode = GetTreenodeFromComponent(parent);
			if (treeNode != null)
			{
				treeNode.Tag = parent;
			}
			Node node = GetSchematicNodeFromComponent(component);
			if (node != null)
			{
				node.Tag = parent;
			}
		}

		/// <summary>
		/// Opens the component's cost sheet; a null component is ignored.
		/// </summary>
		private void EditComponent(QFieldDevComponent component)
		{
			EditComponent(component, false);
		}
		#endregion Nodes and labels

		#region Cost sheets
		/// <summary>
		/// Opens the capital cost sheet of the component in the schematic's place.
		/// </summary>
		private void ShowCostSheet(QFieldDevComponent component)
		{
			ShowSheet(component, CostSheetType.ComponentCost);
		}

		/// <summary>
		/// Opens the decommissioning cost sheet of the component in the schematic's place.
		/// </summary>
		private void ShowCostDecommSheet(QFieldDevComponent component)
		{
			ShowSheet(component, CostSheetType.DecommissioningCost);
		}

		/// <summary>
		/// The component is cloned, so that Cancel on the sheet puts it back; its input sheet, if
		/// it has one, shows under the cost summary tree. CostSheetClosed undoes all of this.
		/// </summary>
		private void ShowSheet(QFieldDevComponent component, CostSheetType costSheetType)
		{
			if (_qfdcClone != null)
			{
				return;
			}
			_domainManager.CloneComponent(component);
			_qfdcClone = component;
			_costSheetType = costSheetType;

			TreeListNode treeNode = GetTreenodeFromComponent(component);
			_BeforeComponentEditExpanded = treeNode != null && treeNode.Expanded;
			_BeforeComponentEditSelectedNode = treelstCostSummary.FocusedNode;
			_BeforeComponentEditTopIndex = treelstCostSummary.TopVisibleNodeIndex;
			SetAllMenu(false);

			qCostSheet1.PreApply += CostSheet_PreApply;
			if (costSheetType == CostSheetType.ComponentCost)
			{
				qCostSheet1.Closed += CostSheet_Closed;
				qCostSheet1.Reset(component, string.Empty, true);
			}
			else
			{
				qCostSheet1.Closed += CostDecommSheet_Closed;
				qCostSheet1.ResetDecomm(component, string.Empty, true);
			}

			QValueInputSheetBase inputSheet = CreateInputSheet(component, costSheetType);
			if (inputSheet != null)
			{
				inputSheet.Dock = DockStyle.Fill;
				inputSheet.ValueModified += delegate { UserInput_UpdateCosts(component); };
				if (inputSheet is ISubCostSheetNotifications)
				{
					qCostSheet1.ClosedSub += qCostSheet1_ClosedSub;
				}
				// The panel takes the sheet's height, the designer's being too low for the sheet, up
				// to half the left panel, so that the cost tree stays in view.
				panInputs.Height = Math.Min(inputSheet.Height, panLeft.Height / 2) + panInputs.Height - panInputs.ClientSize.Height;
				panInputs.Controls.Add(inputSheet);
				panInputs.Visible = true;
			}

			schMain.Visible = false;
			panRibbon.Visible = false;
			qCostSheet1.Visible = true;
		}

		/// <summary>
		/// The input sheet of the component's capital costs: the library sheet of a user-defined
		/// component, the sheet of its values and its sub-components' for the others.
		/// </summary>
		private static QValueInputSheetBase CreateInputSheet(QFieldDevComponent component, CostSheetType costSheetType)
		{
			if (costSheetType != CostSheetType.ComponentCost)
			{
				return null;
			}
			if (component is UserDefined)
			{
				return new QInputSheetUserDefinedLibrary(component, true);
			}
			if (component is UserDefinedOnshore)
			{
				return new QInputSheetUserDefinedOnshoreLibrary(component, false);
			}
			return new QInputSheetProperties(component);
		}

		/// <summary>
		/// The value still being typed must be valid before the sheet's edits are kept.
		/// </summary>
		private void CostSheet_PreApply(object sender, CostSheetPreApplyEventArgs e)
		{
			e.Cancel = !Validate();
		}

		/// <summary>
		/// Tells the input sheets that want to know that the cost sheet closed.
		/// </summary>
		private void qCostSheet1_ClosedSub(object sender, EventArgs e)
		{
			foreach (Control control in panInputs.Controls)
			{
				ISubCostSheetNotifications notified = control as ISubCostSheetNotifications;
				if (notified != null)
				{
					notified.CostSheetClosed();
				}
			}
		}
		#endregion Cost sheets
	}
}
