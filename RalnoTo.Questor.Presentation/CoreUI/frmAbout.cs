/*
 * Builds a fixed-size About dialog, centred on its parent, that shows the product name and version
 * and closes on OK, Enter or Escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Application;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// The About box: the program's name and version, and an OK button.
	/// </summary>
	public class frmAbout : QuestorForm
	{
		private Label lblProduct;
		private Button cmdOK;

		public frmAbout()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			lblProduct = new Label();
			cmdOK = new Button();
			SuspendLayout();

			lblProduct.Name = "lblProduct";
			lblProduct.Location = new Point(12, 12);
			lblProduct.Size = new Size(296, 60);
			lblProduct.Text = Application.ProductName + Environment.NewLine + "Version " + ApplicationInfo.VersionText;

			cmdOK.Name = "cmdOK";
			cmdOK.Text = "OK";
			cmdOK.Location = new Point(233, 80);
			cmdOK.Size = new Size(75, 23);
			cmdOK.DialogResult = DialogResult.OK;

			AcceptButton = cmdOK;
			CancelButton = cmdOK;
			ClientSize = new Size(320, 115);
			Controls.Add(lblProduct);
			Controls.Add(cmdOK);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "frmAbout";
			Text = "About " + Application.ProductName;
			ResumeLayout(false);
		}
	}
}
