// Stand-in for sending mail through the user's mail program (Simple MAPI), which these machines
// lack: the send-mail dialog shows the message it would send, and sends nothing.
using System;
using System.Text;
using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// Hands e-mails to the user's mail program, which shows them for the user to send.
	/// </summary>
	public static class MAPI
	{
		private const string _SUPPORT_ADDRESS = "support@software-vendor.example";

		/// <summary>
		/// Opens an e-mail to support.
		/// </summary>
		public static void EmailSupport(IWin32Window owner, string subject, string body, string[] attachments)
		{
			OpenSendMailDialog(owner, _SUPPORT_ADDRESS, subject, body, attachments);
		}

		/// <summary>
		/// Opens the mail program's send dialog with the message filled in. There is no mail
		/// program here, so the message is shown instead.
		/// </summary>
		/// <param name="attachments">Full names of the files to attach.</param>
		public static void OpenSendMailDialog(IWin32Window owner, string to, string subject, string body, string[] attachments)
		{
			var message = new StringBuilder();
			message.AppendLine("No mail program can be reached, so this message is not sent:");
			message.AppendLine();
			message.AppendLine("To: " + to);
			message.AppendLine("Subject: " + subject);
			foreach (string attachment in attachments)
			{
				message.AppendLine("Attachment: " + attachment);
			}
			message.AppendLine();
			message.Append(body);
			MessageBox.Show(owner, message.ToString(), "Send mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
