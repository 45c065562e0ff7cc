/*
 * Nested helper types and a row builder for the offshore OPEX sheet: plain data holders for
 * chemical injection groups and systems, a sheet context pair, a well type enum and fixed report
 * section titles. CustomNameElement and CustomNameTable write titled formula cells into a
 * SheetView and register a custom name for each data cell, so other formulas can refer to that
 * cell by name. CustomNameTable keeps a moving row cursor, so its calls must come in sheet order:
 * title, headings, then each row followed by its cells. AddSovDayRateRow appends one day rate row
 * and links its value cell to an OpexNode.
 */
using System.Collections.Generic;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared.ChemicalInjection;

namespace RalnoTo.Questor.Domain.Opex
{
    #region OpexOffshore

    public sealed partial class OpexOffshore : OpexBase
    {
        private class ChemicalInjectionGroupData
        {
            public string Name;
            public IEnumerable<ChemicalInjectionSystemData> Systems;
        }

        private class ChemicalInjectionSystemData
        {
            public int ID;
            public string Name;
            public double UnitRate_bbl;
            public double DosageRate_ppm;
            public ChemicalInjectionStream AppliesToStream;
        }

        /// <summary>
        /// LayoutKind.Auto lets the runtime choose the order of the two fields in memory.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct OpexSheetContext
        {
            public OpexOffshore Owner;
            public SheetView OpexSheet;
        }

        public enum OffshoreWellType
        {
            /// <summary>
            /// The explicit numbers fix each well type's integer value, so casts and stored numbers
            /// keep their meaning even if the members are reordered.
            /// </summary>
            OilProduction = 0,
            GasProduction = 1,
            WaterInjection = 2,
            GasInjection = 3
        }

        private static class ReportItems
        {
            public const string Summary = "OPEX offshore summary";
            public const string OperatingPersonnel = "OPEX offshore operating personnel";
            public const string InspectionAndMaintenance = "OPEX offshore inspection and maintenance";
            public const string LogisticsAndConsumables = "OPEX offshore logistics and consumables";
            public const string WellCosts = "OPEX offshore well costs";
            public const string Insurance = "OPEX offshore insurance";
            public const string FieldProject = "OPEX offshore field / project";
            public const string Tariffs = "OPEX offshore tariffs";
            public const string CO2Emissions = "OPEX offshore CO2 emissions";
            public const string Leases = "OPEX offshore leases";
        }
        /// <summary>
        /// Writes one labelled value row during construction: the title goes in column 1, the unit
        /// in column 2, and the formula with its style in column 3. The data cell is then
        /// registered under the custom name. A second MakeElement call rewrites the same cells and
        /// calls AddCustomName again with the same name.
        /// </summary>
        private class CustomNameElement
        {
            private const int TITLE_COLUMN = 1;
            private const int UNIT_COLUMN = 2;
            private const int DATA_COLUMN = 3;

            private readonly SheetView _sheetView;
            private readonly int _row;
            // ReSharper disable ParameterHidesMember
            private readonly string _title;
            private readonly string _unit;
            private readonly string _formula;
            private readonly string _styleName;
            private readonly string _customName;
            // ReSharper restore ParameterHidesMember

            public CustomNameElement(SheetView sheetView, int row, string title, string unit,
                string formula, string styleName, string customName)
            {
                _sheetView = sheetView;
                _row = row;
                _title = title;
                _unit = unit;
                _formula = formula;
                _styleName = styleName;
                _customName = customName;
                MakeElement();
            }

            public void MakeElement()
            {
                _sheetView.Cells[_row, TITLE_COLUMN].Text = _title;
                _sheetView.Cells[_row, UNIT_COLUMN].Text = _unit;
                SetSpreadFormula(_sheetView.Cells[_row, DATA_COLUMN], _formula);
                _sheetView.Cells[_row, DATA_COLUMN].StyleName = _styleName;
                _sheetView.AddCustomName(_customName, _sheetView.Cells[_row, DATA_COLUMN].ToString(), 0, 0);
            }
        }

        /// <summary>
        /// Builds a grid of named cells. The title column is fixed at 1, and each entry of
        /// _suffixes maps to one data column, counting from _firstDataColumn.
        /// </summary>
        private class CustomNameTable
        {
            private const int TITLE_COLUMN = 1;

            private readonly SheetView _sheetView;
			// ReSharper disable ParameterHidesMember
			private readonly int _firstDataColumn;
            private readonly string _tablePrefix;
			private readonly string[] _suffixes;
				// ReSharper restore ParameterHidesMember

			private int _row;
            private string _rowPrefix;

            public int Row { get { return _row; } }

            public CustomNameTable(SheetView sheetView, int row, int firstDataColumn, string tablePrefix, string[] suffixes)
            {
                _sheetView = sheetView;
                // The cursor starts one row above the given row because every Make method
                // increments it first. With row 10, MakeTitle writes to row 10 and MakeHeadings
                // writes to row 11.
                _row = row - 1;
                _firstDataColumn = firstDataColumn;
                _tablePrefix = tablePrefix;
                _suffixes = suffixes;
            }

            public void MakeTitle(string tableTitle)
            {
                _row++;
                _sheetView.Cells[_row, _firstDataColumn].Text = tableTitle;
            }

            public void MakeHeadings(string headingTitle, string[] headings)
            {
                _row++;
                _sheetView.Cells[_row, TITLE_COLUMN].Text = headingTitle;
                for (int i = 0; i < headings.Length; i++)
                {
                    int column = i + _firstDataColumn;
                    // Each heading is quoted so that it is stored as a string-literal formula; for
                    // example, Oil becomes the formula "Oil" in quotes.
                    SetSpreadFormula(_sheetView.Cells[_row, column], "\"" + headings[i] + "\"");
                }
            }

            public void MakeRow(string rowTitle, string rowPrefix)
            {
                _row++;
                _rowPrefix = rowPrefix;
                _sheetView.Cells[_row, TITLE_COLUMN].Text = rowTitle;
            }

            public void MakeCell(string customNameSuffix, string formula)
            {
                // The loop does not stop at a match, so a duplicate suffix resolves to its last
                // column. A suffix with no match leaves the column at 0, so nothing is written and
                // no name is added.
                int dataColumn = 0;
                for (int i = 0; i < _suffixes.Length; i++)
                {
                    if (customNameSuffix == _suffixes[i])
                    {
                        dataColumn = i + _firstDataColumn;
                    }
                }
                if (dataColumn > 0)
                {
                    SetSpreadFormula(_sheetView.Cells[_row, dataColumn], formula);
                    // The name joins the table prefix, the current row prefix and the suffix; for
                    // example, T, R and S give T_R_S. MakeRow must run first, or _rowPrefix is
                    // still null.
                    _sheetView.AddCustomName(_tablePrefix + "_" + _rowPrefix + "_" + customNameSuffix,
                        _sheetView.Cells[_row, dataColumn].ToString(), 0, 0);
                }
            }
        }

        private void AddSovDayRateRow(SheetView opexSheet, OpexNode nodeParent, string UiTitle, string rangeName,
            // ReSharper disable ParameterTypeCanBeEnumerable.Local
            ref int iRow, ref OpexSheetContext context)
        // ReSharper restore ParameterTypeCanBeEnumerable.Local
        {
            // The row index is advanced before writing, so the new row goes below the caller's
            // last row, and iRow is left pointing at it when the method returns.
            iRow++;
            opexSheet.Cells[iRow, 2].Text = UiTitle;
            ShowHeaderText(iRow);
            // The unit cell is a formula that joins the sheet's Curr value with "/day".
            SetSpreadFormula(opexSheet.Cells[iRow, 4], "Curr & \"/day\"");
            opexSheet.Cells[iRow, 4].StyleName = "unit";
            // The value cell takes its value from the _SovDayRate name. Registering rangeName on
            // the same cell lets other formulas reach this row's value.
            SetSpreadFormula(opexSheet.Cells[iRow, 5], "_SovDayRate");
            opexSheet.Cells[iRow, 5].StyleName = "EdCur";
            opexSheet.AddCustomName(rangeName, opexSheet.Cells[iRow, 5].ToString(), 0, 0);
            // The value node is bound to row iRow, column 5, so it refers to the same cell that
            // was just named.
            OpexNode.CreateValue(opexSheet, nodeParent, "SovDayRate", UiTitle,
                QValueType.NumberPlain, iRow, 5, GetCurrencyPerUnit("day"));
        }
    }
    #endregion
}
