using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.EquipmentList;
using RalnoTo.Questor.Domain.Economics;
using RalnoTo.Questor.Domain.Emissions;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Scheduling;
using RalnoTo.Questor.Presentation.CostSheet.SummaryReport;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Exports report sections to an Excel workbook, a sheet a section, through the spreadsheet:
    /// the section's title at the top, then its rows, numbers as numbers.
    /// </summary>
    public static class ExportToExcelHelper
    {
        private static readonly System.Drawing.Font _boldFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8f, System.Drawing.FontStyle.Bold);

        /// <summary>
        /// The name given with the extension, the characters a file name may not hold taken out.
        /// </summary>
        public static string CreateDefaultFileName(string name, string extension)
        {
            string invalid = FileNameValidator.InvalidFileCharacterString(string.Empty);
            string fileName = new string(name.Where(c => !char.IsControl(c) && invalid.IndexOf(c) < 0).ToArray()).Trim(' ', '.');
            return (fileName.Length == 0 ? "Export" : fileName) + "." + extension;
        }

        /// <summary>
        /// The sections of the project that export to a workbook: its summary, production
        /// profile and metrics, the capital and decommissioning cost summaries of its sections,
        /// its GHG emissions, investment profile, project costs and schedule where it has them,
        /// the input and cost sheets (and equipment list) of each costed component, and the OPEX
        /// sheet of each of its OPEX segments.
        /// </summary>
        /// <param name="schematic">The project's schematic; a picture has no cells to export, so
        /// it is left to the printed report.</param>
        public static ReportItem[] GetAllExcelReportSections(QFieldDevProject project, Schematic schematic)
        {
            List<ReportItem> items = new List<ReportItem>();
            items.Add(new OverallReportItem("Project summary", new ProjectSummaryReportSection(project.FieldDevProfile)));
            items.Add(new OverallReportItem("Production profile", frmProfile.CreateProfileReportSection(Domain.DomainManager.Instance(), project)));
            if (MetricsReportCreator.MetricsReportIsAvailable(project))
            {
                items.Add(new OverallReportItem("Project metrics", new MetricsReportSection(project, true)));
            }

            List<ReportTemplateType> summaries = new List<ReportTemplateType>();
            foreach (CostSummaryReportType section in new[] { CostSummaryReportType.Offshore, CostSummaryReportType.Onshore, CostSummaryReportType.LngRegas, CostSummaryReportType.LngLiquefaction })
            {
                if (project.CostSummaryReportContainsComponents(section))
                {
                    summaries.Add((ReportTemplateType)section);
                }
            }
            if (project.CostSummaryCombinedRequired())
            {
                summaries.Add(ReportTemplateType.OverallSummary);
            }
            // Each decommissioning summary stands five on from its capital summary.
            foreach (ReportTemplateType summary in summaries.Concat(summaries.Select(s => s + 5)).ToArray())
            {
                CostSummaryReportSection section = new CostSummaryReportSection(project, true, summary);
                items.Add(new OverallReportItem(section.Title, section));
            }

            if (GhgEmissions.IsReportAvailable(project))
            {
                items.Add(new OverallReportItem("GHG emissions", new GhgEmissionsReportSection(project, new Opex(project), true)));
            }
            if (project.Components.Any())
            {
                InvestmentProfileReportSection profile = InvestmentProfile.CreateInvestmentProfileReportSection(project, new Opex(project), true);
                if (profile.InvestmentProfile.SectionCount > 0)
                {
                    items.Add(new OverallReportItem("Investment production profiles", profile));
                }
            }
            if (project.ProjectCost.IsEnabled)
            {
                items.Add(new OverallReportItem("Project costs", new ProjectCostsReportSection(project.ProjectCost, true)));
            }
            Schedule schedule = project.Scheduling as Schedule;
            if (schedule != null && schedule.MainProjectComponent() != null)
            {
                items.Add(new SchedulingReportItem("Schedule", new SchedulingGanttReportSection(schedule)));
                items.Add(new SchedulingReportItem("Schedule CAPEX breakdown", new SchedulingCapexBreakdownReportSection(schedule)));
            }
            foreach (QFieldDevComponent component in project.Components.Where(c => c is IQCostEngine))
            {
                items.Add(new ComponentReportItem(component.Alias, component) { EquipmentListSelected = component is IEquipmentList });
            }
            Opex opex = new Opex(project);
            foreach (OpexSegmentType segmentType in Enum.GetValues(typeof(OpexSegmentType)))
            {
                if (opex.IncludesSegment(segmentType))
                {
                    items.Add(new OpexReportItem("OPEX " + opex.GetSegment(segmentType).SheetName, new OpexReportDocumentSection(opex, segmentType, OpexReportSectionType.Opex)));
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// A workbook of the sections of the items, a sheet a section in order. An item whose
        /// sections cannot be made, or do not hold a table, is left out and named in
        /// failedSections with why.
        /// </summary>
        public static FpSpread CreateExcelExportWorkbook(ReportItem[] items, out string[] failedSections)
        {
            FpSpread workbook = new FpSpread();
            List<string> failed = new List<string>();
            foreach (ReportItem item in items)
            {
                try
                {
                    OpexReportItem opexItem = item as OpexReportItem;
                    if (opexItem != null)
                    {
                        AddOpexSheets(workbook, (OpexReportDocumentSection)opexItem.Section);
                        continue;
                    }
                    ReportDocumentSection[] sections;
                    using (ReportDocument report = new OverallReport(new[] { item }))
                    {
                        sections = report.Sections.Where(s => s != null).ToArray();
                    }
                    if (sections.Any(s => !(s is TableReportSection)))
                    {
                        failed.Add(item.Name + ": it is not a table");
                        continue;
                    }
                    foreach (TableReportSection section in sections)
                    {
                        workbook.Sheets.Add(CreateSheet(section));
                    }
                }
                catch (Exception e)
                {
                    failed.Add(item.Name + ": " + e.Message);
                }
            }
            failedSections = failed.ToArray();
            return workbook;
        }

        /// <summary>
        /// Saves the workbook's sheets to the Excel file.
        /// </summary>
        /// <exception cref="FarPoint.Excel.ExcelException">The file is open in another program.</exception>
        public static void SaveFarpointWorkbookAsExcel(FpSpread workbook, string path)
        {
            workbook.SaveExcel(path);
        }

        /// <summary>
        /// Adds the sheet of the section's OPEX segment, as the OPEX model lays it out for export:
        /// plain cells, with the named styles they use.
        /// </summary>
        private static void AddOpexSheets(FpSpread workbook, OpexReportDocumentSection section)
        {
            FpSpread opexWorkbook = new FpSpread();
            section.Opex.Create(section.SegmentType, opexWorkbook, OpexStylist.ColumnWidthMode.Export, false);
            FpSpread exported = OpexStylist.ExportToExcelWorkbook(opexWorkbook, 0, opexWorkbook.Sheets.Count - 1, OpexStylist.ColumnWidthMode.Export);
            workbook.NamedStyles.AddRange(exported.NamedStyles);
            for (int index = 0; index < exported.Sheets.Count; index++)
            {
                workbook.Sheets.Add(exported.Sheets[index]);
            }
        }

        private static SheetView CreateSheet(TableReportSection section)
        {
            SheetView sheet = new SheetView(section.Title);
            sheet.Cells[0, 0].Value = section.Title;
            sheet.Cells[0, 0].Font = _boldFont;
            int columns = 1;
            for (int row = 0; row < section.Rows.Count; row++)
            {
                string[] cells = section.Rows[row];
                columns = Math.Max(columns, cells.Length);
                for (int column = 0; column < cells.Length; column++)
                {
                    double number;
                    Cell cell = sheet.Cells[row + 2, column];
                    cell.Value = column > 0 && double.TryParse(cells[column], NumberStyles.Any, CultureInfo.CurrentCulture, out number)
                        ? number : (object)cells[column];
                    if (section.IsBold(row))
                    {
                        cell.Font = _boldFont;
                    }
                }
            }
            sheet.RowCount = section.Rows.Count + 2;
            sheet.ColumnCount = columns;
            for (int column = 0; column < columns; column++)
            {
                int widest = section.Rows.Where(r => column < r.Length && r.Length > 1).Select(r => (r[column] ?? string.Empty).Length).DefaultIfEmpty(10).Max();
                sheet.Columns[column].Width = Math.Min(60, Math.Max(8, widest + 2)) * 7;
            }
            return sheet;
        }
    }
}
