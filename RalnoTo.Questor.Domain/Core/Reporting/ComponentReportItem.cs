using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// A report entry for a component: which of its sheets go in the report. The sections are
	/// made from the component when the report is; a new entry has its input and cost sheets
	/// chosen.
	/// </summary>
	public class ComponentReportItem : ReportItem
	{
		public ComponentReportItem(string name, QFieldDevComponent component)
			: base(name)
		{
			Component = component;
			InputSheetSelected = true;
			CostSheetSelected = true;
		}

		public QFieldDevComponent Component { get; }

		public bool InputSheetSelected { get; set; }

		public bool CostSheetSelected { get; set; }

		public bool DecommInputSheetSelected { get; set; }

		public bool DecommCostSheetSelected { get; set; }

		public bool EquipmentListSelected { get; set; }
	}
}
