using System.ComponentModel;
using System.Drawing;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.Presentation.QValueControls;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
    /// Summary description for frmUdcOffGhg.
	/// </summary>
    partial class frmUdcOffGhg : CoreUI.frmQValueSubComponentBase
	{
        private System.Windows.Forms.GroupBox grpProdEmission;
        private RalnoTo.Questor.Presentation.QValueControls.QValueTextBox qValueCombustionEmission;
        private RalnoTo.Questor.Presentation.QValueControls.QValueTextBox qValueFlaringEmission;
        private RalnoTo.Questor.Presentation.QValueControls.QValueTextBox qValueVentingFugitiveEmission;
        private System.Windows.Forms.Label lblVentingFugitiveEmissionUnit;
        private System.Windows.Forms.Label lblCombussionEmissionUnit;
        private System.Windows.Forms.Label lblFlaringEmissionUnit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Windows Form code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.grpProdEmission = new System.Windows.Forms.GroupBox();
            this.lblVentingFugitiveEmissionUnit = new System.Windows.Forms.Label();
            this.lblFlaringEmissionUnit = new System.Windows.Forms.Label();
            this.qValueVentingFugitiveEmission = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.qValueFlaringEmission = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.lblCombussionEmissionUnit = new System.Windows.Forms.Label();
            this.qValueCombustionEmission = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.qvalcntMain.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.grpProdEmission.SuspendLayout();
            this.SuspendLayout();
            // 
            // qvalcntMain
            // 
            this.qvalcntMain.Controls.Add(this.grpProdEmission);
            this.qvalcntMain.Margin = new System.Windows.Forms.Padding(4);
            this.qvalcntMain.Size = new System.Drawing.Size(603, 307);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Location = new System.Drawing.Point(0, 307);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(2);
            this.pnlButtons.Size = new System.Drawing.Size(603, 38);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(613, 8);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(2);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(713, 8);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            // 
            // grpProdEmission
            // 
            this.grpProdEmission.Controls.Add(this.lblVentingFugitiveEmissionUnit);
            this.grpProdEmission.Controls.Add(this.lblFlaringEmissionUnit);
            this.grpProdEmission.Controls.Add(this.qValueVentingFugitiveEmission);
            this.grpProdEmission.Controls.Add(this.qValueFlaringEmission);
            this.grpProdEmission.Controls.Add(this.lblCombussionEmissionUnit);
            this.grpProdEmission.Controls.Add(this.qValueCombustionEmission);
            this.grpProdEmission.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpProdEmission.Location = new System.Drawing.Point(8, 8);
            this.grpProdEmission.Name = "grpProdEmission";
            this.grpProdEmission.Size = new System.Drawing.Size(588, 289);
            this.grpProdEmission.TabIndex = 0;
            this.grpProdEmission.TabStop = false;
            this.grpProdEmission.Text = "Production emissions";
            // 
            // lblVentingFugitiveEmissionUnit
            // 
            this.lblVentingFugitiveEmissionUnit.Location = new System.Drawing.Point(316, 98);
            this.lblVentingFugitiveEmissionUnit.Name = "lblVentingFugitiveEmissionUnit";
            this.lblVentingFugitiveEmissionUnit.Size = new System.Drawing.Size(46, 22);
            this.lblVentingFugitiveEmissionUnit.TabIndex = 6;
            this.lblVentingFugitiveEmissionUnit.Text = "<Unit>";
            this.lblVentingFugitiveEmissionUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFlaringEmissionUnit
            // 
            this.lblFlaringEmissionUnit.Location = new System.Drawing.Point(316, 68);
            this.lblFlaringEmissionUnit.Name = "lblFlaringEmissionUnit";
            this.lblFlaringEmissionUnit.Size = new System.Drawing.Size(46, 22);
            this.lblFlaringEmissionUnit.TabIndex = 4;
            this.lblFlaringEmissionUnit.Text = "<Unit>";
            this.lblFlaringEmissionUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValueVentingFugitiveEmission
            // 
            this.qValueVentingFugitiveEmission.Caption = "Venting && fugitives emissions per year";
            this.qValueVentingFugitiveEmission.Location = new System.Drawing.Point(12, 99);
            this.qValueVentingFugitiveEmission.Margin1 = 220;
            this.qValueVentingFugitiveEmission.Margin2 = 300;
            this.qValueVentingFugitiveEmission.Name = "qValueVentingFugitiveEmission";
            this.qValueVentingFugitiveEmission.Size = new System.Drawing.Size(301, 30);
            this.qValueVentingFugitiveEmission.TabIndex = 5;
            // 
            // qValueFlaringEmission
            // 
            this.qValueFlaringEmission.Caption = "Flaring emissions per year";
            this.qValueFlaringEmission.Location = new System.Drawing.Point(12, 69);
            this.qValueFlaringEmission.Margin1 = 220;
            this.qValueFlaringEmission.Margin2 = 300;
            this.qValueFlaringEmission.Name = "qValueFlaringEmission";
            this.qValueFlaringEmission.Size = new System.Drawing.Size(301, 25);
            this.qValueFlaringEmission.TabIndex = 3;
            // 
            // lblCombussionEmissionUnit
            // 
            this.lblCombussionEmissionUnit.Location = new System.Drawing.Point(316, 38);
            this.lblCombussionEmissionUnit.Name = "lblCombussionEmissionUnit";
            this.lblCombussionEmissionUnit.Size = new System.Drawing.Size(46, 22);
            this.lblCombussionEmissionUnit.TabIndex = 2;
            this.lblCombussionEmissionUnit.Text = "<Unit>";
            this.lblCombussionEmissionUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValueCombustionEmission
            // 
            this.qValueCombustionEmission.Caption = "Combustion emissions per year";
            this.qValueCombustionEmission.Location = new System.Drawing.Point(12, 39);
            this.qValueCombustionEmission.Margin1 = 220;
            this.qValueCombustionEmission.Margin2 = 300;
            this.qValueCombustionEmission.Name = "qvalTxtCombustionEmission";
            this.qValueCombustionEmission.Size = new System.Drawing.Size(301, 24);
            this.qValueCombustionEmission.TabIndex = 1;
            // 
            // frmUdcOffGhg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(603, 345);
            this.Margin = new System.Windows.Forms.Padding(7);
            this.Name = "frmUdcOffGhg";
            this.Text = "GHG emissions";
            this.qvalcntMain.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.grpProdEmission.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		
	}
}
