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
			Application.ThreadException += frmUnhandledException.Application_ThreadException;
			Application.Run(new frmSchematic(new CommandLine(args)));
		}
	}
}
