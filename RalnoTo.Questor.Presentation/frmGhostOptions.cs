using System;
using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The user's ghost options for the kinds of component the schematic may place ghosted: for
    /// each, the options set. A kind with any option set is placed ghosted. OK keeps the options in
    /// the user's settings; Cancel leaves them as they were.
    /// </summary>
    public class frmGhostOptions : frmQuestorDialog
    {
        private static readonly Type[] _ghostableComponents = { typeof(Drilling), typeof(DrillingOnshore) };
        private static readonly GhostedOption[] _options = { GhostedOption.DEFAULT, GhostedOption.GHOSTED, GhostedOption.SELECTED };
        private DataGridView grdOptions;

        public frmGhostOptions()
        {
            InitializeComponent();
            foreach (Type component in _ghostableComponents)
            {
                int row = grdOptions.Rows.Add(component.Name);
                for (int option = 0; option < _options.Length; option++)
                {
                    grdOptions[option + 1, row].Value = UserData.GetGhostSetting(component.Name, _options[option]);
                }
            }
        }

        /// <summary>
        /// Shows the options and keeps them when the user chooses OK.
        /// </summary>
        public void ShowForm()
        {
            using (this)
            {
                if (ShowDialog() == DialogResult.OK)
                {
                    grdOptions.EndEdit();
                    for (int row = 0; row < _ghostableComponents.Length; row++)
                    {
                        for (int option = 0; option < _options.Length; option++)
                        {
                            UserData.SetGhostSetting(_ghostableComponents[row].Name, _options[option], (bool)grdOptions[option + 1, row].Value);
                        }
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            grdOptions = new DataGridView();
            SuspendLayout();
            grdOptions.Name = "grdOptions";
            grdOptions.Dock = DockStyle.Fill;
            grdOptions.AllowUserToAddRows = false;
            grdOptions.AllowUserToDeleteRows = false;
            grdOptions.RowHeadersVisible = false;
            grdOptions.Columns.Add("colComponent", "Component");
            grdOptions.Columns[0].ReadOnly = true;
            foreach (GhostedOption option in _options)
            {
                grdOptions.Columns.Add(new DataGridViewCheckBoxColumn { Name = "col" + option, HeaderText = option.ToString(), Width = 80 });
            }

            Text = "Ghost options";
            ClientSize = new Size(380, 120);
            Controls.Add(grdOptions);
            grdOptions.BringToFront();
            Name = "frmGhostOptions";
            ResumeLayout(false);
        }
    }
}
