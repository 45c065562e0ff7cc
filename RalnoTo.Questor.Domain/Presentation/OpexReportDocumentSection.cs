/*
 * Prints one section of an OPEX sheet as a report section and splits it into pages by row bands
 * and by year columns. BeginSection builds the spread through the Opex model once, computes the
 * page rectangles in SetPagination and resets the page counter. It must run before PrintPage,
 * which reads those rectangles. Each PrintPage call narrows the sheet's print range to the current
 * rectangle, draws it onto the given graphics, and returns true after the last rectangle. Pages
 * are landscape, and the rectangles hold cell indices, not pixels.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Opex;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

using RalnoTo.Questor.QuestorShared;



namespace RalnoTo.Questor.Presentation
{
    public class OpexReportDocumentSection : ReportDocumentSection
    {
        private readonly Opex _opex;
        private readonly OpexSegmentType _segmentType;
        private readonly OpexReportSectionType _Type;
        /// <summary>
        /// Created in BeginSection; supplies the sheet, the section areas and the pagination
        /// settings.
        /// </summary>
        private OpexBase _OpexInstance;
        private FpSpread _SpreadBook;
        /// <summary>
        /// 1-based index into _PageArea of the next page to print.
        /// </summary>
        private int _page = 0;
        /// <summary>
        /// Cell ranges per page, stored as Rectangles whose Left and Right are columns and whose
        /// Top and Bottom are rows, ordered band by band.
        /// </summary>
        private ArrayList _PageArea;

        public OpexReportDocumentSection(Opex opex, OpexSegmentType segmentType, OpexReportSectionType SectionType)
        {
            _opex = opex;
            _segmentType = segmentType;
            _Type = SectionType;
        }

        /// <summary>
        /// The OPEX model whose segment the section shows.
        /// </summary>
        public Opex Opex
        {
            get { return _opex; }
        }

        public OpexSegmentType SegmentType
        {
            get { return _segmentType; }
        }

        public override void BeginSection()
        {
            // The spread and the pagination are built only on the first call; later calls reuse
            // them and just restart at page 1.
            if (_SpreadBook == null) 
            {
                _SpreadBook = new FpSpread();
                _OpexInstance = _opex.Create(_segmentType, _SpreadBook, OpexStylist.ColumnWidthMode.Print, true);
                this.SetPagination();
            }

            _page = 1;

            // stop using fpSpread printing to do a per-page flow of the spread...
            PrintMargin margins = new PrintMargin(0, 0, 0, 0, 0, 0);

            // Configure printer settings...
            PrintInfo pInfo = new PrintInfo();
            pInfo.Header = "";
            pInfo.Footer = "";
            pInfo.JobName = "";
            pInfo.Margin = margins;
            pInfo.Orientation = PrintOrientation.Auto;
            pInfo.PageOrder = PrintPageOrder.Auto;
            pInfo.ShowBorder = false;
            pInfo.ShowColumnHeader = PrintHeader.Inherit;
            pInfo.ShowColor = false;
            pInfo.ShowGrid = false;
            pInfo.ShowRowHeader = PrintHeader.Inherit;
            pInfo.ShowShadows = false;
            pInfo.UseMax = false;
            // Print by cell range; the full-sheet bounds set here are replaced by each page's
            // range in PrintPage.
            pInfo.PrintType = PrintType.CellRange;
            pInfo.ColStart = 0;
            pInfo.ColEnd = _SpreadBook.ActiveSheet.ColumnCount;
            pInfo.RowStart = 0;
            pInfo.RowEnd = _SpreadBook.ActiveSheet.RowCount;
            pInfo.PageStart = 1;
            pInfo.PageEnd = 1;
            pInfo.UseSmartPrint = false;
            pInfo.BestFitCols = false;
            pInfo.BestFitRows = false;
            pInfo.Preview = false;
            pInfo.Printer = "";
            pInfo.FirstPageNumber = 1;
            pInfo.ShowPrintDialog = false;
            pInfo.AbortMessage = null;
            pInfo.ZoomFactor = 1.0F;
            _SpreadBook.ActiveSheet.PrintInfo = pInfo;

        }


        public override void QueryPageSettings(PageSettings settings)
        {
            base.QueryPageSettings(settings);
            // Landscape is forced after the base settings are applied.
            settings.Landscape = true;
        }

        public override bool PrintPage(Graphics gfx)
        {
            bool complete;
            // Draw into the current clip bounds, truncated to whole units.
            Rectangle gfxRectangle = new Rectangle((int)gfx.ClipBounds.Left, (int)gfx.ClipBounds.Top, (int)gfx.ClipBounds.Width, (int)gfx.ClipBounds.Height);
            // _page is 1-based, so page n uses rectangle n-1.
            Rectangle range = (Rectangle)_PageArea[_page - 1];


            // Bottom and Right return the last row and column that FromLTRB stored in
            // SetPagination.
            _SpreadBook.ActiveSheet.PrintInfo.RowStart = range.Top;
            _SpreadBook.ActiveSheet.PrintInfo.RowEnd = range.Bottom;
            _SpreadBook.ActiveSheet.PrintInfo.ColStart = range.Left;
            _SpreadBook.ActiveSheet.PrintInfo.ColEnd = range.Right;
            SpreadHelper.PrintOnSinglePage(gfx, _SpreadBook, 0, gfxRectangle);
   
           
            // Report completion once the last rectangle is printed; otherwise advance so the next
            // call prints the following page.
            if (_page >= _PageArea.Count)
            {
                complete = true;
            }
            else
            {
                _page++;
                complete = false;
            }

            return complete;
        }


        private void SetPagination()
        {
            int yearsPerPage, fieldLife, pageBreaksAdded;
            int[] pageBreaks;

            yearsPerPage = _OpexInstance.PaginationYearsPerPage;
            fieldLife = _OpexInstance.FieldLife;

            pageBreaksAdded = 0;
            // Break rows: slot 0 holds the section top, then each tagged row, then the section
            // bottom, all within 100 slots.
            pageBreaks = new int[100];
            _OpexInstance.OpexSheet.Columns[5].Visible = true;
            

            System.Drawing.Rectangle sectionArea;
            // Year columns split into pages of yearsPerPage, rounded up, e.g. a 25-year field at
            // 10 years per page gives 3 pages across.
            int horizontalPageCount = (int)(System.Math.Ceiling(Convert.ToDouble(fieldLife) / Convert.ToDouble (yearsPerPage)));
           
            // Pick the sheet area for this section type; any type not listed falls back to the
            // summary area.
            switch (_Type)
            {
                case OpexReportSectionType.OverallSummary:
                    sectionArea = _OpexInstance.AreaSummary;
                    break;
                case OpexReportSectionType.OperatingPersonnel:
                    sectionArea = _OpexInstance.AreaOpPer;
                    break;
                case OpexReportSectionType.InspectionAndMaintenance:
                    sectionArea = _OpexInstance.AreaInspMaint;
                    break;
                case OpexReportSectionType.LogisticsAndConsumables:
                    sectionArea = _OpexInstance.AreaLogistics;
                    break;
                case OpexReportSectionType.WellCosts:
                    sectionArea = _OpexInstance.AreaWells;
                    break;
                case OpexReportSectionType.Insurance:
                    sectionArea = _OpexInstance.AreaInsurance;
                    break;
                case OpexReportSectionType.FieldProject:
                    sectionArea = _OpexInstance.AreaFieldProject;
                    break;
                case OpexReportSectionType.Tariffs:
                    sectionArea = _OpexInstance.AreaTariffs;
                    break;
                case OpexReportSectionType.CO2Emissions:
                    sectionArea = _OpexInstance.AreaCO2Taxes;
                    break;
                case OpexReportSectionType.Leases:
                    sectionArea = _OpexInstance.AreaLeases;
                    break;
                default:
                    sectionArea = _OpexInstance.AreaSummary;
                    break;
            }


            // first page beaking after body of sheet (not title which is at top...)
            pageBreaks[0] = sectionArea.Top;

            // overwrite the column widths from the tags...
            if (_OpexInstance.OpexSheet.Cells[sectionArea.Top + 1, 1].Tag != null)
            {
                // Row Top+1 holds widths for columns 1 to 4 in its Tags, and only positive values
                // replace the current widths; the whole step is skipped when column 1 has no tag.
                for (int i = 1; i < 5; i++)
                {
                    if (_OpexInstance.OpexSheet.Cells[sectionArea.Top + 1, i].Tag != null)
                    {
                        int width = (int)_OpexInstance.OpexSheet.Cells[sectionArea.Top + 1, i].Tag;
                        if (width > 0)
                        {
                            _OpexInstance.OpexSheet.Columns[i].Width = width;
                        }
                    }
                }
            }



            pageBreaksAdded = 0;
            // Scan column 2 from four rows below the section top: on an OpexOffshore sheet only an
            // int tag of 1 starts a new page, on other sheets any int tag does, and non-int tags
            // never do.
            for (int i = sectionArea.Top + 4; i < sectionArea.Bottom; i++)
            {
                object zz = _OpexInstance.OpexSheet.Cells[i, 2].Tag;
                if (zz != null)
                {
                    bool addPageBreak = false;
                    if (zz is int)
                    {
                        if (_OpexInstance is OpexOffshore)
                        {
                            if ((int)zz == 1)
                            {
                                addPageBreak = true;
                            }
                        }
                        else
                        {
                            addPageBreak = true;
                        }
                    }

                    if (addPageBreak)
                    {
                        pageBreaksAdded++;
                        pageBreaks[pageBreaksAdded] = i;
                    }
                }
            }

            // last page break... basically the end of the section...
            pageBreaksAdded++;
            // From here pageBreaksAdded equals the number of row bands.
            pageBreaks[pageBreaksAdded] = sectionArea.Bottom;

            // now build up the ranges needed for each spread page break...
            _PageArea = new ArrayList(horizontalPageCount * pageBreaksAdded);

            // Example: section rows 40 to 100 with tagged rows 60 and 80 give breaks 40, 60, 80,
            // 100 and bands 40–59, 60–79, 80–99; with 3 pages across that makes 9 rectangles, with
            // all year pages of a band listed before the next band.
            for (int vertIdx = 0; vertIdx < pageBreaksAdded; vertIdx++)
            {
                int top = pageBreaks[vertIdx];
                int bottom = pageBreaks[vertIdx + 1] - 1;
                for (int horzIdx = 0; horzIdx < horizontalPageCount; horzIdx++)
                {
                    // Example: first year column 6 at 10 years per page gives columns 6–15, 16–25
                    // and 26–35; when fieldLife is below yearsPerPage − 1 the end is
                    // start+fieldLife, e.g. 5 years ends at start+5.
                    int start = _OpexInstance.FirstYearColumn + (horzIdx * yearsPerPage);
                    int end = System.Math.Min(start + fieldLife, start + yearsPerPage - 1);

                    System.Drawing.Rectangle area = System.Drawing.Rectangle.FromLTRB(start, top, end, bottom);
                    _PageArea.Add(area);
                }
            }
        }

    }
 
}
