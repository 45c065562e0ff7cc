/*
 * Builds a combined report in two passes over the item list: the first counts how many sections
 * each item will add, and the second fills an array of exactly that size in list order. Overall,
 * opex, scheduling and decommissioning items each supply one prebuilt section, while a component
 * item can add up to five sections that are created here from its flags. Items of any other type
 * add nothing.
 */
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Opex;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Report made up of the selected overall, component, opex, scheduling and decommissioning sections.
    /// </summary>
    public class OverallReport : ReportDocument
    {
        public OverallReport(ReportItem[] ReportList)
        {
            // The branches and flag checks in this pass must stay in step with the second loop,
            // because the array is sized from Count and filled with index++.
            int Count =0;

            // count items that need report sections created
            foreach (ReportItem item in ReportList)
                if (item is OverallReportItem)                  
                    Count++;                                    
                else if (item is ComponentReportItem) {         
                    // A component item counts one slot per selected sheet; for example, selecting
                    // the input and cost sheets gives 2.
                    ComponentReportItem item2 = (ComponentReportItem)item;

                    if (item2.InputSheetSelected)
                        Count++;
                    if (item2.CostSheetSelected)
                        Count++;
                    if (item2.DecommInputSheetSelected)
                        Count++;
                    if (item2.DecommCostSheetSelected)
                        Count++;
                    if( item2.EquipmentListSelected )
                        Count++;
                }                                               
                else if (item is OpexReportItem)                 
                    Count++;                                     
                else if (item is SchedulingReportItem)           
                    Count++;                                   
                else if (item is DecommissioningReportItem)      
                    Count++;                                                                

            _SectionList = new ReportDocumentSection[Count];
            int index = 0;

            // Null items match no type test, so they add nothing to the count and are skipped
            // here.
            foreach (ReportItem item in ReportList)
                if (item != null)
                {
                    if (item is OverallReportItem)
                    {                        
                        //Main report - don't store just include as report section
                        OverallReportItem overallReport = (OverallReportItem)item;
                        // The item's existing section object is placed directly; no new section is
                        // built for it.
                        _SectionList[index++] = overallReport.Section;
                    }
                    else if (item is ComponentReportItem)

                    {                        
                       //Component inputsheets and costsheets
                        ComponentReportItem comp = (ComponentReportItem)item;
                        // One component's sections go in a fixed order: input sheet, cost sheet,
                        // decommissioning input sheet, decommissioning cost sheet, equipment list.
                        if (comp.InputSheetSelected)
                            _SectionList[index++] = InputReportSectionFactory.CreateSection(comp.Component, false);
                        if (comp.CostSheetSelected)
                            _SectionList[index++] = CostSheetReportSectionFactory.CreateSection(comp.Component, true, false);
                        if (comp.DecommInputSheetSelected)
                            _SectionList[index++] = InputReportSectionFactory.CreateSection(comp.Component, true);
                        if (comp.DecommCostSheetSelected)
                            _SectionList[index++] = CostSheetReportSectionFactory.CreateSection(comp.Component, true, true);
                        if (comp.EquipmentListSelected)
                        {
                            Domain.Component.EquipmentList.IEquipmentList eq =
                                comp.Component as Domain.Component.EquipmentList.IEquipmentList;
                            // The equipment list section is added only when the component
                            // implements IEquipmentList.
                            if (eq != null)
                                _SectionList[index++] = new EquipmentListReportSection(eq);
                        }
                    } else if (item is OpexReportItem) //Opex reports
                    {
                        OpexReportItem overallOpexReport = (OpexReportItem)item;
                            // Opex, scheduling and decommissioning items contribute their own
                            // prebuilt section, the same way the overall item does.
                            _SectionList[index++] = overallOpexReport.Section;
                    } else if (item is SchedulingReportItem) //Scheduling reports
                    {
                        SchedulingReportItem overallSchedulingReport = (SchedulingReportItem)item;
                        _SectionList[index++] = overallSchedulingReport.Section;
                    } else if (item is DecommissioningReportItem) 
                    {
                        DecommissioningReportItem overallDecommReport = (DecommissioningReportItem)item;
                        _SectionList[index++] = overallDecommReport.Section;
                    } 
                }
        }
    }
}
