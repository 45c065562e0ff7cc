/*
 * Models a user-defined onshore greenhouse-gas sub-component that holds three yearly emission
 * figures (combustion, flaring, venting and fugitives) and a fixed unit abbreviation. The adapter
 * reads the owning UserDefinedOnshore's IncludeGhgEmission flag, and each calculation method
 * checks that flag. When the flag is set, the method seeds its value with 0 and gives it a display
 * name ending in the unit. When it is clear, the value is reset to null. The constructor builds
 * the property set from the PropertyName attributes and then registers the calculations with a
 * lambda that returns the stored adapter.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component.Calculation;

namespace RalnoTo.Questor.Domain.Component
{
    /// <summary>
    /// Bridges the GHG sub-component to its owner; the flag is read from the owner's property set
    /// on every access, so a changed value is picked up by the next calculation without building a
    /// new adapter.
    /// </summary>
    internal class UserDefinedOnshoreGhgEmissionAdapter : IUserDefinedOnshoreGhgEmissionAdapter, ICompAdapter
    {
        private UserDefinedOnshore UserDefined { get; }

        /// <summary>
        /// The implicit conversion to IQTechnicalEngine is what gives this adapter access to the
        /// owner's Properties collection.
        /// </summary>
        private IQTechnicalEngine UserDefinedTe => UserDefined;

        public UserDefinedOnshoreGhgEmissionAdapter(UserDefinedOnshore userDefined)
        {
            UserDefined = userDefined;
        }

        bool IUserDefinedOnshoreGhgEmissionAdapter.IncludeGhgEmission => UserDefinedTe.Properties["IncludeGhgEmission"].ToBoolean();
    }

    public class UserDefinedOnshoreGhg : QFieldDevSubComponent, IQTechnicalEngine, IRecalculable
    {
        private const string EmissionUnit = "teCO2e";

        /// <summary>
        /// Order matters here: the adapter is stored first, then the property set is built from
        /// PropertyName, and only then are calculations registered and the unit text written into
        /// that set.
        /// </summary>
        internal UserDefinedOnshoreGhg(string name, IUserDefinedOnshoreGhgEmissionAdapter adapter) : base(name)
        {
            Adapter = adapter;
            InitCapexPropertiesFromAttributes(typeof(PropertyName));
            InitTechnicalCalculations(() => Adapter);
            // Set only at construction; none of the QValueCalculation methods below targets
            // EmissionUnitAbbr, so a full calculation or a recalculation leaves this text as
            // "teCO2e".
            _qPropTE[PropertyName.EmissionUnitAbbr].Parse(EmissionUnit);
        }

        internal IUserDefinedOnshoreGhgEmissionAdapter Adapter { get; }

        /// <summary>
        /// These accessors read whatever value the user or the last calculation left in the
        /// property, in display units.
        /// </summary>
        internal double CombustionEmission_teCO2y => _qPropTE[PropertyName.CombustionEmission].ToDouble(QUnitID.eDisplay);
        internal double FlaringEmission_teCO2y => _qPropTE[PropertyName.FlaringEmission].ToDouble(QUnitID.eDisplay);
        internal double VentingFugitiveEmission_teCO2y => _qPropTE[PropertyName.VentingFugitiveEmission].ToDouble(QUnitID.eDisplay);

        public static class PropertyName
        {
            [QValueDefinition(PropertyName.CombustionEmission, "Combustion emissions per year", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string CombustionEmission = "CombustionEmission";

            [QValueDefinition(PropertyName.FlaringEmission, "Flaring emissions per year", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string FlaringEmission = "FlaringEmission";

            [QValueDefinition(PropertyName.VentingFugitiveEmission, "Venting & fugitives emissions per year", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string VentingFugitiveEmission = "VentingFugitiveEmission";

            [QValueDefinition(PropertyName.EmissionUnitAbbr, "Emission unit abbreviation", QValueType.eString)]
            public const string EmissionUnitAbbr = "EmissionUnitAbbr";
        }

        /// <summary>
        /// Flaring and venting follow the same pattern. With the flag on, the value starts at 0,
        /// which matches the lower bound of its range validator, and the label gains the "(teCO2e)"
        /// suffix; with the flag off, the value is cleared to null.
        /// </summary>
        [QValueCalculation(PropertyName.CombustionEmission)]
        private void CalculateCombustionEmission(IQValueCalculationArgs<IUserDefinedOnshoreGhgEmissionAdapter> args)
        {
            if (args.Adapter.IncludeGhgEmission)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eDisplay);
                args.Result.DisplayName = "Combustion emissions per year (teCO2e)";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.FlaringEmission)]
        private void CalculateFlaringEmission(IQValueCalculationArgs<IUserDefinedOnshoreGhgEmissionAdapter> args)
        {
            if (args.Adapter.IncludeGhgEmission)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eDisplay);
                args.Result.DisplayName = "Flaring emissions per year (teCO2e)";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.VentingFugitiveEmission)]
        private void CalculateVentingFugitiveEmission(IQValueCalculationArgs<IUserDefinedOnshoreGhgEmissionAdapter> args)
        {
            if (args.Adapter.IncludeGhgEmission)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eDisplay);
                args.Result.DisplayName = "Venting & fugitives emissions per year (teCO2e)";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// Runs every registered calculation of this sub-component through the shared manager.
        /// </summary>
        void IQTechnicalEngine.Calculate()
        {
            TechnicalCalculationManager.Calculate();
        }

        QProperties IQTechnicalEngine.Properties { get { return _qPropTE; } set { _qPropTE = value; } }

        /// <summary>
        /// Recalculates only the value whose name is passed, such as "FlaringEmission", and returns
        /// the list produced by the manager for that name.
        /// </summary>
        QValueList IRecalculable.Recalculate(QValue ValueToRecalculate)
        {
            return TechnicalCalculationManager.Calculate(ValueToRecalculate.Name);
        }
    }
}
