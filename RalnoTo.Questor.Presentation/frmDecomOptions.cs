/*
 * Shows one section's decommissioning values in a grid, one row per component type. Column 0 holds
 * the type name, column 1 the Detailed tick, and the remaining columns one share key each. The
 * grid edits a clone of the section's values. Defaults and cell edits change only that clone.
 * ShowSection hands the clone to the project only when the dialog returns OK. ShowSection disposes
 * the form when the dialog ends, so each instance can be shown once.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component.Licensing;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project's decommissioning defaults of one section: for each component type, whether it
    /// is decommissioned in detail and the share of each capex item spent on decommissioning.
    /// Defaults puts back the database's values. OK gives the project the values as edited;
    /// Cancel leaves them as they were.
    /// </summary>
    public class frmDecomOptions : frmQuestorDialog
    {
        private readonly QFieldDevProject _project;
        /// <summary>
        /// The clone being edited. The project receives it on OK.
        /// </summary>
        private DecommTypeValues _values;
        /// <summary>
        /// Which section Defaults reloads.
        /// </summary>
        private LicenceType _section;
        /// <summary>
        /// Share keys in column order: grid column c shows _keys[c - 2].
        /// </summary>
        private string[] _keys;
        private DataGridView grdValues;
        private Button cmdDefaults;

        public frmDecomOptions(QFieldDevProject project)
        {
            _project = project;
            InitializeComponent();
        }

        public void ShowOffshore(IWin32Window owner)
        {
            ShowSection(owner, LicenceType.DecomOffshore, "Offshore", _project.DecommissioningDefaultsOffshore);
        }

        public void ShowOnshore(IWin32Window owner)
        {
            ShowSection(owner, LicenceType.DecomOnshore, "Onshore", _project.DecommissioningDefaultsOnshore);
        }

        public void ShowLngRegas(IWin32Window owner)
        {
            ShowSection(owner, LicenceType.DecomLngRegas, "LNG regasification", _project.DecommissioningDefaultsLngRegas);
        }

        public void ShowLngLiquefaction(IWin32Window owner)
        {
            ShowSection(owner, LicenceType.DecomLngLiquefaction, "LNG liquefaction", _project.DecommissioningDefaultsLngLiquefaction);
        }

        /// <summary>
        /// Edits a copy of the section's values and gives it to the project on OK.
        /// </summary>
        private void ShowSection(IWin32Window owner, LicenceType section, string caption, DecommTypeValues values)
        {
            // Stored so that cmdDefaults_Click knows which section to reset.
            _section = section;
            _values = values.Clone();
            Text = caption + " decommissioning options";
            ShowValues();
            // The using block disposes the form once the dialog closes. The switch below still
            // works because it reads only fields.
            using (this)
            {
                if (ShowDialog(owner) != DialogResult.OK)
                {
                    return;
                }
            }
            switch (section)
            {
                case LicenceType.DecomOffshore:
                    _project.DecommissioningDefaultsOffshore = _values;
                    break;
                case LicenceType.DecomOnshore:
                    _project.DecommissioningDefaultsOnshore = _values;
                    break;
                case LicenceType.DecomLngRegas:
                    _project.DecommissioningDefaultsLngRegas = _values;
                    break;
                // Any other section, in practice DecomLngLiquefaction, goes here.
                default:
                    _project.DecommissioningDefaultsLngLiquefaction = _values;
                    break;
            }
        }

        private void cmdDefaults_Click(object sender, EventArgs e)
        {
            // Changes only the clone, so Cancel still leaves the project's values untouched.
            _values.SetDefaults(_section);
            ShowValues();
        }

        /// <summary>
        /// Takes the tick of Detailed or a share; a share that is not a number is put back as it
        /// was. The grid is not built again while it ends the edit.
        /// </summary>
        private void grdValues_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 holds the component type, which is the lookup key.
            string type = (string)grdValues[0, e.RowIndex].Value;
            object value = grdValues[e.ColumnIndex, e.RowIndex].Value;
            double share;
            // Column 1 is the Detailed check box. The other editable columns are shares.
            if (e.ColumnIndex == 1)
            {
                _values.SetDetailedDecommissioning(type, Convert.ToBoolean(value, CultureInfo.CurrentCulture));
                return;
            }
            // Text is parsed in the current culture, so under a comma-decimal culture "12,5" gives
            // 12.5.
            if (double.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out share))
            {
                _values.SetValue(type, _keys[e.ColumnIndex - 2], share);
            }
            // The stored value is always written back. Text such as "abc" therefore reverts to the
            // previous share, and a valid entry is shown in canonical form.
            grdValues[e.ColumnIndex, e.RowIndex].Value = _values.GetValue(type, _keys[e.ColumnIndex - 2]).ToString(CultureInfo.CurrentCulture);
        }

        private void ShowValues()
        {
            string[] types = _values.ComponentTypes.ToArray();
            // Columns come from the first type's keys, and every row is filled using those keys.
            // With no types there are no share columns and no rows.
            _keys = types.Length == 0 ? new string[0] : _values.Keys(types[0]).ToArray();
            // Rows and columns are cleared and rebuilt, so Defaults shows the reset values.
            grdValues.Rows.Clear();
            grdValues.Columns.Clear();
            grdValues.Columns.Add("colComponent", "Component");
            grdValues.Columns[0].ReadOnly = true;
            grdValues.Columns.Add(new DataGridViewCheckBoxColumn { Name = "colDetailed", HeaderText = "Detailed", Width = 60 });
            foreach (string key in _keys)
            {
                // "Scrap" gets its own header. Every other key is labelled as a percentage.
                grdValues.Columns.Add("col" + key, key == "Scrap" ? "Scrap (1 = yes)" : key + " (%)");
                grdValues.Columns[grdValues.Columns.Count - 1].Width = 80;
            }
            foreach (string type in types)
            {
                // Fills columns 0 and 1 only. The share cells are set in the loop below.
                int row = grdValues.Rows.Add(type, _values.ComponentTypeDetailedDecommissioning(type));
                for (int key = 0; key < _keys.Length; key++)
                {
                    grdValues[key + 2, row].Value = _values.GetValue(type, _keys[key]).ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        private void InitializeComponent()
        {
            grdValues = new DataGridView();
            cmdDefaults = new Button();
            SuspendLayout();

            grdValues.Name = "grdValues";
            grdValues.Dock = DockStyle.Fill;
            grdValues.AllowUserToAddRows = false;
            grdValues.AllowUserToDeleteRows = false;
            grdValues.RowHeadersVisible = false;
            grdValues.CellEndEdit += new DataGridViewCellEventHandler(grdValues_CellEndEdit);

            cmdDefaults.Name = "cmdDefaults";
            cmdDefaults.Text = "Defaults";
            cmdDefaults.SetBounds(8, 8, 75, 23);
            cmdDefaults.Click += new EventHandler(cmdDefaults_Click);
            pnlButtons.Controls.Add(cmdDefaults);

            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new Size(1000, 200);
            Controls.Add(grdValues);
            grdValues.BringToFront();
            Name = "frmDecomOptions";
            ResumeLayout(false);
        }
    }
}
