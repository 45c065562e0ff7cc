/*
 * Pairs a report section title with its OpexReportSectionType, read through Item1 and Item2.
 */
using System;

namespace RalnoTo.Questor.Domain.Opex
{
    public class OpexReportTuple : Tuple<string, OpexReportSectionType>
    {
        public OpexReportTuple(string description, OpexReportSectionType type):base(description, type)
        {
        }
    }
}
