using System.Drawing;
using System.IO;

namespace RalnoTo.Questor.SharedResources
{
	/// <summary>
	/// Gives the images that ship inside the program, by their file names.
	/// </summary>
	public static class ResourceRetriever
	{
		/// <summary>
		/// The 16x16 image of the named icon file; an icon the program lacks is refused.
		/// </summary>
		public static Icon GetIcon16x16(string resourceId)
		{
			Stream stream = typeof(ResourceRetriever).Assembly.GetManifestResourceStream(typeof(ResourceRetriever).Namespace + "." + resourceId);
			if (stream == null)
			{
				throw new FileNotFoundException("The program has no icon " + resourceId + ".", resourceId);
			}
			using (stream)
			{
				return new Icon(stream, 16, 16);
			}
		}
	}
}
