/*
 * Exposes the lease pricing as a nine-argument spreadsheet function for the FarPoint calc engine.
 * Evaluate reads the cell arguments by fixed position and turns yearly figures and percentages
 * into quarterly values and fractions. It then asks LeaseCashFlow for the income per quarter and
 * returns that amount scaled up to a year. The field life is not passed as an argument; it is
 * fixed for each instance when the instance is constructed.
 */
using System;
using FarPoint.CalcEngine;

namespace RalnoTo.Questor.Domain.Opex
{
    internal class LeaseCostPerYearFunction : FunctionInfo
    {
        public const string FunctionName = "LEASE_COST_PER_YEAR";
        
        /// <summary>
        /// All calculations run on quarters: four periods per year.
        /// </summary>
        private const int _periodsPerYear = 4;
        private readonly int _fieldLife_periods;

        public LeaseCostPerYearFunction(int fieldLife_yr)
        {
            // Example: a 20-year field gives 80 periods.
            _fieldLife_periods = fieldLife_yr * _periodsPerYear;
        }


        public override int MaxArgs
        {
            get { return 9; }
        }


        /// <summary>
        /// MinArgs equals MaxArgs, so exactly nine arguments are declared, one for each
        /// ArgumentIndex entry.
        /// </summary>
        public override int MinArgs
        {
            get { return 9; }
        }


        public override string Name
        {
            get { return FunctionName; }
        }


        public override object Evaluate(object[] args)
        {
            double capexValueForLease = GetNumericFunctionArgument(args, ArgumentIndex.CapexValueForLease);
            // Combo index 0 selects straight line; every other index selects declining balance.
            LeaseDepreciationMethod depreciationMethod = (GetComboIndexFunctionArgument(args, ArgumentIndex.CapexDepreciationMethod) == 0) ? LeaseDepreciationMethod.StraightLine : LeaseDepreciationMethod.DecliningBalance;
            // Years are rounded to a whole number before conversion, e.g. 7.4 years becomes 28
            // periods; Math.Round sends halves to the even number, so 2.5 years becomes 2 years,
            // or 8 periods.
            int depreciationPeriod_periods = (int)Math.Round(GetNumericFunctionArgument(args, ArgumentIndex.CapexDepreciationPeriod_yr)) * _periodsPerYear;
            double leaseCompanyDecommissioningCost = GetNumericFunctionArgument(args, ArgumentIndex.LeaseCompanyDecommissioningCost);
            double leaseCompanyScrapValue = GetNumericFunctionArgument(args, ArgumentIndex.LeaseCompanyScrapValue);
            double leaseCompanyOpex_yr = GetNumericFunctionArgument(args, ArgumentIndex.LeaseCompanyOpex);
            double leaseCompanyOpex_periods = leaseCompanyOpex_yr / _periodsPerYear;
            double leaseCompanyCorporationTax_percent = GetNumericFunctionArgument(args, ArgumentIndex.LeaseCompanyCorporationTax);
            // Tax and discount rates arrive as percentages and are divided by 100.
            double leaseCompanyCorporationTax_fraction = leaseCompanyCorporationTax_percent / 100.0;
            double leaseCompanyDiscountRate_percent = GetNumericFunctionArgument(args, ArgumentIndex.LeaseCompanyDiscountRate);
            double leaseCompanyDiscountRate_fraction = leaseCompanyDiscountRate_percent / 100.0;
            double upfrontCost = GetNumericFunctionArgument(args, ArgumentIndex.UpfrontCost);
            // The annual rate becomes its compound quarterly equivalent, e.g. 10% gives 1.1^0.25 −
            // 1 ≈ 0.0241 per quarter.
            double leaseCompanyDiscountRate_periodically = Math.Pow(1 + leaseCompanyDiscountRate_fraction, 1.0 / _periodsPerYear) - 1.0;
            double income = LeaseCashFlow.CalculateIncomePerPeriod(
                discountRatePerPeriod: leaseCompanyDiscountRate_periodically,
                opexPerPeriod: leaseCompanyOpex_periods,
                taxRate: leaseCompanyCorporationTax_fraction,
                capexValue: capexValueForLease,
                scrapValue: leaseCompanyScrapValue,
                decommissioningCost: leaseCompanyDecommissioningCost,
                depreciationLife_periods: depreciationPeriod_periods,
                fieldLife_periods: _fieldLife_periods,
                upfrontCost: upfrontCost,
                depreciationMethod: depreciationMethod);
            // Income per quarter times four gives the yearly lease cost returned to the cell.
            return income * _periodsPerYear;
        }


        private double GetNumericFunctionArgument(object[] args, ArgumentIndex index)
        {
            object originalArgument = args[(int)index];
            // Any argument that is not a boxed double, null included, reads as 0.
            if (originalArgument != null && originalArgument is double)
            {
                return (double)originalArgument;
            }
            return 0.0;
        }

        private int GetComboIndexFunctionArgument(object[] args, ArgumentIndex index)
        {
            // we think there may be doubles cast as ints or ints being returned, this catches both cases...
            object originalArgument = args[(int)index];
            if (originalArgument is double)
            {
                return (int)(double)originalArgument;
            }
            if (originalArgument is int)
            {
                return (int)originalArgument;
            }
            // Any other type, null included, throws instead of falling back to a depreciation
            // method.
            throw new InvalidOperationException ("Unknown combo index type");
        }

        /// <summary>
        /// Positions of the arguments within args, in the order the formula lists them.
        /// </summary>
        private enum ArgumentIndex
        {
            CapexValueForLease = 0,
            CapexDepreciationMethod = 1,
            CapexDepreciationPeriod_yr = 2,
            LeaseCompanyDecommissioningCost = 3,
            LeaseCompanyScrapValue = 4,
            LeaseCompanyOpex = 5,
            LeaseCompanyCorporationTax = 6,
            LeaseCompanyDiscountRate = 7,
            UpfrontCost = 8
        }
    }
}
