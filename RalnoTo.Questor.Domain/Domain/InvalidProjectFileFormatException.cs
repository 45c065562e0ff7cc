using System;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A file that is not a project file, or a project file that cannot be read.
	/// </summary>
	public class InvalidProjectFileFormatException : DomainException
	{
		public InvalidProjectFileFormatException(string projectFile, Exception innerException)
			: base("The file is not a valid project file.", innerException)
		{
			ProjectFile = projectFile;
		}

		public string ProjectFile { get; }
	}
}
