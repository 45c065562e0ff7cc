/*
 * Lays out the CO2 emissions and leases sections of the onshore OPEX sheet, along with layout
 * helpers for column widths, page breaks and significant-figure rounding. Each section method
 * takes the sheet, a parent OpexNode and a ref row cursor. It writes headings, unit labels and the
 * first year's formulas, then copies those formulas across the field-life year columns with
 * FillRange. It names the value ranges so that other formulas can refer to them by name. A section
 * stores its end row in a tag on its start row, column widths go into tags on its heading row, and
 * a tag of 1 in column 2 marks a page break.
 */
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.QuestorShared.ChemicalInjection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Opex Onshore
    /// </summary>
    public sealed partial class OpexOnshore : OpexBase
    {
        #region Inner classes
        private class ChemicalInjectionSystemData

        {
            public int ID;
            public string Name;
            public double UnitRate_bbl;
            public double DosageRate_ppm;
            public ChemicalInjectionStream AppliesToStream;
        }
        /// <summary>
        /// Groups a set of ChemicalInjectionSystemData entries under one name.
        /// </summary>
        private class ChemicalInjectionGroupData

        {
            public string Name;
            public IEnumerable<ChemicalInjectionSystemData> Systems;
        }

        #endregion

    // Enums
        #region Enums

        public enum OnshoreWellType
        {
            Production,
            WaterInjection,
            GasInjection
        };

        public enum PersonnelType
        {
            Expat,
            Management,
            OtherLabour
        }

        /// <summary>
        /// The EnumOptionText attributes here supply the strings in OpexOptionLists.TransportMethod
        /// through OpexEnumUiHelper.ToOptionStrings.
        /// </summary>
        public enum PersonnelTransportMethod
        {
            [EnumOptionText("Road")]
            Road,
            [EnumOptionText("Rail")]
            Rail,
            [EnumOptionText("Air")]
            Air
        }

        public enum VehicleType
        {
            Car,
            Pickup4WD,
            Truck
        }

        /// <summary>
        /// The members are in the same order as the strings in OpexOptionLists.PFElectLoadPower.
        /// </summary>
        private enum PFPowerSource
        {
            ExternalGas,
            OwnGas,
            Diesel,
            FromGrid
        }

        /// <summary>
        /// The members are in the same order as the strings in OpexOptionLists.TFPower.
        /// </summary>
        private enum TFPowerSource
        {
            ExternalGas,
            Diesel,
            FromGrid
        }

        /// <summary>
        /// The members are in the same order as the strings in OpexOptionLists.StationPower.
        /// </summary>
        private enum StationPowerSource
        {
            ExternalGas,
            OwnGas,
            Diesel,
            FromGrid
        }

        /// <summary>
        /// The members are in the same order as the strings in OpexOptionLists.BoosterCompPower,
        /// with NotApplicable matching "N/A".
        /// </summary>
        private enum BoosterCompressorPowerSource
        {
            NotApplicable,
            ExternalGas,
            OwnGas
        }

        /// <summary>
        /// The single member matches the one entry in OpexOptionLists.WGElectLoadPower.
        /// </summary>
        private enum WGPowerSource
        {
            Diesel
        }

// Record/Struct/POD
        #region Custom Types

        private struct ConsumablesItemData
        {
            public OpexNode ConsumablesNode;
            public string Title;
            public string TitleKey;
            public string UnitAbbr;
            public string UnitConversionDefinedName;
            public double UnitConversionFactor;
            /// <summary>
            /// The formula fields hold spreadsheet formula text rather than values, while
            /// UnitConversionFactor is a plain number.
            /// </summary>
            public string UnitCostFormula;
            public string QuantityFormula;
            public string QuantityDefinedName;
            public string NoTotalConditionFormula;
        }

        #endregion

        /// <summary>
        /// These titles become the descriptions in ReportSections, where each one is paired with
        /// one OpexReportSectionType.
        /// </summary>
        private static class ReportItems
        {
            public const string Summary = "OPEX onshore summary";
            public const string OperatingPersonnel = "OPEX onshore operating personnel";
            public const string InspectionAndMaintenance = "OPEX onshore inspection and maintenance";
            public const string LogisticsAndConsumables = "OPEX onshore logistics and consumables";
            public const string WellCosts = "OPEX onshore well costs";
            public const string Insurance = "OPEX onshore insurance";
            public const string FieldProject = "OPEX onshore field / project";
            public const string Tariffs = "OPEX onshore tariffs";
            public const string CO2Emissions = "OPEX onshore CO2 emissions";
            public const string Leases = "OPEX onshore leases";
        }

        #endregion

        #region Public Property

        public override string SheetName
        {
            get
            {
                return "Onshore";
            }
        }

        /// <summary>
        /// Each read builds a new array that lists the ten sections in report order.
        /// </summary>
        public override OpexReportTuple[] ReportSections
        {
            get
            {
                return new OpexReportTuple[]
                {
                    new OpexReportTuple(ReportItems.Summary, OpexReportSectionType.OverallSummary),
                    new OpexReportTuple(ReportItems.OperatingPersonnel, OpexReportSectionType.OperatingPersonnel),
                    new OpexReportTuple(ReportItems.InspectionAndMaintenance, OpexReportSectionType.InspectionAndMaintenance),
                    new OpexReportTuple(ReportItems.LogisticsAndConsumables, OpexReportSectionType.LogisticsAndConsumables),
                    new OpexReportTuple(ReportItems.WellCosts, OpexReportSectionType.WellCosts),
                    new OpexReportTuple(ReportItems.Insurance, OpexReportSectionType.Insurance),
                    new OpexReportTuple(ReportItems.FieldProject, OpexReportSectionType.FieldProject),
                    new OpexReportTuple(ReportItems.Tariffs, OpexReportSectionType.Tariffs),
                    new OpexReportTuple(ReportItems.CO2Emissions, OpexReportSectionType.CO2Emissions),
                    new OpexReportTuple(ReportItems.Leases, OpexReportSectionType.Leases)
                };
            }
        }

        public override int PaginationYearsPerPage
        {
            get { return 8; }
        }
        #endregion

        /// <summary>
        /// CO2 Emissions
        /// </summary>
        /// <param name="OpexSheet"></param>
        /// <param name="nodeParent"></param>
        /// <param name="iRow"></param>
        private void CO2Emissions(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            iRow++; //Section Headings need to be one row apart
            // startRow keeps the section's first row so the end row can be written to its tag when
            // the section is finished, and _rowCO2Start holds the same row in a field.
            var startRow = iRow;
            _rowCO2Start = iRow;
            // Section 8's widths are stored as tags on the heading row (iRow + 1), not applied to
            // the columns.
            DefineColumnWidths(iRow, 8);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "CO2 Emissions";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexSheet.Cells[iRow, 2].Tag = 1; //Page Break
            // Every node created below is a child of this CO2Em node.
            var co2NodeParent = OpexNode.Create(nodeParent, "CO2Em", "CO2 Emissions");

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            InsertYears(ref iRow);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;


            const QUnitCategoryID unitID = QUnitCategoryID.OpexUnits;
            // The unit label on each load row comes from the default unit of the OpexUnits
            // category.
            var opexCurrencyPerVolume = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(unitID).DefaultQUnit;
            
            // Both sums start from "0" so that the formula text stays valid when _noPF is 0; with
            // _noPF = 2 the fuel gas sum becomes 0+PF_CO2Emission_1+PF_CO2Emission_2.
            var strFuelGasFormula = "0";
            var strFlareFormula = "0";

            for (var i = 1; i <= _noPF; i++)
            {
                strFuelGasFormula += "+PF_CO2Emission_" + i;
                strFlareFormula += "+PF_FlareRate_" + i;
            }

            //Fuel gas rate conversion
            iRow++;

            
            var unit1 = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasSurfaceFlow).DefaultQUnit;
            // Converts one default GasSurfaceFlow unit to MMSCFD; the factor is written to a cell
            // and named Fuel_Gas_Rate_Conversion, and the diesel and mass formulas below use that
            // name.
            var conversion = CoreUnitDatabase.Convert(QUnitCategoryID.GasSurfaceFlow, unit1.ID, QUnitID.MMSCFD, 1);


            OpexSheet.Cells[iRow, _colConversionn].Value = conversion;
            OpexSheet.AddCustomName("Fuel_Gas_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            OpexSheet.Cells[iRow, 1].Value = "Process fluids";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = opexCurrencyPerVolume.Abbr + "/y";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The per-PF sum is scaled by this year's gas production divided by peak production,
            // multiplied by 1000 and divided by the rate conversion. The MAX test gives 0 when the
            // whole profile is zero, which avoids a division by zero. INDEX uses the year-row cell
            // of the same column as its column index, with that row fixed by $, so filling right
            // changes only the column.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("IF(MAX(Gas_Production_Profile)=0,0,(" + strFuelGasFormula + ")*INDEX(Gas_Production_Profile,1," + _dataCol1s + "$" + _yearRow + ")*1000/Fuel_Gas_Rate_Conversion/MAX(Gas_Production_Profile))", 3));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            // Binds the _fieldLife year cells from column 6 onward to a node, and the named range
            // covers the same cells; for example, columns 6 to 25 when _fieldLife is 20.
            OpexNode.CreateYearlyValue(OpexSheet, co2NodeParent, "ProcessFluids", "Process fluids", QValueType.Number, iRow, 6, _fieldLife, opexCurrencyPerVolume.Abbr + "/y");
            OpexSheet.AddCustomName(CO2EmissionsProcessFluids, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            OpexSheet.Cells[iRow, 1].Value = "Fuel gas";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = opexCurrencyPerVolume.Abbr + "/y";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Adds this year's external and own fuel gas, then applies _DesignFactor.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "(" + "INDEX(" + "ExternalFuelGas_Profile,1," + _dataCol1s + "$" + _yearRow + ")" + "+" + "INDEX(" + "OwnFuelGas_Profile,1," + _dataCol1s + "$" + _yearRow + ")" + ")" + "*_DesignFactor");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            OpexNode.CreateYearlyValue(OpexSheet, co2NodeParent, "FuelGas", "Fuel gas", QValueType.Number, iRow, 6, _fieldLife, opexCurrencyPerVolume.Abbr + "/y");
            OpexSheet.AddCustomName(CO2EmissionsFuelGas, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;

            //Diesel rate conversion
            var unit2 = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.ProfileGasRateFrac).DefaultQUnit;
            // Converts one default ProfileGasRateFrac unit to barrels per day; the factor is named
            // DSDiesel_Rate_Conversion for the diesel formula.
            var conversion1 = CoreUnitDatabase.Convert(QUnitCategoryID.ProfileGasRateFrac, unit2.ID, QUnitID.Barrels_per_Day, 1);


            OpexSheet.Cells[iRow, _colConversionn].Value = conversion1;
            OpexSheet.AddCustomName("DSDiesel_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            OpexSheet.Cells[iRow, 1].Value = "Diesel fuel";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = opexCurrencyPerVolume.Abbr + "/y";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Brings this year's diesel profile value onto the same basis as the gas rows, using
            // fixed constants and both named conversions.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], string.Concat("INDEX(DieselFuel_Profile,1,", _dataCol1s, "$", _yearRow.ToString(), ")/6.2898*0.87*61281.0/1e3*DSDiesel_Rate_Conversion/Fuel_Gas_Rate_Conversion"));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            OpexNode.CreateYearlyValue(OpexSheet, co2NodeParent, "DieselFuel", "Diesel fuel", QValueType.Number, iRow, 6, _fieldLife, opexCurrencyPerVolume.Abbr + "/y");
            OpexSheet.AddCustomName(CO2EmissionsDieselFuel, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            OpexSheet.Cells[iRow, 1].Value = "Flare load";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = opexCurrencyPerVolume.Abbr + "/y";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], string.Concat("INDEX(FlareGas_Profile,1,", _dataCol1s, "$", _yearRow.ToString(), ")*1.1"));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            OpexNode.CreateYearlyValue(OpexSheet, co2NodeParent, "FlareLoad", "Flare load", QValueType.Number, iRow, 6, _fieldLife, opexCurrencyPerVolume.Abbr + "/y");
            OpexSheet.AddCustomName(CO2EmissionsFlareLoad, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            ShowHeaderText(iRow);
            // The default name is a quoted string formula spanning columns 1 to 3, bound as a Text
            // node and named CO2EmissionsSource1Name.
            SetSpreadFormula(OpexSheet.Cells[iRow, 1], "\"Other CO2 emissions source 1\"");
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, 1].StyleName = "EdH1";
            OpexSheet.Cells[iRow, 2].StyleName = "EdH2";
            OpexSheet.Cells[iRow, 3].StyleName = "EdH3";
            OpexNode.CreateValue(OpexSheet, co2NodeParent, "OtherSource1", "Other source 1 name", QValueType.Text, iRow, 1);
            OpexSheet.AddCustomName(CO2EmissionsSource1Name, OpexSheet.Cells[iRow, 1].ToString(), 0, 0);

            OpexSheet.Cells[iRow, 4].Value = opexCurrencyPerVolume.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The load starts at 0 in every year because the FillRange call below copies this 0
            // across.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            OpexNode.CreateYearlyValue(OpexSheet, co2NodeParent, "Source1", "Other source 1 load", QValueType.Number, iRow, 6, _fieldLife, opexCurrencyPerVolume.Abbr + "/yr");
            OpexSheet.AddCustomName(CO2EmissionsSource1, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            ShowHeaderText(iRow);
            // This row follows the same layout as source 1 but uses the Source2 node and names.
            SetSpreadFormula(OpexSheet.Cells[iRow, 1], "\"Other CO2 emissions source 2\"");
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, 1].StyleName = "EdH1";
            OpexSheet.Cells[iRow, 2].StyleName = "EdH2";
            OpexSheet.Cells[iRow, 3].StyleName = "EdH3";
            OpexNode.CreateValue(OpexSheet, co2NodeParent, "OtherSource2", "Other source 2 name", QValueType.Text, iRow, 1);
            OpexSheet.AddCustomName(CO2EmissionsSource2Name, OpexSheet.Cells[iRow, 1].ToString(), 0, 0);

            OpexSheet.Cells[iRow, 4].Value = opexCurrencyPerVolume.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            OpexNode.CreateYearlyValue(OpexSheet, co2NodeParent, "Source2", "Other source 2 load", QValueType.Number, iRow, 6, _fieldLife, opexCurrencyPerVolume.Abbr + "/yr");
            OpexSheet.AddCustomName(CO2EmissionsSource2, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
            // Copies the six first-year formulas, from process fluids (five rows up) through
            // source 2, into the remaining _fieldLife - 1 year columns.
            OpexSheet.FillRange(iRow - 5, 6, 6, 1, _fieldLife - 1, FillDirection.Right);

            //Calculate CO2 mass balance
            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Total volume CO2 released";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Value = opexCurrencyPerVolume.Abbr + "/y";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Spreadsheet rows are 1-based while iRow is 0-based, so A1 rows iRow - 6 to iRow - 1
            // are the six load rows above the spacer. For example, with the total at index 20 it
            // sums A1 rows 14 to 19, which are indexes 13 to 18.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "SUM(" + _dataCol1s + (iRow - 6) + ":" + _dataCol1s + (iRow - 1) + ")");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";

            //CO2 weight conversion
            var moleVolumeCategory = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MoleVolume).DefaultQUnit;
            // Converts one default MoleVolume unit to moles per cubic metre; the factor is named
            // CO2_WeightConversion and is used by both the mass row and the CO2 tax rate.
            var moleVolumeConversion = CoreUnitDatabase.Convert(QUnitCategoryID.MoleVolume, moleVolumeCategory.ID, QUnitID.MolesPerCubicMeter, 1);


            OpexSheet.Cells[iRow, _colConversionn].Value = moleVolumeConversion;
            OpexSheet.AddCustomName("CO2_WeightConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            iRow++;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total mass CO2 released";
            OpexSheet.Cells[iRow, 4].Value = moleVolumeCategory.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // _dataCol1s + iRow, read as a 1-based row, points to the total volume row just above;
            // fixed constants and the two named conversions turn that volume into a mass.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + iRow + "*1000/379.48/2.20462*44.01/1000/CO2_WeightConversion*Fuel_Gas_Rate_Conversion");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            // _rowCO2Emissions keeps the mass row index after this method returns.
            _rowCO2Emissions = iRow;
            // Copies both the volume formula (one row up) and the mass formula across the
            // remaining year columns.
            OpexSheet.FillRange(iRow - 1, 6, 2, 1, _fieldLife - 1, FillDirection.Right);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Include CO2 tax in OPEX";
            // The checkbox's starting state comes from the _CO2TaxPaid name; strCol is an absolute
            // column-3 reference that the total tax formula uses to read this box.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], "_CO2TaxPaid");
            OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
            OpexNode.CreateValue(OpexSheet, co2NodeParent, "IncludeCO2Tax", "Include CO2 tax in OPEX", QValueType.TrueFalse, iRow, 3);
            var strCol = "$" + GetColLetter(3) + "$";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "CO2 tax";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/" + moleVolumeCategory.Abbr + "\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The rate is shown per default MoleVolume unit, scaled by CO2_WeightConversion.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_CO2TaxRate*CO2_WeightConversion");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
            OpexNode.CreateValue(OpexSheet, co2NodeParent, "CO2Tax", "CO2 tax", QValueType.Number, iRow, 5, GetCurrencyPerUnit(moleVolumeCategory.Abbr));

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total CO2 tax";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Column 5 totals the year columns from 6 through _fieldLife + 5, one column per year.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Because A1 rows are 1-based, iRow - 1 points to the checkbox row, iRow to the tax
            // rate row and iRow - 3 to the total mass row. An unchecked box gives 0; otherwise the
            // result is the rate times this year's mass, passed through SpreadHelper.Round with
            // -3.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("IF(" + strCol + (iRow - 1) + "=false,0," + _dataColns + iRow + "*" + _dataCol1s + (iRow - 3) + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow++;

            // Writes the row after the section's last row into the start row's column 1 tag,
            // marking where the section ends.
            OpexSheet.Cells[startRow, 1].Tag = iRow;

        }

        /// <summary>
        /// Leases
        /// </summary>
        /// <param name="OpexSheet"></param>
        /// <param name="nodeParent"></param>
        /// <param name="iRow"></param>
        private void Leases(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Collects one reference per lease row for the total lease cost formula.
            var strLeasesTotal = "";

            iRow++; //Section Headings need to be one row apart
            var startRow = iRow;
            _rowLSStart = iRow;

            // Section 9's widths are stored as tags on the heading row.
            DefineColumnWidths(iRow, 9);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Leases";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            var leasesNodeParent = OpexNode.Create(nodeParent, "Leases", "Leases");
            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            InsertYears(ref iRow);

            // Always lays out 20 lease rows, each with an editable name, a currency label, yearly
            // costs that default to 0, and a column 5 total.
            for (var i = 1; i <= 20; i++)
            {
                iRow++;
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "\"Lease cost " + i + "\"");
                // The quoted default name is bound as a Text node so the name is held with the
                // other lease values.
                OpexNode.CreateValue(OpexSheet, leasesNodeParent, "Lease" + i + "Name", "Lease " + i + " name", QValueType.Text, iRow, 1);
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                _opexSheet.Cells[iRow, 1].StyleName = "EdH1";
                _opexSheet.Cells[iRow, 2].StyleName = "EdH2";
                _opexSheet.Cells[iRow, 3].StyleName = "EdH3";
                _opexSheet.Cells[iRow, 4].StyleName = "EdH4";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";

                OpexNode.CreateYearlyValue(OpexSheet, leasesNodeParent, $"Lease{i}Cost", $"Lease {i} cost", QValueType.Number, iRow, 6, _fieldLife, GetCurrency());
                // Copies the first-year 0 across the remaining _fieldLife - 1 year columns.
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                // The row total over year columns 6 to _fieldLife + 5 is passed through
                // SpreadHelper.Round with -3.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], SpreadHelper.Round("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")", -3));
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

                // iRow + 1 converts the 0-based index to the 1-based row, and $ fixes that row so
                // filling right moves only the column; for example, a lease at index 10 adds "+" +
                // _dataCol1s + "$11".
                strLeasesTotal += "+" + _dataCol1s + "$" + (iRow + 1);
            }

            iRow++;
            // _rowLeasesTotal keeps this row after the method returns.
            _rowLeasesTotal = iRow;
            OpexSheet.Cells[iRow, 1].Text = "Total lease cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            if (strLeasesTotal.Length == 0)
            {
                OpexSheet.Cells[iRow, 6].Value = 0;
            }

            else
            {
                // The sum text starts with "+", as in +col$11+col$12..., which the formula reads
                // as a leading unary plus.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(strLeasesTotal, -3));
            }

            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies the total formula into every remaining year column, and each copy adds the
            // lease rows in its own column.
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], SpreadHelper.Round("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")", -3));
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            iRow++;

            // Writes the row after the last leases row into the start row's column 1 tag, marking
            // where the section ends.
            OpexSheet.Cells[startRow, 1].Tag = iRow;
        }


        /// <summary>
        /// Rounds a number to a defined number of significant figures
        /// </summary>
        /// <param name="originalArgument">
        /// The cell reference or number to be rounded
        /// </param>
        /// <param name="significantFigures">
        /// The number of significant figures to round to
        /// </param>
        /// <returns></returns>
        private string ConvertToSigFigs(string originalArgument, int significantFigures)
        {
            // The ROUND digits are 0 - INT(LOG10(x)) + n - 1. For 12345 and 3 figures,
            // INT(LOG(12345,10)) is 4, which gives 0-4+3-1 = -2 and ROUND(12345,-2) = 12300.
            var argumentFormula = new System.Text.StringBuilder("0-INT(LOG(");
            argumentFormula.Append(originalArgument);
            argumentFormula.Append(",10))");
            argumentFormula.Append("+");
            // The invariant culture writes the figure count as plain digits whatever the locale
            // is.
            argumentFormula.Append(significantFigures.ToString(CultureInfo.InvariantCulture).Trim());
            argumentFormula.Append("-1");

            var resultFormula = new StringBuilder("IF(");
            resultFormula.Append(originalArgument);
            // The IF answers 0 for a zero argument, so the LOG branch is used only for non-zero
            // values.
            resultFormula.Append("=0,0,ROUND(");
            resultFormula.Append(originalArgument);
            resultFormula.Append(",");
            resultFormula.Append(argumentFormula.ToString());
            resultFormula.Append("))");

            return resultFormula.ToString();
        }

        /// <summary>
        /// Sizes columns on the Opex Sheet
        /// </summary>
        /// <param name="OpexSheet"></param>
        private void SizeColumns(SheetView OpexSheet)
        {
            OpexSheet.Columns[0].Width = 30;
            OpexSheet.Columns[1].Width = 20;
            OpexSheet.Columns[2].Width = 5;
            OpexSheet.Columns[3].Width = 175;
            OpexSheet.Columns[5].Width = 100;
            // Every column from 6 to the last, which holds the yearly values, gets the same width
            // of 75.
            OpexSheet.Columns[6, OpexSheet.ColumnCount - 1].Width = 75;
        }


        /// <summary>
        /// Maps a section number to four widths for SetColumnWidths; this file uses 8 for CO2
        /// emissions and 9 for leases, and numbers outside 0 to 9 store nothing.
        /// </summary>
        private void DefineColumnWidths(int iRow, int nSection)
        {
            switch (nSection)
            {
                case 0:
                    SetColumnWidths(iRow, 20, 5, 175, 75);
                    break;

                case 1:
                    SetColumnWidths(iRow, 80, 80, 80, 75);
                    break;

                case 2:
                    SetColumnWidths(iRow, 20, 5, 175, 75);
                    break;

                case 3:
                    SetColumnWidths(iRow, 20, 120, 100, 75);
                    break;

                case 4:
                    SetColumnWidths(iRow, _PageSize, 110, 110, 75);
                    break;

                case 5:
                    SetColumnWidths(iRow, _PageSize, 80, 140, 75);
                    break;

                case 6:
                    SetColumnWidths(iRow, _PageSize, 120, 120, 75);
                    break;

                case 7:
                    SetColumnWidths(iRow, _PageSize, 160, 60, 75);
                    break;

                case 8:
                    SetColumnWidths(iRow, 140, 60, 60, 75);
                    break;

                case 9:
                    SetColumnWidths(iRow, 140, 60, 60, 75);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the widths as tags on row iRow + 1, columns 1 to 4, and leaves the real column
        /// widths unchanged; callers pass the row before their heading so the tags land on the
        /// heading.
        /// </summary>
        private void SetColumnWidths(int iRow, int nColWidth1, int nColWidth2, int nColWidth3, int nColUnitsWidth)
        {
            _opexSheet.Cells[iRow + 1, 1].Tag = nColWidth1;
            _opexSheet.Cells[iRow + 1, 2].Tag = nColWidth2;
            _opexSheet.Cells[iRow + 1, 3].Tag = nColWidth3;
            _opexSheet.Cells[iRow + 1, 4].Tag = nColUnitsWidth;
        }

        //If a section of that size will not fit on the page, resets the page counter and inserts a page break
        private void InsertPageBreak(ref int PageRowCount, int iRow, int SectionSize, int CheckSectionSize)
        {
            // For example, with _PageSize 50, PageRowCount 40 and CheckSectionSize 15, 55 exceeds
            // 50, so row iRow gets the break tag and the count restarts at SectionSize; with a
            // check size of 8 the count simply grows by SectionSize.
            if (PageRowCount + CheckSectionSize > _PageSize)
            {
                OpexSheet.Cells[iRow, 2].Tag = 1;
                PageRowCount = SectionSize;
            }

            else
            {
                PageRowCount = PageRowCount + SectionSize;
            }
        }

        /// <summary>
        /// Checks the fit and adds to the count using the same size.
        /// </summary>
        private void InsertPageBreak(ref int PageRowCount, int iRow, int SectionSize)
        {
            InsertPageBreak(ref PageRowCount, iRow, SectionSize, SectionSize);
        }

        private bool IsExportMethodThisType(int ExportMethodID, int Type)
        {
            return ExportMethodID == Type;
        }
    }
}
