// Replacement for DevExpress's AppearanceOptions, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.Utils
{
	/// <summary>
	/// Which settings of an appearance are in force.
	/// </summary>
	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}
}
