/*
 * Edits a user-defined onshore OPEX sub-component by binding eight text boxes and one insurance
 * check box to its technical-engine properties. The constructor builds the designer controls,
 * casts the sub-component and then binds them, so the controls exist first. One currency
 * abbreviation is copied into the six currency labels.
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
    /// Summary description for frmUdcOnOpex.
    /// </summary>
    public partial class frmUdcOnOpex : CoreUI.frmQValueSubComponentBase
    {
        /// <summary>
        /// Set together in the constructor to the same object: _Opex as the domain type, _OpexTE as
        /// the interface whose Properties supply the bound values.
        /// </summary>
        private UserDefinedOnshoreOpex _Opex;
        private IQTechnicalEngine _OpexTE;
    

        #region Ctor
        public frmUdcOnOpex(QFieldDevSubComponent subComponent, QFieldDevComponent parentComponent)
            : base(subComponent, parentComponent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            /*
             * Initialize fields
             */
            this._Opex = (UserDefinedOnshoreOpex)(object)subComponent;
            this.Opex = this._Opex;
            this._OpexTE = this._Opex;

            // Must follow InitializeComponent and the field assignments, because it writes to
            // designer controls and reads _OpexTE.Properties.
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
            QProperties qProperties = this._OpexTE.Properties;

            // The explicit cast throws InvalidCastException if the sub-component does not
            // implement IRecalculable.
            this.qvalcntMain.ComponentForSynchronisation = (IRecalculable)this._Opex;

            this.qvalTxtPersonnelCost.QValue = qProperties["PersonnelCost"];
            this.qValueInspectionMaintenanceCost.QValue = qProperties["InspectionMaintenanceCost"];
            this.qValueConsumableCost.QValue = qProperties["ConsumableCost"];
            this.qValueLogisticVehicleCost.QValue = qProperties["LogisticVehicleCost"];
            this.qValueWellWorkoverCost.QValue = qProperties["WellWorkoverCost"];
            // Binds to a QValueCheckBox rather than a text box, and has no currency label.
            this.qValueInsuranceCost.QValue=qProperties["InsuranceCost"];
            // The interval and land-area rows get no currency label; the interval shows the fixed
            // designer unit text beside it.
            this.qValueWorkoverInterval.QValue = qProperties["WorkoverInterval"];
            this.qValueFieldProjectCost.QValue = qProperties["FieldProjectCost"];
            this.qValueFieldProjectCostLandArea.QValue = qProperties["FieldProjectCostLandArea"];

            //* Units
            QValue qvalUnit = qProperties["CurrencyAbbreviation"];
            // A null currency gives an empty string, so the "<Curr>" placeholders are replaced in
            // every case.
            string strUnit = qvalUnit.IsNull ? "" : qvalUnit.ToString();

            this.lblPersonalCostCurrency.Text = strUnit;
            this.lblInspectionMaintenanceCostCurrency.Text = strUnit;
            this.lblConsumableCostCurrency.Text = strUnit;
            this.lblLogisticVehicleCostCurrency.Text = strUnit;
            this.lblWellWorkerCostCurrency.Text = strUnit;
            this.lblFieldProjectCostCurrency.Text = strUnit;
        }

        /// <summary>
        /// Setting this replaces only _Opex; _OpexTE and the already bound controls keep the
        /// constructor's object.
        /// </summary>
        public UserDefinedOnshoreOpex Opex
        {
            get
            {
                return this._Opex;
            }
            set
            {
                this._Opex = value;
            }
        }
    }
}
