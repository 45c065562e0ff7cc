using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Application;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// Starts the programs and opens the files that ship beside the application: the tools, the
	/// help file, the release notes. Where one is missing or can't be started, the user is told.
	/// </summary>
	public static class AppLauncher
	{
		/// <summary>
		/// The full name of a file that ships with the application, given its name relative to the
		/// application folder (for example "UnitEditor.exe" or @"Support\Release Notes.pdf").
		/// </summary>
		public static string FullyQualifiedToolFileName(string fileName)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
				fileName.Replace('\\', Path.DirectorySeparatorChar));
		}

		/// <summary>
		/// Starts a tool program from the application folder, with that folder as its working
		/// folder. If it is not there or fails to start, shows the message given.
		/// </summary>
		public static void LaunchApplicationTool(string fileName, string errorMessage, IWin32Window owner)
		{
			string toolFileName = FullyQualifiedToolFileName(fileName);
			if (!File.Exists(toolFileName))
			{
				ShowError(owner, errorMessage + Environment.NewLine + toolFileName);
				return;
			}
			try
			{
				var startInfo = new ProcessStartInfo(toolFileName);
				startInfo.UseShellExecute = false;
				startInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
				Process.Start(startInfo);
			}
			catch (Win32Exception)
			{
				ShowError(owner, errorMessage + Environment.NewLine + toolFileName);
			}
		}

		/// <summary>
		/// Opens a file from the application folder with the program the system opens that kind of
		/// file with.
		/// </summary>
		/// <param name="fileName">The file, relative to the application folder.</param>
		/// <param name="fileNotFoundMessage">Shown when the file is not there.</param>
		/// <param name="noApplicationMessage">Shown when no program opens the file.</param>
		public static void LaunchFileDefaultApplication(string fileName, string fileNotFoundMessage,
			string noApplicationMessage, IWin32Window owner)
		{
			string fullFileName = FullyQualifiedToolFileName(fileName);
			if (!File.Exists(fullFileName))
			{
				ShowError(owner, fileNotFoundMessage + Environment.NewLine + fullFileName);
				return;
			}
			try
			{
				Process.Start(Environment.OSVersion.Platform == PlatformID.Unix
					? new ProcessStartInfo("xdg-open", "\"" + fullFileName + "\"") { UseShellExecute = false }
					: new ProcessStartInfo(fullFileName) { UseShellExecute = true });
			}
			catch (Win32Exception)
			{
				ShowError(owner, noApplicationMessage);
			}
		}

		/// <summary>
		/// Opens a text file in Notepad.
		/// </summary>
		public static void LaunchNotepad(string fileName, IWin32Window owner)
		{
			try
			{
				Process.Start("notepad.exe", "\"" + fileName + "\"");
			}
			catch (Win32Exception)
			{
				ShowError(owner, "Unable to start Notepad to open " + fileName);
			}
		}

		/// <summary>
		/// Opens the application's help file at its contents.
		/// </summary>
		public static void OpenHelpFile(Control parent)
		{
			string helpFile = ApplicationInfo.HelpFile;
			if (!File.Exists(helpFile))
			{
				ShowError(parent, "The help file cannot be found:" + Environment.NewLine + helpFile);
				return;
			}
			Help.ShowHelp(parent, helpFile);
		}

		private static void ShowError(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
