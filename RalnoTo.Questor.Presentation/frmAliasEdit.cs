/*
 * A dialog that edits one component's alias. The text box starts with the component's current
 * alias. OK stays enabled only while the trimmed text is not empty. Clicking OK writes the trimmed
 * text back to the component.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Renames a component: OK gives the component the name typed, which may not be empty.
    /// </summary>
    internal class frmAliasEdit : frmQuestorDialog
    {
        private readonly QFieldDevComponent _component;
        private Label lblAlias;
        private TextBox txtAlias;

        public frmAliasEdit(string caption, QFieldDevComponent component)
        {
            _component = component;
            // The controls exist only after InitializeComponent, so the caption and text box can
            // be set only after this call.
            InitializeComponent();
            Text = caption;
            // The TextChanged handler is already attached, so a non-empty alias sets OK's state
            // here.
            txtAlias.Text = component.Alias;
        }

        private void InitializeComponent()
        {
            lblAlias = new Label();
            txtAlias = new TextBox();
            SuspendLayout();

            lblAlias.AutoSize = true;
            lblAlias.Location = new Point(12, 15);
            lblAlias.Name = "lblAlias";
            lblAlias.Text = "Name";

            txtAlias.Location = new Point(60, 12);
            txtAlias.Name = "txtAlias";
            txtAlias.Size = new Size(220, 20);
            txtAlias.TabIndex = 0;
            txtAlias.TextChanged += new EventHandler(txtAlias_TextChanged);

            cmdOK.Click += new EventHandler(cmdOK_Click);
            ClientSize = new Size(292, 82);
            Controls.Add(lblAlias);
            Controls.Add(txtAlias);
            ResumeLayout(false);
        }

        private void txtAlias_TextChanged(object sender, EventArgs e)
        {
            // Trimming means text made only of spaces also disables OK.
            cmdOK.Enabled = txtAlias.Text.Trim().Length > 0;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // For example, " Pump A " is stored as "Pump A".
            _component.Alias = txtAlias.Text.Trim();
        }
    }
}
