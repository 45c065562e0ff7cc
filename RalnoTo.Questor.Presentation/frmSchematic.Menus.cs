using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;

using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.ProjectCosts;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation.CostSheet;
using RalnoTo.Questor.Presentation.CostSheet.SummaryReport;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Presentation
{
    internal partial class frmSchematic : QuestorForm
    {

        /// <summary>
        /// Event handler for the event that triggers immediately before
        /// displaying a list of items in the form's Options main dropdown menu.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">Event arguments associated with the event.</param>
        private void mnuOptions_DropDownOpening(object sender, EventArgs e)
        {

            // With no project open, every project cost, contingency and decommissioning option is
            // hidden. With a project, the decommissioning options appear only for report types
            // that have components.
            if (_qproject != null)
            {
                // Set enabled state of cost summary items.
                mnuOptionsProjectCosts.Visible = true;
                mnuOptionsContingency.Visible = true;

                // The tick mirrors whether project costs are enabled, and it is refreshed each
                // time the menu opens.
                mnuOptionsProjectCosts.Checked = _qproject.ProjectCost.IsEnabled;

                // Set enabled state of decommissioning cost summary items.
                mnuOptionsDecommOffshore.Visible = _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Offshore);
                mnuOptionsDecommOnshore.Visible = _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Onshore);
                mnuOptionsDecommLngRegas.Visible = _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngRegas);
                mnuOptionsDecommLngLiquefaction.Visible = _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngLiquefaction);
            }
            else
            {
                // Set enabled state of cost summary items.
                mnuOptionsContingency.Visible =
                    mnuOptionsProjectCosts.Visible = false;

                // Set enabled state of decommissioning cost summary items.
                mnuOptionsDecommOffshore.Visible =
                    mnuOptionsDecommOnshore.Visible =
                    mnuOptionsDecommLngRegas.Visible =
                    mnuOptionsDecommLngLiquefaction.Visible = false;
            }

            // Set visible state of cost and decommissioning cost summaries 
            // separators.
            mnuOptionsDecommissioningSep1.Visible = mnuOptionsDecommOffshore.Available ||
                                                    mnuOptionsDecommOnshore.Available ||
                                                    mnuOptionsDecommLngRegas.Available ||
                                                    mnuOptionsDecommLngLiquefaction.Available;

            // Available is read instead of Visible because the dropdown is not yet shown while it
            // is opening, and a child's Visible reads false until its parent is displayed.
            // Available returns the value just assigned, so each separator shows only when at
            // least one item beside it is shown.
            mnuOptionsProjectCostsSep1.Visible = mnuOptionsProjectCosts.Available;
        }

        /// <summary>
        /// Event handler for the event that triggers immediately before
        /// displaying a list of items in the form's Reports main dropdown menu.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">Event arguments associated with the event.</param>
        private void mnuReports_DropDownOpening(object sender, EventArgs e)
        {
            // Visibility is recomputed on every opening, so items follow the current project's
            // components rather than the state when it was loaded.
            if (_qproject != null)
            {
                // One flag drives both the cost summary and the decommissioning summary of the
                // same type. A project with no offshore components therefore shows neither
                // offshore report.
                bool offshore = _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Offshore);
                bool onshore = _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Onshore);
                bool lngRegas = _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngRegas);
                bool lngLiquefaction = _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngLiquefaction);
                // The combined offshore/onshore items use their own test, not the individual type
                // flags.
                bool combined = _qproject.CostSummaryCombinedRequired();

                mnuReportsMetrics.Visible = MetricsReportCreator.MetricsReportIsAvailable(_qproject);

                // Set enabled state of cost summary items.
                mnuReportsCostSummary.Visible =
                    mnuReportsOffshoreDecommissioningCostSummary.Visible = offshore;

                mnuReportsCostSummaryOnshore.Visible =
                    mnuReportsOnshoreDecommissioningCostSummary.Visible = onshore;

                mnuReportsCostSummaryLNGRegas.Visible =
                    mnuReportsLngRegasOnshoreDecommissioningCostSummary.Visible = lngRegas;

                mnuReportsCostSummaryLngLiquefaction.Visible =
                    mnuReportsLngLiquOnshoreDecommissioningCostSummary.Visible = lngLiquefaction;

                mnuReportsCostSummaryOffOn.Visible =
                    mnuReportsDecommSummaryOffOn.Visible = combined;

                mnuReports_ProjectCosts.Visible = _qproject.ProjectCost.IsEnabled;

                // The locked values report is offered only when the project is locked.
                mnuReportsLockedValues.Visible = IsProjectLocked(_qproject);
                
            }
        }


        /// <summary>
        /// Event handler for the mnuReportsCostSummaryOnshore.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsCostSummaryOnshore_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                // The check is repeated on click because the project may have changed since the
                // menu was built. With nothing to report, a message is shown instead of an empty
                // report.
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Onshore))
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.OnshoreSummary);

                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Event handler for the mnuReportsCostSummaryLNGRegas.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsCostSummaryLNGRegas_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngRegas))
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngRegasOnshoreSummary);

                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Event handler for the mnuReportsCostSummaryLngLiquefaction.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsCostSummaryLngLiquefaction_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngLiquefaction))
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngLiquefactionOnshoreSummary);

                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Event handler for the mnuReportsCostSummaryOffOn.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsCostSummaryOffOn_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                // The combined report uses the same test that decided the menu item's visibility.
                if (_qproject.CostSummaryCombinedRequired())
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.OverallSummary);

                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Event handler for the mnuReportsOffshoreDecommissioningCostSummary.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsOffshoreDecommissioningCostSummary_Click(object sender, EventArgs e)
        {

            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Offshore))
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.OffshoreDecommissioningSummary);

                    SummaryReport("QUE$TOR offshore decommissioning cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Event handler for the mnuReportsOnshoreDecommissioningCostSummary.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsOnshoreDecommissioningCostSummary_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Onshore))
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.OnshoreDecommissioningSummary);

                    SummaryReport("QUE$TOR onshore decommissioning cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Event handler for the mnuReportsLngRegasOnshoreDecommissioningCostSummary.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsLngRegasOnshoreDecommissioningCostSummary_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngRegas))
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngRegasDecommissioningSummary);

                    SummaryReport("QUE$TOR LNG Regasification cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Event handler for the mnuReportsLngLiquOnshoreDecommissioningCostSummary.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsLngLiquOnshoreDecommissioningCostSummary_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngLiquefaction))
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngLiquefactionDecommissioningSummary);

                    SummaryReport("QUE$TOR LNG Liquefaction cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Event handler for the mnuReportsDecommSummaryOffOn.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsDecommSummaryOffOn_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryCombinedRequired())
                {
                    ReportDocumentSection section =
                        new CostSummaryReportSection(_qproject, true, ReportTemplateType.OverallDecommissioningSummary);

                    SummaryReport("QUE$TOR combined decommissioning cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        private void mnuToolsProjectBrowser_Click(object sender, EventArgs e)
        {
            // The browser opens only after the hidden key chord has switched browsing on and a
            // project is loaded.
            if (AllowProjectBrowsing && _qproject != null)
            {
                frmProjectBrowser frmProjectBrowser = new frmProjectBrowser(_qproject);
                // Setting Owner keeps the browser above this window and minimises it together with
                // this window, while the browser stays modeless.
                frmProjectBrowser.Owner = this;
                frmProjectBrowser.Show();
            }
        }

        private void tabComponents_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Alt+B flips the browsing flag and the debug ribbon page. The crash and
            // selection items are only ever made visible here, never hidden again.
            if (e.Alt && e.Control && e.KeyCode == Keys.B)
            {
                _AllowProjectBrowsingInRelease = !_AllowProjectBrowsingInRelease;
                mnuToolsCrash.Visible = true;

                mnuToolsRibbonSelection.Visible = true;
                mnuToolsMenuSelection.Visible = true;

                // Toggle Project Debug Ribbon Page
                rbnDebugPage.Visible = !rbnDebugPage.Visible;
            }

            // This runs on every key press, not only on the chord, so the browser menu item always
            // tracks the flag.
            SetProjectBrowsingMenu();
        }

        private bool AllowProjectBrowsing
        {
            get { return _AllowProjectBrowsingInRelease; }
        }

        private void SetProjectBrowsingMenu()
        {
            bool projectBrowsingAllowed = AllowProjectBrowsing;
            mnuToolsProjectBrowser.Visible = projectBrowsingAllowed;
        }


        /// <summary>
        /// This Method is part of the QUESTOR - DO NOT SHIP functionallity
        /// Do not remove this method or distribute functionality
        /// to customers
        /// </summary>
        private void SupportToolsMenuVisible(bool IsVisible)
        {
            // The ribbon page below is toggled rather than set from IsVisible. Two calls with true
            // therefore leave it hidden again.
            mnuToolsUserSettings.Visible = IsVisible;
            mnuToolsNetFrameworkTest.Visible = IsVisible;
            mnuToolsRibbonSelection.Visible = IsVisible;
            mnuToolsMenuSelection.Visible = IsVisible;

            // Toggle Project Debug Ribbon Page
            rbnDebugPage.Visible = !rbnDebugPage.Visible;
        }

        /// <summary>
        /// Event handler for the mnuReportsLockedValues.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReportsLockedValues_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor even when the report form throws.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                using (frmLockedValuesReport form = new frmLockedValuesReport(_qproject))
                {
                    form.ShowDialog(this);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Messages and the total are refreshed whatever the dialog returns, because the form edits
        /// the project's cost object directly.
        /// </summary>
        private void mnuOptionsProjectCosts_Click(object sender, EventArgs e)
        {
            // Open the project cost form.
            using (frmProjectCost form = new frmProjectCost(_qproject))
            {
                form.ShowDialog(this);
            }

            // Update the total cost.
            RefreshAllMessages();
            UpdateTotal();
        }

        /// <summary>
        /// Event handler for the mnuReports_ProjectCosts.Click event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void mnuReports_ProjectCosts_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                ProjectCostsReportSection projectCosts =
                    new ProjectCostsReportSection(_qproject.ProjectCost, true);

                SummaryReport("Project costs report", projectCosts);
            }
        }

        private void mnuToolsProjectEditor_Click(object sender, EventArgs e)
        {
            LaunchProjectEditor();
        }

        private void mnuToolsProjectViewer_Click(object sender, EventArgs e)
        {
            LaunchProjectViewer();
        }

        /// <summary>
        /// This Method is part of the QUESTOR - DO NOT SHIP functionallity
        /// Do not remove this method or distribute functionality
        /// to customers
        /// </summary>
        private void mnuToolsCrash_Click(object sender, EventArgs e)
        {
            try
            {
                // The inner exception is thrown and caught only so the outer one carries a
                // two-level exception chain. The outer one leaves the click handler.
                throw new System.ApplicationException("Test inner exception");
            }
            catch (Exception exception)
            {
                throw new System.ApplicationException("Test exception", exception);
            }
        }

        private void mnuOptionsContingency_Click(object sender, EventArgs e)
        {
            using (frmContingency form = new frmContingency(_qproject.Contingency))
            {
                // The recalculation runs only on OK, and it must come before the refresh so the
                // messages and total include the new contingency.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Calc the whole project after contingency changes.
                    _qproject.CalculateAll();

                    RefreshAllMessages();
                    UpdateTotal();
                }
            }
        }

        private void qsbrMain_EmailClick(object sender, EventArgs e)
        {
            // The email button does not show an enabled state when mouse is moved away.
            Enabled = false;
            Enabled = true;
            EmailSupport();
        }


        /// <summary>
        /// Handles the click event of the overview visibility label at the bottom
        /// right corner of the schematics mode window. This event is defined to
        /// mean the user wants to toggle the visible state of the schematic
        /// overview.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void lblOverviewVisibility_Click(object sender,EventArgs e)
        {
            ToggleSchematicOverview();   
        }

        /// <summary>
        /// Handles the mouse enter event of the overview visibility label at the bottom
        /// right corner of the schematics mode window. This event highlights the label.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void lblOverviewVisibility_MouseEnter(object sender,EventArgs e)
        {
            lblOverviewVisibility.ForeColor = SystemColors.HotTrack;
            lblOverviewVisibility.Font = new Font(lblOverviewVisibility.Font,FontStyle.Underline);
        }

        /// <summary>
        /// Handles the mouse leave event of the overview visibility label at the bottom
        /// right corner of the schematics mode window. This event removes highlighting
        /// of the label.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void lblOverviewVisibility_MouseLeave(object sender,EventArgs e)
        {
            lblOverviewVisibility.ForeColor = SystemColors.InactiveCaptionText;
            lblOverviewVisibility.Font = new Font(lblOverviewVisibility.Font,FontStyle.Regular);
        }

        #region Ribbon event handlers

        #region File page, File group

        private void rbnFileNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                DialogResult choice = MessageBox.Show(this, "Do you want to save the current project?",
                    Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                // Cancel leaves the current project untouched. No goes on to the welcome dialog
                // without saving.
                if (choice != DialogResult.Cancel)
                {
                    if (choice == DialogResult.Yes)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        SaveProject();
                        Cursor.Current = Cursors.Default;
                    }
                }
                else
                {
                    // Cancel seems to exit the method without doing anything
                    return;
                }
            }


            using (frmWelcome frm = new frmWelcome(true))
            {
                bool welcoming = true;
                while (welcoming)
                {
                    // The flag is cleared before the dialog, so the welcome dialog is shown once.
                    // Any result other than OK, or a choice other than the two new project types,
                    // creates nothing.
                    welcoming = false;

                    // This assumes that if they don't hit OK then the entire welcome process should be aborted.
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        switch (frm.Choice)
                        {
                            case WelcomeChoices.NewOffshore:
                                NewProject(true);
                                break;

                            case WelcomeChoices.NewOnshore:
                                NewProject(false);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }

            // When all complete we should re-create the project cost defaults.
            ProjectCostsDefaultsManager.Instance.Initialize();
        }

        private void rbnFileOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                DialogResult choice = MessageBox.Show(this, "Do you want to save the current project?",
                    Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (choice != DialogResult.Cancel)
                {
                    if (choice == DialogResult.Yes)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        SaveProject();
                        Cursor.Current = Cursors.Default;
                    }
                }
                else
                {
                    // Cancel keeps the current project open and skips the file dialog.
                    return;
                }
            }

            // Show open file dialog.
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.RestoreDirectory = true;
            dlg.InitialDirectory = Core.Application.UserData.GetProjectFolder();
            dlg.Filter = _cPROJECT_FILE_FILTER;
            dlg.DefaultExt = _cPROJECT_DEFAULT_EXTENSION;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Open the project.
                OpenProject(dlg.FileName);
            }
        }

        private void rbnFileSave_ItemClick(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                // The form is repainted before the save blocks the UI thread, so it does not show
                // stale content while saving.
                Refresh();
                SaveProject();
                Cursor.Current = Cursors.Default;
            }
        }

        private void rbnFileSaveAs_ItemClick(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                string projectPath;

                string projectName = ProjectName;

                // If the FilePath is empty in the title bar use the 
                // user folder not the program data.
                if (_qproject.FilePath != null && _qproject.FilePath != string.Empty)
                {
                    projectPath = System.IO.Path.Combine(_qproject.FilePath, projectName);
                }
                else
                {
                    projectPath = System.IO.Path.Combine(Core.Application.UserData.GetProjectFolder(), projectName);
                }

                // Show save file dialog.
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.RestoreDirectory = true;
                    dlg.OverwritePrompt = true;
                    dlg.InitialDirectory = Core.Application.UserData.GetProjectFolder();
                    dlg.FileName = projectPath;
                    dlg.Filter = _cPROJECT_FILE_FILTER;
                    dlg.DefaultExt = _cPROJECT_DEFAULT_EXTENSION;
                    dlg.FilterIndex = 0;

                    // The helper writes the chosen path back through projectPath. The folder and
                    // name below come only from that returned path.
                    if (PromptForSaveFilename(dlg, ref projectPath, this) == DialogResult.OK)
                    {
                        // Update folder.
                        _qproject.FilePath = System.IO.Path.GetDirectoryName(projectPath);

                        // Update name.
                        Core.QValue p = _qproject.FieldDevProfile.Properties["ProjectName"];
                        string name = System.IO.Path.GetFileNameWithoutExtension(projectPath);
                        // The name is parsed into the ProjectName property before saving, so the
                        // saved file carries the new name.
                        p.Parse(name);

                        // Save the project.
                        Cursor.Current = Cursors.WaitCursor;
                        SaveProject();
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
        }

        private void rbnFilePrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                // Printing and preview need an installed printer, so without one only a warning is
                // shown.
                if (Core.Reporting.ReportDocument.PrinterAvailable)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    using (Core.Reporting.ReportDocument doc = this.CreatePrintReport())
                    {
                        // A null report means there is nothing to print, and no dialog is shown.
                        if (doc != null)
                        {
                            doc.ShowPrintDialog(this);
                        }
                    }

                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    MessageBox.Show(this, "There is currently no printer set up. Add a printer and try again.",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void rbnFilePrintpreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (Core.Reporting.ReportDocument.PrinterAvailable)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    using (Core.Reporting.ReportDocument doc = this.CreatePrintReport())
                    {
                        if (doc != null)
                        {
                            doc.ShowPrintPreviewDialog(this);
                        }
                    }
  
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    MessageBox.Show(this, "There is currently no printer set up. Add a printer and try again.",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void rbnFileExcelExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Batch export does not have a project
            if (_qproject == null)
            {
                // With no project loaded, the button exports several projects in a batch rather
                // than the current selection.
                BatchExportProjectsToExcel();
            }
            else
            {
                ExportSelectionToExcel();
            }
        }

        #endregion

        #region Project page, properties/costs/decommissioning groups

        private void rbnProjectProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                using (frmProjectProperties props = new frmProjectProperties(_domainManager, _qproject.FieldDevProfile))
                {
                    if (props.ShowDialog(this) == DialogResult.OK)
                    {
                        // Changed databases are applied only when the properties dialog closes
                        // with OK.
                        UpdateDatabasesInOpenProject(props.ChangedDatabases);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the rbnProjectFielddata.ItemClick event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void rbnProjectFielddata_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                ProductionProfile field = _qproject.FieldDevProfile;
                Core.QProperties defaultProperties = (Core.QProperties)field.Properties.Clone();

                // Clone the profile storing the last instance in the domain manager.
                _domainManager.CloneProfile(field);

                Form propertyForm;

                // OffOn true selects the offshore defaults form, and false selects the onshore
                // one.
                if (_domainManager.Project.FieldDevProfile.Properties["OffOn"].ToBoolean())
                {
                    propertyForm = new frmProjectDefaults(_qproject);
                }
                else
                {
                    propertyForm = new frmProjectDefaultsOnshore(_qproject);
                }

                bool showPropertyForm = false;
                using (propertyForm)
                {
                    // The form is shown again until the edit is either kept or abandoned. Only a
                    // failed recalculation followed by a cancelled production profile edit sends
                    // the user back into it.
                    while (!showPropertyForm)
                    {
                        if (propertyForm.ShowDialog(this) == DialogResult.OK)
                        {
                            // This kicks the user out of the form, below, after successful export
                            // Must be set to false if there is an error.
                            showPropertyForm = true;

                            Cursor.Current = Cursors.WaitCursor;
                            // The tick marks that the field data step has been completed.
                            mnuEditProjectDefaults.Checked = true;

                            // Update field level defaults and recalculate
                            field.RefreshFieldLevelDefaults();
                            try
                            {
                                field.Recalculate();
                            }
                            catch (Exception)
                            {
                                // A problem was encountered most likely due to device controller, etc. 
                                // Rather than return to properties immediately open the production profile 
                                // form which contains the device controller, etc.
                                mnuEditProductionProfile_Click(this, new EventArgs());
                                // Returning false re-shows the property form after the production
                                // profile form is closed.
                                showPropertyForm = false;
                            }

                            // Calling production profile may remove defaults 
                            // (see mnuEditProductionProfile_Click).
                            if (_profileOKClicked)
                            {
                                _domainManager.ResetLastClone();
                                showPropertyForm = true;
                            }

                            // Calculate project, concept, and sections.
                            if (_qproject.FieldDevProfile.Properties.Items("ConceptCreated").ToBoolean())
                            {
                                _qproject.CalculateAll();
                            }
                            else
                            {
                                // We're not updating ConceptData so don't try to recalculate we can just
                                // load defaults.
                                ConceptDetails newConcept = ConceptDetails.GetDefaultConcept(field,
                                    field.Properties["MainProduct"].ToBoolean());

                                // _qproject is replaced here, so the decommissioning defaults and
                                // setup below must run after this line. They need the new
                                // project's offshore or onshore type.
                                _qproject = _domainManager.CreateProjectFromConcept(newConcept, field);
                                // Set default decommissioning values post concept creation as we 
                                // need to know the type of project
                                SetDefaultDecommissioningValues(_qproject.FieldDevProfile.Properties.Items("OffOn").ToBoolean());
                                SetupProject();
                            }

                            RefreshAllMessages();
                            Cursor.Current = Cursors.Default;
                        }
                        else
                        {
                            // Abandon edit...undo the property clone and return to the original project.
                            _domainManager.UndoProfileClone(_qproject.FieldDevProfile);
                            // After an undo the loop ends with the original profile restored.
                            showPropertyForm = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the rbnProjectProductionprofile.ItemClick event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void rbnProjectProductionprofile_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                // Clone the profile storing the last instance in the domain manager.
                _domainManager.CloneProfile(_qproject.FieldDevProfile);

                using (frmProfile profile = new frmProfile(_domainManager, _qproject, false))
                {
                    if (profile.ShowDialog(this) == DialogResult.OK)
                    {
                        // This flag is read by the field data handler after a failed
                        // recalculation, so both the OK path and the cancel path must set it.
                        _profileOKClicked = true;
                        Cursor.Current = Cursors.WaitCursor;
                        mnuEditProductionProfile.Checked = true;
                        ProductionProfile projectProfile = _qproject.FieldDevProfile;

                        // The snapshot is dropped before recalculation, so an accepted edit can no
                        // longer be undone.
                        _domainManager.ResetLastClone();

                        // Calculate project, concept, and sections.
                        if (_qproject.FieldDevProfile.Properties.Items("ConceptCreated").ToBoolean())
                        {
                            _qproject.CalculateAll();
                        }
                        else
                        {
                            ConceptDetails newConcept = ConceptDetails.GetDefaultConcept(projectProfile,
                                projectProfile.Properties["MainProduct"].ToBoolean());

                            // As in the field data edit, a project without a concept is rebuilt
                            // from a default concept, and the decommissioning defaults follow.
                            _qproject = _domainManager.CreateProjectFromConcept(newConcept, projectProfile);
                            // Set default decommissioning values post concept creation as we 
                            // need to know the type of project
                            SetDefaultDecommissioningValues(_qproject.FieldDevProfile.Properties.Items("OffOn").ToBoolean());
                            SetupProject();
                        }
                        RefreshAllMessages();
                        Cursor.Current = Cursors.Default;
                    }
                    else
                    {
                        _profileOKClicked = false;
                        // Cancelling restores the profile from the snapshot taken before the form
                        // opened.
                        _domainManager.UndoProfileClone(_qproject.FieldDevProfile);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the rbnProjectConceptselector.ItemClick event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void rbnProjectConceptselector_ItemClick(object sender,ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                // Clone the profile storing the last instance in the domain manager.
                _domainManager.CloneProfile(_qproject.FieldDevProfile);
                frmConcept frm;
                // Construct new frmConcept.
                if (_qproject.FieldDevProfile.Properties["OffOn"].ToBoolean())
                {
                    frm = new frmConceptOffshore(_qproject);
                }
                else
                {
                    frm = new frmConceptOnshore(_domainManager, _qproject);
                }

                using (frm)
                {
                    // Display form and change the project if Ok is selected.
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        _domainManager.ResetLastClone();

                        // The name is captured before _qproject is replaced, because the new
                        // project is built without it.
                        string name = this.ProjectName;

                        // Retain all project cost percentages.
                        Domain.Component.ProjectCosts.ProjectCosts costs = _qproject.ProjectCost;
                        Contingency contingency = _qproject.Contingency;

                        // A new project is built from the chosen concept and the existing profile.
                        // Project costs, contingency and name are then carried over from the old
                        // one.
                        _qproject = DomainManager.Instance().CreateProjectFromConcept(frm.Concept,
                            this._qproject.FieldDevProfile);

                        _qproject.ProjectCost = costs;
                        // The cost object is rebound to the new project's totals. Otherwise its
                        // percentages would still be applied to the old project's capex and
                        // decommissioning costs.
                        _qproject.ProjectCost.ChangeProject(
                            new Func<double>(_qproject.GetTotalCapexCosts), 
                            new Func<double>(_qproject.GetTotalDecommCosts));
                        _qproject.ProjectName = name;
                        _qproject.Contingency = contingency;


                        // Set default decommissioning values post concept creation as we 
                        // need to know the type of project
                        SetDefaultDecommissioningValues(_qproject.FieldDevProfile.Properties.Items("OffOn").ToBoolean());

                        SetupProject();
                        this.mnuEditConcept.Checked = true;

                        // The component toolbar is rebuilt because the new concept can have a
                        // different set of components.
                        SetupComponentToolbar(true);

                        RefreshAllMessages();
                        Cursor.Current = Cursors.Default;
                    }
                    else
                    {
                        // Abandon edit...undo the profile clone and the project is unchanged.
                        _domainManager.UndoProfileClone(_qproject.FieldDevProfile);
                    }
                    // Hide properties sheet form when finished.
                    ((Form)frm).Close();
                }


            }
        }

        /// <summary>
        /// Event handler for the rbnProjectOpex.ItemClick event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void rbnProjectOpex_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                // The form edits a new Opex built from the project, so Cancel leaves
                // _qproject.Opex as it was.
                Domain.Opex.Opex newOpex = new Domain.Opex.Opex(_qproject);
                using (frmOpex frmOpex = new frmOpex(newOpex))
                {
                    if (frmOpex.ShowDialog(this) == DialogResult.OK)
                    {
                        // Update project opex.
                        _qproject.Opex = frmOpex.GetEdits();
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the rbnProjectGHGemissions.ItemClick event
        /// </summary>
        /// <param name="sender">Object which sent the event.</param>
        /// <param name="e">Arguments for the event.</param>
        private void rbnProjectGHGemissions_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (frmGhgEmissions frmGhgEmissions = new frmGhgEmissions(_qproject))
            {
                // Emissions are replaced only on OK. Cancel discards the form's edits.
                if (frmGhgEmissions.ShowDialog(this) == DialogResult.OK)
                {
                    // Update project emissions.
                    _qproject.GhgEmissions = frmGhgEmissions.GetEdits();
                }
            }
        }

        #endregion
        #endregion
    }
}
