// Replacement for DevExpress's SvgImage, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;

namespace DevExpress.Utils.Svg
{
	/// <summary>
	/// A vector image read from the form's resources. Nothing draws it: ribbon items show their
	/// bitmap images and captions.
	/// </summary>
	[Serializable]
	public class SvgImage
	{
	}
}
