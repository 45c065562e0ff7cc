using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Presentation.QValueControls;
namespace RalnoTo.Questor.Presentation.CustomControl
{
    partial class QInputSheetUserDefinedLibrary
    { 
       private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider erpWarning;

        string[] _userdefinedComponents = new string[0];
        private SubComponentButton subcmdOpex;
        private SubComponentButton subcmdGhgEmission;

        readonly bool _offshore = false;


       protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QInputSheetUserDefinedLibrary));
            this.erpWarning = new System.Windows.Forms.ErrorProvider(this.components);
            this.subcmdOpex = new RalnoTo.Questor.CoreUI.SubComponentButton();
            this.grpLibrary = new System.Windows.Forms.GroupBox();
            this.lblSelect = new System.Windows.Forms.Label();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.cboUDLibrary = new System.Windows.Forms.ComboBox();
            this.qvalchkOpex = new RalnoTo.Questor.Presentation.QValueControls.QValueCheckBox();
            this.qvalchkGhgEmission = new RalnoTo.Questor.Presentation.QValueControls.QValueCheckBox();
            this.subcmdGhgEmission = new RalnoTo.Questor.CoreUI.SubComponentButton();
            this.qvalcntMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.erpWarning)).BeginInit();
            this.grpLibrary.SuspendLayout();
            this.SuspendLayout();
            // 
            // qvalcntMain
            // 
            this.qvalcntMain.Controls.Add(this.subcmdGhgEmission);
            this.qvalcntMain.Controls.Add(this.qvalchkGhgEmission);
            this.qvalcntMain.Controls.Add(this.qvalchkOpex);
            this.qvalcntMain.Controls.Add(this.grpLibrary);
            this.qvalcntMain.Controls.Add(this.subcmdOpex);
            this.qvalcntMain.Size = new System.Drawing.Size(324, 266);
            this.qvalcntMain.TabIndex = 0;
            // 
            // erpWarning
            // 
            this.erpWarning.ContainerControl = this;
            this.erpWarning.Icon = ((System.Drawing.Icon)(resources.GetObject("erpWarning.Icon")));
            // 
            // subcmdOpex
            // 
            this.subcmdOpex.Caption = "OPEX";
            this.subcmdOpex.Location = new System.Drawing.Point(30, 28);
            this.subcmdOpex.Name = "subcmdOpex";
            this.subcmdOpex.Size = new System.Drawing.Size(132, 20);
            this.subcmdOpex.TabIndex = 0;
            this.subcmdOpex.Click += new System.EventHandler(this.subcmdOpex_Click);
            // 
            // grpLibrary
            // 
            this.grpLibrary.Controls.Add(this.lblSelect);
            this.grpLibrary.Controls.Add(this.btnLoad);
            this.grpLibrary.Controls.Add(this.btnDelete);
            this.grpLibrary.Controls.Add(this.btnAdd);
            this.grpLibrary.Controls.Add(this.cboUDLibrary);
            this.grpLibrary.Location = new System.Drawing.Point(10, 120);
            this.grpLibrary.Name = "grpLibrary";
            this.grpLibrary.Size = new System.Drawing.Size(304, 129);
            this.grpLibrary.TabIndex = 4;
            this.grpLibrary.TabStop = false;
            this.grpLibrary.Text = "Library";
            // 
            // lblSelect
            // 
            this.lblSelect.Location = new System.Drawing.Point(15, 26);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new System.Drawing.Size(240, 32);
            this.lblSelect.TabIndex = 0;
            this.lblSelect.Text = "Select user defined component from library";
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnLoad.Location = new System.Drawing.Point(214, 100);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(75, 23);
            this.btnLoad.TabIndex = 2;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDelete.Location = new System.Drawing.Point(116, 100);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Location = new System.Drawing.Point(15, 100);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cboUDLibrary
            // 
            this.cboUDLibrary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUDLibrary.Location = new System.Drawing.Point(15, 61);
            this.cboUDLibrary.Name = "cboUDLibrary";
            this.cboUDLibrary.Size = new System.Drawing.Size(272, 21);
            this.cboUDLibrary.TabIndex = 1;
            // 
            // qvalchkOpex
            // 
            this.qvalchkOpex.Caption = "Include OPEX";
            this.qvalchkOpex.Location = new System.Drawing.Point(30, 68);
            this.qvalchkOpex.Name = "qvalchkOpex";
            this.qvalchkOpex.Size = new System.Drawing.Size(248, 20);
            this.qvalchkOpex.TabIndex = 2;
            // 
            // qvalchkGhgEmission
            // 
            this.qvalchkGhgEmission.Caption = "Include GHG emissions";
            this.qvalchkGhgEmission.Location = new System.Drawing.Point(30, 94);
            this.qvalchkGhgEmission.Name = "qvalchkGhgEmission";
            this.qvalchkGhgEmission.Size = new System.Drawing.Size(248, 20);
            this.qvalchkGhgEmission.TabIndex = 3;
            // 
            // subcmdGhgEmission
            // 
            this.subcmdGhgEmission.Caption = "GHG emissions";
            this.subcmdGhgEmission.Location = new System.Drawing.Point(182, 28);
            this.subcmdGhgEmission.Name = "subcmdGhgEmission";
            this.subcmdGhgEmission.Size = new System.Drawing.Size(132, 20);
            this.subcmdGhgEmission.TabIndex = 1;
            this.subcmdGhgEmission.Click += new System.EventHandler(this.subcmdGhgEmission_Click);
            // 
            // QInputSheetUserDefinedLibrary
            // 
            this.Name = "QInputSheetUserDefinedLibrary";
            this.Size = new System.Drawing.Size(324, 290);
            this.qvalcntMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.erpWarning)).EndInit();
            this.grpLibrary.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grpLibrary;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ComboBox cboUDLibrary;
        private QValueCheckBox qvalchkOpex;
        private QValueCheckBox qvalchkGhgEmission;
        private System.Windows.Forms.Label lblSelect;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnDelete;
       readonly UserDefined _udc;

    }
}
