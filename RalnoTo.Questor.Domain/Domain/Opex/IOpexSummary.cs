using System;
using FarPoint.Win.Spread;

namespace RalnoTo.Questor.Domain.Opex
{

    /// <summary>
    /// Controls every aspect of Opex Report presentation
    /// </summary>
    public interface IOpexSummary
    {				
		/// <summary>
		/// <see cref="FarPoint.Win.Spread.SheetView"/> which exposes the OPEX data.
		/// </summary>
        SheetView OpexSheet { get; }

		/// <summary>
		/// Row identifier for Operating Personnel.
		/// </summary>
		int RowOP();

		/// <summary>
		/// Row identifier for Inspection and Maintenance.
		/// </summary>
		int RowIM();

		/// <summary>
		/// Row identifier for Logistics and Consumables.
		/// </summary>
		int RowLC();

		/// <summary>
		/// Row identifier for Well Costs.
		/// </summary>
		int RowWC();

		/// <summary>
		/// Row identifier for Insurance.
		/// </summary>
		int RowIN();

		/// <summary>
		/// Row identifier for Field Project.
		/// </summary>
		int RowFP();

		/// <summary>
		/// Row identifier for Tariffs.
		/// </summary>
		int RowTR();

		/// <summary>
		/// Row identifier for CO2 Emissions.
		/// </summary>
		int RowCO2Emissions();

		/// <summary>
		/// Nothing here documents how this row differs from the one for CO2 Emissions.
		/// </summary>
		int RowCO2();

		int RowLS();

		int RowGT();

		/// <summary>
		/// Number of years over which OPEX is reported.
		/// </summary>
		int OpexDurationYears();

		/// <summary>
		/// Row identifier for tariffs paid.
		/// </summary>
		int RowTariffPaid();

		/// <summary>
		/// Row identifier for tariffs received.
		/// </summary>
		int RowTariffReceived();

        /// <summary>
        /// Row identifier for Leases.
        /// </summary>
        int RowLeases();

        /// <summary>
        /// The name's suffix marks yearly quantities in Mscf per year.
        /// </summary>
        double[] OwnFuelGasQuantity_Mscfyr();

        double[] FlareGasQuantity_Mscfyr();

        /// <summary>
        /// Gets the fixed OPEX for the current model on a yearly basis.
        /// </summary>
        /// <returns><see cref="Double"/>[] comprised of the yearly fixed OPEX</returns>
        double[] OpexFixed();

        /// <summary>
        /// Gets the variable OPEX for the current model on a yearly basis.
        /// </summary>
        /// <returns><see cref="Double"/>[] comprised of the yearly variable OPEX</returns>
        double[] OpexVariable();

        /// <summary>
        /// Gets the tariff OPEX for the current model on a yearly basis.
        /// </summary>
        /// <returns><see cref="Double"/>[] comprised of the yearly tariff OPEX</returns>
        double[] OpexTariff();

        /// <summary>
        /// Gets the lease OPEX for the current model on a yearly basis.
        /// </summary>
        /// <returns><see cref="Double"/>[] comprised of the yearly lease OPEX</returns>
        double[] OpexLeases();

        /// <summary>
        /// Gets the CO2 emissions OPEX for the current model on a yearly basis.
        /// </summary>
        /// <returns><see cref="Double"/>[] comprised of the yearly CO2 emissions OPEX</returns>
        double[] OpexCO2Emissions();

        /// <summary>
        /// Gets the CO2 emissions weight from the OPEX for the current model on a yearly basis.
        /// </summary>
        /// <returns><see cref="Double"/>[] comprised of the yearly CO2 emissions weight</returns>
        double[] OpexCO2EmissionsWeight();

        /// <summary>
        /// Number of years that the field is active (production or decommissioning).
        /// </summary>
        int FieldLife { get; }
    }
}
