/*
 * Handles the schematic canvas events for moving, validating, docking, double-clicking and
 * deleting links between component nodes, and builds the link tooltips and link context menus.
 * Canvas nodes carry a QFieldDevComponent in their Tag and links carry link content (offshore or
 * onshore), so each handler reads those tags, updates the project model through _qproject
 * (CreateLink, RemoveLink, CalculateAll) and then refreshes links, messages or totals. Connection
 * validation decides by pairs of component types before the canvas commits a link. A link move
 * rewires every linking component in the link content and records inverse actions, so a circular
 * network found while recalculating can be rolled back. Tooltip and menu values are converted into
 * the default unit of each unit category before display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Exceptions;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.QuestorShared;
using FarPoint.Win.Spread;

namespace RalnoTo.Questor.Presentation
{
    partial class frmSchematic
    {

        #region Events

        /// <summary>
        /// Runs after the user drags one end of a link onto another node. When NewLink is null
        /// nothing changes apart from the status text being reset.
        /// </summary>
        private void schMain_MoveLinkFinished(object sender, MoveLinkFinishedEventArgs e)
        {            
            if (e.NewLink != null)
            {
                Cursor.Current = Cursors.WaitCursor;

                LinkConnection lnkOld = e.PreviousLink;

                // These are the components that have changed
                QFieldDevComponent sourceFixed = (QFieldDevComponent)lnkOld.StartNode.Tag;
                QFieldDevComponent destinationOld = (QFieldDevComponent)lnkOld.EndNode.Tag;

                // These are the components that will change
                QFieldDevComponent sourceNew = (QFieldDevComponent)e.NewLink.StartNode.Tag;
                QFieldDevComponent destinationNew = (QFieldDevComponent)e.NewLink.EndNode.Tag;

                // The move is accepted only when the old and new endpoint pairs are both offshore
                // pipeline links or both onshore pipeline links, so link content of one kind never
                // lands on a link of the other kind. Any other combination tells the canvas to
                // abort.
                if (
                    (QFieldDevProject.IsPipelineOffshoreLink(sourceFixed.ComponentType, destinationOld.ComponentType) &&
                     QFieldDevProject.IsPipelineOffshoreLink(sourceNew.ComponentType, destinationNew.ComponentType)) ||
                    (QFieldDevProject.IsPipelineOnshoreLink(sourceFixed.ComponentType, destinationOld.ComponentType) &&
                     QFieldDevProject.IsPipelineOnshoreLink(sourceNew.ComponentType, destinationNew.ComponentType))
                   )
                {
                    // The pipelines and cables in the link travel with it, because the content tag
                    // is handed from the old canvas link to the new one.
                    ILinkContent lnk = (ILinkContent)lnkOld.Tag;
                    e.NewLink.Tag = lnk;

                    // Inverse actions from every rewiring are gathered here so the whole move can
                    // be reverted together if recalculation fails.
                    List<Action> changesToUndo = new List<Action>();
                    // Iterate through the components in the link, if the connection has already been created for the new canvas link
                    // mark as to be undone, if not, undo the opposite change 
                    if (lnk != null)
                    foreach (QFieldDevComponent componentInLink in lnk.All.Components)
                    {
                        // An unchanged start node means the end was dragged, so the source stays
                        // fixed and the destination swaps from old to new. Otherwise the start was
                        // dragged, and the old destination acts as the fixed end while the source
                        // swaps from sourceFixed to sourceNew. Example: A->B dragged to A->C gives
                        // sourceFixed == sourceNew == A, so each linking component is disconnected
                        // from B and connected to C.
                        if (sourceFixed == sourceNew)
                        {
                            changesToUndo.AddRange(
                                MoveLinkComponentConnectionUpdate(componentInLink, sourceFixed, destinationOld, destinationNew));
                        }
                        else
                        {
                            changesToUndo.AddRange(
                                MoveLinkComponentConnectionUpdate(componentInLink, destinationOld, sourceFixed, sourceNew));
                        }
                    }

                    // Changes are applied and the project recalculated only after every linking
                    // component has been rewired. A QInvalidNetworkException thrown anywhere in
                    // this step triggers the rollback below.
                    try
                    {
                        if (sourceFixed == sourceNew)
                        {
                            MoveLinkApplyChanges(sourceFixed, destinationOld, destinationNew);
                        }
                        else
                        {
                            MoveLinkApplyChanges(destinationOld, sourceFixed, sourceNew);
                        }
                    }
                    catch (QInvalidNetworkException)
                    {
                        MessageBox.Show(this, "Circular network detected. Restoring previous configuration.", "Error moving link", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // AbortOperation makes the canvas restore the previous link. The undo
                        // actions then run in the order they were recorded, and each pair removes
                        // the new connection before recreating the old one.
                        e.AbortOperation = true;
                        foreach (Action action in changesToUndo)
                        {
                            action();
                        }
                    }
                }
                else
                {
                    e.AbortOperation = true;
                }
                // Runs for accepted, aborted and rolled-back moves alike, so the canvas always
                // redraws the link and the message list.
                RefreshLink(e.NewLink);
                RefreshAllMessages();
                Cursor.Current = Cursors.Default;
            }
            qsbrMain.Text = "Ready";
        }

        /// <remarks>
        /// This uses three assumptions that may not be correct:
        /// 1) If the source of the link connects to the component then the IO must be an OUTPUT. Not necessarily true (see GP Gas bug TA).
        /// 2) If the destination of the link connects to the component then the IO must be an INPUT. Not necessarily true (see GP Gas bug TA).
        /// 3) Only one IO per component. True now (technically we did have an edge case with the gas production FPSO). Not guarenteed in the future.
        /// </remarks>
        private IEnumerable<Action> MoveLinkComponentConnectionUpdate(
            QFieldDevComponent componentInLink, 
            QFieldDevComponent fixedEndpoint,
            QFieldDevComponent changedEndpointOld,
            QFieldDevComponent changedEndpointNew)
        {
            // Moves one linking component from the old changed endpoint to the new one, and
            // applies the change to the project immediately. The direction is chosen from the
            // fixed endpoint: if it already has an outbound link to the component, the component
            // is treated as the source of its link to the changed end; otherwise the changed end
            // is treated as feeding the component. The returned list holds two inverse actions:
            // remove the new link, then recreate the old one.
            List<Action> undoActions = new List<Action>();

            if (fixedEndpoint.OutboundLinks.Contains(componentInLink))
            {
                _qproject.RemoveLink(componentInLink, changedEndpointOld);
                _qproject.CreateLink(componentInLink, changedEndpointNew);

                // The lambdas capture this call's parameters, so running them later reverses
                // exactly this component's rewiring even though the caller loops over many
                // components.
                undoActions.Add(() => _qproject.RemoveLink(componentInLink, changedEndpointNew));
                undoActions.Add(() => _qproject.CreateLink(componentInLink, changedEndpointOld));
            }
            else
            {
                _qproject.RemoveLink(changedEndpointOld, componentInLink);
                _qproject.CreateLink(changedEndpointNew, componentInLink);

                undoActions.Add(() => _qproject.RemoveLink(changedEndpointNew, componentInLink));
                undoActions.Add(() => _qproject.CreateLink(changedEndpointOld, componentInLink));
            }

            return undoActions;
        }

        /// <summary>
        /// Commits pending changes on the three affected endpoint components and then recalculates
        /// the whole project. The caller relies on an exception from here to detect a circular
        /// network, so it must run only after all rewiring is done.
        /// </summary>
        private void MoveLinkApplyChanges(
            QFieldDevComponent fixedEndpoint,
            QFieldDevComponent changedEndpointOld,
            QFieldDevComponent changedEndpointNew)
        {
            fixedEndpoint.ApplyChanges();
            changedEndpointOld.ApplyChanges();
            changedEndpointNew.ApplyChanges();

            _qproject.CalculateAll();
        }
        /// <summary>
        /// Delete removes a single kind of selection, chosen in this order of priority: the
        /// selected link, then the selected info box, then the selected nodes. Deleting an info box
        /// leaves deleted false, so totals and option lists are not refreshed for it.
        /// </summary>
        private void schMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                bool deleted = false;
                if (schMain.SelectedLink != null)
                {
                    deleted = DeleteLink(schMain.SelectedLink);
                }
                else if (schMain.SelectedInfoBox != null)
                {
                    CanvasInfoBox cinf = schMain.SelectedInfoBox as CanvasInfoBox;
                    if (cinf != null)
                        DeleteCanvasInfoBox(cinf);
                }
                else
                {
                    NodeList deletedNodes = schMain.SelectedNodes;                    
                    if (deletedNodes.Count > 0)
                        deleted = DeleteNodes(deletedNodes);
                }

                if (deleted)
                {
                    // Cost totals, the result table scroll position and the decommissioning and
                    // report option lists are refreshed only after a link or node deletion reports
                    // success.
                    UpdateTotal();
                    // Reset the the scroll position of the Result Table to the top.
                    treelstCostSummary.TopVisibleNodeIndex = 0;

                    UpdateDecommOptions();
                    UpdateReportDecommOptions();
                    UpdateReportCostOptions();
                }
            }

            // Moved Keyboard shortcut for Support Tools (atl + s) here since we need the form got focus first to be able to catch the key event
            if (e.KeyCode == Keys.S)
            {
                // Either Alt+S or Ctrl+S opens the support tools menu. A plain S press does
                // nothing here.
                if (e.Alt || e.Control)
                {
                    SupportToolsMenuVisible(true);
                }
            }
        }

        /// <summary>
        /// A docked connection, where one node is dropped onto another, follows different rules
        /// from an ordinary link drag, so the two are validated separately.
        /// </summary>
        private void schMain_ValidateConnection(object sender, ValidateConnectionEventArgs e)
        {
            if (e.Type == ConnectionType.DockedConnection)
                ValidateDockedConnection(e);
            else
                ValidateLinkConnection(e);
        }

        /// <summary>
        /// Leaves IsValid untouched when the end node does not hold a component. The start node's
        /// tag may be either a string code or a component, and each case is checked differently.
        /// </summary>
        private void ValidateDockedConnection(ValidateConnectionEventArgs e)
        {
            QFieldDevComponent child = e.End.Tag as QFieldDevComponent;
            if (child != null)
            {
                // A string tag on the start node is matched against a fixed set of codes. Most of
                // these accept only a MetaSubstructure child, "TX" accepts any substructure, and
                // any other string is rejected.
                if (e.Start.Tag is string)
                {
                    switch (e.Start.Tag.ToString())
                    {
                        case "JK":
                        case "BA":
                        case "TA":
                        case "SE":
                        case "TL":
                        case "SB":
                        case "GB":
                        case "CYL":
                            e.IsValid = child.ComponentType == ComponentType.MetaSubstructure;
                            break;
                        case "TX":
                            e.IsValid = child.IsSubstructure();
                            break;
                        default:
                            e.IsValid = false;
                            break;
                    }
                }
                else
                {
                    // Docking two components requires one side to be a MetaSubstructure and the
                    // other a substructure. The start component's IsLinkValid must then accept the
                    // child in at least one direction.
                    QFieldDevComponent se = (QFieldDevComponent)e.Start.Tag;
                    if ((se.ComponentType == ComponentType.MetaSubstructure && child.IsSubstructure()) ||
                        (child.ComponentType == ComponentType.MetaSubstructure && se.IsSubstructure()))
                    {
                        e.IsValid = se.IsLinkValid(child, LinkDirection.Outbound) || se.IsLinkValid(child, LinkDirection.Inbound);
                    }
                    else
                    {
                        e.IsValid = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called both when a drag begins, with End null, and when the drag hovers over or drops
        /// onto a target. The rules are tested in order and the first match decides, so placing a
        /// new type pair above an existing branch changes its outcome. Pairs not listed fall
        /// through to both components' own IsLinkValid.
        /// </summary>
        private void ValidateLinkConnection(ValidateConnectionEventArgs e)
        {
            QFieldDevComponent comp = e.Start.Tag as QFieldDevComponent;

            // A start node that does not hold a component leaves IsValid unchanged.
            if (comp != null)
            {
                if (e.End == null)
                {
                    if (comp.ComponentType == ComponentType.Manifold)
                    {
                        // Allow a manifold to have two connections to allow the "passthru" functionality
                        e.IsValid = comp.InboundLinks.Count + comp.OutboundLinks.Count < 2;
                    }
                    else if (comp.ComponentType == ComponentType.Reservoir)
                    {
                        // You cannot drag anything from a reservoir node
                        e.IsValid = false;
                    }
                    else
                    {
                        // By default, should only be allowed to drag out of non-substructures
                        e.IsValid = !comp.IsSubstructure();
                    }
                }
                else
                {
                    // A target node that does not hold a component also leaves IsValid unchanged.
                    QFieldDevComponent endcomp = e.End.Tag as QFieldDevComponent;
                    if (endcomp != null)
                    {
                        // Tested before any type rule, so an existing output connection from Start
                        // to End rejects the link whatever the component types are.
                        if (e.Start.GetConnectedNodes(NodeConnectionType.Output).Contains(e.End.ID))
                        {
                            // No circular pipeline networks connecting from OUT -> IN
                            e.IsValid = false;
                        }
                        else if (e.MovingLink &&
                                 !QFieldDevProject.IsPipelineOffshoreLink(comp.ComponentType, endcomp.ComponentType) &&
                                 !QFieldDevProject.IsPipelineOnshoreLink(comp.ComponentType, endcomp.ComponentType))
                        {
                        // No new links created when one node drops onto another
                        // As an example, if a reservoir (start node) gets dropped on a terminal (end node) then this results in a new link being made between the reservoir and terminal which is undesirable.
                            e.IsValid = false;
                        }
                        else if ((comp.ComponentType == ComponentType.MetaSubstructure && endcomp.IsSubstructure()) ||
                                 (endcomp.ComponentType == ComponentType.MetaSubstructure && comp.IsSubstructure()))
                        {
                            // No subsea pipeline link between substructures
                            e.IsValid = false;
                        }
                        else if (comp.ComponentType == ComponentType.MetaSubstructure && 
                                 endcomp.ComponentType == ComponentType.MetaSubstructure)
                        {
                            // Valid link between two substructures
                            e.IsValid = true;
                        }
                        else if (comp.ComponentType == ComponentType.MetaSubstructure && 
                                 endcomp.ComponentType == ComponentType.Template)
                        {
                            // MetaSubstructure to Template is accepted here without asking either
                            // component's IsLinkValid.
                            e.IsValid = true;
                        }
                        else if (comp.ComponentType == ComponentType.MetaSubstructure && 
                                 endcomp.ComponentType == ComponentType.Reservoir)
                        {
                            // Valid link between substructure and reservoir
                            e.IsValid = true;
                        }
                        else if (comp.ComponentType == ComponentType.MetaSubstructure && 
                                 endcomp.ComponentType == ComponentType.NitrogenSource)
                        {
                            // No new links allowed if it already has an inbound link
                            if (endcomp.InboundLinks.Count > 0)
                            {
                                // A nitrogen source accepts at most one inbound link. For example,
                                // with one inbound link already present, a second substructure
                                // link is refused.
                                e.IsValid = false;
                            }
                            else
                            {
                                // Valid link between substructure and nitrogen source
                                e.IsValid = true;
                            }
                        }
                        else if (comp.ComponentType == ComponentType.Manifold 
                                 && endcomp.ComponentType == ComponentType.MetaSubstructure)
                        {
                            // Substructure and manifold can have two links coming into them
                            e.IsValid = comp.InboundLinks.Count + comp.OutboundLinks.Count < 2;
                        }
                        else if (endcomp.ComponentType == ComponentType.Manifold 
                                 && comp.ComponentType == ComponentType.MetaSubstructure)
                        {
                            // Mirror of the previous rule with the manifold as the target. For
                            // example, a manifold with one inbound and one outbound link has a
                            // count of 2, so it is refused.
                            e.IsValid = endcomp.InboundLinks.Count + endcomp.OutboundLinks.Count < 2;
                        }
                        else if (comp.ComponentType == ComponentType.NitrogenSource &&
                                 endcomp.ComponentType == ComponentType.ManifoldOnshore)
                        {
                            // This pair and the explicit pairs that follow are accepted outright.
                            // Each one covers only the listed start-to-end direction; the reverse
                            // pair falls through to later rules.
                            e.IsValid = true;
                        }
                        else if (comp.ComponentType == ComponentType.Junction &&
                                 endcomp.ComponentType == ComponentType.Junction)
                        {
                            e.IsValid = true;
                        }
                        else if ((comp.ComponentType == ComponentType.WellHead &&
                                  endcomp.ComponentType == ComponentType.MetaSubstructure) ||
                                 (comp.ComponentType == ComponentType.WellHead &&
                                  endcomp.ComponentType == ComponentType.Reservoir) ||
                                 (comp.ComponentType == ComponentType.WellHead &&
                                  endcomp.ComponentType == ComponentType.Template) ||
                                 (comp.ComponentType == ComponentType.WellHead &&
                                  endcomp.ComponentType == ComponentType.InjectionWell))
                        {
                            e.IsValid = true;
                        }
                        else if (comp.ComponentType == ComponentType.WaterSource &&
                                 endcomp.ComponentType == ComponentType.WaterInjectionWell)
                        {
                            e.IsValid = true;
                        }
                        else if (comp.ComponentType == ComponentType.InjectionWell &&
                                 endcomp.ComponentType == ComponentType.InjectionWell)
                        {
                            e.IsValid = true;
                        }
                        else if (comp.ComponentType == ComponentType.ManifoldOnshore &&
                                 endcomp.ComponentType == ComponentType.ManifoldOnshore)
                        {
                            e.IsValid = true;
                        }
                        else if (comp.ComponentType == ComponentType.SeismicObstructionQuestor &&
                                 endcomp.ComponentType == ComponentType.ManifoldOnshore)
                        {
                            e.IsValid = true;
                        }
                        else
                        {
                            // Fallback that requires both sides to agree: the start component must
                            // accept an outbound link to the target, and the target must accept an
                            // inbound link from the start.
                            e.IsValid = comp.IsLinkValid(endcomp, LinkDirection.Outbound) && endcomp.IsLinkValid(comp, LinkDirection.Inbound);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Docking is written to the model first, then the project is recalculated so messages
        /// reflect the new connection.
        /// </summary>
        private void schMain_DockConnectionCreated(object sender, DockConnectionCreatedEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            PerformDocking(e.DockConnectionAdded);
            _qproject.CalculateAll();
            RefreshAllMessages();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The model link always runs from the MetaSubstructure side when the start node holds one;
        /// otherwise the end component is passed first. The node whose component is passed first to
        /// CreateLink becomes ForeNode, which keeps the canvas and the model agreeing on which side
        /// leads.
        /// </summary>
        private void PerformDocking(DockConnection connection)
        {
            QFieldDevComponent start = (QFieldDevComponent)connection.StartNode.Tag;
            QFieldDevComponent end = (QFieldDevComponent)connection.EndNode.Tag;

            if (start.ComponentType == ComponentType.MetaSubstructure)
            {  // Substructure is the end point, so swap them round
                _qproject.CreateLink(start, end);
                connection.ForeNode = connection.StartNode;
            }
            else
            {
                _qproject.CreateLink(end, start);
                connection.ForeNode = connection.EndNode;
            }
        }

        /// <summary>
        /// Clicking the arrowhead edits the component held in the arrow's tag. Clicking the line
        /// itself opens the pipeline dialog that matches the link kind. The refresh afterwards runs
        /// once the modal dialog closes, and also when neither branch matched.
        /// </summary>
        private void schMain_LinkDoubleClick(object sender, LinkDoubleClickEventArgs e)
        {
            QFieldDevComponent source = e.LinkSelected.StartNode.Tag as QFieldDevComponent;
            QFieldDevComponent destination = e.LinkSelected.EndNode.Tag as QFieldDevComponent;

            if (destination != null && source != null)
            {
                if (e.Arrow != null)
                { // Clicked on arrowhead, so edit the destination component
                    QFieldDevComponent idNode = e.Arrow.Tag as QFieldDevComponent;
                    if (idNode != null)
                        EditComponent(idNode);
                }
                else if (QFieldDevProject.IsPipelineOffshoreLink(source.ComponentType, destination.ComponentType))
                { // Link line clicked, so edit the linking components
                    OffshoreLinkContent pipeLink = (OffshoreLinkContent)e.LinkSelected.Tag;
                    // The using block disposes the dialog after ShowDialog returns, because a form
                    // shown modally is not disposed when it closes.
                    using (Form frmPipe = new frmPipeline(
                            this, source, destination, pipeLink, 
                            _qproject, frmPipeline.AdditionalOperation.None))
                    {
                        frmPipe.ShowDialog(this);
                    }
                }
                else if (QFieldDevProject.IsPipelineOnshoreLink(source.ComponentType, destination.ComponentType))
                {
                    // An onshore link may have no content yet. Empty content is created and stored
                    // on the link before the dialog opens, so edits made in the dialog stay
                    // attached to the link.
                    OnshoreLinkContent linkContent = e.LinkSelected.Tag as OnshoreLinkContent;
                    if (linkContent == null)
                    {
                        linkContent = new OnshoreLinkContent();
                        e.LinkSelected.Tag = linkContent;
                    }
                    using (Form frmPipe = new frmPipelineOnshore(
                            this, source, destination, linkContent,
                            _qproject, false))
                    {
                        frmPipe.ShowDialog(this);
                    }
                }
                RefreshLink(e.LinkSelected, true);
                RefreshAllMessages();
            }
        }

        /// <summary>
        /// Start and end connection points are chosen by separate helpers, and each helper receives
        /// both nodes.
        /// </summary>
        private void schMain_PickNodeConnectionPointsForLink(object sender, PickNodeConnectionPointsForLinkEventArgs e)
        {
            e.ConnectionPointOnStartNode = PickConnectionPointForStartNode(e.StartNode, e.EndNode);
            e.ConnectionPointOnEndNode = PickConnectionPointForEndNode(e.StartNode, e.EndNode);
        }

        /// <summary>
        /// Only link arrows produce tooltips, and the text comes from the component in the arrow's
        /// tag. It starts with the alias, then adds length, nonzero flowrates and nominal diameter
        /// for pipelines, or length and power for offshore power cables. Each later part begins
        /// with a newline, so the alias stays on the first line.
        /// </summary>
        private void schMain_LinkTooltipRequest(object sender, LinkTooltipRequestEventArgs e)
        {
            LinkCustomArrow arrow = e.Arrow;

            if (arrow != null)
            {
                QFieldDevComponent qfdc = arrow.Tag as QFieldDevComponent;
                IComponentPipeline pipe = qfdc as IComponentPipeline;
                StringBuilder sb = new StringBuilder();

                if (qfdc != null)
                {
                    sb.Append(qfdc.Alias);
                }

                if (pipe != null)
                {
                    // Values are rounded to three significant figures.
                    QPrecision fourSf = new QPrecision(QPrecisionType.SignificantFigures, 3);

                    sb.Append(GetLengthText(pipe.LengthKm(), fourSf));

                    // The liquid flow label is read from the component's HCLiquidFlowName property
                    // instead of being fixed text.
                    string hcLiquidFlowTypeName = (qfdc as IQTechnicalEngine).Properties["HCLiquidFlowName"].ToString();
                    sb.Append(GetFlowrateText(
                        hcLiquidFlowTypeName,
                        pipe.FlowHCLiquidm3pers(),
                        QUnitCategoryID.Flowrate,
                        QUnitID.m3pers,
                        fourSf));

                    sb.Append(GetFlowrateText("Gas flowrate", pipe.FlowGasMMscfd(), QUnitCategoryID.VolumeFlowrateMass, QUnitID.MMscfd, fourSf));
                    sb.Append(GetFlowrateText("Water flowrate", pipe.FlowWaterm3pers(), QUnitCategoryID.Flowrate, QUnitID.m3pers, fourSf));

                    // The diameter goes through Round only, with no unit conversion, and is
                    // labelled with the default DimensionlessLength abbreviation.
                    sb.AppendFormat(
                        "{0}Nominal diameter: {1} {2}", Environment.NewLine, fourSf.Round(pipe.DiameterNominal()), UnitHandler.DefaultUnitAbbreviation(QUnitCategoryID.DimensionlessLength));
                }
                else
                {
                    PowerCableOffshore powerCable = qfdc as PowerCableOffshore;
                    if (powerCable != null)
                    {
                        QPrecision fourSf = new QPrecision(QPrecisionType.SignificantFigures, 3);
                        QProperties properties = ((IQTechnicalEngine)powerCable).Properties;

                        sb.Append(GetPropertyText(properties["Length"], fourSf));
                        sb.Append(GetPropertyText(properties["Power"], fourSf));
                    }
                }
                e.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Reads the value in the default unit of its own category and formats it as a new line of
        /// the form name, colon, value and unit abbreviation.
        /// </summary>
        private static string GetPropertyText(QValue value, QPrecision precision)
        {
            QUnit unit = value.QUnitCategory.DefaultQUnit;
            return string.Format("{0}{1}: {2} {3}", Environment.NewLine, value.DisplayName, value.ToDouble(precision, unit.ID), unit.Abbr);
        }

        private static string GetLengthText(double length_km, QPrecision precision)
        {
            return string.Format("{0}Length: {1}", Environment.NewLine, RoundAndUnitise(length_km, QUnitID.kilometre, QUnitCategoryID.Length, precision));
        }

        /// <summary>
        /// A flowrate of zero or less yields an empty string, so that flow type is left out of the
        /// tooltip. For example, a pipeline with no gas shows no gas line.
        /// </summary>
        private static string GetFlowrateText(string flowTypeText, double totalFlowrate, QUnitCategoryID flowrateUnitCategory, QUnitID flowrateUnit, QPrecision precision)
        {
            string flowText = string.Empty;
            if(totalFlowrate > 0)
            {
                flowText = string.Format("{0}{1}: {2}", Environment.NewLine, flowTypeText, RoundAndUnitise(totalFlowrate, flowrateUnit, flowrateUnitCategory, precision));
            }
            return flowText;
        }

        /// <summary>
        /// Converts the value from its given unit into the category's default unit first and rounds
        /// afterwards, so the rounding applies to the number that is actually shown.
        /// </summary>
        private static string RoundAndUnitise(double value, QUnitID valueUnit, QUnitCategoryID unitCategory, QPrecision precision)
        {
            QUnitCategory qUnitCategory = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(unitCategory);
            // Get the global unit.
            QUnit defaultUnit = qUnitCategory.DefaultQUnit;

            // Convert to global setting.
            string valueString = precision.Round(qUnitCategory.Convert(valueUnit, defaultUnit.ID, value)).ToString();
            string unitString = defaultUnit.Abbr;

            return string.Format("{0} {1}", valueString, unitString);
        }

        /// <summary>
        /// Builds a new menu on every request. Offshore links get a default show-all item,
        /// change-end items, an info box toggle, add pipeline and add power cable items, and one
        /// submenu per pipeline and power cable. Onshore links get the same set without power
        /// cables. Delete link is always added last.
        /// </summary>
        private void schMain_LinkContextMenuRequest(object sender, LinkContextMenuRequestEventArgs e)
        {
            LinkConnection link = e.LinkSelected;
            ContextMenu ctxmnu = new ContextMenu();
            QFieldDevComponent fsource = (QFieldDevComponent)(link.StartNode.Tag);
            QFieldDevComponent fdstn = (QFieldDevComponent)(link.EndNode.Tag);

            if (QFieldDevProject.IsPipelineOffshoreLink(fsource.ComponentType, fdstn.ComponentType))
            {
                OffshoreLinkContent linked = (OffshoreLinkContent)link.Tag;

                MenuItem item = new MenuItem("Show all pipelines and power cables in link", LinkContextMenu_EditAllPipelines_Click);
                item.DefaultItem = true;
                ctxmnu.MenuItems.Add(item);

                AddMoveLinkContextMenuItems(ctxmnu, link);

                if (link.InfoBox != null)
                {
                    MenuItem infItem = ctxmnu.MenuItems.Add("Show link information", LinkContextMenu_InfoBox_Click);
                    // The check mark mirrors the info box's requested visibility. The item is
                    // disabled while all info boxes are hidden or when the link holds no pipelines
                    // or power cables.
                    infItem.Checked = ((InfoBox)link.InfoBox).VisibilityRequested;

                    // disable link info box option if nothing present in link
                    bool disableLinkInfoBox = !linked.Pipeline.Components.Any() && !linked.PowerCable.Components.Any();
                    infItem.Enabled = !schMain.HideAllInfoBoxes && !disableLinkInfoBox;
                }

                MenuItem liniteml = new MenuItem("Add pipeline...", LinkContextMenu_AddPipeline_Click);
                ctxmnu.MenuItems.Add(liniteml);
                
                MenuItem linitemp = new MenuItem("Add power cable...", LinkContextMenu_AddPowerCable_Click);
                ctxmnu.MenuItems.Add(linitemp);

                foreach (Pipeline pipeOffshore in linked.Pipeline.Components)
                {
                    ctxmnu.MenuItems.Add(CreateLinkingComponentContextMenu(pipeOffshore));
                }
                foreach (PowerCableOffshore power in linked.PowerCable.Components)
                {
                    ctxmnu.MenuItems.Add(CreateLinkingComponentContextMenu(power));
                }
                ctxmnu.MenuItems.Add("-");
            }

            if (QFieldDevProject.IsPipelineOnshoreLink(fsource.ComponentType, fdstn.ComponentType))
            {
                OnshoreLinkContent linkedonshore = link.Tag as OnshoreLinkContent;
                // Missing onshore content is created and stored on the link so the menu and its
                // handlers have content to work with.
                if (linkedonshore == null)
                {
                    linkedonshore = new OnshoreLinkContent();
                    link.Tag = linkedonshore;
                }
                MenuItem itemonshore = new MenuItem("Show all pipelines in link", LinkContextMenu_EditAllPipelines_Click);
                itemonshore.DefaultItem = true;
                ctxmnu.MenuItems.Add(itemonshore);

                AddMoveLinkContextMenuItems(ctxmnu, link);

                if (link.InfoBox != null)
                {
                    MenuItem infItem = ctxmnu.MenuItems.Add("Show link information", LinkContextMenu_InfoBox_Click);
                    infItem.Checked = ((InfoBox)link.InfoBox).VisibilityRequested;

                    // disable link info box option if nothing present in link
                    bool disableLinkInfoBox = !linkedonshore.Pipeline.Components.Any();
                    // The onshore link info toggle is disabled when all info boxes are hidden or
                    // when the link holds no pipelines.
                    infItem.Enabled = !schMain.HideAllInfoBoxes && !disableLinkInfoBox;
                }


                MenuItem linitem = new MenuItem("Add pipeline...", LinkContextMenu_AddPipeline_Click);
                ctxmnu.MenuItems.Add(linitem);

                foreach (PipelineOnshore pipeOnshore in linkedonshore.Pipeline.Components)
                {
                    ctxmnu.MenuItems.Add(CreateLinkingComponentContextMenu(pipeOnshore));
                }
                ctxmnu.MenuItems.Add("-");
            }

            MenuItem deleteitem = new MenuItem("Delete link", LinkContextMenu_Delete_Click);
            ctxmnu.MenuItems.Add(deleteitem);

            e.ContextMenu = ctxmnu;
        }

        private void AddMoveLinkContextMenuItems(ContextMenu ctxmnu, LinkConnection lnk)
        {
            // Each item names the alias of the node at the end it will move, so the two items with
            // the same prefix can be told apart.
            MenuItem moveSource = new MenuItem( "Change link end (" + ((QFieldDevComponent)lnk.StartNode.Tag).Alias + ")", LinkContextMenu_MoveSource_Click);
            ctxmnu.MenuItems.Add(moveSource);

            MenuItem moveDestination = new MenuItem( "Change link end (" + ((QFieldDevComponent)lnk.EndNode.Tag).Alias + ")", LinkContextMenu_MoveDestination_Click);
            ctxmnu.MenuItems.Add(moveDestination);
        }


        #endregion

        #region Menu handlers for link context menu

        /// <summary>
        /// Builds one submenu per linking component, titled with its escaped alias. Edit is the
        /// default item. Decommissioning editing appears only for components implementing either
        /// decommissioning cost interface. Ghost CAPEX is always offered, while OPEX and
        /// decommissioning ghosting appear only when the component allows them. The ghost items
        /// carry the component in their Tag for their click handlers to read back.
        /// </summary>
        private MenuItem CreateLinkingComponentContextMenu(QFieldDevComponent component)
        {
            MenuItem root = new MenuItem(CreateMenuItemText(component));
            // Create the default menu item first
            root.MenuItems.Add("Edit / view cost estimate", LinkContextMenu_EditLinkingComponent_Click).DefaultItem = true;

            if (component is IQDecommCostEngine || component is IQDecommDefaultCostEngine)
            {
                root.MenuItems.Add("Edit / view decommissioning", LinkContextMenu_EditDecommLinkingComponent_Click);
            }

            root.MenuItems.Add("-");
            MenuItem ghostcapex = root.MenuItems.Add("Ghost CAPEX", LinkContextMenu_GhostCapex_Click);
            ghostcapex.Checked = component.GhostedCapex;
            ghostcapex.Tag = component;

            if (component.IsOpexGhostable)
            {
                MenuItem ghostopex = root.MenuItems.Add("Ghost OPEX", LinkContextMenu_GhostOpex_Click);
                ghostopex.Checked = component.GhostedOpex;
                ghostopex.Tag = component;
            }

            if (component.IsDecommGhostable)
            {
                MenuItem ghostdecomm = root.MenuItems.Add("Ghost decommissioning", LinkContextMenu_GhostDecomm_Click);
                ghostdecomm.Checked = component.GhostedDecomm;
                ghostdecomm.Tag = component;
            }

            root.MenuItems.Add("-");
            root.MenuItems.Add("Delete", LinkContextMenu_DeleteLinkingComponent_Click);

            return root;
        }

        /// <summary>
        /// Toggles CAPEX ghosting. Ghosting removes the component from the cost tree list and
        /// clears its Tag; unghosting adds it back and, for cost engines, reruns
        /// Component_Calculated to repopulate its row. Totals are recalculated because CAPEX feeds
        /// them.
        /// </summary>
        private void LinkContextMenu_GhostCapex_Click(object sender, EventArgs e)
        {
            QFieldDevComponent comp = ((MenuItem)sender).Tag as QFieldDevComponent;
            if (comp != null)
            {
                comp.GhostedCapex = !comp.GhostedCapex;
                if (comp.GhostedCapex)
                {
                    RemoveFromTreeList(comp);
                    comp.Tag = null;
                }
                else
                {
                    AddToTreeList(comp);
                    if (comp is IQCostEngine)
                        Component_Calculated(comp);
                }
                
                UpdateTotal();
                RefreshAllLinks(true);
            }
        }

        /// <summary>
        /// Toggling OPEX ghosting only redraws the links; the totals and the cost tree list are
        /// left as they are.
        /// </summary>
        private void LinkContextMenu_GhostOpex_Click(object sender, EventArgs e)
        {
            QFieldDevComponent comp = ((MenuItem)sender).Tag as QFieldDevComponent;
            if (comp != null)
            {
                comp.GhostedOpex = !comp.GhostedOpex;
                RefreshAllLinks(true);
            }
        }

        /// <summary>
        /// Toggling decommissioning ghosting likewise only redraws the links.
        /// </summary>
        private void LinkContextMenu_GhostDecomm_Click(object sender, EventArgs e)
        {
            QFieldDevComponent comp = ((MenuItem)sender).Tag as QFieldDevComponent;
            if (comp != null)
            {
                comp.GhostedDecomm = !comp.GhostedDecomm;
                RefreshAllLinks(true);
            }
        }

        /// <summary>
        /// A single &amp; in menu text marks a keyboard mnemonic, so it is doubled to display
        /// literally. For example, the alias "A&amp;B" appears as A&amp;B instead of an underlined
        /// B.
        /// </summary>
        private static string CreateMenuItemText(QFieldDevComponent component)
        {
            return component.Alias.Replace("&", "&&");
        }

        #endregion
    }
}
