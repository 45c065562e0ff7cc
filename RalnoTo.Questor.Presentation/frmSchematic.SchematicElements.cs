/*
 * Restores a saved schematic layout onto the diagram and keeps the diagram's pictures and link
 * labels in step with the domain components. Each diagram node carries its QFieldDevComponent in
 * Tag, and saved elements, links and node lookups all match on that component's ID. Because
 * ApplySchematicLinkList finds both end nodes by ID, links are only rebuilt between nodes that
 * already exist on schMain. Each component is mapped to a string key into _ImageInfoList, from its
 * component type, its specific type or its function flags, with "_GHOSTED" appended for ghosted
 * components. When a component changes, its node is swapped for a new one with the new image, and
 * its links' arrows and length labels are rebuilt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CoreUI = RalnoTo.Questor.CoreUI;
using Core = RalnoTo.Questor.Core;
using Application = RalnoTo.Questor.Core.Application;
using Component = RalnoTo.Questor.Domain.Component;
using Domain = RalnoTo.Questor.Domain;
using PipeSize = RalnoTo.Questor.Domain.Component.PipeSize;
using System.Linq;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using QDomain = RalnoTo.Questor.Domain;
using RalnoTo.Questor.Lng.MarineInfrastructure;

namespace RalnoTo.Questor.Presentation
{
    internal partial class frmSchematic : CoreUI.QuestorForm
	{
		#region schematic element list
		/// <summary>
		/// Applies saved positions and node info box state to nodes already on the diagram; saved
		/// elements whose component has no node are silently skipped.
		/// </summary>
		private void ApplySchematicElementList(Domain.Component.SchematicPersisterElementList elementList)
		{
			// The label-hiding setting is applied before the loop so it holds even when the saved
			// list has no elements.
			this.SetHideLabels(elementList.HideLabels);

			//<! i'm going to assume that this list contains unique componentids
			foreach (Domain.Component.SchematicPersisterElement element in elementList.SchematicElements.Values)
			{
				// Lookup is a linear scan of all nodes, so restoring n elements costs n times the
				// node count.
				Node n = FindNodeByComponentID(element.ComponentID);
				if (n != null)
				{
					n.SetPosition(new Point(element.TopLeftX, element.TopLeftY));

					// Nodes without an info box keep only their position; the saved visibility and
					// offset are dropped for them.
					if (n.InfoBox != null)
					{
						((RalnoTo.Questor.Presentation.InfoBox)n.InfoBox).Visible = element.InfoBoxPresent;
						((RalnoTo.Questor.Presentation.InfoBox)n.InfoBox).Offset = new Size(element.InfoBoxOffsetX, element.InfoBoxOffsetY);
					}
				}
			}
		}
		#endregion schematic element list
		#region schematic link list
		/// <summary>
		/// Recreates saved links between existing nodes, choosing connection points and link
		/// content by the end component types, then restores each link's label state.
		/// </summary>
		private void ApplySchematicLinkList(Domain.Component.SchematicPersisterLinkList linkList)
		{
			//<! we have nodes
			//we nodes need to exist
			//we need to lookup and identify nodes
			//this list should not have invalid startid endid pairs

			//for any links that exist in this list and not in the schematic, we need to create them.
			//this isn't going to save us much effort because we're going to lookup the node anyway to see if it exists.



			foreach (Domain.Component.SchematicPersisterLink link in linkList.SchematicLinks.Values)
			{
				// The lookup is direction-sensitive: it only matches a connection whose start node
				// has StartComponentID and whose end node has EndComponentID.
				Connection connection = FindConnectionByComponentID(link.StartComponentID, link.EndComponentID);

				if (connection == null)
				{
					// If either end component has no node, no link is created and connection stays
					// null, so the label step below is skipped for this entry.
					Node s = FindNodeByComponentID(link.StartComponentID);
					Node e = FindNodeByComponentID(link.EndComponentID);
					// LinkExists guards against adding a second link between the same pair of
					// nodes when the direction-sensitive search above missed an existing one.
					if ((s != null) && (e != null) && (schMain.LinkExists(s, e) == null))
					{
						ConnectionPoint sc = PickConnectionPointForStartNode(s, e);
						ConnectionPoint ec = PickConnectionPointForEndNode(s, e);
						connection = schMain.AddLink(LinkType.Regular, sc, ec);

						// These casts assume both nodes carry a QFieldDevComponent in Tag.
						QFieldDevComponent comS = (QFieldDevComponent)s.Tag;
						QFieldDevComponent comE = (QFieldDevComponent)e.Tag;

						// Offshore loading links are the only kind that also register a link in
						// the project model, not just on the diagram.
						if (QFieldDevProject.IsOffshoreLoadingLink(comS.ComponentType, comE.ComponentType))
						{
							_qproject.CreateLink(comS, comE);
							connection.Tag = new OffshoreLinkContent();
						}
						else if (QFieldDevProject.IsPipelineOnshoreLink(comS.ComponentType, comE.ComponentType))
						{
							connection.Tag = new OnshoreLinkContent();
						}
						else
						{
							// Any other pairing gets offshore content, which RefreshLink later
							// casts directly to OffshoreLinkContent for pipeline-offshore links.
							connection.Tag = new OffshoreLinkContent();
						}
					}
				}

				// This runs for both found and newly created links; only LinkConnection instances
				// carry a label to restore.
				var lc = connection as LinkConnection;
				if (lc != null)
				{
					if (lc.InfoBox != null)
					{
						// A saved label that is hidden with a zero offset is treated as never set,
						// so it gets the default label (white, offset -15,15, visible) instead of
						// being hidden.
						if (!link.InfoBoxPresent && link.InfoBoxOffsetX == 0 && link.InfoBoxOffsetY == 0)
						{
							InitLinkLabel(lc.InfoBox);
						}
						else
						{
							((RalnoTo.Questor.Presentation.InfoBox)lc.InfoBox).Visible = link.InfoBoxPresent;
							((RalnoTo.Questor.Presentation.InfoBox)lc.InfoBox).Offset = new Size(link.InfoBoxOffsetX, link.InfoBoxOffsetY);
						}
					}
				}
			}



		}
		#endregion schematic link list
		#region schematic info box list
		/// <summary>
		/// Adds one free-standing canvas info box per saved entry; nothing is matched against boxes
		/// already on the canvas.
		/// </summary>
		private void ApplySchematicInfoBoxList(Domain.Component.SchematicPersisterInfoBoxList infoBoxList)
		{
			foreach (Domain.Component.SchematicPersisterInfoBox infoBox in infoBoxList.SchematicInfoBoxes)
			{
				CanvasInfoBox ib = schMain.CreateCanvasInfoBox();

				// A null saved comment becomes empty text so the box always has a string.
				if (infoBox.Comment == null)
				{
					//<! make the text the storage for the comment.
					ib.Text = "";
				}
				else
				{
					ib.Text = infoBox.Comment;
				}

				// The saved offsets are used as the box's position on the canvas.
				schMain.AddCanvasInfoBox(ib, new Point(infoBox.OffsetX, infoBox.OffsetY));
			}
		}
		#endregion schematic info box list
		#region find methods
		/// <summary>
		/// Returns the first node whose component ID equals ID, or null; every node's Tag must be a
		/// QFieldDevComponent or the cast throws.
		/// </summary>
		private Node FindNodeByComponentID(String ID)
		{
			Node res = null;
			foreach (Node to in schMain.Nodes)
			{
				if (ID == ((QFieldDevComponent)to.Tag).ID)
				{
					res = to;
					break;
				}
			}
			return res;
		}
		/// <summary>
		/// Returns the first connection running from startID to endID, or null; the reverse
		/// direction is not matched, and connections with a non-component end are skipped.
		/// </summary>
		private Connection FindConnectionByComponentID(string startID, string endID)
		{
			Connection res = null;

			foreach (Connection link in schMain.Connections)
			{
				QFieldDevComponent startNode = link.StartNode.Tag as QFieldDevComponent;
				QFieldDevComponent endNode = link.EndNode.Tag as QFieldDevComponent;

				if ((startNode != null) && (endNode != null))
					if (startNode.ID == startID && endNode.ID == endID)
					{
						res = link;
						break;
					}
			}

			return res;
		}
		#endregion find methods
		#region bitmap list-getting methods
		/// <summary>
		/// Picks the picture for a component: some types have one fixed key, some use the specific
		/// type, and Topside, gas processing and LNG types build the key from their function flags.
		/// The ghosting suffix is added last, so the key must exist in _ImageInfoList in both plain
		/// and "_GHOSTED" form.
		/// </summary>
		internal ImageInfo GetImageInfo(Domain.Component.QFieldDevComponent qfdc)
		{
			String ImageInfoId = "";

			switch (qfdc.ComponentType)
			{
				case Domain.Component.ComponentType.Topside:
					// Topside keys depend on which functions are enabled; see
					// GetImageInfoId(Topside).
					ImageInfoId = GetImageInfoId(qfdc as Domain.Component.Topside);
					break;

				case Domain.Component.ComponentType.FixedPlatform:
					ImageInfoId = GetImageInfoIdFromSpecificType(qfdc.SpecificType);
					break;

				case Domain.Component.ComponentType.Subsea:
					ImageInfoId = "SUBSEA";
					break;

				case Domain.Component.ComponentType.GravityBasedSystem:
					ImageInfoId = GetImageInfoIdFromSpecificType(qfdc.SpecificType);
					break;

				case Domain.Component.ComponentType.MonoHull:
					ImageInfoId = GetImageInfoIdFromSpecificType(qfdc.SpecificType);
					break;

				case Domain.Component.ComponentType.CylindricalHull:
					ImageInfoId = "CYLINDRICAL_HULL";
					break;

				case Domain.Component.ComponentType.SparBuoy:
					ImageInfoId = GetImageInfoIdFromSpecificType(qfdc.SpecificType);
					break;

				case Domain.Component.ComponentType.Semisub:
					ImageInfoId = "SEMISUB";
					break;

				case Domain.Component.ComponentType.TensionLegPlatform:
					ImageInfoId = GetImageInfoIdFromSpecificType(qfdc.SpecificType);
					break;

				case Domain.Component.ComponentType.Vessel:
					ImageInfoId = "BARGE";
					break;

				case Domain.Component.ComponentType.DrillingOffshore:
					ImageInfoId = "DRILLING_OFFSHORE";
					break;

				case Domain.Component.ComponentType.OffshoreLoading:
					ImageInfoId = GetImageInfoIdFromSpecificType(qfdc.SpecificType);
					break;

				case Domain.Component.ComponentType.SinkOffshore:
					ImageInfoId = "SINK_OFFSHORE";
					break;

				case Domain.Component.ComponentType.SourceOffshore:
					ImageInfoId = "SOURCE_OFFSHORE";
					break;

				case Domain.Component.ComponentType.UserDefined:
					ImageInfoId = "USERDEFINED_OFFSHORE";
					break;
				case Domain.Component.ComponentType.WindFarmOffshore:
					ImageInfoId = "WIND_FARM_OFFSHORE";
					break;
                case Domain.Component.ComponentType.BridgeLink:
					// Bridge links must implement IUiAlternativeImage, because the result of the
					// as-cast is used without a null check.
					var bridgeLink = qfdc as IUiAlternativeImage;
					var bridgeImageName = bridgeLink.IsAlternative ? bridgeLink.ImageNameAlternative : bridgeLink.ImageNameRegular;
					ImageInfoId = bridgeImageName;
					break;

				// Onshore
				case Domain.Component.ComponentType.DrillingOnshore:
					ImageInfoId = "DRILLING_ONSHORE";
					break;

				case Domain.Component.ComponentType.Infrastructure:
					ImageInfoId = "INFRASTRUCTURE";
					break;

				case Domain.Component.ComponentType.NaturalGasProcessing:
					// Gas processing uses the ProductionFacility function flags, giving keys such
					// as "PF-MC".
					ImageInfoId = GetImageInfoId(qfdc as Domain.Component.ProductionFacility);
					break;

				case Domain.Component.ComponentType.Storage:
					ImageInfoId = GetImageInfoIdFromSpecificType(qfdc.SpecificType);
					break;

				case Domain.Component.ComponentType.UserDefinedOnshore:
					ImageInfoId = "USERDEFINED_ONSHORE";
					break;

				case Domain.Component.ComponentType.WellGroup:
					ImageInfoId = "WELLGROUP";
					break;

				case Domain.Component.ComponentType.SourceOnshore:
					ImageInfoId = "SOURCE_ONSHORE";
					break;

				case Domain.Component.ComponentType.SinkOnshore:
					ImageInfoId = "SINK_ONSHORE";
					break;

				case Domain.Component.ComponentType.Landfall:
					ImageInfoId = "LANDFALL";
					break;

				case Domain.Component.ComponentType.LngRegas:
					ImageInfoId = GetImageInfoId(qfdc as Domain.Component.LngRegasOnshore);
					break;

				case Domain.Component.ComponentType.LngLiquefaction:
					ImageInfoId = GetImageInfoId(qfdc as Domain.Component.LngLiquefactionOnshore);
			        break;

                default:
					// Any type without a case falls back to the four-leg jacket picture.
					ImageInfoId = "JK_4LEG";  //ImageInfo not found... default must be something
					break;
			}

			// For example, a ghosted Subsea component ends up with the key "SUBSEA_GHOSTED".
			ImageInfoId = ModifyImageInfoIdForGhosting(ImageInfoId, qfdc.IsGhosted);

			return _ImageInfoList[ImageInfoId];
		}

		/// <summary>
		/// Maps a specific type to its picture key; unlisted specific types also fall back to
		/// "JK_4LEG".
		/// </summary>
		string GetImageInfoIdFromSpecificType(Domain.Component.SpecificType type)
		{
			string ImageInfoId = "";
			switch (type)
			{
				case Domain.Component.SpecificType.JacketLeg3:
					ImageInfoId = "JK_3LEG";
					break;
				case Domain.Component.SpecificType.JacketLeg4:
					ImageInfoId = "JK_4LEG";
					break;
				case Domain.Component.SpecificType.JacketLeg6:
					ImageInfoId = "JK_6LEG";
					break;
				case Domain.Component.SpecificType.JacketLeg8:
					ImageInfoId = "JK_8LEG";
					break;
				case Domain.Component.SpecificType.JacketLegs3Or4WithMonoTower:
					ImageInfoId = "JK_BRACED_MONOTOWER";
					break;
				case Domain.Component.SpecificType.JacketLegs3Or4Lightweight:
					ImageInfoId = "JK_LIGHTWEIGHT";
					break;
				case Domain.Component.SpecificType.JacketLegs3Or4WithCaisson:
					ImageInfoId = "JK_GUYED_CAISSON";
					break;
				case Domain.Component.SpecificType.GBSMonotower:
					ImageInfoId = "GBSMONO";
					break;
				case Domain.Component.SpecificType.GBSConventional:
					ImageInfoId = "GBSCONV";
					break;
				case Domain.Component.SpecificType.CylindricalHullCaissonTopped:
					ImageInfoId = "CAISSONSPAR";
					break;
				case Domain.Component.SpecificType.CylindricalHullCellTopped:
					ImageInfoId = "CELLSPAR";
					break;
				case Domain.Component.SpecificType.CylindricalHullTrussTopped:
					ImageInfoId = "TRUSSSPAR";
					break;
				case Domain.Component.SpecificType.Barge:
					ImageInfoId = "BARGE";
					break;
				case Domain.Component.SpecificType.TensionLegPlatformMiniTLP:
					ImageInfoId = "TLP";
					break;
				case Domain.Component.SpecificType.TensionLegPlatformMini:
					ImageInfoId = "MINITLP";
					break;
				case Domain.Component.SpecificType.SALM:
					ImageInfoId = "SALM";
					break;
				case Domain.Component.SpecificType.CALM:
					ImageInfoId = "CALM";
					break;
				case Domain.Component.SpecificType.SALMWithOilStorage:
					ImageInfoId = "SALMTANK";
					break;
				case Domain.Component.SpecificType.CALMWithOilStorage:
					ImageInfoId = "CALMTANK";
					break;
				case Domain.Component.SpecificType.FloatingManifoldPlatform:
					ImageInfoId = "FLP";
					break;
				case Domain.Component.SpecificType.SemisubTopSide:
					ImageInfoId = "SEMISUB";
					break;
				case Domain.Component.SpecificType.TankerFPSOWithInternalTurret:
					ImageInfoId = "TANKERINT";
					break;
				case Domain.Component.SpecificType.TankerFPSOWithExternalTurret:
					ImageInfoId = "TANKEREXT";
					break;
				case Domain.Component.SpecificType.InlandFacility:
					ImageInfoId = "INLAND_TERMINAL";
					break;
				case Domain.Component.SpecificType.CoastalFacility:
					ImageInfoId = "COASTAL_TERMINAL";
					break;
				case Domain.Component.SpecificType.LngRegasificationOffshore:
					ImageInfoId = "LNG_REGASIFICATION_OFFSHORE";
					break;
				case Domain.Component.SpecificType.LngRegasificationOnshoreProcessPlant:
					ImageInfoId = "LNGRTF_PJ";
					break;
				case Domain.Component.SpecificType.LngLiquefactionOffshore:
					ImageInfoId = "LNG_LIQUEFACTION_OFFSHORE";
					break;

				case Domain.Component.SpecificType.LngLiquefactionOnshoreProcessPlant:
					ImageInfoId = "LNG_LIQUEFACTION_ONSHORE";
			        break;

                default:
					ImageInfoId = "JK_4LEG";  //ImageInfo not found... default must be something
					break;
			}
			return ImageInfoId;
		}

		/// <summary>
		/// Looks up the picture for a specific type without applying the ghosting suffix.
		/// </summary>
		ImageInfo GetImageInfo(Domain.Component.SpecificType type)
		{
			string ImageInfoId = GetImageInfoIdFromSpecificType(type);
			return _ImageInfoList[ImageInfoId];
		}

		/// <summary>
		/// Gives one fixed key per component type, ignoring specific type and function flags; for
		/// example, Topside always maps to the all-functions "TX_CDPQW" and FixedPlatform to
		/// "JK_4LEG".
		/// </summary>
		string GetImageInfoIdFromComponentType(Domain.Component.ComponentType type)
		{
			string ImageInfoId = "";

			switch (type)
			{
				case Domain.Component.ComponentType.Topside:
					ImageInfoId = "TX_CDPQW";
					break;

				case Domain.Component.ComponentType.FixedPlatform:
					ImageInfoId = "JK_4LEG";
					break;

				case Domain.Component.ComponentType.Subsea:
					ImageInfoId = "SUBSEA";
					break;

				case Domain.Component.ComponentType.GravityBasedSystem:
					ImageInfoId = "GBSMONO";
					break;

				case Domain.Component.ComponentType.MonoHull:
					ImageInfoId = "TANKERINT";
					break;

				case Domain.Component.ComponentType.CylindricalHull:
					ImageInfoId = "CYLINDRICAL_HULL";
					break;

				case Domain.Component.ComponentType.SparBuoy:
					ImageInfoId = "CAISSONSPAR";
					break;

				case Domain.Component.ComponentType.Semisub:
					ImageInfoId = "SEMISUB";
					break;

				case Domain.Component.ComponentType.TensionLegPlatform:
					ImageInfoId = "TLP";
					break;

				case Domain.Component.ComponentType.Vessel:
					ImageInfoId = "BARGE";
					break;

				case Domain.Component.ComponentType.DrillingOffshore:
					ImageInfoId = "DRILLING_OFFSHORE";
					break;

				case Domain.Component.ComponentType.OffshoreLoading:
					ImageInfoId = "SALM";
					break;

				case Domain.Component.ComponentType.SinkOffshore:
					ImageInfoId = "SINK_OFFSHORE";
					break;

				case Domain.Component.ComponentType.SourceOffshore:
					ImageInfoId = "SOURCE_OFFSHORE";
					break;

				case Domain.Component.ComponentType.UserDefined:
					ImageInfoId = "USERDEFINED_OFFSHORE";
					break;

				case Domain.Component.ComponentType.BridgeLink:
					ImageInfoId = "BRIDGE_LINK";
					break;

				case Domain.Component.ComponentType.WindFarmOffshore:
					ImageInfoId = "WIND_FARM_OFFSHORE";
					break;

				// Onshore
				case Domain.Component.ComponentType.DrillingOnshore:
					ImageInfoId = "DRILLING_ONSHORE";
					break;

				case Domain.Component.ComponentType.Infrastructure:
					ImageInfoId = "INFRASTRUCTURE";
					break;

				case Domain.Component.ComponentType.NaturalGasProcessing:
					ImageInfoId = "PF-MCP";
					break;

				case Domain.Component.ComponentType.Storage:
					ImageInfoId = "INLAND_TERMINAL";
					break;

				case Domain.Component.ComponentType.UserDefinedOnshore:
					ImageInfoId = "USERDEFINED_ONSHORE";
					break;

				case Domain.Component.ComponentType.WellGroup:
					ImageInfoId = "WELLGROUP";
					break;

				case Domain.Component.ComponentType.SourceOnshore:
					ImageInfoId = "SOURCE_ONSHORE";
					break;

				case Domain.Component.ComponentType.SinkOnshore:
					ImageInfoId = "SINK_ONSHORE";
					break;

				case Domain.Component.ComponentType.Landfall:
					ImageInfoId = "LANDFALL";
					break;

				case Domain.Component.ComponentType.LngRegas:
					ImageInfoId = "LNGRTF_PJ";
					break;

				case Domain.Component.ComponentType.LngLiquefaction:
					ImageInfoId = "LNG_LIQUEFACTION_ONSHORE";
					break;

				default:
					ImageInfoId = "JK_4LEG";  //ImageInfo not found... default must be something
					break;
			}

			return ImageInfoId;
		}

		/// <summary>
		/// Builds the key from the component type alone, then marks it ghosted if the user setting
		/// for the type's class name is on under any of the DEFAULT, GHOSTED or SELECTED options.
		/// </summary>
		private string GetImageInfoIdFromGhostableComponentType(ComponentType type, System.Type ComponentType)
		{
			string result = GetImageInfoIdFromComponentType(type);
			string ComponentName = ComponentType.Name.ToString();

			bool isGhosted =
				Application.UserData.GetGhostSetting(ComponentName, Application.GhostedOption.DEFAULT) ||
				Application.UserData.GetGhostSetting(ComponentName, Application.GhostedOption.GHOSTED) ||
				Application.UserData.GetGhostSetting(ComponentName, Application.GhostedOption.SELECTED);

			result = ModifyImageInfoIdForGhosting(result, isGhosted);

			return result;
		}

		/// <summary>
		/// Only appends the suffix; the caller is responsible for the suffixed key existing in the
		/// image list.
		/// </summary>
		private string ModifyImageInfoIdForGhosting(string ImageInfoId, bool IsGhosted)
		{
			string result = ImageInfoId;
			if (IsGhosted) { result = ImageInfoId + "_GHOSTED"; }

			return result;
		}

		/// <summary>
		/// As with the specific-type overload, no ghosting suffix is applied here.
		/// </summary>
		ImageInfo GetImageInfo(Domain.Component.ComponentType componentType)
		{
			string ImageInfoId = GetImageInfoIdFromComponentType(componentType);
			return _ImageInfoList[ImageInfoId];
		}

		/// <summary>
		/// Builds "TX_" plus one letter per enabled function, always in the order C, D, P, Q, W;
		/// for example, compression and production give "TX_CP".
		/// </summary>
		string GetImageInfoId(Domain.Component.Topside tx)
		{
			// Callers pass qfdc as Topside, so tx is null if the component is not a Topside, and
			// the function calls below would then throw.
			Domain.Component.Topside topside = tx as Domain.Component.Topside;

			string ImageInfoId = "TX_";

			if (topside.functionCompression()) { ImageInfoId += "C"; }

			if (topside.functionDrilling()) { ImageInfoId += "D"; }

			if (topside.functionProduction()) { ImageInfoId += "P"; }

			if (topside.functionQuarters()) { ImageInfoId += "Q"; }

			if (topside.functionWellhead()) { ImageInfoId += "W"; }

			// Length 3 means no function letter was added, so a topside with no functions shows
			// the all-functions picture.
			if (ImageInfoId.Length == 3) { ImageInfoId = "TX_CDPQW"; }

			return ImageInfoId;
		}

		/// <summary>
		/// Builds "PF-" plus M, C and P for the enabled manifold, compression and production
		/// functions; none enabled gives "PF-MCP".
		/// </summary>
		string GetImageInfoId(Domain.Component.ProductionFacility pf)
		{
			string ImageInfoId = "PF-";

			if (pf.FunctionManifold) 
			{
				ImageInfoId += "M";
			}
			if (pf.FunctionCompression)
			{
				ImageInfoId += "C";
			}
			if (pf.FunctionProduction)
			{
				ImageInfoId += "P";
			}
			if (ImageInfoId.Length == 3)
			{
				ImageInfoId = "PF-MCP";
			}

			return ImageInfoId;
		}

		/// <summary>
		/// Builds "LNGRTF_" plus P for processing and J or S for the berth type; for example,
		/// processing with a jetty gives "LNGRTF_P" then "LNGRTF_PJ".
		/// </summary>
		string GetImageInfoId(Domain.Component.LngRegasOnshore rtfOn)
		{
			string imageInfoId = "LNGRTF_";

			if (rtfOn.FunctionLngProcessing) { imageInfoId = imageInfoId + "P"; }

			// With marine infrastructure enabled but a berth type other than Jetty or
			// SubmergedLine, no letter is added.
			if (rtfOn.FunctionMarineInfrastructure)
			{
				if (rtfOn.MarineInfrastructureBerthType == (int)LngMarineInfrastructureBerthType.Jetty)
				{
					imageInfoId = imageInfoId + "J";
				}
				else if (rtfOn.MarineInfrastructureBerthType == (int)LngMarineInfrastructureBerthType.SubmergedLine)
				{
					imageInfoId = imageInfoId + "S";
				}
			}

			// Length 7 is the bare "LNGRTF_" prefix, so with no letters the underscore is dropped
			// and the key is "LNGRTF".
			if (imageInfoId.Length == 7)
			{
				imageInfoId = "LNGRTF";
			}

			return imageInfoId;
		}

		/// <summary>
		/// Converts the component's integer berth type to the enum so the same key builder serves
		/// both this overload and GetLiquefactionImageInfo.
		/// </summary>
		string GetImageInfoId(Domain.Component.LngLiquefactionOnshore liquefaction)
		{
			bool hasProcessing = liquefaction.FunctionProcessing;
			bool hasMarineInfrastructure = liquefaction.FunctionMarineInfrastructure;
			LngMarineInfrastructureBerthType berthType = (LngMarineInfrastructureBerthType)liquefaction.MarineInfrastructureBerthType;

			return GetLiquefactionImageInfoId(hasProcessing, hasMarineInfrastructure, berthType);
        }

		ImageInfo GetLiquefactionImageInfo(bool hasProcessing, bool hasMarineInfrastructure, LngMarineInfrastructureBerthType berthType)
		{
			string imageInfoId = GetLiquefactionImageInfoId(hasProcessing, hasMarineInfrastructure, berthType);
			return _ImageInfoList[imageInfoId];
		}

		/// <summary>
		/// Same scheme as the regas key with prefix "LNGLIQ_": for example, processing plus a
		/// submerged line gives "LNGLIQ_PS", and no letters give "LNGLIQ".
		/// </summary>
		string GetLiquefactionImageInfoId(bool hasProcessing, bool hasMarineInfrastructure, LngMarineInfrastructureBerthType berthType)
		{
			string imageInfoId = "LNGLIQ_";

			if (hasProcessing) { imageInfoId = imageInfoId + "P"; }

			if (hasMarineInfrastructure)
			{
				if (berthType == LngMarineInfrastructureBerthType.Jetty)
				{
					imageInfoId = imageInfoId + "J";
				}
				else if (berthType == LngMarineInfrastructureBerthType.SubmergedLine)
				{
					imageInfoId = imageInfoId + "S";
				}
			}

			if (imageInfoId.Length == 7)
			{
				imageInfoId = "LNGLIQ";
			}

			return imageInfoId;
		}
		#endregion bitmap list-getting methods
		//update component imagery
		private void UpdateComponentImage(QFieldDevComponent Component, ImageInfo img)
		{
			// Nodes are matched by reference equality on Tag, not by ID.
			Node theNode = null;
			foreach (Node n in schMain.Nodes)
			{
				if (n.Tag  == Component)
				{
					theNode = n;
					break;
				}
			}

			// A component with no node on the diagram is ignored.
			if (theNode != null)
			{
				//retain node icons
				Node newNode = CreateNode(img);
				// The replacement node copies the old node's info box offset, requested visibility
				// and text, so theNode must have an info box.
				newNode.Tag = Component;
				AddInfoBox(newNode, Component, theNode.InfoBox.Offset);
				newNode.InfoBox.Visible = theNode.InfoBox.VisibilityRequested;
				newNode.InfoBox.Text = theNode.InfoBox.Text;

				// Replacing rather than editing the node is what swaps in the new image; links are
				// then refreshed without repainting each one.
				schMain.ReplaceNode(theNode, newNode);

				if (Component is Domain.Component.Topside)
				{
					// Topside nodes get their stub added again on the new node.
					AddTopsidesStub(newNode);
				}

				RefreshNodeLinks(newNode, false);
			}
		}

		/// <summary>
		/// Sets a component's node label to the component's alias; a component without a node or a
		/// node without an info box is left unchanged.
		/// </summary>
		private void RefreshComponentInfoBox(QFieldDevComponent Component)
		{
			Node theNode = null;
			foreach (Node n in schMain.Nodes)
			{
				if (n.Tag  == Component)
				{
					theNode = n;
					break;
				}
			}

			if (theNode != null)
			{
				NodeInfoBox nodeInfoBox = theNode.InfoBox;
				if (nodeInfoBox != null)
				{
					nodeInfoBox.Text = Component.Alias;
				}
			}
		}

		private void RefreshAllLinks()
		{
			// Rebuilds every link's arrows and label without repainting.
			RefreshAllLinks(false);
		}

		private void RefreshAllLinks(bool refreshSchematic)
		{
			// Each link is refreshed with repainting off, so one optional repaint at the end
			// covers all of them.
			foreach (var linkConnection in schMain.Connections)
			{
				var link = linkConnection as LinkConnection;
				if (link != null)
				{
					RefreshLink(link, false);
				}
			}

			if (refreshSchematic)
			{
				schMain.Refresh();
			}
		}

		private void RefreshLink(LinkConnection link)
		{
			RefreshLink(link, true);
		}

		private void RefreshNodeLinks(Node node)
		{
			RefreshNodeLinks(node, true);
		}

		private void RefreshNodeLinks(Node node, bool refreshSchematic)
		{
			// Every connection of the node, inbound and outbound, is cast to LinkConnection by the
			// foreach, so all of them must be LinkConnection instances.
			foreach (LinkConnection link in node.GetConnections(ConnectionDirection.Both))
			{
				RefreshLink(link, refreshSchematic);
			}
		}

		/// <summary>
		/// Rebuilds a link's flow arrows and its length label from the link content in Tag,
		/// according to whether the end component types form an offshore or onshore pipeline link.
		/// </summary>
		private void RefreshLink(LinkConnection link, bool refreshSchematic)
		{		
			QFieldDevComponent start = link.StartNode.Tag as QFieldDevComponent;
			QFieldDevComponent end = link.EndNode.Tag as QFieldDevComponent;
			
			Core.QValue linkTotalLength = null;
			// Arrows are cleared first so each refresh rebuilds them from the current content
			// instead of adding duplicates.
			link.CustomArrows.Clear();

			// Links whose ends are not both components keep no arrows and are not repainted here.
			if ((end != null) && (start != null))
			{
				//select connection type
				if (QFieldDevProject.IsPipelineOffshoreLink(start.ComponentType, end.ComponentType))
				{
					link.DirectionArrowhead = Arrowhead.Large;

					// A direct cast: Tag must be an OffshoreLinkContent or null for offshore
					// pipeline links.
					var offshoreLinkContent = (OffshoreLinkContent)link.Tag;
					if (offshoreLinkContent != null)
					{
						// The label length comes from the first component in the link content, and
						// only if it has a "Length" property.
						var firstConnection = offshoreLinkContent.All.Components.FirstOrDefault() as IQTechnicalEngine;
						if ((firstConnection != null) && firstConnection.Properties.ItemExists("Length"))
						{
							linkTotalLength = firstConnection.Properties["Length"];
						}

						foreach (var pipeline in offshoreLinkContent.Pipeline.Components)
						{
							// Each pipeline adds one arrow, and each power cable below adds
							// another, all on the same link.
							AddLinkArrowForPipeline(link, pipeline, pipeline.IsGhosted);
						}

						foreach (var pc in offshoreLinkContent.PowerCable.Components)
						{
							AddLinkArrowForPowerCable(link, pc, pc.IsGhosted);
						}
					}
				}
				else if (QFieldDevProject.IsPipelineOnshoreLink(start.ComponentType, end.ComponentType))
				{
					link.DirectionArrowhead = Arrowhead.Large;

					// Onshore links with missing or other content get fresh onshore content, so
					// the cast below always succeeds.
					if (!(link.Tag is OnshoreLinkContent))
					{
						link.Tag = new OnshoreLinkContent();
					}

					var onshoreLinkContent = (OnshoreLinkContent)link.Tag;
					if (onshoreLinkContent != null)
					{
						var firstConnection = onshoreLinkContent.All.Components.FirstOrDefault() as IQTechnicalEngine;
						if ((firstConnection != null) && firstConnection.Properties.ItemExists("Length"))
						{
							linkTotalLength = firstConnection.Properties["Length"];
						}

						foreach (var pipeline in onshoreLinkContent.Pipeline.Components)
						{
							AddLinkArrowForPipeline(link, pipeline, pipeline.IsGhosted);
						}
					}
				}

				// Update link box
				if (link.InfoBox == null)
				{
					// A link gets a default label first, so the text can be set below.
					InitLinkLabel(link.AddInfoBox());
				}

				if (linkTotalLength != null)
				{
					// The length is shown in its category's default unit, rounded to
					// _linkLabelLengthPrecision, followed by the unit's abbreviation.
					Core.QUnit linkTotalLengthUnit = linkTotalLength.QUnitCategory.DefaultQUnit;
					string lengthText = String.Format("{0} {1}", linkTotalLength.ToDouble(_linkLabelLengthPrecision, linkTotalLengthUnit.ID), linkTotalLengthUnit.Abbr);
					link.InfoBox.Text = lengthText;
				}
				else
				{
					// Links with no length, including those that are neither offshore nor onshore
					// pipeline links, lose their label.
					link.RemoveInfoBox();
				}

				if ( refreshSchematic )
				{
					schMain.Refresh();
				}
			}			
		}

		/// <summary>
		/// Recomputes a component's picture, ghosting included, and swaps its node; null components
		/// are ignored.
		/// </summary>
		private void RefreshNodeImage(QFieldDevComponent component)
		{
			if (component != null)
			{
				ImageInfo imageInfo = GetImageInfo(component);
				UpdateComponentImage(component, imageInfo);
			}
		}

		/// <summary>
		/// Default label look used for new link labels and for saved labels that were never
		/// positioned.
		/// </summary>
		private static void InitLinkLabel(InfoBox infoBox)
		{
			infoBox.BackColor = Color.White;
			infoBox.Offset = new Size(-15, 15);
			infoBox.Visible = true;
		}

		/// <summary>
		/// Adds one coloured, labelled arrow for a pipeline, pointing in the pipeline's flow
		/// direction along the link.
		/// </summary>
		private static void AddLinkArrowForPipeline(LinkConnection link, IComponentPipeline pipeline, bool isGhosted)
		{
			var customArrow = new LinkCustomArrow();

			// If the pipeline's inlet component is the end node's component, the arrow runs end to
			// start; in every other case it runs start to end.
			if (pipeline.ComponentIn() == link.EndNode.Tag)
			{
				customArrow.From = link.EndNode;
				customArrow.To = link.StartNode;
			}
			else
			{
				customArrow.From = link.StartNode;
				customArrow.To = link.EndNode;
			}

			customArrow.Tag = pipeline;

			// The pipeline's flow type selects both the arrow's short label and its colour, with a
			// separate colour for ghosted pipelines.
			PipeSize.FlowType flowType = (PipeSize.FlowType)pipeline.FlowType();

			customArrow.Label = GetFlowTypeAbbrForLink(flowType);

			if (isGhosted)
			{
				customArrow.Colour = GetFlowTypeGhostedColourForLink(flowType);
			}
			else
			{
				customArrow.Colour = GetFlowTypeColourForLink(flowType);
			}

			link.CustomArrows.Add(customArrow);
		}

		/// <summary>
		/// Adds one arrow labelled "Pwr" for a power cable, silver when ghosted and gray otherwise.
		/// </summary>
		private static void AddLinkArrowForPowerCable(LinkConnection link, Domain.Component.PowerCableOffshore powerCable, bool isGhosted)
		{
			var customArrow = new LinkCustomArrow();
			
			// The direction test reads the cable's first inbound link, so the cable must have at
			// least one; if that is the end node's component, the arrow runs end to start.
			if (powerCable.InboundLinks[0] == link.EndNode.Tag)
			{
				customArrow.From = link.EndNode;
				customArrow.To = link.StartNode;
			}
			else
			{
				customArrow.From = link.StartNode;
				customArrow.To = link.EndNode;
			}			

			customArrow.Tag = powerCable;
			customArrow.Label = "Pwr";
			if (isGhosted)
			{
				customArrow.Colour = Color.Silver;
			}
			else
			{
				customArrow.Colour = Color.Gray;
			}

			link.CustomArrows.Add(customArrow);
		}
	}
}
