/*
 * Holds the yearly operating-cost inputs of a user-defined sub-component, together with a currency
 * label and an exchange rate. Each entry has a calculation method gated on the adapter's
 * IncludeOpex flag. When the flag is true, the currency fields copy the adapter's values, and each
 * cost gets a default plus a display name that ends in the currency abbreviation. When the flag is
 * false, every entry is reset to null. The constructor builds the entries from the PropertyName
 * attributes and gives the calculation manager the adapter. Callers then trigger all calculations
 * through IQTechnicalEngine.Calculate, or one entry by name through IRecalculable.Recalculate, and
 * read the results through the internal accessors.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component.Calculation;
using IRecalculable = RalnoTo.Questor.Core.IRecalculable;

namespace RalnoTo.Questor.Domain.Component
{
    public class UserDefinedOpex : QFieldDevSubComponent, IQTechnicalEngine, IRecalculable
    {
        public static class PropertyName
        {
            /// <summary>
            /// The cost entries share the same pattern: numeric, no unit category, a static lower
            /// bound of 0 and the message shown.
            /// </summary>
            [QValueDefinition(PersonnelCost, "Personnel cost per year", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string PersonnelCost = "PersonnelCost";

            [QValueDefinition(InspectionMaintenanceCost, "Inspection and maintenance costs per year", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string InspectionMaintenanceCost = "InspectionMaintenanceCost";

            [QValueDefinition(ConsumableCost, "Consumables costs per year at peak", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string ConsumableCost = "ConsumableCost";

            [QValueDefinition(LogisticCost, "Logistics costs per year", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string LogisticCost = "LogisticCost";

            [QValueDefinition(WellWorkoverCost, "Well/workover costs per event", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string WellWorkoverCost = "WellWorkoverCost";

            /// <summary>
            /// This is the only entry with one decimal place, and its lower bound is 1 instead of
            /// 0, so the default of 1 written by its calculation sits exactly at the limit.
            /// </summary>
            [QValueDefinition(WorkoverInterval, "Workover interval", QValueType.OneDecimal, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 1, "Cannot be less than #limit#.")]
            public const string WorkoverInterval = "WorkoverInterval";

            /// <summary>
            /// A boolean flag rather than an amount, so it has no range validator.
            /// </summary>
            [QValueDefinition(InsuranceCost, "Insurance costs", QValueType.Boolean)]
            public const string InsuranceCost = "InsuranceCost";

            [QValueDefinition(FieldProjectCost, "Field/project costs per year", QValueType.Numeric, QUnitCategory.NotSpecified)]
            [QValueStaticRangeValidator(QUnit.NotSpecified, 0, "Cannot be negative.")]
            public const string FieldProjectCost = "FieldProjectCost";

            /// <summary>
            /// The currency entries have no validator; whatever the adapter supplies is parsed into
            /// them as is.
            /// </summary>
            [QValueDefinition(CurrencyAbbreviation, "Currency abbreviation", QValueType.Text)]
            public const string CurrencyAbbreviation = "CurrencyAbbreviation";

            [QValueDefinition(CurrencyExchangeRate, "Exchange rate", QValueType.Numeric, QUnitCategory.NotSpecified)]
            public const string CurrencyExchangeRate = "CurrencyExchangeRate";
        }

        internal IUserDefinedOpexAdapter Adapter { get; }

        internal UserDefinedOpex(string name, IUserDefinedOpexAdapter adapter) : base(name)
        {
            Adapter = adapter;
            // The attributes on PropertyName define the entries that every accessor and
            // calculation below looks up by name.
            InitCapexPropertiesFromAttributes(typeof(PropertyName));
            // The lambda reads Adapter when it is invoked, so the calculations always see the
            // adapter stored just above.
            InitTechnicalCalculations(() => Adapter);
        }

        #region Technical calculated properties

        internal double PersonnelCost => _qPropTE[PropertyName.PersonnelCost].ToDouble();

        internal double InspectionMaintenanceCost => _qPropTE[PropertyName.InspectionMaintenanceCost].ToDouble();

        internal double ConsumableCost => _qPropTE[PropertyName.ConsumableCost].ToDouble();

        internal double LogisticCost => _qPropTE[PropertyName.LogisticCost].ToDouble();

        internal double WellWorkoverCost => _qPropTE[PropertyName.WellWorkoverCost].ToDouble();

        /// <summary>
        /// Returned as a plain double even though the entry is stored with one decimal place.
        /// </summary>
        internal double WorkoverInterval => _qPropTE[PropertyName.WorkoverInterval].ToDouble();

        /// <summary>
        /// The only accessor that reads a boolean; all the others convert to double.
        /// </summary>
        internal bool InsuranceCost => _qPropTE[PropertyName.InsuranceCost].ToBoolean();

        internal double FieldProjectCost => _qPropTE[PropertyName.FieldProjectCost].ToDouble();
        #endregion

        [QValueCalculation(PropertyName.CurrencyAbbreviation)]
        private void CalculateCurrencyAbbreviation(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            // The currency abbreviation is copied from the adapter only while opex is included; it
            // is null otherwise.
            if (args.Adapter.IncludeOpex)
            {
                args.Result.Parse(args.Adapter.CurrencyAbbreviation);
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.CurrencyExchangeRate)]
        private void CalculateCurrencyExchangeRate(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.Parse(args.Adapter.CurrencyExchangeRate);
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// Besides the target, the attribute names CurrencyAbbreviation, which is the value this
        /// method puts into the display name.
        /// </summary>
        [QValueCalculation(PropertyName.PersonnelCost, PropertyName.CurrencyAbbreviation)]
        private void CalculatePersonnelCost(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                // Unlike the other costs, this default comes from the adapter rather than a
                // literal; UserDefinedOpexAdapter supplies 0 for it.
                args.Result.ParseWithinLimits(args.Adapter.PersonnelCost);
                // The display name reads the abbreviation straight from the adapter, not from the
                // CurrencyAbbreviation entry.
                args.Result.DisplayName = "Personnel cost per year (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.InspectionMaintenanceCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateInspectionMaintenanceCost(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                // The default is 0, the lowest value its validator allows, and the display name
                // has the same text as the definition plus the currency in brackets.
                args.Result.ParseWithinLimits(0);
                args.Result.DisplayName = "Inspection and maintenance costs per year (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.ConsumableCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateConsumableCost(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0);
                args.Result.DisplayName = "Consumables costs per year at peak (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.LogisticCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateLogisticCost(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0);
                args.Result.DisplayName = "Logistics costs per year (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.WellWorkoverCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateWellWorkoverCost(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0);
                args.Result.DisplayName = "Well/workover costs per event (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        /// <summary>
        /// No currency is listed here because the unit is fixed as years in the display name.
        /// </summary>
        [QValueCalculation(PropertyName.WorkoverInterval)]
        private void CalculateWorkoverInterval(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                // Here the default is 1, matching the entry's validator floor; the cost entries
                // default to 0.
                args.Result.ParseWithinLimits(1);
                args.Result.DisplayName = "Workover interval (year)";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.InsuranceCost)]
        private void CalculateInsuranceCost(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                // Insurance starts unselected whenever opex is included.
                args.Result.Parse(false);
                args.Result.DisplayName = "Insurance costs";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }

        [QValueCalculation(PropertyName.FieldProjectCost, PropertyName.CurrencyAbbreviation)]
        private void CalculateFieldProjectCost(IQValueCalculationArgs<IUserDefinedOpexAdapter> args)
        {
            if (args.Adapter.IncludeOpex)
            {
                args.Result.ParseWithinLimits(0);
                args.Result.DisplayName = "Field/project costs per year (" + args.Adapter.CurrencyAbbreviation + ")";
            }
            else
            {
                args.Result.ResetToNull();
            }
        }


        #region IQTechnicalEngine implementation

        /// <summary>
        /// Recomputes every opex entry from the current adapter state; turning IncludeOpex off and
        /// then calling this nulls all of them.
        /// </summary>
        void IQTechnicalEngine.Calculate()
        {
            TechnicalCalculationManager.Calculate();
        }

        QProperties IQTechnicalEngine.Properties
        {
            get { return _qPropTE; }
            // Swapping the set replaces the values that every internal accessor above reads.
            set { _qPropTE = value; }
        }

        /// <summary>
        /// Runs only the calculation registered under the given value's name.
        /// </summary>
        QValueList IRecalculable.Recalculate(QValue ValueToRecalculate)
        {
            return TechnicalCalculationManager.Calculate(ValueToRecalculate.Name);
        }

        #endregion
    }
}
