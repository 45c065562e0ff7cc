/*
 * Drives the schematic overview pane and the copying of selected nodes together with their docks
 * and links. DuplicateNodeComponents gives each copied node its own duplicate component.
 * DuplicateLinks then walks every copied node's dock and link connections and recreates them on
 * the canvas and in the project. Two structures are shared along that path: the mapping from
 * original node ID to original/duplicate node pair, and a dictionary from original component ID to
 * its original/copy tuple, which lets later steps find any copy and skip work already done. The
 * toolbar handlers add a new node whose image is chosen from the button's tag code and the checked
 * menu options, and the annotation helpers wrap a modal edit dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Lng.MarineInfrastructure;

namespace RalnoTo.Questor.Presentation
{
    // ReSharper disable once RedundantExtendsListEntry
    internal partial class frmSchematic : QuestorForm
    {
        /// <summary>
        /// Flips the overview flag, redraws the pane for the new state and writes the flag to the
        /// user's settings file under the overview setting key, so the choice is stored each time
        /// it changes.
        /// </summary>
        private void ToggleSchematicOverview()
        {
            SchematicOverviewVisible = !SchematicOverviewVisible;
            RefreshOverview();
            QSettings.WriteSingleSetting(
                QSettingType.QuestorSettings,
                UserData.QuestorSettingsFilename,
                _SETTING_FDS_SCHEMATIC_OVERVIEW,
                SchematicOverviewVisible);
        }
        /// <summary>
        /// Lays out the overview pane from SchematicOverviewVisible: either expanded with a live
        /// overview of schMain, or collapsed down to its title bar.
        /// </summary>
        private void RefreshOverview()
        {
            // A non-null _qfdcClone overrides the flag: the pane is hidden and the label and
            // overview control are left exactly as they were.
            if (_qfdcClone != null)
            {
                panOverview.Visible = false;
                return;
            }
            else if (SchematicOverviewVisible)
            {
                lblOverviewVisibility.Text = @"Hide";
                // Makes the area below the title square; a 200-pixel-wide pane with a 24-pixel
                // title becomes 224 pixels high.
                panOverview.Height = panOverview.Width + panOverviewTitle.Height;
                schematicOverview.Dock = DockStyle.Fill;
                // The overview is bound to schMain only while shown; the collapsed branch sets the
                // binding back to null.
                schematicOverview.AssociatedSchematic = schMain;
                schematicOverview.Visible = true;
                schematicOverview.BringToFront();
            }
            else
            {
                lblOverviewVisibility.Text = @"Show";
                // Collapsed height is the title bar plus two pixels, leaving only the title and
                // its Show label visible.
                panOverview.Height = panOverviewTitle.Height + 2;
                schematicOverview.AssociatedSchematic = null;
                schematicOverview.Visible = false;
            }
            // Reached by both the expanded and collapsed branches, so the pane reappears after
            // having been hidden by the clone case.
            panOverview.Visible = true;
        }

        /// <summary>
        /// First stage of duplication. For each original/duplicate node pair it asks the domain
        /// manager for a copy of the original node's component, adds the copy to the project, makes
        /// it the duplicate node's Tag and records the pair under the original component's ID.
        /// DuplicateLinks and the pipeline and link helpers read both the new tags and that
        /// dictionary, so this stage has to run before them.
        /// </summary>
        private void DuplicateNodeComponents(IDictionary<int, DuplicateNodesFinishedEventArgs.DuplicateNodeMapping> mapping, Dictionary<string, Tuple<QFieldDevComponent, QFieldDevComponent>> duplicateComponents)
        {
            foreach (var mapItem in mapping.ToList())
            {
                var originalNode = mapItem.Value.Original;
                var duplicateNode = mapItem.Value.Duplicate;

                // The cast assumes each original node in the mapping carries a QFieldDevComponent
                // as its Tag.
                var originalComponent = (QFieldDevComponent)originalNode.Tag;
                var duplicateComponent = _domainManager.CreateDuplicateComponent(originalComponent);
                _qproject.AddComponent(duplicateComponent);

                duplicateNode.Tag = duplicateComponent;
                RefreshComponentInfoBox(duplicateComponent);

                // Only jackets get a topsides stub added to their duplicate node.
                if (originalComponent.ComponentType == ComponentType.Jacket)
                {
                    AddTopsidesStub(duplicateNode);
                }

                // Dictionary.Add throws if the same original component ID is already recorded, so
                // each component may be tagged on at most one mapped node.
                duplicateComponents.Add(originalComponent.ID, new Tuple<QFieldDevComponent, QFieldDevComponent>(originalComponent, duplicateComponent));
            }
        }

        /// <summary>
        /// Second stage. For each copied node it first recreates docks, then each link connection
        /// touching the original node, choosing new ends so that a copy connects to copies where
        /// both ends were selected and to the uncopied original otherwise. The link's content, or
        /// failing that the component types at its ends, decides how it is duplicated; a link
        /// matching none of these is not copied.
        /// </summary>
        private void DuplicateLinks(IDictionary<int, DuplicateNodesFinishedEventArgs.DuplicateNodeMapping> mapping, Dictionary<string, Tuple<QFieldDevComponent, QFieldDevComponent>> duplicateComponents)
        {
            foreach (var mapItem in mapping.ToList())
            {
                var originalNode = mapItem.Value.Original;
                var duplicateNode = mapItem.Value.Duplicate;

                //handle all dock connections first so they appear below the links
                DuplicateDockLinks(mapping, originalNode, duplicateNode);

                // A link joining two copied nodes is met twice, once from each end. Both visits
                // choose the same duplicate pair, and the checks in DuplicateLink and on
                // duplicateComponents turn the second visit into a lookup rather than a second
                // copy.
                var originalConnections = originalNode.GetConnections(ConnectionType.Link).ToList();
                foreach (LinkConnection originalLink in originalConnections)
                {
                    var originalStart = originalLink.StartNode;
                    var originalEnd = originalLink.EndNode;
                    // Self-links are skipped and never copied.
                    if (originalStart == originalEnd)
                    {
                        continue;
                    }
                    var startComponent = (QFieldDevComponent)originalStart.Tag;
                    var endComponent = (QFieldDevComponent)originalEnd.Tag;
                    Node newStart;
                    Node newEnd;

                    // Worked case: nodes 5 and 7 are copied to 5' and 7', with a link 5→7.
                    // Visiting 5 gives 5'→7'; visiting 7 takes the inner else and also gives
                    // 5'→7', so the direction is kept either way.
                    if (mapping.ContainsKey(originalStart.ID) && mapping.ContainsKey(originalEnd.ID))
                    {
                        if (originalNode == originalStart)
                        {
                            newStart = duplicateNode;
                            newEnd = mapping[originalEnd.ID].Duplicate;
                        }
                        else
                        {
                            newStart = mapping[originalStart.ID].Duplicate;
                            newEnd = duplicateNode;
                        }
                    }
                    else if (mapping.ContainsKey(originalStart.ID))
                    {
                        // Only the start was copied, so the copy links to the original end node,
                        // which is then shared by both versions.
                        newStart = duplicateNode;
                        newEnd = originalEnd;
                    }
                    else
                    {
                        // originalNode is one of the link's ends and is in the mapping, so
                        // reaching here means it is the end and the start was not copied.
                        newStart = originalStart;
                        newEnd = duplicateNode;
                    }

                    // Pipeline content is tested first; only links without offshore or onshore
                    // content are checked against the component-type pairs below.
                    if (originalLink.Tag is OffshoreLinkContent)
                    {
                        DuplicateOffshorePipelineLink(originalLink, newStart, newEnd, duplicateComponents);
                    }
                    else if (originalLink.Tag is OnshoreLinkContent)
                    {
                        DuplicateOnshorePipelineLink(originalLink, newStart, newEnd, duplicateComponents);
                    }
                    else if (QFieldDevProject.IsOffshoreDrillingLink(startComponent.ComponentType, endComponent.ComponentType) ||
                        QFieldDevProject.IsSubseaLink(startComponent.ComponentType, endComponent.ComponentType) ||
                        QFieldDevProject.IsOffshoreLoadingLink(startComponent.ComponentType, endComponent.ComponentType) ||
                        QFieldDevProject.IsBridgeLinkLink(startComponent.ComponentType, endComponent.ComponentType) ||
                        QFieldDevProject.IsOnshoreDrillingLink(startComponent.ComponentType, endComponent.ComponentType) ||
                        QFieldDevProject.IsWellpadLink(startComponent.ComponentType, endComponent.ComponentType))
                    {
                        DuplicateNonComponentContainingLink(originalLink, newStart, newEnd, duplicateComponents);
                    }
                }
            }
        }

        /// <summary>
        /// Recreates docks that start at originalNode and end at another copied node, placing them
        /// between the two duplicates. Docks to nodes outside the mapping are not copied. Handling
        /// docks only from their start side, together with the GetConnectedNodes check, keeps a
        /// dock from being added twice.
        /// </summary>
        private void DuplicateDockLinks(IDictionary<int, DuplicateNodesFinishedEventArgs.DuplicateNodeMapping> mapping, Node originalNode, Node duplicateNode)
        {
            foreach (Connection originalDock in originalNode.GetConnections(ConnectionType.DockLink))
            {
                if (originalDock.StartNode == originalNode &&
                   mapping.ContainsKey(originalDock.EndNode.ID))
                {
                    // Holds the duplicate of the node the original dock ends at.
                    var originalDockedToNode = mapping[originalDock.EndNode.ID].Duplicate;
                    if (!duplicateNode.GetConnectedNodes(ConnectionType.DockLink).Contains(originalDockedToNode.ID))
                    {
                        // The same connection point IDs are used on the duplicates, so the copies
                        // dock at the same points as the originals.
                        var startConnectionPointId = originalDock.StartConnectionPoint.ID;
                        var endConnectionPointId = originalDock.EndConnectionPoint.ID;
                        var dock = schMain.DockNodes(duplicateNode.GetConnectionPoint(startConnectionPointId), originalDockedToNode.GetConnectionPoint(endConnectionPointId));
                        PerformDocking(dock);
                    }
                }
            }
        }
        /// <summary>
        /// Copies an offshore pipeline link: it gets or adds the canvas link between the new ends,
        /// makes sure the link's Tag is offshore content, then copies the pipeline components that
        /// content holds.
        /// </summary>
        private void DuplicateOffshorePipelineLink(LinkConnection originalLink, Node newStart, Node newEnd, Dictionary<string, Tuple<QFieldDevComponent, QFieldDevComponent>> duplicateComponents)
        {
            var originalStart = originalLink.StartNode;
            var originalEnd = originalLink.EndNode;
            var duplicateLink = DuplicateLink(originalLink, originalStart, originalEnd, newStart, newEnd);
            // On a repeat visit the existing link already holds offshore content, which is reused;
            // any other tag is replaced with new empty content that DuplicatePipelineLink then
            // fills.
            var offshoreContent = duplicateLink.Tag as OffshoreLinkContent ?? new OffshoreLinkContent();
            duplicateLink.Tag = offshoreContent;

            DuplicatePipelineLink(originalLink, duplicateLink, duplicateComponents);


            // These are the components at the original link's ends, not those of newStart or
            // newEnd.
            var startComponent = (QFieldDevComponent)originalStart.Tag;
            var endComponent = (QFieldDevComponent)originalEnd.Tag;
            // A loading link that also carries pipeline content needs the project-level link as
            // well, where the original has one (a moved loading link has none). DuplicateLink
            // inside that call finds the canvas link just made instead of adding another.
            if (QFieldDevProject.IsOffshoreLoadingLink(startComponent.ComponentType, endComponent.ComponentType)
                && _qproject.LinkExists(startComponent, endComponent))
            {
                DuplicateNonComponentContainingLink(originalLink, newStart, newEnd, duplicateComponents);
            }
        }

        /// <summary>
        /// Works like the offshore case but with onshore content, and has no loading-link step.
        /// </summary>
        private void DuplicateOnshorePipelineLink(LinkConnection originalLink, Node newStart, Node newEnd, Dictionary<string, Tuple<QFieldDevComponent, QFieldDevComponent>> duplicateComponents)
        {
            var duplicateLink = DuplicateLink(originalLink, originalLink.StartNode, originalLink.EndNode, newStart, newEnd);
            var onshoreContent = duplicateLink.Tag as OnshoreLinkContent ?? new OnshoreLinkContent();
            duplicateLink.Tag = onshoreContent;

            DuplicatePipelineLink(originalLink, duplicateLink, duplicateComponents);
        }

        /// <summary>
        /// Copies each pipeline component in the original link's content that has no copy yet: the
        /// copy goes into the project and into the duplicate link's content, and is linked in
        /// series between the duplicate link's end components. Those end components come from the
        /// duplicate link's node tags, which may be copies or uncopied originals.
        /// </summary>
        private void DuplicatePipelineLink(LinkConnection originalLink, LinkConnection duplicateLink, Dictionary<string, Tuple<QFieldDevComponent, QFieldDevComponent>> duplicateComponents)
        {
            var originalContent = (ILinkContent)originalLink.Tag;
            var duplicateContent = (ILinkContent)duplicateLink.Tag;

            var startComponent = (QFieldDevComponent)duplicateLink.StartNode.Tag;
            var endComponent = (QFieldDevComponent)duplicateLink.EndNode.Tag;

            foreach (var component in originalContent.All.Components)
            {
                // Skipping components already recorded stops the second visit to a link between
                // two copied nodes from copying its pipelines again.
                if (!duplicateComponents.ContainsKey(component.ID))
                {
                    var dupComponent = _domainManager.CreateDuplicateComponent(component);
                    if (dupComponent is IComponentPipeline dupPipeline)
                    {
                        // A pipeline copy has its own reported flow type passed back through
                        // SetFlowType before it joins the project.
                        dupPipeline.SetFlowType(dupPipeline.FlowType());
                    }
                    _qproject.AddComponent(dupComponent);
                    duplicateContent.Add(dupComponent);

                    var duplicateComponent = new Tuple<QFieldDevComponent, QFieldDevComponent>(component, dupComponent);
                    duplicateComponents.Add(component.ID, duplicateComponent);

                    // Direction follows the original. When the component's first inbound link is
                    // the original start component, the copy is chained start, copy, end;
                    // otherwise it is chained end, copy, start. Example: original link A→B, with
                    // only A copied to A' and pipeline P fed by A, gives A'→P'→B.
                    if (component.InboundLinks[0] == (QFieldDevComponent)originalLink.StartNode.Tag)
                    {
                        _qproject.CreateLink(startComponent, dupComponent);
                        _qproject.CreateLink(dupComponent, endComponent);
                    }
                    else
                    {
                        _qproject.CreateLink(endComponent, dupComponent);
                        _qproject.CreateLink(dupComponent, startComponent);
                    }

                }
            }

            // The canvas link is refreshed on every call, including visits that copied nothing
            // new.
            RefreshLink(duplicateLink);
        }

        /// <summary>
        /// Copies a link that holds no components. The project decides the direction: if the
        /// original start lists the end among its outbound links, that order is kept, otherwise it
        /// is reversed. Each end is replaced by its copy where duplicateComponents has one, so a
        /// copied end links to an uncopied original.
        /// </summary>
        private void DuplicateNonComponentContainingLink(LinkConnection originalLink, Node newStart, Node newEnd, Dictionary<string, Tuple<QFieldDevComponent, QFieldDevComponent>> duplicateComponents)
        {
            QFieldDevComponent newStartComponent;
            QFieldDevComponent newEndComponent;
            QFieldDevComponent duplicateStartComponent;
            QFieldDevComponent duplicateEndComponent;

            var oldStartComponent = (QFieldDevComponent)originalLink.StartNode.Tag;
            var oldEndComponent = (QFieldDevComponent)originalLink.EndNode.Tag;
            // check which one is outbound and make it the start
            if (oldStartComponent.OutboundLinks.Contains(oldEndComponent))
            {
                newStartComponent = oldStartComponent;
                newEndComponent = oldEndComponent;
            }
            else
            {
                newStartComponent = oldEndComponent;
                newEndComponent = oldStartComponent;
            }

            if (duplicateComponents.ContainsKey(newStartComponent.ID))
            {
                duplicateStartComponent = duplicateComponents[newStartComponent.ID].Item2;
            }
            else
            {
                duplicateStartComponent = newStartComponent;
            }
            if (duplicateComponents.ContainsKey(newEndComponent.ID))
            {
                duplicateEndComponent = duplicateComponents[newEndComponent.ID].Item2;
            }
            else
            {
                duplicateEndComponent = newEndComponent;
            }

            // The conditions short-circuit in order: an existing link stops before the validity
            // check, CreateLink runs only for a valid outbound pair, and the canvas link is added
            // only when CreateLink returns true.
            if (!_qproject.LinkExists(duplicateStartComponent, duplicateEndComponent) &&
                duplicateStartComponent.IsLinkValid(duplicateEndComponent, LinkDirection.Outbound) &&
                _qproject.CreateLink(duplicateStartComponent, duplicateEndComponent))
            {
                // The canvas link keeps the original link's orientation on the new nodes,
                // whichever order the project link took.
                DuplicateLink(originalLink, originalLink.StartNode, originalLink.EndNode, newStart, newEnd);
            }

            // When both ends were copied, each copy may still hold text naming its original
            // partner's ID; that ID is replaced with the partner copy's ID. This also runs on
            // visits where the link already existed.
            if (duplicateComponents.ContainsKey(newStartComponent.ID) && duplicateComponents.ContainsKey(newEndComponent.ID))
            {
                UpdateIdInQValues(duplicateStartComponent, newEndComponent.ID, duplicateEndComponent.ID);
                UpdateIdInQValues(duplicateEndComponent, newStartComponent.ID, duplicateStartComponent.ID);
            }
        }

        /// <summary>
        /// Rewrites oldId to newId in each text property of a technical-engine component, then does
        /// the same for each component of its sub-project, recursively. Components that are not
        /// technical engines are only searched through their sub-project.
        /// </summary>
        private void UpdateIdInQValues(QFieldDevComponent component, string oldId, string newId)
        {
            if (component is IQTechnicalEngine technical)
            {
                foreach (var prop in technical.Properties)
                {
                    if (prop.IsText)
                    {
                        var value = prop.ToString();
                        if (!string.IsNullOrEmpty(value) && value.Contains(oldId))
                        {
                            // Replace swaps every occurrence as a plain substring; with IDs "C12"
                            // and "C31", "to C12;C12" becomes "to C31;C31". ForceParse then writes
                            // the new text back into the property.
                            var updatedValue = value.Replace(oldId, newId);
                            prop.ForceParse(updatedValue);
                        }
                    }
                }
            }

            if (component.SubProject != null)
            {
                foreach (var sub in component.SubProject.Components)
                {
                    UpdateIdInQValues(sub, oldId, newId);
                }
            }
        }

        /// <summary>
        /// Returns a canvas link from duplicateStart to duplicateEnd and adds one only if
        /// duplicateStart has no link connection to duplicateEnd yet. A new link copies the
        /// original's type, connection point IDs, colours, widths and arrowhead, and gets a label
        /// if the original had one. Otherwise it returns the existing link among duplicateStart's
        /// links that ends at duplicateEnd, or null if none of them ends there.
        /// </summary>
        private LinkConnection DuplicateLink(LinkConnection originalLink, Node originalStart, Node originalEnd, Node duplicateStart, Node duplicateEnd)
        {
            if (!duplicateStart.GetConnectedNodes(ConnectionType.Link).Contains(duplicateEnd.ID))
            {
                var startConnectionPointId = originalLink.StartConnectionPoint.ID;
                var endConnectionPointId = originalLink.EndConnectionPoint.ID;
                // Connection points are looked up on the new nodes by the original's point IDs, so
                // those nodes need points with the same IDs.
                var duplicateLink = schMain.AddLink(originalLink.Type, duplicateStart.GetConnectionPoint(startConnectionPointId), duplicateEnd.GetConnectionPoint(endConnectionPointId));
                duplicateLink.Color = originalLink.Color;
                duplicateLink.ColorWhenSelected = originalLink.ColorWhenSelected;
                duplicateLink.Width = originalLink.Width;
                duplicateLink.WidthWhenSelected = originalLink.WidthWhenSelected;
                duplicateLink.DirectionArrowhead = originalLink.DirectionArrowhead;
                var ibx = originalLink.InfoBox;
                if (ibx != null)
                {
                    // The label is a new info box prepared by InitLinkLabel; only the offset and
                    // visibility of the original box are copied here.
                    var ld = duplicateLink.AddInfoBox();
                    InitLinkLabel(ld);
                    ld.Offset = ibx.Offset;
                    ld.Visible = ibx.Visible;
                }

                return duplicateLink;
            }

            // Reached on repeat visits: the link already exists, so it is found by its end node
            // and returned.
            foreach (LinkConnection p in duplicateStart.GetConnections(ConnectionType.Link))
            {
                if (p.EndNode == duplicateEnd)
                {
                    return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies each opex value whose Key contains the original component's ID, replaces that ID
        /// with the duplicate's ID in the clone's Key, and adds the clones to the project's opex
        /// store, leaving the original values unchanged.
        /// </summary>
        private void DuplicateComponentSpecificValuesInOpex(QFieldDevComponent originalComponent, QFieldDevComponent duplicateComponent)
        {
            var lstPrevious = new List<OpexValue>();
            var sPreviousID = originalComponent.ID;
            var opexStore = _qproject.Opex;
            foreach (var value in opexStore.Values)
            {
                // Contains is a substring test, so a key that holds the ID anywhere in it matches.
                if (value.Key.Contains(sPreviousID))
                {
                    var sNewId = duplicateComponent.ID;
                    var sNewKey = value.Key.Replace(sPreviousID, sNewId);

                    var newValue = value.Clone();
                    newValue.Properties["Key"].Parse(sNewKey);
                    lstPrevious.Add(newValue);
                }
            }

            // Clones are collected first and added only after the enumeration of opexStore.Values
            // has ended, so the store is not changed while it is being enumerated.
            foreach (var openValue in lstPrevious)
            {
                opexStore.Add(openValue);
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static frmSchematic Instance
        {
            get { return _Instance; }
        }

        private string ProjectName
        {
            // Reads the project name from the "ProjectName" property of the field development
            // profile, converted with ToString.
            get { return _qproject.FieldDevProfile.Properties.Items("ProjectName").ToString(); }
        }

        /// <summary>
        /// Changed by ToggleSchematicOverview; RefreshOverview lays out the pane from it.
        /// </summary>
        public bool SchematicOverviewVisible { get; private set; }

        #region Event handlers

        /// <summary>
        /// Offshore toolbar. It unpushes every other button so that only one tool shows as pushed.
        /// The clicked button's tag code then picks an image for the node type, and a node tagged
        /// with that code is added to schMain while the status bar asks the user to position it. A
        /// tag code with no matching case does nothing beyond the unpushing.
        /// </summary>
        private void tbrSchematicOffshore_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            foreach (ToolBarButton p in tbrSchematicOffshore.Buttons)
            {
                if (p != e.Button)
                {
                    p.Pushed = false;
                }
            }

            Node nNew;
            // Take the appropriate action for the button clicked...
            switch (e.Button.Tag.ToString())
            {
                case "TX":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        string sImageKey;
                        // The key is "TX_" plus a letter for each checked option, in the fixed
                        // order C, D, P, Q, W. With drilling and production checked it is "TX_DP";
                        // with none checked it stays "TX_".
                        sImageKey = "TX_";
                        if (mnuTX_Compression.Checked)
                        {
                            sImageKey += "C";
                        }
                        if (mnuTX_Drilling.Checked)
                        {
                            sImageKey += "D";
                        }
                        if (mnuTX_Production.Checked)
                        {
                            sImageKey += "P";
                        }
                        if (mnuTX_Quarters.Checked)
                        {
                            sImageKey += "Q";
                        }
                        if (mnuTX_Wellhead.Checked)
                        {
                            sImageKey += "W";
                        }
                        nNew = CreateNode(_ImageInfoList[sImageKey]);

                        // At this point the node's Tag holds the button's tag code, not a
                        // component.
                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "JK":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        // Jacket, GBS, loading, spar and TLP nodes each take their image from the
                        // variant returned by their Selected helper.
                        var jacketType = SelectedJacketType();
                        nNew = CreateNode(GetImageInfo(jacketType));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "BA":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.Barge));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "GB":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        var gbsType = SelectedGbsType();
                        nNew = CreateNode(GetImageInfo(gbsType));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "DR":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        // Drilling gets its image key from the ghostable-type helper, which is
                        // given the component type and the Drilling class.
                        string imageKey = GetImageInfoIdFromGhostableComponentType(ComponentType.Drilling, typeof(Drilling));
                        nNew = CreateNode(_ImageInfoList[imageKey]);
                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "OL":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        var loadingType = SelectedOffshoreLoadingType();
                        nNew = CreateNode(GetImageInfo(loadingType));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "SI":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.PowerCableOffshore));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "SR":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.Pipeline));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "SS":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.Subsea));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "TA":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.Topsides));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "CYL":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.Cylindrical));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "SE":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.SemiSubmersible));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "SB":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        var type = SelectedSparType();
                        nNew = CreateNode(GetImageInfo(type));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "TL":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        var tlpType = SelectedTlpType();
                        nNew = CreateNode(GetImageInfo(tlpType));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "UD":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.UserDefinedOffshore));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "BridgeLink":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.BridgeLink));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "OffWind":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.OffshoreWindFarm));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
            }
        }
        /// <summary>
        /// Onshore toolbar, using the same pattern as the offshore handler: other buttons are
        /// unpushed, then the tag code picks the node image and a node tagged with that code is
        /// added.
        /// </summary>
        private void tbrSchematicOnshore_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            foreach (System.Windows.Forms.ToolBarButton p in tbrSchematicOnshore.Buttons)
            {
                if (p != e.Button)
                {
                    p.Pushed = false;
                }
            }

            Node nNew;
            // Take the appropriate action for the button clicked...
            switch (e.Button.Tag.ToString())
            {
                case "WG":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.OnshoreWindFarm));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "DN":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        string imageKey = GetImageInfoIdFromGhostableComponentType(ComponentType.DrillingOnshore, typeof(DrillingOnshore));
                        nNew = CreateNode(_ImageInfoList[imageKey]);
                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "PF":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        // The key is "PF-" plus M, C and P for each checked option, in that order;
                        // manifold and processing together give "PF-MP".
                        string sImageKey = "PF-";
                        if (mnuPF_Manifold.Checked)
                        {
                            sImageKey += "M";
                        }
                        if (mnuPF_Compression.Checked)
                        {
                            sImageKey += "C";
                        }
                        if (mnuPF_Processing.Checked)
                        {
                            sImageKey += "P";
                        }
                        nNew = CreateNode(_ImageInfoList[sImageKey]);

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "TF":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        var terminalType = SelectedTerminalType();
                        nNew = CreateNode(GetImageInfo(terminalType));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "IS":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.PowerCableOnshore));

                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "UDN":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.UserDefinedOnshore));
                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "SCN":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.PipelineOnshore));
                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
                case "SKN":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        nNew = CreateNode(GetImageInfo(ComponentType.SinkOnshore));
                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                    }
                    break;
            }
        }
        /// <summary>
        /// Adds an onshore LNG regas node when its button is clicked, after unpushing the toolbar's
        /// other buttons.
        /// </summary>
        private void tbrSchematicLNGRegasOnshore_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            foreach (System.Windows.Forms.ToolBarButton p in tbrSchematicLNGRegasOnshore.Buttons)
            {
                if (p != e.Button)
                {
                    p.Pushed = false;
                }
            }

            if (e.Button.Tag.ToString() == "LNGRegasOnshore")
            {
                Node nNew;
                // Take the appropriate action for the button clicked...

                qsbrMain.Text = @"Position node and click left mouse button.";

                string sImageKey = "LNGRTF_";
                if (mnuLngRtfLngProcessing.Checked)
                { sImageKey += "P"; }
                if (mnuLngRtfMarineInfrastructure.Checked)
                { sImageKey += "J"; }
                // "LNGRTF_" is seven characters long, so a length of 7 means no option was checked
                // and the bare "LNGRTF" key is used. Marine infrastructure alone gives "LNGRTF_J",
                // and both options give "LNGRTF_PJ".
                if (sImageKey.Length == 7)
                { sImageKey = "LNGRTF"; }
                nNew = CreateNode(_ImageInfoList[sImageKey]);

                nNew.Tag = e.Button.Tag;
                schMain.AddNode(nNew);

            }
        }

        /// <summary>
        /// Adds an onshore LNG liquefaction node whose image depends on the processing and marine
        /// infrastructure options.
        /// </summary>
        private void tbrSchematicLngLiquefactionOnshore_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            foreach (System.Windows.Forms.ToolBarButton p in tbrSchematicLngLiquefactionOnshore.Buttons)
            {
                if (p != e.Button)
                {
                    p.Pushed = false;
                }
            }

            if (e.Button.Tag.ToString() == "LngLiquefactionOnshore")
            {
                Node nNew;
                // Take the appropriate action for the button clicked...

                qsbrMain.Text = @"Position node and click left mouse button.";
                
                var hasLngLiquefactionOnshore = mnuLngLiqProcessing.Checked;
                var hasLngMarineInfrastructure = mnuLngLiqMarineInfrastructure.Checked;
                // The berth type is always Default here, so only the two menu checks change the
                // image.
                LngMarineInfrastructureBerthType LngLiquefactionBerthType = LngMarineInfrastructureBerthType.Default;

                var imageInfo =
                    GetLiquefactionImageInfo(hasLngLiquefactionOnshore, hasLngMarineInfrastructure,
                        LngLiquefactionBerthType);

                nNew = CreateNode(imageInfo);

                nNew.Tag = e.Button.Tag;
                schMain.AddNode(nNew);
            }
        }
        /// <summary>
        /// Common toolbar. HideLabels works as an independent toggle: clicking it unpushes nothing,
        /// while clicking any other button unpushes every button except HideLabels and itself.
        /// </summary>
        private void tbrSchematicCommon_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button != tbnHideLabels)
            {
                foreach (ToolBarButton p in tbrSchematicCommon.Buttons)
                {
                    if (p != tbnHideLabels && p != e.Button)
                    {
                        p.Pushed = false;
                    }
                }
            }

            switch (e.Button.Tag.ToString())
            {
                case "Link":
                    {
                        // The button's pushed state toggles link drawing: pushed starts adding a
                        // link connection, unpushed aborts it and resets the status text.
                        if (e.Button.Pushed)
                        {
                            qsbrMain.Text = @"Select start point, then end point for link.";
                            schMain.AddLink(LinkType.LinkConnection);
                        }
                        else
                        {
                            schMain.AddLinkAbort();
                            qsbrMain.Text = @"Ready.";
                        }
                        break;
                    }
                case "Landfall":
                    {
                        qsbrMain.Text = @"Position node and click left mouse button.";

                        var nNew = CreateNode(GetImageInfo(ComponentType.Landfall));
                        nNew.Tag = e.Button.Tag;
                        schMain.AddNode(nNew);
                        break;
                    }
                case "Annotation":
                    {
                        // The annotation box starts empty and is added only if the edit dialog
                        // returns OK; otherwise the Annotation button is released so the tool is
                        // not left active.
                        var ibxNew = schMain.CreateCanvasInfoBox();
                        ibxNew.Text = string.Empty;
                        if (EditAnnotation("Add annotation", ibxNew) == DialogResult.OK)
                        {
                            qsbrMain.Text = @"Position annotation and click left mouse button.";
                            schMain.AddCanvasInfoBox(ibxNew);
                        }
                        else
                        {
                            tbnAnnotation.Pushed = false;
                        }
                        break;
                    }
                case "HideLabels":
                    {
                        // Follows the button's pushed state, so labels stay hidden while the
                        // button is down.
                        schMain.HideAllInfoBoxes = e.Button.Pushed;
                        break;
                    }
            }
        }

        /// <summary>
        /// Edit variant with the fixed "Edit annotation" caption.
        /// </summary>
        private DialogResult EditAnnotation(InfoBox ibx)
        {
            return (EditAnnotation("Edit annotation", ibx));
        }

        /// <summary>
        /// Shows a modal annotation editor owned by this form and seeded with the box's text. The
        /// box text is overwritten only when the result is OK; the dialog is disposed after use and
        /// its result is returned.
        /// </summary>
        private DialogResult EditAnnotation(string Caption, InfoBox ibx)
        {
            DialogResult retval;
            using (frmAnnotationEdit p = new frmAnnotationEdit(ibx.Text))
            {
                p.Caption = Caption;
                retval = p.ShowDialog(this);
                if (retval == DialogResult.OK)
                {
                    ibx.Text = p.AnnotationText;
                }
            }
            return retval;
        }
        #endregion
    }
}
