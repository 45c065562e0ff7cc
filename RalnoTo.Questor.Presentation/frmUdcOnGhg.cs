/*
 * Shows an editing dialog for a user-defined onshore greenhouse-gas sub-component with three
 * yearly emission values: combustion, flaring, and venting with fugitives. The constructor creates
 * the controls, casts the sub-component, keeps it both as the model and as the technical engine,
 * and binds each text box to one named property. One shared unit abbreviation, read once, labels
 * all three values.
 */
using System.Drawing;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using System.Windows.Forms;
using RalnoTo.Questor.Presentation.QValueControls;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Presentation
{
    public class frmUdcOnGhg : RalnoTo.Questor.CoreUI.frmQValueSubComponentBase
	{
		private UserDefinedOnshoreGhg _Ghg;
		private IQTechnicalEngine _GhgTE;
		private System.Windows.Forms.GroupBox grpProdEmission;
		private QValueTextBox qValueCombustionEmission;
		private QValueTextBox qValueFlaringEmission;
		private QValueTextBox qValueVentingFugitiveEmission;
		private Label lblVentingFugitiveEmissionUnit;
		private Label lblCombussionEmissionUnit;
		private Label lblFlaringEmissionUnit;
		private System.ComponentModel.Container components = null;

        public frmUdcOnGhg(RalnoTo.Questor.Domain.Component.QFieldDevSubComponent subComponent
            , RalnoTo.Questor.Domain.Component.QFieldDevComponent parentComponent)
			: base(subComponent, parentComponent)
		{
			// Must run first so the controls exist before they are bound.
			InitializeComponent();
			// Throws InvalidCastException unless the sub-component is a UserDefinedOnshoreGhg.
			_Ghg = (UserDefinedOnshoreGhg) subComponent;
			// Assigns the same object back through the Ghg property, whose setter only stores it.
			Ghg = _Ghg;
			_GhgTE = _Ghg;
			this.InitializeQValueControls();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null) 
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeQValueControls()
		{
			// All three bindings and the unit label come from this single property set of the same
			// object.
			QProperties prop = _GhgTE.Properties;

			// Ties the container to this component so edits are synchronised with it.
			qvalcntMain.ComponentForSynchronisation = _Ghg;

			this.qValueCombustionEmission.QValue = prop["CombustionEmission"];
			this.qValueFlaringEmission.QValue = prop["FlaringEmission"];
			this.qValueVentingFugitiveEmission.QValue = prop["VentingFugitiveEmission"];
	
			QValue qval = prop["EmissionUnitAbbr"];
			// A null unit shows an empty label instead of the "<Unit>" placeholder; all three
			// emissions share one unit.
			string unitAbbr = (qval.IsNull == true ? "" : qval.ToString());
			this.lblCombussionEmissionUnit.Text = unitAbbr;
			this.lblFlaringEmissionUnit.Text = unitAbbr;
			this.lblVentingFugitiveEmissionUnit.Text = unitAbbr;
		}

		/// <summary>
		/// Setting this does not rebind the controls, which keep the properties read in the
		/// constructor.
		/// </summary>
		public UserDefinedOnshoreGhg Ghg
		{
			get { return _Ghg; }
			set { _Ghg = value; }
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Lays out one group box holding three value boxes, each with its unit label. Layout of
		/// the container, button panel, group and form is suspended while children are added, then
		/// resumed at the end.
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
            ((System.Windows.Forms.Control)this.qvalcntMain).SuspendLayout();
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.SuspendLayout();
            this.grpProdEmission.SuspendLayout();
            base.SuspendLayout();
            // 
            // qvalcntMain
            // 
            ((System.Windows.Forms.Control)this.qvalcntMain).Controls.Add((System.Windows.Forms.Control)this.grpProdEmission);
            ((System.Windows.Forms.Control)this.qvalcntMain).Margin = new System.Windows.Forms.Padding(4);
            ((System.Windows.Forms.Control)this.qvalcntMain).Size = new System.Drawing.Size(603, 307);
            // 
            // pnlButtons
            // 
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.Location = new System.Drawing.Point(0, 307);
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.Margin = new System.Windows.Forms.Padding(2);
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.Size = new System.Drawing.Size(603, 38);
            // 
            // cmdOK
            // 
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).cmdOK.Location = new System.Drawing.Point(613, 8);
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).cmdOK.Margin = new System.Windows.Forms.Padding(2);
            // 
            // cmdCancel
            // 
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).cmdCancel.Location = new System.Drawing.Point(713, 8);
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            // 
            // grpProdEmission
            // 
            this.grpProdEmission.Controls.Add(this.lblVentingFugitiveEmissionUnit);
            this.grpProdEmission.Controls.Add(this.lblFlaringEmissionUnit);
            this.grpProdEmission.Controls.Add((System.Windows.Forms.Control)this.qValueVentingFugitiveEmission);
            this.grpProdEmission.Controls.Add((System.Windows.Forms.Control)this.qValueFlaringEmission);
            this.grpProdEmission.Controls.Add(this.lblCombussionEmissionUnit);
            this.grpProdEmission.Controls.Add((System.Windows.Forms.Control)this.qValueCombustionEmission);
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
            ((System.Windows.Forms.Control)this.qValueVentingFugitiveEmission).Location = new System.Drawing.Point(12, 99);
            this.qValueVentingFugitiveEmission.Margin1 = 220;
            this.qValueVentingFugitiveEmission.Margin2 = 300;
            this.qValueVentingFugitiveEmission.Name = "qValueVentingFugitiveEmission";
            ((System.Windows.Forms.Control)this.qValueVentingFugitiveEmission).Size = new System.Drawing.Size(301, 30);
            ((System.Windows.Forms.Control)this.qValueVentingFugitiveEmission).TabIndex = 5;
            // 
            // qValueFlaringEmission
            // 
            this.qValueFlaringEmission.Caption = "Flaring emissions per year";
            ((System.Windows.Forms.Control)this.qValueFlaringEmission).Location = new System.Drawing.Point(12, 69);
            this.qValueFlaringEmission.Margin1 = 220;
            this.qValueFlaringEmission.Margin2 = 300;
            this.qValueFlaringEmission.Name = "qValueFlaringEmission";
            ((System.Windows.Forms.Control)this.qValueFlaringEmission).Size = new System.Drawing.Size(301, 25);
            ((System.Windows.Forms.Control)this.qValueFlaringEmission).TabIndex = 3;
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
            ((System.Windows.Forms.Control)this.qValueCombustionEmission).Location = new System.Drawing.Point(12, 39);
            this.qValueCombustionEmission.Margin1 = 220;
            this.qValueCombustionEmission.Margin2 = 300;
            this.qValueCombustionEmission.Name = "qValueCombustionEmission";
            ((System.Windows.Forms.Control)this.qValueCombustionEmission).Size = new System.Drawing.Size(301, 24);
            ((System.Windows.Forms.Control)this.qValueCombustionEmission).TabIndex = 1;
            // 
            // frmUdcOnGhg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(603, 345);
            this.Margin = new System.Windows.Forms.Padding(7);
            this.Name = "frmUdcOnGhg";
            this.Text = "GHG emissions";
            ((System.Windows.Forms.Control)this.qvalcntMain).ResumeLayout(false);
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.ResumeLayout(false);
            this.grpProdEmission.ResumeLayout(false);
            base.ResumeLayout(false);

        }
		#endregion
	}
}
