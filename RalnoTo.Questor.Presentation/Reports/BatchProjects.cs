using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Exports project files to Excel without opening them in the window: each project chosen,
    /// as it was saved, to a workbook of every section it can export, beside its file under the
    /// same name.
    /// </summary>
    public class BatchProjects
    {
        private readonly DomainManager _domainManager;
        private readonly string _folder;
        private readonly string _extension;
        private readonly string _filter;

        /// <param name="folder">The folder the user chooses the projects in first.</param>
        /// <param name="extension">The extension of project files, without the dot.</param>
        /// <param name="filter">The file filter of project files.</param>
        public BatchProjects(DomainManager domainManager, string folder, string extension, string filter)
        {
            _domainManager = domainManager;
            _folder = folder;
            _extension = extension;
            _filter = filter;
        }

        /// <summary>
        /// Lets the user choose a project file, or every project file of a folder; null when
        /// the user cancels.
        /// </summary>
        public List<string> Select()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Export projects to Excel: choose a project, or every project of a folder (Ctrl+A)";
                dialog.InitialDirectory = _folder;
                dialog.Filter = _filter;
                dialog.DefaultExt = _extension;
                dialog.Multiselect = true;
                dialog.RestoreDirectory = true;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames.ToList() : null;
            }
        }

        /// <summary>
        /// Exports each project to a workbook beside it, named as it is with the extension .xls.
        /// A project that cannot be read or saved, or a section that cannot be made, does not
        /// stop the others; what failed is told at the end.
        /// </summary>
        public void ProcessProjects(IList<string> projectFiles)
        {
            List<string> failures = new List<string>();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                foreach (string projectFile in projectFiles)
                {
                    try
                    {
                        string failed = ExportProject(projectFile);
                        if (failed != null)
                        {
                            failures.Add(failed);
                        }
                    }
                    catch (Exception e) when (e is ApplicationException || e is IOException || e is UnauthorizedAccessException || e is FarPoint.Excel.ExcelException)
                    {
                        failures.Add(Path.GetFileName(projectFile) + ": " + e.Message);
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (failures.Count > 0)
            {
                MessageBox.Show("The following could not be exported:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, failures),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Exports the project; the sections that failed, or null when none did.
        /// </summary>
        private string ExportProject(string projectFile)
        {
            string viewPort = string.Empty;
            SchematicPersisterElementList elements;
            SchematicPersisterLinkList links;
            SchematicPersisterInfoBoxList infoBoxes;
            ApplicationException profileException;
            QFieldDevProject project = _domainManager.OpenProject(projectFile, ref viewPort, out elements, out links, out infoBoxes, out profileException, true);

            string[] failedSections;
            FarPoint.Win.Spread.FpSpread workbook = ExportToExcelHelper.CreateExcelExportWorkbook(
                ExportToExcelHelper.GetAllExcelReportSections(project, null), out failedSections);
            ExportToExcelHelper.SaveFarpointWorkbookAsExcel(workbook, Path.ChangeExtension(projectFile, "xls"));
            return failedSections.Length == 0 ? null : Path.GetFileName(projectFile) + ": " + string.Join("; ", failedSections);
        }
    }
}
