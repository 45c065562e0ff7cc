/*
 * Handles the ribbon commands of the schematic form: scheduling, investment and production, costs,
 * contingency, decommissioning options, reports, debug helpers, external tools, licence borrowing
 * and help. Most handlers check that a project is loaded in `_qproject` and then open a dialog or
 * build a report section that is passed to `SummaryReport` with a title. Edits are written back to
 * `_qproject` only when the dialog returns OK; otherwise the project is left as it was or
 * restored. Two `GetItemData` handlers refresh the decommissioning and cost-summary sub-menus
 * before they are shown. Each sub-menu button is shown only when
 * `CostSummaryReportContainsComponents` reports content for its type, and the parent menu is
 * disabled when no button is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraBars;

using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.CoreUI.UserNotes;

using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Economics;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Scheduling;
using RalnoTo.Questor.Licensing;
using RalnoTo.Questor.Presentation.CostSheet.SummaryReport;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Presentation
{
    internal partial class frmSchematic : QuestorForm
    {
        #region Scheduling

        /// <summary>
        /// Opens the schedule editor on a `Schedule` and commits or rolls back its outcome.
        /// `wasCloned` starts true and stays true only when the project already holds a `Schedule`
        /// in `Scheduling`. In that case the existing object is reused and goes through the
        /// `_domainManager` clone calls. A new `Schedule` built from the project skips all three
        /// clone calls: `CloneScheduling`, `ResetLastClone` and `UndoScheduleClone`.
        /// </summary>
        private void rbnProjectScheduling_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                Schedule schedule;
                var wasCloned = true;
                try
                {
                    // The wait cursor covers only the lookup and `Calculate`. The `finally` puts
                    // the default cursor back before the modal dialog opens.
                    Cursor.Current = Cursors.WaitCursor;

                    // Reuse the last clone if still available
                    schedule = _qproject.Scheduling as Schedule;
                    // The `as` cast gives null both when nothing is stored and when `Scheduling`
                    // holds some other type, so either case starts a fresh schedule.
                    if (schedule == null)
                    {
                        schedule = new Schedule(_qproject);
                        wasCloned = false;
                    }

                    // The schedule is recalculated every time, including when a stored schedule is
                    // reused, so the dialog opens on current results.
                    schedule.Calculate();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

                // While we are editing the scheduling, we work on a clone
                if (wasCloned)
                {
                    // Runs only for a reused schedule. `UndoScheduleClone` on cancel and
                    // `ResetLastClone` on OK below are the two ways this step is closed off.
                    _domainManager.CloneScheduling(schedule);
                }

                // Save real or original project cost that will be restored
                // if operation was cancelled
                var clonedProjectCost = _qproject.ProjectCost.Clone();

                // On OK the schedule becomes the project's scheduling and its project cost
                // replaces the project's own. On any other result the cost snapshot taken just
                // above is put back, so a cancelled edit leaves the project cost as it was before
                // the dialog opened.
                using (var scheduleDisplay = new ScheduleDisplay(schedule))
                {
                    if (DialogResult.OK == scheduleDisplay.ShowDialog(this))
                    {
                        // This assignment stores the schedule, so the next click finds it through
                        // the `as Schedule` cast and takes the reuse path.
                        _qproject.Scheduling = schedule;

                        // The result of the schedule is a new project cost - pick that up:
                        _qproject.ProjectCost = schedule.Project.ProjectCost;

                        // Reset our lastclone
                        if (wasCloned)
                        {
                            // Runs only for a reused schedule, mirroring the `CloneScheduling`
                            // call made before the dialog.
                            _domainManager.ResetLastClone();
                        }
                    }
                    else
                    {
                        // Restore project cost and clear lastclone
                        _qproject.ProjectCost = clonedProjectCost;
                        if (wasCloned)
                        {
                            // Rolls back the clone step for a reused schedule. A schedule created
                            // on this click had no clone step, so it has nothing to undo.
                            _domainManager.UndoScheduleClone(schedule);
                        }
                    }
                }
            }
        }

        #endregion Scheduling

        #region Project Investment and production

        /// <summary>
        /// Builds a fresh investment profile from the project on every click and shows it for
        /// editing. The project's `InvestmentProfile` is replaced only by `GetEdits()` after OK; a
        /// cancelled dialog leaves it untouched.
        /// </summary>
        private void rbnProjectInvestmentproduction_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                // The wait cursor is set before the profile is built and stays set until the
                // dialog closes, because the `finally` runs only after `ShowDialog` returns.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Always calculate a new investment profile object for the current project
                    var profile = new InvestmentProfile(_qproject);

                    // `Create` runs before the form is constructed, so the dialog receives a
                    // profile whose contents are already built.
                    profile.Create();

                    using (var frm = new frmInvestmentProfile(profile))
                    {
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            // Re-attach the edited profile to the project
                            _qproject.InvestmentProfile = frm.GetEdits();
                        }
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        #endregion

        #region Project costs

        /// <summary>
        /// The dialog result is ignored. Messages and the total are refreshed after every close,
        /// whether the user accepted or cancelled.
        /// </summary>
        private void rbnProjectCosts_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var frm = new frmProjectCost(_qproject))
            {
                frm.ShowDialog(this);
            }

            RefreshAllMessages();
            UpdateTotal();
        }

        #endregion Project costs

        #region Contingency options

        /// <summary>
        /// The contingency dialog works on the project's `Contingency` object. Only an OK result
        /// triggers a full recalculation and a refresh of the messages and the running total.
        /// </summary>
        private void rbnContingencyOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var frmContingency = new frmContingency(_qproject.Contingency))
            {
                if (frmContingency.ShowDialog(this) == DialogResult.OK)
                {
                    // `CalculateAll` runs before the refreshes so that the messages and the total
                    // reflect the new contingency settings.
                    _qproject.CalculateAll();
                    RefreshAllMessages();
                    UpdateTotal();
                }
            }
        }                      

        #endregion Contingency options

        #region Decom ghost variables

        /// <summary>
        /// Shows the ghost options form through its own `ShowForm` method. This handler does not
        /// depend on a loaded project.
        /// </summary>
        private void rbnGhostOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            var frm = new frmGhostOptions();
            frm.ShowForm();
        }

        #endregion Decom ghost variables

        #region Decommissioning options

        /// <summary>
        /// Each of the four decommissioning handlers below returns when no project is loaded.
        /// Otherwise it creates a `frmDecomOptions` for the project and calls the `Show…` method
        /// for its own facility type.
        /// </summary>
        private void rbnDecommLngLiquefaction_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject == null)
            {
                return;
            }
            var frm = new frmDecomOptions(_qproject);
            frm.ShowLngLiquefaction(this);
        }

        private void rbnDecommLngRegas_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject == null)
            {
                return;
            }
            var frm = new frmDecomOptions(_qproject);
            frm.ShowLngRegas(this);
        }

        private void rbnDecommOnshore_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject == null)
            {
                return;
            }
            var frm = new frmDecomOptions(_qproject);
            frm.ShowOnshore(this);
        }

        private void rbnDecommOffshore_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject == null)
            {
                return;
            }
            var frm = new frmDecomOptions(_qproject);
            frm.ShowOffshore(this);
        }

        /// <summary>
        /// Raised when the decommissioning options menu needs its item data. It refreshes which
        /// sub-items are visible just before the menu is displayed.
        /// </summary>
        private void rbnDecommOptions_GetItemData(object sender, EventArgs e)
        {
            UpdateDecommOptions();
        }

        /// <summary>
        /// Shows one sub-item for each cost summary type that has components and disables the
        /// parent menu when none qualify. For example, a project with only offshore and onshore
        /// components gets two visible buttons, a count of 2 and an enabled menu; a project with no
        /// components gets a count of 0 and a disabled menu. With no project loaded the method
        /// returns early, and the items keep whatever state they had last.
        /// </summary>
        private void UpdateDecommOptions()
        {
            if (_qproject == null)
            {
                return;
            }
            (CostSummaryReportType, BarButtonItem)[] menuOptions =
                {
                    (CostSummaryReportType.Offshore, rbnDecommOffshore),
                    (CostSummaryReportType.Onshore, rbnDecommOnshore),
                    (CostSummaryReportType.LngRegas, rbnDecommLngRegas),
                    (CostSummaryReportType.LngLiquefaction, rbnDecommLngLiquefaction)
                };

            // Counts the visible buttons so that the parent is enabled only when at least one of
            // the four types has components.
            var count = 0;
            foreach ((CostSummaryReportType type, BarButtonItem menuItem) in menuOptions)
            {
                var containsComponents = _qproject.CostSummaryReportContainsComponents(type);
                menuItem.Visibility = containsComponents ? BarItemVisibility.Always : BarItemVisibility.Never;
                if (containsComponents)
                {
                    count++;
                }
            }
            rbnDecommOptions.Enabled = count > 0;
        }
        #endregion Decommissioning options
                
        #region Debug: Project browser

        /// <summary>
        /// Opens the project browser modelessly. With `Owner` set, the browser stays in front of
        /// this form and is closed together with it.
        /// </summary>
        private void rbnDebugProjectBrowser_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                var projectBrowser = new frmProjectBrowser(_qproject) {Owner = this};
                projectBrowser.Show();
            }
        }

        #endregion Debug: Project browser

        #region Debug: Ribbon selection

        private void rbnDebugRibbonSelection_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The disposed check avoids touching the ribbon control after it has been torn down.
            // The visibility is toggled, so each click flips it.
            if (frmSchematicRibbonControl != null && !frmSchematicRibbonControl.IsDisposed)
            {
                frmSchematicRibbonControl.Visible = !frmSchematicRibbonControl.Visible;
            }
        }

        #endregion Debug: Ribbon selection

        #region Debug: User settings

        private void rbnDebugUserSettings_ItemClick(object sender, ItemClickEventArgs e)
        {            
            // Combines the user settings folder with the settings file name and opens the result
            // in Notepad. The file is not checked for existence here.
            var folderPath = QSettings.GetUserSettingsFolder();
            var fileName = UserData.QuestorSettingsFilename;

            AppLauncher.LaunchNotepad(Path.Combine(folderPath, fileName), this);
        }

        #endregion Debug: User settings

        #region Debug: NET Framework Test

        private void rbnDebugNetFrameworkTest_ItemClick(object sender, ItemClickEventArgs e)
        {
            LaunchNetFrameworkTest();
        }

        #endregion

        #region Debug: Crash

        /// <summary>
        /// Throws an `ApplicationException` whose `InnerException` is a second
        /// `ApplicationException`. The outer exception leaves the click handler on purpose, so the
        /// application's handling of unhandled, nested exceptions can be exercised.
        /// </summary>
        private void rbnDebugCrashNow_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                throw new ApplicationException("Test inner exception");
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Test exception", ex);
            }
        }

        #endregion Debug: Crash

        #region Debug: Menu selection

        private void rbnDebugMenuSelection_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Acts only while both the classic menu and the toolbar exist and are undisposed. Each
            // one is negated separately, so they keep their relative visibility.
            if (mainMenu1 != null && !mainMenu1.IsDisposed && tbrMain != null && !tbrMain.IsDisposed)
            {
                mainMenu1.Visible = !mainMenu1.Visible;
                tbrMain.Visible = !tbrMain.Visible;
            }
        }

        #endregion Debug: Menu selection

        #region Reports: Print

        private void rbnReportPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reuses the File menu's print preview handler, so the ribbon and the menu share one
            // printing path.
            mnuFilePrintPreview_Click(this, EventArgs.Empty);
        }

        #endregion Reports: Print

        #region Text file export and Excel export presented as one option to the user

        private void rbnReportExcelexport_ItemClick(object sender, ItemClickEventArgs e)
        {            
            // To maintain the previous functionality, the batch project export is only available when no project is loaded
            if (_qproject == null)
            {
                BatchExportProjectsToExcel();
            }
            else
            {
                // With a project loaded, the export works on the current selection instead of a
                // batch of projects.
                ExportSelectionToExcel();
            }
        }

        #endregion Text file export and Excel export presented as one option to the user

        #region Reports: Project notes

        private void rbnReportProjectnotes_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                var notes = new ProjectNotes(_qproject);
                // The display name is read from the field development profile's `ProjectName`
                // property through `ToString()`.
                string projectName = _qproject.FieldDevProfile.Properties["ProjectName"].ToString();

                // Display project notes window
                if (frmProjectNotes.Display(this, projectName, notes) == DialogResult.OK)
                {
                    // Notes are written back only when the notes window returns OK; on cancel the
                    // `ProjectNotes` copy is discarded.
                    notes.SaveToProject(_qproject);
                }
            }
        }

        #endregion Reports: Project notes

        #region Reports: Locked values

        private void rbnReportlockedvalues_ItemClick(object sender, ItemClickEventArgs e)
        {
            // This handler has no null check on `_qproject`; the project is passed as it is to the
            // report form. The wait cursor lasts through construction and the modal dialog.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                using (var frmLockedValues = new frmLockedValuesReport(_qproject))
                {
                    frmLockedValues.ShowDialog(this);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion Reports: Locked values

        #region Reports: Summary reports - separate menu options

        /// <summary>
        /// The section is declared as the base `ReportDocumentSection` type, the type
        /// `SummaryReport` is given, so CA1859 is suppressed around the declaration.
        /// </summary>
        private void rbnReportProjectsummary_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                ReportDocumentSection section = new ProjectSummaryReportSection(_qproject.FieldDevProfile);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                SummaryReport("QUE$TOR project summary", section);
            }
        }

        private void rbnReportProjectmetrics_ItemClick(object sender, ItemClickEventArgs e)
        {
            // When metrics are not available, the click does nothing and shows no message, unlike
            // the cost summary handlers.
            if (_qproject != null && MetricsReportCreator.MetricsReportIsAvailable(_qproject))
            {
                // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                ReportDocumentSection section = new MetricsReportSection(_qproject, true);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                SummaryReport("QUE$TOR project metrics", section);
            }
        }

        /// <summary>
        /// Picks one OPEX segment for the overview in a fixed order of preference: the summary,
        /// then offshore, then onshore. For example, an OPEX that includes offshore and onshore but
        /// no summary gets the offshore overview. When none is included, `section` stays null and
        /// nothing is shown, with no message.
        /// </summary>
        private void rbnReportOPEXsummary_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                // The `Opex` object is built from the project on every click, so the `Includes…`
                // flags reflect the project's current state.
                var opex = new Opex(_qproject);

                OpexReportDocumentSection section = null;
                if (opex.IncludesSummary)
                {
                    section = new OpexReportDocumentSection(opex, OpexSegmentType.Summary, OpexReportSectionType.Overview);
                }
                else if (opex.IncludesOffshore)
                {
                    section = new OpexReportDocumentSection(opex, OpexSegmentType.Offshore, OpexReportSectionType.Overview);
                }
                else if (opex.IncludesOnshore)
                {
                    section = new OpexReportDocumentSection(opex, OpexSegmentType.Onshore, OpexReportSectionType.Overview);
                }

                if (section != null)
                {
                    SummaryReport("QUE$TOR combined OPEX summary", section);
                }
            }
        }

        /// <summary>
        /// Reports the investment and production profiles. A profile with no sections gets a
        /// "Nothing to report on." message instead of an empty report.
        /// </summary>
        private void rbnReportIPPsummary_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject == null)
            {
                return;
            }

            // The wait cursor is set before the profile is built, because constructing
            // `InvestmentProfile` is part of the work it covers.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                var profile = new InvestmentProfile(_qproject);

                if (profile.SectionCount == 0)
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                    // This early return is inside the `try`, so the `finally` still restores the
                    // default cursor.
                    return;
                }
                // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                ReportDocumentSection section = new InvestmentProfileReportSection(profile);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                SummaryReport("QUE$TOR investment and production profiles", section);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion Reports: Summary reports - separate menu options

        #region Reports: Cost summary

        /// <summary>
        /// Each cost summary handler below checks again that its report type has components, even
        /// though the menu already hides buttons for empty types. When there are none, it shows
        /// "Nothing to report on." The `true` argument and the `ReportTemplateType` select the
        /// template; the decommissioning variants use the `…DecommissioningSummary` templates.
        /// </summary>
        private void rbnLNGLiquifyDecomm_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngLiquefaction))
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngLiquefactionDecommissioningSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR LNG Liquefaction cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        private void rbnLNGregasDecomm_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngRegas))
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngRegasDecommissioningSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR LNG Regasification cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        private void rbnReportOnshoreDecomm_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Onshore))
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.OnshoreDecommissioningSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR onshore decommissioning cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        private void rbnReportsOffshoreDecomm_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Offshore))
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.OffshoreDecommissioningSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR offshore decommissioning cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        #endregion Reports: Cost summary

        #region Reports: Copy schematic

        /// <summary>
        /// Copies the schematic view to the clipboard with the wait cursor showing. This handler
        /// does not need a loaded project.
        /// </summary>
        private void rbnReportCopyschematic_ItemClick(object sender, ItemClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            schMain.CopyToClipboard();
            Cursor.Current = Cursors.Default;
        }

        #endregion Reports: Copy schematic

        #region Reports: Individual cost summary

        /// <summary>
        /// The individual cost summaries all use the same title, "QUE$TOR cost summary". Only the
        /// `ReportTemplateType` distinguishes them: offshore, onshore, LNG regas onshore, LNG
        /// liquefaction onshore or overall.
        /// </summary>
        private void rbnReportsOffshorecost_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Offshore))
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.OffshoreSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        private void rbnReportsOnshorecost_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.Onshore))
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.OnshoreSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        private void rbnReportsLNGRegascost_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngRegas))
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngRegasOnshoreSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// The combined report is gated by `CostSummaryCombinedRequired` rather than by a per-type
        /// component check. This matches the rule used to show or hide its menu button.
        /// </summary>
        private void rbnReportsCombinecost_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryCombinedRequired())
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.OverallSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        private void rbnReportsLNGLiquefactioncost_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryReportContainsComponents(CostSummaryReportType.LngLiquefaction))
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.LngLiquefactionOnshoreSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        /// <summary>
        /// Tests a ribbon item against the debug page's buttons by reference. An item that is not
        /// one of the listed buttons gives false.
        /// </summary>
        private bool IsDebugPageItem(BarItem item)
        {
            return item == rbnDebugProjectBrowser ||
                   item == rbnDebugCrashNow ||
                   item == rbnDebugRibbonSelection ||
                   item == rbnDebugMenuSelection ||
                   item == rbnDebugUserSettings ||
                   item == rbnDebugExporttoExcel ||
                   item == rbnDebugNetFrameworkTest;
        }

        /// <summary>
        /// Both `GetItemData` handlers refresh their sub-menus each time the ribbon asks for item
        /// data, so the visible items follow the currently loaded project.
        /// </summary>
        private void rbnReportDecommsummary_GetItemData(object sender, EventArgs e)
        {
            UpdateReportDecommOptions();
        }

        private void rbnReportCostsummary_GetItemData(object sender, EventArgs e)
        {
            UpdateReportCostOptions();
        }

        /// <summary>
        /// Shows the combined decommissioning button only when `CostSummaryCombinedRequired` is
        /// true, and shows each per-type button only when that type has components. The parent is
        /// enabled by the per-type count alone, so the combined button does not change it. For
        /// example, one type with components gives a count of 1 and an enabled parent. With no
        /// project loaded the method returns early, and the items keep their previous state.
        /// </summary>
        private void UpdateReportDecommOptions()
        {
            if (_qproject == null)
            {
                return;
            }

            var showCombined = _qproject.CostSummaryCombinedRequired();
            rbnCombinedDecomm.Visibility = showCombined ? BarItemVisibility.Always : BarItemVisibility.Never;

            (CostSummaryReportType, BarButtonItem)[] menuOptions =
            {
                (CostSummaryReportType.Offshore, rbnReportsOffshoreDecomm),
                (CostSummaryReportType.Onshore, rbnReportOnshoreDecomm),
                (CostSummaryReportType.LngRegas, rbnLNGregasDecomm),
                (CostSummaryReportType.LngLiquefaction, rbnLNGLiquifyDecomm)
            };
            var count = 0;
            foreach ((CostSummaryReportType type, BarButtonItem menuItem) in menuOptions)
            {
                var containsComponents = _qproject.CostSummaryReportContainsComponents(type);
                menuItem.Visibility = containsComponents ? BarItemVisibility.Always : BarItemVisibility.Never;
                if (containsComponents)
                {
                    count++;
                }
            }
            rbnReportDecommsummary.Enabled = count > 0;
        }

        /// <summary>
        /// Mirrors `UpdateReportDecommOptions` for the cost summary menu. The combined button
        /// follows `CostSummaryCombinedRequired`, each per-type button follows its component check,
        /// and `rbnReportCostsummary` is enabled when at least one per-type button is visible.
        /// </summary>
        private void UpdateReportCostOptions()
        {
            if (_qproject == null)
            {
                return;
            }

            var showCombined = _qproject.CostSummaryCombinedRequired();
            rbnReportsCombinecost.Visibility = showCombined ? BarItemVisibility.Always : BarItemVisibility.Never;

            (CostSummaryReportType, BarButtonItem)[] menuOptions =
                {
                    (CostSummaryReportType.Offshore, rbnReportsOffshorecost),
                    (CostSummaryReportType.Onshore, rbnReportsOnshorecost),
                    (CostSummaryReportType.LngRegas, rbnReportsLNGRegascost),
                    (CostSummaryReportType.LngLiquefaction, rbnReportsLNGLiquefactioncost)
                };
            var count = 0;
            foreach ((CostSummaryReportType type, BarButtonItem menuItem) in menuOptions)
            {
                var containsComponents = _qproject.CostSummaryReportContainsComponents(type);
                menuItem.Visibility = containsComponents ? BarItemVisibility.Always : BarItemVisibility.Never;
                if (containsComponents)
                {
                    count++;
                }
            }
            rbnReportCostsummary.Enabled = count > 0;
        }

        /// <summary>
        /// The decommissioning counterpart of the combined cost report. It uses the
        /// `OverallDecommissioningSummary` template and the same `CostSummaryCombinedRequired` gate
        /// that controls the button's visibility.
        /// </summary>
        private void rbnCombinedDecomm_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_qproject != null)
            {
                if (_qproject.CostSummaryCombinedRequired())
                {
                    // Microsoft said: "This call is valid only when the instructions are linear and do not involve branching to different blocks of instructions." We don't. 
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
                    ReportDocumentSection section = new CostSummaryReportSection(_qproject, true, ReportTemplateType.OverallDecommissioningSummary);
#pragma warning restore CA1859 // Use concrete types when possible for improved performance
                    SummaryReport("QUE$TOR combined decommissioning cost summary", section);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to report on.", Application.ProductName);
                }
            }
        }

        #endregion Reports: Individual cost summary

        #region Tools

        /// <summary>
        /// Each tool handler first checks that the tool's executable is present in the
        /// application's folder. When it is missing, the handler shows a "cannot be launched"
        /// message instead of calling the launcher.
        /// </summary>
        private void rbnToolsDatabaseeditor_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (FileExistsInExeFolder(_EXE_DATABASE_EDITOR))
            {
                LaunchDatabaseEditor();
            }
            else
            {
                MessageBox.Show(this, "Database editor cannot be launched", Application.ProductName);
            }
        }

        private void rbnToolsEditor_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (FileExistsInExeFolder(_EXE_PROJECT_EDITOR))
            {
                LaunchProjectEditor();
            }
            else
            {
                MessageBox.Show(this, "Project editor cannot be launched", Application.ProductName);
            }
        }

        private void rbnToolsProjectviewer_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (FileExistsInExeFolder(_EXE_PROJECT_VIEWER))
            {
                LaunchProjectViewer();
            }
            else
            {
                MessageBox.Show(this, "Project viewer cannot be launched", Application.ProductName);
            }
        }

        private void rbnToolsUniteditor_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (FileExistsInExeFolder(_EXE_UNIT_EDITOR))
            {
                LaunchUnitEditor();
            }
            else
            {
                MessageBox.Show(this, "Unit editor cannot be launched", Application.ProductName);
            }
        }

        /// <summary>
        /// Builds one `Feature` entry for each possible feature and hands the whole list to the
        /// borrowing dialog. `Type`, `DisplayName`, `Name` and `Version` are copied into a new
        /// object for every feature. `LicenceHeld` and `Expiry` are filled in only for licences the
        /// engine reports as already held; entries for other features keep the defaults of a new
        /// `Feature`.
        /// </summary>
        private void rbnToolsLicenseborrowing_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Build a list of all features, marking those whose licences are currently held
            var mgr = LicenceEngine.Engine;

            var features = new List<Feature>();

            foreach (var feature in UtilOblatraCommon.GetAllPossibleFeatures())
            {
                var f = new Feature
                    {
                        Type = feature.Type,
                        DisplayName = feature.DisplayName,                        
                        Name = feature.Name,
                        Version = feature.Version
                    };
                // The expiry is fetched only for held licences, so `GetExpiryInfo` is called only
                // for feature types that `LicenceAlreadyHeld` accepted.
                if (mgr.LicenceAlreadyHeld(feature.Type))
                {
                    f.LicenceHeld = true;
                    f.Expiry = mgr.GetExpiryInfo(feature.Type);
                }
                features.Add(f);
            }

            // The dialog receives every possible feature, held or not, so it can offer borrowing
            // for any of them.
            LicenceManager.BorrowManagement(this, features);
        }

        #endregion Tools

        #region Help

        /// <summary>
        /// Opens the application's help file with this form as the owner.
        /// </summary>
        private void rbnHelptopics_ItemClick(object sender, ItemClickEventArgs e)
        {
            AppLauncher.OpenHelpFile(this);
        }

        #endregion Help
    }
}
