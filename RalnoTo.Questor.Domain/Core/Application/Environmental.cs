using System;
using System.IO;

namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// Facts about the machine the program runs on.
	/// </summary>
	public static class Environmental
	{
		/// <summary>
		/// The path of the special folder; a folder this machine does not have is refused.
		/// </summary>
		public static string GetSpecialFolderPath(Environment.SpecialFolder folder)
		{
			string path = Environment.GetFolderPath(folder);
			if (string.IsNullOrEmpty(path))
			{
				throw new DirectoryNotFoundException("This machine has no folder " + folder + ".");
			}
			return path;
		}
	}
}
