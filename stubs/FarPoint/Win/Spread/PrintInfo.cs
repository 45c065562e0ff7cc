// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.Win.Spread
{
	/// <summary>
	/// The print settings of a sheet; kept for whoever prints it.
	/// </summary>
	public class PrintInfo
	{
		public string Header { get; set; }
		public string Footer { get; set; }
		public string JobName { get; set; }
		public PrintMargin Margin { get; set; }
		public PrintOrientation Orientation { get; set; }
		public PrintPageOrder PageOrder { get; set; }
		public PrintHeader ShowColumnHeader { get; set; }
		public PrintHeader ShowRowHeader { get; set; }
		public bool ShowBorder { get; set; }
		public bool ShowColor { get; set; }
		public bool ShowGrid { get; set; }
		public bool ShowShadows { get; set; }
		public bool UseMax { get; set; }
		public bool UseSmartPrint { get; set; }
		public PrintType PrintType { get; set; }
		public int ColStart { get; set; }
		public int ColEnd { get; set; }
		public int RowStart { get; set; }
		public int RowEnd { get; set; }
		public int PageStart { get; set; }
		public int PageEnd { get; set; }
		public bool BestFitCols { get; set; }
		public bool BestFitRows { get; set; }
		public bool Preview { get; set; }
		public string Printer { get; set; }
		public int FirstPageNumber { get; set; }
		public bool ShowPrintDialog { get; set; }
		public string AbortMessage { get; set; }
		public float ZoomFactor { get; set; }
	}
}
