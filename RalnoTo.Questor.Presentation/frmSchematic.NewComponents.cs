/*
 * Keeps the schematic diagram, the cost summary tree and the project model in step as the user
 * adds nodes, duplicates nodes and draws links. Schematic events drive the flow: a new node's tag
 * code picks a component type, the component is built, added to the project and tree, and given an
 * info box; new links are checked by endpoint types before the project records them. Component
 * recalculation rebuilds that component's cost rows in the tree, and the tree's own events set
 * images, alignment and a fixed ordering of the sanction cost nodes. On an unrecoverable error,
 * the project can be saved as a diagnostic file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace RalnoTo.Questor.Presentation
{
	using CoreUI;
	using CoreUI.FaultHandling;
	using Domain;
	using Domain.Component;
	using Domain.Project;
	using Licensing;

	internal partial class frmSchematic : QuestorForm
	{
		/// <summary>
		/// Update component node in project tree after something changed a component's calculated cost. Set
		/// this event handler on the components when the project is created/loaded.
		/// </summary>
		/// <param name="component"></param>
		private void Component_Calculated(QFieldDevComponent component)
		{
			IQCostEngine costyComponent = component as IQCostEngine;

			if (costyComponent == null)
				return;

			if (component.GhostedCapex)
				return;

			double capex = 0.0;
			TreeListNode compNode = component.Tag as TreeListNode;

			if (compNode != null)
			{
				// Begin/EndUnboundLoad bracket the clear and re-add so the tree updates once
				// rather than per row.
				treelstCostSummary.BeginUnboundLoad();
				// The expanded state is saved first because ExpandAll below would otherwise
				// override whatever the user had chosen for this node.
				bool origNodeExpandedState = compNode.Expanded;
				compNode.Nodes.Clear();
				var costSummary = costyComponent.CapexCostSummary;
				var summaryTreeEntries = Domain.Component.CapexSummarySection.PrepareForSummaryTree(costSummary);
				foreach (var item in summaryTreeEntries)
				{
					// Entries keyed None are neither shown nor added to the total.
					if (item.Key == SummaryCostType.None)
						continue; // skip dummy summary entry

					string desc = ProperCase(item.Value.Name);
					double cost = item.Value.Cost;
					// Example: summary costs 10.5 and 2.25 give rows "10.500" and "2.250" and a
					// node value of "12.750"; values of a thousand or more gain a group separator,
					// such as "1,234.500".
					string costText = cost.ToString("#,##0.000");
					treelstCostSummary.AppendNode(new object[] { desc, costText }, compNode);
					capex += cost;
				}
				compNode.ExpandAll();
				compNode.SetValue(1, capex.ToString("#,##0.000"));
				// Called after the node's own value is set so the overall total includes the new
				// capex.
				UpdateTotal();
				compNode.Expanded = origNodeExpandedState;
				treelstCostSummary.EndUnboundLoad();
			}
		}

		/// <summary>
		/// Static handler, so it reaches the form through frmSchematic.Instance. When a project is
		/// open, it attaches diagnostic details whose email and save callbacks run on that form
		/// instance.
		/// </summary>
		static void frmUnhandledException_UnrecoverableError(object sender, UnrecoverableErrorEventArgs e)
		{
			if (DomainManager.Instance().Project != null)
			{
				DiagnosticFileDetails d = new DiagnosticFileDetails();
				d.EmailText = "Include current project for analysis";
				d.SaveText = "Save project for analysis";

				frmSchematic instance = frmSchematic.Instance;
				d.CreateEmailAttachmentFile += new DiagnosticEmailAttachmentEventHandler(instance.diagnostic_CreateEmailAttachmentFile);
				d.CreateSavedFile += new DiagnosticSavedFileEventHandler(instance.diagnostic_CreateSavedFile);
				e.DiagnosticFile = d;
			}

			// Any exception from stopping the licence engine is swallowed so the error handling
			// can carry on.
			try
			{
				// stop the licence engine after a crash
				LicenceEngine.StopEngine();
			}
			catch (Exception)
			{
				// ok if this fails
			}
		}

		/// <summary>
		/// Saves the open project into e.PathForFile under an analysis name and reports that name
		/// back. Example: project file "Field.qpr" gives "Field.analysis.qpr"; with no file name
		/// yet it gives "Unsaved.analysis.qpr".
		/// </summary>
		private void diagnostic_CreateEmailAttachmentFile(object sender, DiagnosticFileEventArgs e)
		{
			QFieldDevProject qProject = DomainManager.Instance().Project;

			if (qProject != null)
			{
				string currentPath = DomainManager.Instance().ProjectFilename;
				if (currentPath == string.Empty)
				{
					currentPath = "Unsaved";
				}
				string filename = Path.GetFileNameWithoutExtension(currentPath) + ".analysis.qpr";

				string replacePath = Path.Combine(e.PathForFile, filename);
				// The project's FilePath and ProjectName property are changed in place before
				// SaveProject runs and are not set back afterwards; ProjectName takes the name
				// without ".qpr", such as "Field.analysis".
				qProject.FilePath = Path.GetDirectoryName(replacePath);
				qProject.FieldDevProfile.Properties["ProjectName"].Parse(Path.GetFileNameWithoutExtension(replacePath));

				Cursor.Current = Cursors.WaitCursor;
				// The finally block puts the cursor back even when saving throws.
				try
				{
					SaveProject();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
				e.Filename = filename;
			}
		}

		/// <summary>
		/// Saving a diagnostic copy reuses the normal Save As menu action.
		/// </summary>
		private void diagnostic_CreateSavedFile(object sender, EventArgs e)
		{
			mnuFileSaveAs_Click(this, EventArgs.Empty);
		}

		private void treelstCostSummary_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
		{
			// Column index 1 holds the cost text, which is right-aligned.
			if (e.Column.AbsoluteIndex == 1) // if cost column
				e.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
		}

		private void treelstCostSummary_GetSelectImage(object sender, GetSelectImageEventArgs e)
		{
			// Component nodes take the component's own image; the three fixed top-level nodes get
			// fixed image indices, and any other node gets -1.
			QFieldDevComponent comp = e.Node.Tag as QFieldDevComponent;

			if (comp != null)
			{
				e.NodeImageIndex = GetTreeComponentImage(comp);
			}
			else if (e.Node == _CostSummaryRootNode)
			{
				e.NodeImageIndex = 13;
			}
			else if (e.Node == _PreSanctionCostsNode)
			{
				e.NodeImageIndex = 23;
			}
			else if (e.Node == _PostSanctionCostsNode)
			{
				e.NodeImageIndex = 24;
			}
			else
			{
				e.NodeImageIndex = -1;
			}
		}

		private void treelstCostSummary_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
		{
			// Level-2 nodes are the cost summary rows added under each component, so reporting
			// them equal keeps the order in which they were added.
			if (e.Node1.Level == 2)
			{
				// leave sort order as-is for cost summary table nodes
				e.Result = 0;
				return;
			}

			if (e.Node1 == e.Node2)
			{
				e.Result = 0;
				return;
			}

			// The sign is flipped for descending order so that the pre-sanction node comes first
			// in either direction, and the post-sanction node comes next, ahead of all nodes
			// except the pre-sanction one.
			if (e.Node1 == this._PreSanctionCostsNode)
			{
				// if comparing pre sanction costs with anything, it comes before (even post sanction costs)
				e.Result = (e.SortOrder == SortOrder.Ascending) ? -1 : 1;
				return;
			}

			if (e.Node2 == this._PreSanctionCostsNode)
			{
				e.Result = (e.SortOrder == SortOrder.Ascending) ? 1 : -1;
				return;
			}

			if (e.Node1 == this._PostSanctionCostsNode && e.Node2 != this._PreSanctionCostsNode)
			{
				e.Result = (e.SortOrder == SortOrder.Ascending) ? -1 : 1;
				return;
			}

			if (e.Node2 == this._PostSanctionCostsNode && e.Node1 != this._PreSanctionCostsNode)
			{
				e.Result = (e.SortOrder == SortOrder.Ascending) ? 1 : -1;
				return;
			}

			// For other columns the result is left as it arrived.
			if (e.Column.AbsoluteIndex == 1)
			{
				// compare component costs
				e.Result = 0; // equal
				try
				{
					double cost1 = Convert.ToDouble(e.NodeValue1);
					double cost2 = Convert.ToDouble(e.NodeValue2);
					if (cost1 == cost2)
					{
						e.Result = 0;
					}
					else if (cost1 > cost2)
					{
						e.Result = 1;
					}
					else // cost1 < cost2
					{
						e.Result = -1;
					}
				}
				catch
				{
					// leave as equal if value isn't a number
				}
			}
		}

		/// <summary>
		/// Handles <see cref="Schematic.DuplicateNodesFinished"/>.
		/// </summary>
		private void schMain_DuplicateNodesFinished(object sender, DuplicateNodesFinishedEventArgs e)
		{
			// An aborted duplication makes no model changes, but the status text is still reset to
			// "Ready" below.
			if (!e.Aborted)
			{
				Cursor.Current = Cursors.WaitCursor;
			
				// loop through and duplicate all components and links along the way
				Dictionary<string, Tuple<QFieldDevComponent,QFieldDevComponent>> newNewComponentMapping = new Dictionary<string, Tuple<QFieldDevComponent, QFieldDevComponent>>();
				DuplicateNodeComponents(e.Mapping, newNewComponentMapping);
				DuplicateLinks(e.Mapping, newNewComponentMapping);
			
				// loop through and add all new nodes to the tree
				foreach (Tuple<QFieldDevComponent, QFieldDevComponent> qfdcPair in newNewComponentMapping.Values)
				{
					QFieldDevComponent originalQfdc = qfdcPair.Item1;
					QFieldDevComponent duplicateComponent = qfdcPair.Item2;

					// Each duplicate is calculated on its own, without cascading updates; one
					// CalculateAll after the loop then brings the whole project up to date once
					// all duplicates and links exist.
					DuplicateComponentSpecificValuesInOpex(originalQfdc, duplicateComponent);

					TreeListNode newDuplcateNode = AddToTreeList(duplicateComponent);
					duplicateComponent.CalculateMeOnly(); //don't cascade through Updates
					duplicateComponent.ApplyDeferredCostValues();
					if (newDuplcateNode != null)
					{
						newDuplcateNode.Expanded = true;
					}
				}
				_qproject.CalculateAll();
				RefreshAllMessages();

				Cursor.Current = Cursors.Default;
			}
			qsbrMain.Text = "Ready";
		}

		/// <summary>
		/// Add new node to project tree
		/// </summary>
		/// <param name="e">Contains the <see cref="Node"/> created by the <see cref="Schematic"/></param>
		private void schMain_AddNodeFinished(object sender, AddNodeFinishedEventArgs e)
		{
			// Only nodes whose Tag holds a schematic type code become components. The code picks a
			// ComponentType; "TX" also gets a topsides stub link. Any unknown code returns at
			// once, so the toolbar resets and status text at the end are skipped as well.
			Node newNode = e.NodeAdded;
			if (newNode != null && newNode.Tag != null)
			{
				Cursor.Current = Cursors.WaitCursor;

				ComponentType type;
				QFieldDevComponent qfdc = null;

				QFieldDevProject project = _qproject; //Get the current project

				switch (newNode.Tag.ToString())
				{
					case "TX":
						type = ComponentType.Topside;
						AddTopsidesStub(newNode);
						break;
					case "JK":
						type = ComponentType.Jacket;
						break;
					case "BA":
						type = ComponentType.Barge;
						break;
					case "TA":
						type = ComponentType.FPSO;
						break;
					case "CYL":
						type = ComponentType.Cylindrical;
						break;
					case "SS":
						type = ComponentType.Subsea;
						break;
					case "GB":
						type = ComponentType.GBS;
						break;
					case "DR":
						type = ComponentType.Drilling;
						break;
					case "OL":
						type = ComponentType.OffshoreLoading;
						break;
					case "SE":
						type = ComponentType.SeaPipeline;
						break;
					case "SI":
						type = ComponentType.SeaPowerCable;
						break;
					case "SR":
						type = ComponentType.LandPipeline;
						break;
					case "SB":
						type = ComponentType.SparBuoy;
						break;
					case "TL":
						type = ComponentType.TLP;
						break;
					case "UD":
						type = ComponentType.UserDefined;
						break;
					case "BridgeLink":
						type = ComponentType.BridgeLink;
						break;
					case "OffWind":	//Offshore wind farm
						type = ComponentType.OffshoreWindFarm;
						break;
					case "WG":
						type = ComponentType.WellGroup;
						break;
					case "DN":
						type = ComponentType.WellPad;
						break;
					case "PF":
						type = ComponentType.ProductionFaclities;
						break;
					case "TF":
						type = ComponentType.Terminal;
						break;
					case "IS":
						type = ComponentType.GasInjector;
						break;
					case "UDN":
						type = ComponentType.UserDefinedOnshore;
						break;
					case "Landfall":
						type = ComponentType.Landfall;
						break;
					case "SCN":
						type = ComponentType.SourceOnshore;
						break;
					case "SKN":
						type = ComponentType.SKN;
						break;
					case "LNGRegasOnshore":
						type = ComponentType.LngRegasOnshore;
						
						break;
					case "LngLiquefactionOnshore":
						type = ComponentType.LNGLiquefactionOnshore;
						
						break;
					default:
						return; //Can't do anything unless it's a Component
				}
				// The project issues the next ID for the type before the component is created with
				// it.
				string id = project.NextComponentID(type);

				qfdc = _domainManager.CreateComponent(type, id, project, "");
				// Only these types take extra options from the form's menus before the component
				// joins the project.
				switch (type)
				{
					case ComponentType.Topside:
					case ComponentType.Jacket:
					case ComponentType.SparBuoy:
					case ComponentType.GBS:
					case ComponentType.OffshoreLoading:
					case ComponentType.TLP:
					case ComponentType.ProductionFaclities:
					case ComponentType.Terminal:
					case ComponentType.LngRegasOnshore:
					case ComponentType.LNGLiquefactionOnshore:
						ModifyNewComponent(qfdc);
						break;
				}
				// must set CalculationOn before adding to project. Otherwise newly addded
				// components that already have an explicit value set for a property which
				// depends on another property may not update.
				qfdc.CalculationOn();
				project.AddComponent(qfdc);
				// The node's Tag changes from the type code to the component itself; double-click
				// editing and link creation later cast Tag back to QFieldDevComponent.
				newNode.Tag = qfdc; //Save the component in the node TAG
				TreeListNode node = AddToTreeList(qfdc);
				AddInfoBox(newNode, qfdc);
				// ApplyChanges runs after the component is in the project, the tree and the info
				// box.
				qfdc.ApplyChanges();
				if (node != null)
				{
					node.Expanded = true;
					// A new component's tree node is expanded and focused so it is shown to the
					// user.
					treelstCostSummary.FocusedNode = node;
				}
				RefreshAllMessages();
				Cursor.Current = Cursors.Default;
			}
			// These resets and option updates run after every add that gets past the type switch,
			// including when no node or tag was supplied.
			ResetSchematicOffshoreToolbarButtons();
			ResetSchematicOnshoreToolbarButtons();
			ResetSchematicLNGRegasOnshoreToolbarButtons();
			ResetSchematicLngLiquefactionOnshoreToolbarButtons();
			ResetSchematicCommonToolbarButtons();
			UpdateDecommOptions();
			UpdateReportDecommOptions();
			UpdateReportCostOptions();
			qsbrMain.Text = "Ready";
		}

		/// <summary>
		/// Adds an inactive straight link, with no arrowhead, from the node's top connection point
		/// to its bottom one.
		/// </summary>
		private void AddTopsidesStub(Node NewNode)
		{
			//Add a stub link below a TopsidesFacilities node
			LinkConnection topsidesStub = schMain.AddLink(LinkType.Straight, NewNode.GetConnectionPoint("LinkPointTop"), NewNode.GetConnectionPoint("LinkPointBottom"));
			topsidesStub.DirectionArrowhead = Arrowhead.NoArrowhead;
			topsidesStub.Active = false;
		}

        /// <summary>
        /// Chooses where the info box sits relative to the node's label point: (50, -50) by
        /// default, (20, -50) for well pads and production facilities, and (-20, 50) for well
        /// groups, which sit below the node.
        /// </summary>
        private void AddInfoBox(Node NewNode, QFieldDevComponent qfdc)
        {
            int horizontalOffset1 = 50;
            int verticalOffset1 = -50;
            switch (qfdc.ComponentType)
            {
                case ComponentType.WellPad:
                    horizontalOffset1 = 20;
                    break;
                case ComponentType.WellGroup:
                    horizontalOffset1 = -20;
                    verticalOffset1 = 50;
                    break;
                case ComponentType.ProductionFaclities:
                    horizontalOffset1 = 20;
                    break;
                default:
                    break;
            }
            AddInfoBox(NewNode, qfdc, new Size(horizontalOffset1, verticalOffset1));
        }

        /// <summary>
        /// Add an info box to the node
        /// </summary>
        /// <param name="NewNode"></param>
        /// <param name="qfdc"></param>
        /// <param name="Offset"></param>
        private void AddInfoBox(Node NewNode, QFieldDevComponent qfdc, Size Offset)
		{
			// Nodes without a "Label" connection point get no info box, and the component's status
			// and values are not refreshed here.
			ConnectionPoint labelConnectionPoint = NewNode.GetConnectionPoint("Label");
			if (labelConnectionPoint != null)
			{
				// Add new NodeInfoBox
				NodeInfoBox infoBox = NewNode.AddInfoBox(labelConnectionPoint);
				// Status and values are filled in before the box is made visible.
				infoBox.Offset = Offset;
				RefreshComponentStatus(qfdc, NewNode);

				// Setup Value connections
				RefreshComponentInfoBox(qfdc);

				infoBox.Visible = true;
			}
		}

		/// <summary>
		/// Subsequent to adding the component to the schematic modify the component
		/// with the options selected for the new node.
		/// </summary>
		/// <param name="qfdc">New component to be updated.</param>
		private void ModifyNewComponent(QFieldDevComponent qfdc)
		{
			// Each branch casts to the concrete class and copies the option choices from the
			// toolbar menus; types not listed here are left unchanged.
			switch (qfdc.ComponentType)
			{
				case ComponentType.Topside:
					ModifyNewTopside(qfdc);
					break;
				case ComponentType.Jacket:
					ModifyNewJacket(qfdc);
					break;
				case ComponentType.GBS:
					ModifyNewGBS(qfdc);
					break;
				case ComponentType.SparBuoy:
					ModifyNewSparBuoy(qfdc);
					break;
				case ComponentType.TLP:
					ModifyNewTLP(qfdc);
					break;
				case ComponentType.OffshoreLoading:
					ModifyNewOffshoreLoading(qfdc);
					break;
				case ComponentType.ProductionFaclities:
					ModifyNewProductionFacility(qfdc);
					break;
				case ComponentType.Terminal:
					ModifyNewTerminal(qfdc);
					break;
				case ComponentType.LngRegasOnshore:
					ModifyNewLNGRegasOnshore(qfdc);
					break;
				case ComponentType.LNGLiquefactionOnshore:
					ModifyNewLngLiquefactionOnshore(qfdc);
					break;
			}
		}

		private void ModifyNewTopside(QFieldDevComponent qfdc)
		{
			// Each topside function flag mirrors the checked state of its matching menu item when
			// the node is dropped.
			Topside topside = qfdc as Topside;
			if (topside != null)
			{
				topside.FunctionCompression = mnuTX_Compression.Checked;
				topside.FunctionDrilling    = mnuTX_Drilling.Checked;
				topside.FunctionProduction  = mnuTX_Production.Checked;
				topside.FunctionQuarters    = mnuTX_Quarters.Checked;
				topside.FunctionWellhead    = mnuTX_Wellhead.Checked;
			}
		}

		private void ModifyNewJacket(QFieldDevComponent qfdc)
		{
			// The jacket subtype comes from the current toolbar selection.
			Jacket jacket = qfdc as Jacket;
			if (jacket != null)
			{
				jacket.SpecificJacketType = SelectedJacketType();
			}
		}

		private void ModifyNewGBS(QFieldDevComponent qfdc)
		{
			// The GBS subtype comes from the current toolbar selection.
			GBS gbs = qfdc as GBS;
			if (gbs != null)
			{
				gbs.SpecificGBSType = SelectedGbsType();
			}
		}

		private void ModifyNewSparBuoy(QFieldDevComponent qfdc)
		{
			// The spar buoy subtype comes from the current toolbar selection.
			Domain.Component.SparBuoy spar = qfdc as Domain.Component.SparBuoy;
			if (spar != null)
			{
				spar.SpecificType = SelectedSparType();
			}
		}

		private void ModifyNewTLP(QFieldDevComponent qfdc)
		{
			// The TLP subtype comes from the current toolbar selection.
			Domain.Component.TLP tlp = qfdc as Domain.Component.TLP;
			if (tlp != null)
			{
				tlp.SpecificType = SelectedTlpType();
			}
		}

		private void ModifyNewOffshoreLoading(QFieldDevComponent qfdc)
		{
			// The offshore loading subtype comes from the current toolbar selection.
			OffshoreLoading offshoreLoading = qfdc as OffshoreLoading;
			if (offshoreLoading != null)
			{
				offshoreLoading.SpecificType = SelectedOffshoreLoadingType();
			}
		}

		private void ModifyNewTerminal(QFieldDevComponent qfdc)
		{
			// The terminal subtype comes from the current toolbar selection.
			Terminal terminal = qfdc as Terminal;
			if (terminal != null)
			{
				terminal.SpecificType = SelectedTerminalType();
			}
		}

		private void ModifyNewProductionFacility(QFieldDevComponent qfdc)
		{
			// Manifold, processing and compression flags follow the checked state of the
			// production facility menu items.
			Domain.Component.ProductionFacility prodcutionFacility = qfdc as Domain.Component.ProductionFacility;
			if (prodcutionFacility != null)
			{
				prodcutionFacility.FunctionManifold = mnuPF_Manifold.Checked;
				prodcutionFacility.FunctionProduction = mnuPF_Processing.Checked;
				prodcutionFacility.FunctionCompression = mnuPF_Compression.Checked;
			}
		}

		private void ModifyNewLNGRegasOnshore(QFieldDevComponent qfdc)
		{
			LngRegasOnshore lngRegasOnshore = qfdc as LngRegasOnshore;
			if (lngRegasOnshore != null)
			{
				// The specific type is fixed for this class; only the two function flags come from
				// the menus.
				lngRegasOnshore.SpecificType = SpecificType.LngRegasOnshore;
				lngRegasOnshore.FunctionLngProcessing = mnuLngRtfLngProcessing.Checked;
				lngRegasOnshore.FunctionMarineInfrastructure = mnuLngRtfMarineInfrastructure.Checked;
			}
		}

		private void ModifyNewLngLiquefactionOnshore(QFieldDevComponent qfdc)
		{
			LngLiquefactionOnshore lngLiquefactionOnshore = qfdc as LngLiquefactionOnshore;
			if (lngLiquefactionOnshore != null)
			{
				// The specific type is fixed for this class; only the processing and marine
				// infrastructure flags come from the menus.
				lngLiquefactionOnshore.SpecificType = SpecificType.LNGLiquefaction;
				lngLiquefactionOnshore.FunctionProcessing = mnuLngLiqProcessing.Checked;
				lngLiquefactionOnshore.FunctionMarineInfrastructure = mnuLngLiqMarineInfrastructure.Checked;
			}
		}

		private void schMain_NodeDoubleClick(object sender, NodeDoubleClickEventArgs e)
		{
			// The node Tag holds the component set when the node was added; any other Tag yields
			// null here.
			QFieldDevComponent qfdc = e.NodeSelected.Tag as QFieldDevComponent;
			EditComponent(qfdc);
		}

		/// <summary>
		/// Handles <see cref="Schematic.AddLinkFinished"/> to add their new relationship to the project.
		/// </summary>
		private void schMain_AddLinkFinished(object sender, AddLinkFinishedEventArgs e)
		{
			// Records a new schematic link in the project according to the pair of component types
			// it joins. Both endpoint Tags are cast straight to components. When CreateLink
			// reports failure, an ApplicationException is thrown and the cursor, link refresh and
			// status text that follow are skipped.
			tbnLink.Pushed = false; // un-press pressed toolbar button

			LinkConnection link = e.Link;
			if (link != null)
			{
				Cursor.Current = Cursors.WaitCursor;

				QFieldDevComponent startComponent = (QFieldDevComponent)link.StartNode.Tag;
				QFieldDevComponent endComponent   = (QFieldDevComponent)link.EndNode.Tag;

				// Offshore loading links are recorded in the project and carry an
				// OffshoreLinkContent tag.
				if (QFieldDevProject.IsOffshoreLoadingLink(startComponent.ComponentType, endComponent.ComponentType))
				{
					if (!_qproject.CreateLink(startComponent, endComponent))
						throw new ApplicationException("Cannot create offshore loading link in project");

					OffshoreLinkContent tag = new OffshoreLinkContent();

					link.Tag = tag;

					startComponent.ApplyChanges();
				}
				else if (QFieldDevProject.IsPipelineOffshoreLink(startComponent.ComponentType, endComponent.ComponentType))
				{
					// Offshore pipeline links only receive a content tag here; CreateLink is not
					// called and neither component has ApplyChanges called.
					OffshoreLinkContent tag = new OffshoreLinkContent();

					link.Tag = tag;
				}
				else if(QFieldDevProject.IsPipelineOnshoreLink(startComponent.ComponentType, endComponent.ComponentType))
				{
					// Onshore pipeline links get an OnshoreLinkContent tag. When one end is a
					// SourceOnshore component whose Type property is 2, that end is treated as
					// offshore and the pipeline dialog opens modally to fill in the tag before it
					// is attached.
					OnshoreLinkContent tag = new OnshoreLinkContent();

					#region Store Marine Landfall in Link Class
					if(startComponent.ComponentType == ComponentType.SourceOnshore || endComponent.ComponentType == ComponentType.SourceOnshore)
					{
						IQTechnicalEngine landfall;

						if(startComponent.ComponentType == ComponentType.SourceOnshore)
						{
							landfall = startComponent as IQTechnicalEngine;
						}
						else
						{
							landfall = endComponent as IQTechnicalEngine;
						}

						bool offshore = false;
						if (landfall.Properties["Type"].ToInt() == 2)
						{
							offshore = true;
						}

						if (offshore == true)
						{
							using (Form fDlg = new frmPipelineOnshore(this, startComponent, endComponent, tag, _qproject, true, true))
							{
								fDlg.ShowDialog(this);
							}
						}
					}
					#endregion
					link.Tag = tag;
				}
				else if (QFieldDevProject.IsWellpadLink(startComponent.ComponentType, endComponent.ComponentType))
				{
					// Wellpad, subsea, drilling and bridge links get a line style first, then are
					// recorded in the project, and the start component applies its changes.
					SetWellpadLinkStyle(link);

					if (!_qproject.CreateLink(startComponent, endComponent))
						throw new ApplicationException("Cannot create wellpad link in project");

					startComponent.ApplyChanges();
				}
				else if (QFieldDevProject.IsSubseaLink(startComponent.ComponentType, endComponent.ComponentType))
				{
					SetSubseaLinkStyle(link);

					if (!_qproject.CreateLink(startComponent, endComponent))
						throw new ApplicationException("Cannot create subsea link in project");

					startComponent.ApplyChanges();
				}
				else if (QFieldDevProject.IsOffshoreDrillingLink(startComponent.ComponentType, endComponent.ComponentType))
				{
					SetDrillingLinkStyle(link);
					
					if (!_qproject.CreateLink(startComponent, endComponent))
						throw new ApplicationException("Cannot create offshore drilling link in project");
					
					startComponent.ApplyChanges();
				}
				else if(QFieldDevProject.IsBridgeLinkLink(startComponent.ComponentType, endComponent.ComponentType))
				{
					SetBridgeLinkLinkStyle(link);

					// When the drag starts on the bridge link, the two arguments are swapped so
					// the bridge link is always passed second to CreateLink.
					if (startComponent.ComponentType == ComponentType.BridgeLink)
					{
						if (!_qproject.CreateLink(endComponent, startComponent))
						{
							throw new ApplicationException("Cannot create link to a bridge link in project");
						}
					}
					else
					{
						if (!_qproject.CreateLink(startComponent, endComponent))
						{
							throw new ApplicationException("Cannot create link to a bridge link in project");
						}
					}

					startComponent.ApplyChanges();
				}
				else if (QFieldDevProject.IsOnshoreDrillingLink(startComponent.ComponentType, endComponent.ComponentType))
				{
					SetDrillingLinkStyle(link);

					if (!_qproject.CreateLink(startComponent, endComponent))
						throw new ApplicationException("Cannot create onshore drilling link in project");

					startComponent.ApplyChanges();
				}
				else
				{
					// Any pairing not matched above is recorded as a plain link between start and
					// end.
					if (!_qproject.CreateLink(startComponent, endComponent))
						throw new ApplicationException("Cannot create link in project");

					startComponent.ApplyChanges();
				}
				// The link display and the project messages are refreshed once the project holds
				// the new relationship.
				RefreshLink(e.Link);
				RefreshAllMessages();

				Cursor.Current = Cursors.Default;
			}
			qsbrMain.Text = "Ready";
		}
    }
}
