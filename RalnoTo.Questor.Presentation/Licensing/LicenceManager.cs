// Stand-in for the licence borrowing dialog of the licensing library, which borrows network
// licences from a licence server for use away from the network. These machines have no licence
// server, so it lists the features as given and borrows nothing.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RalnoTo.Questor.Licensing
{
	/// <summary>
	/// Management of network licences.
	/// </summary>
	public static class LicenceManager
	{
		/// <summary>
		/// Shows the borrowing dialog: every feature, whether its licence is held and until when.
		/// </summary>
		public static void BorrowManagement(IWin32Window owner, List<Feature> features)
		{
			using (var form = new Form())
			{
				var lvwFeatures = new ListView();
				var lblServer = new Label();
				var cmdClose = new Button();

				lvwFeatures.Dock = DockStyle.Fill;
				lvwFeatures.View = View.Details;
				lvwFeatures.FullRowSelect = true;
				lvwFeatures.Columns.Add("Feature", 220);
				lvwFeatures.Columns.Add("Version", 60);
				lvwFeatures.Columns.Add("Held", 50);
				lvwFeatures.Columns.Add("Expiry", 120);
				foreach (Feature feature in features)
				{
					lvwFeatures.Items.Add(new ListViewItem(new[]
						{ feature.DisplayName, feature.Version, feature.LicenceHeld ? "Yes" : "No", feature.Expiry }));
				}

				lblServer.Dock = DockStyle.Bottom;
				lblServer.Height = 40;
				lblServer.TextAlign = ContentAlignment.MiddleLeft;
				lblServer.Text = "No licence server can be reached, so no licence can be borrowed.";

				cmdClose.Text = "Close";
				cmdClose.Dock = DockStyle.Bottom;
				cmdClose.DialogResult = DialogResult.OK;

				form.Text = "License borrowing";
				form.ClientSize = new Size(480, 300);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.ShowInTaskbar = false;
				form.StartPosition = FormStartPosition.CenterParent;
				form.AcceptButton = cmdClose;
				form.CancelButton = cmdClose;
				form.Controls.Add(lvwFeatures);
				form.Controls.Add(lblServer);
				form.Controls.Add(cmdClose);
				form.ShowDialog(owner);
			}
		}
	}
}
