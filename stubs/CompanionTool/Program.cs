// Stands in for the companion tools that the Tools tab starts from the program's folder
// (QDBEditor.exe, ProjectEditorClient.exe, ProjectViewer.exe, UnitEditor.exe), which do not ship:
// the build copies this one program beside the main program under each of those names.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace CompanionTool
{
	/// <summary>
	/// Opens a small window that names the tool it stands for, from its own file name, and the
	/// arguments it was started with.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			string tool = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
			Form window = new Form { Text = tool, ClientSize = new Size(360, 100), StartPosition = FormStartPosition.CenterScreen };
			window.Controls.Add(new Label
			{
				Dock = DockStyle.Fill,
				TextAlign = ContentAlignment.MiddleCenter,
				Text = "Stand-in for " + tool + Environment.NewLine + "Arguments: " + (args.Length == 0 ? "none" : string.Join(" ", args)),
			});
			Application.Run(window);
		}
	}
}
