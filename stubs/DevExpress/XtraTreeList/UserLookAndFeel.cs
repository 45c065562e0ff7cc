// Replacement for DevExpress's UserLookAndFeel, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// Theme settings of a control, kept as set; controls use the system's look.
	/// </summary>
	public class UserLookAndFeel
	{
		public bool UseDefaultLookAndFeel { get; set; }
		public bool UseWindowsXPTheme { get; set; }
	}
}
