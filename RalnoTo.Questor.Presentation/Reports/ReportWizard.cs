using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.CoreUI;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Lets the user choose the sections of a report from those available, all chosen at first;
    /// the report takes them in the order they are listed. OK needs at least one chosen.
    /// </summary>
    internal class ReportWizard : frmQuestorDialog
    {
        private Label lblItems;
        private CheckedListBox lstItems;

        public ReportWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The title of the window.
        /// </summary>
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Shows the available items; on OK, selectedItems are those chosen, in order, else null.
        /// </summary>
        public DialogResult Display(IWin32Window owner, ReportItem[] availableItems, out ReportItem[] selectedItems)
        {
            lstItems.Items.Clear();
            foreach (ReportItem item in availableItems)
            {
                lstItems.Items.Add(item, true);
            }
            cmdOK.Enabled = availableItems.Length > 0;

            DialogResult result = ShowDialog(owner);
            selectedItems = result == DialogResult.OK ? lstItems.CheckedItems.Cast<ReportItem>().ToArray() : null;
            return result;
        }

        private void lstItems_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The item's check changes after this event.
            cmdOK.Enabled = lstItems.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : 0) - (e.CurrentValue == CheckState.Checked ? 1 : 0) > 0;
        }

        private void InitializeComponent()
        {
            lblItems = new Label();
            lstItems = new CheckedListBox();
            SuspendLayout();

            lblItems.AutoSize = true;
            lblItems.Location = new Point(12, 9);
            lblItems.Name = "lblItems";
            lblItems.Text = "Sections of the report:";

            lstItems.CheckOnClick = true;
            lstItems.IntegralHeight = false;
            lstItems.Location = new Point(12, 28);
            lstItems.Name = "lstItems";
            lstItems.Size = new Size(360, 300);
            lstItems.TabIndex = 0;
            lstItems.ItemCheck += new ItemCheckEventHandler(lstItems_ItemCheck);

            Text = "Report wizard";
            ClientSize = new Size(384, 340 + pnlButtons.Height);
            Controls.Add(lblItems);
            Controls.Add(lstItems);
            Name = "ReportWizard";
            ResumeLayout(false);
        }
    }
}
