/*
 * Lets a user defined component be saved to, loaded from and deleted from a folder of library
 * files, and opens its OPEX and GHG emission sub-forms. The constructor binds the two Include
 * check boxes to the component's properties and fills the combo from the folder. PopulateList
 * keeps _userdefinedComponents and the combo items in the same order, and load and delete use the
 * combo's SelectedIndex as an index into that array, so the list is rebuilt after every add or
 * delete. A load saves the component's ghosted flags, reads the file into the component, applies
 * it, and then restores the flags.
 */
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;
using System;
using System.IO;
using System.Windows.Forms;

namespace RalnoTo.Questor.Presentation.CustomControl
{
    partial class QInputSheetUserDefinedLibrary : QValueInputSheetBase
    {
        /// <summary>
        /// Copies of the component's ghosted flags. SaveGhostedStatus takes them before a library
        /// read and RestoreGhostedStatus writes them back afterwards, so the read cannot change
        /// them.
        /// </summary>
        bool _ghostedStatusSaved;
        bool _ghostedCapex;
        bool _ghostedDecomm;
        bool _ghostedOpex;

        /// <summary>
        /// The cast to UserDefined below throws InvalidCastException if qfdc is any other component
        /// type.
        /// </summary>
        public QInputSheetUserDefinedLibrary(Domain.Component.QFieldDevComponent qfdc, bool offshore)
            : base(qfdc)
        {
            // InitializeComponent must run first, because the lines below use the controls it
            // creates.
            InitializeComponent();

            // _offshore is readonly, so only the constructor can set it. PopulateList and
            // btnAdd_Click read it to choose the library file extension.
            _offshore = offshore;

            _udc = (UserDefined)qfdc;
            qvalcntMain.ComponentForSynchronisation = _udc;

            var properties = _udc.Properties;
            // Binds each check box to a named entry of the component's properties. The
            // sub-component click handlers read these values to decide whether their forms may
            // open.
            qvalchkOpex.QValue = properties["IncludeOpex"];
            qvalchkGhgEmission.QValue = properties["IncludeGhgEmission"];

            PopulateList();
        }

        /// <summary>
        /// Rebuilds both the combo and _userdefinedComponents from the folder. Combo item i is the
        /// file name of array element i without its extension.
        /// </summary>
        private void PopulateList()
        {
            var udcFolder = Core.Application.UserData.GetUserDefinedComponentFolder();

            cboUDLibrary.Items.Clear();

            // When the folder is missing, the combo stays empty and the array keeps its previous
            // contents.
            if (Directory.Exists(udcFolder))
            {
                // Offshore components are listed from *.xml files and the others from *.Onxml
                // files. btnAdd_Click writes new files with the same choice.
                if(_offshore) _userdefinedComponents = Directory.GetFiles(udcFolder, "*.xml");
                else _userdefinedComponents = Directory.GetFiles(udcFolder, "*.Onxml");
                
                foreach (string fqcFile in _userdefinedComponents)
                {
                    string fqc = Path.GetFileNameWithoutExtension(fqcFile);
                    cboUDLibrary.Items.Add(fqc);
                }
            }
        }

        void cboUDLibrary_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the index of -1 raised when the selection is cleared, for instance by
            // Items.Clear in PopulateList.
            if (cboUDLibrary.SelectedIndex < 0) return;
            OnValueModified();
        }

        void btnLoad_Click(object sender, EventArgs e)
        {
            // With no selection there is no file to map to, so a warning is shown instead of
            // indexing the array with -1.
            if (cboUDLibrary.SelectedIndex < 0)
            {
                MessageBox.Show("No user defined component selected.", "Select a user defined component.",
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string libFile = _userdefinedComponents[cboUDLibrary.SelectedIndex];

            // Clears any earlier add or delete warning icons before the load.
            erpWarning.SetError(btnAdd, "");
            erpWarning.SetError(btnDelete, "");

            ((IQCostEngine)ThisComponent).RootCostValue.UnlockAll();
            // Unlocks the cost values and the technical data so the reader can overwrite them.
            _udc.UnlockComponentTechnical();

            try
            {
                // The snapshot is taken inside the try, so the finally block always has a matching
                // snapshot to restore, whether the read succeeds or throws.
                SaveGhostedStatus();

                Domain.Persistence.QProjectReader reader = new Domain.Persistence.QProjectReader();
                // Reads the library file into the current component in place. Apply runs only if
                // the read did not throw.
                reader.ReadUserDefinedComponent(libFile, ThisComponent);

                Apply();
            }
            catch (Exception)
            {
                MessageBox.Show(
                    "Failed to read user defined component from '" + libFile + "'. " + Environment.NewLine +
                    "Choose another user defined component or enter costs into cost sheet.",
                    "User defined component read failure.",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Runs after success and after failure, so the ghosted CAPEX, decommissioning and
                // OPEX flags end up as they were before the load.
                RestoreGhostedStatus();
            }
        }
        void SaveGhostedStatus()
        {
            // save the ghosted status so it can be put back when a component is read from the library.
            _ghostedCapex = ThisComponent.GhostedCapex;
            _ghostedDecomm = ThisComponent.GhostedDecomm;
            _ghostedOpex = ThisComponent.GhostedOpex;
            _ghostedStatusSaved = true;
        }
        void RestoreGhostedStatus()
        {
            // put back the ghosted status.
            ThisComponent.GhostedCapex = _ghostedCapex;
            ThisComponent.GhostedDecomm = _ghostedDecomm;
            ThisComponent.GhostedOpex = _ghostedOpex;
            _ghostedStatusSaved = false;
        }

        /// <summary>
        /// Saves the current component to the library under its alias. The name must pass the
        /// filename validator, must not be empty or "none", and must not already be in the listed
        /// library.
        /// </summary>
        void btnAdd_Click(object sender, EventArgs e)
        {
            string udcName = ThisComponent.Alias;

            erpWarning.SetError(btnAdd, "");
            erpWarning.SetError(btnDelete, "");
            erpWarning.BlinkRate = 250;
            erpWarning.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

            if (Core.Application.FileNameValidator.IsFileNameValid(udcName))
            {
                // A valid filename can still be empty or the reserved word "none" in any letter
                // case, and both are rejected.
                if (udcName == "" || udcName.ToLower() == "none")
                {
                    ShowAddWarning("Component requires a unique name.");
                }
                else
                {
                    // get all components and check filenames for matches
                    foreach (string file in _userdefinedComponents)
                    {
                        // The comparison ignores case, so alias "PUMP" matches "Pump.xml". Only
                        // files of the current extension were listed, so only those are checked.
                        if (Path.GetFileNameWithoutExtension(file).ToLower() == udcName.ToLower())
                        {
                            ShowAddWarning(
                                "A component with this name already exists. Please choose a different name for this component.");
                            return;
                        }
                    }

                    //save file as udcName
                    string uCompFldr = Core.Application.UserData.GetUserDefinedComponentFolder();

                    try
                    {
                        // Example: alias "Pump" in folder F gives "F\Pump.xml" when offshore, or
                        // "F\Pump.Onxml" otherwise.
                        uCompFldr = Path.Combine(uCompFldr, udcName);
                        if(_offshore)uCompFldr += ".xml";
                        else uCompFldr += ".Onxml";
                        Domain.Persistence.QProjectWriter.WriteUserDefinedComponent(ThisComponent, uCompFldr, udcName);
                    }
                    catch (PathTooLongException)
                    {
                        MessageBox.Show(
                            "The user defined component was not saved to the library. " + Environment.NewLine +
                            "The path of the saved component was too long. Shorten the name of the user defined component.",
                            "User defined component path too long", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ShowAddWarning("The user defined component name was too long to add to the library.");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("The user defined component was not saved to the library. " + Environment.NewLine + ex.ToString(), "User defined component not saved", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ShowAddWarning("The user defined component was not saved to the library.");
                    }

                    // Re-reads the folder so the array and combo include the new file, then
                    // selects it by name. This step also runs when the write failed.
                    PopulateList();

                    cboUDLibrary.SelectedItem = udcName;
                }
            }
            else
            {
                // An invalid name that is empty gets a missing-name message. Any other invalid
                // name gets the list of forbidden characters from the validator.
                if (udcName == "")
                {
                    ShowAddWarning("Component requires a name.");

                    MessageBox.Show(
                        "The user defined component must have a valid filename." + System.Environment.NewLine +
                        "Enter a name into the name cell on the cost sheet.",
                        "No component name",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                else
                {
                    ShowAddWarning("The component can not be saved with this name. The component must have a valid filename.");
                    MessageBox.Show(
                        "The user defined component does not have a valid filename. " + System.Environment.NewLine +
                        "The characters " +
                        Core.Application.FileNameValidator.InvalidFileCharacterString(",") +
                        " are not allowed in a filename." +
                        System.Environment.NewLine +
                        "Remove the invalid characters from the user defined component name.",
                        "Invalid characters in component name",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
        }
        /// <summary>
        /// Places a warning icon to the right of the Add button. Passing an empty string to
        /// SetError elsewhere removes the icon.
        /// </summary>
        private void ShowAddWarning(string warning)
        {
            erpWarning.SetIconAlignment(btnAdd, ErrorIconAlignment.MiddleRight);
            erpWarning.SetError(btnAdd, warning);
        }

        /// <summary>
        /// Deletes the selected library file after a Yes/No confirmation, then reloads the list.
        /// </summary>
        void btnDelete_Click(object sender, EventArgs e)
        {
            string ucdname = cboUDLibrary.Text;
            string ucdfilename = "";

            erpWarning.SetError(btnAdd, "");
            erpWarning.SetError(btnDelete, "");
            erpWarning.BlinkRate = 250;
            erpWarning.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

            // An empty combo text means nothing is selected, so the method returns without asking
            // for confirmation.
            if (cboUDLibrary.Text == "")
            {
                erpWarning.SetError(btnDelete, "");
                return;
            }

            if (MessageBox.Show(this, "Are you sure you want to permanently remove the '" + ucdname + "' user defined component?", Application.ProductName,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                return;
            }

            try
            {
                // SelectedIndex is an index into the array built by the last PopulateList call.
                ucdfilename = _userdefinedComponents[cboUDLibrary.SelectedIndex];
                System.IO.File.Delete(ucdfilename);
            }
            catch (FileNotFoundException)
            {
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Failed to delete user defined component " + ucdname + "." + Environment.NewLine + "Access to the path '" + ucdfilename + "' is denied.",
                    "Can not delete user defined component.",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (IOException iox)
            {
                MessageBox.Show("Failed to delete user defined component " + ucdname + "." + Environment.NewLine + iox.ToString(),
                    "Delete failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to delete user defined component " + ucdname + "." + Environment.NewLine + ex.ToString(),
                    "Delete user defined component failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Runs after every outcome, including a failed delete, so the array and combo match
            // the folder again.
            PopulateList();
        }

        private void subcmdOpex_Click(object sender, EventArgs e)
        {
            // The sub-form opens only while the matching Include check box value is true.
            // Otherwise the message tells the user which box to select.
            if (!qvalchkOpex.QValue.ToBoolean())
            {
                MessageBox.Show("OPEX costs are available when " + qvalchkOpex.Caption + " is selected.", "OPEX costs are not available", MessageBoxButtons.OK);
                return;
            }
            // The first delegate supplies the OPEX sub-component, and the second builds the form
            // that edits it together with the component.
            ShowSubComponentForm(() => _udc.Opex,
                subComponent => new frmUdcOffOpex(subComponent, _udc));
        }
        private void subcmdGhgEmission_Click(object sender, EventArgs e)
        {
            if (!qvalchkGhgEmission.QValue.ToBoolean())
            {
                MessageBox.Show("GHG emissions are available when " + qvalchkGhgEmission.Caption + " is selected.", "GHG emissions are not available.", MessageBoxButtons.OK);
                return;
            }
            // Follows the same pattern as the OPEX button, using the GHG sub-component and its own
            // form.
            ShowSubComponentForm(() => _udc.Ghg,
                subComponent => new frmUdcOffGhg(subComponent, _udc));
        }
    }
}
