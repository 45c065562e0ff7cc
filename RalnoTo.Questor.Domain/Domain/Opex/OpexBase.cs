namespace RalnoTo.Questor.Domain.Opex
{
	using System;
	using System.Drawing;
	using System.Globalization;
	using RalnoTo.Questor.Core;
	using RalnoTo.Questor.DataAccess;
	using RalnoTo.Questor.Domain.Component;
	using RalnoTo.Questor.Domain.Component.Leasing;
	using RalnoTo.Questor.Domain.Project;
	using RalnoTo.Questor.Domain.Scheduling;
	using RalnoTo.Questor.QuestorShared;
	using FarPoint.CalcEngine;
	using FarPoint.Win.Spread;
	
	using Component = RalnoTo.Questor.Domain.Scheduling.Component;

	/// <summary>
	/// Class to handle generation of Opex spreadsheets
	/// </summary>
	public abstract class OpexBase : IOpexSummary
	{
		#region ### Private Variables ###
		/// <summary>Number of years of Opex in the table</summary>
		protected int _fieldLife = 1;

		/// <summary>Row with the labels</summary>
		protected int _yearRow = 1;  // One based
		
		/// <summary>Calculated index of Platform Wells in the Opex Sheet</summary>
		protected int _rowPwR = -1;
		
		/// <summary>Calculated index of Platform Non Wells in the Opex Sheet</summary>
		protected int _rowPnR = -1;

		/// <summary>Opex row containing Opex values for process condition</summary>
		protected int _rowPS = -1;
		
		/// <summary>Opex row containing Opex values for ops support</summary>
		protected int _OpsSupportRow = -1;
		
		/// <summary>Opex row containing Opex for operational period</summary>
		protected int _rowOpexStart = -1;
		
		/// <summary>Index of Operating Period simple totals row</summary>
		protected int _rowOPTotal = -1;
		
		/// <summary>Opex row containing In-field Maintenance totals</summary>
		protected int _rowIMTop = -1;

		/// <summary>Index of In-field Maintenance simple totals row</summary>
		protected int _rowIMTotal = -1;
		
		/// <summary>Index of Platform Tie row in the Opex Sheet</summary>
		protected int _rowPTTotal = -1;

		/// <summary>Index of Platform Structures row in the Opex Sheet</summary>
		protected int _rowPLTotal = -1;

		/// <summary>Index of Platform Facilities row in the Opex Sheet</summary>
		protected int _rowPCTotal = -1;

		/// <summary>Opex row containing Logistics totals</summary>
		protected int _rowLCTotal = -1;

		/// <summary>Index of Subsea Hardware row in the Opex Sheet</summary>
		protected int _rowSSTotal = -1;

		/// <summary>Index of OWF row in the Opex Sheet</summary>
		protected int _rowOWFTotal = -1;

		/// <summary>Opex row containing Well Workover totals</summary>
		protected int _rowWCTotal = -1;

		/// <summary>Index of the Insurance in the Opex Sheet</summary>
		protected int _rowINTotal = -1;

		/// <summary>Opex row containing Decommissioning values</summary>
		protected int _rowDCTotal = -1;
		
		/// <summary>Opex row containing Field Project totals</summary>
		protected int _rowFPTotal = -1;
		
		/// <summary>Opex row containing Tariffs total</summary>
		protected int _rowTRTotal = -1;

		/// <summary>Opex row containing CO2 emissions weight</summary>
		protected int _rowCO2Emissions = -1;

		/// <summary>Opex row containing CO2 taxes total</summary>
		protected int _rowCO2Total = -1;

		/// <summary>Index of the Leases row in the Opex Sheet</summary>
		protected int _rowLSTotal = -1;

		/// <summary>Opex row containing the Other Totals row</summary>
		protected int _rowOCTotal = -1;
		
		/// <summary>	Opex row containing the Costs Totals				</summary>
		protected int _rowGrandTotal = -1;
		
		/// <summary>	Opex row containing the Total Fixed Costs			</summary>
		protected int _rowFixedOpex = -1;

		/// <summary>	Opex row containing the Total Variable Costs		</summary>
		protected int _rowVariableOpex = -1;
		
		/// <summary>Index of 1st Operating Period row in the Opex Sheet</summary>
		protected int _rowOPStart = -1;
		
		/// <summary>Index of 1st In-field Maintenance row in the Opex Sheet</summary>
		protected int _rowIMStart = -1;

		/// <summary>Index of 1st LC row in the Opex Sheet</summary>
		protected int _rowLCStart = -1;

		/// <summary>Index of Fuel Gas Quantity row in the Opex Sheet</summary>
		protected int _rowOwnFuelGasQuantity = -1;

		/// <summary>Index of Flare Gas Quantity row in the Opex Sheet</summary>
		protected int _rowFlareGasQuantity = -1;

		/// <summary>Index of 1st WC row in the Opex Sheet</summary>
		protected int _rowWCStart = -1;

		/// <summary>Index of the 1st Insurance row in the Opex Sheet</summary>
		protected int _rowINStart = -1;
		
		/// <summary>Opex row containing Field Project rows</summary>
		protected int _rowFPStart = -1;
		
		/// <summary>Opex row containing Tariff Received and Paid</summary>
		protected int _rowTRStart = -1;

		/// <summary>Start row for CO2 emissions</summary>
		protected int _rowCO2Start = -1;
		
		/// <summary>Opex row containing Lease rows</summary>
		protected int _rowLSStart = -1;

		/// <summary>1 based index of the unit conversion column in the sheet (first one)</summary>
		protected int _colConversionn = 1;

		/// <summary>The column in the sheet which contains the first year of data (one based)</summary>
		public int FirstYearColumn  { get { return _colData + 1; } }

		/// <summary>The fixed cost sum row range</summary>
		protected string _FixedOpex = string.Empty;

		/// <summary>The variable cost sum row range</summary>
		protected string _VariableOpex = string.Empty;

		/// <summary>Conversion factor from Kg/hr to MMscf/day</summary>
		protected readonly double _CO2GasConversionFactorToMMscf = UnitConversionFactor(QUnitCategoryID.Data, QUnitID.MMscfDay);

		#endregion ### Private Variables ###

		#region ### Protected Variables ###

		/// <summary>Type of Spreadsheet</summary>
		protected OpexSegmentType _opexType;

		/// <summary>The Project associater with this Excel Report</summary>
		protected QFieldDevProject _project;

		/// <summary>Represents Field Development profile</summary>
		protected ProductionProfile _profile;

		/// <summary>Represents Field Development file name</summary>
		protected QProperties _qFDL;

		/// <summary>The Opex Excel Spreadsheet (only one Sheet)</summary>
		protected SheetView _opexSheet;

		/// <summary>Database Reader for Cost database</summary>
		protected DBReader _dbCostReader;

		/// <summary>Database Reader for Technical database</summary>
		protected DBReader _dbTechReader;

		/// <summary>Database Reader for Technical Global database</summary>
		protected DBReader _dbTechGlobal;
		
		/// <summary>Contains abbreviated formula for data columns - &DataCol&RowData</summary>
		protected string _dataColns;
	
		/// <summary>Column containing "Totals" label plus total yearly formula</summary>
		protected string _totalsColns;
	
		/// <summary>Contains first data column (formula) - Column G</summary>
		protected string _dataCol1s;
	
		/// <summary>Contains columns to hold conversions - Column E and F</summary>
		protected string _colConversions;

		/// <summary>Contains the number of components in the project</summary>
		protected int _noComponents;

		/// <summary>Contains the number of drilling components</summary>
		protected int _noDrilling;

		/// <summary>Contains the number of Pipelines</summary>
		protected int _noPipelines;

		/// <summary>Contains the number of User Defined Components in the project</summary>
		protected int _noUserdefinedcomponents;

		/// <summary>Contains the number of User Defined Components which are set to include insurance</summary>
		protected int _noUDCIncludeInsurance;

		#endregion ### Protected Variables ###

		#region ### Public Constants ###

		// The following constants represent the relative column in the Opex spreadsheet
		protected const int _colText0 = 0;
		protected const int _colText1 = 1;
		protected const int _colText2 = 2;
		protected const int _colText3 = 3;
		protected const int _colUnits = 4;
		protected const int _totalsColnn = 5;
		/// <summary>
		/// The Totals column and _colData share index 5; the year columns start at 6.
		/// </summary>
		protected const int _colData = 5;			// This is the first year's column
		protected const int _dataCol1n = 6;			// This is "data" column "F"
		protected const int _Rounding = -3;			// Specifies # of digits to round to
		protected const int _halfRowHeight = 7;		// Used to set the header text height

		protected const string _AdditionalFuelGasFactor = "1.02";

		// CO2 Emissions calculation property names
		protected const string CO2EmissionsProcessFluids = "CO2EmissionsProcessFluids";
		protected const string CO2EmissionsFuelGas = "CO2EmissionsFuelGas";
		protected const string CO2EmissionsDieselFuel = "CO2EmissionsDieselFuel";
		protected const string CO2EmissionsFlareLoad = "CO2EmissionsFlareLoad";
		protected const string CO2EmissionsSource1Name = "CO2EmissionsSource1Name";
		protected const string CO2EmissionsSource1 = "CO2EmissionsSource1";
		protected const string CO2EmissionsSource2Name = "CO2EmissionsSource2Name";
		protected const string CO2EmissionsSource2 = "CO2EmissionsSource2";
		#endregion ### Public Constants ###

		#region ### Public Constructors ###

		/// <summary>
		///	Constructor for the OpexBase class
		/// </summary>
		protected OpexBase(OpexSegmentType type, QFieldDevProject project, OpexNode structureRoot)
		{
			// The structure root, type and project are stored before the readers are chosen,
			// because the choice of readers depends on the type.
			this.Structure = structureRoot;
			_opexType = type;
			_project = project;

			// With a null project, the profile and properties stay unset.
			if (_project != null)
			{
				_profile = _project.FieldDevProfile;
				_qFDL = _profile.Properties;
			}

			// Set the database and worksheet
			_dbCostReader = (_opexType == OpexSegmentType.Offshore) ? JetDBReader.Cost : JetDBReader.CostOnshore;
			_dbTechReader = (_opexType == OpexSegmentType.Offshore) ? JetDBReader.Technical : JetDBReader.TechnicalOnshore;
			_dbTechGlobal = JetDBReader.TechnicalGlobal;

			// Init
			_dataColns = "$" + this.GetColLetter(_colData) + "$";	// Column text
			_totalsColns = this.GetColLetter(_totalsColnn);			// Column text (no formula reference)
			_dataCol1s = this.GetColLetter(_dataCol1n);				// Column text
		}
		#endregion ### Public Constructors ###

		#region ### Public Properties ###

		/// <summary>
		/// Gets the root node of the Opex structure
		/// </summary>
		public OpexNode Structure { get; private set; }

		/// <summary>
		/// Gets the Opex worksheet
		/// </summary>
		public virtual SheetView OpexSheet
		{
			get { return _opexSheet; }
		}

		/// <summary>
		/// Gets the name of the opex sheet
		/// </summary>
		public abstract string SheetName { get; }

		/// <summary>
		/// Gets a value that indicates the data shown on the Opex Summary worksheet.
		/// Each item is a label and an Excel range containing a year-by-year result for that item.
		/// If the Label is "X", skip the two following entries in the array because there is nothing to report. For example:
		///		New OpexReportTuple[] (
		///			new OpexReportTuple("Hydrogen", SpreadHelper.MakeRows(RowOP)),
		///			new OpexReportTuple("X", ""),
		///			new OpexReportTuple("X", "")
		/// </summary>
		public abstract OpexReportTuple[] ReportSections { get; }

		/// <summary>
		/// Gets a value indicating the chart size in number of years per page.
		/// If zero, the whole year is put onto a single page
		/// </summary>
		public abstract int PaginationYearsPerPage { get; }
		#endregion ### Public Proxies ###

		#region ### Functions ###

		/// <summary>
		/// Returns a scaling factor needed to convert a value in unitCategoryID to unitID
		/// </summary>
		private static double UnitConversionFactor(QUnitCategoryID unitCategoryID, QUnitID workingUnit)
		{
			QUnit baseUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(unitCategoryID).DefaultQUnit;
			return CoreUnitDatabase.Convert(unitCategoryID, baseUnit.ID, workingUnit, 1.0);
		}

		#endregion ### Functions ###

		/// <summary>
		/// Fills the Opex worksheet with the Opex data
		/// </summary>
		/// <param name="OpexSheet">The Opex worksheet</param>
		/// <param name="iRow">The last row used in the worksheet</param>
		protected abstract void GetOpexData(ref SheetView OpexSheet, ref int iRow);

		// DEVNOTE - the following rows are used by various sub-classes to set a reference point so that values can be extracted on other worksheets.
		#region ### Rows ###

		/// <summary>
		/// Return the row number for "Operating Period" summary
		/// </summary>
		public abstract int RowOP();

		/// <summary>
		/// Return the row number for "Inspection & Maintenance" summary
		/// </summary>
		public abstract int RowIM();

		/// <summary>
		/// Return the row number for "Logistics" summary
		/// </summary>
		public abstract int RowLC();

		/// <summary>
		/// Return the row number for "Well Workovers" summary
		/// </summary>
		public abstract int RowWC();

		/// <summary>
		/// Return the row number for "Insurance" summary
		/// </summary>
		public abstract int RowIN();

		/// <summary>
		/// Return the row number for "Field Projects" summary
		/// </summary>
		public abstract int RowFP();


		/// <summary>
		/// Return the row number for "Total Tariffs"
		/// </summary>
		public abstract int RowTR();

		/// <summary>
		/// Return the row number for "CO2 Emissions"
		/// </summary>
		public abstract int RowCO2Emissions();

		/// <summary>
		/// Return the row number for "CO2 Taxes"
		/// </summary>
		public abstract int RowCO2();

		/// <summary>
		/// Return the row number for "Leases"
		/// </summary>
		public abstract int RowLS();

		/// <summary>
		/// Return the row number for "Grand Total"
		/// </summary>
		public abstract int RowGT();

		/// <summary>
		/// The total number of years of Opex in the table
		/// </summary>
		/// <returns>Number of years</returns>
		public abstract int OpexDurationYears();
		
		/// <summary>
		/// Returns the row number of Tariff Paid
		/// </summary>
		/// <returns>Row number of Tariff Paid</returns>
		public abstract int RowTariffPaid();

		/// <summary>
		/// Returns the row number of Tariff Received
		/// </summary>
		/// <returns>Row number of Tariff Received</returns>
		public abstract int RowTariffReceived();
		
		/// <summary>
		/// Returns the row number of Leases
		/// </summary>
		/// <returns>Row number of Leases</returns>
		public abstract int RowLeases();

		#endregion Rows

		#region Interface IOpexSummary

		double[] IOpexSummary.OwnFuelGasQuantity_Mscfyr()
		{
			double[] quantities = new double[_fieldLife];
			// When no fuel gas row was laid out, an array of _fieldLife zeros is returned.
			if (_rowOwnFuelGasQuantity > -1)
			{
				for (int yearIndex = 0; yearIndex < _fieldLife; ++yearIndex)
				{
					// Quantities are stored in the Data category's default unit and converted to
					// Mscf per year; the direct cast to double throws if a year cell is empty or
					// holds text.
					double qty = (double)_opexSheet.Cells[_rowOwnFuelGasQuantity, _dataCol1n + yearIndex].Value;
					QUnitCategory dataCat = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Data);
					quantities[yearIndex] = dataCat.Convert(dataCat.DefaultQUnit.ID, QUnitID.Mscf, qty);
				}
			}

			return quantities;
		}
		
		double[] IOpexSummary.FlareGasQuantity_Mscfyr()
		{
			// Same layout as the fuel gas read: one entry per year starting at the first year
			// column, zeros when the row is absent.
			double[] quantities = new double[_fieldLife];
			if (_rowFlareGasQuantity > -1)
			{
				for (int yearIndex = 0; yearIndex < _fieldLife; ++yearIndex)
				{
					double qty = (double)_opexSheet.Cells[_rowFlareGasQuantity, _dataCol1n + yearIndex].Value;
					QUnitCategory dataCat = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Data);
					quantities[yearIndex] = dataCat.Convert(dataCat.DefaultQUnit.ID, QUnitID.Mscf, qty);
				}
			}

			return quantities;
		}

		/// <summary>Total CO2 gas emitted due to flaring and venting in kg/hr</summary>
		public double CO2EmissionsProcessFluids_Mscf
		{
			get { return NamedCO2Emission_Mscf(CO2EmissionsProcessFluids); }
		}

		/// <summary>Total CO2 gas emitted due to fuel gas in kg/hr</summary>
		public double CO2EmissionsFuelGas_Mscf
		{
			get { return NamedCO2Emission_Mscf(CO2EmissionsFuelGas); }
		}

		/// <summary>Total CO2 gas emitted due to diesel fuel in kg/hr</summary>
		public double CO2EmissionsDieselFuel_Mscf
		{
			get { return NamedCO2Emission_Mscf(CO2EmissionsDieselFuel); }
		}

		/// <summary>Total CO2 gas emitted due to flare load in kg/hr</summary>
		public double CO2EmissionsFlareLoad_Mscf
		{
			get { return NamedCO2Emission_Mscf(CO2EmissionsFlareLoad); }
		}

		/// <summary>Name of the first fluid source for which CO2 emmissions are determined</summary>
		public string CO2Source1_Name
		{
			get { return GetSourceName(CO2EmissionsSource1Name); }
		}

		/// <summary>Total CO2 gas emitted due to gas source 1 in kg/hr</summary>
		public double CO2EmissionsSource1_Mscf
		{
			get { return NamedCO2Emission_Mscf(CO2EmissionsSource1); }
		}

		/// <summary>Name of the second fluid source for which CO2 emmissions are determined</summary>
		public string CO2Source2_Name
		{
			get { return GetSourceName(CO2EmissionsSource2Name); }
		}

		/// <summary>Total CO2 gas emitted due to gas source 2 in kg/hr</summary>
		public double CO2EmissionsSource2_Mscf
		{
			get { return NamedCO2Emission_Mscf(CO2EmissionsSource2); }
		}

		private double NamedCO2Emission_Mscf(string RangeName)
		{
			// The named range is summed, converted from the base Data unit to MMscf/day, and then
			// multiplied by 1000 to give Mscf; a sum of 2.5 MMscf gives 2500 Mscf.
			return NamedRangeTotalValue(RangeName) * _CO2GasConversionFactorToMMscf * 1000;
		}

		protected double NamedRangeTotalValue(string rangeName)
		{
			// A multi-cell range is summed across its columns along its first row only; a name
			// that is not a range falls back to a single named cell.
			RangeExpression range = OpexSheet.GetCustomName(rangeName) as RangeExpression;
			if (range != null)
			{
				double rangeValue = 0;
				for (int i = 0; i < range.ColumnCount; ++i)
				{
					double value;
					// Cells that do not parse as numbers are skipped and add nothing to the sum.
					if (double.TryParse(_opexSheet.Cells[range.Row, range.Column + i].Value.ToString(), out value))
						rangeValue += value;
				}
				return rangeValue;
			}
			else
				return NamedCellValue(rangeName);
		}

		protected double NamedCellValue(string cellName)
		{
			double value = 0;
			CellExpression cell = OpexSheet.GetCustomName(cellName) as CellExpression;
			if (cell != null)
			{
				if (double.TryParse(_opexSheet.Cells[cell.Row, cell.Column].Value.ToString(), out value))
					return value;
			}

			// An unknown name or a non-numeric cell both yield 0, so a missing emission source
			// reads as zero.
			return 0;
		}

		protected bool NamedCellLogical(string cellName)
		{
			CellExpression cell = OpexSheet.GetCustomName(cellName) as CellExpression;
			if (cell != null)
			{
				bool value;
				if (bool.TryParse(_opexSheet.Cells[cell.Row, cell.Column].Value.ToString(), out value))
					return value;

				// Unlike the numeric reads, a non-boolean value or an unknown name throws instead
				// of returning a default.
				throw new ArgumentException("Cell named '" + cellName + "' is not a boolean value");
			}

			throw new ArgumentException("Unknown cell name '" + cellName + "'");
		}

		private string GetSourceName(string rangeName)
		{
			CellExpression cell = OpexSheet.GetCustomName(rangeName) as CellExpression;
			// An unknown source name yields an empty string rather than an exception.
			if (cell != null)
				return _opexSheet.Cells[cell.Row, cell.Column].Text;
			else
				return string.Empty;
		}
		#endregion Interface IOpexSummary

		/// <summary>
		/// Handles creation of OPEX spreadsheet
		/// </summary>
		public void CreateOpexSheet()
		{
			_opexSheet = new SheetView();
			// The custom INDEX function is registered before any formulas are written, so formulas
			// that use it can be parsed.
			_opexSheet.AddCustomFunction(new IndexFunctionInfo());
			// Automatic calculation is turned off while subclasses write rows so each formula does
			// not trigger a recalculation; it is turned back on once the sheet is complete.
			_opexSheet.AutoCalculation = false;

			// Get the Opex data
			int IRow = 0;
			GetOpexData(ref _opexSheet, ref IRow);

			_opexSheet.AutoCalculation = true;

			// Two spare rows are kept beyond the last row used.
			_opexSheet.RowCount = IRow + 2;
		}

		#region Opex Summary : IOpexSummary

		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		/// <remarks>
		/// AreaSummary must only cover the data shown by the report.
		/// AreaLeases must be contiguous.
		/// Other sections may have blank rows, which will be removed from the report.
		/// </remarks>
		internal virtual Rectangle AreaSummary
		{
			get
			{
				// When there are no leases, the summary starts below the CO2 taxes total row, or
				// below the tariffs total row when there is no CO2 section;
				// otherwise it starts below the leases total row. In both cases it runs to the
				// Other Totals row.
				if (_rowLSTotal == -1)
					return Rectangle.FromLTRB(_colText0, (_rowCO2Total < 0 ? _rowTRTotal : _rowCO2Total) + 1, OpexSheet.ColumnCount - 1, _rowOCTotal);
				return Rectangle.FromLTRB(_colText0, _rowLSTotal + 1, OpexSheet.ColumnCount - 1, _rowOCTotal);
			}
		}
	
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaOpPer
		{
			// Runs up to the row just before In-field Maintenance begins, so the two areas never
			// overlap.
			get { return Rectangle.FromLTRB(_colText0, _rowOpexStart, OpexSheet.ColumnCount - 1, _rowIMStart - 1); }
		}
	
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaInspMaint
		{
			get { return Rectangle.FromLTRB(_colText0, _rowIMStart, OpexSheet.ColumnCount - 1, _rowIMTotal); }
		}
	
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaLogistics
		{
			// Starts two rows below the maintenance total, skipping a gap row; the wells area
			// follows the same rule below the logistics total.
			get { return Rectangle.FromLTRB(_colText0, _rowIMTotal + 2, OpexSheet.ColumnCount - 1, _rowLCTotal); }
		}
	
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaWells
		{
			get { return Rectangle.FromLTRB(_colText0, _rowLCTotal + 2, OpexSheet.ColumnCount - 1, _rowWCTotal); }
		}
	
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaInsurance
		{
			get { return Rectangle.FromLTRB(_colText0, _rowINStart, OpexSheet.ColumnCount - 1, _rowINTotal); }
		}
	
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaFieldProject
		{
			get { return Rectangle.FromLTRB(_colText0, _rowINTotal + 1, OpexSheet.ColumnCount - 1, _rowFPTotal); }
		}
	
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaTariffs
		{
			get { return Rectangle.FromLTRB(_colText0, _rowFPTotal + 1, OpexSheet.ColumnCount - 1, _rowTRTotal); }
		}
	
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaCO2Taxes
		{
			get { return Rectangle.FromLTRB(_colText0, _rowTRTotal + 1, OpexSheet.ColumnCount - 1, _rowCO2Total); }
		}
		
		/// <summary>
		/// Sheet area used to generate an Opex summary report
		/// </summary>
		internal virtual Rectangle AreaLeases
		{
			get
			{
				// With no CO2 section laid out, leases follow tariffs directly.
				if (_rowCO2Total < 0)
					return Rectangle.FromLTRB(_colText0, _rowTRTotal + 1, OpexSheet.ColumnCount - 1, _rowLSTotal);
				return Rectangle.FromLTRB(_colText0, _rowCO2Total + 1, OpexSheet.ColumnCount - 1, _rowLSTotal);
			}
		}
		
		#endregion Opex Summary

		#region ### Handling Rows & Columns ###

		/// <summary>Gets the number of years of Opex/Capex in the Opex table</summary>
		public int FieldLife => _fieldLife;

		/// <summary>Increments the Maximum row number and resizes the Opex worksheet</summary>
		protected void SetMaximumRow(int maxRow)
		{
			// Resize spreadsheet (twice for some reason!)
			OpexSheet.RowCount = maxRow;
			// If the requested row count was not applied, the code tries the larger sheet size
			// 1048576 and then falls back to 65536.
			if (OpexSheet.RowCount < maxRow)
			{
				OpexSheet.RowCount = 1048576;
				if (OpexSheet.RowCount < 1048576)
				{
					OpexSheet.RowCount = 65536;
				}
			}
		}

		protected void CheckForEnoughRows(int NoRows, ref int iRow)
		{
			// Monitor number of rows used and reset Rowcount accordingly
			if (OpexSheet.RowCount - iRow < NoRows)
			{
				int oldCount = OpexSheet.RowCount;
				// Newly added rows are restyled to the background style so they do not inherit the
				// style of the old bottom-right cell.
				SetMaximumRow(OpexSheet.RowCount + NoRows);

				// prevent a bug where extending a view causes the intersecting region to take the style of the original bottom right cell
				OpexSheet.Cells[oldCount, 0, OpexSheet.RowCount - 1, OpexSheet.ColumnCount - 1].StyleName = "MainBackground";
			}
		}
		
		#endregion ### Handling Rows & Columns ###

		#region ### Formulae ###

		/// <summary>
		/// Used to set the formula for a given cell
		/// </summary>
		protected static void SetSpreadFormula(Cell cell, string formula)
		{
			SpreadHelper.SetFormula(cell, formula);
		}

		/// <summary>
		/// Used to set the formula for the named cell
		/// </summary>
		protected void SetSpreadFormula(string cellRangeName, string formula)
		{
			CellExpression cellExpression = OpexSheet.GetCustomName(cellRangeName) as CellExpression;

			if (cellExpression != null)
			{
				SetSpreadFormula(OpexSheet.Cells[cellExpression.Row, cellExpression.Column], formula);
			}
			else
			{
				throw new InvalidOperationException("Unknown cell name : " + cellRangeName);
			}
		}

		/// <summary>
		/// Used to set the formula for a given cell
		/// </summary>
		protected static void SetSpreadFormula(Cell cell, IFormattable formula)
		{
			// Must be invariant so the strings convert properly
			SpreadHelper.SetFormula(cell, formula.ToString(null, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Used to add to the formula for a given cell
		/// </summary>
		protected static void AppendSpreadFormula(Cell cell, string formula)
		{
			SpreadHelper.AppendFormula(cell, formula);
		}

		/// <summary>
		/// Used to add to the formula for a given cell
		/// </summary>
		protected static void AppendSpreadFormula(Cell cell, IFormattable formula)
		{
			// Must be invariant so the strings convert properly
			SpreadHelper.AppendFormula(cell, formula.ToString(null, CultureInfo.InvariantCulture));
		}
		#endregion ### Formulae ###

		#region ### Yearly Columns ###

		/// <summary>Calculates the reference to the current year column</summary>
		protected string PrevCellRef(int row)
		{
			// Despite its name, this always refers to column _colData (the Totals column, "F"),
			// and converts the zero-based row to a one-based reference.
			return this.GetColLetter(_colData) + (row + 1);
		}

		/// <summary>Returns the letter used for the given column in a row</summary>
		protected string GetColLetter(int colNumber)
		{
			int iRem;

			// Figure out column number
			int iRemain = -1;
			iRem = colNumber;
			// Column 0 is "A" and 25 is "Z"; 26 becomes "AA" and 27 becomes "AB". Only two letters
			// are produced, so columns beyond "ZZ" are not handled.
			while(iRem >= 26)
			{
				iRem = iRem - 26;
				iRemain++;
			}

			// Calculate column name
			char cFChar;
			char cLChar = Convert.ToChar(65 + iRem);				// The Letter or Last Character
			if (iRemain > -1) 
			{
				cFChar = Convert.ToChar(65 + iRemain);				// The First Character
				return cFChar.ToString() + cLChar.ToString();
			}
			else
			{
				return cLChar.ToString();
			}
		}

		/// <summary>Returns a cell reference to the cell containing the year-label (which may be populated by the user)</summary>
		protected string ThisYearRef()
		{
			// _yearRow is one-based, so with column 6 ("G") and row 1 this gives "G1".
			return _dataCol1s + _yearRow;
		}
		#endregion ### Yearly Columns ###

		#region ### Setting Text ###

		/// <summary>Populates the 4 header columns with standard styles</summary>
		protected void ShowHeaderText(int nRow)
		{
			_opexSheet.Cells[nRow, 1].StyleName = "H1";
			_opexSheet.Cells[nRow, 2].StyleName = "H2";
			_opexSheet.Cells[nRow, 3].StyleName = "H3";
			_opexSheet.Cells[nRow, 4].StyleName = "H4";
		}

		/// <summary>Populates the 4 header columns with standard styles</summary>
		protected void ShowHeaderTextIndented(int nRow) 
		{
			_opexSheet.Cells[nRow, 1].StyleName = "H1indent";
			_opexSheet.Cells[nRow, 2].StyleName = "H2";
			_opexSheet.Cells[nRow, 3].StyleName = "H3";
			_opexSheet.Cells[nRow, 4].StyleName = "H4";
		}
		
		/// <summary>Takes the current row and inserts a normal header
		/// and then inserts an increasing year number 1 through FieldLife</summary>
		protected void InsertYears(ref int iRow, int YearOffset)
		{
			iRow = iRow + 1;
			for (int iVar = 0; iVar < _fieldLife; iVar++)
			{
				// Year labels start in the first year column; the offset argument is not used.
				_opexSheet.Cells[iRow, iVar + _dataCol1n].Value = "Year " + (iVar + 1);
				_opexSheet.Cells[iRow, iVar + _dataCol1n].StyleName = "Years";
			}
			_opexSheet.Cells[iRow, _totalsColnn].StyleName = "Years";
			_opexSheet.Cells[iRow, _totalsColnn].Value = "Totals";
		}

		/// <summary>Takes the current row and inserts a normal header
		/// and then inserts an increasing year number 1 through FieldLife</summary>
		protected void InsertYears(ref int iRow)
		{
			InsertYears(ref iRow, 0);
		}
		
		#endregion ### Setting Text ###

		#region ### Miscellaneous ###

		/// <summary>For the specified component type and ID, return the start-year as a decimal</summary>
		protected double GetComponentStartYear(ComponentType cType, string cID)
		{
			double fDRes = 0;

			Schedule currSchedule = _project.Scheduling as Schedule;
			if (currSchedule != null)
			{
				// The first-oil day is converted into the same years unit as the component's end
				// date so the two can be subtracted.
				double currScheduleFirstOilDate = currSchedule.Properties["FirstOilDay"].ToDouble(default(QUnitID));
				double currSTC = CoreUnitDatabase.Convert(CoreUnitCategoryID.Time, QUnitID.Days, QUnitID.YearsDaysMonths, currScheduleFirstOilDate);

				Component[] sComps = currSchedule.AllComponents();
				foreach (Component currComponent in sComps)
				{
					if (currComponent.ComponentType == cType)
					{
						// Component IDs are matched with a culture-invariant, case-sensitive
						// compare.
						if (string.Compare(currComponent.ID, cID, CultureInfo.InvariantCulture, CompareOptions.None) == 0)
						{
							QValue component = currComponent.FinalActivity.End;
							fDRes = CoreUnitDatabase.Convert(CoreUnitCategoryID.Time, QUnitID.Days, QUnitID.YearsDaysMonths, component.ToDouble(default(QUnitID)));
							break;
						}
					}
				}
				// The result is measured from first oil and clamped at zero; if no component
				// matches, the result is 0 minus first oil, which the clamp also turns into 0.
				fDRes = fDRes - currSTC;
				if (fDRes < 0) { fDRes = 0; }
			} // End if

			return fDRes;

		} // GetComponentStartYear
		
		/// <summary>
		/// Retrieves the currency for this project.
		/// </summary>
		protected string GetCurrency()
		{
			return OpexSheet.Cells["Curr"].Text;
		}

		/// <summary>
		/// Retrieves the currency/per-unit for this project.
		/// </summary>
		protected string GetCurrencyPerUnit(string perUnit)
		{
			return string.Format("{0}/{1}", GetCurrency(), perUnit);
		}
		
		/// <summary>
		/// Retrieves the name of a component from a named range.
		/// </summary>
		protected string GetComponentAlias(string componentType, int componentIndex)
		{
			string cellName = string.Format("{0}_Name_{1}", componentType, componentIndex);
			return OpexSheet.Cells[cellName].Text;
		}

		/// <summary>
		/// Retrieves the id of a component from a named range.
		/// </summary>
		protected string GetComponentId(string componentType, int componentIndex)
		{
			string cellName = GetComponentIdDefinedName(componentType, componentIndex);
			return OpexSheet.Cells[cellName].Text;
		}

		/// <summary>
		/// Retrieves the name of the defined-named range.
		/// </summary>
		protected string GetComponentIdDefinedName(string componentType, int componentIndex)
		{
			return string.Format("{0}_GUID_{1}", componentType, componentIndex);
		}

		/// <summary>
		/// Builds up a range of rows on which to perform a sum operation on later on.
		/// </summary>
		protected void AddRowToFixedOpexCost(int nRow)
		{
			// Adds "+G{row}" for the first year column, converting the zero-based row to a
			// one-based one; row 9 adds "+G10". The string keeps its leading "+".
			_FixedOpex += "+" + GetColLetter(_colData + 1) + (nRow + 1);
		}
		
		/// <summary>
		/// Builds up a range of rows on which to perform a sum operation on later on.
		/// </summary>
		protected void AddRowToVariableOpexCost(int nRow)
		{
			_VariableOpex += "+" + GetColLetter(_colData + 1) + (nRow + 1);
		}
		
		/// <summary>
		/// Adds an Opex table row using a simple formula.
		/// An empty unit in the Opex drop-down is added if no unit is defined for the field.
		/// </summary>
		/// <param name="sheet">worksheet for the cell</param>
		/// <param name="row">row index for the cell</param>
		/// <param name="name">tag for the generated node</param>
		/// <param name="name">name for the generated node</param>
		/// <param name="description">description column text for the Opex table</param>
		/// <param name="formula">formula for the Opex result</param>
		/// <param name="unit">unit string for the Opex table</param>
		/// <param name="definedName">the defined name given to the Opex table column</param>
		protected void AddOpexItem(OpexNode parentNode, SheetView sheet, int row, string name, string description, string formula, string unit, string definedName)
		{
			AddOpexItem(parentNode, sheet, row, name, description, formula, unit, definedName, "EdNo");
		}
		
		/// <summary>
		/// Adds an Opex table row using a simple formula.
		/// An empty unit in the Opex drop-down is added if no unit is defined for the field.
		/// </summary>
		/// <param name="sheet">worksheet for the cell</param>
		/// <param name="row">row index for the cell</param>
		/// <param name="name">tag for the generated node</param>
		/// <param name="name">name for the generated node</param>
		/// <param name="description">description column text for the Opex table</param>
		/// <param name="formula">formula for the Opex result</param>
		/// <param name="unit">unit string for the Opex table</param>
		/// <param name="definedName">the defined name given to the Opex table column</param>
		/// <param name="styleName">the name of the style for the formula</param>
		protected void AddOpexItem(OpexNode parentNode, SheetView sheet, int row, string name, string description, string formula, string unit, string definedName, string styleName)
		{
			sheet.Cells[row, _colText0 + 1].Text = description;
			ShowHeaderTextIndented(row);
			sheet.Cells[row, _colUnits].Text = unit;
			sheet.Cells[row, _colUnits].StyleName = "unit";
			SetSpreadFormula(sheet.Cells[row, _totalsColnn], formula);
			sheet.Cells[row, _totalsColnn].StyleName = styleName;

			// create the node that will hold the property reference
			OpexNode.CreateValue(sheet, parentNode, name, description, QValueType.Double, row, _totalsColnn, unit);

			// cache access to the 'total' row
			sheet.AddCustomName(definedName, sheet.Cells[row, _totalsColnn].ToString(), 0, 0);
		}
		
		/// <summary>
		/// Adds an Opex table row using a dropdown list.
		/// </summary>
		protected void AddOpexDropdownItem(OpexNode parentNode, SheetView sheet, int row, string name, string description, string formula, string styleName, string[] listItems, string definedName)
		{
			sheet.Cells[row, _colText0 + 1].Text = description;
			ShowHeaderTextIndented(row);
			sheet.Cells[row, _colUnits].StyleName = "unit";
			SetSpreadFormula(sheet.Cells[row, _totalsColnn], formula);
			sheet.Cells[row, _totalsColnn].StyleName = styleName;

			// create the node that will hold the property reference
			OpexNode.CreateListValue(sheet, parentNode, name, description, row, _totalsColnn, listItems);

			// cache access to the 'total' row
			sheet.AddCustomName(definedName, sheet.Cells[row, _totalsColnn].ToString(), 0, 0);
		}
		
		/// <summary>
		/// Adds an Opex table row using a simple formula.
		/// A currency unit label is always added.
		/// </summary>
		/// <param name="sheet">worksheet for the cell</param>
		/// <param name="row">row index for the cell</param>
		/// <param name="name">tag for the generated node</param>
		/// <param name="name">name for the generated node</param>
		/// <param name="description">description column text for the Opex table</param>
		/// <param name="formula">formula for the Opex result</param>
		/// <param name="definedName">the defined name given to the Opex table column</param>
		protected void AddOpexCurrencyItem(OpexNode parentNode, SheetView sheet, int row, string name, string description, string formula, string definedName)
		{
			AddOpexCurrencyItem(parentNode, sheet, row, name, description, formula, null, definedName);
		}
		
		/// <summary>
		/// Adds an Opex table row using a simple formula.
		/// An empty unit in the Opex drop-down is added if no unit is defined for the field.
		/// </summary>
		/// <param name="sheet">worksheet for the cell</param>
		/// <param name="row">row index for the cell</param>
		/// <param name="name">tag for the generated node</param>
		/// <param name="name">name for the generated node</param>
		/// <param name="description">description column text for the Opex table</param>
		/// <param name="formula">formula for the Opex result</param>
		/// <param name="unit">unit string for the Opex table</param>
		/// <param name="definedName">the defined name given to the Opex table column</param>
		protected void AddOpexCurrencyItem(OpexNode parentNode, SheetView sheet, int row, string name, string description, string formula, string unit, string definedName)
		{
			sheet.Cells[row, _colText0 + 1].Text = description;
			ShowHeaderTextIndented(row);
			// The unit cell is a formula on the "Curr" named cell, so a unit of "bbl" shows the
			// currency followed by "/bbl".
			SetSpreadFormula(sheet.Cells[row, _colUnits], string.IsNullOrEmpty(unit) ? "Curr" : string.Format("Curr & \"/{0}\"", unit));
			sheet.Cells[row, _colUnits].StyleName = "unit";
			SetSpreadFormula(sheet.Cells[row, _totalsColnn], formula);
			sheet.Cells[row, _totalsColnn].StyleName = "EdNo";

			// create the node that will hold the property reference
			OpexNode.CreateValue(sheet, parentNode, name, description, QValueType.Double, row, _totalsColnn, string.IsNullOrEmpty(unit) ? GetCurrency() : GetCurrencyPerUnit(unit));

			// cache access to the 'total' row
			sheet.AddCustomName(definedName, sheet.Cells[row, _totalsColnn].ToString(), 0, 0);
		}
		
		/// <summary>
		/// Adds a complete Opex table row for a summary
		/// </summary>
		/// <param name="sheet">worksheet for the cell</param>
		/// <param name="row">row index for the cell</param>
		/// <param name="description">description column text for the summary row</param>
		/// <param name="formula">formula for for the summary row</param>
		protected void AddTotalCostItem(SheetView sheet, int row, string description, string formula)
		{
			AddTotalCostItem(null, sheet, row, null, description, formula);
		}
		
		/// <summary>
		/// Adds a complete Opex table row for a summary
		/// </summary>
		/// <param name="sheet">worksheet for the cell</param>
		/// <param name="row">row index for the cell</param>
		/// <param name="name">tag for the generated node</param>
		/// <param name="name">name for the generated node</param>
		/// <param name="description">description column text for the summary row</param>
		/// <param name="formula">formula for for the summary row</param>
		protected void AddTotalCostItem(OpexNode parentNode, SheetView sheet, int row, string name, string description, string formula)
		{
			OpexSheet.Cells[row, _colText0 + 1].Text = description;
			ShowHeaderText(row);
			SetSpreadFormula(OpexSheet.Cells[row, _colUnits], "Curr");
			OpexSheet.Cells[row, _colUnits].StyleName = "unit";
			// An empty formula still writes "0" into year 1 so the fill and the totals formula
			// have a numeric source.
			if (string.IsNullOrEmpty(formula)) // to handle Discounted Opex
			{
				SetSpreadFormula(OpexSheet.Cells[row, _dataCol1n], "0");
			}
			else
			{
				// _Rounding of -3 rounds each yearly value to the nearest thousand, so 12,345
				// becomes 12,000.
				SetSpreadFormula(OpexSheet.Cells[row, _dataCol1n], SpreadHelper.Round(formula, _Rounding));
			}
			// Rows that carry a node name get the editable currency style; unnamed summary rows
			// get the calculated style.
			OpexSheet.Cells[row, _dataCol1n].StyleName = string.IsNullOrEmpty(name) ? "LcCur" : "EdCur";
			// FillRange copies the year-1 formula into the remaining _fieldLife - 1 year columns,
			// so the formula must use relative references that shift per year; with a field life
			// of 1 the fill count is zero and only year 1 is set.
			OpexSheet.FillRange(row, _dataCol1n, 1, 1, _fieldLife - 1, FillDirection.Right);

			// A yearly value node is created only when both a name and a parent are given; the
			// four-argument overload passes neither, so its rows are display-only.
			if (!string.IsNullOrEmpty(name) && parentNode != null)
			{
				OpexNode.CreateYearlyValue(OpexSheet, parentNode, name, description, QValueType.Double, row, _dataCol1n, _fieldLife, GetCurrency());
			}
			
			// The total covers columns _dataCol1n through _fieldLife + _colData, one per year;
			// with _colData 5 and a field life of 10 that is columns 6 to 15, and the sum is
			// rounded to the nearest thousand.
			SetSpreadFormula(OpexSheet.Cells[row, _totalsColnn], SpreadHelper.Round("SUM(" + OpexSheet.Cells[row, _dataCol1n, row, _fieldLife + _colData] + ")", _Rounding));
			OpexSheet.Cells[row, _totalsColnn].StyleName = "LcCur";
		}
		
		/// <summary>
		/// Retrieves a component from a named range.
		/// </summary>
		protected ILease GetLeasedComponent(string componentType, int componentIndex)
		{
			string cellName = GetComponentIdDefinedName(componentType, componentIndex);
			// The component ID is read from the "{type}_GUID_{index}" named cell; the result is
			// null if the component is not found or does not implement ILease.
			var componentID = (string)OpexSheet.Cells[cellName].Value;
			return _project.FindComponent(componentID) as ILease;
		}
		
		#endregion ### Miscellaneous ###

		#region ### Opex Summary : Methods ###
	
		/// <summary>
		/// Returns the total fixed costs (index 0) followed by one value per year.
		/// </summary>
		public double[] OpexFixed()
		{
			// Initialize
			double[] opexFixed = new double[_fieldLife + 1];
			if (_rowFixedOpex > 0)
			{
				for (int i = 0; i <= _fieldLife; i++)
				{
					opexFixed[i] = OpexFixed(i);
				}
			}
			return opexFixed;
		
		} // OpexFixed
		
		public double OpexFixed(int YearNo)
		{
			// Initialize
			double opexFixed = -1;
			// -1 is returned when the row was never laid out, when YearNo is negative, or when the
			// cell does not parse as a number; callers cannot tell this from a real value of -1.
			if (_rowFixedOpex > 0)
			{
				if (YearNo >= 0)
				{
					if (YearNo == 0)
					{
						// Year 0 returns the Totals column; callers that loop from 0 get the total
						// first and then one entry per year.
						if (IsValidCastToDouble(_opexSheet.Cells[_rowFixedOpex, _colData].Value.ToString()))
						{
							opexFixed = (double)_opexSheet.Cells[_rowFixedOpex, _colData].Value;	
						}
					}
					else
					{
						// Year N maps to column _dataCol1n + N - 1, so year 1 reads column 6 (the
						// first year column) and year 0 reads column 5, the Totals column.
						if (IsValidCastToDouble(_opexSheet.Cells[_rowFixedOpex, (_dataCol1n + YearNo) - 1].Value.ToString()))
						{
							opexFixed = (double)_opexSheet.Cells[_rowFixedOpex, (_dataCol1n + YearNo) - 1].Value;	
						}
					}
				}
			}
			return (opexFixed);
		
		} // OpexFixed

		/// <summary>
		/// Returns the total variable costs (index 0) followed by one value per year.
		/// </summary>
		public double[] OpexVariable()
		{
			// Initialize
			double[] opexVar = new double[_fieldLife + 1];
			if (_rowVariableOpex > 0)
			{
				for (int i = 0; i <= _fieldLife; i++)
				{
					opexVar[i] = OpexVariable(i);
				}
			}
			return opexVar;
		
		} // OpexVariable
		
		public double OpexVariable(int YearNo)
		{
			// Initialize
			double opexVar = -1;
			if (_rowVariableOpex > 0)
			{
				if (YearNo >= 0)
				{
					if (YearNo == 0)
					{
						// Only null is checked here before the cast, so a non-numeric cell value
						// would throw rather than fall back to -1.
						if (_opexSheet.Cells[_rowVariableOpex, _colData].Value != null)
						{
							opexVar = (double)_opexSheet.Cells[_rowVariableOpex, _colData].Value;	
						}
					}
					else
					{
						if (_opexSheet.Cells[_rowVariableOpex, (_dataCol1n + YearNo) - 1].Value != null)
						{
							opexVar = (double)_opexSheet.Cells[_rowVariableOpex, (_dataCol1n + YearNo) - 1].Value;	
						}
					}
				}
			}
			return (opexVar);
		
		} // OpexVariable
		
		public double[] OpexTariff()
		{
			// Initialize
			double[] opexTariff = new double[_fieldLife + 1];
			// The array is filled only when the grand total row exists; the per-year call then
			// checks the tariff row separately and returns -1 if it is absent.
			if (_rowGrandTotal > 0)
			{
				for (int i = 0; i <= _fieldLife; i++)
				{
					opexTariff[i] = OpexTariff(i);
				}
			}
			return opexTariff;
		
		} // OpexTariff
		
		public double OpexTariff(int YearNo)
		{
			// Initialize
			double opexTrf = -1;
			if (_rowTRTotal > 0)
			{
				if (YearNo >= 0)
				{
					if (YearNo == 0)
					{
						// The value is read from the row just above _rowTRTotal, not from the
						// stored row itself.
						if (_opexSheet.Cells[_rowTRTotal - 1, _colData].Value != null)
						{
							opexTrf = (double)_opexSheet.Cells[_rowTRTotal - 1, _colData].Value;	
						}
					}
					else
					{
						if (_opexSheet.Cells[_rowTRTotal - 1, (_dataCol1n + YearNo) - 1].Value != null)
						{
							opexTrf = (double)_opexSheet.Cells[_rowTRTotal - 1, (_dataCol1n + YearNo) - 1].Value;	
						}
					}
				}
			}
			return opexTrf;
		
		} // OpexTariff
		
		public double[] OpexCO2Emissions()
		{
			// Initialize
			double[] opexCO2Emissions = new double[_fieldLife + 1];
			if (_rowGrandTotal > 0)
			{
				for (int i = 0; i <= _fieldLife; i++)
				{
					opexCO2Emissions[i] = OpexCO2Emissions(i);
				}
			}
			return opexCO2Emissions;
		
		} // OpexCO2Emissions

		public double OpexCO2Emissions(int YearNo)
		{
			// Initialize
			double opexCO2Emissions = -1;
			if (_rowCO2Total > 0)
			{
				if (YearNo >= 0)
				{
					if (YearNo == 0)
					{
						// CO2 taxes are read one row above _rowCO2Total, as with tariffs and
						// leases.
						if (_opexSheet.Cells[_rowCO2Total - 1, _colData].Value != null)
						{
							opexCO2Emissions = (double)_opexSheet.Cells[_rowCO2Total - 1, _colData].Value;	
						}
					}
					else
					{
						if (_opexSheet.Cells[_rowCO2Total - 1, (_dataCol1n + YearNo) - 1].Value != null)
						{
							opexCO2Emissions = (double)_opexSheet.Cells[_rowCO2Total - 1, (_dataCol1n + YearNo) - 1].Value;	
						}
					}
				}
			}
			return opexCO2Emissions;

		} // OpexCO2Emissions

		public double[] OpexCO2EmissionsWeight()
		{
			// Initialize
			double[] opexCO2EmissionsWeight = new double[_fieldLife + 1];
			if (_rowGrandTotal > 0)
			{
				for (int i = 0; i <= _fieldLife; i++)
				{
					opexCO2EmissionsWeight[i] = OpexCO2EmissionsWeight(i);
				}
			}
			return opexCO2EmissionsWeight;

		} // OpexCO2EmissionsWeight

		public double OpexCO2EmissionsWeight(int YearNo)
		{
			// Initialize
			double opexCO2EmissionsWeight = -1;
			if (_rowCO2Emissions > 0)
			{
				if (YearNo >= 0)
				{
					if (YearNo == 0)
					{
						// Unlike taxes, the emissions weight is read from _rowCO2Emissions itself,
						// not the row above.
						if (_opexSheet.Cells[_rowCO2Emissions, _colData].Value != null)
						{
							opexCO2EmissionsWeight = (double)_opexSheet.Cells[_rowCO2Emissions, _colData].Value;	
						}
					}
					else
					{
						if (_opexSheet.Cells[_rowCO2Emissions, (_dataCol1n + YearNo) - 1].Value != null)
						{
							opexCO2EmissionsWeight = (double)_opexSheet.Cells[_rowCO2Emissions, (_dataCol1n + YearNo) - 1].Value;	
						}
					}
				}
			}
			return opexCO2EmissionsWeight;
		
		} // OpexCO2EmissionsWeight

		public double[] OpexLeases()
		{
			// Initialize
			double[] opexLease = new double[_fieldLife + 1];
			if (_rowGrandTotal > 0)
			{
				for (int i = 0; i <= _fieldLife; i++)
				{
					opexLease[i] = OpexLeases(i);
				}
			}
			return opexLease;
		
		} // OpexLeases
		
		public double OpexLeases(int YearNo)
		{
			// Initialize
			double opexLease = -1;
			if (_rowLSTotal > 0)
			{
				if (YearNo >= 0)
				{
					if (YearNo == 0)
					{
						// Leases are read one row above _rowLSTotal.
						if (_opexSheet.Cells[_rowLSTotal - 1, _colData].Value != null)
						{
							opexLease = (double)_opexSheet.Cells[_rowLSTotal - 1, _colData].Value;	
						}
					}
					else
					{
						if (_opexSheet.Cells[_rowLSTotal - 1, (_dataCol1n + YearNo) - 1].Value != null)
						{
							opexLease = (double)_opexSheet.Cells[_rowLSTotal - 1, (_dataCol1n + YearNo) - 1].Value;	
						}
					}
				}
			}
			return opexLease;
		
		} // OpexLeases
		
		/// <summary>
		/// Check to see if value can be converted to a double.
		/// </summary>
		protected bool IsValidCastToDouble(string cellValue)
		{

			bool isValid = false;
			double tmpValue;

			// Check value
			if (double.TryParse(cellValue, out tmpValue) == true)
			{
				isValid = true;
			}

			return isValid;

		} // IsValidCastToDouble
	
		#endregion ### Opex Summary : Methods ###
	} // OpexBase
} // RalnoTo.Questor.Domain.Opex
