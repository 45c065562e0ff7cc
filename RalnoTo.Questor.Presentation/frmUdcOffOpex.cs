/*
 * Shows an editing dialog for a user-defined OPEX sub-component. The constructor builds the
 * designer controls, casts the sub-component, and then binds each cost control to one entry of the
 * component's property set. The same object is held both as the OPEX model and as the technical
 * engine whose Properties supply the values, and the main value container synchronises with it.
 * One group holds six cost text boxes, an insurance check box and a workover interval box. All six
 * currency labels receive one shared currency abbreviation, read once at construction.
 */
using System.Drawing;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using System.Windows.Forms;
using RalnoTo.Questor.Presentation.QValueControls;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Presentation
{
    public class frmUdcOffOpex : RalnoTo.Questor.CoreUI.frmQValueSubComponentBase
	{
		/// <summary>
		/// Holds the sub-component after the cast; _OpexTE refers to the same object through its
		/// engine interface.
		/// </summary>
		private UserDefinedOpex _Opex;
		private IQTechnicalEngine _OpexTE;
		private System.Windows.Forms.GroupBox grpOpex;
        private QValueTextBox qValuePersonnelCost;
        private System.Windows.Forms.Label lblPersonnelCostCurrency;
		private System.ComponentModel.Container components = null;
        private Label lblCosts;
        private Label lblLogisticCostCurrency;
        private QValueTextBox qValueLogisticCost;
        private Label lblConsumableCostCurrency;
        private QValueTextBox qValueConsumablesCost;
        private Label lblInspectionMaintenanceCostCurrency;
        private QValueTextBox qValueInspectionMaintenanceCost;
        private Label lblFieldProjectCostCurrency;
        private QValueTextBox qValueFieldProjectCost;
        private Label lblWellWorkerCostCurrency;
        private QValueTextBox qValueWellWorkOverCost;
        private QValueCheckBox qValueInsuranceCost;
        private Label lblWorkoverIntervalUnit;
        private Label lblWorkoverInterval;
        private QValueTextBox qValueWorkoverInterval;

        public frmUdcOffOpex(RalnoTo.Questor.Domain.Component.QFieldDevSubComponent subComponent
            , RalnoTo.Questor.Domain.Component.QFieldDevComponent parentComponent)
			: base(subComponent, parentComponent)
		{
			// Must run before InitializeQValueControls, which writes into the controls this call
			// creates.
			InitializeComponent();
			// Throws InvalidCastException unless the sub-component is a UserDefinedOpex; the
			// dialog only supports that type.
			_Opex = (UserDefinedOpex) subComponent;
			Opex = _Opex;
            // The same object serves as the technical engine whose Properties feed the controls.
            _OpexTE = _Opex;
			InitializeQValueControls();
		}

		/// <summary>
		/// Releases the designer container when disposing is true, then always lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Binds each control to its named property; a misspelt key would bind the wrong value or
		/// none.
		/// </summary>
		private void InitializeQValueControls()
		{
			// Every lookup below reads from this one property set, so all bindings come from the
			// same object.
			QProperties prop = _OpexTE.Properties;

			// Makes the main container synchronise edits with this OPEX object.
			this.qvalcntMain.ComponentForSynchronisation = _Opex;

            this.qValuePersonnelCost.QValue = prop["PersonnelCost"];
            this.qValueInspectionMaintenanceCost.QValue = prop["InspectionMaintenanceCost"];
            this.qValueConsumablesCost.QValue = prop["ConsumableCost"];
            this.qValueLogisticCost.QValue = prop["LogisticCost"];
            this.qValueWellWorkOverCost.QValue = prop["WellWorkoverCost"];
            // Insurance is an on/off option bound to a check box, so it gets no currency label.
            this.qValueInsuranceCost.QValue = prop["InsuranceCost"];
            // The interval's unit label keeps its fixed "year" text and is not taken from the
            // properties.
            this.qValueWorkoverInterval.QValue = prop["WorkoverInterval"];
            this.qValueFieldProjectCost.QValue = prop["FieldProjectCost"];

            QValue qval = prop["CurrencyAbbreviation"];
            // A null currency leaves the labels empty rather than keeping the "<Curr>"
            // placeholder. All six cost labels share this one currency.
            string CurrencyAbbr = (qval.IsNull == true ? "" : qval.ToString());

            this.lblPersonnelCostCurrency.Text = CurrencyAbbr;
            this.lblInspectionMaintenanceCostCurrency.Text = CurrencyAbbr;
            this.lblConsumableCostCurrency.Text = CurrencyAbbr;
            this.lblLogisticCostCurrency.Text = CurrencyAbbr;
            this.lblWellWorkerCostCurrency.Text = CurrencyAbbr;
            this.lblFieldProjectCostCurrency.Text = CurrencyAbbr;
        }

		/// <summary>
		/// Setting this only replaces the field; the controls stay bound to the properties read at
		/// construction.
		/// </summary>
		public UserDefinedOpex Opex
		{
			get { return _Opex; }
			set { _Opex = value; }
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds and places every control. Layout of the container, button panel, group and form
		/// is suspended while children are added, then resumed with false at the end, and only the
		/// group is laid out explicitly. Base-class members such as pnlButtons and cmdOK are
		/// reached through casts to the base dialog types.
		/// </summary>
		private void InitializeComponent()
		{
            this.grpOpex = new System.Windows.Forms.GroupBox();
            this.lblWorkoverIntervalUnit = new System.Windows.Forms.Label();
            this.lblWorkoverInterval = new System.Windows.Forms.Label();
            this.qValueWorkoverInterval = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.qValueInsuranceCost = new RalnoTo.Questor.Presentation.QValueControls.QValueCheckBox();
            this.lblFieldProjectCostCurrency = new System.Windows.Forms.Label();
            this.qValueFieldProjectCost = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.lblWellWorkerCostCurrency = new System.Windows.Forms.Label();
            this.qValueWellWorkOverCost = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.lblLogisticCostCurrency = new System.Windows.Forms.Label();
            this.qValueLogisticCost = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.lblConsumableCostCurrency = new System.Windows.Forms.Label();
            this.qValueConsumablesCost = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.lblInspectionMaintenanceCostCurrency = new System.Windows.Forms.Label();
            this.qValueInspectionMaintenanceCost = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            this.lblCosts = new System.Windows.Forms.Label();
            this.lblPersonnelCostCurrency = new System.Windows.Forms.Label();
            this.qValuePersonnelCost = new RalnoTo.Questor.Presentation.QValueControls.QValueTextBox();
            ((System.Windows.Forms.Control)this.qvalcntMain).SuspendLayout();
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.SuspendLayout();
            this.grpOpex.SuspendLayout();
            base.SuspendLayout();
            // 
            // qvalcntMain
            // 			
            ((System.Windows.Forms.Control)this.qvalcntMain).Controls.Add((System.Windows.Forms.Control)this.grpOpex);
            ((System.Windows.Forms.Control)this.qvalcntMain).Size = new System.Drawing.Size(603, 307);
            // 
            // pnlButtons
            // 
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.Location = new System.Drawing.Point(0, 307);
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.Size = new System.Drawing.Size(603, 38);
            // 
            // cmdOK
            // 
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).cmdOK.Location = new System.Drawing.Point(247, 8);
            // 
            // cmdCancel
            // 
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).cmdCancel.Location = new System.Drawing.Point(327, 8);
            // 
            // grpOpex
            // 
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.lblWorkoverIntervalUnit);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.lblWorkoverInterval);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.qValueWorkoverInterval);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.qValueInsuranceCost);
            this.grpOpex.Controls.Add(this.lblFieldProjectCostCurrency);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.qValueFieldProjectCost);
            this.grpOpex.Controls.Add(this.lblWellWorkerCostCurrency);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.qValueWellWorkOverCost);
            this.grpOpex.Controls.Add(this.lblLogisticCostCurrency);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.qValueLogisticCost);
            this.grpOpex.Controls.Add(this.lblConsumableCostCurrency);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.qValueConsumablesCost);
            this.grpOpex.Controls.Add(this.lblInspectionMaintenanceCostCurrency);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.qValueInspectionMaintenanceCost);
            this.grpOpex.Controls.Add(this.lblCosts);
            this.grpOpex.Controls.Add(this.lblPersonnelCostCurrency);
            this.grpOpex.Controls.Add((System.Windows.Forms.Control)this.qValuePersonnelCost);
            this.grpOpex.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpOpex.Location = new System.Drawing.Point(8, 8);
            this.grpOpex.Name = "grpOpex";
            this.grpOpex.Size = new System.Drawing.Size(588, 289);
            this.grpOpex.TabIndex = 1;
            this.grpOpex.TabStop = false;
            this.grpOpex.Text = "OPEX categories";
            // 
            // lblWorkoverIntervalUnit
            // 
            this.lblWorkoverIntervalUnit.Location = new System.Drawing.Point(513, 158);
            this.lblWorkoverIntervalUnit.Name = "lblWorkoverIntervalUnit";
            this.lblWorkoverIntervalUnit.Size = new System.Drawing.Size(62, 22);
            this.lblWorkoverIntervalUnit.TabIndex = 15;
            this.lblWorkoverIntervalUnit.Text = "year";
            this.lblWorkoverIntervalUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWorkoverInterval
            // 
            this.lblWorkoverInterval.AutoSize = true;
            this.lblWorkoverInterval.Location = new System.Drawing.Point(416, 137);
            this.lblWorkoverInterval.Name = "lblWorkoverInterval";
            this.lblWorkoverInterval.Size = new System.Drawing.Size(91, 13);
            this.lblWorkoverInterval.TabIndex = 10;
            this.lblWorkoverInterval.Text = "Workover interval";
            this.lblWorkoverInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValueWorkoverInterval
            // 
            this.qValueWorkoverInterval.Caption = "";
            ((System.Windows.Forms.Control)this.qValueWorkoverInterval).Location = new System.Drawing.Point(403, 159);
            this.qValueWorkoverInterval.Margin1 = 20;
            this.qValueWorkoverInterval.Margin2 = 100;
            this.qValueWorkoverInterval.Name = "qValueWorkoverInterval";
            ((System.Windows.Forms.Control)this.qValueWorkoverInterval).Size = new System.Drawing.Size(104, 24);
            ((System.Windows.Forms.Control)this.qValueWorkoverInterval).TabIndex = 11;
            // 
            // qValueInsuranceCost
            // 
            this.qValueInsuranceCost.Caption = "Insurance costs";
            ((System.Windows.Forms.Control)this.qValueInsuranceCost).Location = new System.Drawing.Point(12, 189);
            ((System.Windows.Forms.Control)this.qValueInsuranceCost).Name = "qValueInsuranceCost";
            ((System.Windows.Forms.Control)this.qValueInsuranceCost).Size = new System.Drawing.Size(313, 24);
            ((System.Windows.Forms.Control)this.qValueInsuranceCost).TabIndex = 12;
            // 
            // lblFieldProjectCostCurrency
            // 
            this.lblFieldProjectCostCurrency.Location = new System.Drawing.Point(314, 218);
            this.lblFieldProjectCostCurrency.Name = "lblFieldProjectCostCurrency";
            this.lblFieldProjectCostCurrency.Size = new System.Drawing.Size(46, 22);
            this.lblFieldProjectCostCurrency.TabIndex = 14;
            this.lblFieldProjectCostCurrency.Text = "<Curr>";
            this.lblFieldProjectCostCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValueFieldProjectCost
            // 
            this.qValueFieldProjectCost.Caption = "Field/project costs per year";
            ((System.Windows.Forms.Control)this.qValueFieldProjectCost).Location = new System.Drawing.Point(12, 219);
            this.qValueFieldProjectCost.Margin1 = 220;
            this.qValueFieldProjectCost.Margin2 = 300;
            this.qValueFieldProjectCost.Name = "qValueFieldProjectCost";
            ((System.Windows.Forms.Control)this.qValueFieldProjectCost).Size = new System.Drawing.Size(301, 24);
            ((System.Windows.Forms.Control)this.qValueFieldProjectCost).TabIndex = 13;
            // 
            // lblWellWorkerCostCurrency
            // 
            this.lblWellWorkerCostCurrency.Location = new System.Drawing.Point(314, 158);
            this.lblWellWorkerCostCurrency.Name = "lblWellWorkerCostCurrency";
            this.lblWellWorkerCostCurrency.Size = new System.Drawing.Size(46, 22);
            this.lblWellWorkerCostCurrency.TabIndex = 9;
            this.lblWellWorkerCostCurrency.Text = "<Curr>";
            this.lblWellWorkerCostCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValueWellWorkOverCost
            // 
            this.qValueWellWorkOverCost.Caption = "Well/workover costs per event";
            ((System.Windows.Forms.Control)this.qValueWellWorkOverCost).Location = new System.Drawing.Point(12, 159);
            this.qValueWellWorkOverCost.Margin1 = 220;
            this.qValueWellWorkOverCost.Margin2 = 300;
            this.qValueWellWorkOverCost.Name = "qValueWellWorkOverCost";
            ((System.Windows.Forms.Control)this.qValueWellWorkOverCost).Size = new System.Drawing.Size(301, 24);
            ((System.Windows.Forms.Control)this.qValueWellWorkOverCost).TabIndex = 8;
            // 
            // lblLogisticCostCurrency
            // 
            this.lblLogisticCostCurrency.Location = new System.Drawing.Point(314, 128);
            this.lblLogisticCostCurrency.Name = "lblLogisticCostCurrency";
            this.lblLogisticCostCurrency.Size = new System.Drawing.Size(46, 22);
            this.lblLogisticCostCurrency.TabIndex = 7;
            this.lblLogisticCostCurrency.Text = "<Curr>";
            this.lblLogisticCostCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValueLogisticCost
            // 
            this.qValueLogisticCost.Caption = "Logistics costs per year";
            ((System.Windows.Forms.Control)this.qValueLogisticCost).Location = new System.Drawing.Point(12, 129);
            this.qValueLogisticCost.Margin1 = 220;
            this.qValueLogisticCost.Margin2 = 300;
            this.qValueLogisticCost.Name = "qValueLogisticCost";
            ((System.Windows.Forms.Control)this.qValueLogisticCost).Size = new System.Drawing.Size(301, 24);
            ((System.Windows.Forms.Control)this.qValueLogisticCost).TabIndex = 6;
            // 
            // lblConsumableCostCurrency
            // 
            this.lblConsumableCostCurrency.Location = new System.Drawing.Point(314, 98);
            this.lblConsumableCostCurrency.Name = "lblConsumableCostCurrency";
            this.lblConsumableCostCurrency.Size = new System.Drawing.Size(46, 22);
            this.lblConsumableCostCurrency.TabIndex = 5;
            this.lblConsumableCostCurrency.Text = "<Curr>";
            this.lblConsumableCostCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValueConsumablesCost
            // 
            this.qValueConsumablesCost.Caption = "Consumables costs per year at peak";
            ((System.Windows.Forms.Control)this.qValueConsumablesCost).Location = new System.Drawing.Point(12, 99);
            this.qValueConsumablesCost.Margin1 = 220;
            this.qValueConsumablesCost.Margin2 = 300;
            this.qValueConsumablesCost.Name = "qValueConsumablesCost";
            ((System.Windows.Forms.Control)this.qValueConsumablesCost).Size = new System.Drawing.Size(301, 24);
            ((System.Windows.Forms.Control)this.qValueConsumablesCost).TabIndex = 4;
            // 
            // lblInspectionMaintenanceCostCurrency
            // 
            this.lblInspectionMaintenanceCostCurrency.Location = new System.Drawing.Point(314, 68);
            this.lblInspectionMaintenanceCostCurrency.Name = "lblInspectionMaintenanceCostCurrency";
            this.lblInspectionMaintenanceCostCurrency.Size = new System.Drawing.Size(46, 22);
            this.lblInspectionMaintenanceCostCurrency.TabIndex = 3;
            this.lblInspectionMaintenanceCostCurrency.Text = "<Curr>";
            this.lblInspectionMaintenanceCostCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValueInspectionMaintenanceCost
            // 
            this.qValueInspectionMaintenanceCost.Caption = "Inspection and maintenance costs per year";
            ((System.Windows.Forms.Control)this.qValueInspectionMaintenanceCost).Location = new System.Drawing.Point(12, 69);
            this.qValueInspectionMaintenanceCost.Margin1 = 220;
            this.qValueInspectionMaintenanceCost.Margin2 = 300;
            this.qValueInspectionMaintenanceCost.Name = "qValueInspectionMaintenanceCost";
            ((System.Windows.Forms.Control)this.qValueInspectionMaintenanceCost).Size = new System.Drawing.Size(301, 24);
            ((System.Windows.Forms.Control)this.qValueInspectionMaintenanceCost).TabIndex = 2;
            // 
            // lblCosts
            // 
            this.lblCosts.Location = new System.Drawing.Point(254, 14);
            this.lblCosts.Name = "lblCosts";
            this.lblCosts.Size = new System.Drawing.Size(46, 22);
            this.lblCosts.TabIndex = 32;
            this.lblCosts.Text = "Costs";
            this.lblCosts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPersonnelCostCurrency
            // 
            this.lblPersonnelCostCurrency.Location = new System.Drawing.Point(314, 38);
            this.lblPersonnelCostCurrency.Name = "lblPersonnelCostCurrency";
            this.lblPersonnelCostCurrency.Size = new System.Drawing.Size(46, 22);
            this.lblPersonnelCostCurrency.TabIndex = 1;
            this.lblPersonnelCostCurrency.Text = "<Curr>";
            this.lblPersonnelCostCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qValuePersonnelCost
            // 
            this.qValuePersonnelCost.Caption = "Personnel costs per year";
            ((System.Windows.Forms.Control)this.qValuePersonnelCost).Location = new System.Drawing.Point(12, 39);
            this.qValuePersonnelCost.Margin1 = 220;
            this.qValuePersonnelCost.Margin2 = 300;
            this.qValuePersonnelCost.Name = "qValuePersonnelCost";
            ((System.Windows.Forms.Control)this.qValuePersonnelCost).Size = new System.Drawing.Size(301, 24);
            ((System.Windows.Forms.Control)this.qValuePersonnelCost).TabIndex = 0;
            // 
            // frmUdcOffOpex
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.ClientSize = new System.Drawing.Size(603, 345);
            base.Name = "frmUdcOffOpex";
            this.Text = "OPEX";
            ((System.Windows.Forms.Control)this.qvalcntMain).ResumeLayout(false);
            ((RalnoTo.Questor.CoreUI.frmQuestorDialog)this).pnlButtons.ResumeLayout(false);
            this.grpOpex.ResumeLayout(false);
            this.grpOpex.PerformLayout();
            base.ResumeLayout(false);

        }
		#endregion
	}
}
