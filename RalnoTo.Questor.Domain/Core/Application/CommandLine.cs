using System.Linq;

namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// The arguments the program was started with: a project file to open.
	/// </summary>
	public class CommandLine
	{
		public CommandLine(string[] args)
		{
			ProjectFilename = (args ?? new string[0]).FirstOrDefault(a => !a.StartsWith("-"));
		}

		/// <summary>
		/// The first argument that is not a switch (a switch starts with "-"): the project file to
		/// open, or null when none is named.
		/// </summary>
		public string ProjectFilename { get; }
	}
}
