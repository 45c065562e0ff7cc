using System.Drawing;
using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// A small window that tells the user what the program is busy with while a long task runs.
	/// </summary>
	public class frmStatus : QuestorForm
	{
		private Label lblMessage;

		public frmStatus(string message)
		{
			InitializeComponent();
			lblMessage.Text = message;
		}

		private void InitializeComponent()
		{
			lblMessage = new Label();
			SuspendLayout();

			lblMessage.Name = "lblMessage";
			lblMessage.Dock = DockStyle.Fill;
			lblMessage.TextAlign = ContentAlignment.MiddleCenter;

			ClientSize = new Size(300, 70);
			Controls.Add(lblMessage);
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Name = "frmStatus";
			Text = Application.ProductName;
			ResumeLayout(false);
		}
	}
}
