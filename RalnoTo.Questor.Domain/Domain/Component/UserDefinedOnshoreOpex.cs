/*
 * Models a user-defined onshore operating-cost sub-component with yearly cost entries, a per-event
 * workover cost, a workover interval, an insurance flag, field/project cost and land area, and the
 * currency abbreviation and exchange rate. The adapter takes the IncludeOpex flag from the owner's
 * properties and forwards the currency data from the owner's own adapter. Every calculation method
 * checks IncludeOpex: when it is set, the method seeds a starting value and, for most entries,
 * builds a display name that embeds the currency abbreviation; when it is clear, the value is
 * reset to null. The constructor builds the property set from the PropertyName attributes before
 * registering these calculations.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component.Calculation;

namespace RalnoTo.Questor.Domain.Component
{
    /// <summary>
    /// Supplies the opex sub-component with its include flag and with currency data taken from the
    /// owning UserDefinedOnshore. Every member is read at the moment it is accessed, not cached.
    /// </summary>
    internal class UserDefinedOnshoreOpexAdapter : IUserDefinedOnshoreOpexAdapter, ICompAdapter
    {
        private UserDefinedOnshore UserDefined { get; }

        private IQTechnicalEngine UserDefinedTe => UserDefined;

        public UserDefinedOnshoreOpexAdapter(UserDefinedOnshore userDefined)
        {
            UserDefined = userDefined;
        }

        bool IUserDefinedOnshoreOpexAdapter.IncludeOpex => UserDefinedTe.Properties["IncludeOpex"].ToBoolean();

        /// <summary>
        /// Always 0, so the personnel cost calculation seeds the same starting value as the other
        /// cost entries.
        /// </summary>
        double IUserDefinedOnshoreOpexAdapter.PersonnelCost => 0;
        
        /// <summary>
        /// Forwards through a second adapter: the one held by the owning UserDefinedOnshore
        /// supplies both the currency text and the exchange rate.
        /// </summary>
        string IUserDefinedOnshoreOpexAdapter.CurrencyAbbreviation =>
            UserDefined.Adapter.CurrencyAbbreviation;
        
        double IUserDefinedOnshoreOpexAdapter.CurrencyExchangeRate =>
            UserDefined.Adapter.CurrencyExchangeRate;
    }

    public class UserDefinedOnshoreOpex : QFieldDevSubComponent, IQTechnicalEngine, IRecalculable
    {
        /// <summary>
        /// As in the GHG sub-component, the adapter is stored before the property set is built and
        /// before the calculations are registered with a lambda that returns it.
        /// </summary>
        internal UserDefinedOnshoreOpex(string name, IUserDefinedOnshoreOpexAdapter adapter) : base(name)
        {
            Adapter = adapter;
            InitCapexPropertiesFromAttributes(typeof(PropertyName));
            InitTechnicalCalculations(() => Adapter);
        }

        internal IUserDefinedOnshoreOpexAdapter Adapter { get; }

        /// <summary>
        /// Each accessor reads the currently stored value in display units. The values come either
        /// from user input or from the seeding done by the calculation methods below.
        /// </summary>
        internal double PersonnelCost => _qPropTE[PropertyName.PersonnelCost].ToDouble(QUnitID.eDisplay);

        internal double InspectionMaintenanceCost => _qPropTE[PropertyName.InspectionMaintenanceCost].ToDouble(QUnitID.eDisplay);

        internal double ConsumableCost => _qPropTE[PropertyName.ConsumableCost].ToDouble(QUnitID.eDisplay);

        internal double LogisticVehicleCost => _qPropTE[PropertyName.LogisticVehicleCost].ToDouble(QUnitID.eDisplay);

        internal double WellWorkoverCost => _qPropTE[PropertyName.WellWorkoverCost].ToDouble(QUnitID.eDisplay);

        internal double WorkoverInterval => _qPropTE[PropertyName.WorkoverInterval].ToDouble(QUnitID.eDisplay);

        /// <summary>
        /// Returns a flag rather than an amount, because the property is defined as eBoolean.
        /// </summary>
        internal bool InsuranceCost => _qPropTE[PropertyName.InsuranceCost].ToBoolean();

        internal double FieldProjectCost => _qPropTE[PropertyName.FieldProjectCost].ToDouble(QUnitID.eDisplay);
        /// <summary>
        /// Read in the eArea unit, the same unit used by its range validator and by its
        /// calculation, unlike the other cost accessors, which use display units.
        /// </summary>
        internal double FieldProjectCostLandArea_m2 => _qPropTE[PropertyName.FieldProjectCostLandArea].ToDouble(QUnitID.eArea);

        /// <summary>
        /// Each constant is both the property key and the target of a QValueDefinition. The range
        /// validators set the minimum value each entry may take: 0 for costs and area, and 1 for
        /// the workover interval.
        /// </summary>
        public static class PropertyName
        {
            [QValueDefinition(PropertyName.PersonnelCost, "Personnel costs per year", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string PersonnelCost = "PersonnelCost";

            [QValueDefinition(PropertyName.InspectionMaintenanceCost, "Inspection and maintenance costs per year", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string InspectionMaintenanceCost = "InspectionMaintenanceCost";

            [QValueDefinition(PropertyName.ConsumableCost, "Consumables costs per year at peak", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string ConsumableCost = "ConsumableCost";

            [QValueDefinition(PropertyName.LogisticVehicleCost, "Logistics and vehicles costs per year", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string LogisticVehicleCost = "LogisticVehicleCost";

            [QValueDefinition(PropertyName.WellWorkoverCost, "Well/workover costs per event", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string WellWorkoverCost = "WellWorkoverCost";

            [QValueDefinition(PropertyName.WorkoverInterval, "Workover interval", QValueType.eInteger, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 1, "Cannot be less than #limit#.")]
            public const string WorkoverInterval = "WorkoverInterval";

            [QValueDefinition(PropertyName.InsuranceCost, "Insurance costs", QValueType.eBoolean)]
            public const string InsuranceCost = "InsuranceCost";

            [QValueDefinition(PropertyName.FieldProjectCost, "Field/project costs per year", QValueType.eReal, QUnitCategoryID.eNone)]
            [QValueStaticRangeValidator(QUnitID.eDisplay, 0, "Cannot be negative.")]
            public const string FieldProjectCost = "FieldProjectCost";
            [QValueDefinition(PropertyName.FieldProjectCostLandArea, "Field/project costs - land area", QValueType.eReal, QUnitCategoryID.eArea)]
            [QValueStaticRangeValidator(QUnitID.eArea, 0, "Cannot be negative.")]
            public const string FieldProjectCostLandArea = "FieldProjectCostLandArea";

            /// <summary>
            /// These two entries have no range validator and are filled by calculation from the
            /// adapter, not left for the user to enter.
            /// </summary>
            [QValueDefinition(PropertyName.CurrencyAbbreviation, "Currency abbreviation", QValueType.eString)]
            public const string CurrencyAbbreviation = "CurrencyAbbreviation";

            [QValueDefinition(PropertyName.CurrencyExchangeRate, "Exchange rate", QValueType.eReal, QUnitCategoryID.eNone)]
            public const string CurrencyExchangeRate = "CurrencyExchangeRate";
        }

        /// <summary>
        /// Copies the owner's currency abbreviation into this sub-component when opex is included.
        /// The cost display names below build their labels from the same adapter value.
        /// </summary>
        [QValueCalculation(PropertyName.CurrencyAbbreviation)]
        private void CalculateCurrencyAbbreviation(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.Parse(args.Adapter.CurrencyAbbreviation);
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// Stores the forwarded exchange rate in display units. Because the rate has no validator,
        /// any value the owner supplies is parsed as is.
        /// </summary>
        [QValueCalculation(PropertyName.CurrencyExchangeRate)]
        private void CalculateCurrencyExchangeRate(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.Parse(args.Adapter.CurrencyExchangeRate, QUnitID.eDisplay);
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// The attribute lists CurrencyAbbreviation next to the target because the label includes
        /// the currency text. The starting value comes from the adapter, which returns 0.
        /// </summary>
        [QValueCalculation(PropertyName.PersonnelCost, PropertyName.CurrencyAbbreviation)]
        private void CalculatePersonnelCost(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(args.Adapter.PersonnelCost, QUnitID.eDisplay);
                // For example, if the currency abbreviation is "EUR", the label becomes "Personnel
                // costs per year (EUR)".
                args.Result.DisplayName = "Personnel costs per year (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// Inspection, consumables, logistics, well/workover and field/project costs all use this
        /// shape: seed 0 in display units, which is the validator's floor, and add the currency to
        /// the label.
        /// </summary>
        [QValueCalculation(PropertyName.InspectionMaintenanceCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateInspectionMaintenanceCost(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eDisplay);
                args.Result.DisplayName = "Inspection and maintenance costs per year (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.ConsumableCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateConsumableCost(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eDisplay);
                args.Result.DisplayName = "Consumables costs per year at peak (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.LogisticVehicleCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateLogisticVehicleCost(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eDisplay);
                args.Result.DisplayName = "Logistics and vehicles costs per year (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.WellWorkoverCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateWellWorkerCosts(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eDisplay);
                args.Result.DisplayName = "Well/workover costs per event (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// Not tied to the currency, because the label states a unit of years. The value is seeded
        /// at 1 because the validator rejects anything below that limit.
        /// </summary>
        [QValueCalculation(PropertyName.WorkoverInterval)]
        private void CalculateWorkoverInterval(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(1, QUnitID.eDisplay);
                args.Result.DisplayName = "Workover interval (year)";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// Starts as false and has no range check; the label carries no unit because the value is a
        /// flag.
        /// </summary>
        [QValueCalculation(PropertyName.InsuranceCost)]
        private void CalculateInsuranceCost(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.Parse(false);
                args.Result.DisplayName = "Insurance costs";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.FieldProjectCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateFieldProjectCost(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eDisplay);
                args.Result.DisplayName = "Field/project costs per year (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// Seeded with 0 in the eArea unit, and its label has no currency suffix, unlike the
        /// field/project cost entry.
        /// </summary>
        [QValueCalculation(PropertyName.FieldProjectCostLandArea)]
        private void CalculateFieldProjectCostLandArea(IQValueCalculationArgs<IUserDefinedOnshoreOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0, QUnitID.eArea);
                args.Result.DisplayName = "Field/project costs - land area";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// A full calculation runs every registered method above. If IncludeOpex is clear, every
        /// calculated entry, including the currency fields, ends up null.
        /// </summary>
        void IQTechnicalEngine.Calculate()
        {
            TechnicalCalculationManager.Calculate();
        }

        QProperties IQTechnicalEngine.Properties { get { return _qPropTE; } set { _qPropTE = value; } }

        /// <summary>
        /// Recalculates only the named value and returns the manager's result list for it.
        /// </summary>
        QValueList IRecalculable.Recalculate(QValue ValueToRecalculate)
        {
            return TechnicalCalculationManager.Calculate(ValueToRecalculate.Name);
        }
    }
}
