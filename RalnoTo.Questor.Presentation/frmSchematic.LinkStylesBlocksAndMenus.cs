/*
 * Helper members of the schematic form. They map a flow type to the short label, colour and
 * ghosted colour used when drawing a link, and group components into display blocks: a topside
 * with its substructure and drilling centres, a subsea unit with its drilling centres, or a
 * wellpad group with its wellpads. They also style link connections and switch menus, ribbon items
 * and toolbar buttons on or off. The block builders share one foundComponents list across calls,
 * so a component already claimed is not attached again as a linked item. Other members build
 * report lists and print previews, dump the schematic and project networks to a text file, choose
 * the help topic, and decide whether a project holds locked values by walking properties, cost
 * roots and sub-projects recursively.
 */
using System;
using System.Drawing;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.EquipmentList;
using RalnoTo.Questor.Domain.Component.PipeSize;
using DevExpress.XtraTreeList;
using RalnoTo.Questor.Presentation;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace RalnoTo.Questor.Presentation
{
    #region frmSchematic

    internal partial class frmSchematic : QuestorForm
    {
        #region Static Methods

        //******************************************************************************************************
        private static string GetFlowTypeAbbrForLink(FlowType flow)
        {
            // Gives the short label text drawn on a link for a flow type. Several cases fall
            // through to a shared result; for example, FlowType.Gas_Dehydrated reaches the "G/C"
            // return together with Gas_Compressed. TwoPhase_NonDefault, Liquid_Undefined and any
            // value not listed give null, so callers must handle a missing label.
            switch (flow)
            {
                case FlowType.OilGas:
                    return "O&G";
                case FlowType.OilWater:
                    return "O&W";

                case FlowType.Gas:
                    return "Gas";
                case FlowType.GI:
                    return "GI";
                case FlowType.GL:
                    return "GL";
                case FlowType.Liquid:
                    return "Liq";
                case FlowType.LPG:
                    return "LPG";
                case FlowType.MeOH:
                    return "MeOH";
                case FlowType.NGL:
                    return "NGL";
                case FlowType.Oil:
                    return "Oil";
                case FlowType.TwoPhase:
                    return "2Ph";
                case FlowType.Water:
                    return "Wat";
                case FlowType.WI:
                    return "WI";

                // Compressed and dehydrated gas share one label, so the two types look the same on
                // the schematic.
                case FlowType.Gas_Compressed:
                case FlowType.Gas_Dehydrated:
                    return "G/C";

                // These two types are named explicitly but end the same way as the default branch,
                // with no label.
                case FlowType.TwoPhase_NonDefault:
                case FlowType.Liquid_Undefined:
                    return (null);

                default:
                    return (null);
            }
        }

        //******************************************************************************************************
        private static Color GetFlowTypeColourForLink(FlowType flow)
        {
            // Picks the link line colour by flow family: water and water injection are blue, gas,
            // gas lift and gas injection are red, and oil is green. Every other type, including
            // mixed oil/gas, oil/water and two-phase flows, falls to black.
            switch (flow)
            {
                case FlowType.Water:
                case FlowType.WI:
                    return (Color.Blue);

                case FlowType.GL:
                case FlowType.GI:
                case FlowType.Gas:
                    return (Color.Red);

                case FlowType.Oil:
                    return Color.Green;

                default:
                    return (Color.Black);
            }
        }



        //******************************************************************************************************
        private static Color GetFlowTypeGhostedColourForLink(FlowType flow)
        {
            // Lighter counterpart of GetFlowTypeColourForLink with the same grouping of cases, so
            // a ghosted link keeps the hue family of its normal colour. Unlisted types fall to
            // light gray instead of black.
            switch (flow)
            {
                case FlowType.Water:
                case FlowType.WI:
                    return (Color.LightBlue);

                case FlowType.GL:
                case FlowType.GI:
                case FlowType.Gas:
                    return (Color.LightPink);

                case FlowType.Oil:
                    return Color.LightGreen;

                default:
                    return (Color.LightGray);
            }
        }

        #endregion

        #region Private methods

        //******************************************************************************************************
        private GUIBlock ConstructTopsideBlock(QFieldDevComponent topsides, ArrayList foundComponents)
        {
            // Builds a display block around a topside. The topside becomes the main component, an
            // unclaimed substructure on its outbound links becomes the linked substructure, and
            // unclaimed drilling centres on its inbound links go into LinkedDrilling.
            // foundComponents is shared with the other Construct*Block calls and grows as
            // components are claimed.
            GUIBlock block = new GUIBlock();

            block.MainComponent = topsides;
            // The topside is recorded as found before its links are scanned, so a later block
            // cannot claim it as one of its own linked components.
            foundComponents.Add(topsides);
            block.LinkedDrilling = new ArrayList();

            //Go through the links sent out from this component, find a substructure structure to link to
            foreach (QFieldDevComponent outcomp in topsides.OutboundLinks)
            {
                // Only outbound neighbours count for the substructure, and only ones no earlier
                // block has claimed.
                if (!IsProcessed(outcomp, foundComponents) && outcomp.IsSubstructure())
                {
                    foundComponents.Add(outcomp);
                    block.LinkedSubstructure = outcomp;
                }
            }

            //Go through the links coming in to this component, find all drilling links to add
            foreach (QFieldDevComponent incomp in topsides.InboundLinks)
            {
                // Drilling centres are taken from inbound links. Because the processed check runs
                // against a list that grows inside this loop, a centre listed twice in
                // InboundLinks is attached only once.
                if (!IsProcessed(incomp, foundComponents) && incomp.ComponentType == ComponentType.DrillingCentre)
                {
                    foundComponents.Add(incomp);
                    block.LinkedDrilling.Add(incomp);
                }
            }

            return block;
        }

        //******************************************************************************************************
        private GUIBlock ConstructSubseaBlock(QFieldDevComponent subsea, ArrayList foundComponents)
        {
            // Builds a block around a subsea component. It has no substructure slot; only inbound
            // drilling centres are attached. LinkedDrilling starts as an empty list, so callers
            // can enumerate it even when no centre is found.
            GUIBlock block = new GUIBlock();

            block.MainComponent = subsea;
            block.LinkedDrilling = new ArrayList();
            foundComponents.Add(subsea);

            //Go through the links coming in to this component, find all drilling links to add
            foreach (QFieldDevComponent incomp in subsea.InboundLinks)
            {
                if (!IsProcessed(incomp, foundComponents) && incomp.ComponentType == ComponentType.DrillingCentre)
                {
                    foundComponents.Add(incomp);
                    block.LinkedDrilling.Add(incomp);
                }
            }

            return block;
        }

        //******************************************************************************************************
        private GUIBlock ConstructWellpadGroupBlock(QFieldDevComponent wellpadGroup, ArrayList foundComponents)
        {
            // Builds a block around a wellpad group. Inbound wellpads, not drilling centres, are
            // stored in the LinkedDrilling list, so code reading a block must go by the main
            // component's type to know what that list holds.
            GUIBlock block = new GUIBlock();

            block.MainComponent = wellpadGroup;
            block.LinkedDrilling = new ArrayList();
            foundComponents.Add(wellpadGroup);

            //Go through the links coming in to this component, find all wellpad links to add
            foreach (QFieldDevComponent incomp in wellpadGroup.InboundLinks)
            {
                if (!IsProcessed(incomp, foundComponents) && incomp.ComponentType == ComponentType.Wellpad)
                {
                    foundComponents.Add(incomp);
                    block.LinkedDrilling.Add(incomp);
                }
            }

            return block;
        }


        //******************************************************************************************************
        private bool IsWellhead(QFieldDevComponent component)
        {
            // The component is read through the Topside type. The result is true only when the
            // wellhead function is set and neither production nor compression is. For example,
            // wellhead plus quarters gives true, while wellhead plus compression gives false. The
            // quarters and drilling calls do not affect the result.
            IComponentSuperstructure topside = component as Topside;
            bool well = topside.functionWellhead();
            bool compr = topside.functionCompression();
            bool prod = topside.functionProduction();
            topside.functionQuarters();
            topside.functionDrilling();

            if (well && !prod && !compr)
                return (true);
            else
                return (false);
        }

        //******************************************************************************************************
        private bool IsProcessed(QFieldDevComponent component, ArrayList foundComponents)
        {
            // Linear scan of the shared list using ==, with no early exit, so the cost grows with
            // the number of components already claimed. An empty list gives false.
            bool found = false;

            foreach (QFieldDevComponent node in foundComponents)
            {
                if (node == component)
                    found = true;
            }
            return (found);
        }



        //******************************************************************************************************
        private void SetSubseaLinkStyle(LinkConnection lnk)
        {
            // Subsea links are drawn as thin blue lines, drawn wider and lighter while selected.
            lnk.Color = Color.Blue;
            lnk.ColorWhenSelected = Color.LightBlue;
            lnk.Width = 1;
            lnk.WidthWhenSelected = 2;
            return;
        }

        //******************************************************************************************************
        private void SetWellpadLinkStyle(LinkConnection lnk)
        {
            // Wellpad links use the same blue style as subsea links, so the two kinds cannot be
            // told apart by colour.
            lnk.Color = Color.Blue;
            lnk.ColorWhenSelected = Color.LightBlue;
            lnk.Width = 1;
            lnk.WidthWhenSelected = 2;
            return;
        }

        //******************************************************************************************************
        private void SetDrillingLinkStyle(LinkConnection lnk)
        {
            // Drilling links are green, light green when selected, and double in width when
            // selected like the other link styles.
            lnk.Color = Color.Green;
            lnk.ColorWhenSelected = Color.LightGreen;
            lnk.Width = 1;
            lnk.WidthWhenSelected = 2;
        }

        //******************************************************************************************************
        private void SetBridgeLinkLinkStyle(LinkConnection lnk)
        {
            // Bridge links use purple, switching to magenta when selected.
            lnk.Color = Color.Purple;
            lnk.ColorWhenSelected = Color.Magenta;
            lnk.Width = 1;
            lnk.WidthWhenSelected = 2;
        }

        //******************************************************************************************************
        /* Creates the production sheet for printing out on a graph - either 'ideal' or 'actual' */
        private FpSpread CreateProductionProfilePrintSheet(Array profile, string title)
        {
            // Lays the profile out in one row-oriented sheet. Row 0 holds the title in column 0.
            // Rows 1 to 3 hold the period index, the period value and the running total, starting
            // at column 1. For example, a profile of {10, 20, 5} gives 4 columns, indexes 0, 1, 2
            // and cumulative values 10, 30, 35.
            FpSpread xlSpread = new FpSpread();
            SheetView xlSheet = new SheetView(title);

            // One column more than the profile length, because column 0 is kept for the title and
            // the data starts at column 1.
            xlSheet.ColumnCount = profile.Length + 1;
            xlSheet.RowCount = 4;

            xlSheet.Cells[0, 0].Value = title;

            double dCumulative = 0;
            for (int i = 0; i < profile.Length; i++)
            {
                xlSheet.Cells[1, i + 1].Value = i;
                xlSheet.Cells[2, i + 1].Value = profile.GetValue(i);
                // Unboxing to double means every element must be a boxed double; any other element
                // type throws InvalidCastException here.
                dCumulative += (double)profile.GetValue(i);
                xlSheet.Cells[3, i + 1].Value = dCumulative;
            }
            xlSpread.Sheets.Add(xlSheet);

            return (xlSpread);
        }

        //******************************************************************************************************
        private void SetAllMenu(bool enabled)
        {
            // Switches most file, edit, options, project and ribbon commands together, used to
            // lock or unlock the whole user interface at once.
            mnuEditConcept.Enabled = enabled;
            mnuFileNew.Enabled = enabled;
            mnuFileOpen.Enabled = enabled;
            mnuFileSave.Enabled = enabled;
            mnuFileSaveAs.Enabled = enabled;
            mnuEditConcept.Enabled = enabled;
            mnuEditProductionProfile.Enabled = enabled;
            mnuEditProjectDefaults.Enabled = enabled;
            mnuEditProjectProperties.Enabled = enabled;
            mnuEditOpex.Enabled = enabled;
            mnuEditGhgEmissions.Enabled = enabled;
            mnuEditScheduling.Enabled = enabled;
            mnuEditIProfile.Enabled = enabled;

            mnuOptionsProjectCosts.Enabled = enabled;
            mnuOptionsContingency.Enabled = enabled;
            rbnProjectcosts.Enabled = enabled;
            rbnContingencyoptions.Enabled = enabled;
            rbnDecommOptions.Enabled = enabled;
            rbnGhostoptions.Enabled = enabled;


            mnuRecentProjects.Enabled = enabled;

            rbnFileNew.Enabled = enabled;
            rbnFileOpen.Enabled = enabled;
            rbnFileSave.Enabled = enabled;
            rbnFileSaveAs.Enabled = enabled;
            rbnFileRecentProjects.Enabled = enabled;
            rbnProjectProperties.Enabled = enabled;
            rbnProjectFielddata.Enabled = enabled;
            rbnProjectProductionprofile.Enabled = enabled;
            rbnProjectConceptselector.Enabled = enabled;
            rbnProjectOpex.Enabled = enabled;
            rbnProjectGHGemissions.Enabled = enabled;
            rbnProjectScheduling.Enabled = enabled;
            rbnProjectInvestmentproduction.Enabled = enabled;

            // Toolbar buttons follow the enabled argument, except those tagged ExportExcel, Print,
            // PrintPreview, ProjectNotes or UnitEditor, which are always switched on even when
            // everything else is disabled. Buttons with no tag simply follow the argument.
            foreach (ToolBarButton tb in tbrMain.Buttons)
            {
                if (tb.Tag != null)
                {
                    string tag = tb.Tag.ToString();
                    if (tag == "ExportExcel" || tag == "Print" || tag == "PrintPreview" || tag == "ProjectNotes" || tag == "UnitEditor")
                    {
                        tb.Enabled = true;
                        // Skipping to the next button stops the final assignment from overriding
                        // the forced enable.
                        continue;
                    }
                }

                tb.Enabled = enabled;
            }
        }

        //******************************************************************************************************
        private void ResetEditMenuChecks()
        {
            // Clears the check marks on four edit items only; the other edit menu items keep
            // whatever check state they had.
            mnuEditConcept.Checked = false;
            mnuEditProductionProfile.Checked = false;
            mnuEditProjectDefaults.Checked = false;
            mnuEditProjectProperties.Checked = false;
        }

        //******************************************************************************************************
        private void CalculateProject()
        {
            // Does nothing when no project is loaded. Otherwise calculation is switched on before
            // the full recalculation is requested.
            if (_qproject != null)
            {
                _qproject.CalculationOn();
                _qproject.CalculateAll();
            }
        }

        //******************************************************************************************************
        private ReportItem[] CreateExcelExportList()
        {
            // Returns the report items to export, or null when no project is loaded or the user
            // cancels either dialog.
            ReportItem[] list = null;

            if (_qproject != null)
            {
                // check for tear-off export
                if (_qfdcClone != null)
                {
                    // When a torn-off component clone is present, only that component is offered
                    // for export. The cost-sheet option is passed as true only when the current
                    // cost sheet type is decommissioning cost.
                    bool DoCostSheets = (_costSheetType == CostSheetType.DecommissioningCost);

                    // This flag is always passed to the dialog as false.
                    bool bType = false;
                    string name = _qfdcClone.Alias;
                    bool decomm = _qfdcClone.UseDetailedDecommissioning;
                    // The equipment-list option is offered only when the clone implements
                    // IEquipmentList.
                    bool equipmentList = _qfdcClone is IEquipmentList;

                    using (frmComponentReport dlg = new frmComponentReport(name, DoCostSheets, decomm, bType, equipmentList))
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // The result is a single item whose sheet selections are copied from
                            // the dialog's choices.
                            list = new ReportItem[1];
                            ComponentReportItem item = new ComponentReportItem(name, _qfdcClone);

                            item.InputSheetSelected = dlg.Input;
                            item.CostSheetSelected = dlg.Cost;
                            item.DecommInputSheetSelected = dlg.DecommissioningInput;
                            item.DecommCostSheetSelected = dlg.DecommissioningCost;
                            item.EquipmentListSelected = dlg.EquipmentList;

                            list[0] = item;
                        }
                    }
                }
                else
                {
                    using (ReportWizard wizard = new ReportWizard())
                    {
                        // Otherwise every report section for the project and the schematic is
                        // collected, and the wizard's OK result returns the subset the user
                        // selected.
                        ReportItem[] items = ExportToExcelHelper.GetAllExcelReportSections(_qproject, schMain);

                        wizard.Caption = "Excel workbook report";

                        ReportItem[] selected;

                        if (wizard.Display(this, items, out selected) == DialogResult.OK)
                        {
                            list = selected;
                        }
                    }
                }
            }

            return (list);
        }

        //******************************************************************************************************
        private void SummaryReport(string DocumentName, ReportDocumentSection reportSection)
        {
            // Single-section overload that wraps the section in a one-element array and delegates
            // to the array version.
            SummaryReport(DocumentName, new ReportDocumentSection[] { reportSection });
        }

        //******************************************************************************************************
        private void SummaryReport(string DocumentName, ReportDocumentSection[] ReportSections)
        {
            // The preview is built only when a printer is available; otherwise the user gets a
            // warning and nothing else happens.
            if (ReportDocument.PrinterAvailable)
            {
                ReportItem[] itemList = new ReportItem[ReportSections.Length];
                int i = 0;

                foreach (ReportDocumentSection section in ReportSections)
                {
                    // Each section becomes its own report item under the same document name,
                    // keeping the order of the array.
                    itemList[i++] = new OverallReportItem(DocumentName, section);
                }

                // The using block disposes the report once the modal preview dialog closes.
                using (ReportDocument doc = new OverallReport(itemList))
                {
                    doc.DocumentName = DocumentName;

                    doc.ShowPrintPreviewDialog(this);
                }
            }
            else
            {
                MessageBox.Show(this, "There is currently no printer set up. Add a printer and try again.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //******************************************************************************************************
        private void DebugShowVisualNetwork()
        {
            // Builds a plain-text dump in three parts: each schematic node with its connections,
            // each connection with its end component names and link kinds, and each project
            // network with every component's outbound and inbound links. The text is written to a
            // fixed file and opened with the shell.
            var sb = new StringBuilder(string.Empty);

            int count = 0;
            foreach (Node node in schMain.Nodes)
            {
                ++count;
                // Node names come from GetComponentNameFromNodeID, which gives an empty string
                // when a node's tag is not a component.
                sb.Append("Node (" + GetComponentNameFromNodeID(node.ID) + ") : " + count.ToString() + Environment.NewLine);

                int connCount = 0;
                foreach (Connection conn in node.GetConnections(0))
                {
                    ++connCount;
                    sb.Append("Node (" + GetComponentNameFromNodeID(node.ID) + ") : " + count.ToString() + "Connection (" + conn.ID + " : " + connCount.ToString() + Environment.NewLine);
                }
            }

            count = 0;
            foreach (Connection conn in schMain.Connections)
            {
                ++count;

                QFieldDevComponent start = null;
                if (conn.StartNode.Tag is QFieldDevComponent)
                {
                    start = conn.StartNode.Tag as QFieldDevComponent;
                }

                QFieldDevComponent end = null;
                if (conn.EndNode.Tag is QFieldDevComponent)
                {
                    end = conn.EndNode.Tag as QFieldDevComponent;
                }

                // Link kinds are worked out only when both ends are tagged with components. A
                // connection can get more than one kind tag if several tests are true, and
                // connections whose ends are not both components are listed without kinds.
                if (start != null && end != null)
                {
                    bool isPipelineLink = QFieldDevProject.IsPipelineOffshoreLink(start.ComponentType, end.ComponentType);
                    bool isSubseaLink = QFieldDevProject.IsSubseaLink(start.ComponentType, end.ComponentType);
                    bool isDrillingLink = QFieldDevProject.IsOffshoreDrillingLink(start.ComponentType, end.ComponentType);

                    sb.Append("Connection : " + count.ToString() + " - [" + GetComponentNameFromNodeID(conn.StartNode.ID) + ", " + GetComponentNameFromNodeID(conn.EndNode.ID) + "]" +
                        (isPipelineLink ? "[Pipeline Link]" : "") +
                        (isSubseaLink ? "[Subsea Link]" : "") +
                        (isDrillingLink ? "[Drilling Link]" : "") +
                        Environment.NewLine);
                }
                else
                {
                    sb.Append("Connection : " + count.ToString() + " - [" + GetComponentNameFromNodeID(conn.StartNode.ID) + ", " + GetComponentNameFromNodeID(conn.EndNode.ID) + "]" + Environment.NewLine);
                }
            }
            sb.Append(Environment.NewLine);

            count = 0;
            // The network section reads the component order given by ComponentsSorted, not the
            // node order of the schematic.
            foreach (FieldDevelopmentNetwork network in _qproject.NetworkList)
            {
                ++count;
                sb.Append("***********************************************" + Environment.NewLine);
                sb.Append("Network : " + count.ToString() + " contains " + network.ComponentCount.ToString() + " components." + Environment.NewLine);
                sb.Append("-----------------------------------------------" + Environment.NewLine);
                foreach (QFieldDevComponent component in network.ComponentsSorted)
                {
                    sb.Append(component.Name + Environment.NewLine);
                    sb.Append("Outbound - ");
                    foreach (QFieldDevComponent outbound in component.OutboundLinks)
                    {
                        sb.Append("[" + outbound.Name + "] ");
                    }

                    sb.Append(Environment.NewLine);

                    sb.Append("Inbound - ");
                    foreach (QFieldDevComponent inbound in component.InboundLinks)
                    {
                        sb.Append("[" + inbound.Name + "] ");
                    }

                    sb.Append(Environment.NewLine);
                }
                sb.Append("***********************************************" + Environment.NewLine);
            }

            // The file is overwritten on each call, so only the latest dump is kept.
            StreamWriter sw = new StreamWriter(@"C:\TEST.TXT");
            sw.Write(sb.ToString());
            sw.Close();

            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.RedirectStandardOutput = false;
            process.StartInfo.FileName = @"C:\TEST.TXT";
            // Shell execution lets the operating system open the text file in the application
            // associated with its type.
            process.StartInfo.UseShellExecute = true;
            process.Start();
        }

        //******************************************************************************************************
        private string GetComponentNameFromNodeID(int ID)
        {
            // The node ID is used directly as an index into the Nodes collection. Nodes whose tag
            // is not a component give an empty name.
            if (schMain.Nodes[ID].Tag is QFieldDevComponent)
            {
                return (schMain.Nodes[ID].Tag as QFieldDevComponent).Name;
            }

            return (string.Empty);
        }

        //******************************************************************************************************
        private bool CheckPFValidity()
        {
            // At least one of manifold, processing or compression must be checked. Otherwise a
            // warning is shown and false is returned, so callers can refuse the change.
            if (mnuPF_Manifold.Checked || mnuPF_Processing.Checked || mnuPF_Compression.Checked)
            {
                return (true);
            }
            else
            {
                MessageBox.Show("At least one production facility function must be selected.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return (false);
            }
        }

        //******************************************************************************************************
        private void SetDefaultHelpProvider()
        {
            // Grab the main help file for the application
            hlpProvider.HelpNamespace = ApplicationInfo.HelpFile;

            // Set the default topic, according to the setting of the current property option.
            string defaultHelpTopic = @".\QUESTOR_Offshore\Modelling_an_Offshore_Field\Component_Data\Field_Development_Schematic.htm";

            // The offshore topic stays in place unless a project is loaded. The OffOn field
            // property then picks the offshore topic when true and the onshore capital cost topic
            // when false. Any exception, for example a missing property or failed conversion,
            // leaves the offshore default.
            try
            {
                if (_qproject != null)
                {
                    if (_qproject.FieldDevProfile.Properties.Items("OffOn").ToBoolean())
                    {
                        defaultHelpTopic = @".\QUESTOR_Offshore\Modelling_an_Offshore_Field\Component_Data\Field_Development_Schematic.htm";
                    }
                    else
                    {
                        defaultHelpTopic = @".\QUESTOR_Onshore\Modelling_an_Onshore_Field\Component_Data\Onshore_Capital_Cost_Estimation_-_FDS.htm";
                    }
                }
            }
            catch
            {
                // Swallow any exceptions thrown in the code block above.
            }

            // Register the above help topic with the QHelpProvider.
            hlpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
            // The keyword is registered after the navigator is set to Topic, so F1 on the form
            // opens this page inside the application help file.
            hlpProvider.SetHelpKeyword(this, defaultHelpTopic);
        }

        //******************************************************************************************************
        private void SetMenusOnActiveProject(bool HaveActiveProject)
        {
            // Ties only the project-dependent commands to whether a project is open. New, Open and
            // recent-project items are not touched here, so they stay available with no project
            // loaded.
            mnuFileSave.Enabled = HaveActiveProject;
            mnuFileSaveAs.Enabled = HaveActiveProject;
            mnuFilePrintPreview.Enabled = HaveActiveProject;
            mnuFilePrint.Enabled = HaveActiveProject;
            mnuFileExportExcel.Enabled = HaveActiveProject;

            rbnFileSave.Enabled = HaveActiveProject;
            rbnFileSaveAs.Enabled = HaveActiveProject;
            rbnFilePrintpreview.Enabled = HaveActiveProject;
            rbnFilePrint.Enabled = HaveActiveProject;
            rbnFileExcelExport.Enabled = HaveActiveProject;
            rbnProjectProperties.Enabled = HaveActiveProject;
            rbnProjectFielddata.Enabled = HaveActiveProject;
            rbnProjectProductionprofile.Enabled = HaveActiveProject;
            rbnProjectConceptselector.Enabled = HaveActiveProject;
            rbnProjectOpex.Enabled = HaveActiveProject;
            rbnProjectGHGemissions.Enabled = HaveActiveProject;
            rbnProjectScheduling.Enabled = HaveActiveProject;
            rbnProjectInvestmentproduction.Enabled = HaveActiveProject;
            rbnProjectcosts.Enabled = HaveActiveProject;
            rbnContingencyoptions.Enabled = HaveActiveProject;
            rbnDecommOptions.Enabled = HaveActiveProject;
            // The debug ribbon items also need a project, so they are disabled together with the
            // rest.
            rbnDebugProjectBrowser.Enabled = HaveActiveProject;
            rbnDebugCrashNow.Enabled = HaveActiveProject;
            rbnReportProjectnotes.Enabled = HaveActiveProject;
            rbnReportProjectsummary.Enabled = HaveActiveProject;
            rbnReportlockedvalues.Enabled = HaveActiveProject;
            rbnReportProjectmetrics.Enabled = HaveActiveProject;
            rbnReportOPEXsummary.Enabled = HaveActiveProject;
            rbnReportIPPsummary.Enabled = HaveActiveProject;
            rbnReportCostsummary.Enabled = HaveActiveProject;
            rbnReportDecommsummary.Enabled = HaveActiveProject;
            rbnReportCopyschematic.Enabled = HaveActiveProject;

            // Disabling the top-level Edit and Reports menus blocks all of their sub-items in one
            // step.
            mnuEdit.Enabled = HaveActiveProject;
            mnuReports.Enabled = HaveActiveProject;

            //Toolbar buttons
            tbnMainProjectSave.Enabled = HaveActiveProject;
            tbnMainPrint.Enabled = HaveActiveProject;
            tbnMainPrintPreview.Enabled = HaveActiveProject;
            tbnMainEditFieldLevel.Enabled = HaveActiveProject;
            tbnMainEditProductionProfile.Enabled = HaveActiveProject;
            tbnMainEditConcept.Enabled = HaveActiveProject;
            tbnMainUserNotes.Enabled = HaveActiveProject;
        }

        //******************************************************************************************************
        static public bool IsProjectLocked(QFieldDevProject project)
        {
            // Returns true at the first sign of user-entered or locked data: a non-empty OPEX,
            // investment profile or GHG emissions set, a locked field-level property, or a locked
            // value in any component. A project with none of these gives false.
            if (!project.Opex.IsEmpty)
            {
                return true;
            }

            if (!project.InvestmentProfile.IsEmpty)
            {
                return true;
            }

            if (!project.GhgEmissions.IsEmpty)
            {
                return true;
            }

            if (AnyPropertyLocked(project.FieldDevProfile, project.FieldDevProfile.Properties))
            {
                return (true);
            }

            // Only top-level components are listed here; nested sub-projects are reached by the
            // recursion in IsComponentLocked.
            foreach (QFieldDevComponent component in project.Components)
            {
                if (IsComponentLocked(component))
                {
                    return (true);
                }
            }

            return false;
        }

        //******************************************************************************************************
        static private bool IsComponentLocked(QFieldDevComponent component)
        {
            // Each engine interface is tested on its own, because one component can implement
            // several of them. Any one locked item ends the search with true.
            IQTechnicalEngine technicalEngine = component as IQTechnicalEngine;
            if (technicalEngine != null)
            {
                if (AnyPropertyLocked(component, technicalEngine.Properties))
                {
                    return (true);
                }
            }

            IQCostEngine costEngine = component as IQCostEngine;
            if (costEngine != null)
            {
                // Locking is read from the root cost value's AnyLocked flag rather than by walking
                // individual cost items here.
                if (costEngine.RootCostValue.AnyLocked)
                {
                    return (true);
                }
            }

            IQDecommTechnicalEngine decommTechEngine = component as IQDecommTechnicalEngine;
            if (decommTechEngine != null)
            {
                if (AnyPropertyLocked(component, decommTechEngine.Properties))
                {
                    return (true);
                }
            }

            IQDecommCostEngine decommCostEngine = component as IQDecommCostEngine;
            if (decommCostEngine != null)
            {
                if (decommCostEngine.RootCostValue.AnyLocked)
                {
                    return (true);
                }
            }

            IQDecommDefaultCostEngine decommDefCostEngine = component as IQDecommDefaultCostEngine;
            if (decommDefCostEngine != null)
            {
                if (decommDefCostEngine.RootCostValue.AnyLocked)
                {
                    return (true);
                }
            }

            //sub projects represents decomm and normal subprojects
            if (component is IContainerComponent)
            {
                // Container components are searched recursively through their sub-project, so
                // locks at any depth of nesting count.
                if (component.SubProject != null)
                {
                    foreach (QFieldDevComponent child in component.SubProject.Components)
                    {
                        if (IsComponentLocked(child))
                        {
                            return (true);
                        }
                    }
                }
            }
            if (component is IQDecommContainerComponent)
            {
                // Decommissioning containers get the same recursive search through their
                // decommissioning sub-project. A component that is both kinds of container is
                // searched through both.
                if (component.DecommSubProject != null)
                {
                    foreach (QFieldDevComponent child in component.DecommSubProject.Components)
                    {
                        if (IsComponentLocked(child))
                        {
                            return (true);
                        }
                    }
                }
            }

            return false;
        }

        //******************************************************************************************************
        static private bool AnyPropertyLocked(object component, QProperties properties)
        {
            // Values that the exclusion helper marks for this component are skipped, so they never
            // make a project count as locked. The first locked value returns true, and an empty
            // property set returns false.
            foreach (QValue qValue in properties)
            {
                if (LockedValues.QValuesExcludedHelper.ShouldBeExcluded(component, qValue))
                    continue;

                if (qValue.IsLocked)
                {
                    return (true);
                }
            }

            return false;
        }

        #endregion
    }
    #endregion
}
