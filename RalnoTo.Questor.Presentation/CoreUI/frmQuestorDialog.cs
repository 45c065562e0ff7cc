using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// Base of the program's dialogs: a fixed window with an OK and a Cancel button at the right
	/// of a button panel along its bottom edge. OK is the Enter key, Cancel the Escape key.
	/// </summary>
	public class frmQuestorDialog : QuestorForm
	{
		#region variables
		protected internal Panel pnlButtons;
		protected internal Button cmdOK;
		protected internal Button cmdCancel;
		#endregion

		public frmQuestorDialog()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			pnlButtons = new Panel();
			cmdOK = new Button();
			cmdCancel = new Button();
			pnlButtons.SuspendLayout();
			SuspendLayout();

			cmdOK.Name = "cmdOK";
			cmdOK.Text = "OK";
			cmdOK.Size = new Size(75, 23);
			cmdOK.TabIndex = 0;
			cmdOK.DialogResult = DialogResult.OK;

			cmdCancel.Name = "cmdCancel";
			cmdCancel.Text = "Cancel";
			cmdCancel.Size = new Size(75, 23);
			cmdCancel.TabIndex = 1;
			cmdCancel.DialogResult = DialogResult.Cancel;
			// Cancel is always allowed, even while a box holds a value that is refused.
			cmdCancel.CausesValidation = false;

			pnlButtons.Name = "pnlButtons";
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Size = new Size(300, 38);
			pnlButtons.TabIndex = 1;
			pnlButtons.Controls.Add(cmdOK);
			pnlButtons.Controls.Add(cmdCancel);
			pnlButtons.Resize += new EventHandler(pnlButtons_Resize);
			// Mono validates the focused box when the clicked button or its panel causes validation.
			pnlButtons.CausesValidation = false;

			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(pnlButtons);

			pnlButtons.ResumeLayout(false);
			ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			PlaceButtons();
		}

		private void pnlButtons_Resize(object sender, EventArgs e)
		{
			PlaceButtons();
		}

		/// <summary>
		/// Puts Cancel at the right of the button panel and OK beside it, whatever the positions
		/// the dialog's designer code gave them.
		/// </summary>
		private void PlaceButtons()
		{
			int top = (pnlButtons.ClientSize.Height - cmdCancel.Height) / 2;
			cmdCancel.Location = new Point(pnlButtons.ClientSize.Width - cmdCancel.Width - 8, top);
			cmdOK.Location = new Point(cmdCancel.Left - cmdOK.Width - 6, top);
		}
	}
}
