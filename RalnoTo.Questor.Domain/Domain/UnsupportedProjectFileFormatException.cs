namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A project file in a format this version of the program does not know, written by a later
	/// version.
	/// </summary>
	public class UnsupportedProjectFileFormatException : DomainException
	{
		public UnsupportedProjectFileFormatException(string projectFile, string fileFormat)
			: base("The project file has format " + fileFormat + ", which this version of the program cannot read.")
		{
			ProjectFile = projectFile;
		}

		public string ProjectFile { get; }
	}
}
