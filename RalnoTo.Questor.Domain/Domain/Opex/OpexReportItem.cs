/*
 * A ReportItem that also carries the ReportDocumentSection given at construction, which is exposed
 * read-only through Section.
 */
using RalnoTo.Questor.Core.Reporting;

namespace RalnoTo.Questor.Domain.Opex
{
    public class OpexReportItem : ReportItem
    {
        private readonly ReportDocumentSection _Section;

        public OpexReportItem(string Name, ReportDocumentSection Section)
            : base(Name)
        {
            this._Section = Section;
        }
        public ReportDocumentSection Section
        {
            get
            {
                return this._Section;
            }
        }
    }
}
