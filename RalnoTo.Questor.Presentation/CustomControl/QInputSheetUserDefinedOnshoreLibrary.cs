/*
 * Lets the user keep a library of saved user-defined components and copy them into or out of the
 * component being edited. On an offshore sheet the library is the .xml files in the user component
 * folder, and on an onshore sheet it is the .Onxml files. PopulateList rebuilds the combo box and
 * the path array in the same order, so a combo index picks the matching file path; Add and Delete
 * call it again afterwards. Load saves the component's three ghosted flags before reading a file
 * and restores them in a finally block, so loading a file never changes them. The OPEX and GHG
 * buttons open their forms only while the matching checkbox is ticked.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Persistence;
using RalnoTo.Questor.Presentation.QValueControls;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Presentation;

namespace RalnoTo.Questor.Presentation.CustomControl
{
    internal class QInputSheetUserDefinedOnshoreLibrary : QValueInputSheetBase
    {
        /// <summary>
        /// Chooses the file extension for both listing and saving: .xml when true and .Onxml when
        /// false, so each sheet lists only the files it writes.
        /// </summary>
        private readonly bool _offshore;
        private readonly UserDefinedOnshore _udc;
        private IContainer components;
        private SubComponentButton subcmdOpex;
        private ErrorProvider erpWarning;
        /// <summary>
        /// Full file paths, in the same order as the combo items; Load and Delete index it with
        /// cboUDLibrary.SelectedIndex. It starts empty, so Add's duplicate check passes before any
        /// listing has been made.
        /// </summary>
        private string[] _userdefinedComponents = new string[0];
        private GroupBox grpLibrary;
        private Button btnAdd;
        private ComboBox cboUDLibrary;
        private QValueCheckBox qvalchkOpex;
        private Label lblSelect;
        private Button btnLoad;
        private Button btnDelete;
        private QValueCheckBox qvalchkGhgEmission;
        private SubComponentButton subcmdGhgEmission;
        /// <summary>
        /// True between SaveGhostedStatus and RestoreGhostedStatus, while the three fields below
        /// hold the snapshot taken before a library load.
        /// </summary>
        private bool _ghostedStatusSaved = false;
        private bool _ghostedCapex;
        private bool _ghostedDecomm;
        private bool _ghostedOpex;

        public QInputSheetUserDefinedOnshoreLibrary(QFieldDevComponent qfdc, bool offshore)
            : base(qfdc)
        {
            // Must run first, because the checkboxes and the combo box assigned below are created
            // there.
            InitializeComponent();

            _offshore = offshore;
            // The cast throws InvalidCastException unless qfdc is a UserDefinedOnshore; _udc and
            // ThisComponent are the same object under two types.
            _udc = (UserDefinedOnshore) qfdc;
            qvalcntMain.ComponentForSynchronisation = _udc;
            var properties = _udc.Properties;
            // The sub-component button handlers read these bound values to decide whether their
            // forms may open.
            qvalchkOpex.QValue = properties["IncludeOpex"];
            qvalchkGhgEmission.QValue = properties["IncludeGhgEmission"];

            this.PopulateList();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the combo and the path array together; if the folder is missing the combo is
        /// left empty and the array keeps its previous contents, or stays empty before the first
        /// successful listing.
        /// </summary>
        private void PopulateList()
        {
            var dir = UserData.GetUserDefinedComponentFolder();
            // Cleared even when the folder is missing, so names from an earlier listing do not
            // remain in the combo.
            cboUDLibrary.Items.Clear();
            if (Directory.Exists(dir))
            {
                if (_offshore)
                {
                    _userdefinedComponents = Directory.GetFiles(dir, "*.xml");
                }
                else
                {
                    _userdefinedComponents = Directory.GetFiles(dir, "*.Onxml");
                }


                foreach (var file in _userdefinedComponents)
                {
                    // For example, a file "Pump A.Onxml" appears as "Pump A"; the item's index is
                    // also its file's index in _userdefinedComponents.
                    var fileName = Path.GetFileNameWithoutExtension(file);
                    cboUDLibrary.Items.Add(fileName);
                }
            }
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support – do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(QInputSheetUserDefinedOnshoreLibrary));
            erpWarning = new ErrorProvider(components);
            subcmdOpex = new SubComponentButton();
            grpLibrary = new GroupBox();
            lblSelect = new Label();
            btnLoad = new Button();
            btnDelete = new Button();
            btnAdd = new Button();
            cboUDLibrary = new ComboBox();
            qvalchkOpex = new QValueCheckBox();
            qvalchkGhgEmission = new QValueCheckBox();
            subcmdGhgEmission = new SubComponentButton();
            qvalcntMain.SuspendLayout();
            ((ISupportInitialize)(erpWarning)).BeginInit();
            grpLibrary.SuspendLayout();
            SuspendLayout();
            //
            // qvalcntMain
            //
            qvalcntMain.Controls.Add(subcmdGhgEmission);
            qvalcntMain.Controls.Add(qvalchkGhgEmission);
            qvalcntMain.Controls.Add(qvalchkOpex);
            qvalcntMain.Controls.Add(grpLibrary);
            qvalcntMain.Controls.Add(subcmdOpex);
            qvalcntMain.Size = new System.Drawing.Size(324, 266);
            qvalcntMain.TabIndex = 0;
            //
            // erpWarning
            //
            erpWarning.ContainerControl = this;
            erpWarning.Icon = ((System.Drawing.Icon)(resources.GetObject("erpWarning.Icon")));
            //
            // subcmdOpex
            //
            subcmdOpex.Caption = "OPEX";
            subcmdOpex.Location = new System.Drawing.Point(30, 28);
            subcmdOpex.Name = "subcmdOpex";
            subcmdOpex.Size = new System.Drawing.Size(132, 20);
            subcmdOpex.TabIndex = 0;
            subcmdOpex.Click += new EventHandler(subcmdOpex_Click);
            //
            // grpLibrary
            //
            grpLibrary.Controls.Add(lblSelect);
            grpLibrary.Controls.Add(btnLoad);
            grpLibrary.Controls.Add(btnDelete);
            grpLibrary.Controls.Add(btnAdd);
            grpLibrary.Controls.Add(cboUDLibrary);
            grpLibrary.Location = new System.Drawing.Point(10, 120);
            grpLibrary.Name = "grpLibrary";
            grpLibrary.Size = new System.Drawing.Size(304, 129);
            grpLibrary.TabIndex = 4;
            grpLibrary.TabStop = false;
            grpLibrary.Text = "Library";
            //
            // lblSelect
            //
            lblSelect.Location = new System.Drawing.Point(15, 26);
            lblSelect.Name = "lblSelect";
            lblSelect.Size = new System.Drawing.Size(240, 32);
            lblSelect.TabIndex = 0;
            lblSelect.Text = "Select user defined component from library";
            //
            // btnLoad
            //
            btnLoad.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
            btnLoad.FlatStyle = FlatStyle.System;
            btnLoad.Location = new System.Drawing.Point(214, 100);
            btnLoad.Name = "btnLoad";
            btnLoad.Size = new System.Drawing.Size(75, 23);
            btnLoad.TabIndex = 2;
            btnLoad.Text = "Load";
            btnLoad.Click += new EventHandler(btnLoad_Click);
            //
            // btnDelete
            //
            btnDelete.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
            btnDelete.FlatStyle = FlatStyle.System;
            btnDelete.Location = new System.Drawing.Point(116, 100);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(75, 23);
            btnDelete.TabIndex = 3;
            btnDelete.Text = "Delete";
            btnDelete.Click += new EventHandler(btnDelete_Click);
            //
            // btnAdd
            //
            btnAdd.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
            btnAdd.FlatStyle = FlatStyle.System;
            btnAdd.Location = new System.Drawing.Point(15, 100);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(75, 23);
            btnAdd.TabIndex = 4;
            btnAdd.Text = "Add";
            btnAdd.Click += new EventHandler(btnAdd_Click);
            //
            // cboUDLibrary
            //
            cboUDLibrary.DropDownStyle = ComboBoxStyle.DropDownList;
            cboUDLibrary.Location = new System.Drawing.Point(15, 61);
            cboUDLibrary.Name = "cboUDLibrary";
            cboUDLibrary.Size = new System.Drawing.Size(272, 21);
            cboUDLibrary.TabIndex = 1;
            //
            // qvalchkOpex
            //
            qvalchkOpex.Caption = "Include OPEX";
            qvalchkOpex.Location = new System.Drawing.Point(30, 72);
            qvalchkOpex.Name = "qvalchkOpex";
            qvalchkOpex.Size = new System.Drawing.Size(248, 20);
            qvalchkOpex.TabIndex = 2;
            //
            // qvalchkGhgEmission
            //
            qvalchkGhgEmission.Caption = "Include GHG emissions";
            qvalchkGhgEmission.Location = new System.Drawing.Point(30, 94);
            qvalchkGhgEmission.Name = "qvalchkGhgEmission";
            qvalchkGhgEmission.Size = new System.Drawing.Size(248, 20);
            qvalchkGhgEmission.TabIndex = 3;
            //
            // subcmdGhgEmission
            //
            subcmdGhgEmission.Caption = "GHG emissions";
            subcmdGhgEmission.Location = new System.Drawing.Point(182, 28);
            subcmdGhgEmission.Name = "subcmdGhg";
            subcmdGhgEmission.Size = new System.Drawing.Size(132, 20);
            subcmdGhgEmission.TabIndex = 1;
            subcmdGhgEmission.Click += new EventHandler(subcmdGhgEmission_Click);
            //
            // QInputSheetUserDefinedOnshoreLibrary
            //
            Name = "QInputSheetUserDefinedOnshoreLibrary";
            Size = new System.Drawing.Size(324, 290);
            qvalcntMain.ResumeLayout(false);
            ((ISupportInitialize)(erpWarning)).EndInit();
            grpLibrary.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        #region event handlers
        private void cboUDLibrary_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // An index of -1 means the selection was cleared, and that is not reported as a
            // change.
            if (cboUDLibrary.SelectedIndex < 0) return;
            OnValueModified();
        }
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // The component's alias is used both as the file's base name and as the name shown in
            // the combo after saving.
            var name = ThisComponent.Alias;
            // Both buttons' warnings are cleared, so only the result of this attempt is shown.
            erpWarning.SetError(btnAdd, "");
            erpWarning.SetError(btnDelete, "");
            erpWarning.BlinkRate = 250;
            erpWarning.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            // Only checks which characters are allowed; the rejected cases are split below into a
            // missing name and invalid characters.
            var valid = FileNameValidator.IsFileNameValid(name, FileNameValidator.FileNameValidationType.Component);
            if (valid)
            {
                // A name that passes the character check must still not be empty or "none" in any
                // letter case.
                if (name == "" || name.ToLower() == "none")
                {
                    ShowAddWarning("Component requires a unique name.");
                    return;
                }
                // The comparison ignores case, so "pump" clashes with an existing "Pump.xml". Only
                // files with this sheet's extension are in the array.
                foreach (var files in _userdefinedComponents)
                {
                    if (Path.GetFileNameWithoutExtension(files).ToLower() == name.ToLower())
                    {
                        ShowAddWarning("A component with this name already exists. Please choose a different name for this component.");
                        return;
                    }
                }

                var fileName = UserData.GetUserDefinedComponentFolder();
                try
                {
                    // For example, the folder path plus "Pump" plus ".Onxml" on an onshore sheet.
                    fileName = Path.Combine(fileName, name);
                    if (_offshore)
                    {
                        fileName += ".xml";
                    }
                    else
                    {
                        fileName += ".Onxml";
                    }
                    QProjectWriter.WriteUserDefinedComponent(ThisComponent, fileName, name);
                }
                catch (PathTooLongException)
                {
                    MessageBox.Show("The user defined component was not saved to the library. " +
                                                         Environment.NewLine +
                                                         "The path of the saved component was too long. Shorten the name of the user defined component.",
                                                         "User defined component path too long",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Exclamation);
                    ShowAddWarning("The user defined component name was too long to add to the library.");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("The user defined component was not saved to the library. " +
                                                         Environment.NewLine +
                                                         ex.ToString(),
                                                         "User defined component not saved",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Exclamation);
                    ShowAddWarning("The user defined component was not saved to the library.");
                }

                // Runs whether or not the write failed, so the combo always shows what is on disk,
                // and the new name is selected if it is there.
                this.PopulateList();
                cboUDLibrary.SelectedItem = name;
            }
            else
            {
                // An empty name has its own message; any other failure is blamed on the
                // characters, which are listed in the message.
                if (name == "")
                {
                    ShowAddWarning("Component requires a name.");
                    MessageBox.Show("The user defined component must have a valid filename." +
                                                        Environment.NewLine +
                                                        "Enter a name into the name cell on the cost sheet.",
                                                        "No component name",
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Exclamation);

                }
                else
                {
                    ShowAddWarning("The component can not be saved with this name. The component must have a valid filename.");
                    MessageBox.Show("The user defined component does not have a valid filename. " +
                                                        Environment.NewLine +
                                                        "The characters " + FileNameValidator.InvalidFileCharacterString(",", true, FileNameValidator.FileNameValidationType.Component) + " are not allowed in a filename." +
                                                        Environment.NewLine +
                                                        "Remove the invalid characters from the user defined component name.",
                                                        "Invalid characters in component name",
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Exclamation);
                }
            }
        }

        private void btnLoad_Click(object sender, System.EventArgs e)
        {
            if (cboUDLibrary.SelectedIndex < 0)
            {
                MessageBox.Show("No user defined component selected.",
                                "Select a user defined component.",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                // Valid only because PopulateList keeps this array aligned with the combo items.
                var fileName = _userdefinedComponents[cboUDLibrary.SelectedIndex];
                erpWarning.SetError(btnAdd, "");
                erpWarning.SetError(btnDelete, "");
                ((IQCostEngine)ThisComponent).RootCostValue.UnlockAll();
                _udc.UnlockComponentTechnical();
                try
                {
                    // The snapshot is taken inside the try block so that the finally block always
                    // has matching values to restore.
                    SaveGhostedStatus();
                    new QProjectReader().ReadUserDefinedComponent(fileName, ThisComponent);
                    // Apply is reached only when the read did not throw; on failure the component
                    // keeps whatever the partial read left in it.
                    Apply();
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to read user defined component from '" + fileName + "'. " +
                                    Environment.NewLine + "Choose another user defined component or enter costs into cost sheet.",
                                    "User defined component read failure.",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                }
                finally
                {
                    // Restoring in finally keeps the component's ghosted flags as they were before
                    // the load, whether it succeeded or failed.
                    RestoreGhostedStatus();
                }
            }
        }

        private void SaveGhostedStatus()
        {
            _ghostedCapex = ThisComponent.GhostedCapex;
            _ghostedDecomm = ThisComponent.GhostedDecomm;
            _ghostedOpex = ThisComponent.GhostedOpex;
            _ghostedStatusSaved = true;
        }

        private void RestoreGhostedStatus()
        {
            ThisComponent.GhostedCapex = _ghostedCapex;
            ThisComponent.GhostedDecomm = _ghostedDecomm;
            ThisComponent.GhostedOpex = _ghostedOpex;
            _ghostedStatusSaved = false;
        }

        private void ShowAddWarning(string warning)
        {
            // Add warnings are always shown to the right of the Add button.
            erpWarning.SetIconAlignment(btnAdd, ErrorIconAlignment.MiddleRight);
            erpWarning.SetError(btnAdd, warning);
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            var displayName = cboUDLibrary.Text;
            string fileName = "";
            erpWarning.SetError(btnAdd, "");
            erpWarning.SetError(btnDelete, "");
            erpWarning.BlinkRate = 250;
            erpWarning.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            // In a DropDownList combo, empty text means nothing is selected, so the method returns
            // without asking for confirmation.
            if (cboUDLibrary.Text == "")
            {
                erpWarning.SetError(btnDelete, "");
                return;
            }
            var result = MessageBox.Show(this, "Are you sure you want to permanently remove the '" + displayName + "' user defined component?",
                                            Application.ProductName, MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Exclamation);
            // The dialog offers only Yes and No, so any result other than No continues to the
            // delete.
            if (result == DialogResult.No) return;
            try
            {
                // The path comes from the aligned array, not from the displayed text, so the
                // extension is always the right one.
                fileName = _userdefinedComponents[cboUDLibrary.SelectedIndex];
                File.Delete(fileName);
            }
            catch (FileNotFoundException)
            { //ignore could not find file if selected file is already deleted.
            }
            catch (UnauthorizedAccessException)
            {
                // This is caught before IOException and Exception so that an access-denied error
                // names the path that could not be deleted.
                MessageBox.Show("Failed to delete user defined component " + displayName + "." + Environment.NewLine + "Access to the path '" + fileName + "' is denied.",
                    "Can not delete user defined component.",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            catch (IOException ex)
            {

                MessageBox.Show("Failed to delete user defined component " + displayName + "." + Environment.NewLine + ex.ToString(),
                "Delete failed",
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {

                MessageBox.Show("Failed to delete user defined component " + displayName + "." + Environment.NewLine + ex.ToString(),
                "Delete user defined component failed",
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
            }

            // Refreshes even after a failed delete, so the combo and the path array match the
            // folder again.
            this.PopulateList();
        }

        private void subcmdOpex_Click(object sender, EventArgs e)
        {
            // The OPEX form opens only while the Include OPEX checkbox, bound to the IncludeOpex
            // property, is ticked.
            if (!qvalchkOpex.QValue.ToBoolean())
            {
                MessageBox.Show("OPEX costs are available when " + qvalchkOpex.Caption + " is selected.",
                    "OPEX costs are not available",
                    MessageBoxButtons.OK);

                return;
            }

            // Passes a getter for the OPEX sub-component and a factory that builds its input form
            // from that sub-component and _udc.
            this.ShowSubComponentForm(
                // Callback to get sub-component
                () => _udc.Opex,
                // Callback to create input form
                subComponent => new frmUdcOnOpex(subComponent, _udc));
        }

        private void subcmdGhgEmission_Click(object sender, EventArgs e)
        {
            // Same rule as for OPEX: the GHG form opens only while the IncludeGhgEmission checkbox
            // is ticked.
            if (!qvalchkGhgEmission.QValue.ToBoolean())
            {
                MessageBox.Show("GHG emissions are available when " + qvalchkGhgEmission.Caption + " is selected.",
                    "GHG emissions are not available",
                    MessageBoxButtons.OK);

                return;
            }

            this.ShowSubComponentForm(
                // Callback to get sub-component
                () => _udc.Ghg,
                // Callback to create input form
                subComponent => new frmUdcOnGhg(subComponent, _udc));
        }
        #endregion
    }
}
