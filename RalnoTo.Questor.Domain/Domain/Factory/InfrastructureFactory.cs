using System;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Onshore;

namespace RalnoTo.Questor.Domain.Factory
{
    internal class InfrastructureFactory : ComponentFactory
    {
        #region Constructors

        internal InfrastructureFactory()
            : base()
        { 
        }

        #endregion

        #region Public methods

        public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
        {
            // Both overloads attach the same two adapters. The decommissioning adapter keeps a
            // reference back to this instance.
            Infrastructure inf = new Infrastructure(DisplayName);
            inf.Adapter = new InfrastructureAdapter(Project);
            this.SetDecommAdapter(inf, Project);
            return inf;
        }

        public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
        {
            Infrastructure inf = new Infrastructure(DisplayName, ID);
            inf.Adapter = new InfrastructureAdapter(Project);
            this.SetDecommAdapter(inf, Project);
            return inf;
        }

        #endregion
        #region Private methods
                private void SetDecommAdapter(Infrastructure infrastructure, QFieldDevProject Project)
        {
            InfrastructureDecommAdapter _adapter = new InfrastructureDecommAdapter(Project, infrastructure);
            infrastructure.DecommAdapter = _adapter;
        }
        #endregion
        #region Adapters
        /// <summary>
        /// This adapter derives the infrastructure inputs from the whole project on every read.
        /// Nothing is cached except the default QValue holders and the count of unconnected
        /// facilities.
        /// </summary>
        private class InfrastructureAdapter : IInfrastructureAdapter
        {
            private QFieldDevProject _Project;
            private QProperties _Defaults;
            private int _unconnectedProductionDistribution;

            public InfrastructureAdapter(QFieldDevProject Project)
            {
                _Project = Project;
                _Defaults = new QProperties();
                // These defaults are created once per adapter. The getters re-parse and return
                // these instances rather than allocating new values.
                _Defaults.CreateProperty("DistancePFToTF", QValueType.Double, QUnitCategoryID.Length).Parse(0.0, QUnitID.m);
                _Defaults.CreateProperty("DistancePFToWG", QValueType.Double, QUnitCategoryID.Length).Parse(0.0, QUnitID.m);
                _Defaults.CreateProperty("PowerFromGridRequired", QValueType.Integer).Parse(false);
                _Defaults.CreateProperty("LinesPF", QValueType.Double, QUnitCategoryID.Length).Parse(0.0, QUnitID.m);
                _Defaults.CreateProperty("ProductionFacilityManhours", QValueType.Double, QUnitCategoryID.Manhours).Parse(0.0);
                _Defaults.CreateProperty("TerminalFacilityManhours", QValueType.Double, QUnitCategoryID.Manhours).Parse(0.0);
                _Defaults.CreateProperty("RegasificationFacilityManhours", QValueType.Double, QUnitCategoryID.Manhours).Parse(0.0);
                // WellManhours is created without an initial parse, unlike the other manhour
                // defaults; its value is set on first read.
                _Defaults.CreateProperty("WellManhours", QValueType.Double, QUnitCategoryID.Manhours);
            }

            #region Private methods

            private bool IsInboundLinkOfType(QFieldDevComponent qfdc, ComponentType CompType)
            {
                bool result = false;
                // Only the first inbound link is examined; any others are ignored.
                QFieldDevComponent link = qfdc.InboundLinks[0];

                if (link != null)
                {
                    result = (link.ComponentType == CompType);
                }
                return result;
            }

            private bool IsOutboundLinkOfType(QFieldDevComponent qfdc, ComponentType CompType)
            {
                bool result = false;
                // Only the first outbound link is examined; any others are ignored.
                QFieldDevComponent link = qfdc.OutboundLinks[0];

                if (link != null)
                {
                    result = (link.ComponentType == CompType);
                }
                return result;
            }

            private bool PowerRequiredFromPF(QFieldDevComponent qfdc)
            {
                bool result = false;
                ProductionFacility pf = qfdc as ProductionFacility;

                if (pf != null)
                {
                    // A tad pathetic but in the absence of a Power Generation object
                    // check the machinery attached to the production facility using
                    // the ProductionFacilitySubComponent ID.
                    ProductionFacility.ProductionFacilitySubComponent id = ProductionFacility.ProductionFacilitySubComponent.ProcessMachinery;
                    QFieldDevSubComponent subcomponent = pf.GetSubComponent(id);
                    if (subcomponent != null)
                    {
                        // Grid power counts as required when the process machinery type is the
                        // production-facility type. A facility with no process machinery
                        // subcomponent gives false.
                        if (((IQTechnicalEngine)subcomponent).Properties["Type"].ToInt() == (int)ProcessMachineryType.ProcessMachineryType_ProductionFacility)
                        {
                            result = true;
                        }
                    }
                }
                return result;
            }

            private bool PowerRequiredFromTF(QFieldDevComponent qfdc)
            {
                bool result = false;
                Terminal tf = qfdc as Terminal;

                if (tf != null)
                {
                    // A tad pathetic but in the absence of a Power Generation object
                    // check the machinery attached to the terminal using
                    // the TerminalSubComponent ID.
                    Terminal.TerminalSubComponent id = Terminal.TerminalSubComponent.ProcessMachinery;
                    QFieldDevSubComponent subcomponent = tf.GetSubComponent(id);
                    if (subcomponent != null)
                    {
                        if (((IQTechnicalEngine)subcomponent).Properties["Type"].ToInt() == (int)ProcessMachineryType.ProcessMachineryType_ProductionFacility)
                        {
                            result = true;
                        }
                    }
                }
                return result;
            }
            #endregion Private methods

            public TerrainType Terrain
            {
                get
                {
                    QValue val = _Project.FieldDevProfile.Properties["Terrain"];
                    // The field-level defaults are refreshed only when Terrain is null and OffOn
                    // is true. If both are still null after the refresh, Terrain falls back to
                    // Open. When OffOn is false, a null value is converted as it stands.
                    if (val.IsNull && _Project.FieldDevProfile.Properties.Items("OffOn").ToBoolean())
                    {
                        _Project.FieldDevProfile.RefreshFieldLevelDefaults();
                        val = _Project.FieldDevProfile.Properties["Terrain"];
                        if (val.IsNull)
                        {
                            val.Parse((int)TerrainType.Open);
                        }
                    }
                    return (TerrainType)val.ToInt();
                }
            }


            public bool MainProduct
            {
                get
                {
                    return _Project.FieldDevProfile.Properties["MainProduct"].ToBoolean();
                }
            }

            public QValue Elevation
            {
                get
                {
                    return _Project.FieldDevProfile.Properties["Elevation"];
                }
            }

            public QValue DistancePFToTF
            {
                get
                {
                    double dist = 0;
                    bool error_found = false;

                    // Determine if the field has an out/in bound link to and from the pf
                    // if so, find the longest one
                    foreach (QFieldDevComponent link in _Project.Components)
                    {
                        // The first onshore pipeline sets this flag. After that the database
                        // default is no longer used, even if no pipeline joins a production
                        // facility to a terminal, and the distance then stays 0.
                        if (link.ComponentType == ComponentType.PipelineOnshore)
                        {
                            error_found = true;
                            // Both link directions are accepted. The longest matching pipeline
                            // wins.
                            if ((IsInboundLinkOfType(link, ComponentType.ProductionFacility) &&
                                IsOutboundLinkOfType(link, ComponentType.Terminal)) ||
                                (IsInboundLinkOfType(link, ComponentType.Terminal) &&
                                IsOutboundLinkOfType(link, ComponentType.ProductionFacility)))
                            {
                                double LengthOfPipeline = ((IQTechnicalEngine)link).Properties["Length"].ToDouble(QUnitID.m);
                                if (LengthOfPipeline > dist)
                                {
                                    dist = LengthOfPipeline;
                                }
                            }
                        }
                    }

                    // if no pipeline found then use default assumption from the technical onshore database
                    if (error_found == false)
                    {
                        dist = ((DBReader)JetDBReader.TechnicalOnshore).GetItem((DataItem)26101101, QUnitID.m);
                    }

                    QValue result = _Defaults["DistancePFToTF"];
                    // The cached default QValue is re-parsed and returned. Every read of this
                    // property hands back the same instance holding the latest value.
                    result.Parse(dist, QUnitID.m);
                    return result;
                }
            }

            /// <summary>
            /// How long are the roads between the production facility and the wellpad group
            /// connected to the production facility which has the largest number of wellpads?
            /// In other words, what is the approximate longest road length serving a wellpad?
            /// </summary>
            public QValue DistancePFToWG
            {
                get
                {
                    double approx_dist = 0;

                        approx_dist = PFToWG_RoadLength_km();

                    // fix in m (gets converted back to km!)
                    QValue result = _Defaults["DistancePFToWG"];
                    // The value passed here comes from PFToWG_RoadLength_km and is parsed with the
                    // metre unit.
                    result.Parse(approx_dist, QUnitID.m);
                    return result;
                }
            }

            private double PFToWG_RoadLength_km()
            {
                // The smaller of the grid estimate and the summed flowline lengths is taken. This
                // caps the grid estimate, which grows large when the wellpads are split unevenly
                // between production facilities. The minimum is then rounded up by Maths.RoundUp.
                return Maths.RoundUp(Math.Min(PFToWG_RoadLength_Estimate_km(),
                                PFToWG_Sum_LinkLengths_km()));
            }

            private double PFToWG_RoadLength_Estimate_km()
            {
                QPrecision prec = new QPrecision(QPrecisionType.MinimumDecimalPlaces, 3);

                // Assume that the wellpads are distributed over a uniform rectangular grid of
                // width and length equal to the parent terrestrial field.
                double _length = _Project.FieldDevProfile.Properties["ResLength"].ToDouble(prec, QUnitID.m);
                double _width = _Project.FieldDevProfile.Properties["ResWidth"].ToDouble(prec, QUnitID.m);
                // The two sides are swapped so that _length is never shorter than _width. This
                // keeps the aspect ratio used for the column count at 1 or more.
                if (_length < _width)
                {
                    // Make sure the short side is the '_width'
                    double size = _width;
                    _width = _length;
                    _length = size;
                }
                int wellpad_count = WellpadCount();
                // Because the wellpads are rectilinear, the minimum spacing
                // is the square parent field divided by the wellpad count.
                double approx_dist = 0;
                // The grid estimate only runs when there is at least one wellpad; with no wellpad
                // groups, or groups with no wellpads, the estimate stays 0, and the minimum taken
                // later then yields 0.
                if (wellpad_count > 0)
                {
                    // Find the approximate (col_count x row_count) form of a rectangular grid:
                    //
                    //  cw|--|            ->|
                    //                 _ .......  |
                    //  ..  ...........  |.     .
                    //  .  .           . r|.rspc.
                    //  .  .           _ .|.     .
                    //  .  .              .......
                    //  .  .           clspc
                    //  .  .              .......
                    //  .  .           _ .|.     . ...
                    //  ..  ...........  |.     .    |
                    //  .  .           |r|.rspc.    w
                    //  .  .           _ .|.     .   |
                    //                 _ .......  ...
                    //  .  .           |cl|  .   .
                    //  .  .                    .   .
                    //  ..  ...........        .   .
                    //  .  .                    | cw|
                    //  .  .               ...<---->...
                    //
                    // There are col_count columns and row_count rows
                    // both cw and ch are the same
                    // let _rspc and _clspc be the respective column and row spacings
                    // let _l and _w be the respective lengths of the two rectilinear sides of the wellpad group

                    int col_count = Maths.RoundUp(Math.Sqrt((double)wellpad_count / (_length / _width)));
                    // This clamps the column count to at least 1 so that the divisions below never
                    // divide by zero.
                    col_count = Math.Max(1, col_count);
                    // In the example, 12 / 3 gives 4 rows.
                    int row_count = Maths.RoundUp((double)wellpad_count / (double)col_count);
                    row_count = Math.Max(1, row_count);

                    // In the example, the spacings are 3000 / 3 = 1000 between columns and 6000 /
                    // 4 = 1500 between rows.
                    double column_spacing = _width / col_count;
                    double row_spacing = _length / row_count;

                    // all rows
                    double road_length_row = row_spacing * (row_count - 1);
                    double road_length_col = column_spacing * (col_count - 1);

                    // rows with full number of wellpads
                    int rows_with_count_r = Maths.RoundDown((double)wellpad_count / (double)row_count);
                    rows_with_count_r = Math.Max(1, rows_with_count_r);

                    // final row wellpad count
                    int count_r_last = wellpad_count - (row_count * rows_with_count_r);
                    count_r_last = Math.Max(1, count_r_last);

                    // In the example, 3 * 4500 + 0 * 1500 + 2000 = 15500. The result is in the
                    // unit of ResLength and ResWidth, which are read in metres.
                    approx_dist = (rows_with_count_r * road_length_row) +
                                  ((count_r_last - 1) * row_spacing) +
                                  road_length_col;
                }

                return approx_dist;
            }

            /// <summary>
            /// This counts the wellpads across all wellpad groups in the project, not just those
            /// linked to a production facility.
            /// </summary>
            private int WellpadCount()
            {
                return (from WellpadGroup wpg in _Project.Components.OfType<WellpadGroup>()
                        select wpg.Wellpads.Count()).Sum();
            }

            /// <summary>
            /// The 'road' between wellpads is greatly inflated if the distribution of the wellpads
            /// between the production facilities is uneven - for example, we might have 32 wellpads
            /// of which 30 are connected to one production facility, and the remaining two are connected
            /// to the other.  As a result, the estimated length of the road between the production facility
            /// and the wellpad grid is gross.
            /// </summary>
            private double PFToWG_Sum_LinkLengths_km()
            {
                double linklengths = 0;

                // look for production facilities (could be multiple)
                foreach (QFieldDevComponent comp in _Project.Components)
                {
                    if (comp is ProductionFacility)
                    {
                        ProductionFacility pf = (ProductionFacility)comp;
                        string link_guid = pf.ID;

                        // find wellpad groups which link to the production facility
                        foreach (QFieldDevComponent comp2 in pf.InboundLinks)
                        {
                            if (comp2 is WellpadGroup)
                            {
                                IComponentWellpadGroup wpgc = (IComponentWellpadGroup)comp2;

                                // choose wellpads that link to this production facility
                                foreach (QFieldDevSubComponent subcomp in comp2.SubProject.SubComponents)
                                {
                                    if (subcomp is Wellpad)
                                    {
                                        QProperties prop = ((IQTechnicalEngine)subcomp).Properties;
                                        // A wellpad counts toward a production facility only when
                                        // its Connection_PF_Guid matches that facility's ID as a
                                        // string. It is not enough for its group to be linked
                                        // there.
                                        if (link_guid == prop.Items("Connection_PF_Guid").ToString())
                                        {
                                            // The wellpad's flowline bundle length, read in
                                            // metres, is used as its link length.
                                            double link_length = ((IQTechnicalEngine)((Wellpad)subcomp).AssociatedFlowlineBundle).Properties.Items("Length").ToDouble(QUnitID.m);
                                            linklengths += link_length;
                                        }//if
                                    }//if
                                }//foreach
                            }//if
                        }//foreach
                    }//if
                }//foreach

                return linklengths;
            }

            public QValue PowerFromGridRequired
            {
                get
                {
                    bool result = false;

                    foreach (QFieldDevComponent link in _Project.Components)
                    {
                        if (link.ComponentType == ComponentType.ProductionFacility)
                        {
                            // The scan stops at the first facility that needs power. Until then
                            // each facility overwrites the result, so only a true value survives
                            // the loop.
                            result = PowerRequiredFromPF(link);
                            if (result)
                            {
                                break;
                            }
                        }
                        else if (link.ComponentType == ComponentType.Terminal)
                        {
                            result = PowerRequiredFromTF(link);
                            if (result)
                            {
                                break;
                            }
                        }
                    }
                    // The same cached default instance is returned on every read and overwritten
                    // each time.
                    QValue val = _Defaults["PowerFromGridRequired"];
                    val.Parse(result);
                    return val;
                }
            }

            public QValue LinesPF
            {
                get
                {
                    double result = PFPowerLineLengthKm();
                    QValue val = _Defaults["LinesPF"];
                    val.Parse(result, QUnitID.Kilometres);
                    return val;
                }
            }

            private double PFPowerLineLengthKm()
            {
                double total_line_length = 0;
                double distrib_line_length = 0;
                // The counter is reset here because it is accumulated in
                // ExaminePFNeighboursForPowerTransmissionLinesKm. If the reset were left out,
                // repeated reads of LinesPF would keep adding to the count.
                _unconnectedProductionDistribution = 0; //reset when power requirement is recalculated

                foreach (QFieldDevComponent link in _Project.Components)
                {
                    if (link.ComponentType == ComponentType.ProductionFacility)
                    {
                        ProductionFacility pf = (ProductionFacility)link;

                        // if the production facility is a 'Distribution Only' production facility
                        // it is not one of the exporting production facilities for which power must
                        // be exported from TFs and therefore, we don't treat it as one.
                        if (IsDistributionOnly(pf))
                        {
                            distrib_line_length = ExaminePFNeighboursForPowerTransmissionLinesKm(pf);
                            total_line_length += distrib_line_length;
                        }
                    }//if
                }//foreach
                return total_line_length;
            }

            private bool IsDistributionOnly(ProductionFacility prodFac)
            {
                return ((IComponentPowerGenAndDist)prodFac).PowerGenerationAndDistribution() ==
                                                            PowerGenerationType.DistributionOnly;
            }

            private double ExaminePFNeighboursForPowerTransmissionLinesKm(ProductionFacility prodFac)
            {
                double longestExportToProdLine = 0;
                double longestExportToTerminalLine = 0;
                double neighbourLength = 0;
                double longestIncomingLineLength = 0;

                // Only the longest power transmission lines are of interest,
                // we only need to find the longest property.

                // Step 1, any inlinks from a power producing pf to this pf
                // (only need to search inlinks since all lines
                // which are actually connected twice by the user are duplicated anyway)
                foreach (QFieldDevComponent link in prodFac.InboundLinks)
                {
                    if (link.ComponentType == ComponentType.PipelineOnshore)
                    {
                        foreach (QFieldDevComponent neighbour in link.InboundLinks)
                        {
                            if (neighbour.ComponentType == ComponentType.ProductionFacility)
                            {
                                // find the shortest of the longest exporting lines in case we have multiple diconnected lines at wrong ends of the homerun!
                                neighbourLength = ((IComponentPipeline)link).LengthKm();
                                // Despite the "longest" names, these keep the shortest positive
                                // pipeline length seen. A value of 0 means nothing has been found
                                // yet, so the first match is taken as it stands.
                                longestIncomingLineLength = (longestIncomingLineLength > 0) ? Math.Min(longestIncomingLineLength, neighbourLength) : neighbourLength;


                                ProductionFacility neighbourPF = (ProductionFacility)neighbour;
                                // is this a DistributionOnly pf, as opposed to one which supplies
                                // power to distributionOnly pfs?
                                if (IsDistributionOnly(neighbourPF))
                                {
                                    // need to supply power to this pf
                                    longestExportToProdLine = (longestExportToProdLine > 0) ? Math.Min(longestExportToProdLine, neighbourLength) : neighbourLength;
                                }
                                else
                                {
                                    // this neighbouring production facility exports power to terminals
                                    longestExportToTerminalLine = (longestExportToTerminalLine > 0) ? Math.Min(longestExportToTerminalLine, neighbourLength) : neighbourLength;
                                }
                            }//if
                        }//foreach
                    }//if
                }//foreach

                // Step 2 any outlinks from this DistributionOnly pf to export pf
                // (only need to search outlinks since all lines
                // which are actually connected twice by the user are duplicated anyway)
                foreach (QFieldDevComponent link in prodFac.OutboundLinks)
                {
                    if (link.ComponentType == ComponentType.PipelineOnshore)
                    {
                        foreach (QFieldDevComponent neighbour in link.OutboundLinks)
                        {
                            if (neighbour.ComponentType == ComponentType.ProductionFacility)
                            {
                                // find the shortest of the longest exporting lines in case we have multiple diconnected lines at wrong ends of the homerun!
                                neighbourLength = ((IComponentPipeline)link).LengthKm();
                                // This is the same shortest-positive rule as in step 1, so the
                                // inbound and outbound links update the same running minima.
                                if ((neighbourLength < longestIncomingLineLength) ||
                                    (longestIncomingLineLength <= 0))
                                {
                                    longestIncomingLineLength = neighbourLength;
                                }

                                ProductionFacility neighbourPF = (ProductionFacility)neighbour;

                                // is this a DistributionOnly pf, as opposed to one which supplies
                                // power to pdistributionOnly pfs?
                                if (IsDistributionOnly(neighbourPF))
                                {
                                    // need to supply power to this pf
                                    if ((neighbourLength < longestExportToProdLine) ||
                                        (longestExportToProdLine <= 0))
                                    {
                                        longestExportToProdLine = neighbourLength;
                                    }
                                }
                                else
                                {
                                    // this neighbouring production facility exports power to terminals
                                    if ((neighbourLength < longestExportToTerminalLine) ||
                                        (longestExportToTerminalLine <= 0))
                                    {
                                        longestExportToTerminalLine = neighbourLength;
                                    }
                                }
                            }//if
                        }//foreach
                    }//if
                }//foreach

                // Step 3, if the production facility is connected to some neighbouring pf
                // for which power is transmitted to the terminal (via export pfs) then add
                // the length of the transmission line from the power generating pf to the
                // distribution only pf (the longest).
                double powerLength = 0;
                // A neighbour that exports to terminals takes precedence over a distribution-only
                // neighbour, whatever their lengths.
                if (longestExportToTerminalLine > 0)
                {
                    // the distribution only pf is connected to a production facility
                    // for which we expect to transmit power to the terminal, so
                    // include the length of this line as a transmission line
                    powerLength = longestExportToTerminalLine;
                }
                else if (longestExportToProdLine > 0)
                {
                    powerLength = longestExportToProdLine;
                }
                else
                {
                    // power distribution pf is not connected to any other pf:
                    // this pf has no transmission lines but still needs power itself.
                    powerLength = 0;
                    // This counter is reset at the start of PFPowerLineLengthKm, so
                    // UnconnectedProductionFacilities is only current after LinesPF has been read.
                    _unconnectedProductionDistribution++;
                }

                return powerLength;
            }

            public int UnconnectedProductionFacilities
            {
                get
                {
                    return _unconnectedProductionDistribution;
                }
            }

            public QValue ProductionFacilityManhours
            {
                get
                {
                    double manHours = 0;

                    foreach (QFieldDevComponent comp in _Project.Components)
                    {
                        if (comp.ComponentType == ComponentType.ProductionFacility)
                        {
                            // The manhours are summed over every production facility. With none
                            // present the total is 0.
                            manHours += ((IOnshoreComponent)comp).Construction_Manhours;
                        }
                    }
                    QValue val = _Defaults["ProductionFacilityManhours"];
                    val.Parse(manHours, QUnitID.man_hours);
                    return val;
                }
            }

            public QValue TerminalFacilityManhours
            {
                get
                {
                    double manHours = 0;

                    foreach (QFieldDevComponent comp in _Project.Components)
                    {
                        if (comp.ComponentType == ComponentType.Terminal)
                        {
                            manHours += ((IOnshoreComponent)comp).Construction_Manhours;
                        }
                    }
                    QValue val = _Defaults["TerminalFacilityManhours"];
                    val.Parse(manHours, QUnitID.man_hours);
                    return val;
                }
            }

            public int NumberOfRegasificationFacilities
            {
                get
                {
                    int NoOfFac = 0;

                    foreach (QFieldDevComponent comp in _Project.Components)
                    {
                        if (comp.ComponentType == ComponentType.LngRegasOnshore)
                        {
                            NoOfFac++;
                        }
                    }
                    return NoOfFac;
                }
            }

            public int DistributionOnlyRegasificationFacilities
            {
                get
                {
                    int NoInSF = 0;
                    foreach (QFieldDevComponent comp in _Project.Components)
                    {
                        if (comp.ComponentType == ComponentType.LngRegasOnshore)
                        {
                            // if the regas facility is a 'Distribution Only' regas facility
                            // it is not one of the exporting regas facilities for which power must
                            // be exported from TFs and therefore, we don't treat it as one.
                            LngRegasOnshore regasFac = (LngRegasOnshore)comp;
                            if (IsDistributionOnly(regasFac))
                            {
                                NoInSF++;
                            }
                        }
                    }
                    return NoInSF;
                }
            }

            private bool IsDistributionOnly(LngRegasOnshore regasFac)
            {
                return ((IComponentPowerGenAndDist)regasFac).PowerGenerationAndDistribution() ==
                                                            PowerGenerationType.DistributionOnly;
            }

            public QValue RegasificationFacilityManhours
            {
                get
                {
                    double manHours = 0;

                    foreach (QFieldDevComponent comp in _Project.Components)
                    {
                        if (comp.ComponentType == ComponentType.LngRegasOnshore)
                        {
                            manHours += ((IOnshoreComponent)comp).Construction_Manhours;
                        }
                    }
                    QValue val = _Defaults["RegasificationFacilityManhours"];
                    val.Parse(manHours, QUnitID.man_hours);
                    return val;
                }
            }


            public QValue WellManhours
            {
                get
                {
                    double manHours = 0;

                    foreach (QFieldDevComponent comp in _Project.Components)
                    {
                        if (comp.ComponentType == ComponentType.Wellpad)
                        {
                            manHours += ((IOnshoreComponent)comp).Construction_Manhours;
                        }
                    }
                    QValue val = _Defaults["WellManhours"];
                    val.Parse(manHours, QUnitID.man_hours);
                    return val;
                }
            }

            public bool RailExportRequired
            {
                get
                {
                    bool result = false;
                    foreach (QFieldDevComponent comp in _Project.Components)
                    {
                        if (comp.ComponentType == ComponentType.Terminal)
                        {
                            // Rail export is required if any terminal requests it. With no
                            // terminals the result is false.
                            result |= ((IComponentTerminal)comp).RailExport;
                        }
                    }
                    return result;
                }
            }
        }
        #endregion Adapters
        

        #region Decommissioning and disposition adapters
        /// <summary>
        /// This adapter supplies the decommissioning capex, the shares and the scrap values for one
        /// infrastructure component.
        /// </summary>
        private class InfrastructureDecommAdapter : ICompDecommValuesAdapter
        {
            private QFieldDevProject _project;
            private Infrastructure _Infrastructure;

            /// <summary>
            /// The decommissioning defaults are looked up under the Infrastructure component type
            /// name.
            /// </summary>
            private string ComponentTypeName = ComponentType.Infrastructure.ToString();

            public InfrastructureDecommAdapter(QFieldDevProject Project, Infrastructure Infrastructure)
            {
                _project = Project;
                _Infrastructure = Infrastructure;
            }

            #region ICompDecommValuesAdapter Members

            bool ICompDecommValuesAdapter.ComponentTypeDetailedDecommissioning
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.ComponentTypeDetailedDecommissioning(ComponentTypeName);
                }
            }

            // ICompDecommValuesAdapter capex
            double ICompDecommValuesAdapter.CapexEquipment
            {
                get
                {
                    // Each capex property returns one named cost from the root cost value of this
                    // infrastructure. The matching percentage property below uses the same key,
                    // except that the materials capex uses MaterialsAndConstruction.
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("Equipment");
                }
            }

            double ICompDecommValuesAdapter.CapexMaterials
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("MaterialsAndConstruction");
                }
            }

            double ICompDecommValuesAdapter.CapexPrefabrication
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("Prefabrication");
                }
            }

            double ICompDecommValuesAdapter.CapexFabrication
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("Fabrication");
                }
            }

            double ICompDecommValuesAdapter.CapexConstruction
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("Construction");
                }
            }


            double ICompDecommValuesAdapter.CapexInstallation
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("Installation");
                }
            }

            double ICompDecommValuesAdapter.CapexHookupAndCom
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("HUC");
                }
            }

            double ICompDecommValuesAdapter.CapexDesignAndPm
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("DesignProjMan");
                }
            }

            double ICompDecommValuesAdapter.CapexInsuranceAndCertification
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("InsCert");
                }
            }

            double ICompDecommValuesAdapter.CapexContingency
            {
                get
                {
                    return ((IQCostEngine)_Infrastructure).RootCostValue.ExtractCost("ContingTot");
                }
            }

            // ICompDecommValuesAdapter percentages
            double ICompDecommValuesAdapter.PercentageEquipment
            {
                get
                {
                    // These are the decommissioning share values for each cost category, read from
                    // the onshore decommissioning defaults.
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "Equipment");
                }
            }

            double ICompDecommValuesAdapter.PercentageMaterials
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "Materials");
                }
            }

            double ICompDecommValuesAdapter.PercentagePrefabrication
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "Prefabrication");
                }
            }

            double ICompDecommValuesAdapter.PercentageFabrication
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "Fabrication");
                }
            }

            double ICompDecommValuesAdapter.PercentageConstruction
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "Construction");
                }
            }


            double ICompDecommValuesAdapter.PercentageInstallation
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "Installation");
                }
            }

            double ICompDecommValuesAdapter.PercentageHookupAndCom
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "HUC");
                }
            }

            double ICompDecommValuesAdapter.PercentageDesignAndPm
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "DesignProjMan");
                }
            }

            double ICompDecommValuesAdapter.PercentageInsuranceAndCertification
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "InsCert");
                }
            }

            double ICompDecommValuesAdapter.PercentageContingency
            {
                get
                {
                    return _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "ContingTot");
                }
            }

            // Scrap Values
            double ICompDecommValuesAdapter.ScrapMaterialWeight_te
            {
                get
                {
                    // The scrap weight is the infrastructure's steel weight in tonnes.
                    return _Infrastructure.ScrapSteelWeightTe();
                }
            }

            bool ICompDecommValuesAdapter.IsMaterialScrapped
            {
                get
                {
                    double value = _project.DecommissioningDefaultsOnshore.GetValue(ComponentTypeName, "Scrap");

                    // Only a stored value of exactly 1 marks the material as scrapped. Any other
                    // value, including 0, means it is not.
                    if (value == 1)
                    {
                        return (true);
                    }
                    else
                    {
                        return (false);
                    }
                }
            }

            double ICompDecommValuesAdapter.ScrapMaterialRate_per_te
            {
                get
                {
                    // The scrap rate is read in USD per tonne from the onshore cost database.
                    return _Infrastructure.CostOnshoreDatabase.GetItem((DataItem)6907601, QUnitID.USDpT);
                }
            }
            #endregion

        }
        #endregion Decommissioning and disposition adapters

    }
}
