using System;

namespace RalnoTo.Questor.CoreUI.FaultHandling
{
	/// <summary>
	/// Saves a diagnostic file where the user chooses.
	/// </summary>
	public delegate void DiagnosticSavedFileEventHandler(object sender, EventArgs e);
}
