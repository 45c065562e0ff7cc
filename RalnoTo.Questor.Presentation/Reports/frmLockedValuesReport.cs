/*
 * Builds the locked values once, when the dialog opens, and uses the same rows for the list and
 * for the print preview, so the preview matches the list. The base dialog's OK button becomes
 * Close and its Cancel button is hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Lists the values the user locked in the project, where each is, its name and its value,
    /// and previews them as a printed report.
    /// </summary>
    internal class frmLockedValuesReport : frmQuestorDialog
    {
        private readonly LockedValues _lockedValues;
        private ListView lvwValues;
        private Button cmdPrintPreview;

        public frmLockedValuesReport(QFieldDevProject project)
        {
            _lockedValues = new LockedValues(project, new Opex(project), project.InvestmentProfile, false);
            InitializeComponent();
            // Each row's three strings fill the Where, Name and Value columns in order.
            foreach (string[] row in _lockedValues.Rows)
            {
                lvwValues.Items.Add(new ListViewItem(row));
            }
        }

        private void cmdPrintPreview_Click(object sender, EventArgs e)
        {
            ReportItem[] items = { new OverallReportItem("Locked values", new LockedValuesReportSection(_lockedValues)) };
            // The report document is disposed once the preview dialog returns.
            using (ReportDocument report = new OverallReport(items))
            {
                report.DocumentName = "Locked values";
                report.ShowPrintPreviewDialog(this);
            }
        }

        private void InitializeComponent()
        {
            lvwValues = new ListView();
            cmdPrintPreview = new Button();
            SuspendLayout();

            lvwValues.Dock = DockStyle.Fill;
            lvwValues.FullRowSelect = true;
            lvwValues.Name = "lvwValues";
            lvwValues.View = View.Details;
            lvwValues.Columns.Add("Where", 180);
            lvwValues.Columns.Add("Name", 220);
            lvwValues.Columns.Add("Value", 140);

            cmdPrintPreview.Location = new Point(8, 8);
            cmdPrintPreview.Name = "cmdPrintPreview";
            cmdPrintPreview.Size = new Size(100, 23);
            cmdPrintPreview.Text = "Print preview...";
            cmdPrintPreview.Click += new EventHandler(cmdPrintPreview_Click);
            pnlButtons.Controls.Add(cmdPrintPreview);

            cmdOK.Text = "Close";
            cmdCancel.Visible = false;
            FormBorderStyle = FormBorderStyle.Sizable;
            Text = "Locked values";
            ClientSize = new Size(560, 360);
            Controls.Add(lvwValues);
            lvwValues.BringToFront();
            Name = "frmLockedValuesReport";
            ResumeLayout(false);
        }
    }
}
