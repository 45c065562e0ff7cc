/*
 * Lays out a project's components as nodes on the schMain schematic, links those nodes and reads
 * the canvas back into persister lists. The Create*GUIBlocks methods walk each network's
 * ComponentsSorted, sort components into per-column ArrayLists of GUIBlock, and pass them to a
 * Draw*GUIBlocks method. That method stacks each column's blocks through DrawBlock and starts the
 * next column to the right of the rectangle the previous column covered. The Create*Links methods
 * find nodes through FindComponentNode, which only sees nodes already added to schMain, so they
 * depend on the blocks having been drawn first. They check schMain.LinkExists before adding a
 * link, and pipeline and cable components are collected into the link's Tag content instead of
 * adding links of their own. The persister methods turn nodes, link connections and canvas info
 * boxes into lists keyed by component ID.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation;

internal partial class frmSchematic : QuestorForm {
    #region OffshoreMethods
    #region ConnectionPoints
    /// <summary>
    /// Chooses a named connection point on nodToPickFor from its own component type and the type of
    /// the component at the other end. For example, a TOPSIDES node facing DRILLING gets
    /// "Drilling", facing BRIDGELINK gets "Centre", and facing anything else gets
    /// "LinkPointBottom"; any type not listed in the switch gets "Centre".
    /// </summary>
    private ConnectionPoint PickConnectionPointForNode(Node nodToPickFor, Node nodOtherEnd) {
        ConnectionPoint Result = null;
        // The as-casts make a null node, or a Tag that is not a QFieldDevComponent, skip the
        // switch, so the method returns null instead of throwing.
        var qComponent1 = nodToPickFor?.Tag as QFieldDevComponent;
        if (qComponent1 != null) {
            var qComponent2 = nodOtherEnd?.Tag as QFieldDevComponent;
            if (qComponent2 != null)
                switch (qComponent1.ComponentType) {
                    case ComponentType.TOPSIDES:
                        if (qComponent2.ComponentType == ComponentType.DRILLING) Result = nodToPickFor.GetConnectionPoint("Drilling");
                        else if (qComponent2.ComponentType == ComponentType.BRIDGELINK) Result = nodToPickFor.GetConnectionPoint("Centre");
                        else Result = nodToPickFor.GetConnectionPoint("LinkPointBottom");

                        break;
                    case ComponentType.SUBSEA:
                        if (qComponent2.ComponentType == ComponentType.DRILLING) Result = nodToPickFor.GetConnectionPoint("Drilling");
                        else Result = nodToPickFor.GetConnectionPoint("Centre");

                        break;
                    case ComponentType.DRILLING: Result = nodToPickFor.GetConnectionPoint("Top"); break;
                    case ComponentType.SUBSTRUCTURE: Result = nodToPickFor.GetConnectionPoint("Base"); break;
                    case ComponentType.SINK:
                        // A sink uses its offshore side only toward TOPSIDES, GBS, SUBSEA or
                        // SUBSTRUCTURE; every other neighbour, onshore types included, gets
                        // "OnshoreSide".
                        if ((qComponent2.ComponentType == ComponentType.TOPSIDES) || (qComponent2.ComponentType == ComponentType.GBS) || (qComponent2.ComponentType == ComponentType.SUBSEA) ||
                            (qComponent2.ComponentType == ComponentType.SUBSTRUCTURE)) Result = nodToPickFor.GetConnectionPoint("OffshoreSide");
                        else Result = nodToPickFor.GetConnectionPoint("OnshoreSide");

                        break;
                    case ComponentType.WELLPADGROUP:
                        // A wellpad group takes "In" only from onshore drilling; all its other
                        // neighbours connect to "Out".
                        if (qComponent2.ComponentType == ComponentType.DRILLINGONSHORE) Result = nodToPickFor.GetConnectionPoint("In");
                        else Result = nodToPickFor.GetConnectionPoint("Out");

                        break;
                    case ComponentType.DRILLINGONSHORE: Result = nodToPickFor.GetConnectionPoint("Base"); break;
                    case ComponentType.SINKEQUIPMENT:
                        // Sink equipment faces production facilities, production equipment and
                        // sinks with "In", and everything else with "Out".
                        if ((qComponent2.ComponentType == ComponentType.PRODUCTIONFACILITY) || (qComponent2.ComponentType == ComponentType.PRODEQUIPMENT)
                            || (qComponent2.ComponentType == ComponentType.SINK)) Result = nodToPickFor.GetConnectionPoint("In");
                        else Result = nodToPickFor.GetConnectionPoint("Out");

                        break;
                    case ComponentType.PRODUCTIONFACILITY:
                        // A production facility receives from wellpad groups and production
                        // equipment on "In" and sends to everything else from "Out".
                        if ((qComponent2.ComponentType == ComponentType.WELLPADGROUP) || (qComponent2.ComponentType == ComponentType.PRODEQUIPMENT)) Result = nodToPickFor.GetConnectionPoint("In");
                        else Result = nodToPickFor.GetConnectionPoint("Out");

                        break;
                    default:

                        //For anything else, go with Centre
                        Result = nodToPickFor.GetConnectionPoint("Centre");
                        break;
                }
        }

        return Result;
    }

    /// <summary>
    /// Create all links between pipeline start and end points, and between the end
    /// points and the opposite start/end point.
    /// </summary>
    private void CreatePipelineLinks() {
        // PIPELINE and SPARBUOY components go through the offshore path and PIPELINEONSHORE
        // through the onshore path; all other types are ignored here.
        foreach (FieldDevelopmentNetwork FDN in _qproject.NetworkList)
            foreach (QFieldDevComponent Comp in FDN.ComponentsSorted)
                if ((Comp.ComponentType == ComponentType.PIPELINE) || (Comp.ComponentType == ComponentType.SPARBUOY))
                    CreatePipelineOffshoreLink(Comp);
                else if (Comp.ComponentType == ComponentType.PIPELINEONSHORE)
                    CreatePipelineOnshoreLink(Comp);
    }

    /// <summary>
    /// Draws the link between the first inbound and the first outbound neighbour of a pipeline-like
    /// component, so both link lists must have an entry at index 0. Both neighbours must already
    /// have nodes on schMain for FindComponentNode to find them.
    /// </summary>
    private void CreatePipelineOffshoreLink(QFieldDevComponent component) {
        #region Offshore
        // Get the in-bound
        var parentComponent = component.InboundLinks[0];
        var childComponent = component.OutboundLinks[0];

        var Node1 = FindComponentNode(parentComponent);
        var Node2 = FindComponentNode(childComponent);

        // check for link
        var Conn = schMain.LinkExists(Node1, Node2);
        OffshoreLinkContent LinkContent;
        // The link is only added when the two nodes are not yet linked; later components between
        // the same pair reuse that link, so one drawn line carries all of them.
        if (Conn == null) {
            var CP1 = PickConnectionPointForStartNode(Node1, Node2);
            var CP2 = PickConnectionPointForEndNode(Node1, Node2);

            Conn = schMain.AddLink(LinkType.DashDotLine, CP1, CP2);

            LinkContent = new OffshoreLinkContent();
            Conn.Tag = LinkContent;
        }
            
        // Reading the content back from Tag covers both the new and the reused link. An existing
        // link between these nodes must therefore carry an OffshoreLinkContent, as the one added
        // by CreateOffshoreLoadingLinks does.
        LinkContent = (OffshoreLinkContent)Conn.Tag;

        // A Pipeline goes into the Pipeline list and a PowerCableOffshore into the PowerCable
        // list. A component of neither class adds nothing to the content but is still added to the
        // tree list below.
        switch (component) {
            case Pipeline pipeline: {
                LinkContent.Pipeline.Add(pipeline);
                break;
            }
            case PowerCableOffshore powerCableOffshore: {
                LinkContent.PowerCable.Add(powerCableOffshore);
                break;
            }
        }

        AddToTreeList(component);
        #endregion
    }

    /// <summary>
    /// Onshore counterpart of CreatePipelineOffshoreLink. It follows the same reuse rule, but with
    /// OnshoreLinkContent, and it needs the component to be a PipelineOnshore for the cast further
    /// down.
    /// </summary>
    private void CreatePipelineOnshoreLink(QFieldDevComponent component) {
        // Get the in-bound
        var parentComponent = component.InboundLinks[0];
        var childComponent = component.OutboundLinks[0];

        var Node1 = FindComponentNode(parentComponent);
        var Node2 = FindComponentNode(childComponent);

        // check for link
        var Conn = schMain.LinkExists(Node1, Node2);
        OnshoreLinkContent LinkContent;
        if (Conn == null) {
            var CP1 = PickConnectionPointForStartNode(Node1, Node2);
            var CP2 = PickConnectionPointForEndNode(Node1, Node2);

            Conn = schMain.AddLink(LinkType.DashDotLine, CP1, CP2);

            LinkContent = new OnshoreLinkContent();
            Conn.Tag = LinkContent;
        }

        // An existing link between these two nodes must carry an OnshoreLinkContent, or this cast
        // throws.
        LinkContent = (OnshoreLinkContent)Conn.Tag;

        LinkContent.Pipeline.Add((PipelineOnshore)component);

        AddToTreeList(component);
    }

    /// <summary>
    /// Create all links between subsea structures
    /// </summary>
    private void CreateSubseaLinks() {
        // Each SUBSEA component is linked to every outbound neighbour, with the subsea node as the
        // start node.
        foreach (FieldDevelopmentNetwork FDN in _qproject.NetworkList)
            foreach (QFieldDevComponent Comp in FDN.ComponentsSorted)
                if (Comp.ComponentType == ComponentType.SUBSEA)
                    foreach (QFieldDevComponent childComp in Comp.OutboundLinks) {
                        var Node1 = FindComponentNode(Comp);
                        var Node2 = FindComponentNode(childComp);

                        // check for link
                        var Conn = schMain.LinkExists(Node1, Node2);
                        // Pairs that are already linked, for example by a pipeline drawn earlier,
                        // are left as they are and keep their existing style.
                        if (Conn == null) {
                            var CP1 = PickConnectionPointForStartNode(Node1, Node2);
                            var CP2 = PickConnectionPointForEndNode(Node1, Node2);

                            var Link = schMain.AddLink(LinkType.DashDotLine, CP1, CP2);
                            SetSubseaLinkStyle(Link);
                        }
                    }
    }

    /// <summary>
    /// Create all links from Wellpads to Drilling components
    /// </summary>
    private void CreateOnshoreDrillingLinks() {
        // For every wellpad group, links both its inbound and its outbound neighbours. The wellpad
        // node is the start node in both loops, so the connection-point pickers always see the
        // wellpad first.
        foreach (FieldDevelopmentNetwork FDN in _qproject.NetworkList)
            foreach (QFieldDevComponent Comp in FDN.ComponentsSorted)
                if (Comp.ComponentType == ComponentType.WELLPADGROUP) {
                    foreach (QFieldDevComponent childComp in Comp.InboundLinks) {
                        var Node1 = FindComponentNode(Comp);
                        var Node2 = FindComponentNode(childComp);

                        // check for link
                        var Conn = schMain.LinkExists(Node1, Node2);
                        if (Conn == null) {
                            var CP1 = PickConnectionPointForStartNode(Node1, Node2);
                            var CP2 = PickConnectionPointForEndNode(Node1, Node2);

                            var Link = schMain.AddLink(LinkType.DashDotLine, CP1, CP2);
                            // Inbound neighbours of a wellpad get the drilling style, while the
                            // outbound loop below uses the wellpad style.
                            SetDrillingLinkStyle(Link);
                        }
                    }

                    foreach (QFieldDevComponent childComp in Comp.OutboundLinks) {
                        var Node1 = FindComponentNode(Comp);
                        var Node2 = FindComponentNode(childComp);

                        // check for link
                        var Conn = schMain.LinkExists(Node1, Node2);
                        if (Conn == null) {
                            var CP1 = PickConnectionPointForStartNode(Node1, Node2);
                            var CP2 = PickConnectionPointForEndNode(Node1, Node2);

                            var Link = schMain.AddLink(LinkType.DashDotLine, CP1, CP2);
                            SetWellpadLinkStyle(Link);
                        }
                    }
                }
    }

    /// <summary>
    /// Create all links from bridgelink to wellpad and
    /// from production to bridgelink
    /// </summary>
    private void CreateBridgeLinkLinks() {
        // Only the inbound neighbours of a bridge link are linked here, with the bridge-link node
        // as the start node and the bridge-link style.
        foreach (FieldDevelopmentNetwork FDN in _qproject.NetworkList)
            foreach (QFieldDevComponent Comp in FDN.ComponentsSorted)
                if (Comp.ComponentType == ComponentType.BRIDGELINK) {
                    foreach (QFieldDevComponent childComp in Comp.InboundLinks) {
                        var Node1 = FindComponentNode(Comp);
                        var Node2 = FindComponentNode(childComp);

                        // check for link
                        var Conn = schMain.LinkExists(Node1, Node2);
                        if (Conn == null) {
                            var CP1 = PickConnectionPointForStartNode(Node1, Node2);
                            var CP2 = PickConnectionPointForEndNode(Node1, Node2);

                            var Link = schMain.AddLink(LinkType.DashDotLine, CP1, CP2);
                            SetBridgeLinkLinkStyle(Link);
                        }
                    }
                }
    }

    /// <summary>
    /// Create all links from topsides straight to offshore loading, as a drawn loading link
    /// makes them (pipelines added to one are drawn on it by CreatePipelineLinks)
    /// </summary>
    private void CreateOffshoreLoadingLinks() {
        // Walks _qproject.Components directly rather than the networks, and tests every
        // component-to-outbound-neighbour pair with QFieldDevProject.IsOffshoreLoadingLink. The
        // new link gets an empty OffshoreLinkContent because CreatePipelineOffshoreLink casts the
        // Tag of any link it finds already between the same nodes.
        foreach (QFieldDevComponent Comp in _qproject.Components)
            foreach (QFieldDevComponent childComp in Comp.OutboundLinks)
                if (QFieldDevProject.IsOffshoreLoadingLink(Comp.ComponentType, childComp.ComponentType)) {
                    var Node1 = FindComponentNode(Comp);
                    var Node2 = FindComponentNode(childComp);
                    if (schMain.LinkExists(Node1, Node2) == null)
                        schMain.AddLink(LinkType.DashDotLine, PickConnectionPointForStartNode(Node1, Node2), PickConnectionPointForEndNode(Node1, Node2)).Tag = new OffshoreLinkContent();
                }
    }
    #endregion

    /// <summary>
    /// Search for a Node that holds a particular component
    /// </summary>
    private Node FindComponentNode(QFieldDevComponent component) {
        // Scans every node and compares its Tag with the component using ==. The loop does not
        // stop early, so if several nodes match, the last one wins; if none matches, the result is
        // null.
        Node nodFound = null;
        foreach (Node Nod in schMain.Nodes)
            if (Nod.Tag == component) nodFound = Nod;

        return nodFound;
    }

    #region GUIBlocks
    /// <summary>
    /// Find all TopSides/Substructure/Drilling/Subsea groups and GBS/Jacket/TLP components and make blocks
    /// </summary>
    private void CreateGUIBlocks() {
        // ProcessedList is shared by IsProcessed and the two Construct*Block calls; a component
        // found in it gets no block of its own. The four ArrayLists become the wellhead,
        // production, sink and other columns, drawn left to right.
        var ProcessedList = new ArrayList();
        var WellheadBlocks = new ArrayList();
        var ProductionBlocks = new ArrayList();
        var SinkBlocks = new ArrayList();
        var OtherBlocks = new ArrayList();
        var AddToList = false;
        foreach (FieldDevelopmentNetwork FDN in _qproject.NetworkList)
            foreach (QFieldDevComponent Comp in FDN.ComponentsSorted) {
                // Reset for every component, so only a case that actually built a block marks its
                // component as processed.
                AddToList = false;
                if (IsProcessed(Comp, ProcessedList) == false) {
                    GUIBlock block;
                    switch (Comp.ComponentType) {
                        case ComponentType.TOPSIDES: {
                            block = ConstructTopsideBlock(Comp, ProcessedList);

                            // IsWellhead decides whether a topsides block goes into the wellhead
                            // column or the production column.
                            if (IsWellhead(Comp)) WellheadBlocks.Add(block);
                            else ProductionBlocks.Add(block);
                            AddToList = true;
                            break;
                        }
                        case ComponentType.SUBSEA:
                            block = ConstructSubseaBlock(Comp, ProcessedList);
                            WellheadBlocks.Add(block);
                            AddToList = true;
                            break;
                        case ComponentType.SINK:
                        // Sinks, generic components and data communication components all go into
                        // the sink column as single-node blocks.
                        case ComponentType.COMPONENT: {
                            block = new GUIBlock {
                                MainComponent = Comp
                            };
                            SinkBlocks.Add(block);
                            AddToList = true;
                            break;
                        }
                        case ComponentType.DATACOMMUNICATION: {
                            block = new GUIBlock {
                                MainComponent = Comp
                            };
                            SinkBlocks.Add(block);
                            AddToList = true;
                            break;
                        }
                        case ComponentType.DRILLING: {
                            // A drilling component only gets its own block when it has no outbound
                            // links; otherwise it is left unprocessed.
                            if (Comp.OutboundLinks.Count == 0) {
                                block = new GUIBlock {
                                    MainComponent = Comp
                                };
                                OtherBlocks.Add(block);
                                AddToList = true;
                            }
                            break;
                        }
                        case ComponentType.USERDEFINED:
                        case ComponentType.JACKET:
                        case ComponentType.TLP:
                        case ComponentType.SEMISUB:
                        case ComponentType.GBS:
                        case ComponentType.FPSO:
                        case ComponentType.CYLINDRICALHULL:
                        case ComponentType.OFFSHORELOADING:
                        case ComponentType.WINDFARM:
                        case ComponentType.BRIDGELINK:
                        case ComponentType.INFRASTRUCTURE:
                        case ComponentType.SUBSTRUCTURE:
                            // A component for which IsSubstructure() is true only gets its own
                            // block when nothing links into it. Any other component of these types
                            // always gets one.
                            if (Comp.IsSubstructure()) {
                                if (Comp.InboundLinks.Count == 0) {
                                    block = new GUIBlock {
                                        MainComponent = Comp,
                                    };
                                    OtherBlocks.Add(block);
                                    AddToList = true;
                                }
                            }
                            else {
                                block = new GUIBlock {
                                    MainComponent = Comp
                                };
                                OtherBlocks.Add(block);
                                AddToList = true;
                            }

                            break;
                        // Pipelines and spar buoys get no block, because they are drawn as links.
                        // They, and any type not listed in the switch, are not added to
                        // ProcessedList.
                        case ComponentType.PIPELINE:
                        case ComponentType.SPARBUOY:
                            break;
                    }

                    if (AddToList) ProcessedList.Add(Comp);
                }
            }

        // Drawing is done only after every network has been sorted, so the columns are laid out
        // across all networks together.
        DrawGUIBlocks(WellheadBlocks, ProductionBlocks, SinkBlocks, OtherBlocks);
    }

    /// <summary>
    /// Draw all wellhead/production/sink blocks
    /// </summary>
    private void DrawGUIBlocks(ArrayList wellhead, ArrayList production, ArrayList sink, ArrayList other) {
        // block holds the union of everything drawn in the current column. It starts as a 1x1
        // rectangle at the column origin, so an empty column still takes up 1 pixel.
        var block = new Rectangle(0, 0, 1, 1);
        var GapBetweenBlocks = 0;
        var GapBetweenColumns = 100;
        var nextPoint = new Point(GapBetweenBlocks, 0);

        // Wellhead blocks
        foreach (GUIBlock Blk in wellhead) {
            // DrawBlock returns the area it covered. The next block starts at the bottom of the
            // union, so blocks in a column touch with no vertical gap.
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));
            nextPoint = new Point(GapBetweenBlocks, block.Bottom);
        }

        // Production blocks
        GapBetweenBlocks = block.Right + GapBetweenColumns;
        // GapBetweenBlocks now holds the X of the new column. For example, if the wellhead column
        // ends at Right 250, production starts at X 350; if the wellhead column is empty, its
        // union is (0,0,1,1) and production starts at X 101.
        block = new Rectangle(GapBetweenBlocks, 0, 1, 1);
        nextPoint = new Point(GapBetweenBlocks, 0);
        foreach (GUIBlock Blk in production) {
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));
            nextPoint = new Point(GapBetweenBlocks, block.Bottom);
        }

        // sink blocks
        GapBetweenBlocks = block.Right + GapBetweenColumns;
        block = new Rectangle(GapBetweenBlocks, 0, 1, 1);
        nextPoint = new Point(GapBetweenBlocks, 0);
        foreach (GUIBlock Blk in sink) {
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));
            nextPoint = new Point(GapBetweenBlocks, block.Bottom);
        }

        // other blocks
        GapBetweenBlocks = block.Right + GapBetweenColumns;
        block = new Rectangle(GapBetweenBlocks, 0, 1, 1);
        nextPoint = new Point(GapBetweenBlocks, 0);
        foreach (GUIBlock Blk in other) {
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));
            nextPoint = new Point(GapBetweenBlocks, block.Bottom);
        }
    }
    #endregion

    #region OnshoreMethods
    /// <summary>
    /// Find all Onshore components and make blocks
    /// </summary>
    private void CreateOnshoreGUIBlocks() {
        // Puts onshore components into drilling, wellpad, manifold, production and sink columns.
        // It uses the same ProcessedList and AddToList rules as CreateGUIBlocks, and types not
        // listed here are left unprocessed.
        var ProcessedList = new ArrayList();
        var DrillingBlocks = new ArrayList();
        var WellpadBlocks = new ArrayList();
        var ManifoldBlocks = new ArrayList();
        var ProductionBlocks = new ArrayList();
        var SinkBlocks = new ArrayList();
        var AddToList = false;
        foreach (FieldDevelopmentNetwork FDN in _qproject.NetworkList)
            foreach (QFieldDevComponent Component in FDN.ComponentsSorted) {
                AddToList = false;
                if (IsProcessed(Component, ProcessedList) == false) {
                    switch (Component.ComponentType) {
                        case ComponentType.DRILLINGONSHORE: {
                            GUIBlock block = new GUIBlock();
                            block.MainComponent = Component;
                            DrillingBlocks.Add(block);
                            AddToList = true;
                            break;
                        }
                        case ComponentType.WELLPADGROUP: {
                            var block = new GUIBlock();
                            block.MainComponent = Component;
                            WellpadBlocks.Add(block);
                            AddToList = true;
                            break;
                        }

                        case ComponentType.PRODUCTIONFACILITY: {
                            var block = new GUIBlock();
                            block.MainComponent = Component;
                            // A facility whose "FunctionProduction" property reads true is
                            // inserted at the front of the production column, ahead of the
                            // production-equipment blocks that are appended in order. Every
                            // facility, production or not, is also added to the manifold list.
                            if (((IQTechnicalEngine)Component).Properties["FunctionProduction"].ToBoolean()) ProductionBlocks.Insert(0, block);

                            ManifoldBlocks.Add(block);
                            AddToList = true;
                            break;
                        }

                        case ComponentType.PRODEQUIPMENT: {
                            var block = new GUIBlock();
                            block.MainComponent = Component;
                            ProductionBlocks.Add(block);
                            AddToList = true;
                            break;
                        }

                        case ComponentType.SINKEQUIPMENT:
                        case ComponentType.SINKONSHORE:
                        case ComponentType.STORAGESMALL:
                        case ComponentType.STORAGECAVERN: {
                            var block = new GUIBlock();
                            block.MainComponent = Component;
                            SinkBlocks.Add(block);
                            AddToList = true;
                            break;
                        }
                    }

                    if (AddToList) ProcessedList.Add(Component);
                }
            }

        DrawOnshoreGUIBlocks(DrillingBlocks, WellpadBlocks, ManifoldBlocks, ProductionBlocks, SinkBlocks);
    }

    /// <summary>
    /// Lays out the five onshore columns, 30 pixels apart, each starting at Y 0.
    /// </summary>
    private void DrawOnshoreGUIBlocks(ArrayList drilling, ArrayList wellpadGroup, ArrayList manifold, ArrayList production, ArrayList sink) {
        var block = new Rectangle(0, 0, 1, 1);
        var GapBetweenBlocks = 0;
        var GapBetweenColumns = 30;
        var nextPoint = new Point(GapBetweenBlocks, 0);

        // Drilling blocks
        var blockWidth = 0;
        foreach (GUIBlock Blk in drilling) {
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));

            nextPoint = new Point(GapBetweenBlocks, block.Bottom);
            // The height of the first drilling block's union becomes the row pitch for the wellpad
            // and manifold columns, so their rows line up with drilling rows. For example, a first
            // drilling block 120 high puts wellpads at Y 0, 120, 240. With no drilling blocks the
            // pitch stays 0 and every wellpad and manifold is placed at Y 0.
            if (blockWidth == 0) blockWidth = block.Height;
        }

        // Wellpad blocks
        GapBetweenBlocks = block.Right + GapBetweenColumns;
        block = new Rectangle(GapBetweenBlocks, 0, 1, 1);
        nextPoint = new Point(GapBetweenBlocks, 0);

        int wellpadBlockPosition = 0;
        foreach (GUIBlock Blk in wellpadGroup) {
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));

            // Wellpads advance by the fixed pitch rather than by the drawn height, unlike the
            // other columns.
            wellpadBlockPosition += blockWidth;
            nextPoint = new Point(GapBetweenBlocks, wellpadBlockPosition);
        }

        // Manifold blocks
        if (manifold.Count > 0) {
            GapBetweenBlocks = block.Right + GapBetweenColumns;
            block = new Rectangle(GapBetweenBlocks, 0, 1, 1);
            nextPoint = new Point(GapBetweenBlocks, 0);

            wellpadBlockPosition = 0;
            foreach (GUIBlock Blk in manifold) {
                // Don't add processing block
                if (((ProductionFacility)Blk.MainComponent).FunctionProduction == false) block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));

                // The row advances even for a skipped facility, so each manifold keeps the row of
                // its place in the list and skipped facilities leave empty rows.
                wellpadBlockPosition += blockWidth;
                nextPoint = new Point(GapBetweenBlocks, wellpadBlockPosition);
            }
        }

        // production blocks
        if (production.Count > 0) {
            GapBetweenBlocks = block.Right + GapBetweenColumns;
            block = new Rectangle(GapBetweenBlocks, 0, 1, 1);
            nextPoint = new Point(GapBetweenBlocks, 0);
            foreach (GUIBlock Blk in production) {
                block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));
                // Every block after the first sits at the column X plus 75 (not cumulative) and 50
                // below the union's bottom. With a column at X 500, the first block is at (500, 0)
                // and the rest are at X 575.
                nextPoint = new Point(GapBetweenBlocks + 75, block.Bottom + 50); // Manually moving over for offset left
            }
        }

        // sink blocks
        GapBetweenBlocks = (int)(block.Right + block.Width * 0.7) + GapBetweenColumns; // Added 70% for export pipelines
        block = new Rectangle(GapBetweenBlocks, 0, 1, 1);
        nextPoint = new Point(GapBetweenBlocks, 0);
        foreach (GUIBlock Blk in sink) {
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));
            nextPoint = new Point(GapBetweenBlocks, block.Bottom);
        }
    }
    #endregion

    #region LNGMethods
    /// <summary>
    /// Find all LNGliquefaction components and make blocks
    /// </summary>
    private void CreateLNGGUIBlocks() {
        // Puts regasification and liquefaction components into two columns using the same
        // processed-list rules; all other types are ignored.
        var ProcessedList = new ArrayList();
        var RegasBlocks = new ArrayList();
        var LiqfnBlocks = new ArrayList();
        var AddToList = false;
        foreach (FieldDevelopmentNetwork FDN in _qproject.NetworkList)
            foreach (QFieldDevComponent Component in FDN.ComponentsSorted) {
                AddToList = false;
                if (IsProcessed(Component, ProcessedList) == false) {
                    switch (Component.ComponentType) {
                        case ComponentType.LNGREGAS: {
                            var block = new GUIBlock();
                            block.MainComponent = Component;
                            RegasBlocks.Add(block);
                            AddToList = true;
                            break;
                        }

                        case ComponentType.LNGLIQFN: {
                            var block = new GUIBlock();
                            block.MainComponent = Component;
                            LiqfnBlocks.Add(block);
                            AddToList = true;
                            break;
                        }
                    }

                    if (AddToList) ProcessedList.Add(Component);
                }
            }

        DrawLNGGUIBlocks(RegasBlocks, LiqfnBlocks);
    }

    /// <summary>
    /// Lays out regasification blocks in the first column and liquefaction blocks 30 pixels to the
    /// right, with each column stacked from Y 0 by the union bottom.
    /// </summary>
    private void DrawLNGGUIBlocks(ArrayList regas, ArrayList liqfn) {
        var block = new Rectangle(0, 0, 1, 1);
        var GapBetweenBlocks = 0;
        var GapBetweenColumns = 30;
        var nextPoint = new Point(GapBetweenBlocks, 0);

        // Regas blocks
        foreach (GUIBlock Blk in regas) {
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));

            nextPoint = new Point(GapBetweenBlocks, block.Bottom);
        }

        // Liquefaction blocks
        GapBetweenBlocks = block.Right + GapBetweenColumns;
        block = new Rectangle(GapBetweenBlocks, 0, 1, 1);
        nextPoint = new Point(GapBetweenBlocks, 0);
        foreach (GUIBlock Blk in liqfn) {
            block = Rectangle.Union(block, DrawBlock(Blk, nextPoint));
            nextPoint = new Point(GapBetweenBlocks, block.Bottom);
        }
    }
    #endregion
    #endregion

    #region CreateComponents
    /// <summary>
    /// Draw a GUI block
    /// </summary>
    private Rectangle DrawBlock(GUIBlock block, Point point) {
        // position is a copy of the Point, so shifting it below does not change the caller's
        // point. reg starts as a 1x1 rectangle at the point and grows with every node added; the
        // returned union is what the Draw*GUIBlocks methods stack on.
        var position = point;
        var reg = new Rectangle(point.X, point.Y, 1, 1);

        switch (block.MainComponent.ComponentType) {
            case ComponentType.TOPSIDES: {
                var imageInfo = GetImageInfo(block.MainComponent);
                var node = CreateNode(imageInfo);
                node.Tag = block.MainComponent;
                AddToTreeList(block.MainComponent);
                schMain.AddNode(node, position);
                AddInfoBox(node, block.MainComponent);
                // After the topsides node, any linked substructure is placed directly below it,
                // followed by each linked drilling node, each one under the region drawn so far.
                AddTopsidesStub(node);
                reg = Rectangle.Union(reg, node.Region);
                position = new Point(node.Region.Left, node.Region.Bottom);
                var substruct = block.LinkedSubstructure;
                if (substruct != null) {
                    imageInfo = GetImageInfo(substruct);
                    var node2 = CreateNode(imageInfo);
                    node2.Tag = substruct;
                    AddToTreeList(substruct);
                    schMain.AddNode(node2, position);
                    AddInfoBox(node2, substruct);
                    var CP1 = node.GetConnectionPoint("Substructure");
                    var CP2 = node2.GetConnectionPoint("Topsides");
                    // Docking joins the topsides "Substructure" point to the substructure
                    // "Topsides" point, and the dock's ForeNode is set to the topsides node.
                    schMain.DockNodes(CP1, CP2).ForeNode = node;
                    reg = Rectangle.Union(reg, node2.Region);
                    position = new Point(reg.Left, reg.Bottom);
                }

                foreach (QFieldDevComponent drill in block.LinkedDrilling) {
                    imageInfo = GetImageInfo(drill);
                    var node2 = CreateNode(imageInfo);
                    node2.Tag = drill;
                    AddToTreeList(drill);
                    schMain.AddNode(node2, position);
                    AddInfoBox(node2, drill);

                    reg = Rectangle.Union(reg, node2.Region);
                    position = new Point(reg.Left, reg.Bottom);

                    // Each drilling node is linked back to the block's main node, which is the
                    // start node, with the drilling style.
                    var CP1 = PickConnectionPointForStartNode(node, node2);
                    var CP2 = PickConnectionPointForEndNode(node, node2);

                    var Link = schMain.AddLink(LinkType.DashDotLine, CP1, CP2);
                    SetDrillingLinkStyle(Link);
                }

                break;
            }
            // A subsea block is a subsea node with its linked drilling nodes stacked and linked
            // beneath it, the same as the topsides case but without a stub or substructure.
            case ComponentType.SUBSEA: {
                var imageInfo = GetImageInfo(block.MainComponent);
                var node = CreateNode(imageInfo);
                node.Tag = block.MainComponent;
                AddToTreeList(block.MainComponent);
                schMain.AddNode(node, position);
                AddInfoBox(node, block.MainComponent);
                reg = Rectangle.Union(reg, node.Region);
                position = new Point(reg.Left, reg.Bottom);

                foreach (QFieldDevComponent drill in block.LinkedDrilling) {
                    imageInfo = GetImageInfo(drill);
                    var node2 = CreateNode(imageInfo);
                    node2.Tag = drill;
                    AddToTreeList(drill);
                    schMain.AddNode(node2, position);
                    AddInfoBox(node2, drill);

                    reg = Rectangle.Union(reg, node2.Region);
                    position = new Point(reg.Left, reg.Bottom);

                    var CP1 = PickConnectionPointForStartNode(node, node2);
                    var CP2 = PickConnectionPointForEndNode(node, node2);

                    var Link = schMain.AddLink(LinkType.DashDotLine, CP1, CP2);
                    SetDrillingLinkStyle(Link);
                }

                break;
            }
            // Any other type is drawn as a single node with its info box.
            default: {
                var sink = block.MainComponent;
                var imageInfo = GetImageInfo(sink);
                var node = CreateNode(imageInfo);
                node.Tag = sink;
                AddToTreeList(sink);
                if (sink.ComponentType == ComponentType.SINKONSHORE) {
                    // An onshore sink is moved down by its own height before being added, so it
                    // sits one node-height below the given point.
                    position.Y += node.Region.Height;
                }
                schMain.AddNode(node, position);
                AddInfoBox(node, sink);
                reg = Rectangle.Union(reg, node.Region);
                break;
            }
        }

        return reg;
    }
    #endregion

    #region SchematicPersistor
    /// <summary>
    /// Create a schematic persister element list
    /// </summary>
    private SchematicPersisterElementList CreateSchematicElementList() {
        // Only nodes tagged with a QFieldDevComponent are saved, keyed by the component ID,
        // together with the canvas-wide hide-labels flag.
        var elementList = new SchematicPersisterElementList();
        elementList.HideLabels = schMain.HideAllInfoBoxes;

        foreach (Node Nod in schMain.Nodes) {
            var qComponent = Nod.Tag as QFieldDevComponent;
            if (qComponent != null) {
                var id = qComponent.ID;
                SchematicPersisterElement spe;
                if (Nod.InfoBox == null)
                    spe = new SchematicPersisterElement(Nod.Region, id);
                else {
                    // With an info box, its offset and whether its visibility was requested are
                    // saved too; without one, only the region and ID are recorded.
                    spe = new SchematicPersisterElement(Nod.Region, ((InfoBox)Nod.InfoBox).Offset, id) {
                        InfoBoxPresent = ((InfoBox)Nod.InfoBox).VisibilityRequested
                    };
                }

                elementList.Add(id, spe);
            }
        }

        return elementList;
    }

    /// <summary>
    /// Create a schematic persister link list
    /// </summary>
    private SchematicPersisterLinkList CreateSchematicLinkList() {
        // Only LinkConnection instances are saved. Their end tags are cast directly, so a null tag
        // skips the link while a tag of another class throws.
        var linkList = new SchematicPersisterLinkList();
        foreach (Connection Conn in schMain.Connections)
            if (Conn is LinkConnection) {
                var Link = Conn as LinkConnection;
                var qCompStart = (QFieldDevComponent)Link.StartNode.Tag;
                var qCompEnd = (QFieldDevComponent)Link.EndNode.Tag;

                if ((qCompStart != null) && (qCompEnd != null)) {
                    SchematicPersisterLink spl;
                    if (Link.InfoBox != null) {
                        spl = new SchematicPersisterLink(qCompStart.ID, qCompEnd.ID, ((InfoBox)Link.InfoBox).Offset,
                            ((InfoBox)Link.InfoBox).VisibilityRequested);
                    }
                    else {
                        // A link without an info box is saved with false as its third argument and
                        // no offset.
                        spl = new SchematicPersisterLink(qCompStart.ID, qCompEnd.ID, false);
                    }
                    // The key combines the start and end IDs with +.
                    linkList.Add(qCompStart.ID + qCompEnd.ID, spl);
                }
            }

        return linkList;
    }

    /// <summary>
    /// Create an InfoBox list
    /// </summary>
    private SchematicPersisterInfoBoxList CreateSchematicInfoBoxList() {
        // Saves every free-standing canvas info box as its offset and text, in the order the
        // canvas returns them.
        var infoBoxList = new SchematicPersisterInfoBoxList();
        foreach (CanvasInfoBox CIB in schMain.CanvasInfoBoxes) {
            var SPIB = new SchematicPersisterInfoBox(CIB.Offset, CIB.Text);
            infoBoxList.Add(SPIB);
        }

        return infoBoxList;
    }
    #endregion
}
