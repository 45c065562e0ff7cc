/*
 * Builds OffshoreLoading components and attaches two private adapters to each one, which answer
 * questions about the component from project and link data. Both Create overloads build the
 * component and attach an OffshoreLoadingAdapter. They then pass componentSpecific to
 * SetOffshoreLoadingType and attach a decommissioning adapter, so every returned component carries
 * both adapters. The first adapter sorts the component's inbound links into a status on every
 * property read. It prefers a Pipeline with FlowType 0, then a Topside, and falls back to
 * project-wide field values when neither is linked. The decommissioning adapter reads cost
 * categories from the component's root cost value and percentages from the project's offshore
 * decommissioning defaults, keyed by component type.
 */
using System;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Factory
{
	internal class OffshoreLoadingFactory : ComponentFactory
	{
		/// <summary>
		/// Internal, so only code in this assembly can create the factory.
		/// </summary>
		internal OffshoreLoadingFactory()
		{
		}
		
		#region Methods
		/// <summary>
		/// Both adapters are set before the component is returned, so a caller never receives an
		/// OffshoreLoading whose Adapter or DecommAdapter has not been assigned.
		/// </summary>
		public override QFieldDevComponent Create(System.String DisplayName,
												QFieldDevProject Project, Object componentSpecific)
		{
			OffshoreLoading offLoad = new OffshoreLoading(DisplayName);
			SetOffshoreLoadingDetails(offLoad, Project, componentSpecific);
			SetDecommAdapter(offLoad, Project);
			return offLoad;
		} // (Create)
		
		/// <summary>
		/// Runs the same sequence as the overload above, but passes the caller's ID through to the
		/// OffshoreLoading constructor instead of leaving the ID to it.
		/// </summary>
		public override QFieldDevComponent Create(System.String DisplayName,
												System.String ID,
												QFieldDevProject Project,
												Object componentSpecific)
		{
			OffshoreLoading offLoad = new OffshoreLoading(DisplayName, ID);		
			SetOffshoreLoadingDetails(offLoad, Project, componentSpecific);
			SetDecommAdapter(offLoad, Project);
			return offLoad;
		}


		/// <summary>
		/// Initializes the OffLoad instance with its adapter and type.
		/// </summary>
		/// <param name="offLoad">OffLoad instance to initialize.</param>
		/// <param name="project">Project to be associated to the created OffLoad.</param>
		/// <param name="componentSpecific">Component specific data.</param>
		private void SetOffshoreLoadingDetails(OffshoreLoading offLoad, 
												QFieldDevProject project, Object componentSpecific)
		{
			// The adapter keeps references to the project and the component rather than copying
			// values. Each property read therefore sees the links and properties as they are at
			// read time, not at creation.
			SetOffshoreLoadingAdapter(offLoad, project);
			SetOffshoreLoadingType(offLoad, componentSpecific);
		} // (SetOffshoreLoadingDetails)


		/// <summary>
		/// Method to create Offloading adapter for the Creation process of Offloading to access
		/// the link information of the component
		/// </summary>
		/// <param name="offLoad"></param>
		/// <param name="project"></param>
		private void SetOffshoreLoadingAdapter(OffshoreLoading offLoad, QFieldDevProject project)
		{
			OffshoreLoadingAdapter offLoadAdapter = new OffshoreLoadingAdapter(project, offLoad);
			offLoad.Adapter = offLoadAdapter;
		} // (SetOffshoreLoadingAdapter)


		private void SetOffshoreLoadingType(OffshoreLoading offLoad, Object componentSpecific)
		{
			if (componentSpecific != null)
			{
				componentSpecific.ToString();
			} // (if !...)
		
		} // (SetOffshoreLoadingType)


		#region DecommissioningAdapter

		/// <summary>
		/// Method to create an adapter for Decomm process that gives data from the
		/// component to the comp-specific Decomm module.
		/// </summary>
		/// <param name="offshoreLoading"></param>
		/// <param name="Project"></param>
		private void SetDecommAdapter(OffshoreLoading offshoreLoading, 
									QFieldDevProject Project)
		{
			// Like the link adapter, this keeps only references, and it reads costs and defaults
			// on each property access.
			OffshoreLoadingDecommAdapter offshoreLoadingdecommAdapter = 
				new OffshoreLoadingDecommAdapter(Project ,offshoreLoading);
			offshoreLoading.DecommAdapter = offshoreLoadingdecommAdapter;


		} // (SetDecommAdapter)
		#endregion //Decommissioning Adapter

		#endregion // (Methods)


		#region Nested classes

		/// <summary>
		/// Adapter class to mediate communication between component and project properties.	
		/// </summary>
		private class OffshoreLoadingAdapter : IOffshoreLoadingAdapter, ICompAdapter
		{
			#region Fields

			/// <summary>
			/// Result of LinkStatus(). Every property that switches on it throws
			/// ArgumentOutOfRangeException for a value outside these three.
			/// </summary>
			private enum linkStatus { NotLinked, TopsidesLink, PipelineLink }; 
			private QFieldDevProject _project;
			private OffshoreLoading _offshoreLoading;

			#endregion // (Fields)


			#region Consructors / Destructors

			public OffshoreLoadingAdapter(QFieldDevProject project, OffshoreLoading offshoreLoading)
			{
				_project = project;
				_offshoreLoading = offshoreLoading;
			} // (ctor)

			#endregion // (Consructors / Destructors)


			#region Properties

			/// <summary>
			/// Returns the water depth in metres. If unlinked, it uses the field depth from the
			/// project profile. With a topside link, it uses that topside's WaterDepth. With a
			/// pipeline link, it uses ReceivingEndRiserWaterDepth from the first FlowType 0
			/// pipeline in ascending index order.
			/// </summary>
			double IOffshoreLoadingAdapter.WaterDepth_m
			{
				get
				{
					// Stays 0.0 only if the chosen branch finds no source, which LinkStatus makes
					// unlikely because it has already found one.
					double waterDepth = 0.0;
					linkStatus LNstatus = LinkStatus();
					switch (LNstatus)
					{
						case linkStatus.NotLinked:
							waterDepth = _project.FieldDevProfile.Properties["WaterDepth"].ToDouble
								(QUnitID.Metres);
							break;
						case linkStatus.TopsidesLink:
							// The Topside that LinkStatus found, whatever its index.
							Topside topside = _offshoreLoading.InboundLinks.OfType<Topside>().LastOrDefault();
							// LinkStatus returns TopsidesLink only after finding a Topside, so
							// this guard only protects the lookup.
							if (topside != null)
							{
								waterDepth = topside.Properties["WaterDepth"].ToDouble(QUnitID.Metres);
							}// if
							break;
						case linkStatus.PipelineLink:
							// Scans from index 0 and stops at the first Pipeline whose FlowType is
							// 0. LinkStatus has already confirmed that at least one exists.
							for (int i = 0, n = _offshoreLoading.InboundLinks.Count; i < n; i++)
							{
								Pipeline pipe = _offshoreLoading.InboundLinks[i] as Pipeline;
								if (pipe != null)
								{
									QProperties propList = pipe.Properties;
									if (propList["FlowType"].ToInt() == 0)
									{
										waterDepth = propList["ReceivingEndRiserWaterDepth"].
											ToDouble(QUnitID.Metres);
										// This break leaves only the for loop; the break after the
										// loop ends the switch case.
										break;
									}// if
								}// if
							} // for
							break;
						default:
							throw new ArgumentOutOfRangeException("LinkStatus", LNstatus,
								"Unknown link status in OffshoreLoadingFactory.IOffshoreLoadingAdapter.WaterDepth_m");
					}// switch
					return waterDepth;
				}
			}

			/// <summary>
			/// Gives the same result as WaterDepth_m for unlinked and topside-linked components. A
			/// pipeline link, however, uses the project's field depth instead of a pipeline's
			/// receiving-end riser depth.
			/// </summary>
			double IOffshoreLoadingAdapter.WaterDepthAtPlatform_m
			{
				get
				{
					double waterDepth = 0.0;
					linkStatus LNstatus = LinkStatus();
					switch (LNstatus)
					{
						case linkStatus.NotLinked:
							waterDepth = _project.FieldDevProfile.Properties["WaterDepth"].ToDouble
								(QUnitID.Metres);
							break;
						case linkStatus.TopsidesLink:
							Topside topside = _offshoreLoading.InboundLinks.OfType<Topside>().LastOrDefault();
							if (topside != null)
							{
								waterDepth = topside.Properties["WaterDepth"].ToDouble(QUnitID.Metres);
							}// if
							break;
						case linkStatus.PipelineLink:
							waterDepth = _project.FieldDevProfile.Properties["WaterDepth"].ToDouble(QUnitID.Metres);
							
							break;
						default:
							throw new ArgumentOutOfRangeException("LinkStatus", LNstatus,
								"Unknown link status in OffshoreLoadingFactory.IOffshoreLoadingAdapter.WaterDepth_m");
					}// switch
					return waterDepth;
				}
			}

			/// <summary>
			/// True unless a FlowType 0 pipeline is linked, so both a topside link and no link at
			/// all report a flexible pipeline.
			/// </summary>
			bool IOffshoreLoadingAdapter.HasFlexiblePipeline
			{
				get
				{
					bool Flexible = true;
					if (LinkStatus() == linkStatus.PipelineLink)
					{
						Flexible = false;
					}
					return Flexible;
				}
			}

			/// <summary>
			/// Fixed at one, whatever the links.
			/// </summary>
			int IOffshoreLoadingAdapter.FlexibleNumber
			{
				get { return 1; }
			}

			/// <summary>
			/// If unlinked, returns the project design rate chosen by MainProduct. With a topside
			/// link, it uses the OilExport subcomponent's metering capacity, or the topside's
			/// OilProcCapacity if there is none. With a pipeline link, it sums HCLiquidFlow over
			/// every FlowType 0 pipeline. For example, two qualifying pipelines of 40 and 60
			/// Mbbl/day give 100.
			/// </summary>
			double IOffshoreLoadingAdapter.OilProdDesignRate_Mbbl_per_day
			{
				get
				{
					// Starts at zero because the pipeline branch adds to it rather than assigning.
					double flowRate = 0.0;
					linkStatus LNstatus = LinkStatus();
					switch (LNstatus)
					{
						case linkStatus.NotLinked:
							QProperties offshoreProjProp =
								_project.FieldDevProfile.Properties;
							// check if its oil or non-oil case
							if (_project.FieldDevProfile.Properties.Items("MainProduct").ToBoolean())
							{
								flowRate = offshoreProjProp["OilProductionDesignRate"].
									ToDouble(QUnitID.Mbbl_per_day);
							}
							else
							{
								flowRate = offshoreProjProp["AssociatedLiquidDesignRate"].
									ToDouble(QUnitID.Mbbl_per_day);
							}
							break;
						case linkStatus.TopsidesLink:
							Topside topside = _offshoreLoading.InboundLinks.OfType<Topside>().LastOrDefault();
							if (topside != null)
							{
								// child component
								OilExport oilExport = (OilExport)topside.GetSubComponent(Topside.TopsidesSubComponent.OilExport);
								if (oilExport != null)
								{
									flowRate = oilExport.Properties["MeteringCapacity"].ToDouble(QUnitID.Mbbl_per_day);
								}
								else
								{
									flowRate = topside.Properties["OilProcCapacity"].ToDouble(QUnitID.Mbbl_per_day);
								}
							}// if
							break;
						case linkStatus.PipelineLink:
							int numLinks = _offshoreLoading.InboundLinks.Count;
							for (int i = 0; i < numLinks; i++)
							{
								Pipeline pipe = _offshoreLoading.InboundLinks[i] as Pipeline;
								if (pipe != null)
								{
									QProperties propList = pipe.Properties;
									if (propList["FlowType"].ToInt() == 0)
									{
										// Unlike the depth and distance lookups, this does not
										// stop at the first match; every qualifying pipeline
										// contributes.
										flowRate += propList["HCLiquidFlow"].ToDouble(QUnitID.Mbbl_per_day);
									}// if
								}// if
							} // for
							break;
						default:
							throw new ArgumentOutOfRangeException("LinkStatus", LNstatus,
								"Unknown link status in OffshoreLoadingFactory.IOffshoreLoadingAdapter.OilProdDesignRate_Mbbl_per_day");
					}// switch
					return flowRate;
				}
			}

			/// <summary>
			/// A topside-linked component uses the same project distances as an unlinked one; only
			/// a pipeline link supplies its own length. Each branch reads kilometres, and the
			/// return converts them.
			/// </summary>
			double IOffshoreLoadingAdapter.DistanceToPlatform_metres
			{
				get
				{
					double distance = 0.0;
					linkStatus LNstatus = LinkStatus();
					switch (LNstatus)
					{
						case linkStatus.NotLinked:
						case linkStatus.TopsidesLink:
							// MainProduct chooses between the primary and the secondary distance,
							// the same flag that chooses the oil or associated-liquid design rate.
							if (_project.FieldDevProfile.Properties.Items("MainProduct").ToBoolean())
							{
								distance = _project.FieldDevProfile.Properties.Items("PrimaryDistanceToDP").ToDouble(QUnitID.Kilometres);
							}
							else
							{
								distance = _project.FieldDevProfile.Properties.Items("SecondaryDistanceToDP").ToDouble(QUnitID.Kilometres);
							}
							break;
						case linkStatus.PipelineLink:
							// As in the depth lookup, the first Pipeline in link order with
							// FlowType 0 supplies the length.
							for (int i = 0, n = _offshoreLoading.InboundLinks.Count; i < n; i++)
							{
								Pipeline pipe = _offshoreLoading.InboundLinks[i] as Pipeline;
								if (pipe != null && pipe.Properties["FlowType"].ToInt() == 0)
								{
									distance = pipe.Properties["Length"].ToDouble(QUnitID.Kilometres);
									break;
								}// if
							} // for
							break;
						default:
							throw new ArgumentOutOfRangeException("LinkStatus", LNstatus,
								"Unknown link status in OffshoreLoadingFactory.IOffshoreLoadingAdapter.DistanceToPlatform_metres");
					}// switch
					// Converts kilometres to metres, so a 12.5 km pipeline returns 12500.
					return distance * 1000;
				}
			}

			/// <summary>
			/// Fixed at ten days, independent of project data.
			/// </summary>
			double IOffshoreLoadingAdapter.DaysStorage
			{
				get { return 10.0; }
			}

			#endregion // (Properties)


			#region Methods

			/// <summary>
			/// Recomputes the status on every call, so each property read walks InboundLinks at
			/// least once. A FlowType 0 pipeline anywhere in the list takes precedence over any
			/// Topside. Within each pass the scan runs from the highest index down, so the match
			/// with the highest index wins. For example, links [Topside, Pipeline with FlowType 1]
			/// give TopsidesLink.
			/// </summary>
			private linkStatus LinkStatus()
			{
				linkStatus result = linkStatus.NotLinked;

				int nlinks = _offshoreLoading.InboundLinks.Count;

				// With no links, it returns before either scan runs.
				if (nlinks == 0)
				{
					result = linkStatus.NotLinked;
					return result;
				}

				bool pipeStatus = false;
				for (int i = nlinks - 1; i >= 0; i--)
				{
					Pipeline pipe = _offshoreLoading.InboundLinks[i] as Pipeline;
					if (pipe != null)
					{
						if (pipe.Properties["FlowType"].ToInt() == 0)
						{
							pipeStatus = true;
							result = linkStatus.PipelineLink;
							break;
						}// if
					}// if
				}

				// check for topsides only if inbound link is not pipe
				if (!pipeStatus)
				{
					// Runs only when no qualifying pipeline was found. A pipeline with another
					// FlowType counts as neither kind of link, so a list holding only such
					// pipelines stays NotLinked.
					for (int i = nlinks - 1; i >= 0; i--)
					{
						Topside topside = _offshoreLoading.InboundLinks[i] as Topside;
						if (topside != null)
						{
							result = linkStatus.TopsidesLink;
							break;
						}
					}
				}
				return result;
			}

			#endregion // (Methods)

		} // (class OffshoreLoadingAdapter)



		/// <summary>
		/// Adapter class for decommissioning process to transfer 
		/// Component specific information to the decimmissioning Module.
		/// </summary>
		private class OffshoreLoadingDecommAdapter : ICompDecommValuesAdapter
		{
			#region Fields
			private QFieldDevProject _project;
			private OffshoreLoading _OffshoreLoading;
			/// <summary>
			/// Defaults are looked up under the OffshoreLoading component type name rather than the
			/// display name. All units of this type therefore share one set of percentages.
			/// </summary>
			private string ComponentTypeName = ComponentType.OffshoreLoading.ToString();
			#endregion

			#region Constructors / Destructors

			public OffshoreLoadingDecommAdapter(QFieldDevProject Project, OffshoreLoading OffshoreLoading)
			{
				_project = Project;
				_OffshoreLoading = OffshoreLoading;
			} // (ctor)
			#endregion

			#region Properties

			/// <summary>
			/// Looked up by type name in the project's offshore decommissioning defaults, not per
			/// instance.
			/// </summary>
			public bool ComponentTypeDetailedDecommissioning
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						ComponentTypeDetailedDecommissioning(ComponentTypeName);
				}// get
			}// ComponentTypeDetailedDecommissioning

			#region Capex Inputs

			/// <summary>
			/// Each Capex input extracts one named cost category from the component's root cost
			/// value on every access; nothing is cached here.
			/// </summary>
			public double CapexEquipment
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("Equipment");
				}// get
			}//capexEquip

			public double CapexMaterials
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("Materials");
				}// get
			}//capexMaterials

			public double CapexPrefabrication
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("Prefabrication");
				}// get
			}//capexPrefab

			public double CapexFabrication
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("Fabrication");
				}// get
			}//capexFabrication

			public double CapexConstruction
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("Construction");
				}// get
			}//capexConstruction

			public double CapexInstallation
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("Installation");
				}// get
			}//CapexInstallation

			public double CapexHookupAndCom
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("HUC");
				}// get
			}//HUC

			public double CapexDesignAndPm
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("DesignProjMan");
				}// get
			}//designPm

			public double CapexInsuranceAndCertification
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("InsCert");
				}// get
			}//ins cert

			public double CapexContingency
			{
				get
				{
					return _OffshoreLoading.RootCostValue.ExtractCost("ContingTot");
				}// get
			}//contigency
			#endregion

			#region Percentages for CapexInputs
			/// <summary>
			/// Each percentage reads this type's defaults entry under the same category key as its
			/// matching Capex property, so the two sets pair by key. For example,
			/// PercentageHookupAndCom and CapexHookupAndCom both use HUC.
			/// </summary>
			public double PercentageEquipment
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "Equipment");
				}// get
			}//percEquipment

			public double PercentageMaterials
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "Materials");
				}// get
			}//percMaterials

			public double PercentagePrefabrication
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "Prefabrication");
				}// get
			}//percPref

			public double PercentageFabrication
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "Fabrication");
				}// get
			}//percFab

			public double PercentageConstruction
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "Construction");
				}// get
			}//percConst

			public double PercentageInstallation
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "Installation");
				}// get
			}//percInstallation

			public double PercentageHookupAndCom
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "HUC");
				}// get
			}//percHuc

			public double PercentageDesignAndPm
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "DesignProjMan");
				}// get
			}//percDesignPm

			public double PercentageInsuranceAndCertification
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "InsCert");
				}// get
			}//percInscert

			public double PercentageContingency
			{
				get
				{
					return _project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "ContingTot");
				}// get
			}//percContigency
			#endregion

			#region MaterialScrapped Related
			/// <summary>
			/// Takes the component's scrap steel weight in tonnes directly from the component.
			/// </summary>
			public double ScrapMaterialWeight_te
			{
				get
				{
					return _OffshoreLoading.
						ScrapSteelWeightTe();
				}//get
			}//ScrapMaterialWeight

			/// <summary>
			/// The scrap toggle is stored as a number: exactly 1 gives true, and any other value,
			/// such as 0 or 0.5, gives false.
			/// </summary>
			public bool IsMaterialScrapped
			{
				get
				{
					if (_project.DecommissioningDefaultsOffshore.
						GetValue(ComponentTypeName, "Scrap") == 1)
					{
						return true;
					}
					return false;
				}//get
			}//ScrapMaterialToggle


			/// <summary>
			/// The rate comes from the component's cost database rather than the decommissioning
			/// defaults and is returned as cost per tonne.
			/// </summary>
			public double ScrapMaterialRate_per_te
			{
				get
				{
					return _OffshoreLoading.
						CostDatabase.GetItem(DataItem.CostSteelScrap,
										QUnitID.CostPerTonne);

				}//get
			}//ScrapMaterialRate
			#endregion ScrapMaterial

			#endregion //Properties

		}//nested class OffshoreLoadingDecommAdapter
		#endregion  //Nested classes
	} // (class OffshoreLoadingFactory)
}
