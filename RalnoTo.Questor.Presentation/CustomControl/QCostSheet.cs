using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation.CustomControl
{
    /// <summary>
    /// The sheet shown in place of the schematic while a component's costs are edited: one row a
    /// cost of its cost tree, indented under the cost it adds to. A cost the user types in is
    /// locked, so that the calculation keeps it, and the costs it adds to follow at once; the
    /// context menu locks and unlocks a cost and comments on it. OK (Accept) and Cancel close the
    /// sheet; the window keeps or undoes the edits when Closed is raised.
    /// </summary>
    internal class QCostSheet : UserControl
    {
        #region types
        public delegate void ClosedEventHandler(QFieldDevComponent component, bool cancel);
        #endregion

        #region variables
        private const int _cCOLUMN_NAME = 0;
        private const int _cCOLUMN_COST = 1;
        private const int _cCOLUMN_LOCKED = 2;
        private const int _cCOLUMN_COMMENT = 3;
        private static readonly float[] _columnWidths = { 150, 90, 50, 200 };
        private const string _cCOST_FORMAT = "#,##0";

        private Label lblTitle;
        private FpSpread fpsCosts;
        private Panel pnlButtons;
        private Button cmdOK;
        private Button cmdCancel;
        private ContextMenuStrip ctxmnuCost;
        private ToolStripMenuItem ctxmnuLock;
        private ToolStripMenuItem ctxmnuUnlock;
        private ToolStripMenuItem ctxmnuComment;
        private ToolStripMenuItem ctxmnuRemoveComment;

        private QFieldDevComponent _component;
        private qceDisplay _display;
        private bool _editable;
        /// <summary>
        /// The cost of each row of the sheet; the first row holds the column captions.
        /// </summary>
        private readonly List<QCostValue> _rowCosts = new List<QCostValue>();
        #endregion

        #region events
        /// <summary>
        /// Raised when the sheet closes: cancel is false after Accept, true after Cancel.
        /// </summary>
        public event ClosedEventHandler Closed;

        /// <summary>
        /// Raised for the input controls that follow the sheet, as it closes and before Closed.
        /// </summary>
        public event EventHandler ClosedSub;

        /// <summary>
        /// Raised by Accept before the edits are kept; a handler may stop it.
        /// </summary>
        public event EventHandler<CostSheetPreApplyEventArgs> PreApply;
        #endregion

        public QCostSheet()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblTitle = new Label();
            fpsCosts = new FpSpread();
            pnlButtons = new Panel();
            cmdOK = new Button();
            cmdCancel = new Button();
            ctxmnuCost = new ContextMenuStrip();
            ctxmnuLock = new ToolStripMenuItem();
            ctxmnuUnlock = new ToolStripMenuItem();
            ctxmnuComment = new ToolStripMenuItem();
            ctxmnuRemoveComment = new ToolStripMenuItem();
            pnlButtons.SuspendLayout();
            SuspendLayout();

            lblTitle.Dock = DockStyle.Top;
            lblTitle.Font = new Font(Font, FontStyle.Bold);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(320, 24);
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;

            fpsCosts.Dock = DockStyle.Fill;
            fpsCosts.Name = "fpsCosts";
            fpsCosts.ContextMenuStrip = ctxmnuCost;
            fpsCosts.Change += new EventHandler<ChangeEventArgs>(fpsCosts_Change);

            ctxmnuLock.Name = "ctxmnuLock";
            ctxmnuLock.Text = "Lock cost";
            ctxmnuLock.Click += new EventHandler(ctxmnuLock_Click);
            ctxmnuUnlock.Name = "ctxmnuUnlock";
            ctxmnuUnlock.Text = "Unlock cost";
            ctxmnuUnlock.Click += new EventHandler(ctxmnuUnlock_Click);
            ctxmnuComment.Name = "ctxmnuComment";
            ctxmnuComment.Text = "Comment...";
            ctxmnuComment.Click += new EventHandler(ctxmnuComment_Click);
            ctxmnuRemoveComment.Name = "ctxmnuRemoveComment";
            ctxmnuRemoveComment.Text = "Remove comment";
            ctxmnuRemoveComment.Click += new EventHandler(ctxmnuRemoveComment_Click);
            ctxmnuCost.Items.AddRange(new ToolStripItem[] { ctxmnuLock, ctxmnuUnlock, ctxmnuComment, ctxmnuRemoveComment });
            ctxmnuCost.Opening += new System.ComponentModel.CancelEventHandler(ctxmnuCost_Opening);

            cmdOK.Name = "cmdOK";
            cmdOK.Text = "OK";
            cmdOK.Size = new Size(75, 23);
            cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdOK.Location = new Point(154, 6);
            cmdOK.Click += new EventHandler(cmdOK_Click);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Text = "Cancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdCancel.Location = new Point(236, 6);
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            // Cancel undoes the edits even while a box holds a value that is refused; Mono
            // validates the focused box when the button or any container of it causes validation.
            cmdCancel.CausesValidation = false;
            pnlButtons.CausesValidation = false;
            CausesValidation = false;

            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(320, 36);
            pnlButtons.Controls.Add(cmdOK);
            pnlButtons.Controls.Add(cmdCancel);

            Controls.Add(fpsCosts);
            Controls.Add(lblTitle);
            Controls.Add(pnlButtons);
            Name = "QCostSheet";
            Size = new Size(320, 375);
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region properties
        /// <summary>
        /// When true, the columns are widened for a screen of more than 96 dots an inch.
        /// </summary>
        public bool ScaleForScreenDpi { get; set; }
        #endregion

        #region showing
        /// <summary>
        /// Shows the capital cost tree of the component, with the caption after its name; the
        /// costs can be edited when editable is true.
        /// </summary>
        public void Reset(QFieldDevComponent component, string caption, bool editable)
        {
            Show(component, ((IQCostEngine)component).RootCostValue, "Costs", caption, editable);
        }

        /// <summary>
        /// Shows the decommissioning cost tree of the component, as Reset does its capital costs.
        /// A component decommissioned from the default shares of its capex shows the costs those
        /// give, which are changed through the project's decommissioning options, not here.
        /// </summary>
        public void ResetDecomm(QFieldDevComponent component, string caption, bool editable)
        {
            IQDecommCostEngine decomm = component as IQDecommCostEngine;
            if (decomm != null)
            {
                Show(component, decomm.RootCostValue, "Decommissioning costs", caption, editable);
                return;
            }
            Dictionary<string, double> costs = DomainManager.Instance().Project.GetDecommCosts(component);
            QCostValue defaultCosts = new QCostValue("Total", costs.Keys.ToArray());
            foreach (KeyValuePair<string, double> cost in costs)
            {
                defaultCosts.ReturnQCostValue(cost.Key).CostValue = (decimal)cost.Value;
            }
            Show(component, defaultCosts, "Decommissioning costs", caption, false);
        }

        private void Show(QFieldDevComponent component, QCostValue rootCostValue, string sheetName, string caption, bool editable)
        {
            _component = component;
            _display = new qceDisplay(rootCostValue);
            _editable = editable;
            lblTitle.Text = component.Alias + " - " + sheetName + (string.IsNullOrEmpty(caption) ? string.Empty : " - " + caption);

            SheetView sheet = new SheetView(sheetName);
            sheet.Protect = true;
            float scale = 1;
            if (ScaleForScreenDpi)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    scale = Math.Max(graphics.DpiX / 96f, 1);
                }
            }
            for (int column = 0; column < _columnWidths.Length; column++)
            {
                sheet.Columns[column].Width = _columnWidths[column] * scale;
            }
            sheet.Cells[0, _cCOLUMN_NAME].Text = "Cost item";
            sheet.Cells[0, _cCOLUMN_COST].Text = "Cost";
            sheet.Cells[0, _cCOLUMN_LOCKED].Text = "Locked";
            sheet.Cells[0, _cCOLUMN_COMMENT].Text = "Comment";
            sheet.Cells[0, 0, 0, _cCOLUMN_COMMENT].Font = lblTitle.Font;

            _rowCosts.Clear();
            _rowCosts.Add(null);
            AddRows(sheet, _display.RootCostValue, 0);
            sheet.RowCount = _rowCosts.Count;
            sheet.ColumnCount = _columnWidths.Length;

            fpsCosts.Sheets.Clear();
            fpsCosts.Sheets.Add(sheet);
            fpsCosts.ActiveSheetIndex = 0;
            RefreshCosts();
        }

        private void AddRows(SheetView sheet, QCostValue costValue, int depth)
        {
            int row = _rowCosts.Count;
            _rowCosts.Add(costValue);
            sheet.Cells[row, _cCOLUMN_NAME].Text = new string(' ', 4 * depth) + costValue.Name;
            Cell costCell = sheet.Cells[row, _cCOLUMN_COST];
            costCell.Locked = !_editable;
            costCell.Tag = new CostSheetCellData(null, costValue.UserComment);
            foreach (System.Collections.DictionaryEntry lineItem in costValue.LineItems)
            {
                AddRows(sheet, (QCostValue)lineItem.Value, depth + 1);
            }
        }

        /// <summary>
        /// Shows what each cost holds now, its lock and its comment.
        /// </summary>
        private void RefreshCosts()
        {
            SheetView sheet = fpsCosts.ActiveSheet;
            for (int row = 1; row < _rowCosts.Count; row++)
            {
                QCostValue costValue = _rowCosts[row];
                Cell costCell = sheet.Cells[row, _cCOLUMN_COST];
                costCell.Value = ((double)costValue.CostValue).ToString(_cCOST_FORMAT);
                costCell.HorizontalAlignment = CellHorizontalAlignment.Right;
                costCell.BackColor = costValue.IsLocked ? Color.Gold : Color.Empty;
                sheet.Cells[row, _cCOLUMN_LOCKED].Text = costValue.IsLocked ? "Yes" : string.Empty;
                UserComment comment = ((CostSheetCellData)costCell.Tag).UserComment;
                sheet.Cells[row, _cCOLUMN_COMMENT].Text = comment == null ? string.Empty : comment.Text;
                costCell.Note = comment == null ? null : comment.Text;
            }
            fpsCosts.Invalidate();
        }
        #endregion

        #region closing
        /// <summary>
        /// Keeps the edits, unless a PreApply handler stops it, and closes the sheet.
        /// </summary>
        /// <returns>false when a handler stopped it; the sheet then stays open.</returns>
        public bool Accept()
        {
            if (_component == null)
            {
                return true;
            }
            // A cost still being typed is taken first.
            fpsCosts.EditMode = false;
            CostSheetPreApplyEventArgs args = new CostSheetPreApplyEventArgs();
            if (PreApply != null)
            {
                PreApply(this, args);
            }
            if (args.Cancel)
            {
                return false;
            }
            CloseSheet(false);
            return true;
        }

        /// <summary>
        /// Closes the sheet; the window undoes the edits.
        /// </summary>
        public void Cancel()
        {
            if (_component != null)
            {
                CloseSheet(true);
            }
        }

        private void CloseSheet(bool cancel)
        {
            QFieldDevComponent component = _component;
            _component = null;
            if (ClosedSub != null)
            {
                ClosedSub(this, EventArgs.Empty);
            }
            if (Closed != null)
            {
                Closed(component, cancel);
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Accept();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }
        #endregion

        #region editing
        /// <summary>
        /// The cost of the active row; null on the caption row or with no sheet shown.
        /// </summary>
        private QCostValue ActiveCost
        {
            get
            {
                SheetView sheet = fpsCosts.ActiveSheet;
                int row = sheet == null ? 0 : sheet.ActiveRowIndex;
                return row > 0 && row < _rowCosts.Count ? _rowCosts[row] : null;
            }
        }

        /// <summary>
        /// A number typed into a cost becomes the cost, locked; anything else is not taken.
        /// </summary>
        private void fpsCosts_Change(object sender, ChangeEventArgs e)
        {
            if (e.Column == _cCOLUMN_COST && e.Row > 0 && e.Row < _rowCosts.Count && e.View.Cells[e.Row, e.Column].Value is double)
            {
                QCostValue costValue = _rowCosts[e.Row];
                costValue.IsLocked = false;
                costValue.CostValue = (decimal)(double)e.View.Cells[e.Row, e.Column].Value;
                costValue.IsLocked = true;
            }
            Recalculate();
        }

        private void ctxmnuCost_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            QCostValue costValue = ActiveCost;
            e.Cancel = costValue == null || !_editable;
            if (!e.Cancel)
            {
                ctxmnuLock.Enabled = !costValue.IsLocked;
                ctxmnuUnlock.Enabled = costValue.IsLocked;
                ctxmnuRemoveComment.Enabled = costValue.UserComment != null;
            }
        }

        private void ctxmnuLock_Click(object sender, EventArgs e)
        {
            ActiveCost.IsLocked = true;
            Recalculate();
        }

        /// <summary>
        /// The cost is set by the calculation again; a cost with line items is their sum again.
        /// </summary>
        private void ctxmnuUnlock_Click(object sender, EventArgs e)
        {
            ActiveCost.IsLocked = false;
            Recalculate();
        }

        /// <summary>
        /// The component is calculated again with the edit, so that the costs worked out from it,
        /// and what shows them, follow at once.
        /// </summary>
        private void Recalculate()
        {
            _component.CalculateMeOnly();
            RefreshCosts();
        }

        private void ctxmnuComment_Click(object sender, EventArgs e)
        {
            QCostValue costValue = ActiveCost;
            using (frmAnnotationEdit frm = new frmAnnotationEdit(costValue.UserComment == null ? string.Empty : costValue.UserComment.Text))
            {
                frm.Caption = "Comment on " + costValue.Name.Trim();
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    SetComment(frm.AnnotationText.Trim().Length == 0 ? null : new UserComment(frm.AnnotationText));
                }
            }
        }

        private void ctxmnuRemoveComment_Click(object sender, EventArgs e)
        {
            SetComment(null);
        }

        private void SetComment(UserComment comment)
        {
            Cell costCell = fpsCosts.ActiveSheet.Cells[fpsCosts.ActiveSheet.ActiveRowIndex, _cCOLUMN_COST];
            CostSheetCellData cellData = new CostSheetCellData((CostSheetCellData)costCell.Tag, comment);
            costCell.Tag = cellData;
            ActiveCost.UserComment = cellData.UserComment;
            RefreshCosts();
        }
        #endregion
    }
}
