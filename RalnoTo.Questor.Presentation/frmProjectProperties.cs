using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.DataAccess.DataObjects;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The properties of a new project: its name and main product, for an offshore or an onshore
    /// field, and whether to skip the detailed configuration and start from the default concept.
    /// For the open project it shows these and lets the user pick other reference databases for
    /// it. The static Add…ToProject methods add a section to the open project.
    /// </summary>
    internal class frmProjectProperties : frmQuestorDialog
    {
        private readonly ProductionProfile _profile;
        private Label lblName;
        private TextBox txtName;
        private GroupBox grpMainProduct;
        private RadioButton optOil;
        private RadioButton optGas;
        private CheckBox chkSkipDetailedConfiguration;
        private ErrorProvider erpName;
        private readonly bool _newProject;
        private readonly Dictionary<DatabaseType, string> _changedDatabases = new Dictionary<DatabaseType, string>();

        /// <summary>
        /// The dialog for a new project of an offshore or an onshore field.
        /// </summary>
        public frmProjectProperties(DomainManager domainManager, bool offshore)
        {
            InitializeComponent();
            _profile = new ProductionProfile();
            _profile.Properties["OffOn"].Parse(offshore);
            _profile.Properties[offshore ? "OffshoreSection" : "OnshoreSection"].Parse(true);
            Text = offshore ? "New offshore project" : "New onshore project";
            txtName.Text = "New project";
            _newProject = true;
        }

        /// <summary>
        /// The dialog for the open project, whose field profile it shows. Its name and main
        /// product stay as they are; the databases picked are given in ChangedDatabases.
        /// </summary>
        public frmProjectProperties(DomainManager domainManager, ProductionProfile profile)
        {
            InitializeComponent();
            _profile = profile;
            Text = "Project properties";
            txtName.Text = profile.Properties["ProjectName"].ToString();
            optGas.Checked = !profile.Properties["MainProduct"].ToBoolean();
            txtName.ReadOnly = true;
            grpMainProduct.Enabled = false;
            chkSkipDetailedConfiguration.Visible = false;
            AddDatabaseRows();
        }

        /// <summary>
        /// The reference databases the user picked for the project, each with the data file that
        /// holds it; read once the dialog closed with OK.
        /// </summary>
        public IReadOnlyDictionary<DatabaseType, string> ChangedDatabases
        {
            get { return _changedDatabases; }
        }

        /// <summary>
        /// The new project's field profile, with its name, main product and the field-level
        /// defaults of its field; read once the dialog closed with OK.
        /// </summary>
        public ProductionProfile Profile
        {
            get { return _profile; }
        }

        /// <summary>
        /// True when the user chose to start from the default concept, without the field level,
        /// production profile and concept dialogs.
        /// </summary>
        public bool SkipDetailedConfiguration
        {
            get { return chkSkipDetailedConfiguration.Checked; }
        }

        /// <summary>
        /// The name must do as a file name, as the project's file takes it. On OK the profile takes
        /// what the dialog shows.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult != DialogResult.OK || !_newProject)
            {
                return;
            }
            if (!FileNameValidator.IsFileNameValid(txtName.Text))
            {
                erpName.SetError(txtName, "The name must do as a file name: " + FileNameValidator.InvalidFileCharacterString(" ") + " are not allowed.");
                e.Cancel = true;
                return;
            }
            _profile.Properties["ProjectName"].Parse(txtName.Text);
            _profile.Properties["MainProduct"].Parse(optOil.Checked);
            _profile.Properties["QuestorVersionNumber"].Parse(ApplicationInfo.VersionText);
            _profile.RefreshFieldLevelDefaults();
        }

        #region databases
        /// <summary>
        /// A row for each reference database: the one the project uses and a button to pick
        /// another from a data file.
        /// </summary>
        private void AddDatabaseRows()
        {
            GroupBox grpDatabases = new GroupBox();
            grpDatabases.Text = "Reference databases";
            grpDatabases.Location = new Point(12, 128);
            grpDatabases.Size = new Size(366, 134);
            int top = 20;
            foreach (DatabaseType type in new[] { DatabaseType.OffshoreProcurement, DatabaseType.OnshoreProcurement, DatabaseType.OffshoreTechnical, DatabaseType.OnshoreTechnical })
            {
                DatabaseType database = type;
                Label lblDatabase = new Label { Text = type.ToString(), Location = new Point(8, top + 4), Size = new Size(130, 20) };
                TextBox txtDatabase = new TextBox { Name = "txt" + type, ReadOnly = true, Location = new Point(140, top), Size = new Size(150, 20),
                                                    Text = DatabaseText(type) };
                Button cmdBrowse = new Button { Name = "cmd" + type, Text = "Browse...", Location = new Point(296, top - 1), Size = new Size(62, 23) };
                cmdBrowse.Click += delegate
                {
                    using (OpenFileDialog dialog = new OpenFileDialog())
                    {
                        dialog.Filter = "Reference data (*.xml)|*.xml";
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            _changedDatabases[database] = dialog.FileName;
                            txtDatabase.Text = dialog.FileName;
                        }
                    }
                };
                grpDatabases.Controls.AddRange(new Control[] { lblDatabase, txtDatabase, cmdBrowse });
                top += 27;
            }
            Controls.Add(grpDatabases);
            ClientSize = new Size(ClientSize.Width, grpDatabases.Bottom + pnlButtons.Height + 8);
        }

        /// <summary>
        /// The region of the database the project uses.
        /// </summary>
        private static string DatabaseText(DatabaseType type)
        {
            switch (type)
            {
                case DatabaseType.OffshoreProcurement:
                    return JetDBReader.Cost.Region;
                case DatabaseType.OnshoreProcurement:
                    return JetDBReader.CostOnshore.Region;
                case DatabaseType.OffshoreTechnical:
                    return JetDBReader.Technical.Region;
                default:
                    return JetDBReader.TechnicalOnshore.Region;
            }
        }
        #endregion

        #region sections
        public static bool AddOffshoreToProject(Form owner, DomainManager domainManager)
        {
            return AddSectionToProject(owner, domainManager, "OffshoreSection", "an offshore");
        }

        public static bool AddOnshoreToProject(Form owner, DomainManager domainManager)
        {
            return AddSectionToProject(owner, domainManager, "OnshoreSection", "an onshore");
        }

        public static bool AddLngRegasOnshoreToProject(Form owner, DomainManager domainManager)
        {
            return AddSectionToProject(owner, domainManager, "LngRegasSection", "an LNG regasification");
        }

        public static bool AddLngLiquefactionOnshoreToProject(Form owner, DomainManager domainManager)
        {
            return AddSectionToProject(owner, domainManager, "LngLiquefactionSection", "an LNG liquefaction");
        }

        /// <summary>
        /// Adds the section to the open project once the user agrees.
        /// </summary>
        /// <returns>false when the project has the section already or the user declines.</returns>
        private static bool AddSectionToProject(Form owner, DomainManager domainManager, string section, string name)
        {
            var present = domainManager.Project.FieldDevProfile.Properties[section];
            if (present.ToBoolean())
            {
                return false;
            }
            if (MessageBox.Show(owner, "Add " + name + " section to the project?", "Project properties",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            present.Parse(true);
            return true;
        }
        #endregion

        private void InitializeComponent()
        {
            lblName = new Label();
            txtName = new TextBox();
            grpMainProduct = new GroupBox();
            optOil = new RadioButton();
            optGas = new RadioButton();
            chkSkipDetailedConfiguration = new CheckBox();
            erpName = new ErrorProvider();
            grpMainProduct.SuspendLayout();
            SuspendLayout();

            lblName.Text = "Project name";
            lblName.Location = new Point(12, 15);
            lblName.Size = new Size(100, 20);
            txtName.Name = "txtName";
            txtName.Location = new Point(120, 12);
            txtName.Size = new Size(258, 20);
            txtName.TabIndex = 0;

            optOil.Name = "optOil";
            optOil.Text = "Oil";
            optOil.Location = new Point(12, 20);
            optOil.Size = new Size(120, 22);
            optOil.Checked = true;
            optGas.Name = "optGas";
            optGas.Text = "Gas";
            optGas.Location = new Point(12, 44);
            optGas.Size = new Size(120, 22);
            grpMainProduct.Text = "Main product";
            grpMainProduct.Location = new Point(12, 44);
            grpMainProduct.Size = new Size(366, 74);
            grpMainProduct.TabIndex = 1;
            grpMainProduct.Controls.Add(optOil);
            grpMainProduct.Controls.Add(optGas);

            chkSkipDetailedConfiguration.Name = "chkSkipDetailedConfiguration";
            chkSkipDetailedConfiguration.Text = "Skip detailed configuration: use the default concept";
            chkSkipDetailedConfiguration.Location = new Point(12, 128);
            chkSkipDetailedConfiguration.Size = new Size(370, 22);
            chkSkipDetailedConfiguration.TabIndex = 2;

            ClientSize = new Size(390, 200);
            Controls.Add(lblName);
            Controls.Add(txtName);
            Controls.Add(grpMainProduct);
            Controls.Add(chkSkipDetailedConfiguration);
            Name = "frmProjectProperties";
            grpMainProduct.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
