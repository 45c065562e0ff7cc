using System;

namespace RalnoTo.Questor.CoreUI.FaultHandling
{
	/// <summary>
	/// A file the program offers to make for the analysis of an unrecoverable error (for example a
	/// copy of the open project): the captions of the two offers and the events that make the
	/// file, one to attach to the e-mail to support, one to save where the user chooses.
	/// </summary>
	public class DiagnosticFileDetails
	{
		/// <summary>
		/// Caption of the offer to attach the file to the e-mail to support.
		/// </summary>
		public string EmailText { get; set; }

		/// <summary>
		/// Caption of the offer to save the file.
		/// </summary>
		public string SaveText { get; set; }

		/// <summary>
		/// Makes the file to attach, in the folder the arguments give, and names it there.
		/// </summary>
		public event DiagnosticEmailAttachmentEventHandler CreateEmailAttachmentFile;

		/// <summary>
		/// Saves the file where the user chooses.
		/// </summary>
		public event DiagnosticSavedFileEventHandler CreateSavedFile;

		internal void OnCreateEmailAttachmentFile(object sender, DiagnosticFileEventArgs e)
		{
			CreateEmailAttachmentFile?.Invoke(sender, e);
		}

		internal void OnCreateSavedFile(object sender, EventArgs e)
		{
			CreateSavedFile?.Invoke(sender, e);
		}
	}
}
