// Replacement for DevExpress's ToolTipItem, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.Utils
{
	/// <summary>
	/// One line of text in a <see cref="SuperToolTip"/>.
	/// </summary>
	public class ToolTipItem
	{
		public string Text { get; set; }
	}
}
