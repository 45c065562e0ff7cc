/*
 * Works out the income per period a leasing company must charge for an asset by repeatedly valuing
 * the lease's after-tax cash flows. CalculateIncomePerPeriod gives GoalSeek a function that turns
 * a trial income into an NPV from CalculateNpv. CalculateNpv walks the periods through
 * LeaseCashFlowPeriod.Calculate and carries the asset's book value from each period into the next.
 * Each period yields EBITDA, depreciation by the chosen method, tax on EBITDA less depreciation,
 * and profit after tax. The book value left at the end, less decommissioning, forms the closing
 * term of the NPV.
 */
using System;
using RalnoTo.Questor.Core.Technical.Calculations;
using Microsoft.VisualBasic;

namespace RalnoTo.Questor.Domain.Opex
{
    public static class LeaseCashFlow
    {
        public static double CalculateIncomePerPeriod(
            double discountRatePerPeriod, 
            double opexPerPeriod, 
            double taxRate,
            double capexValue,
            double scrapValue,
            double decommissioningCost,
            int depreciationLife_periods, 
            int fieldLife_periods, 
            double upfrontCost,
            LeaseDepreciationMethod depreciationMethod)
        {
            const double tolerance = 0.001;  // contractual payment tolerance (2dp rounded...)
            const int maxLoops = 2;   // it runs quickly as its a tight calculation and fewer loops reduces precision unnecessarily...

            // The number of periods is the shorter of depreciation life and field life; if that is
            // zero or negative the income is 0, and CalculateNpv never runs without at least one
            // period.
            int depreciationSteps = Math.Min(depreciationLife_periods, fieldLife_periods);
            if (depreciationSteps <= 0.0)
            {
                return 0.0;
            }
            // The seek starts at straight capex recovery per period, e.g. capex 1000 over 4
            // periods gives a guess of 250.
            double guess = capexValue / depreciationSteps;
            // Only income varies inside the lambda and every other input stays fixed, so the
            // result is the income the seek settles on within the tolerance and loop limit.
            return GoalSeek.Execute((double income) =>
            {
                return CalculateNpv(discountRatePerPeriod, income, opexPerPeriod, taxRate, capexValue, scrapValue, decommissioningCost, depreciationLife_periods, fieldLife_periods, upfrontCost, depreciationMethod);
            }, guess, tolerance, maxLoops);
        }


        private static double CalculateNpv(
            double discountRate, 
            double incomePerPeriod, 
            double opexPerPeriod, 
            double taxRate,
            double capexValue,
            double scrapValue,
            double decommissioningCost,
            int depreciationLife_periods, 
            int fieldLife_periods, 
            double upfrontCost,
            LeaseDepreciationMethod depreciationMethod)
        {
            // Periods are numbered from 1 to match the period argument the depreciation formulas
            // take; the cash flow for period n goes in slot n-1.
            int period = 1;
            int noPoints = Math.Min(depreciationLife_periods, fieldLife_periods);
            double[] cashFlows = new double[noPoints];
            double capexValueAtStartOfPeriod = capexValue;

            // The caller has already ensured at least one period, so the single unconditional pass
            // of the do-while stays inside the array.
            do
            {
                LeaseCashFlowPeriod.Outputs periodResult = LeaseCashFlowPeriod.Calculate(period, incomePerPeriod, opexPerPeriod, taxRate, capexValue, scrapValue, capexValueAtStartOfPeriod, depreciationLife_periods, depreciationMethod);
                // Carry the book value forward: each period's recovered amount becomes the
                // starting value of the next period.
                capexValueAtStartOfPeriod = periodResult.RecoveredAmount;
                cashFlows[period - 1] = periodResult.ProfitAndLoss;
                period++;
            } while (period <= noPoints);

            double upfrontPayment = upfrontCost * (1 - taxRate);
            double finalPayment = capexValueAtStartOfPeriod - decommissioningCost;
            // Financial.NPV discounts the stream with the first flow one period out; the capex
            // outlay, the after-tax upfront payment and the closing book value less
            // decommissioning are then added undiscounted.
            return Financial.NPV(discountRate, ref cashFlows) - capexValue + upfrontPayment + finalPayment;
        }

    }


    /// <summary>
    /// Computes the figures for a single period; Calculate is the entry point and each helper is
    /// one formula.
    /// </summary>
    internal static class LeaseCashFlowPeriod
    {
        public struct Outputs
        {
            public double RecoveredAmount;
            public double ProfitAndLoss;
        }

        public static Outputs Calculate(
            int period,
            double incomePerPeriod, 
            double opexPerPeriod, 
            double taxRate, 
            double capexValue, 
            double scrapValue, 
            double residualValueAtStartOfPeriod, 
            int depreciationLife_periods,
            LeaseDepreciationMethod depreciationMethod)
        {
            // Example: income 400, opex 100, depreciation 200 and tax rate 0.25 give EBITDA 300,
            // tax 25 and profit 275; a starting book value of 1000 leaves a recovered amount of
            // 800.
            double editda = Ebitda(incomePerPeriod, opexPerPeriod);
            double depreciation = Depreciation(period, capexValue, scrapValue, depreciationLife_periods, depreciationMethod);
            double tax = Tax(editda, depreciation, taxRate);
            double profitAndLoss = ProfitAndLoss(editda, tax);
            double recoveredAmount = ResidualValue(residualValueAtStartOfPeriod, depreciation);
            return new Outputs
            {
                RecoveredAmount = recoveredAmount,
                ProfitAndLoss = profitAndLoss
            };
        }


        private static double Ebitda(double incomePerPeriod, double operatingCostsPerPeriod)
        {
            return incomePerPeriod - operatingCostsPerPeriod;
        }

        private static double Tax(double editda, double depreciation, double taxRate)
        {
            // When depreciation exceeds EBITDA the tax is negative, which lifts profit after tax
            // above EBITDA.
            return (editda - depreciation) * taxRate;
        }

        private static double Depreciation(int period, double capexValue, double residualValue, int depreciationLife_periods, LeaseDepreciationMethod depreciationMethod)
        {
            switch (depreciationMethod)
            {
                case LeaseDepreciationMethod.DecliningBalance:
                    // Declining balance depends on the period, so the charge changes from period
                    // to period; the scrap value arrives here as residualValue.
                    return QFinancial.DB(capexValue, residualValue, depreciationLife_periods, period);

                case LeaseDepreciationMethod.StraightLine:
                    // Straight line ignores the period: (capex − residual) / life, the same charge
                    // in every period.
                    return Financial.SLN(capexValue, residualValue, (double)depreciationLife_periods);
            }
            // Any enum value other than the two handled ones throws.
            throw new ArgumentOutOfRangeException ("depreciationMethod", depreciationMethod, "Unknown depreciation method");
        }

        private static double ResidualValue(double capexValueAtPeriodStart, double depreciation)
        {
            return capexValueAtPeriodStart - depreciation;
        }

        private static double ProfitAndLoss(double ebitda, double tax)
        {
            return ebitda - tax;
        }
    }
}
