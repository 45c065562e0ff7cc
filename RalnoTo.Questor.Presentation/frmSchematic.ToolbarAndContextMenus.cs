/*
 * Handles the schematic form's toolbar, drop-down and context menus, and the Edit, Reports and
 * Help menu commands. Toolbar clicks are routed by the button's Tag string to the menu handlers.
 * The structure drop-downs work as radio groups, and the Selected*Type methods read the checked
 * item back as a SpecificType. The edit dialogs for opex, the capex schedule, the investment
 * profile and project notes work on a separate object and commit it to _qproject only on OK. Most
 * handlers do nothing while _qproject is null. The qsbrMain status bar shows progress for Excel
 * export and licence requests.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.CoreUI.FaultHandling;
using RalnoTo.Questor.CoreUI.UserNotes;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.EquipmentList;
using RalnoTo.Questor.Domain.Component.Licensing;
using RalnoTo.Questor.Domain.Economics;
using RalnoTo.Questor.Domain.Emissions;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Scheduling;
using RalnoTo.Questor.Licensing;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Presentation {
    internal partial class frmSchematic : QuestorForm {

        /// <summary>
        /// Shows the alias editor for a component and returns the dialog result so the caller can
        /// tell whether a rename happened. On OK it refreshes the info box. For cost engines it
        /// also writes the new alias into column 0 of the cost summary tree node kept in qfdc.Tag.
        /// The Tag is cast directly, so it must hold a TreeListNode or null; any other object
        /// throws InvalidCastException.
        /// </summary>
        private DialogResult RenameComponent(string Caption, QFieldDevComponent qfdc) {
            DialogResult ret = DialogResult.None;

            using (frmAliasEdit frm = new frmAliasEdit("Rename component", qfdc)) {
                ret = frm.ShowDialog(this);
                if (ret == DialogResult.OK) {
                    RefreshComponentInfoBox(qfdc);
                    if (qfdc is IQCostEngine) {
                        // BeginUpdate/EndUpdate bracket the cell change so the tree repaints once.
                        // A component with no node (null Tag) is skipped, but the update bracket
                        // is still closed.
                        treelstCostSummary.BeginUpdate();
                        DevExpress.XtraTreeList.Nodes.TreeListNode node = (DevExpress.XtraTreeList.Nodes.TreeListNode)qfdc.Tag;
                        if (node != null)
                            node.SetValue(0, qfdc.Alias);
                        treelstCostSummary.EndUpdate();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the jacket subtype of the first checked item in the jacket drop-down, passing
        /// its caption unchanged to Jacket.TypeID. If no item is checked, TruncatedJacket is
        /// returned.
        /// </summary>
        private SpecificType SelectedJacketType() {
            SpecificType typeID = SpecificType.TruncatedJacket;
            foreach (MenuItem mi in tbnJacket.DropDownMenu.MenuItems) {
                if (mi.Checked) {
                    typeID = Jacket.TypeID(mi.Text);
                    break;
                }
            }
            return typeID;
        }

        private SpecificType SelectedGbsType() {
            SpecificType typeID = SpecificType.PrecastConcrete;
            foreach (MenuItem mi in tbnGBS.DropDownMenu.MenuItems) {
                if (mi.Checked) {
                    // The last four characters of the caption are dropped before lookup. A
                    // 20-character caption passes its first 16 characters to GBS.TypeID. A caption
                    // shorter than four characters makes Substring throw
                    // ArgumentOutOfRangeException.
                    typeID = GBS.TypeID(mi.Text.Substring(0, mi.Text.Length - 4));
                    break;
                }
            }
            return typeID;
        }

        private SpecificType SelectedSparType() {
            SpecificType typeID = SpecificType.Truss;
            foreach (MenuItem mi in tbnSparBuoy.DropDownMenu.MenuItems) {
                if (mi.Checked) {
                    // Ten trailing characters are cut here. A 25-character caption passes its
                    // first 15 to SparBuoy.TypeID. If nothing is checked, the default is Truss.
                    typeID = SparBuoy.TypeID(mi.Text.Substring(0, mi.Text.Length - 10));
                    break;
                }
            }
            return typeID;
        }

        private SpecificType SelectedTlpType() {
            SpecificType typeID = SpecificType.Monotower;
            foreach (MenuItem mi in tbnTLP.DropDownMenu.MenuItems) {
                if (mi.Checked) {
                    // The TLP caption is used as is, with no suffix trimmed. If no item is
                    // checked, the default is Monotower.
                    typeID = TLP.TypeID(mi.Text);
                    break;
                }
            }
            return typeID;
        }

        private SpecificType SelectedOffshoreLoadingType() {
            SpecificType typeID = SpecificType.SoftYoke;
            foreach (MenuItem mi in tbnOffshoreLoading.DropDownMenu.MenuItems) {
                if (mi.Checked) {
                    // Seventeen trailing characters are removed. A 30-character caption passes its
                    // first 13 characters to OffshoreLoading.TypeID. Captions shorter than 17
                    // characters throw.
                    typeID = OffshoreLoading.TypeID(mi.Text.Substring(0, mi.Text.Length - 17));
                    break;
                }
            }
            return typeID;
        }

        private SpecificType SelectedTerminalType() {
            SpecificType typeID = SpecificType.ExportTerminal;

            foreach (MenuItem mi in btnTerminal.DropDownMenu.MenuItems) {
                if (mi.Checked) {
                    // Nine trailing characters are removed before Terminal.TypeID. A 22-character
                    // caption gives its first 13. If no item is checked, the result stays
                    // ExportTerminal.
                    typeID = Terminal.TypeID(mi.Text.Substring(0, mi.Text.Length - 9));
                    break;
                }
            }
            return typeID;
        }

        private void tbrMain_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
            // Dispatches on the button's Tag text, and each case forwards to the matching menu
            // handler with the form as sender. Tags not listed are ignored. A button with a null
            // Tag throws NullReferenceException at ToString.
            switch (e.Button.Tag.ToString()) {
                case "ProjectNewOffshore":
                    mnuFileNew_Click(this, EventArgs.Empty);
                    break;
                case "ProjectOpen":
                    mnuFileOpen_Click(this, EventArgs.Empty);
                    break;
                case "ProjectSave":
                    mnuFileSave_Click(this, EventArgs.Empty);
                    break;
                case "Print":
                    mnuFilePrint_Click(this, EventArgs.Empty);
                    break;
                case "PrintPreview":
                    mnuFilePrintPreview_Click(this, EventArgs.Empty);
                    break;
                case "ExportExcel":
                    mnuFileExportExcel_Click(this, EventArgs.Empty);
                    break;
                case "EditFieldLevel":
                    mnuEditProjectDefaults_Click(this, EventArgs.Empty);
                    break;
                case "EditProductionProfile":
                    mnuEditProductionProfile_Click(this, EventArgs.Empty);
                    break;
                case "EditConcept":
                    mnuEditConcept_Click(this, EventArgs.Empty);
                    break;
                case "ProjectNotes":
                    mnuEditProjectNotes_Click(this, EventArgs.Empty);
                    break;
                case "UnitEditor":
                    mnuToolsUnitEditor_Click(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Toggles one topsides function but keeps at least one of the five checked. The item is
        /// flipped first and the five are then tested. If all are clear, a warning is shown and the
        /// same item is flipped back.
        /// </summary>
        private void mnuTX_Function_Click(object sender, EventArgs e) {
            MenuItem selected = (MenuItem)sender;
            selected.Checked = !selected.Checked;
            if (!mnuTX_Compression.Checked && !mnuTX_Drilling.Checked &&
                !mnuTX_Production.Checked && !mnuTX_Quarters.Checked && !mnuTX_Wellhead.Checked) {
                MessageBox.Show("At least one topsides function must be selected.", System.Windows.Forms.Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                selected.Checked = !selected.Checked;
            }
        }

        private void ctxmnuJK_Click(object sender, EventArgs e) {
            MenuItem selected = (MenuItem)sender;
            // Unchecks every sibling in the parent menu before checking the clicked one, so
            // exactly one jacket subtype stays checked for SelectedJacketType to find.
            foreach (var mi in selected.Parent.MenuItems) {
                ((MenuItem)mi).Checked = false;
            }
            selected.Checked = true;
            // The tooltip mirrors the chosen caption, so hovering over the toolbar button shows
            // the current subtype.
            tbnJacket.ToolTipText = selected.Text;
        }

        /// <summary>
        /// Same single-choice behaviour as the jacket menu, applied to the GBS drop-down read by
        /// SelectedGbsType.
        /// </summary>
        private void ctxmnuGB_Click(object sender, EventArgs e) {
            MenuItem selected = (MenuItem)sender;
            foreach (var mi in selected.Parent.MenuItems) {
                ((MenuItem)mi).Checked = false;
            }
            selected.Checked = true;
            tbnGBS.ToolTipText = selected.Text;
        }

        /// <summary>
        /// Single-choice selection for the spar buoy drop-down. SelectedSparType later trims the
        /// checked caption shown in the tooltip.
        /// </summary>
        private void ctxmnuSpar_Click(object sender, EventArgs e) {
            MenuItem selected = (MenuItem)sender;
            foreach (var mi in selected.Parent.MenuItems) {
                ((MenuItem)mi).Checked = false;
            }
            selected.Checked = true;
            tbnSparBuoy.ToolTipText = selected.Text;
        }

        /// <summary>
        /// Single-choice selection for the TLP drop-down, mirrored in the TLP button tooltip.
        /// </summary>
        private void ctxmnuTLP_Click(object sender, EventArgs e) {
            MenuItem selected = (MenuItem)sender;
            foreach (var mi in selected.Parent.MenuItems) {
                ((MenuItem)mi).Checked = false;
            }
            selected.Checked = true;
            tbnTLP.ToolTipText = selected.Text;
        }

        /// <summary>
        /// Single-choice selection for the offshore loading drop-down read by
        /// SelectedOffshoreLoadingType.
        /// </summary>
        private void ctxmnuOL_Click(object sender, EventArgs e) {
            MenuItem selected = (MenuItem)sender;
            foreach (var mi in selected.Parent.MenuItems) {
                ((MenuItem)mi).Checked = false;
            }
            selected.Checked = true;
            tbnOffshoreLoading.ToolTipText = selected.Text;
        }

        /// <summary>
        /// Single-choice selection for the terminal drop-down on btnTerminal, read by
        /// SelectedTerminalType.
        /// </summary>
        private void ctxmnuTF_Click(object sender, EventArgs e) {
            MenuItem selected = (MenuItem)sender;
            foreach (var mi in selected.Parent.MenuItems) {
                ((MenuItem)mi).Checked = false;
            }
            selected.Checked = true;
            btnTerminal.ToolTipText = selected.Text;
        }

        /// <summary>
        /// Plain checkbox toggle with no constraint, unlike the topsides functions, so all of these
        /// options may be cleared.
        /// </summary>
        private void mnuLngRtfMenuOption_Click(object sender, EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            mi.Checked = !mi.Checked;
        }

        /// <summary>
        /// Independent toggle for liquefaction options. Nothing stops every option from being
        /// cleared.
        /// </summary>
        private void mnuLngLiquefactionMenuOption_Click(object sender, EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            mi.Checked = !mi.Checked;
        }

        /// <summary>
        /// Refreshes the status bar messages with the current project, which may be null. After
        /// that, for an open project, it replaces the project's message list with a newly built
        /// QMessageList.
        /// </summary>
        private void RefreshAllMessages() {
            qsbrMain.RefreshMessages(_qproject);
            if (_qproject != null)
                _qproject.MessageList = new QMessageList(_qproject);
        }

        /// <summary>
        /// Static entry point so other code can refresh messages without a form reference. It goes
        /// through _Instance, which must already be set or a NullReferenceException follows.
        /// </summary>
        public static void RefreshMessages(QFieldDevComponent qfdc) {
            _Instance.qsbrMain.RefreshMessages(qfdc);
        }

        /// <summary>
        /// Static overload for a set of networks, also routed through the single _Instance status
        /// bar.
        /// </summary>
        public static void RefreshMessages(FieldDevelopmentNetwork[] NetworkList) {
            _Instance.qsbrMain.RefreshMessages(NetworkList);
        }

        private void mnuEditOpex_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                // The dialog edits a new Opex built from the project. _qproject.Opex is replaced
                // only when the user presses OK, so Cancel leaves the stored opex untouched.
                using (frmOpex frm = new frmOpex(new Opex(_qproject))) {
                    if (frm.ShowDialog(this) == DialogResult.OK)
                        _qproject.Opex = frm.GetEdits();
                }
            }
        }

        private void mnuFileExportExcel_Click(object sender, EventArgs e) {
            // With no project open, export falls back to a batch export of project files chosen
            // from disk. Otherwise the current selection is exported.
            if (_qproject == null)
                BatchExportProjectsToExcel();
            else
                ExportSelectionToExcel();
        }

        /// <summary>
        /// Builds the list of report items, asks for a target .xls path, and writes the workbook
        /// with a retry loop for locked or failing files. Any sections that could not be exported
        /// are reported afterwards.
        /// </summary>
        private void ExportSelectionToExcel() {
            ReportItem[] selectedComponents = CreateExcelExportList();
            // The decommissioning flag only changes the suggested file name here, not the export
            // content.
            var decommissioningReport = _costSheetType == CostSheetType.DecommissioningCost;

            // A null list from CreateExcelExportList ends the export without showing any dialog.
            if (selectedComponents != null) {
                string fileName;
                var projectName = ProjectName;
                // With no component clone the name is based on the project alone. Otherwise it is
                // "project - alias", plus " decommissioning" for that sheet type. For project
                // Alpha, component Jacket 1 and a decommissioning sheet, "Alpha - Jacket 1
                // decommissioning" is passed to CreateDefaultFileName.
                if (_qfdcClone == null)
                    fileName = ExportToExcelHelper.CreateDefaultFileName(projectName, "xls");
                else {
                    var componentName = _qfdcClone.Alias;
                    if (decommissioningReport)
                        componentName += " decommissioning";
                    fileName = ExportToExcelHelper.CreateDefaultFileName(projectName + " - " + componentName, "xls");
                }

                var saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Filter = "Microsoft Excel Workbook|*.xls";
                saveFileDialog1.RestoreDirectory = true;
                saveFileDialog1.InitialDirectory = UserData.GetOtherDataFolder();
                saveFileDialog1.FileName = fileName;
                saveFileDialog1.Title = "Export to Microsoft Excel workbook";

                if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                    string reportPath = saveFileDialog1.FileName;
                    if (reportPath != string.Empty) {
                        bool finishedSaving = false;
                        bool attemptToSave = true;
                        FarPoint.Win.Spread.FpSpread fpExcelWorkbook = null;
                        string[] failedSections = null;

                        // attemptToSave is cleared at the start of every pass, so the loop ends
                        // after one pass unless a catch sets it back to true because the user
                        // chose Retry.
                        while (!finishedSaving & attemptToSave) { //Give the user a chance to retry if saving fails once
                            try {
                                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                                attemptToSave = false;

                                // The workbook is built only once. A retry reuses it together with
                                // the failedSections from that first build.
                                if (fpExcelWorkbook == null)
                                    fpExcelWorkbook = ExportToExcelHelper.CreateExcelExportWorkbook(selectedComponents, out failedSections);

                                // If no workbook was produced, finishedSaving stays false and
                                // attemptToSave stays false, so the loop exits without a message.
                                if (fpExcelWorkbook != null) {
                                    if (fpExcelWorkbook.Sheets.Count > 0) {
                                        ((Control)qsbrMain).Text = "Saving Excel workbook...";
                                        ExportToExcelHelper.SaveFarpointWorkbookAsExcel(fpExcelWorkbook, reportPath);
                                    }
                                    else {
                                        MessageBox.Show(this, "No sheets available for export.", System.Windows.Forms.Application.ProductName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                    // An empty workbook also counts as finished, so the error box
                                    // is not followed by a retry.
                                    finishedSaving = true;
                                }

                                // The chosen folder is remembered for the next export only when
                                // the pass got this far without an exception.
                                UserData.SetOtherDataFolder(Path.GetDirectoryName(reportPath));
                            }
                            catch (FarPoint.Excel.ExcelException line) {
                                // Only the already-open case offers a retry. Any other Excel error
                                // is wrapped in an ApplicationException, and because it is thrown
                                // from inside a catch clause, the ApplicationException handler of
                                // the same try does not catch it and it leaves the method.
                                if (line.Code == FarPoint.Excel.ExcelExceptionCode.AlreadyOpen)
                                    attemptToSave = MessageBox.Show($"Could not save cost sheet file {reportPath}.{Environment.NewLine}File is already open by another program. Close the file and retry.", "Export failure", MessageBoxButtons.RetryCancel, MessageBoxIcon.Information) == DialogResult.Retry;
                                else
                                    throw new ApplicationException($"Could not save cost sheet file {reportPath}.", line);
                            }
                            catch (IOException ex2) {
                                attemptToSave = MessageBox.Show($"Could not save cost sheet file {reportPath}.{Environment.NewLine}{ex2.Message}{Environment.NewLine}You may have to close the file and retry.", "Export failure", MessageBoxButtons.RetryCancel, MessageBoxIcon.Information) == DialogResult.Retry;
                            }
                            catch (ApplicationException ex) {
                                attemptToSave = MessageBox.Show($"Could not save Excel export file {reportPath}.{Environment.NewLine}{ex.Message}{Environment.NewLine}You may have to close the file, or check that you have permissions to this file, and then retry.", "Export failure", MessageBoxButtons.RetryCancel, MessageBoxIcon.Information) == DialogResult.Retry;
                            }
                            finally {
                                ((Control)qsbrMain).Text = "Ready";
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                            }
                        }

                        // Failed sections are reported after the loop, even if the user cancelled
                        // a retry, because they were recorded when the workbook was built.
                        if (failedSections != null && failedSections.Length != 0) {
                            string failureMessage = "The following sections failed to export:" + Environment.NewLine;
                            foreach (string failedSection in failedSections)
                                failureMessage = failureMessage + Environment.NewLine + "  " + failedSection;
                            MessageBox.Show(this, failureMessage, System.Windows.Forms.Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        private void BatchExportProjectsToExcel() {
            // Lets the user pick project files from the project folder, then processes only a
            // non-empty selection. A null or empty pick does nothing.
            var batchProjects = new BatchProjects(_domainManager, UserData.GetProjectFolder(),
                _cPROJECT_DEFAULT_EXTENSION, _cPROJECT_FILE_FILTER);
            var selectedProjectNames = batchProjects.Select();

            if (selectedProjectNames != null && selectedProjectNames.Count > 0)
                batchProjects.ProcessProjects(selectedProjectNames);
        }

        /// <summary>
        /// Shows the schedule with fresh calculations and commits the schedule and its project cost
        /// only on OK. An existing Schedule on the project is reused, and the domain manager is
        /// told to clone it. Otherwise a new Schedule is built and no clone bookkeeping happens.
        /// </summary>
        private void mnuEditCapex_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                Schedule newSchedule;
                bool isClone = true;

                try {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    // The as-cast gives null both when Scheduling is unset and when it holds
                    // another type. Either way a new Schedule is created.
                    newSchedule = _qproject.Scheduling as Schedule;
                    if (newSchedule == null) {
                        newSchedule = new Schedule(_qproject);
                        isClone = false;
                    }

                    // Calculate runs under the wait cursor. The finally block restores the cursor
                    // even if calculation throws, in which case the dialog is never shown.
                    newSchedule.Calculate();
                }
                finally {
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }

                if (isClone)
                    _domainManager.CloneScheduling(newSchedule);

                // The cost snapshot is taken before the dialog so that Cancel can put back the
                // costs as they were before any change made while the dialog was open.
                RalnoTo.Questor.Domain.Component.ProjectCosts.ProjectCosts clonedCosts = _qproject.ProjectCost.Clone();
                using (Form frm = new ScheduleDisplay(newSchedule)) {
                    if (frm.ShowDialog(this) == DialogResult.OK) {
                        _qproject.Scheduling = newSchedule;
                        // On OK the project cost is taken from the schedule's own project.
                        // ResetLastClone then ends the clone bookkeeping, keeping the changes.
                        _qproject.ProjectCost = newSchedule.Project.ProjectCost;

                        if (isClone)
                            _domainManager.ResetLastClone();
                    }
                    else {
                        // On Cancel the snapshot is restored and UndoScheduleClone reverses the
                        // clone made earlier.
                        _qproject.ProjectCost = clonedCosts;
                        if (isClone)
                            _domainManager.UndoScheduleClone(newSchedule);
                    }
                }
            }
        }

        private void mnuEditIProfile_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                try {
                    // A new profile is built from the project and Create is called before display.
                    // It is stored on the project only on OK. The finally block resets the cursor
                    // even if Create throws.
                    InvestmentProfile profile = new InvestmentProfile(_qproject);
                    profile.Create();

                    using (frmInvestmentProfile frm = new frmInvestmentProfile(profile)) {
                        if (frm.ShowDialog(this) == DialogResult.OK)
                            _qproject.InvestmentProfile = frm.GetEdits();
                    }
                }
                finally {
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
            }
        }

        private void mnuEditProjectNotes_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                // Notes are copied into a ProjectNotes object and written back with SaveToProject
                // only when the dialog returns OK. The title uses the "ProjectName" property of
                // the field development profile.
                ProjectNotes projectNotes = new ProjectNotes(_qproject);
                var projectName = _qproject.FieldDevProfile.Properties["ProjectName"].ToString();

                if (frmProjectNotes.Display(this, projectName, projectNotes) == DialogResult.OK)
                    projectNotes.SaveToProject(_qproject);
            }
        }

        private void mnuHelpTopics_Click(object sender, EventArgs e) {
            AppLauncher.OpenHelpFile(this);
        }

        private void mnuReleaseNotes_Click(object sender, EventArgs e) {
            // Opens the release notes PDF through its default application. The two messages cover
            // a missing file and a missing PDF viewer.
            AppLauncher.LaunchFileDefaultApplication(@"Support\Release Notes.pdf", "Unable to find Release Notes.pdf file",
                "Unable to find an application to open a Portable Document Format (PDF) file", this);
        }

        private void mnuHelpSignUp_Click(object sender, EventArgs e) {
            UserSignUp.LaunchSignUp(this);
        }

        private void EmailSupport() {
            // Opens a support email with a fixed subject, an empty body and no attachments.
            MAPI.EmailSupport(this, "support request", string.Empty, Array.Empty<string>());
        }

        private void mnuHelpEmailSupport_Click(object sender, EventArgs e) {
            EmailSupport();
        }

        private void mnuHelpEmailLicensing_Click(object sender, EventArgs e) {
            // Attaches the two licence configuration files from the licensing folder to a licence
            // support email addressed to the support address.
            var licenseFiles = new[] { GetIhsmLicenseFile("lservrc"), GetIhsmLicenseFile(@"lservrc.cfg") };

            MAPI.OpenSendMailDialog(this, "license.support@vendor.example", "license support request", string.Empty, licenseFiles);
        }

        private string GetIhsmLicenseFile(string fileName) {
            return Path.Combine(GetIhsmLicensingFilesFolder(), fileName);
        }

        /// <summary>
        /// The licensing folder is a fixed subfolder of the common application data folder,
        /// resolved through the Environmental helper rather than directly through Environment.
        /// </summary>
        private string GetIhsmLicensingFilesFolder() {
            string pathToGarralinLicenseFolder = Path.Combine(
                RalnoTo.Questor.Core.Application.Environmental.GetSpecialFolderPath(Environment.SpecialFolder.CommonApplicationData), 
                "ObreNex");
            return pathToGarralinLicenseFolder;
        }

        private void mnuReportsBuilderWizard_Click(object sender, EventArgs e) {
            // The report builder wizard is the same as print preview and shares its handler.
            mnuFilePrintPreview_Click(this, EventArgs.Empty);
        }

        private void mnuReportsMetrics_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                // When metrics are unavailable, nothing is shown. This differs from the cost
                // summary, which tells the user there is nothing to report.
                if (MetricsReportCreator.MetricsReportIsAvailable(_qproject)) {
                    ReportDocumentSection mrs = new MetricsReportSection(_qproject, true);
                    SummaryReport("QUE$TOR project metrics", mrs);
                }
            }
        }

        private void mnuReportsCostSummary_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                // The offshore summary template is used only when the project has offshore
                // components for the cost summary. Otherwise the user gets a "Nothing to report
                // on." box.
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Offshore)) {
                    ReportDocumentSection csrs = new CostSummaryReportSection(_qproject, true, CostSheet.SummaryReport.ReportTemplateType.OffshoreSummary);
                    SummaryReport("QUE$TOR cost summary", csrs);
                }
                else {
                    MessageBox.Show(this, "Nothing to report on.", System.Windows.Forms.Application.ProductName);
                }
            }
        }

        private void mnuReportsProjectSummary_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                // The project summary is built from the field development profile alone and shown
                // whenever a project is open.
                ReportDocumentSection psrs = new ProjectSummaryReportSection(_qproject.FieldDevProfile);
                SummaryReport("QUE$TOR project summary", psrs);
            }
        }

        private void mnuReportsOpexSummary_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                var opex = new Opex(_qproject);
                OpexReportDocumentSection ors = null;

                // The first available segment wins: Summary, then Offshore, then Onshore. If none
                // is included, ors stays null and no report or message appears.
                if (opex.IncludesSummary)
                    ors = new OpexReportDocumentSection(opex, OpexSegmentType.Summary, OpexReportSectionType.Opex);
                else if (opex.IncludesOffshore)
                    ors = new OpexReportDocumentSection(opex, OpexSegmentType.Offshore, OpexReportSectionType.Opex);
                else if (opex.IncludesOnshore)
                    ors = new OpexReportDocumentSection(opex, OpexSegmentType.Onshore, OpexReportSectionType.Opex);

                if (ors != null)
                    SummaryReport("QUE$TOR combined OPEX summary", ors);
            }
        }

        private void mnuReportsSchedulingSummary_Click(object sender, EventArgs e) {
        }

        private void mnuReportsIProfile_Click(object sender, EventArgs e) {
            if (_qproject == null)
                return;

            // The wait cursor covers building the profile. The early return for zero sections
            // still passes through the finally block, so the cursor is always reset.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try {
                InvestmentProfile ip = new InvestmentProfile(_qproject);
                if (ip.SectionCount == 0) {
                    MessageBox.Show(this, "Nothing to report on.", System.Windows.Forms.Application.ProductName);
                    return;
                }

                ReportDocumentSection iprds = new InvestmentProfileReportSection(ip);
                SummaryReport("QUE$TOR investment and production profiles", iprds);
            }
            finally {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void mnuReportsEquipmentList_Click(object sender, EventArgs e) {
            if (_qproject != null) {
                // Collects one report section for each project component that implements
                // IEquipmentList, in component order. The cast to QProject throws if _qproject
                // holds another implementation.
                ArrayList ary = new ArrayList();

                //Get a list of all components that use IEquipmentList
                foreach (QFieldDevComponent qfdc in ((QProject)_qproject).Components) {
                    IEquipmentList equipmentSource = qfdc as IEquipmentList;

                    if (equipmentSource != null)
                        ary.Add(new EquipmentListReportSection(equipmentSource));
                }

                // ToArray with a type argument gives a typed EquipmentListReportSection array from
                // the untyped ArrayList. When no component qualifies, an empty array is still
                // passed to SummaryReport.
                EquipmentListReportSection[] sectionArray =
                    (EquipmentListReportSection[])ary.ToArray(typeof(EquipmentListReportSection));

                SummaryReport("Equipment list", sectionArray);
            }
        }

        private void tbrSchematicOffshore_Resize(object sender, EventArgs e) {
            // Each of the four component toolbars sends its resize to the same
            // ResizeComponentToolbar routine.
            ResizeComponentToolbar();
        }

        [SuppressMessage("Usage", "CA2000:Dispose objects before losing scope")]
        private void btnAddOffshore_Click(object sender, EventArgs e) {
            // Toolbar setup and offshore decommissioning defaults run only when the properties
            // dialog reports that offshore was added to the project.
            if (frmProjectProperties.AddOffshoreToProject(this, _domainManager)) {
                SetupOffshoreToolbar();
                _qproject.DecommissioningDefaultsOffshore.SetDefaults(LicenceType.DecomOffshore);
            }
        }

        private void btnAddOnshore_Click(object sender, EventArgs e) {
            // Adding onshore also resets the LNG regas decommissioning defaults, not just the
            // onshore ones.
            if (frmProjectProperties.AddOnshoreToProject(this, _domainManager)) {
                SetupOnshoreToolbar();
                _qproject.DecommissioningDefaultsOnshore.SetDefaults(LicenceType.DecomOnshore);
                _qproject.DecommissioningDefaultsLngRegas.SetDefaults(LicenceType.DecomLngRegas);
            }
        }

        private void btnAddLNGRegasOnshore_Click(object sender, EventArgs e) {
            // Adding LNG regas resets both the onshore and the regas decommissioning defaults.
            if (frmProjectProperties.AddLngRegasOnshoreToProject(this, _domainManager)) {
                SetupLNGRegasOnshoreToolbar();
                _qproject.DecommissioningDefaultsOnshore.SetDefaults(LicenceType.DecomOnshore);
                _qproject.DecommissioningDefaultsLngRegas.SetDefaults(LicenceType.DecomLngRegas);
            }
        }

        private void btnAddLngLiquefactionOnshore_Click(object sender, EventArgs e) {
            // Adding LNG liquefaction resets the onshore and the liquefaction decommissioning
            // defaults.
            if (frmProjectProperties.AddLngLiquefactionOnshoreToProject(this, _domainManager)) {
                SetupLngLiquefactionOnshoreToolbar();
                _qproject.DecommissioningDefaultsOnshore.SetDefaults(LicenceType.DecomOnshore);
                _qproject.DecommissioningDefaultsLngLiquefaction.SetDefaults(LicenceType.DecomLngLiquefaction);
            }
        }

        private void tabComponents_SelectedIndexChanged(object sender, EventArgs e) {
            // Tab indexes 0 to 3 map to the offshore, onshore, LNG regas and LNG liquefaction
            // toolbars. Any other index only triggers the resize.
            if (tabComponents.SelectedIndex == 0)
                SetupOffshoreToolbar();
            else if (tabComponents.SelectedIndex == 1)
                SetupOnshoreToolbar();
            else if (tabComponents.SelectedIndex == 2)
                SetupLNGRegasOnshoreToolbar();
            else if (tabComponents.SelectedIndex == 3)
                SetupLngLiquefactionOnshoreToolbar();

            ResizeComponentToolbar();
        }

        private void tbrSchematicOnshore_Resize(object sender, EventArgs e) {
            ResizeComponentToolbar();
        }

        private void tbrSchematicLNGRegasOnshore_Resize(object sender, EventArgs e) {
            ResizeComponentToolbar();
        }

        private void tbrSchematicLngLiquefactionOnshore_Resize(object sender, EventArgs e) {
            ResizeComponentToolbar();
        }

        /// <summary>
        /// Retrying a licence request re-runs the setup of the matching toolbar.
        /// </summary>
        private void btnRetryOffshoreLicenceRequest_Click(object sender, EventArgs e) {
            SetupOffshoreToolbar();
        }

        private void btnRetryOnshoreLicenceRequest_Click(object sender, EventArgs e) {
            SetupOnshoreToolbar();
        }

        private void btnRetryLNGRegasOnshoreLicenceRequest_Click(object sender, EventArgs e) {
            SetupLNGRegasOnshoreToolbar();
        }

        private void btnRetryLngLiquefactionOnshoreLicenceRequest_Click(object sender, EventArgs e) {
            SetupLngLiquefactionOnshoreToolbar();
        }

        #region Licence Management Events

        /// <summary>
        /// These licence engine events drive the status bar text: a start message, then a message
        /// naming the licence type being checked, then back to "Ready".
        /// </summary>
        private void Engine_LicenceRequestStart(object sender, QLicenceEventArgs e) {
            ((Control)qsbrMain).Text = "Starting license request...";
        }

        private void Engine_LicenceRequestInProgress(object sender, QLicenceEventArgs e) {
            ((Control)qsbrMain).Text = "Checking for '" + e.LicenceType + "' license...";
        }

        private void Engine_LicenceRequestEnd(object sender, QLicenceEventArgs e) {
            ((Control)qsbrMain).Text = "Ready";
        }

        #endregion

        private void schMain_DoubleClick(object sender, EventArgs e) {
        }

        /// <summary>
        /// Before the Edit menu opens, each check mark is set from whether the project holds opex,
        /// GHG emissions, a schedule or an investment profile. The GHG item is shown only when its
        /// report is available. With no project, all four marks are cleared and visibility is left
        /// as it was.
        /// </summary>
        private void mnuEdit_DropDownOpening(object sender, EventArgs e) {
            if (_qproject != null) {
                mnuEditOpex.Checked = !_qproject.Opex.IsEmpty;
                mnuEditGhgEmissions.Checked = !_qproject.GhgEmissions.IsEmpty;
                mnuEditScheduling.Checked = _qproject.Scheduling != null;
                mnuEditIProfile.Checked = !_qproject.InvestmentProfile.IsEmpty;

                mnuEditGhgEmissions.Visible = GhgEmissions.IsReportAvailable(_qproject);
            }
            else {
                mnuEditOpex.Checked = false;
                mnuEditGhgEmissions.Checked = false;
                mnuEditScheduling.Checked = false;
                mnuEditIProfile.Checked = false;
            }
        }

        /// <summary>
        /// Flips the manifold option and forces it back on if CheckPFValidity rejects the new set.
        /// The same pattern is used for processing and compression below.
        /// </summary>
        private void mnuPF_Manifold_Click(object sender, EventArgs e) {
            mnuPF_Manifold.Checked = !mnuPF_Manifold.Checked;
            if (!CheckPFValidity())
                mnuPF_Manifold.Checked = true;
        }

        private void mnuPF_Processing_Click(object sender, EventArgs e) {
            // When validation fails the option is set to checked, not merely flipped back.
            mnuPF_Processing.Checked = !mnuPF_Processing.Checked;
            if (!CheckPFValidity())
                mnuPF_Processing.Checked = true;
        }

        private void mnuPF_Compression_Click(object sender, EventArgs e) {
            // Same toggle-then-validate rule as the other process functions, restoring compression
            // to checked when the resulting combination is invalid.
            mnuPF_Compression.Checked = !mnuPF_Compression.Checked;
            if (!CheckPFValidity())
                mnuPF_Compression.Checked = true;
        }
    }
}
