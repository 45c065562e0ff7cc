// Replacement for DevExpress's DefaultBoolean, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.Utils
{
	/// <summary>
	/// A three-state switch: unset, on or off.
	/// </summary>
	public enum DefaultBoolean
	{
		Default,
		True,
		False
	}
}
