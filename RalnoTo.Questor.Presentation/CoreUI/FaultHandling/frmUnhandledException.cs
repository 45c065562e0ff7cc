using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI.FaultHandling
{
	/// <summary>
	/// The window shown for an error the program cannot recover from: what went wrong, an e-mail
	/// to support with it and, where the program offers one, a diagnostic file to attach or save.
	/// The program closes after it.
	/// </summary>
	public class frmUnhandledException : QuestorForm
	{
		#region variables
		private readonly DiagnosticFileDetails _diagnosticFile;
		private Label lblIntro;
		private TextBox txtDetails;
		private FlowLayoutPanel pnlButtons;
		private CheckBox chkIncludeFile;
		private Button cmdEmail;
		private Button cmdSave;
		private Button cmdClose;
		#endregion

		/// <summary>
		/// Raised for an unrecoverable error before its window shows, so that the program can offer
		/// a diagnostic file with it.
		/// </summary>
		public static event EventHandler<UnrecoverableErrorEventArgs> UnrecoverableError;

		public frmUnhandledException(Exception exception, DiagnosticFileDetails diagnosticFile)
		{
			InitializeComponent();
			_diagnosticFile = diagnosticFile;
			txtDetails.Text = ExceptionMessageAllLevels(exception) + Environment.NewLine + Environment.NewLine + exception;
			if (diagnosticFile != null)
			{
				chkIncludeFile.Text = diagnosticFile.EmailText;
				cmdSave.Text = diagnosticFile.SaveText;
			}
			chkIncludeFile.Visible = diagnosticFile != null;
			cmdSave.Visible = diagnosticFile != null;
		}

		private void InitializeComponent()
		{
			lblIntro = new Label();
			txtDetails = new TextBox();
			pnlButtons = new FlowLayoutPanel();
			chkIncludeFile = new CheckBox();
			cmdEmail = new Button();
			cmdSave = new Button();
			cmdClose = new Button();
			pnlButtons.SuspendLayout();
			SuspendLayout();

			lblIntro.Name = "lblIntro";
			lblIntro.Dock = DockStyle.Top;
			lblIntro.Height = 40;
			lblIntro.TextAlign = ContentAlignment.MiddleLeft;
			lblIntro.Text = "An error has occurred that the program cannot recover from, and it will close.";

			txtDetails.Name = "txtDetails";
			txtDetails.Dock = DockStyle.Fill;
			txtDetails.Multiline = true;
			txtDetails.ReadOnly = true;
			txtDetails.ScrollBars = ScrollBars.Both;
			txtDetails.WordWrap = false;
			txtDetails.TabStop = false;

			chkIncludeFile.Name = "chkIncludeFile";
			chkIncludeFile.AutoSize = true;
			chkIncludeFile.Checked = true;

			cmdEmail.Name = "cmdEmail";
			cmdEmail.Text = "E-mail support";
			cmdEmail.AutoSize = true;
			cmdEmail.Click += new EventHandler(cmdEmail_Click);

			cmdSave.Name = "cmdSave";
			cmdSave.AutoSize = true;
			cmdSave.Click += new EventHandler(cmdSave_Click);

			cmdClose.Name = "cmdClose";
			cmdClose.Text = "Close";
			cmdClose.DialogResult = DialogResult.OK;

			pnlButtons.Name = "pnlButtons";
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.AutoSize = true;
			pnlButtons.Controls.Add(chkIncludeFile);
			pnlButtons.Controls.Add(cmdEmail);
			pnlButtons.Controls.Add(cmdSave);
			pnlButtons.Controls.Add(cmdClose);

			AcceptButton = cmdClose;
			CancelButton = cmdClose;
			ClientSize = new Size(640, 320);
			Controls.Add(txtDetails);
			Controls.Add(lblIntro);
			Controls.Add(pnlButtons);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Name = "frmUnhandledException";
			Text = Application.ProductName;
			pnlButtons.ResumeLayout(false);
			pnlButtons.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Handler of Application.ThreadException, for an exception that no code of the window's
		/// thread caught: raises UnrecoverableError, shows the error and closes the program.
		/// </summary>
		public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			var args = new UnrecoverableErrorEventArgs();
			UnrecoverableError?.Invoke(null, args);
			using (var form = new frmUnhandledException(e.Exception, args.DiagnosticFile))
			{
				form.ShowDialog();
			}
			Application.Exit();
		}

		/// <summary>
		/// The message of the exception followed by those of its inner exceptions, one a line.
		/// </summary>
		public static string ExceptionMessageAllLevels(Exception exception)
		{
			StringBuilder messages = new StringBuilder();
			for (Exception level = exception; level != null; level = level.InnerException)
			{
				if (messages.Length > 0)
				{
					messages.Append(Environment.NewLine);
				}
				messages.Append(level.Message);
			}
			return messages.ToString();
		}

		/// <summary>
		/// Opens an e-mail to support with the error, and the diagnostic file made in the temporary
		/// folder when the user chose to include it.
		/// </summary>
		private void cmdEmail_Click(object sender, EventArgs e)
		{
			var attachments = new List<string>();
			if (_diagnosticFile != null && chkIncludeFile.Checked)
			{
				var fileArgs = new DiagnosticFileEventArgs(Path.GetTempPath());
				_diagnosticFile.OnCreateEmailAttachmentFile(this, fileArgs);
				if (!string.IsNullOrEmpty(fileArgs.Filename))
				{
					attachments.Add(Path.Combine(fileArgs.PathForFile, fileArgs.Filename));
				}
			}
			MAPI.EmailSupport(this, "unrecoverable error", txtDetails.Text, attachments.ToArray());
		}

		private void cmdSave_Click(object sender, EventArgs e)
		{
			_diagnosticFile.OnCreateSavedFile(this, EventArgs.Empty);
		}
	}
}
