using System;

namespace RalnoTo.Questor.CoreUI.FaultHandling
{
	/// <summary>
	/// Where to make a diagnostic file, and the name of the file made.
	/// </summary>
	public class DiagnosticFileEventArgs : EventArgs
	{
		public DiagnosticFileEventArgs(string pathForFile)
		{
			PathForFile = pathForFile;
		}

		/// <summary>
		/// The folder to make the file in.
		/// </summary>
		public string PathForFile { get; }

		/// <summary>
		/// The name of the file made in that folder; unset when none was made.
		/// </summary>
		public string Filename { get; set; }
	}
}
