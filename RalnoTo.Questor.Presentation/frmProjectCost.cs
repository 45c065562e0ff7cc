/*
 * Edits a clone of the project's costs. Grid row i corresponds to _items[i]: all pre-sanction
 * items first, then all post-sanction items. Each tick or share edit, and each check box change,
 * writes into the clone and recalculates it with ShowCosts, which refreshes the cost column.
 * OnFormClosed gives the clone to the project only when the result is OK.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component.ProjectCosts;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project's costs beyond its components: whether they are counted, before and after
    /// sanction, and each item's share of the capex or decommissioning cost, with the cost it
    /// gives. OK gives the project the costs as edited; Cancel leaves them as they were.
    /// </summary>
    public class frmProjectCost : frmQuestorDialog
    {
        /// <summary>
        /// Grid column of the editable share. Column 0, the tick, is the only other editable
        /// column.
        /// </summary>
        private const int _cPERCENTAGE_COLUMN = 3;
        private readonly QFieldDevProject _project;
        private readonly ProjectCosts _costs;
        private readonly ProjectCostItem[] _items;
        private CheckBox chkEnabled;
        private CheckBox chkPreSanction;
        private CheckBox chkPostSanction;
        private DataGridView grdItems;

        public frmProjectCost(QFieldDevProject project)
        {
            _project = project;
            // Working on a clone means Cancel discards every edit.
            _costs = project.ProjectCost.Clone();
            _items = _costs.PreSanctionCosts.Concat(_costs.PostSanctionCosts).ToArray();
            InitializeComponent();
            chkEnabled.Checked = _costs.IsEnabled;
            chkPreSanction.Checked = _costs.PreSanctionCosts.IsEnabled;
            chkPostSanction.Checked = _costs.PostSanctionCosts.IsEnabled;
            foreach (ProjectCostItem item in _items)
            {
                // Cell order must match the columns: tick, spent, name, share, basis, then cost,
                // which ShowCosts fills.
                grdItems.Rows.Add(item.Enabled, _costs.PreSanctionCosts.Contains(item) ? "Pre-sanction" : "Post-sanction", item.Name,
                    item.Percentage.ToString(CultureInfo.CurrentCulture), item.OfDecommissioning ? "Decommissioning" : "Capex");
            }
            // Handlers are attached after the initial Checked values are set, so setting them does
            // not trigger a recalculation. ShowCosts runs once at the end instead.
            foreach (CheckBox check in new[] { chkEnabled, chkPreSanction, chkPostSanction })
            {
                check.CheckedChanged += new EventHandler(chk_CheckedChanged);
            }
            ShowCosts();
        }

        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            // All three flags are copied on every change, whichever box was clicked.
            _costs.IsEnabled = chkEnabled.Checked;
            _costs.PreSanctionCosts.IsEnabled = chkPreSanction.Checked;
            _costs.PostSanctionCosts.IsEnabled = chkPostSanction.Checked;
            ShowCosts();
        }

        /// <summary>
        /// Takes an item's tick or share; a share that is not a number is left as it was.
        /// </summary>
        private void grdItems_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ProjectCostItem item = _items[e.RowIndex];
            object value = grdItems[e.ColumnIndex, e.RowIndex].Value;
            double percentage;
            if (e.ColumnIndex == 0)
            {
                item.Enabled = Convert.ToBoolean(value, CultureInfo.CurrentCulture);
            }
            else if (e.ColumnIndex == _cPERCENTAGE_COLUMN && double.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture),
                NumberStyles.Float, CultureInfo.CurrentCulture, out percentage))
            {
                item.Percentage = percentage;
            }
            // Always rewritten, so text that is not a number reverts to the stored share.
            grdItems[_cPERCENTAGE_COLUMN, e.RowIndex].Value = item.Percentage.ToString(CultureInfo.CurrentCulture);
            ShowCosts();
        }

        private void ShowCosts()
        {
            // Recalculates the clone before showing each item's cost in column 5.
            _costs.Calculate();
            for (int row = 0; row < _items.Length; row++)
            {
                // For example, 1234.5 is shown as "1,234.500" under an English culture.
                grdItems[5, row].Value = _items[row].Cost.ToString("#,##0.000", CultureInfo.CurrentCulture);
            }
            grdItems.Enabled = chkEnabled.Checked;
            // The pre- and post-sanction boxes are disabled while project costs as a whole are not
            // counted.
            chkPreSanction.Enabled = chkPostSanction.Enabled = chkEnabled.Checked;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK)
            {
                // Replaces the project's costs with the edited clone.
                _project.ProjectCost = _costs;
            }
        }

        private void InitializeComponent()
        {
            chkEnabled = new CheckBox();
            chkPreSanction = new CheckBox();
            chkPostSanction = new CheckBox();
            grdItems = new DataGridView();
            SuspendLayout();

            chkEnabled.Name = "chkEnabled";
            chkEnabled.Text = "Count project costs in the project's total";
            chkEnabled.SetBounds(12, 8, 300, 22);
            chkPreSanction.Name = "chkPreSanction";
            chkPreSanction.Text = "Pre-sanction costs";
            chkPreSanction.SetBounds(330, 8, 150, 22);
            chkPostSanction.Name = "chkPostSanction";
            chkPostSanction.Text = "Post-sanction costs";
            chkPostSanction.SetBounds(490, 8, 150, 22);
            grdItems.Name = "grdItems";
            grdItems.SetBounds(12, 36, 676, 220);
            grdItems.AllowUserToAddRows = false;
            grdItems.AllowUserToDeleteRows = false;
            grdItems.RowHeadersVisible = false;
            grdItems.Columns.Add(new DataGridViewCheckBoxColumn { Name = "colEnabled", HeaderText = "Counted", Width = 60 });
            grdItems.Columns.Add("colSanction", "Spent");
            grdItems.Columns.Add("colName", "Item");
            grdItems.Columns.Add("colPercentage", "Share (%)");
            grdItems.Columns.Add("colBasis", "Share of");
            grdItems.Columns.Add("colCost", "Cost (millions)");
            grdItems.Columns[2].Width = 200;
            foreach (DataGridViewColumn column in grdItems.Columns)
            {
                column.ReadOnly = column.Index != 0 && column.Index != _cPERCENTAGE_COLUMN;
            }
            grdItems.CellEndEdit += new DataGridViewCellEventHandler(grdItems_CellEndEdit);

            Text = "Project costs";
            ClientSize = new Size(700, 264 + pnlButtons.Height);
            Controls.Add(chkEnabled);
            Controls.Add(chkPreSanction);
            Controls.Add(chkPostSanction);
            Controls.Add(grdItems);
            Name = "frmProjectCost";
            ResumeLayout(false);
        }
    }
}
