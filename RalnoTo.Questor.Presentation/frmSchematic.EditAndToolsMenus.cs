/*
 * Handles the schematic form's Tools, Edit and File menu commands, plus building the printable
 * report that the two print commands share. The Edit commands that change the field development
 * profile follow one pattern on _domainManager: CloneProfile before the dialog, ResetLastClone
 * when it is accepted and UndoProfileClone when it is cancelled. After an accepted edit, the
 * project is either recalculated (once a concept exists) or rebuilt from a default concept, and
 * then the messages are refreshed. The database update saves the project, rewrites the databases
 * in the saved project file through QProjEditor, and reopens that file. Shared state includes
 * _qproject, which several handlers replace outright, and _profileOKClicked, which the production
 * profile handler sets and the project defaults handler reads.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.CoreUI.UserNotes;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.DataAccess.DataObjects;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.EquipmentList;
using RalnoTo.Questor.Domain.Component.Licensing;
using RalnoTo.Questor.Domain.Component.ProjectCosts;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Economics;
using RalnoTo.Questor.Domain.Emissions;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Scheduling;
using RalnoTo.Questor.Presentation.CostSheet;
using RalnoTo.Questor.Presentation.CostSheet.SummaryReport;
using RalnoTo.Questor.UserTools.QProjectEditor;

using Timer = System.Timers.Timer;
using CoreUi = RalnoTo.Questor.CoreUI;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Presentation
{
    internal partial class frmSchematic : QuestorForm
    {
        #region Tools menu events

        /// <summary>
        /// Opens the per-user settings file in Notepad, with this form as owner. The path is the
        /// user settings folder joined with the fixed settings filename from UserData.
        /// </summary>
        private void mnuToolsUserSettings_Click(object sender, EventArgs e)
        {
            var settingsFolder = QSettings.GetUserSettingsFolder();
            var settingsFile = UserData.QuestorSettingsFilename;
            AppLauncher.LaunchNotepad(Path.Combine(settingsFolder, settingsFile), this);
        }

        /// <summary>
        /// Runs the .NET Framework test through LaunchNetFrameworkTest and does nothing else.
        /// </summary>
        private void mnuToolsNetFrameworkTest_Click(object sender, EventArgs e)
        {
            LaunchNetFrameworkTest();
        }

        /// <summary>
        /// Flips the ribbon between shown and hidden. The null and IsDisposed guard makes the
        /// command do nothing once the ribbon control is gone.
        /// </summary>
        private void mnuToolsRibbonSelection_Click(object sender, EventArgs e)
        {
            if (frmSchematicRibbonControl != null && !frmSchematicRibbonControl.IsDisposed)
            {
                frmSchematicRibbonControl.Visible = !frmSchematicRibbonControl.Visible;
            }
        }

        /// <summary>
        /// Flips the classic main menu and the toolbar together, so they keep the same relative
        /// visibility. If either control is null or disposed, neither is changed.
        /// </summary>
        private void mnuToolsMenuSelection_Click(object sender, EventArgs e)
        {
            if (mainMenu1 != null && !mainMenu1.IsDisposed && tbrMain != null && !tbrMain.IsDisposed)
            {
                mainMenu1.Visible = !mainMenu1.Visible;
                tbrMain.Visible = !tbrMain.Visible;
            }
        }
        #endregion

        #region Edit menu events

        /// <summary>
        /// With no open project this does nothing. On OK, the databases the dialog reports as
        /// changed go to UpdateDatabasesInOpenProject and the menu item is ticked. The item is
        /// ticked even when no database changed, in which case the update returns at once.
        /// </summary>
        private void mnuEditProjectProperties_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
                return;

            using (var propertiesForm = new frmProjectProperties(_domainManager, _qproject.FieldDevProfile))
            {
                if (propertiesForm.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateDatabasesInOpenProject(propertiesForm.ChangedDatabases);
                    mnuEditProjectProperties.Checked = true;
                }
            }
        }

        /// <summary>
        /// Save the open project, replace the changed databases in the project file and reopen it.
        /// </summary>
        /// <param name="databasesToUpdate">The databases to replace, with the path of each new database.</param>
        private void UpdateDatabasesInOpenProject(System.Collections.Generic.IReadOnlyDictionary<DatabaseType, string> databasesToUpdate)
        {
            // An empty dictionary means nothing to replace, so no save happens and no status
            // window is shown.
            if (databasesToUpdate.Count == 0)
                return;

            // The outer finally closes the status window and restores the cursor on every exit,
            // including the early returns after a failed save or a failed edit.
            using (var status = new frmStatus("Updating project databases..."))
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    status.Show(this);
                    // Pumps pending window messages so the status window paints before the long
                    // save, edit and reopen steps block the UI thread.
                    Application.DoEvents();

                    // The editor works on the project file on disk, so the open project is saved
                    // first. If the save does not return OK, the file is left untouched and the
                    // update stops.
                    if (SaveProject() != DialogResult.OK)
                    {
                        MessageBox.Show("Project not saved so database update not performed.", "Database update",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The file is found from the project's folder and name, e.g. FilePath "C:\P"
                    // and ProjectName "Field1" give "C:\P\Field1.qpr".
                    var projectFile = Path.Combine(_qproject.FilePath, _qproject.ProjectName + ".qpr");
                    QProjEditor editor = null;
                    try
                    {
                        editor = new QProjEditor();
                        // Any warning raised by the editor is cancelled and turned into an
                        // exception. The catch below reports it, so a warning stops the update
                        // before Save is called.
                        editor.WarningEvent += (warningSender, args) =>
                        {
                            args.Cancel = true;
                            throw new ApplicationException("Database version is too recent to be included.");
                        };
                        editor.Open(projectFile);

                        // Each dictionary entry replaces one database with the file at its path.
                        // Keys other than the four handled below are skipped without notice.
                        foreach (var database in databasesToUpdate)
                        {
                            switch (database.Key)
                            {
                                case DatabaseType.OffshoreProcurement:
                                    editor.OffshoreProcurement.Replace(database.Value);
                                    break;
                                case DatabaseType.OnshoreProcurement:
                                    editor.OnshoreProcurement.Replace(database.Value);
                                    break;
                                case DatabaseType.OffshoreTechnical:
                                    editor.OffshoreTechnical.Replace(database.Value);
                                    break;
                                case DatabaseType.OnshoreTechnical:
                                    editor.OnshoreTechnical.Replace(database.Value);
                                    break;
                            }
                        }

                        // Save is reached only when every requested replacement succeeded.
                        editor.Save();
                    }
                    catch (Exception ex)
                    {
                        // Any failure from opening, a replacement, a warning or saving ends up
                        // here. The open project is saved again and the method returns without
                        // reopening, so the project already in memory stays open.
                        MessageBox.Show("Failed to perform database update." + Environment.NewLine + Environment.NewLine + ex.Message,
                                        "Database update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SaveProject();
                        return;
                    }
                    finally
                    {
                        // Runs on success and on failure. The null check covers a failure in the
                        // editor's constructor, before the variable is assigned.
                        editor?.Close();
                    }

                    // Reopening loads the file with its replaced databases. If that fails, the
                    // project is closed after the message, so nothing half-loaded stays open.
                    if (!OpenProject(projectFile))
                    {
                        var message = "Failed to open updated project.";
                        // The backup name is the project path with its extension swapped, e.g.
                        // "C:\P\Field1.qpr" gives "C:\P\Field1.bak". It is mentioned only if that
                        // file exists.
                        var backupFile = Path.ChangeExtension(projectFile, ".bak");
                        if (File.Exists(backupFile))
                        {
                            message = message + " Try backup located at '" + backupFile + "'";
                        }

                        MessageBox.Show(message, "Database update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CloseProject();
                    }
                }
                finally
                {
                    status.Close();
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// With no open project this does nothing. The profile is cloned before the dialog so that
        /// cancelling can restore it through UndoProfileClone.
        /// </summary>
        private void mnuEditProjectDefaults_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
                return;

            var profile = _qproject.FieldDevProfile;
            _domainManager.CloneProfile(profile);

            Form defaultsForm;
            // The profile's OffOn property selects the form: true shows the offshore defaults
            // form, false the onshore one.
            if (_domainManager.Project.FieldDevProfile.Properties["OffOn"].ToBoolean())
            {
                defaultsForm = new frmProjectDefaults(_qproject);
            }
            else
            {
                defaultsForm = new frmProjectDefaultsOnshore(_qproject);
            }

            var done = false;
            using (defaultsForm)
            {
                // The loop shows the dialog again only when recalculation failed and the
                // production profile dialog it opened was not accepted. Even then, the project
                // update and message refresh below still run before the dialog is shown again.
                while (!done)
                {
                    if (defaultsForm.ShowDialog(this) == DialogResult.OK)
                    {
                        done = true;
                        Cursor.Current = Cursors.WaitCursor;
                        mnuEditProjectDefaults.Checked = true;
                        // Field-level defaults are refreshed from the edited values before
                        // Recalculate, so the recalculation sees them.
                        profile.RefreshFieldLevelDefaults();
                        try
                        {
                            profile.Recalculate();
                        }
                        catch (Exception)
                        {
                            // A failed recalculation sends the user to the production profile
                            // editor, which does its own clone, commit or undo and sets
                            // _profileOKClicked.
                            mnuEditProductionProfile_Click(this, EventArgs.Empty);
                            done = false;
                        }

                        // _profileOKClicked holds the outcome of the most recent production
                        // profile dialog, which may come from an earlier command, because only
                        // mnuEditProductionProfile_Click sets or clears it. A true value commits
                        // the clone and ends the loop even after a failure above.
                        if (_profileOKClicked)
                        {
                            _domainManager.ResetLastClone();
                            done = true;
                        }

                        // Once a concept exists, the whole project is recalculated. Otherwise a
                        // default concept is built for the profile's main product, _qproject is
                        // replaced by a project created from it, offshore or onshore
                        // decommissioning defaults are applied, and the form is set up again.
                        if (_qproject.FieldDevProfile.Properties.Items("ConceptCreated").ToBoolean())
                        {
                            _qproject.CalculateAll();
                        }
                        else
                        {
                            var concept = ConceptDetails.GetDefaultConcept(profile, profile.Properties["MainProduct"].ToBoolean());
                            _qproject = _domainManager.CreateProjectFromConcept(concept, profile);
                            SetDefaultDecommissioningValues(_qproject.FieldDevProfile.Properties.Items("OffOn").ToBoolean());
                            SetupProject();
                        }

                        RefreshAllMessages();
                        Cursor.Current = Cursors.Default;
                    }
                    else
                    {
                        // Cancelling restores the profile from the clone taken before the loop and
                        // ends the loop.
                        _domainManager.UndoProfileClone(_qproject.FieldDevProfile);
                        done = true;
                    }
                }
            }
        }

        /// <summary>
        /// On OK, the project's GHG emissions are replaced with the dialog's edits. Cancelling
        /// leaves them as they were.
        /// </summary>
        private void mnuEditGhgEmissions_Click(object sender, EventArgs e)
        {
            using (var ghgForm = new frmGhgEmissions(_qproject))
            {
                if (ghgForm.ShowDialog(this) == DialogResult.OK)
                {
                    _qproject.GhgEmissions = ghgForm.GetEdits();
                }
            }
        }

        /// <summary>
        /// With no open project this does nothing. The profile is cloned before the dialog. OK
        /// commits the clone and updates the project, and cancel restores the profile from the
        /// clone.
        /// </summary>
        private void mnuEditProductionProfile_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
                return;

            _domainManager.CloneProfile(_qproject.FieldDevProfile);
            using (var profileForm = new frmProfile(_domainManager, _qproject, false))
            {
                if (profileForm.ShowDialog(this) == DialogResult.OK)
                {
                    // Records acceptance for mnuEditProjectDefaults_Click, which calls this
                    // handler after a failed recalculation and checks this flag afterwards.
                    _profileOKClicked = true;
                    Cursor.Current = Cursors.WaitCursor;
                    mnuEditProductionProfile.Checked = true;
                    var profile = _qproject.FieldDevProfile;
                    _domainManager.ResetLastClone();

                    // This is the same branch as in the project defaults handler: recalculate when
                    // a concept exists, otherwise rebuild the project from the default concept for
                    // the profile's main product.
                    if (_qproject.FieldDevProfile.Properties.Items("ConceptCreated").ToBoolean())
                    {
                        _qproject.CalculateAll();
                    }
                    else
                    {
                        var concept = ConceptDetails.GetDefaultConcept(profile, profile.Properties["MainProduct"].ToBoolean());
                        _qproject = _domainManager.CreateProjectFromConcept(concept, profile);
                        SetDefaultDecommissioningValues(_qproject.FieldDevProfile.Properties.Items("OffOn").ToBoolean());
                        SetupProject();
                    }

                    RefreshAllMessages();
                    Cursor.Current = Cursors.Default;
                    // Returning here keeps the accepted path away from the flag reset and the
                    // UndoProfileClone below, which only the cancel path may run.
                    return;
                }

                _profileOKClicked = false;
                _domainManager.UndoProfileClone(_qproject.FieldDevProfile);
            }
        }

        /// <summary>
        /// With no open project this does nothing. The concept form is chosen by the profile's
        /// OffOn property, and only the onshore form also gets the domain manager.
        /// </summary>
        private void mnuEditConcept_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
                return;

            _domainManager.CloneProfile(_qproject.FieldDevProfile);

            frmConcept conceptForm;
            if (_qproject.FieldDevProfile.Properties["OffOn"].ToBoolean())
            {
                conceptForm = new frmConceptOffshore(_qproject);
            }
            else
            {
                conceptForm = new frmConceptOnshore(_domainManager, _qproject);
            }

            using (conceptForm)
            {
                if (conceptForm.ShowDialog(this) == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    _domainManager.ResetLastClone();

                    // The project name, project costs and contingency are read before _qproject is
                    // replaced, so they can be set on the project built from the edited concept.
                    var projectName = ProjectName;
                    var projectCosts = _qproject.ProjectCost;
                    var contingency = _qproject.Contingency;

                    _qproject = DomainManager.Instance().CreateProjectFromConcept(conceptForm.Concept, _qproject.FieldDevProfile);
                    _qproject.ProjectCost = projectCosts;
                    // The carried-over project costs are pointed at the new project's total capex
                    // and decommissioning cost methods, so their totals come from the rebuilt
                    // project.
                    _qproject.ProjectCost.ChangeProject(_qproject.GetTotalCapexCosts, _qproject.GetTotalDecommCosts);
                    _qproject.ProjectName = projectName;
                    _qproject.Contingency = contingency;

                    SetDefaultDecommissioningValues(_qproject.FieldDevProfile.Properties.Items("OffOn").ToBoolean());
                    SetupProject();
                    mnuEditConcept.Checked = true;
                    // Only the concept edit rebuilds the component toolbar. The profile and
                    // defaults paths stop at SetupProject.
                    SetupComponentToolbar(true);
                    RefreshAllMessages();
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    _domainManager.UndoProfileClone(_qproject.FieldDevProfile);
                }

                // The form is closed explicitly before the using block disposes it, on both the OK
                // and the cancel path.
                conceptForm.Close();
            }
        }
        #endregion

        #region Operations

        /// <summary>
        /// Create the printable report that contains the contents of the selected tabs on the main form.
        /// </summary>
        /// <returns>A printable report document.</returns>
        private ReportDocument CreatePrintReport()
        {
            // Returns null when no project is open or when the user cancels the component print
            // dialog or the report wizard. Callers must handle null.
            ReportDocument rdoc = null;
            if (_qproject == null)
            {
                return null;
            }

            // If a component is selected (_qfdcClone), a report for that one component is built.
            // Otherwise the project-wide report wizard is used.
            if (_qfdcClone != null)
            {
                bool decomm = false;
                bool reportCombineUoPFields = false; // Do not support combining UoPs into a single report file.
                string productName = string.Empty;
                bool useDetailedDecom = false;

                productName = _qfdcClone.Alias;

                // The current cost sheet type decides whether the decommissioning view is printed.
                // Only that view reads the component's detailed-decommissioning setting, and any
                // other sheet type throws.
                switch (_costSheetType)
                {
                    case CostSheetType.ComponentCost:
                        decomm = false;
                        break;
                    case CostSheetType.DecommissioningCost:
                        decomm = true;
                        useDetailedDecom = _qfdcClone.UseDetailedDecommissioning;
                        break;
                    default:
                        throw new ApplicationException("Unknown report type in CreatePrintReport: sheetType=" + _costSheetType);
                }

                // The equipment-list option in the print dialog is enabled only when the selected
                // component implements IEquipmentList.
                var chldBoxEnabled = _qfdcClone is IEquipmentList;
                using (frmComponentReport frmPrint = new frmComponentReport(productName, decomm, useDetailedDecom, reportCombineUoPFields,chldBoxEnabled))
                {
                    // If the print dialog is cancelled, rdoc stays null and null is returned.
                    if (frmPrint.ShowDialog(this) == DialogResult.OK)
                    {
                        string reportTitle = string.Empty;
                        switch (_costSheetType)
                        {
                            case CostSheetType.ComponentCost:
                                // The component view passes the dialog's Input and Cost choices
                                // with the flag false. The decommissioning view below passes
                                // DecommissioningInput and DecommissioningCost with the flag true.
                                rdoc = new ComponentReport( _qfdcClone, frmPrint.Input, frmPrint.Cost, false, frmPrint.EquipmentList);
                                break;
                            case CostSheetType.DecommissioningCost:
                                rdoc = new ComponentReport( _qfdcClone, frmPrint.DecommissioningInput, frmPrint.DecommissioningCost,true, frmPrint.EquipmentList);
                                break;
                            default:
                                throw new ApplicationException("Unknown report type in CreatePrintReport: sheetType=" + _costSheetType);
                        }

                        // The title adds the component alias, e.g. alias "FPSO1" gives "QUE$TOR
                        // Component Report - FPSO1".
                        var docTitle = "QUE$TOR Component Report - " + _qfdcClone.Alias;
                        rdoc.DocumentName = docTitle;
                    }
                }
            }
            else
            {
                // Every candidate section is collected first, and the user then picks from them in
                // the wizard. The order of the Add calls below is the order in which items are
                // offered.
                using (ReportWizard rw = new ReportWizard())
                {
                    //
                    // Collect report sections for all sheets and entities
                    //
                    var availableItemList = new System.Collections.ArrayList(_qproject.Components.Length + 6 + 12 + 3);

                    // 1. Project summary sheet
                    availableItemList.Add(new OverallReportItem("Project summary",
                                                                new ProjectSummaryReportSection(_qproject.FieldDevProfile)));

                    // 1.5 Project MetricsDefinitions
                    if (MetricsReportCreator.MetricsReportIsAvailable(_qproject))
                    {
                        new MetricsSheet();
                        // The metrics section is offered only when MetricsReportCreator says
                        // metrics are available for the project, and it uses the primary metric
                        // format.
                        ReportDocumentSection section = new MetricsReportSection(_qproject, metricPrimaryFormat: true);
                        availableItemList.Add(new OverallReportItem("Project metrics", section));
                    }

                    // 2. Field schematic sheet
                    var nrofinfoboxes = 0;
                    // Null entries in the info box collection are not counted. The schematic
                    // section is offered only when at least one info box or node is on the canvas.
                    foreach (CanvasInfoBox cib in schMain.CanvasInfoBoxes)
                    {
                        if (cib != null)
                        {
                            nrofinfoboxes++;
                        }
                    }

                    if (nrofinfoboxes > 0 || schMain.Nodes.Count > 0)
                        availableItemList.Add(new OverallReportItem("Field schematic",
                                                                    new SchematicReportSection(schMain)));

                    // 3. Required profile sheet - always create this even if it is just empty
                    availableItemList.Add(new OverallReportItem("Production profile",
                                                            frmProfile.CreateProfileReportSection(_domainManager, _qproject)));

                    // 4. Summary sheets (offshore/onshore)
                    var CostSummaryOffshoreRequired = ( _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.ProjectCostSummaryReportTypeOffshore) );
                    // Each of the four summary kinds is tested separately. Each kind found adds a
                    // pair of items: a cost summary and the matching decommissioning summary.
                    var CostSummaryOnshoreRequired = ( _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.ProjectCostSummaryReportTypeOnshore) );
                    var CostSummaryLngRegasRequired = ( _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.ProjectCostSummaryReportTypeLngRegas) );
                    var CostSummaryLngLiquefactionRequired = ( _qproject.CostSummaryReportContainsComponents(CostSummaryReportType.ProjectCostSummaryReportTypeLngLiquefaction) );
                    if (CostSummaryOffshoreRequired)
                    {
                        availableItemList.Add(new OverallReportItem("Cost summary offshore",
                                                              new CostSummaryReportSection(_qproject, true,
                                                                                       ReportTemplateType.
                                                                                           OffshoreSummary)));
                        // decomm cost summary
                        availableItemList.Add(new OverallReportItem("Decomm cost summary offshore",
                                                             new CostSummaryReportSection(_qproject, true,
                                                                                      ReportTemplateType.
                                                                                          OffshoreDecommissioningSummary)));
                    }
                    if (CostSummaryOnshoreRequired)
                    {
                        availableItemList.Add(new OverallReportItem("Cost summary onshore",
                                                                new CostSummaryReportSection(_qproject, true,
                                                                                         ReportTemplateType.
                                                                                             OnshoreSummary)));
                        // decomm
                        availableItemList.Add(new OverallReportItem("Decomm cost summary onshore",
                                                               new CostSummaryReportSection(_qproject, true,
                                                                                        ReportTemplateType.
                                                                                            OnshoreDecommissioningSummary)));
                    }

                    if (CostSummaryLngRegasRequired)
                    {
                        availableItemList.Add(new OverallReportItem("Cost summary LNG regas onshore",
                                                                new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngRegasOnshoreSummary)));
                        availableItemList.Add(new OverallReportItem("Decomm summary LNG regas onshore",
                                                               new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngRegasDecommissioningSummary)));
                    }

                    if (CostSummaryLngLiquefactionRequired)
                    {
                        availableItemList.Add(new OverallReportItem("Cost summary LNG liquefaction onshore",
                                                                new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngLiquefactionOnshoreSummary)));
                        availableItemList.Add(new OverallReportItem("Decomm summary LNG liquefaction onshore",
                                                               new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngLiquefactionDecommissioningSummary)));
                    }

                    // The combined cost and decommissioning summaries are added only when the
                    // project reports that a combined summary is required.
                    if (_qproject.CostSummaryCombinedRequired())
                    {
                        availableItemList.Add(new OverallReportItem("Combined cost summary",
                                                             new CostSummaryReportSection(_qproject, true,
                                                                                      ReportTemplateType.
                                                                                          OverallSummary)));
                        availableItemList.Add(new OverallReportItem("Decomm combined summary",
                                                             new CostSummaryReportSection(_qproject, true,
                                                                                      ReportTemplateType.
                                                                                          OverallDecommissioningSummary)));
                    }

                    //
                    // Add opex report sections
                    //
                    var opex = new Opex(_qproject);

                    // GHG emissions
                    if (GhgEmissions.IsReportAvailable(_qproject))
                    {
                        availableItemList.Add(new OverallReportItem("GHG emissions",
                                                                new GhgEmissionsReportSection(_qproject, opex, true)));
                    }

                    // ip stays null when the project has no components. It is still passed to
                    // LockedValues below in that case.
                    InvestmentProfile ip = null;
                    if (_qproject.Components.Any())
                    {
                        InvestmentProfileReportSection ips = InvestmentProfile.CreateInvestmentProfileReportSection(_qproject, opex, true);
                        ip = ips.InvestmentProfile;

                        // The investment profile item is offered only when it has at least one
                        // section, but ip is kept even when it has none.
                        if (ip.SectionCount > 0)
                            availableItemList.Add(new OverallReportItem("Investment production profiles", ips));
                    }
                    
                    // The project costs section is shown only when project costs are enabled, and
                    // it is built with exchange rates applied.
                    if (_qproject.ProjectCost.IsEnabled)
                    {
                        availableItemList.Add(new OverallReportItem("Project costs",
                            new ProjectCostsReportSection(_qproject.ProjectCost, useExchangeRates: true)));
                    }

                    // Project notes
                    var projectNotes = new ProjectNotes(_qproject);
                    // Project notes are offered only when there are notes.
                    if (!projectNotes.IsEmpty)
                        availableItemList.Add(new OverallReportItem("Project notes", new ProjectNotesReportSection(projectNotes)));

                    // Locked values
                    if (IsProjectLocked(_qproject))
                    {
                        // The locked values section reuses the same opex and investment profile
                        // objects built above, and is offered only for a locked project.
                        var lockedValues = new LockedValues(_qproject, opex, ip,false);
                        availableItemList.Add(new OverallReportItem("Locked values", new LockedValuesReportSection(lockedValues)));
                    }
                    
                    // Message list
                    _qproject.MessageList = new QMessageList(_qproject);
                    // The message list is rebuilt from the project just before this test. The item
                    // is offered only when that list has at least one message.
                    if (_qproject.MessageList != null && ((QMessageList)_qproject.MessageList).MessageCount > 0)
                    {
                        availableItemList.Add(new OverallReportItem("Message list", new QMessageReportSection(_qproject)));
                    }
                    

                    //
                    // Show summary reports for all cost engine components
                    //
                    foreach (QFieldDevComponent qfdc in _qproject.Components)
                    {
                        // Every component that implements IQCostEngine gets its own report item,
                        // titled with its alias.
                        if (qfdc is IQCostEngine)
                            availableItemList.Add(new ComponentReportItem(qfdc.Alias, qfdc));
                    }

                    //
                    // Add opex report sheets
                    //
                    if (!_qproject.Opex.IsEmpty)
                    {
                        // Opex items are added for five segments in this fixed order.
                        // AddOpexSections skips any segment the opex object does not return.
                        AddOpexSections(availableItemList, opex, OpexSegmentType.Offshore);
                        AddOpexSections(availableItemList, opex, OpexSegmentType.Onshore);
                        AddOpexSections(availableItemList, opex, OpexSegmentType.LngRegasOnshore);
                        AddOpexSections(availableItemList, opex, OpexSegmentType.LngLiqOnshore);
                        AddOpexSections(availableItemList, opex, OpexSegmentType.Summary);
                    }

                    //
                    // Add scheduling report sections
                    //
                    var schedule = _qproject.Scheduling as Schedule;
                    // Scheduling items are offered only when the project's scheduling object is a
                    // Schedule and has a main project component.
                    if (schedule != null && schedule.MainProjectComponent() != null)
                    {
                        availableItemList.Add(new SchedulingReportItem("Schedule Gantt chart", new SchedulingGanttReportSection(schedule)));
                        availableItemList.Add(new SchedulingReportItem("Schedule CAPEX breakdown", new SchedulingCapexBreakdownReportSection(schedule)));
                    }
                    
                    
                    // Decommissioning scenario sheets
                    if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.ProjectCostSummaryReportTypeOffshore))
                    {
                        // Decommissioning scenario items use the same
                        // CostSummaryReportContainsComponents tests as the cost summaries. Each
                        // one is built from Clone() of that segment's decommissioning defaults.
                        DecommTypeValues defaultScenario = _qproject.DecommissioningDefaultsOffshore.Clone();
                        availableItemList.Add(new DecommissioningReportItem("Offshore decomm scenario",
                                                                            new DecommReportSection(defaultScenario, LicenceType.Offshore)));
                    }
                    if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.ProjectCostSummaryReportTypeOnshore))
                    {
                        DecommTypeValues defaultScenario = _qproject.DecommissioningDefaultsOnshore.Clone();
                        availableItemList.Add(new DecommissioningReportItem("Onshore decomm scenario",
                                                                            new DecommReportSection(defaultScenario, LicenceType.Onshore)));
                    }
                    if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.ProjectCostSummaryReportTypeLngRegas))
                    {
                        DecommTypeValues defaultScenario = _qproject.DecommissioningDefaultsLngRegas.Clone();
                        availableItemList.Add(new DecommissioningReportItem("LNG regasification decomm scenario",
                                                                            new DecommReportSection(defaultScenario, LicenceType.LngRegas)));
                    }
                    if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.ProjectCostSummaryReportTypeLngLiquefaction))
                    {
                        DecommTypeValues defaultScenario = _qproject.DecommissioningDefaultsLngLiquefaction.Clone();
                        availableItemList.Add(new DecommissioningReportItem("LNG liquefaction decomm scenario",
                                                                            new DecommReportSection(defaultScenario, LicenceType.LngLiquefaction)));
                    }
                    
                    //
                    // Display report wizard
                    //
                    if (rw.Display(this, (ReportItem[])availableItemList.ToArray(typeof(ReportItem)),
                                   out var selectedItemList) != DialogResult.OK)
                    {
                        return null;
                    }

                    //
                    // Create report
                    //
                    rdoc = new OverallReport(selectedItemList);
                    // The project report title adds the project name, e.g. "Field1" gives "QUE$TOR
                    // Project Report - Field1".
                    var docTitle = "QUE$TOR Project Report - " + ProjectName;
                    rdoc.DocumentName = docTitle;
                }
            }

            // rdoc is null here if the component print dialog was cancelled.
            return rdoc;
        }

        /// <summary>
        /// Add opex report sections to availableItemList
        /// </summary>
        /// <param name="availableItemList">List to add to</param>
        /// <param name="opex">opex</param>
        /// <param name="segmentType">segment type to query for report sections</param>
        private void AddOpexSections(System.Collections.ArrayList availableItemList, Opex opex, OpexSegmentType segmentType)
        {
            // A null segment adds nothing. Each report section of the segment is a pair: Item1 is
            // the title shown in the wizard, and Item2 is passed to the opex document section.
            var segment = opex.GetSegment(segmentType);
            if (segment != null)
            {
                foreach (var section in segment.ReportSections)
                {
                    var rdoc = new OpexReportDocumentSection(opex, segmentType, section.Item2);
                    var opexReport = new OpexReportItem(section.Item1, rdoc);
                    availableItemList.Add(opexReport);
                }
            }
        }
        #endregion

        #region File menu events
        
        /// <summary>
        /// The printer check comes before CreatePrintReport, so no selection dialog appears when
        /// there is no printer. The using block disposes the report, and also accepts the null that
        /// cancelling returns.
        /// </summary>
        private void mnuFilePrint_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
                return;

            if (!ReportDocument.PrinterAvailable)
            {
                MessageBox.Show(this, "There is currently no printer set up. Add a printer and try again.",
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            using (var report = CreatePrintReport())
            {
                if (report != null)
                {
                    report.ShowPrintDialog(this);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Works like the print command, but shows a print preview instead of the print dialog.
        /// </summary>
        private void mnuFilePrintPreview_Click(object sender, EventArgs e)
        {
            if (_qproject == null)
                return;

            if (!ReportDocument.PrinterAvailable)
            {
                MessageBox.Show(this, "There is currently no printer set up. Add a printer and try again.",
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            using (var report = CreatePrintReport())
            {
                if (report != null)
                {
                    report.ShowPrintPreviewDialog(this);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// If a project is open, the user is asked first. Cancel stops the command, No goes on
        /// without saving, and Yes saves, ignoring the result.
        /// </summary>
        private void mnuFileNew_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                var result = MessageBox.Show(this, "Do you want to save the current project?", Application.ProductName,
                                             MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (result == DialogResult.Cancel)
                    return;

                if (result == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    SaveProject();
                    Cursor.Current = Cursors.Default;
                }
            }

            // Only the NewOffshore and NewOnshore choices create a project. Any other choice, or
            // cancelling the welcome dialog, leaves the current project as it is.
            using (var welcome = new frmWelcome(true))
            {
                if (welcome.ShowDialog(this) == DialogResult.OK)
                {
                    switch (welcome.Choice)
                    {
                        case WelcomeChoices.NewOffshore:
                            NewProject(true);
                            break;
                        case WelcomeChoices.NewOnshore:
                            NewProject(false);
                            break;
                    }
                }
            }

            // The project costs defaults are set up again after the welcome dialog, whether or not
            // a new project was created.
            ProjectCostsDefaultsManager.Instance.Initialize();
        }

        /// <summary>
        /// Asks the same save question as File New before showing the open dialog.
        /// </summary>
        private void mnuFileOpen_Click(object sender, EventArgs e)
        {
            if (_qproject != null)
            {
                var result = MessageBox.Show(this, "Do you want to save the current project?", Application.ProductName,
                                             MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (result == DialogResult.Cancel)
                    return;

                if (result == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    SaveProject();
                    Cursor.Current = Cursors.Default;
                }
            }

            var openDialog = new OpenFileDialog();
            // RestoreDirectory puts the process's current directory back after the dialog. The
            // dialog starts in the user's project folder with the project file filter and default
            // extension.
            openDialog.RestoreDirectory = true;
            openDialog.InitialDirectory = UserData.GetProjectFolder();
            openDialog.Filter = _cPROJECT_FILE_FILTER;
            openDialog.DefaultExt = _cPROJECT_DEFAULT_EXTENSION;
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                // The result of OpenProject is not checked here.
                OpenProject(openDialog.FileName);
            }
        }
        #endregion
    }
}
