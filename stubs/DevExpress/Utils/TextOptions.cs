// Replacement for DevExpress's TextOptions, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.Utils
{
	/// <summary>
	/// Text layout of an appearance.
	/// </summary>
	public class TextOptions
	{
		/// <summary>
		/// Gets or sets the horizontal alignment of the text.
		/// </summary>
		public HorzAlignment HAlignment { get; set; }
	}
}
