using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Presentation.CustomControl;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Component.Licensing;
using RalnoTo.Questor.Licensing;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The main Schematic form.
    /// </summary>
	internal partial class frmSchematic : QuestorForm
	{
        /// <summary>
        /// Replaces a power cable in the content of the link and refreshes the link.
        /// </summary>
		private void SetPowerCableOffshoreTag(PowerCableOffshore powerCableToReplace, PowerCableOffshore newPowerCable, LinkConnection lnk)
		{
			OffshoreLinkContent content = lnk.Tag as OffshoreLinkContent;
			if (content != null && content.PowerCable.Contains(powerCableToReplace))
			{
				// The replacement is appended, so it ends up last in the list rather than at the
				// old one's place. Nothing changes, and the link is not refreshed, when the tag is
				// not offshore content or does not hold the old cable.
				content.PowerCable.Remove(powerCableToReplace);
				content.PowerCable.Add(newPowerCable);
				RefreshLink(lnk);
			}
		}

        /// <summary>
        /// Replaces an onshore pipeline in the content of the link and refreshes the link.
        /// </summary>
		private void SetPipelineOnshoreTag(PipelineOnshore pipelineToReplace, PipelineOnshore newPipeline, LinkConnection lnk)
		{
			OnshoreLinkContent content = lnk.Tag as OnshoreLinkContent;
			if (content != null && content.Pipeline.Contains(pipelineToReplace))
			{
				// As with power cables, the new pipeline goes to the end of the list. The link is
				// only refreshed when a replacement happened.
				content.Pipeline.Remove(pipelineToReplace);
				content.Pipeline.Add(newPipeline);
				RefreshLink(lnk);
			}
		}

        /// <summary>
        /// Releases all buttons of the offshore schematic toolbar.
        /// </summary>
		private void ResetSchematicOffshoreToolbarButtons()
		{
			foreach (object button in tbrSchematicOffshore.Buttons)
			{
				((ToolBarButton)button).Pushed = false;
			}
		}

        /// <summary>
        /// Releases all buttons of the onshore schematic toolbar.
        /// </summary>
		private void ResetSchematicOnshoreToolbarButtons()
		{
			foreach (object button in tbrSchematicOnshore.Buttons)
			{
				((ToolBarButton)button).Pushed = false;
			}
		}

        /// <summary>
        /// Releases all buttons of the LNG regas onshore schematic toolbar.
        /// </summary>
		private void ResetSchematicLNGRegasOnshoreToolbarButtons()
		{
			foreach (object button in tbrSchematicLNGRegasOnshore.Buttons)
			{
				((ToolBarButton)button).Pushed = false;
			}
		}

        /// <summary>
        /// Releases all buttons of the LNG liquefaction onshore schematic toolbar.
        /// </summary>
		private void ResetSchematicLngLiquefactionOnshoreToolbarButtons()
		{
			foreach (object button in tbrSchematicLngLiquefactionOnshore.Buttons)
			{
				((ToolBarButton)button).Pushed = false;
			}
		}

        /// <summary>
        /// Releases all buttons of the common schematic toolbar except the hide labels button.
        /// </summary>
		private void ResetSchematicCommonToolbarButtons()
		{
			foreach (ToolBarButton button in tbrSchematicCommon.Buttons)
			{
				// The hide-labels button is a toggle whose state must survive a reset of the other
				// tools.
				if (button != tbnHideLabels)
				{
					button.Pushed = false;
				}
			}
		}

        /// <summary>
        /// Applies user input changes and refreshes the cost sheet.
        /// </summary>
		private void UserInput_UpdateCosts(QFieldDevComponent qfdc)
		{
			// Changes are applied before the sheet is reset, so the sheet is built from the
			// updated component.
			qfdc.ApplyChanges();
			qCostSheet1.Reset(qfdc, "", true);
			RefreshAllMessages();
		}

        /// <summary>
        /// Recalculates decommissioning, applies user input changes and refreshes the decommissioning cost sheet.
        /// </summary>
		private void UserInput_UpdateDecommCosts(QFieldDevComponent qfdc)
		{
			(qfdc as IQDecommTechnicalEngine).Calculate();
			(qfdc as IQDecommCostEngine).Calculate();
			// Changes are applied before the decommissioning sheet is reset, so the sheet shows
			// the applied values.
			qfdc.ApplyChanges();
			qCostSheet1.ResetDecomm(qfdc, "", true);
			RefreshAllMessages();
		}

        // Handers

        /// <summary>
        /// Menu item click event handler. Calls <see cref="LaunchUnitEditor">LaunchUnitEditor</see>.
        /// </summary>
		private void mnuToolsUnitEditor_Click(object sender, EventArgs e)
		{
			LaunchUnitEditor();
		}

        /// <summary>
        /// Menu item click event handler. Calls <see cref="LaunchDatabaseEditor">LaunchDatabaseEditor</see>.
        /// </summary>
		private void mnuToolsCostDatabseEditor_Click(object sender, EventArgs e)
		{
			LaunchDatabaseEditor();
		}

        /// <summary>
        /// Checks whether supporting executables exist.
        /// </summary>
		private void mnuTools_DropDownOpening(object sender, EventArgs e)
		{
			// This runs each time the menu opens, so a tool added to or removed from the
			// application folder while the program runs is reflected the next time.
			mnuToolsUnitEditor.Visible = FileExistsInExeFolder(_EXE_UNIT_EDITOR);
			mnuToolsCostDatabseEditor.Visible = FileExistsInExeFolder(_EXE_DATABASE_EDITOR);
			mnuToolsProjectEditor.Visible = FileExistsInExeFolder(_EXE_PROJECT_EDITOR);
			mnuToolsProjectViewer.Visible = FileExistsInExeFolder(_EXE_PROJECT_VIEWER);
		}

        /// <summary>
        /// Queries file existence in the application folder.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <returns><c>true</c> if file exists; otherwise, <c>false</c>.</returns>
		private bool FileExistsInExeFolder(string FileName)
		{
			string FullFileName = AppLauncher.FullyQualifiedToolFileName(FileName);
			// The name is resolved by AppLauncher, so this checks the same path the launchers use.
			return System.IO.File.Exists(FullFileName);
		}

        /// <summary>
        /// Menu item click event handler. Opens the form for opening hidden node options.
        /// </summary>
		private void mnuOptionsGhostOptions_Click(object sender, EventArgs e)
		{
			frmGhostOptions fgo = new frmGhostOptions();
			fgo.ShowForm();
		}

        /// <summary>
        /// Menu item click event handler. Opens Offshere form for decommisioning options.
        /// </summary>
        private void mnuOptionsDecommOffshore_Click(object sender, EventArgs e)
        {
            // Without an open project there is nothing to configure, so no options form opens. The
            // same applies to the other decommissioning handlers.
            if (_qproject == null)
            {
                return;
            }
            frmDecomOptions fco = new frmDecomOptions(_qproject);
            fco.ShowOffshore(this);
        }

        /// <summary>
        /// Menu item click event handler. Opens Onshore form for decommisioning options.
        /// </summary>
        private void mnuOptionsDecommOnshore_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
            {
                return;
            }
            frmDecomOptions fco = new frmDecomOptions(_qproject);
            fco.ShowOnshore(this);
        }

        /// <summary>
        /// Menu item click event handler. Opens LNG REGAS form for decommisioning options.
        /// </summary>
        private void mnuOptionsDecommLngRegas_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
            {
                return;
            }
            frmDecomOptions fco = new frmDecomOptions(_qproject);
            fco.ShowLngRegas(this);
        }

        /// <summary>
        /// Menu item click event handler. Opens LNG LIQUEFACTION form for decommisioning options.
        /// </summary>
        private void mnuOptionsDecommLngLiquefaction_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
            {
                return;
            }
            frmDecomOptions fco = new frmDecomOptions(_qproject);
            fco.ShowLngLiquefaction(this);
        }

        /// <summary>
        /// Builds UI representation of the underlying data model.
        /// </summary>
        private void DrawProject()
        {
            // Links are created after all blocks, since each link joins two nodes that must
            // already be on the diagram.
            CreateGUIBlocks();
            CreateOnshoreGUIBlocks();
            CreateLNGGUIBlocks();
            CreatePipelineLinks();
            CreateSubseaLinks();
            CreateOnshoreDrillingLinks();
            CreateBridgeLinkLinks();
        }

        /// <summary>
        /// Scrolls diagram into a view portion.
        /// </summary>
        /// <param name="topleft"></param>
		private void SetVisibleAreaTopLeft(string topleft)
		{
			// Format of string is {X=0,Y=-50}
			int x = 0;
			int y = -50;

			Point p;

			// If the text has no "{X=" the view goes to (0, -50). If it has no "Y=", y stays -50.
			// A part that is not an integer makes int.Parse throw FormatException. The invariant
			// culture fixes which minus sign is accepted.
			if (topleft.IndexOf("{X=") > -1)
			{
				topleft = topleft.Replace("{X=", "");
				int comma1 = topleft.IndexOf(",");

				x = int.Parse(topleft.Substring(0, comma1),
					CultureInfo.InvariantCulture);

				if (topleft.IndexOf("Y=") > -1)
				{
					topleft = topleft.Replace("Y=", "");
					topleft = topleft.Replace("}", "");
					// Worked example: "{X=120,Y=-40}" loses "{X=" to become "120,Y=-40}", so
					// comma1 is 3 and x is 120. Removing "Y=" and "}" gives "120,-40", and the
					// substring from index 4 with length 7 - 3 - 1 = 3 is "-40". comma1 is still
					// valid because both removals happen after the comma.
					y = int.Parse(topleft.Substring(comma1 + 1, topleft.Length - comma1 - 1),
						CultureInfo.InvariantCulture);
				}
			}

			p = new Point(x, y);

			schMain.SetVisibleAreaTopLeft(p);
			schMain.Refresh();
		}

        /// <summary>
        /// Menu item click event handler. Calls <see cref="EditComponent(QFieldDevComponent)">EditComponent</see>.
        /// </summary>
		private void NodeContextMenu_Edit_Click(object sender, EventArgs e)
		{
			if (schMain.SelectedNodes.Count > 0)
			{
				// Only the first selected node is edited, even when several are selected. The
				// direct cast requires its Tag to be a QFieldDevComponent.
				QFieldDevComponent qfdc = (QFieldDevComponent)schMain.SelectedNodes.GetByIndex(0).Tag;
				EditComponent(qfdc);
			}
		}
        /// <summary>
        /// Menu item click event handler. Calls <see cref="ShowCostDecommSheet">ShowCostDecommSheet</see>.
        /// </summary>
		private void NodeContextMenu_EditDecomm_Click(object sender, EventArgs e)
		{
			if (schMain.SelectedNodes.Count > 0)
			{
				QFieldDevComponent qfdc = (QFieldDevComponent)schMain.SelectedNodes.GetByIndex(0).Tag;
				ShowCostDecommSheet(qfdc);
			}
		}
        /// <summary>
        /// Menu item click event handler. Calls <see cref="EditComponent(QFieldDevComponent)">EditComponent</see>.
        /// </summary>
		private void TListContextMenu_Edit_Click(object sender, EventArgs e)
		{
			if (treelstCostSummary.Selection.Count > 0)
			{
				QFieldDevComponent qfdc = (QFieldDevComponent)treelstCostSummary.Selection[0].Tag;
				EditComponent(qfdc);
			}
		}
        /// <summary>
        /// Menu item click event handler. Calls <see cref="ShowCostDecommSheet">ShowCostDecommSheet</see>.
        /// </summary>
		private void TListContextMenu_EditDecomm_Click(object sender, EventArgs e)
		{
			if (treelstCostSummary.Selection.Count > 0)
			{
				QFieldDevComponent qfdc = (QFieldDevComponent)treelstCostSummary.Selection[0].Tag;
				ShowCostDecommSheet(qfdc);
			}
		}

        /// <summary>
        /// Menu item click event handler. Calls <see cref="RenameComponent">RenameComponent</see>.
        /// </summary>
		private void NodeContextMenu_Rename_Click(object sender, EventArgs e)
		{
			// Renaming needs exactly one selected node. A Tag that is not a component is ignored
			// here, unlike in the edit handlers.
			if (schMain.SelectedNodes.Count == 1)
			{
				QFieldDevComponent qfdc = schMain.SelectedNodes.GetByIndex(0).Tag as QFieldDevComponent;
				if (qfdc != null)
				{
					RenameComponent("Rename component", qfdc);
					schMain.Refresh();
				}
			}
		}
        /// <summary>
        /// Menu Item click event handler. Toggles ghost visibility of the node.
        /// </summary>
		private void NodeContextMenu_GhostCapex_Click(object sender, EventArgs e)
		{
			if (schMain.SelectedNodes.Count > 0)
			{
				QFieldDevComponent qfdc = (QFieldDevComponent)schMain.SelectedNodes.GetByIndex(0).Tag;

				// Ghosting the capex takes the component out of the cost summary and clears its
				// Tag. Unghosting adds it back and, for cost engines, pushes its calculated values
				// into the new row. Either way the total is recomputed afterwards.
				qfdc.GhostedCapex = !qfdc.GhostedCapex;
				if (qfdc.GhostedCapex)
				{
					RemoveFromTreeList(qfdc);
					qfdc.Tag = null;
				}
				else
				{
					AddToTreeList(qfdc);
					if (qfdc is IQCostEngine)
					{
						Component_Calculated(qfdc);
					}
				}

				UpdateTotal();
				RefreshNodeImage(qfdc);
			}
		}
        /// <summary>
        /// Menu Item click event handler. Toggles ghost visibility of the node.
        /// </summary>
		private void NodeContextMenu_GhostOpex_Click(object sender, EventArgs e)
		{
			if (schMain.SelectedNodes.Count > 0)
			{
				QFieldDevComponent qfdc = (QFieldDevComponent)schMain.SelectedNodes.GetByIndex(0).Tag;

				// Unlike capex ghosting, this only changes the node image. The tree list and the
				// total are left as they are.
				qfdc.GhostedOpex = !qfdc.GhostedOpex;
				RefreshNodeImage(qfdc);
			}
		}
        /// <summary>
        /// Menu Item click event handler. Toggles ghost visibility of the node.
        /// </summary>
		private void NodeContextMenu_GhostDecomm_Click(object sender, EventArgs e)
		{
			if (schMain.SelectedNodes.Count > 0)
			{
				QFieldDevComponent qfdc = (QFieldDevComponent)schMain.SelectedNodes.GetByIndex(0).Tag;

				// As with opex, only the node image changes. The decommissioning figures shown
				// elsewhere are not refreshed here.
				qfdc.GhostedDecomm = !qfdc.GhostedDecomm;
				RefreshNodeImage(qfdc);
			}
		}

        /// <summary>
        /// Menu Item click event handler. Performs tasks associated with undocking routines of the selected node.
        /// </summary>
		private void NodeContextMenu_Undock_Click(object sender, EventArgs e)
		{
			MenuItem mnuitm = (MenuItem)sender;
			// The clicked item's position, less _IndexOfFirstUndockMenuItem, is used as the
			// position in _UndockList. The undock items must therefore be contiguous in the menu
			// and in the same order as the list.
			DockConnection dc = (DockConnection)_UndockList.GetByIndex(mnuitm.Index - _IndexOfFirstUndockMenuItem);
			QFieldDevComponent start = (QFieldDevComponent)(dc.StartNode.Tag);
			QFieldDevComponent end = (QFieldDevComponent)(dc.EndNode.Tag);
			if (start.ComponentType == ComponentType.DP)
			{
				// The model link is removed before the diagram connection. The project is then
				// recalculated, because the results depend on the links.
				_qproject.RemoveLink(start, end);
			}
			else
			{
				_qproject.RemoveLink(start, end);
			}
			schMain.DeleteConnection(dc.ID);
			_qproject.CalculateAll();
			RefreshAllMessages();
		}

        /// <summary>
        /// Menu Item click event handler. Toggles info box visibility of the <see cref="Node">Node</see>.
        /// </summary>
		private void NodeContextMenu_InfoBox_Click(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			// This acts on the node the menu was opened on, not on the selection. The check mark
			// only flips when that node has an info box, so it stays in step with the box.
			if (_NodeContext.InfoBox != null)
			{
				item.Checked = !item.Checked;
				((InfoBox)_NodeContext.InfoBox).Visible = item.Checked;
				schMain.Refresh();
			}
		}
        /// <summary>
        /// Menu Item click event handler. Toggles the use of alternative node image of the <see cref="Node">Node</see>.
        /// </summary>
		private void NodeContextMenu_Rotated_Click(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			QFieldDevComponent qfdc = _NodeContext.Tag as QFieldDevComponent;
			IUiAlternativeImage iuai = qfdc as IUiAlternativeImage;
			// Components without an alternative image leave the check mark unchanged.
			if (iuai != null)
			{
				item.Checked = !item.Checked;
				iuai.IsAlternative = item.Checked;
				RefreshNodeImage(qfdc);
			}
		}
        /// <summary>
        /// Menu Item click event handler. Calls <see cref="SetNodeInfoBoxVisibility">SetNodeInfoBoxVisibility</see>.
        /// </summary>
		private void NodeContextMenu_ShowAllInfoBox_Click(object sender, EventArgs e)
		{
			SetNodeInfoBoxVisibility(schMain.SelectedNodes, true);
		}
        /// <summary>
        /// Menu Item click event handler. Calls <see cref="SetNodeInfoBoxVisibility">SetNodeInfoBoxVisibility</see>.
        /// </summary>
		private void NodeContextMenu_HideAllInfoBox_Click(object sender, EventArgs e)
		{
			SetNodeInfoBoxVisibility(schMain.SelectedNodes, false);
		}
        /// <summary>
        /// Sets the info box visibility of the nodes.
        /// </summary>
        /// <remarks>
        /// This is called when <b>Show Info Box</b> or <b>Hide Info Box</b> is clicked. 
        /// </remarks>
		private void SetNodeInfoBoxVisibility(NodeList nodes, bool infoboxVisible)
		{
			foreach (Node node in nodes)
			{
				if (node.InfoBox != null)
				{
					((InfoBox)node.InfoBox).Visible = infoboxVisible;
				}
			}
			schMain.Refresh();
		}
        /// <summary>
        /// Calls <see cref="Schematic.Schematic.DuplicateNodes(NodeList)">DuplicateNodes</see> 
        /// with selected nodes.
        /// </summary>
		private void NodeContextMenu_Duplicate_Click(object sender, EventArgs e)
		{
			if (schMain.SelectedNodes.Count > 0)
			{
				schMain.DuplicateNodes(schMain.SelectedNodes);
				// Duplication is finished by the next left click on the diagram. The status bar
				// tells the user this.
				qsbrMain.Text = "Position duplicates and click left mouse button.";
			}
		}
        /// <summary>
        /// Calls <see cref="DeleteNodes(NodeList)">DeleteNodes</see> with selected nodes.
        /// </summary>
		private void NodeContextMenu_Delete_Click(object sender, EventArgs e)
		{
			// The totals, decommissioning options and report options are refreshed only when
			// DeleteNodes reports that something was deleted. The tree list scrolls back to the
			// top because its rows may have gone.
			if (DeleteNodes(schMain.SelectedNodes))
			{
				UpdateTotal();
				treelstCostSummary.TopVisibleNodeIndex = 0;
				UpdateDecommOptions();
				UpdateReportDecommOptions();
				UpdateReportCostOptions();
			}
		}

        /// <summary>
        /// Menu item click event handler. Deletes the linking component chosen in the menu after confirmation.
        /// </summary>
		private void LinkContextMenu_DeleteLinkingComponent_Click(object sender, EventArgs e)
		{
			LinkConnection link = schMain.SelectedLink;
			if (link != null)
			{
				Cursor.Current = Cursors.WaitCursor;

				QFieldDevComponent startQfdc = (QFieldDevComponent)(link.StartNode.Tag);
				QFieldDevComponent endQfdc = (QFieldDevComponent)(link.EndNode.Tag);

				if (QFieldDevProject.IsPipelineOffshoreLink(startQfdc.ComponentType, endQfdc.ComponentType))
				{
					// On an offshore link the chosen item is looked up as a pipeline first. Only
					// if no pipeline matches is it looked up as a power cable.
					Pipeline pipeline = GetPipelineFromMenuItem((MenuItem)sender, link);
					if (pipeline != null)
					{
						if (MessageBox.Show(this, "Are you sure you want to delete the pipeline '" + pipeline.Alias + "'?", "Delete confirmation",
							MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							// The wait cursor is set again because showing the message box returns
							// the cursor to normal.
							Cursor.Current = Cursors.WaitCursor;

							// The endpoints are captured before RemoveComponent, so ApplyChanges
							// below does not rely on the pipeline's state after removal.
							QFieldDevComponent startComponent = pipeline.InBoundComponent;
							QFieldDevComponent endComponent = pipeline.OutBoundComponent;

							_qproject.RemoveComponent(pipeline);

							RemoveFromTreeList(pipeline);

							((OffshoreLinkContent)link.Tag).Pipeline.Remove(pipeline);

							startComponent.ApplyChanges();
							endComponent.ApplyChanges();

							RefreshAllMessages();

							Cursor.Current = Cursors.Default;
						}
					}
					else
					{
						PowerCableOffshore cable = GetPowerCableFromMenuItem((MenuItem)sender, link);
						if (cable != null && MessageBox.Show(this, "Are you sure you want to delete the power cable '" + cable.Alias + "'?", "Delete confirmation",
							MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							Cursor.Current = Cursors.WaitCursor;

							// This assumes the cable has at least one inbound and one outbound
							// link. Indexing an empty list throws.
							QFieldDevComponent startComponent = cable.InboundLinks[0];
							QFieldDevComponent endComponent = cable.OutboundLinks[0];

							_qproject.RemoveComponent(cable);

							RemoveFromTreeList(cable);

							((OffshoreLinkContent)link.Tag).PowerCable.Remove(cable);

							startComponent.ApplyChanges();
							endComponent.ApplyChanges();

							RefreshAllMessages();

							Cursor.Current = Cursors.Default;
						}
					}
				}
				else if(QFieldDevProject.IsPipelineOnshoreLink(startQfdc.ComponentType, endQfdc.ComponentType))
				{
					PipelineOnshore pipeline = GetPipelineOnshoreFromMenuItem((MenuItem)sender, link);
					if (MessageBox.Show(this, "Are you sure you want to delete the pipeline '" + pipeline.Alias + "'?", "Delete confirmation",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						Cursor.Current = Cursors.WaitCursor;

						QFieldDevComponent startComponent = pipeline.InBoundComponent;
						QFieldDevComponent endComponent = pipeline.OutBoundComponent;

						_qproject.RemoveComponent(pipeline);

						RemoveFromTreeList(pipeline);

						((OnshoreLinkContent)link.Tag).Pipeline.Remove(pipeline);

						startComponent.ApplyChanges();
						endComponent.ApplyChanges();

						RefreshAllMessages();

						Cursor.Current = Cursors.Default;
					}
				}
			}
			// The link is redrawn whether the delete was confirmed or declined.
			RefreshLink(link);
		}

        /// <summary>
        /// Menu item click event handler. Calls <see cref="EditLinkingComponent">EditLinkingComponent</see>
        /// with <c>decommissioning</c> parameter set to <b>false</b>.
        /// </summary>
		private void LinkContextMenu_EditLinkingComponent_Click(object sender, EventArgs e)
		{
			EditLinkingComponent(sender, false);
		}
        /// <summary>
        /// Menu item click event handler. Calls <see cref="EditLinkingComponent">EditLinkingComponent</see>
        /// with <c>decommissioning</c> parameter set to <b>true</b>.
        /// </summary>
		private void LinkContextMenu_EditDecommLinkingComponent_Click(object sender, EventArgs e)
		{
			EditLinkingComponent(sender, true);
		}
        /// <summary>
        /// Edits the linking component.
        /// </summary>
        /// <param name="sender">The object wich sent the click event.</param>
        /// <param name="decommissioning">If set to <c>true</c> the component will be edited in decommissioning mode;
        /// otherwise, the component will be edited in regular mode.</param>
		private void EditLinkingComponent(object sender, bool decommissioning)
		{
			LinkConnection link = schMain.SelectedLink;
			if (link != null)
			{
				Cursor.Current = Cursors.WaitCursor;

				QFieldDevComponent startQfdc;
				QFieldDevComponent endQfdc;
				startQfdc = (QFieldDevComponent)(link.StartNode.Tag);
				endQfdc = (QFieldDevComponent)(link.EndNode.Tag);

				if (QFieldDevProject.IsPipelineOffshoreLink(startQfdc.ComponentType, endQfdc.ComponentType))
				{
					// The lookup follows the same order as deletion: pipeline first, then power
					// cable.
					Pipeline pipeline = GetPipelineFromMenuItem((MenuItem)sender, link);
					if (pipeline != null)
					{
						EditComponent(pipeline, decommissioning);
					}
					else
					{
						PowerCableOffshore cable = GetPowerCableFromMenuItem((MenuItem)sender, link);
						if (cable != null)
						{
							EditComponent(cable, decommissioning);
						}
					}
				}
				else if (QFieldDevProject.IsPipelineOnshoreLink(startQfdc.ComponentType, endQfdc.ComponentType))
				{
					PipelineOnshore pipeline = GetPipelineOnshoreFromMenuItem((MenuItem)sender, link);
					EditComponent(pipeline, decommissioning);
				}
			}
			RefreshLink(link);
		}

		/// <summary>
		/// A null component, such as an unmatched menu item, is ignored.
		/// </summary>
		private void EditComponent(QFieldDevComponent component, bool decommissioning)
		{
			if (component != null)
			{
				if (decommissioning)
				{
					ShowCostDecommSheet(component);
				}
				else
				{
					ShowCostSheet(component);
				}
			}
		}

		private Pipeline GetPipelineFromMenuItem(MenuItem mnuitm, LinkConnection link)
		{
			Pipeline result = null;
			// The match is on the text of the parent menu item, so that text must be built with
			// CreateMenuItemText. If two components give the same text, the first one wins. If
			// none match, the result is null.
			string menuItemText = ((MenuItem)mnuitm.Parent).Text;
			foreach (Pipeline line in ((OffshoreLinkContent)link.Tag).Pipeline.Components)
			{
				string text = CreateMenuItemText(line);
				if (menuItemText == text)
				{
					result = line;
					break;
				}
			}
			return result;
		}

		private PowerCableOffshore GetPowerCableFromMenuItem(MenuItem mnuitm, LinkConnection link)
		{
			PowerCableOffshore result = null;
			string menuItemText = ((MenuItem)mnuitm.Parent).Text;
			foreach (PowerCableOffshore cable in ((OffshoreLinkContent)link.Tag).PowerCable.Components)
			{
				string text = CreateMenuItemText(cable);
				if (menuItemText == text)
				{
					result = cable;
					break;
				}
			}
			return result;
		}

		private PipelineOnshore GetPipelineOnshoreFromMenuItem(MenuItem mnuitm, LinkConnection link)
		{
			PipelineOnshore result = null;
			string menuItemText = ((MenuItem)mnuitm.Parent).Text;
			foreach (PipelineOnshore line in ((OnshoreLinkContent)link.Tag).Pipeline.Components)
			{
				string text = CreateMenuItemText(line);
				if (menuItemText == text)
				{
					result = line;
					break;
				}
			}
			return result;
		}

        /// <summary>
        /// Menu item click event handler. Add new <see cref="Pipeline">Pipeline</see>.
        /// </summary>
        private void LinkContextMenu_AddPipeline_Click(object sender, EventArgs e)
        {
            LinkConnection link = schMain.SelectedLink;
            if (link != null)
            {
                Cursor.Current = Cursors.WaitCursor;

                QFieldDevComponent startComponent = ((QFieldDevComponent)(link.StartNode.Tag));
                QFieldDevComponent endComponent = ((QFieldDevComponent)(link.EndNode.Tag));

                if (QFieldDevProject.IsPipelineOffshoreLink(startComponent.ComponentType, endComponent.ComponentType))
                {
                    OffshoreLinkContent pipelines = (OffshoreLinkContent)link.Tag;
                    // Whether this opens in add-pipeline or add-power-cable mode is set by the
                    // operation argument. The add-power-cable handler uses the same form.
                    using (Form fp = new frmPipeline(this, startComponent, endComponent, pipelines, _qproject, frmPipeline.AdditionalOperation.AddPipeline))
                    {
                        fp.ShowDialog(this);
                    }
                }
                else if (QFieldDevProject.IsPipelineOnshoreLink(startComponent.ComponentType, endComponent.ComponentType))
                {
                    OnshoreLinkContent pipelinesOnshore = (OnshoreLinkContent)link.Tag;
                    // true opens the onshore form in add mode. Editing all onshore pipelines
                    // passes false.
                    using (Form fp = new frmPipelineOnshore(this, startComponent, endComponent, pipelinesOnshore, _qproject, true))
                    {
                        fp.ShowDialog(this);
                    }
                }

                Cursor.Current = Cursors.Default;
            }
            // Messages are refreshed because a new pipeline can change the project's validation
            // state.
            RefreshLink(link);
            RefreshAllMessages();
        }

        /// <summary>
        /// Menu item click event handler. Add new <see cref="PowerCableOffshore">PowerCableOffshore</see>.
        /// </summary>
        private void LinkContextMenu_AddPowerCable_Click(object sender, EventArgs e)
        {
            LinkConnection link = schMain.SelectedLink;
            if (link != null)
            {
                Cursor.Current = Cursors.WaitCursor;

                QFieldDevComponent startComponent = ((QFieldDevComponent)(link.StartNode.Tag));
                QFieldDevComponent endComponent = ((QFieldDevComponent)(link.EndNode.Tag));

                if (QFieldDevProject.IsPipelineOffshoreLink(startComponent.ComponentType, endComponent.ComponentType))
                {
                    OffshoreLinkContent pipelines = (OffshoreLinkContent)link.Tag;
                    using (Form fp = new frmPipeline(this, startComponent, endComponent, pipelines, _qproject, frmPipeline.AdditionalOperation.AddPowerCable))
                    {
                        fp.ShowDialog(this);
                    }
                }

                Cursor.Current = Cursors.Default;
            }
            RefreshLink(link);
            RefreshAllMessages();
        }

        /// <summary>
        /// Menu item click event handler. Add edit bulk data for all <see cref="Pipeline">Pipelines</see>.
        /// </summary>
        private void LinkContextMenu_EditAllPipelines_Click(object sender, EventArgs e)
        {
            LinkConnection link = schMain.SelectedLink;
            if (link != null)
            {
                QFieldDevComponent startComponent = ((QFieldDevComponent)(link.StartNode.Tag));
                QFieldDevComponent endComponent = ((QFieldDevComponent)(link.EndNode.Tag));
                if (QFieldDevProject.IsPipelineOffshoreLink(startComponent.ComponentType, endComponent.ComponentType))
                {
                    OffshoreLinkContent pipelines = (OffshoreLinkContent)link.Tag;
                    // None opens the form for editing the existing contents without adding
                    // anything.
                    using (Form fp = new frmPipeline(this, startComponent, endComponent, pipelines, _qproject, frmPipeline.AdditionalOperation.None))
                    {
                        fp.ShowDialog(this);
                    }
                }
                else if (QFieldDevProject.IsPipelineOnshoreLink(startComponent.ComponentType, endComponent.ComponentType))
                {
                    OnshoreLinkContent pipelinesOnshore = (OnshoreLinkContent)link.Tag;
                    using (Form fp = new frmPipelineOnshore(this, startComponent, endComponent, pipelinesOnshore, _qproject, false))
                    {
                        fp.ShowDialog(this);
                    }
                }
            }
            RefreshLink(link);
        }

        /// <summary>
        /// Menu item click event handler. Moves the source of the <see cref="LinkConnection">LinkConnection</see>
        /// to its location (hit point).
        /// </summary>
        private void LinkContextMenu_MoveSource_Click(object sender, EventArgs e)
        {
            LinkConnection link = schMain.SelectedLink;
            if (link != null)
            {
                // The source end is moved. The destination handler passes EndConnectionPoint
                // instead.
                schMain.MoveLink(link, link.StartConnectionPoint);
            }
        }
        /// <summary>
        /// Menu item click event handler. Moves the destination of the <see cref="LinkConnection">LinkConnection</see>
        /// to its location (hit point).
        /// </summary>
        private void LinkContextMenu_MoveDestination_Click(object sender, EventArgs e)
        {
            LinkConnection link = schMain.SelectedLink;
            if (link != null)
            {
                schMain.MoveLink(link, link.EndConnectionPoint);
            }
        }

        /// <summary>
        /// Menu item click event handler. Toggles info box visibility of the <see cref="LinkConnection">LinkConnection</see>.
        /// </summary>
        private void LinkContextMenu_InfoBox_Click(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            LinkConnection link = schMain.SelectedLink;
            if (link.InfoBox != null)
            {
                item.Checked = !item.Checked;
                ((InfoBox)link.InfoBox).Visible = item.Checked;
                schMain.Refresh();
            }
        }
        /// <summary>
        /// Menu item click event handler. Calls <see cref="DeleteLink">DeleteLink</see> 
        /// with selected <see cref="LinkConnection">LinkConnection</see>.
        /// </summary>
        private void LinkContextMenu_Delete_Click(object sender, EventArgs e)
        {
            // The total is only recomputed when DeleteLink reports a deletion.
            if (DeleteLink(schMain.SelectedLink))
            {
                UpdateTotal();
            }
        }

        private void mnuToolsNetworkLicenceManagement_Click(object sender, EventArgs e)
        {
            var currentLicence = LicenceEngine.Engine;
            var features = new List<Feature>();

            // Every possible feature is listed. Only those already held are marked and given an
            // expiry, and the rest keep their defaults.
            foreach (var lf in UtilOblatraCommon.GetAllPossibleFeatures())
            {
                var feature = new Feature
                {
                    Type = lf.Type,
                    DisplayName = lf.DisplayName,
                    Name = lf.Name,
                    Version = lf.Version
                };

                if (currentLicence.LicenceAlreadyHeld(lf.Type))
                {
                    feature.LicenceHeld = true;
                    feature.Expiry = currentLicence.GetExpiryInfo(lf.Type);
                }

                features.Add(feature);
            }

            LicenceManager.BorrowManagement(this, features);
        }
    }
}
