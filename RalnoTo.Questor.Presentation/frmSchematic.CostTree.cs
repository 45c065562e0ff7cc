namespace RalnoTo.Questor.Presentation
{
	// System Types
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	// Application Types
	using RalnoTo.Questor.CoreUI;
	using RalnoTo.Questor.Domain.Project;
	using RalnoTo.Questor.Domain.Component;
	using RalnoTo.Questor.Domain.Component.ProjectCosts;

	using FarPoint.Win.Spread;







	using System.Collections.Generic;
	using System.Linq;
	using QValueControls;


	internal partial class frmSchematic : RalnoTo.Questor.CoreUI.QuestorForm
		{
		#region Methods (62) 

		// Public Methods (13) 

			/// <summary>
			/// Adds a component to the cost summary
			/// </summary>
			public DevExpress.XtraTreeList.Nodes.TreeListNode  AddToTreeList(QFieldDevComponent component)
			{
				// Only cost engines whose CAPEX is not ghosted get a node; for anything else null
				// is returned and component.Tag is left unchanged. The two Tag assignments link
				// component and node both ways, and RemoveFromTreeList and
				// UpdateComponentNameInTreeList find the node through component.Tag.
				DevExpress.XtraTreeList.Nodes.TreeListNode node = null;

				// Check if the component should be added to the cost summary
				if (component is IQCostEngine && !component.GhostedCapex) 
				{
					treelstCostSummary.BeginUnboundLoad();
					node = treelstCostSummary.AppendNode(new object[]{component.Alias,string.Empty}, _CostSummaryRootNode);
					component.Tag = node;
					node.Tag = component;
					treelstCostSummary.EndUnboundLoad();
					// The row follows the component's costs each time it is calculated.
					component.Calculated -= Component_Calculated;
					component.Calculated += Component_Calculated;
				}
				
				return node;
			}

			/// <summary>
			/// Removes the cost summary entry for a component
			/// </summary>
			/// <param name="component"></param>
			public void RemoveFromTreeList(QFieldDevComponent component)
			{
				// component.Tag must be null or a TreeListNode; any other value makes this cast
				// throw. A null tag removes nothing.
				DevExpress.XtraTreeList.Nodes.TreeListNode node = (DevExpress.XtraTreeList.Nodes.TreeListNode)component.Tag;

				if (node != null) 
				{
					treelstCostSummary.BeginUnboundLoad();
					treelstCostSummary.Nodes.Remove(node);
					treelstCostSummary.EndUnboundLoad();
				}
			}

			/// <summary>
			/// Updates the component name entry for a component
			/// </summary>
			/// <param name="component"></param>
			public void UpdateComponentNameInTreeList(QFieldDevComponent component)
			{
				// A null component, or one with no tree node, is ignored.
				if (component != null)
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode node = (DevExpress.XtraTreeList.Nodes.TreeListNode)component.Tag;

					if (node != null)
					{
						treelstCostSummary.BeginUpdate();
						node.SetValue(0, component.Alias);
						treelstCostSummary.EndUpdate();
					}
				}
			}

		// Private Methods (49) 

			/// <summary>
			/// Adds up the total
			/// </summary>
			private void UpdateTotal()
			{
				// Add up the cost components
				if (_CostSummaryRootNode != null)
				{
					// Clear the total - use a backing field to do the calculation, otherwise each child node will 
					// invoke a recalculation of the root node total.
					treelstCostSummary.BeginSort();
					double total = 0.0;
					// Iterate first because we are going to change the total
					foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in _CostSummaryRootNode.Nodes)
					{
						// The pre- and post-sanction nodes are left out of this sum; project costs
						// enter the total only through ProjectCost.MCosts below.
						if (node != _PreSanctionCostsNode 
							&& node != _PostSanctionCostsNode)
						{
							string cellValue = node.GetDisplayText(1);
							if (cellValue != "") 
							{
								try
								{
									total += Convert.ToDouble(cellValue);
								}
								catch (Exception)
								{
									// Eat the exception and just don't add the value if it's not a valid number
								}
							}
						}
					}
					
					// Add the project costs to the total
					if (_qproject.ProjectCost.IsEnabled)
					{
						// Calculate runs before MCosts is read, so the total and the subtrees
						// refreshed at the end show the same freshly calculated amounts. When
						// project costs are disabled, nothing is recalculated and nothing is
						// added.
						_qproject.ProjectCost.Calculate();
						total += _qproject.ProjectCost.MCosts;
					} 
					
					 // For example, a total of 1234.5 shows as "1,234.500" where comma is the
					 // group separator.
					 _CostSummaryRootNode.SetValue(1, total.ToString("#,##0.000")); 
					treelstCostSummary.EndSort();
					UpdateCostTreeProjectCosts();
				}
			}

			/// <summary>
			/// The child nodes are rebuilt from scratch on every call, so repeated calls never
			/// duplicate entries. A disabled set leaves its node hidden and empty. Only enabled
			/// items are listed, each tagged with its ProjectCostItem.
			/// </summary>
			private void UpdateProjectCostsSummary(SanctionProjectCosts projectCosts, DevExpress.XtraTreeList.Nodes.TreeListNode projectCostsNode)
			{
				// Clear out old items
				projectCostsNode.Visible = projectCosts.IsEnabled;
				projectCostsNode.Nodes.Clear();

				// If the items are not enabled then move to anext node
				if (!projectCosts.IsEnabled)
				{ 
					return; 
				}
				 
				// Set the total
				projectCostsNode.SetValue(1, projectCosts.ProjectCosts.ToString("#,##0.000"));
				
				// Iterate the selected project costs
				foreach (ProjectCostItem item in projectCosts)
				{
					if (item.Enabled) 
					{ 
						projectCostsNode.TreeList.AppendNode(new object[] {item.Name, item.Cost.ToString("#,##0.000")}, projectCostsNode, item);
					}
				}
			}

			/// <summary>
			/// Updates the project costs entries of the cost summary tree
			/// </summary>
			private void UpdateCostTreeProjectCosts()
			{
				// Update the project costs tree
				UpdateProjectCostsSummary(_qproject.ProjectCost.PreSanctionCosts, _PreSanctionCostsNode);
				UpdateProjectCostsSummary(_qproject.ProjectCost.PostSanctionCosts, _PostSanctionCostsNode);
			}

			/// <summary>
			/// Make the first letter of the first word in the given string capitalised and the rest in lower case
			/// </summary>
			/// <param name="s"></param>
			/// <returns>Propercase string</returns>
			private string ProperCase(string s)
			{

				// Make the string lower case first
				s = s.ToLower();

				// Make the first letter of the first word in the given string capitalised and the rest in lower case
				string strProperCase = s.Substring(0,1).ToUpper() + s.Substring(1, s.Length - 1);

				// Deal with capitalised exceptions
				string projMgmt = "Project management";
				// The replacements run on the already capitalised text, so only occurrences after
				// the first letter change: "ENGINEERING CERTIFICATION" becomes "Engineering
				// certification", then "Engineering Certification". An empty string makes the
				// Substring above throw, as does a null string at ToLower.
				strProperCase = strProperCase.Replace(projMgmt.ToLower(), projMgmt);

				string cert = "Certification";
				strProperCase = strProperCase.Replace(cert.ToLower(), cert);

				return strProperCase;
			}
			
			/// <summary>
			/// Since the new schematic isn't using the node mechanism itself, we'll just use it for tagging
			/// used to update the component status colours when opening a project.
			/// </summary>
			private void RefreshProjectStatus()
			{
				// Nodes whose tag is not a component are skipped. A single Refresh after all
				// colours are set repaints once.
				foreach(Node node in this.schMain.Nodes)
				{
					QFieldDevComponent component = node.Tag as QFieldDevComponent;
					if (component != null)
					{
						RefreshComponentStatus(component, node);
					}
				}
				schMain.Refresh();
			}

			private void RefreshComponentStatus(QFieldDevComponent qfdc, Node nod)
			{
				if (qfdc.IsLocked())
				{
					nod.InfoBox.BackColor = Color.Gold; 
				}
				else
				{
					nod.InfoBox.BackColor = Color.LawnGreen; 
				}
			}

			/// <summary>
			/// Updates the system status (background colour of the node infobox)
			/// </summary>
			/// <param name="qfdc"></param>
			private void RefreshComponentStatus(QFieldDevComponent qfdc)
			{

				// qfdc must be on the schematic. Otherwise GetSchematicNodeFromComponent returns
				// null and the colour assignment throws. This overload uses Orange and Green,
				// while the overload that takes a node uses Gold and LawnGreen.
				Node node = GetSchematicNodeFromComponent(qfdc);
				
				if (qfdc.IsLocked())
				{
					node.InfoBox.BackColor = Color.Orange; 
				}
				else
				{
					node.InfoBox.BackColor = Color.Green; 
				} 
			}

			/// <summary>
			/// get the schematic node associated with a given component
			/// </summary>
			/// <param name="qfdcToFind"></param>
			/// <returns></returns>
			private Node GetSchematicNodeFromComponent(QFieldDevComponent qfdcToFind)
			{
				// This is a linear scan. It returns the first node whose Tag is qfdcToFind, or
				// null when none matches.
				Node element = null;

				foreach(Node nodeItem in this.schMain.Nodes)
				{
					QFieldDevComponent item = nodeItem.Tag as QFieldDevComponent;
					if (item != null)
					{
						if (item == qfdcToFind)
						{
							element = nodeItem;
							break;
						}
					}
				}
				return element;
			}

			private int GetTreeComponentImage(QFieldDevComponent qfdc)
			{				
				// The values are image indices for the component tree. The three source types
				// share 4, and every type not listed gets 13.
				switch (qfdc.ComponentType)
				{
					case ComponentType.Carbonators:
						return 0;
					case ComponentType.ESP:
						return 22;
					case ComponentType.IClean:
						return 1;
					case ComponentType.Purisol:
						return 2;
					case ComponentType.MDEA:
						return 3;
					case ComponentType.GasSource:
					case ComponentType.SourceOffshore:
					case ComponentType.SourceWFOffshore:
						return 4;
					case ComponentType.Platform:
						return 5;
					case ComponentType.StorageTank:
						return 6;
					case ComponentType.WellSite:
						return 7;
					case ComponentType.Pipeline:
						return 8;
					case ComponentType.PowerCable:
						return 9;
					case ComponentType.OSPCable:
						return 25;
					case ComponentType.BoosterPumps:
						return 10;
					case ComponentType.FlexPipe:
						return 11;
					case ComponentType.NaturalPipe:
						return 12;
					case ComponentType.OSPipeline:
						return 26;
					case ComponentType.S3000ATED:
						return 14;
					case ComponentType.S3000ATDD:
						return 15;
					case ComponentType.Satellite:
						return 16;
					case ComponentType.S7000AOGPTS:
						return 17;
					case ComponentType.S7000MPPTS:
						return 18;
					case ComponentType.SRGU:
						return 19;
					case ComponentType.Gastech:
						return 20;
					case ComponentType.SinkOnshore:
						return 21;
					default:
						return 13;
				}
			}

			private bool DeleteLink(LinkConnection LinkToDelete)
			{
				bool deleted = false;
				DialogResult result;

				// Button2 makes No the default, so pressing Enter does not delete.
				result = System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to delete the selected link including any pipelines and power cables contained within?", "Delete confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

				if (result == DialogResult.Yes) 
				{

					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

					if (LinkToDelete != null)
					{
						// Both ends must carry a QFieldDevComponent tag; any other tag makes this
						// cast throw before anything is removed.
						QFieldDevComponent source = (QFieldDevComponent)LinkToDelete.StartNode.Tag;
						QFieldDevComponent target = (QFieldDevComponent)LinkToDelete.EndNode.Tag;

						List<QFieldDevComponent> componentList = new List<QFieldDevComponent>();

						// Remove pipelines and power cables
						OffshoreLinkContent olc = LinkToDelete.Tag as OffshoreLinkContent;
						if(olc != null)
						{
							// Components are copied into the list before each Clear so they can
							// still be removed from the tree and the project afterwards.
							componentList.AddRange(olc.Pipeline.Components);
							olc.Pipeline.Clear();
							componentList.AddRange(olc.PowerCable.Components);
                            olc.PowerCable.Clear();
						}

						OnshoreLinkContent onlc = LinkToDelete.Tag as OnshoreLinkContent;
						if (onlc != null)
						{
							componentList.AddRange(onlc.Pipeline.Components);
							onlc.Pipeline.Clear();
						}

						// Remove the components
						foreach (QFieldDevComponent component in componentList)
						{
							RemoveFromTreeList(component);
							// Each component leaves the cost tree before the project;
							// RemoveFromTreeList reads only component.Tag.
							this._qproject.RemoveComponent(component);
						}

						// Remove the link
						if (_qproject.LinkExists(source, target))
						{
							_qproject.RemoveLink(source, target);
						}

						// Link is deleted
						this.schMain.DeleteConnection(LinkToDelete.ID);

						// Ensure that components do not believe they are still connected to the deleted link
						source.ApplyChanges();
						target.ApplyChanges();

						RefreshAllMessages();
					}
					// deleted is true whenever the user confirms, even when LinkToDelete is null
					// and nothing was removed.
					deleted = true;
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}

				return deleted;
			}

			private bool DeleteNodes(NodeList NodesToDelete)
			{
				bool deleted = false;
				DialogResult result;
				
				// Find all components
				IEnumerable<QFieldDevComponent> components = NodesToDelete.Cast<Node>().Where((Node n) => n.Tag is QFieldDevComponent).Select((Node n) => (QFieldDevComponent)n.Tag);

				// Get list of components (including inbound/outbound links) that would be deleted if components are deleted.
				IEnumerable<QFieldDevComponent> componentsToBeDeleted = components.SelectMany((QFieldDevComponent l) => l.InboundLinks.Union(l.OutboundLinks)).Distinct().Where((QFieldDevComponent c) => c is Pipeline || c is PowerCableOffshore || c is PipelineOnshore);

				// Ask user if any of those components would be deleted
				string msg = "Are you sure you want to delete the selected components";
				// componentsToBeDeleted is a lazy query that runs again at every use. Distinct
				// keeps a pipeline or cable joining two selected components from being listed or
				// removed twice.
				if (componentsToBeDeleted.Any()) 
				{
					msg += " and the following connected pipelines and power cables";
				}
				msg += "?";

				// This writes everything into one message
				foreach (QFieldDevComponent cmp in componentsToBeDeleted)
				{
					msg += Environment.NewLine + "\t" + cmp.Alias;
				}

				// show it
				result = System.Windows.Forms.MessageBox.Show(this, msg, "Delete confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

				if (result == DialogResult.Yes) 
				{
					
					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

					// The query is copied to an array before anything is removed. It reads each
					// component's inbound and outbound links, and removing components can change
					// those links while the loop runs.
					foreach (QFieldDevComponent component in componentsToBeDeleted.ToArray())
					{
						RemoveFromTreeList(component);
						this._qproject.RemoveComponent(component);
					}

					foreach (QFieldDevComponent component in components)
					{
						RemoveFromTreeList(component);
						this._qproject.RemoveComponent(component);
					}
					
					// components is a lazy query over NodesToDelete, so both removal loops run
					// before the schematic deletes these nodes.
					this.schMain.DeleteNodes(NodesToDelete);
					// CalculateAll runs once, after all removals and the schematic update.
					this._qproject.CalculateAll();
					deleted = true;

					RefreshAllMessages();

					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}

				

				return deleted;
			}

			private bool DeleteCanvasInfoBox(CanvasInfoBox InfoBoxToDelete)
			{
				bool deleted = false;
				DialogResult result;

				result = System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to delete the selected annotation?", "Delete confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.Yes) 
				{

					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

					this.schMain.DeleteCanvasInfoBox(InfoBoxToDelete.ID);
					schMain.Refresh();
					deleted = true;
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}

				return deleted;
			}

			/// <summary>
			/// Starts the unit editor app
			/// </summary>
			private void LaunchUnitEditor()
			{
				AppLauncher.LaunchApplicationTool(_EXE_UNIT_EDITOR, "Unable to start Unit Editor.", (IWin32Window)this);
			}

			/// <summary>
			/// Starts the project editor app
			/// </summary>
			private void LaunchProjectEditor()
			{
				AppLauncher.LaunchApplicationTool(_EXE_PROJECT_EDITOR, "Unable to start Project Editor.", (IWin32Window)this);
			}

			/// <summary>
			/// Starts the project viewer app
			/// </summary>
			private void LaunchProjectViewer()
			{
				AppLauncher.LaunchApplicationTool(_EXE_PROJECT_VIEWER, "Unable to start Project viewer.", (IWin32Window)this);
			}

			/// <summary>
			/// Removes the dummy pipeline that is created below the surface of the sea when there is only 
			/// one component on the sea bed
			/// </summary>
			private void DeleteAllDummyPipelineComponents()
			{
				// Iterate the connections on the schematic looking for ones who were created from a 
				// templated link as those are the ones that have a dummy pipeline
				foreach (Connection conn in this.schMain.Connections)
				{
					// Make sure its a link connection
					if (conn is LinkConnection)
					{
						// Get the link component
						LinkConnection link = conn as LinkConnection;

						// Perform different actions if we're offshore or onshore
						if (conn.Tag is OffshoreLinkContent)
						{
							// Delete the dummy pipeline offshore
							DeleteDummyPipelineOffshore(link);
						}
						else if (conn.Tag is OnshoreLinkContent)
						{
							// Delete the dummy pipeline onshore
							DeleteDummyPipelineOnshore(link);
						}
					}
				}

				// Ensure that we havent left any dummy components in the project
				// Enumerate the components in the project
				foreach (QFieldDevComponent comp in _qproject.Components)
				{
					// Make sure we have a dummy component
					if (comp.ComponentType == ComponentType.GasSource && comp.Dummy == true)
					{
						// Remove the dummy component
						_qproject.RemoveComponent(comp);
						
						// Remove the component from the component tree
						this.RemoveFromTreeList(comp);
					}
				}
			}

			private void DeleteDummyPipelineOffshore(LinkConnection lnk)
			{
				// The direct cast needs the tag to be an OffshoreLinkContent or null;
				// DeleteAllDummyPipelineComponents checks the type before calling. Every entry in
				// Pipeline.Components must be a Pipeline, or the foreach cast throws.
				OffshoreLinkContent olc = (OffshoreLinkContent)lnk.Tag;

				if (olc != null)
				{
					// Dummies are gathered first and removed in a second loop, so olc.Pipeline is
					// not changed while its Components are being enumerated.
					ArrayList alDummy = new ArrayList();

					// Enumerate the components in the pipeline
					foreach (Pipeline pipe in olc.Pipeline.Components)
					{
						// We only want to remove dummy pipelines
						if (pipe.Dummy)
						{
							// Add it to our list
							alDummy.Add(pipe);
						}
					}

					// Enumerate the pipeline components
					foreach (Pipeline pipe in alDummy)
					{
						// Remove it from the collection
						olc.Pipeline.Remove(pipe);
						
						// Remove it from the interface
						_qproject.RemoveComponent(pipe);
						this.RemoveFromTreeList(pipe);
					}
				}
			}

			private void DeleteDummyPipelineOnshore(LinkConnection lnk)
			{
				// The direct cast needs the tag to be an OnshoreLinkContent or null. Every entry
				// in Pipeline.Components must be a PipelineOnshore, or the foreach cast throws.
				OnshoreLinkContent olc = (OnshoreLinkContent)lnk.Tag;

				if (olc != null)
				{
					ArrayList alDummy = new ArrayList();

					// Enumerate the components in the pipeline
					foreach (PipelineOnshore pipe in olc.Pipeline.Components)
					{
						// We only want to remove dummy pipelines
						if (pipe.Dummy)
						{
							// Add it to our list
							alDummy.Add(pipe);
						}
					}

					// Enumerate the pipeline components
					foreach (PipelineOnshore pipe in alDummy)
					{
						// Remove it from the collection
						olc.Pipeline.Remove(pipe);
						
						// Remove it from the interface
						_qproject.RemoveComponent(pipe);
						this.RemoveFromTreeList(pipe);
					}
				}
			}

			/// <summary>
			/// Starts the database editor app
			/// </summary>
			private void LaunchDatabaseEditor()
			{
				AppLauncher.LaunchApplicationTool(_EXE_DATABASE_EDITOR, "Unable to start Database Editor.", (IWin32Window)this);
			}

			/// <summary>
			/// Start the embedded replacement for the .NetFramework Test
			/// </summary>
			private void LaunchNetFrameworkTest()
			{
				AppLauncher.LaunchApplicationTool(@"Support\netFrameworkTest.exe", "Unable to start netFrameworkTest.", (IWin32Window)this);
			}

			private ConnectionPoint PickConnectionPointForStartNode(Node nodStart, Node nodEnd)
			{
				return PickConnectionPointForNode(nodStart, nodEnd);
			}

			private ConnectionPoint PickConnectionPointForEndNode(Node nodStart, Node nodEnd)
			{
				// A link from one satellite to another always ends at the end node's "In" point.
				// Otherwise the arguments are swapped so the shared helper picks a point on the
				// end node, with the start node as the other end.
				if (nodStart?.Tag is QFieldDevComponent fieldDevComp
					&& nodEnd?.Tag is QFieldDevComponent endFieldDevComp
					&& fieldDevComp.ComponentType == ComponentType.Satellite && endFieldDevComp.ComponentType == ComponentType.Satellite)
				{
					return nodEnd.GetConnectionPoint("In");
				}

				return PickConnectionPointForNode(nodEnd, nodStart);
			}	
		#endregion Methods 

		#region Event Handlers (26) 

		// Private Methods (26) 

			private void schMain_NodeContextMenuRequest(object sender, NodeContextMenuRequestEventArgs e)
			{
				ContextMenu cm = new ContextMenu();
			
				if (e.NodesSelected.Count == 1)
				{
					Node nod = e.NodesSelected.GetByIndex(0);
					// _NodeContext is set to the single selected node even when its tag is not a
					// component. In that case the menu holds only Duplicate and Delete.
					_NodeContext = nod;
					QFieldDevComponent qfdc = _NodeContext.Tag as QFieldDevComponent;

					if (qfdc != null)
					{
						if (qfdc is IQCostEngine)
						{
							MenuItem  mi;
							mi = new MenuItem("Edit / view cost estimate", new EventHandler(NodeContextMenu_Edit_Click));
							mi.DefaultItem = true;
							cm.MenuItems.Add(mi);
						}
						else if (qfdc is SinkOnshore || qfdc is SourceOnshore)
						{
					  		MenuItem  item;
							item = new MenuItem("Edit item", new EventHandler(NodeContextMenu_Edit_Click));
							item.DefaultItem = true;
							cm.MenuItems.Add(item);
						}

						if (qfdc is IQDecommCostEngine || qfdc is IQDecommDefaultCostEngine)
						{
							MenuItem  miDecomm;
							miDecomm = new MenuItem("Edit / view decommissioning", new EventHandler(NodeContextMenu_EditDecomm_Click));
							cm.MenuItems.Add(miDecomm);
						}

						MenuItem  mir;
						mir = new MenuItem("Rename", new EventHandler(NodeContextMenu_Rename_Click));
						cm.MenuItems.Add(mir);

						// Create undock menu items for each link attached to selected item.
						ConnectionList cn = _NodeContext.GetConnections(ConnectionContext.Node);

						_UndockList.Clear();

						// Undock items start at this index. _UndockList maps each undock item's
						// menu index to its connection, and it is cleared first so entries from an
						// earlier menu do not remain.
						_IndexOfFirstUndockMenuItem = cm.MenuItems.Count;
						string strFormat;
						foreach (Connection conn in cn)
						{
							Node nodOther;

							if (conn.StartNode == nod)
							{
								nodOther = conn.EndNode;
							}
							else
							{
								nodOther = conn.StartNode;
							}

							// The node at the other end must carry a QFieldDevComponent tag, or
							// this cast throws.
							QFieldDevComponent qfdcOther = (QFieldDevComponent) nodOther.Tag;
							strFormat = "Undock from " + qfdcOther.Alias;
							// A single "&" in menu text marks a mnemonic, so it is doubled to show
							// the alias as written.
							MenuItem mi = cm.MenuItems.Add(strFormat.Replace("&", "&&"), new EventHandler(this.NodeContextMenu_Undock_Click));
							_UndockList.Add(mi.Index, conn);
						}

						if (nod.InfoBox != null)
						{
                            MenuItem mi = cm.MenuItems.Add("Show component information", new EventHandler(this.NodeContextMenu_InfoBox_Click));
                            mi.Checked = ((InfoBox)nod.InfoBox).VisibilityRequested;
							// The check mark follows this info box's own request, but the item is
							// disabled while all info boxes are hidden.
							mi.Enabled = !this.schMain.HideAllInfoBoxes;
						}

                        if(qfdc is IUiAlternativeImage )
                        {
                            cm.MenuItems.Add("Rotated", new EventHandler(this.NodeContextMenu_Rotated_Click)).Checked = ((IUiAlternativeImage)qfdc).IsAlternative;
                        }

                        // The separator is added only when at least one ghost item follows.
                        if (qfdc.IsCapexGhostable
                            ||
                            qfdc.IsOpexGhostable
                            ||
                            qfdc.IsDecommGhostable)
                        {
                            MenuItem splitMi = new MenuItem("-");
                            cm.MenuItems.Add(splitMi);
                        }

                        if (qfdc.IsCapexGhostable)
                        {
                            MenuItem mi = new MenuItem("Ghost CAPEX", new EventHandler(this.NodeContextMenu_GhostCapex_Click));
                            mi.Checked = qfdc.GhostedCapex;
                            cm.MenuItems.Add(mi);
                        }

                        if (qfdc.IsOpexGhostable)
                        {
                            MenuItem mi = new MenuItem("Ghost OPEX", new EventHandler(this.NodeContextMenu_GhostOpex_Click));
                            mi.Checked = qfdc.GhostedOpex;
                            cm.MenuItems.Add(mi);
                        }

                        if (qfdc.IsDecommGhostable)
                        {
                            MenuItem mi = new MenuItem("Ghost decommissioning", new EventHandler(this.NodeContextMenu_GhostDecomm_Click));
                            mi.Checked = qfdc.GhostedDecomm;
                            cm.MenuItems.Add(mi);
                        }
                    }
                }

                else if (e.NodesSelected.Count > 1 && !this.schMain.HideAllInfoBoxes)
                {
                    if (cm.MenuItems.Count > 0)
                    {
                        cm.MenuItems.Add("-");
                    }
                    cm.MenuItems.Add("Show component information", new EventHandler(this.NodeContextMenu_ShowAllInfoBox_Click));
                    cm.MenuItems.Add("Hide component information", new EventHandler(this.NodeContextMenu_HideAllInfoBox_Click));
                }

                // Duplicate and Delete appear for any non-empty selection, including multiple
                // nodes. With nothing selected, the menu is empty.
                if (e.NodesSelected.Count > 0)
				{
					if (cm.MenuItems.Count > 0)
					{
						cm.MenuItems.Add("-");
					}
					cm.MenuItems.Add("Duplicate", new EventHandler(this.NodeContextMenu_Duplicate_Click));
					cm.MenuItems.Add("-");
					cm.MenuItems.Add("Delete", new EventHandler(this.NodeContextMenu_Delete_Click));
				}

				e.ContextMenu = cm;
			}

			/// <summary>
			/// this handler mainly handles annotations (CanvasInfoBox events)
			/// </summary>
			private void schMain_AddCanvasInfoBoxFinished(object sender, AddCanvasInfoBoxFinishedEventArgs e)
			{
				// Every toolbar set is reset, whichever one started the annotation.
				ResetSchematicOffshoreToolbarButtons();
				ResetSchematicOnshoreToolbarButtons();
				ResetSchematicLNGRegasOnshoreToolbarButtons();
				ResetSchematicLngLiquefactionOnshoreToolbarButtons();
				ResetSchematicCommonToolbarButtons();
				qsbrMain.Text = "Ready";	// in case we're coming from "click to add <whatever>"
			}

			/// <summary>
			/// What do we do when someone double clicks the mouse on top of an item?
			/// infobox events
			/// </summary>
			private void schMain_InfoBoxDoubleClick(object sender, InfoBoxDoubleClickEventArgs e)
			{
				InfoBox ib = e.InfoBoxSelected;

				if (ib is CanvasInfoBox) 
				{
					// edit the annotation text if double-clicked.
					EditAnnotation(ib);
					schMain.Refresh();
					return;
				}
				// The parent node must carry a QFieldDevComponent tag; this direct cast throws
				// otherwise, unlike the as-cast in InfoBoxContextMenu_Rename_Click.
				if (ib is NodeInfoBox) 
				{
					QFieldDevComponent qfdc = (QFieldDevComponent)((NodeInfoBox)ib).AssociatedConnectionPoint.ParentNode.Tag;
					RenameComponent("Rename component", qfdc);
					schMain.Refresh();	// Need to repaint to show the component name update.
				}
			}

			/// <summary>
			/// Builds the context menu for the selected info box
			/// </summary>
			private void schMain_InfoBoxContextMenuRequest(object sender, InfoBoxContextMenuRequestEventArgs e)
			{
				ContextMenu cm = new ContextMenu();
				InfoBox ib = e.InfoBoxSelected;

				if (ib is CanvasInfoBox)
				{
					cm.MenuItems.Add("Edit annotation text", new EventHandler(InfoBoxContextMenu_Edit_Click)).DefaultItem = true;
					cm.MenuItems.Add("Delete annotation", new EventHandler(InfoBoxContextMenu_Delete_Click));
					e.ContextMenu = cm;
				}
				else if (ib is NodeInfoBox)
				{
					cm.MenuItems.Add("Rename", new EventHandler(InfoBoxContextMenu_Rename_Click)).DefaultItem =true;
					cm.MenuItems.Add("Hide component information", new EventHandler(InfoBoxContextMenu_Hide_Click));
					e.ContextMenu = cm;
				}
				else if (ib is LinkInfoBox)
				{
					// Link information can only be hidden. Any other info box type leaves
					// e.ContextMenu unset.
					cm.MenuItems.Add("Hide link information", new EventHandler(InfoBoxContextMenu_Hide_Click));
					e.ContextMenu = cm;
				}

			}

			private void InfoBoxContextMenu_Edit_Click(object sender, System.EventArgs e)
			{
				EditAnnotation(this.schMain.SelectedInfoBox);
				this.schMain.Refresh();
			}

			private void InfoBoxContextMenu_Rename_Click(object sender, System.EventArgs e)
			{
				NodeInfoBox cnlib = this.schMain.SelectedInfoBox as NodeInfoBox;
				if (cnlib != null)
				{
					QFieldDevComponent qfdc = cnlib.AssociatedConnectionPoint.ParentNode.Tag as QFieldDevComponent;
					if (qfdc != null)
					{
						RenameComponent("Rename component", qfdc);
						schMain.Refresh(); // Need to repaint to show the component name update.
					}
				}
			}

			private void InfoBoxContextMenu_Hide_Click(object sender, System.EventArgs e)
			{
				InfoBox ib = this.schMain.SelectedInfoBox;

				NodeInfoBox cnlib = ib as NodeInfoBox;
				if (cnlib != null)
				{
					cnlib.Visible = false;
					schMain.Refresh();
				}
				else
				{
					 LinkInfoBox linfb = ib as LinkInfoBox;
					if (linfb != null)
					{
						linfb.Visible = false;
						schMain.Refresh();
					}
				}
			} 

			private void InfoBoxContextMenu_Delete_Click(object sender, System.EventArgs e)
			{
				CanvasInfoBox cbib = this.schMain.SelectedInfoBox as CanvasInfoBox;
				if (cbib != null)
				{
					DeleteCanvasInfoBox(cbib);
				}
			}

			

		#endregion Event Handlers 
	}
}
