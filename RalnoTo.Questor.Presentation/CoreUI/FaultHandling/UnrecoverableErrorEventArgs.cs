using System;

namespace RalnoTo.Questor.CoreUI.FaultHandling
{
	/// <summary>
	/// An unrecoverable error is about to be shown: a handler may offer a diagnostic file with it.
	/// </summary>
	public class UnrecoverableErrorEventArgs : EventArgs
	{
		/// <summary>
		/// The diagnostic file the error window offers; none when null.
		/// </summary>
		public DiagnosticFileDetails DiagnosticFile { get; set; }
	}
}
