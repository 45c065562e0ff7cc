/*
 * Holds three yearly greenhouse-gas emission figures for a user-defined sub-component, plus a
 * fixed unit label. Each figure has its own calculation method. When the adapter reports
 * IncludeGhgEmission as true, the method writes 0 and a display name that carries the unit;
 * otherwise it clears the value to null. The constructor hands the adapter to the technical
 * calculation manager. That manager runs every method through IQTechnicalEngine.Calculate, or a
 * single one by name through IRecalculable.Recalculate. The internal accessors read the results
 * back as doubles from the shared _qPropTE set.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component.Calculation;
using IRecalculable = RalnoTo.Questor.Core.IRecalculable;

namespace RalnoTo.Questor.Domain.Component
{
    public class UserDefinedGhg : QFieldDevSubComponent, IQTechnicalEngine, IRecalculable
    {
        public static class PropertyName
        {
            /// <summary>
            /// Each emission entry is numeric, has no unit category and carries a static lower
            /// bound of 0 with the message shown.
            /// </summary>
            [QValueDefinition(CombustionEmission, "Combustion emissions per year", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string CombustionEmission = "CombustionEmission";

            [QValueDefinition(FlaringEmission, "Flaring emissions per year", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string FlaringEmission = "FlaringEmission";

            [QValueDefinition(VentingFugitiveEmission, "Venting & fugitives emissions per year", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string VentingFugitiveEmission = "VentingFugitiveEmission";

            /// <summary>
            /// No calculation method targets this text entry, so it keeps the unit string that the
            /// constructor parses into it.
            /// </summary>
            [QValueDefinition(EmissionUnitAbbr, "Emissions unit abbreviation", QValueType.Text)]
            public const string EmissionUnitAbbr = "EmissionUnitAbbr";
        }

        /// <summary>
        /// The same unit text goes into EmissionUnitAbbr and into the display name of each emission
        /// figure.
        /// </summary>
        private const string EmissionUnit = "teCO2e";

        internal IUserDefinedGhgEmissionAdapter Adapter { get; }

        internal UserDefinedGhg(string name, IUserDefinedGhgEmissionAdapter adapter) : base(name)
        {
            Adapter = adapter;
            // This runs before the EmissionUnitAbbr lookup below, which indexes _qPropTE by a name
            // declared in PropertyName.
            InitCapexPropertiesFromAttributes(typeof(PropertyName));
            // The lambda reads Adapter each time it is invoked, not once when it is registered.
            InitTechnicalCalculations(() => Adapter);

            _qPropTE[PropertyName.EmissionUnitAbbr].Parse(EmissionUnit);
        }

        /// <summary>
        /// Returns the stored number unchanged; the suffix names the expected unit, and no
        /// conversion happens here.
        /// </summary>
        internal double CombustionEmission_teCO2y => _qPropTE[PropertyName.CombustionEmission].ToDouble();

        internal double FlaringEmission_teCO2y => _qPropTE[PropertyName.FlaringEmission].ToDouble();

        internal double VentingFugitiveEmission_teCO2y => _qPropTE[PropertyName.VentingFugitiveEmission].ToDouble();

        [QValueCalculation(PropertyName.CombustionEmission)]
        private void CalculateCombustionEmission(IQValueCalculationArgs<IUserDefinedGhgEmissionAdapter> args)
        {
            // When emissions are excluded, the value is reset to null rather than set to 0, so it
            // reads as absent instead of as zero.
            if (args.Adapter.IncludeGhgEmission)
            {
                args.Result.ParseWithinLimits(0);
                args.Result.DisplayName = $"Combustion emissions per year ({EmissionUnit})";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.FlaringEmission)]
        private void CalculateFlaringEmission(IQValueCalculationArgs<IUserDefinedGhgEmissionAdapter> args)
        {
            if (args.Adapter.IncludeGhgEmission)
            {
                args.Result.ParseWithinLimits(0);
                args.Result.DisplayName = $"Flaring emissions per year ({EmissionUnit})";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.VentingFugitiveEmission)]
        private void CalculateVentingFugitiveEmission(IQValueCalculationArgs<IUserDefinedGhgEmissionAdapter> args)
        {
            if (args.Adapter.IncludeGhgEmission)
            {
                args.Result.ParseWithinLimits(0);
                args.Result.DisplayName = $"Venting & fugitives emissions per year ({EmissionUnit})";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        #region IQTechnicalEngine implementation

        /// <summary>
        /// Runs all three emission calculations against the current adapter state.
        /// </summary>
        void IQTechnicalEngine.Calculate()
        {
            TechnicalCalculationManager.Calculate();
        }

        QProperties IQTechnicalEngine.Properties
        {
            get { return _qPropTE; }
            // Replacing the set also changes what the emission accessors above return, because
            // they index _qPropTE on every read.
            set { _qPropTE = value; }
        }

        /// <summary>
        /// Only the calculation registered under the given value's name is run, and the manager's
        /// list is returned to the caller.
        /// </summary>
        QValueList IRecalculable.Recalculate(QValue ValueToRecalculate)
        {
            return TechnicalCalculationManager.Calculate(ValueToRecalculate.Name);
        }

        #endregion
    }
}
