using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels;
using RalnoTo.Questor.Presentation.QValueControls;

namespace RalnoTo.Questor.Presentation.Components.PipelineOffshore
{
    /// <summary>
    /// One column of the pipeline installation dialog: the name of an installation vessel and the
    /// days it works on each phase, one row beside each phase label of the dialog. The days are
    /// worked out by the installation, so they are shown, not edited.
    /// </summary>
    public class OffshorePipelineInstallationVesselControl : UserControl
    {
        #region variables
        /// <summary>
        /// The vessel's phase properties and the top of their rows; the rows of the dialog's
        /// trenching, surveying, dredging and rock installation labels (135 to 210) belong to
        /// the vessels of those names and hold no phase of their own.
        /// </summary>
        private static readonly string[] _phases =
        {
            "PipelineLaying", "PipelineTieIns", "PLETs", "TestingCommissioning", "ShoreApproach",
            "TransitLoadout", "WeatherDowntime", "MobDemob", "Total"
        };
        private static readonly int[] _rowTops = { 35, 60, 85, 110, 235, 269, 294, 319, 365 };

        private readonly Label _lblName;
        private readonly QValueTextBox[] _qvaltxtPhases = new QValueTextBox[_phases.Length];
        private PipelineOffshoreInstallationVessel _component;
        #endregion

        public OffshorePipelineInstallationVesselControl()
        {
            SuspendLayout();
            _lblName = new Label();
            _lblName.Location = new Point(0, 0);
            _lblName.Size = new Size(Width, 30);
            _lblName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _lblName.TextAlign = ContentAlignment.BottomCenter;
            Controls.Add(_lblName);
            for (int i = 0; i < _phases.Length; i++)
            {
                QValueTextBox box = new QValueTextBox();
                box.Name = "qvaltxt" + _phases[i];
                box.Margin1 = 0;
                box.Margin2 = Width;
                box.Location = new Point(0, _rowTops[i]);
                box.Size = new Size(Width, 22);
                box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                box.Enabled = false;
                _qvaltxtPhases[i] = box;
                Controls.Add(box);
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// The vessel shown; its phase values are bound to the rows.
        /// </summary>
        public PipelineOffshoreInstallationVessel Component
        {
            get { return _component; }
            set
            {
                _component = value;
                _lblName.Text = value == null ? string.Empty : value.Name;
                for (int i = 0; i < _phases.Length; i++)
                {
                    _qvaltxtPhases[i].QValue = value == null ? null : value.Properties[_phases[i]];
                }
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            foreach (QValueTextBox box in _qvaltxtPhases)
            {
                box.Margin2 = Width;
            }
        }
    }
}
