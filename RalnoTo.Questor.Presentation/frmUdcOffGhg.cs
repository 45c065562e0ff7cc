/*
 * Edits a user-defined GHG sub-component by binding three emission text boxes to its
 * technical-engine properties. The constructor builds the designer controls, casts the
 * sub-component and only then binds, so the controls exist before use. One emission unit
 * abbreviation fills all three unit labels.
 */
using System.ComponentModel;

using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Presentation.QValueControls;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Summary description for frmUdcOffGhg.
    /// </summary>
    public partial class frmUdcOffGhg : CoreUI.frmQValueSubComponentBase
    {
        /// <summary>
        /// Set together in the constructor to the same object: _Ghg as the domain type, _GhgTE as
        /// the interface whose Properties supply the bound values.
        /// </summary>
        private UserDefinedGhg _Ghg;
        private IQTechnicalEngine _GhgTE;

        #region Ctor
        public frmUdcOffGhg(QFieldDevSubComponent subComponent, QFieldDevComponent parentComponent)
            : base(subComponent, parentComponent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            /*
             * Initialize fields
             */
            this._Ghg = (UserDefinedGhg)(object)subComponent;
            this.Ghg = this._Ghg;
            this._GhgTE = this._Ghg;

            // Must follow InitializeComponent and the field assignments, because it writes to
            // designer controls and reads _GhgTE.Properties.
            this.InitializeQValueControls();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize textboxes and checkboexes
        /// </summary>
        private void InitializeQValueControls()
        {
            QProperties qProperties = this._GhgTE.Properties;

            // The explicit cast throws InvalidCastException if the sub-component does not
            // implement IRecalculable.
            this.qvalcntMain.ComponentForSynchronisation = (IRecalculable)this._Ghg;

            this.qValueCombustionEmission.QValue = qProperties["CombustionEmission"];
            this.qValueFlaringEmission.QValue = qProperties["FlaringEmission"];
            this.qValueVentingFugitiveEmission.QValue = qProperties["VentingFugitiveEmission"];

            //* Units
            QValue qvalUnit = qProperties["EmissionUnitAbbr"];
            // A null unit gives an empty string, so the designer placeholder "<Unit>" is replaced
            // in every case.
            string strUnit = qvalUnit.IsNull ? "" : qvalUnit.ToString();

            this.lblCombussionEmissionUnit.Text = strUnit;
            this.lblFlaringEmissionUnit.Text = strUnit;
            this.lblVentingFugitiveEmissionUnit.Text = strUnit;
        }

        /// <summary>
        /// Setting this replaces only _Ghg; _GhgTE and the already bound controls keep the
        /// constructor's object.
        /// </summary>
        public UserDefinedGhg Ghg
        {
            get
            {
                return this._Ghg;
            }
            set
            {
                this._Ghg = value;
            }
        }
    }
}
