namespace RalnoTo.Questor.CoreUI.FaultHandling
{
	/// <summary>
	/// Makes a diagnostic file to attach to the e-mail to support.
	/// </summary>
	public delegate void DiagnosticEmailAttachmentEventHandler(object sender, DiagnosticFileEventArgs e);
}
