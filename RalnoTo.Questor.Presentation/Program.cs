using System;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.CoreUI.FaultHandling;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The program's start: the main window, frmSchematic, with the arguments it was started with.
	/// </summary>
	internal static class Program
	{
		/// <param name="args">A project file to open.</param>
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			// The fault dialog ends with Application.Exit, which under Mono ends only the innermost
			// of the nested modal loops (window load, welcome, new-project wizard): the program then
			// ran on with no window. After the dialog, the program ends.
			Application.ThreadException += (sender, e) =>
			{
				frmUnhandledException.Application_ThreadException(sender, e);
				Environment.Exit(1);
			};
			Application.Run(new frmSchematic(new CommandLine(args)));
		}
	}
}
