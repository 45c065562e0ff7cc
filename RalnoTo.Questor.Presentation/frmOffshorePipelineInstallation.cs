/*
 * Connects a pipeline-installation dialog to its domain object. The constructor passes the
 * subcomponent and its parent pipeline to the base form, builds the designer layout, keeps the
 * subcomponent and hands it to the base for synchronisation, then fills the controls.
 * InitializeQValueControls gives four text boxes their values from the subcomponent's property
 * table by string key, and gives each of the fifteen vessel controls the vessel that GetVessel
 * returns for one subcomponent kind.
 */
using System.ComponentModel;
using RalnoTo.Questor.Domain.Component;


namespace RalnoTo.Questor.Presentation
{
    public partial class frmOffshorePipelineInstallation : CoreUI.frmQValueSubComponentBase
    {
        #region Private Types
        /// <summary>
        /// Set once in the constructor and only read afterwards.
        /// </summary>
        private PipelineOffshoreInstallation _installation;

        #endregion

        #region Constructors

        public frmOffshorePipelineInstallation ( PipelineOffshoreInstallation subComponent, Pipeline parentComponent )
            : base ( subComponent, parentComponent )
        {
            // Must run first: the designer creates every control, so assigning values before this
            // call would hit null fields.
            InitializeComponent ();

            _installation = subComponent;
            ComponentForSynchronisation = subComponent;

            // Runs last because it reads _installation and writes into the controls created above.
            InitializeQValueControls ();
        }

        #endregion

        #region Private and Protected Methods

        #region Member Initialization

        /// <summary>
        /// For custom initialization of properties
        /// </summary>
        private void InitializeQValueControls ()
        {
            // The four string keys must match the names in this property table exactly; they are
            // not checked at compile time.
            var properties = _installation.Properties;

            qvaltxtDistanceToSupplyBase.QValue = properties [ "DistanceToSupplyBase" ];
            qvaltxtDistanceToSpoolbase.QValue = properties [ "DistanceToSpoolbase" ];
            qvaltxtWeatherDowntimeSmallVessel.QValue = properties [ "WeatherDowntimePercentageSmallVessel" ];
            qvaltxtWeatherDowntimeLargeVessel.QValue = properties [ "WeatherDowntimePercentageLargeVessel" ];

            pivFlexLay.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.FlexLay);
            pivReelLay.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.ReelLay);
            pivSLayWithoutDP.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.SLayWithoutDP);
            pivSLayWithDP.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.SLayWithDP);
            // The control names do not match the kinds: pivJLay shows JLayDeep and pivUltraDeep
            // shows JLayUltraDeep.
            pivJLay.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.JLayDeep);
            pivUltraDeep.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.JLayUltraDeep);
            pivDSV.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.DSV);
            pivCSV.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.CSV);
            pivTrench.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.Trench);
            pivSurvey.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.SupportSurvey);
            pivDredge.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.SupportDredger);
            pivRockInstall.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.SupportRockInstall);
            pivSupply.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.SupplyBoat);
            pivBarge.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.SupplyBarge);
            pivMediumAhts.Component = _installation.GetVessel (PipelineOffshoreInstallationSubComponent.MediumAhts);
        }

        #endregion

        #endregion
    }
}
