using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation.QValueControls;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The linking components a link of the schematic carries between its two components: the
    /// list of them, buttons that add one, and the inputs of the one selected, which take what
    /// is typed at once. An added component joins the project, linked from the start component
    /// through itself to the end component, and the owner's cost summary. For an offshore
    /// pipeline, Installation opens the dialog of its offshore installation.
    /// </summary>
    internal class frmPipeline : QuestorForm
    {
        /// <summary>
        /// What the dialog adds as it opens.
        /// </summary>
        public enum AdditionalOperation
        {
            None,
            AddPipeline,
            AddPowerCable
        }

        #region variables
        private readonly frmSchematic _owner;
        private readonly QFieldDevComponent _start;
        private readonly QFieldDevComponent _end;
        private readonly ILinkContent _content;
        private readonly QFieldDevProject _project;

        private Label lblLink;
        private ListBox lstComponents;
        private FlowLayoutPanel pnlCommands;
        private Button cmdInstallation;
        private QValueContainer qvalcntInputs;
        private Button cmdClose;
        #endregion

        /// <summary>
        /// The dialog for an offshore link: it adds pipelines and power cables.
        /// </summary>
        public frmPipeline(frmSchematic owner, QFieldDevComponent start, QFieldDevComponent end, ILinkContent content,
            QFieldDevProject project, AdditionalOperation operation)
            : this(owner, start, end, content, project, "Pipelines and power cables",
                ComponentType.Pipeline, ComponentType.PowerCableOffshore)
        {
            if (operation == AdditionalOperation.AddPipeline)
            {
                AddComponent(ComponentType.Pipeline);
            }
            else if (operation == AdditionalOperation.AddPowerCable)
            {
                AddComponent(ComponentType.PowerCableOffshore);
            }
        }

        protected frmPipeline(frmSchematic owner, QFieldDevComponent start, QFieldDevComponent end, ILinkContent content,
            QFieldDevProject project, string caption, params ComponentType[] addableTypes)
        {
            _owner = owner;
            _start = start;
            _end = end;
            _content = content;
            _project = project;
            InitializeComponent();
            Text = caption;
            lblLink.Text = "From " + start.Alias + " to " + end.Alias;
            foreach (ComponentType type in addableTypes)
            {
                Button cmdAdd = new Button();
                cmdAdd.AutoSize = true;
                cmdAdd.Name = "cmdAdd" + type;
                cmdAdd.Text = "Add " + (type == ComponentType.PowerCableOffshore ? "power cable" : "pipeline");
                cmdAdd.Click += (sender, e) => AddComponent(type);
                pnlCommands.Controls.Add(cmdAdd);
            }
            pnlCommands.Controls.Add(cmdInstallation);
            RefreshList();
        }

        private void InitializeComponent()
        {
            lblLink = new Label();
            lstComponents = new ListBox();
            pnlCommands = new FlowLayoutPanel();
            cmdInstallation = new Button();
            qvalcntInputs = new QValueContainer();
            cmdClose = new Button();
            SuspendLayout();

            lblLink.Location = new Point(12, 9);
            lblLink.Name = "lblLink";
            lblLink.Size = new Size(560, 20);

            lstComponents.Location = new Point(12, 32);
            lstComponents.Name = "lstComponents";
            lstComponents.Size = new Size(180, 280);
            lstComponents.TabIndex = 0;
            lstComponents.SelectedIndexChanged += new EventHandler(lstComponents_SelectedIndexChanged);

            pnlCommands.FlowDirection = FlowDirection.TopDown;
            pnlCommands.Location = new Point(12, 316);
            pnlCommands.Name = "pnlCommands";
            pnlCommands.Size = new Size(180, 100);
            pnlCommands.TabIndex = 1;

            cmdInstallation.AutoSize = true;
            cmdInstallation.Enabled = false;
            cmdInstallation.Name = "cmdInstallation";
            cmdInstallation.Text = "Installation...";
            cmdInstallation.Click += new EventHandler(cmdInstallation_Click);

            qvalcntInputs.AutoScroll = true;
            qvalcntInputs.BorderStyle = BorderStyle.Fixed3D;
            qvalcntInputs.Location = new Point(200, 32);
            qvalcntInputs.Name = "qvalcntInputs";
            qvalcntInputs.Size = new Size(372, 384);
            qvalcntInputs.TabIndex = 2;
            qvalcntInputs.ValueChanged += new EventHandler(qvalcntInputs_ValueChanged);

            cmdClose.DialogResult = DialogResult.OK;
            cmdClose.Location = new Point(497, 424);
            cmdClose.Name = "cmdClose";
            cmdClose.Size = new Size(75, 23);
            cmdClose.TabIndex = 3;
            cmdClose.Text = "Close";

            AcceptButton = cmdClose;
            CancelButton = cmdClose;
            ClientSize = new Size(584, 456);
            Controls.Add(lblLink);
            Controls.Add(lstComponents);
            Controls.Add(pnlCommands);
            Controls.Add(qvalcntInputs);
            Controls.Add(cmdClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        /// <summary>
        /// Creates a linking component of the type through the domain manager, adds it to the
        /// project and the link, links it between the link's components, calculates it into the
        /// owner's cost summary, and selects it.
        /// </summary>
        protected void AddComponent(ComponentType type)
        {
            QFieldDevComponent component = DomainManager.Instance().CreateComponent(type, _project.NextComponentID(type), _project, string.Empty);
            component.CalculationOn();
            _project.AddComponent(component);
            if (!_project.CreateLink(_start, component) || !_project.CreateLink(component, _end))
            {
                throw new ApplicationException("Cannot link " + component.Alias + " between " + _start.Alias + " and " + _end.Alias);
            }
            _content.Add(component);
            OnComponentAdded(component);
            _owner.AddToTreeList(component);
            component.ApplyChanges();
            RefreshList();
            lstComponents.SelectedItem = component;
        }

        /// <summary>
        /// Lets a derived dialog give a component it added its first values.
        /// </summary>
        protected virtual void OnComponentAdded(QFieldDevComponent component)
        {
        }

        private void RefreshList()
        {
            lstComponents.DisplayMember = "Alias";
            lstComponents.Items.Clear();
            lstComponents.Items.AddRange(_content.All.Components.ToArray());
            if (lstComponents.Items.Count > 0 && lstComponents.SelectedIndex < 0)
            {
                lstComponents.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Shows the inputs of the selected component, one row a value.
        /// </summary>
        private void lstComponents_SelectedIndexChanged(object sender, EventArgs e)
        {
            QFieldDevComponent component = lstComponents.SelectedItem as QFieldDevComponent;
            cmdInstallation.Enabled = component is Pipeline;
            qvalcntInputs.SuspendLayout();
            foreach (Control control in qvalcntInputs.Controls.Cast<Control>().ToArray())
            {
                control.Dispose();
            }
            qvalcntInputs.ComponentForSynchronisation = component;
            IQTechnicalEngine engine = component as IQTechnicalEngine;
            qvalcntInputs.AddRows(engine == null ? Enumerable.Empty<QValue>() : engine.Properties.Cast<QValue>(), 4);
            qvalcntInputs.ResumeLayout();
        }

        /// <summary>
        /// A value typed is taken into the network: the component and its neighbours are
        /// calculated again, and the owner's cost summary follows.
        /// </summary>
        private void qvalcntInputs_ValueChanged(object sender, EventArgs e)
        {
            ((QFieldDevComponent)lstComponents.SelectedItem).ApplyChanges();
        }

        private void cmdInstallation_Click(object sender, EventArgs e)
        {
            Pipeline pipeline = (Pipeline)lstComponents.SelectedItem;
            using (frmOffshorePipelineInstallation frm = new frmOffshorePipelineInstallation(pipeline.Installation, pipeline))
            {
                frm.ShowDialog(this);
            }
            pipeline.ApplyChanges();
            qvalcntInputs.RefreshValues();
        }
    }
}
