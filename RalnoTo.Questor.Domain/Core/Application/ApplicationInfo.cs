namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// Facts about the program itself.
	/// </summary>
	public static class ApplicationInfo
	{
		/// <summary>
		/// The program's version, major.minor.build, as written into the projects it saves; the
		/// program's libraries all carry it.
		/// </summary>
		public static string VersionText
		{
			get { return typeof(ApplicationInfo).Assembly.GetName().Version.ToString(3); }
		}

		/// <summary>
		/// The program's help file, in the program's folder.
		/// </summary>
		public static string HelpFile
		{
			get { return System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Help.chm"); }
		}
	}
}
