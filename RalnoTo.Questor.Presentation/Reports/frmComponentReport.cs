using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Lets the user choose the sheets of a component's report: its input and cost sheets, or
    /// for its decommissioning the decommissioning input sheet (only where the component is
    /// decommissioned in detail) and cost sheet, and its equipment list where it has one. The
    /// sheets that can be had are chosen at first.
    /// </summary>
    internal class frmComponentReport : frmQuestorDialog
    {
        private CheckBox chkInput;
        private CheckBox chkCost;
        private CheckBox chkEquipmentList;
        private readonly bool _decommissioning;

        /// <param name="combineUoPFields">True to report fields combined by unit of production;
        /// reports are always of one field.</param>
        public frmComponentReport(string componentName, bool decommissioning, bool detailedDecommissioning, bool combineUoPFields, bool equipmentListEnabled)
        {
            _decommissioning = decommissioning;
            InitializeComponent();
            Text = "Report - " + componentName;
            chkInput.Text = decommissioning ? "Decommissioning input sheet" : "Input sheet";
            chkCost.Text = decommissioning ? "Decommissioning cost sheet" : "Cost sheet";
            chkInput.Enabled = chkInput.Checked = !decommissioning || detailedDecommissioning;
            chkEquipmentList.Enabled = chkEquipmentList.Checked = equipmentListEnabled;
        }

        #region properties
        public bool Input
        {
            get { return !_decommissioning && chkInput.Checked; }
        }

        public bool Cost
        {
            get { return !_decommissioning && chkCost.Checked; }
        }

        public bool DecommissioningInput
        {
            get { return _decommissioning && chkInput.Checked; }
        }

        public bool DecommissioningCost
        {
            get { return _decommissioning && chkCost.Checked; }
        }

        public bool EquipmentList
        {
            get { return chkEquipmentList.Checked; }
        }
        #endregion

        private void InitializeComponent()
        {
            chkInput = new CheckBox();
            chkCost = new CheckBox();
            chkEquipmentList = new CheckBox();
            SuspendLayout();

            chkInput.Location = new Point(16, 12);
            chkInput.Name = "chkInput";
            chkInput.Size = new Size(240, 20);
            chkInput.TabIndex = 0;

            chkCost.Checked = true;
            chkCost.Location = new Point(16, 38);
            chkCost.Name = "chkCost";
            chkCost.Size = new Size(240, 20);
            chkCost.TabIndex = 1;

            chkEquipmentList.Location = new Point(16, 64);
            chkEquipmentList.Name = "chkEquipmentList";
            chkEquipmentList.Size = new Size(240, 20);
            chkEquipmentList.TabIndex = 2;
            chkEquipmentList.Text = "Equipment list";

            ClientSize = new Size(272, 96 + pnlButtons.Height);
            Controls.Add(chkInput);
            Controls.Add(chkCost);
            Controls.Add(chkEquipmentList);
            Name = "frmComponentReport";
            ResumeLayout(false);
        }
    }
}
