using FarPoint.Win.Spread;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.QuestorShared;

using System;
using System.Collections.Generic;
using System.Linq;

namespace RalnoTo.Questor.Domain.Opex
{
  /// <summary>
  /// Master class for the OPEX calculation module.
  /// </summary>
  public class Opex
  {
    #region Private fields

    /// <summary>
    /// A number of methods need to operate on an instance of the OPEX store from database
    /// without actually reading from the project under construction. This filed holds
    /// that instance.
    /// </summary>
    private OpexStore _opexChanges = null;

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the structure of the operating expenses.
    /// </summary>
    /// <value>
    /// The built node structure of the operating expenses.
    /// </value>
    public OpexNode Structure { get; private set; }


    /// <summary>
    /// Gets the store from which the worksheet changes are read.
    /// </summary>
    /// <value>The store from which the worksheet changes are read.</value>
    public OpexStore OpexChanges
    {
      // When no store has been assigned, the project's own OPEX store is used. Assigning null
      // therefore falls back to the project store rather than to an empty store.
      get { return _opexChanges ?? Project.Opex; }
      set { _opexChanges = value; }
    }


    /// <summary>
    /// Gets a value indicating whether the offshore part of the OPEX calculation
    /// module is needed.
    /// </summary>
    public bool IncludesOffshore
    {
      get
      {
        // Offshore is needed when the profile flag is set, or when any offshore component exists.
        // Both sections can be required at once.
        bool includesOffshore = Project.FieldDevProfile.Properties["OffOn"].ToBoolean();
        bool hasOffshoreComponents = Project.HasOffshoreComponents;
        return (includesOffshore || hasOffshoreComponents);
      }
    }


    /// <summary>
    /// Gets a value indicating whether the onshore part of the OPEX calculation
    /// module is needed.
    /// </summary>
    public bool IncludesOnshore
    {
      get
      {
        // This is the inverse of the offshore flag, so exactly one of the two is implied by the
        // profile. Components can still add the other one.
        bool includesOnshore = !Project.FieldDevProfile.Properties["OffOn"].ToBoolean();
        bool hasOnshoreComponents = Project.HasOnshoreComponents;
        return (includesOnshore || hasOnshoreComponents);
      }
    }


    /// <summary>
    /// Gets a value indicating whether the LNG Regasification part of the OPEX calculation
    /// module is needed.
    /// </summary>
    public bool IncludesLngRegasification
    {
      get { return Project.HasLngRegasificationComponents; }
    }


    /// <summary>
    /// Gets a value indicating whether the LNG Liquefaction part of the OPEX calculation
    /// module is needed.
    /// </summary>
    public bool IncludesLngLiquefaction
    {
      get { return Project.HasLngLiquefactionComponents; }
    }


    /// <summary>
    /// Gets a value indicating whether there is a need for the summary OPEX section.
    /// </summary>
    public bool IncludesSummary
    {
      get
      {
        int sectionCount = 0;
        if (IncludesOffshore) { ++sectionCount; }
        if (IncludesOnshore) { ++sectionCount; }
        if (IncludesLngRegasification) { ++sectionCount; }
        if (IncludesLngLiquefaction) { ++sectionCount; }
        // The summary appears only when at least two segments exist. A project with a single
        // segment gets no summary sheet.
        return sectionCount > 1;
      }
    }


    /// <summary>
    /// Gets the container for data and methods specific to offshore OPEX calculation.
    /// </summary>
    public OpexOffshore Offshore { get; private set; }


    /// <summary>
    /// Gets the container for data and methods specific to onshore OPEX calculation.
    /// </summary>
    public OpexOnshore Onshore { get; private set; }


    /// <summary>
    /// Gets the container for data and methods specific to LNG regasification onshore OPEX calculation.
    /// </summary>
    public OpexLngRegasOnshore LngRegasificationOnshore { get; private set; }


    /// <summary>
    /// Gets the container for data and methods specific to LNG liquefaction onshore OPEX calculation.
    /// </summary>
    public OpexLngLiquefactionOnshore LngLiquefactionOnshore { get; private set; }


    /// <summary>
    /// Gets the container for data and methods specific to OPEX summary sheet calculation.
    /// </summary>
    public OpexSummary CombinedSummary { get; private set; }


    /// <summary>
    /// Gets a value indicating whether the entire OPEX module has been created.
    /// </summary>
    public bool IsCreated
    {
      get
      {
        // Segments that are not included count as created, so a project with only onshore is
        // complete once the onshore sheet exists.
        return !DoesSegmentRequireCreation(OpexSegmentType.Offshore)
          && !DoesSegmentRequireCreation(OpexSegmentType.Onshore)
          && !DoesSegmentRequireCreation(OpexSegmentType.LngRegasOnshore)
          && !DoesSegmentRequireCreation(OpexSegmentType.LngLiqOnshore)
          && !DoesSegmentRequireCreation(OpexSegmentType.Summary);
      }
    }


    /// <summary>
    /// Gets the project associated with this OPEX instance.
    /// </summary>
    /// <value>The project associated with this OPEX instance.</value>
    public QFieldDevProject Project { get; private set; }


    /// <summary>
    /// Gets a value indicating whether the specified section of OpexModel is required in the current calculation.
    /// </summary>
    /// <param name="type">The type of the section in question.</param>
    /// <returns>
    ///   <c>true</c> if the specified section of OpexModel is required in the current calculation; otherwise, <c>false</c>.
    /// </returns>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    public bool IncludesSegment(OpexSegmentType type)
    {
      switch (type)
      {
        case OpexSegmentType.Offshore:
          return IncludesOffshore;
        case OpexSegmentType.Onshore:
          return IncludesOnshore;
        case OpexSegmentType.LngRegasOnshore:
          return IncludesLngRegasification;
        case OpexSegmentType.LngLiqOnshore:
          return IncludesLngLiquefaction;
        case OpexSegmentType.Summary:
          return IncludesSummary;
        default:
          throw new ArgumentOutOfRangeException(
            "type", type, "Unknown OPEX segment type in IncludesSegment.");
      }
    }


    /// <summary>
    /// Gets a value indicating whether the specified section of OpexModel needs to be created.
    /// </summary>
    /// <param name="type">The type of the section in question.</param>
    public bool DoesSegmentRequireCreation(OpexSegmentType type)
    {
      switch (type)
      {
        case OpexSegmentType.Offshore:
          // Segments are only constructed when included. The include check short-circuits first so
          // that a null segment is never dereferenced.
          return IncludesOffshore && (Offshore.OpexSheet == null);
        case OpexSegmentType.Onshore:
          return IncludesOnshore && (Onshore.OpexSheet == null);
        case OpexSegmentType.LngRegasOnshore:
          return IncludesLngRegasification && (LngRegasificationOnshore.OpexSheet == null);
        case OpexSegmentType.LngLiqOnshore:
          return IncludesLngLiquefaction && (LngLiquefactionOnshore.OpexSheet == null);
        case OpexSegmentType.Summary:
          return IncludesSummary && (CombinedSummary.OpexSheet == null);
        default:
          throw new ArgumentOutOfRangeException(
            "type", type, "Unknown OPEX segment type in DoesSegmentRequireCreation.");
      }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="Opex"/> class.
    /// </summary>
    /// <param name="project">The project in which this instance is embedded.</param>
    public Opex(QFieldDevProject project)
    {
      Project = project;
      // Every segment hangs its nodes under this shared root, so it must exist before the segments
      // are constructed.
      Structure = new OpexNode(new OpexItem("OPEX", "OPEX"));

      if (IncludesOffshore)
      {
        Offshore = new OpexOffshore(project, Structure);
      }

      if (IncludesOnshore)
      {
        Onshore = new OpexOnshore(project, Structure);
      }

      if (IncludesLngRegasification)
      {
        LngRegasificationOnshore = new OpexLngRegasOnshore(project, Structure);
      }

      if (IncludesLngLiquefaction)
      {
        LngLiquefactionOnshore = new OpexLngLiquefactionOnshore(project, Structure);
      }

      if (IncludesSummary)
      {
        // Unneeded segments are passed as null. The summary is built last, after every segment it
        // may reference.
        CombinedSummary = new OpexSummary(project, Offshore, Onshore, LngRegasificationOnshore, LngLiquefactionOnshore);
      }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Creates an OPEX sheet for each of the needed segments.
    /// </summary>
    public void Create()
    {
      Create((FpSpread)null);
    }


    /// <summary>
    /// Creates an OPEX sheet for each of the needed segments and adds them to the specified workbook.
    /// </summary>
    /// <param name="workbook">The workbook to place the OPEX sheets into.</param>
    public void Create(FpSpread workbook)
    {
      Create(OpexSegmentType.Offshore, workbook, OpexStylist.ColumnWidthMode.Display, false);
      Create(OpexSegmentType.Onshore, workbook, OpexStylist.ColumnWidthMode.Display, false);
      Create(OpexSegmentType.LngRegasOnshore, workbook, OpexStylist.ColumnWidthMode.Display, false);
      Create(OpexSegmentType.LngLiqOnshore, workbook, OpexStylist.ColumnWidthMode.Display, false);
      Create(OpexSegmentType.Summary, workbook, OpexStylist.ColumnWidthMode.Display, false);
    }


    /// <summary>
    /// Creates the specified segment of OpexModel.
    /// </summary>
    /// <param name="type">The type of the OPEX segment to create.</param>
    /// <param name="containerWorkbook">The workbook to place the OPEX sheet into.</param>
    /// <param name="columnWidthMode">The width mode for the new sheet.</param>
    /// <param name="blackAndWhite">If set to <c>true</c> the formatting will be black/white.</param>
    /// <returns>The segment created.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    public OpexBase Create(OpexSegmentType type, FpSpread containerWorkbook,
      OpexStylist.ColumnWidthMode columnWidthMode, bool blackAndWhite)
    {
      OpexBase createdSegment = GetSegment(type);
      if (DoesSegmentRequireCreation(type))
      {
        switch (type)
        {
          case OpexSegmentType.Offshore:
            CreateWithFilter(containerWorkbook, createdSegment, new OpexKey("Offshore"), columnWidthMode, blackAndWhite);
            break;
          case OpexSegmentType.Onshore:
            CreateWithFilter(containerWorkbook, createdSegment, new OpexKey("Onshore"), columnWidthMode, blackAndWhite);
            break;
          case OpexSegmentType.LngRegasOnshore:
            CreateWithFilter(containerWorkbook, createdSegment, new OpexKey("LngRegasOnshore"), columnWidthMode, blackAndWhite);
            break;
          case OpexSegmentType.LngLiqOnshore:
            CreateWithFilter(containerWorkbook, createdSegment, new OpexKey("LngLiqOnshore"), columnWidthMode, blackAndWhite);
            break;
          case OpexSegmentType.Summary:
            // We need base calculations...
            Create(OpexSegmentType.Offshore, null, OpexStylist.ColumnWidthMode.Display, false);
            Create(OpexSegmentType.Onshore, null, OpexStylist.ColumnWidthMode.Display, false);
            Create(OpexSegmentType.LngRegasOnshore, null, OpexStylist.ColumnWidthMode.Display, false);
            Create(OpexSegmentType.LngLiqOnshore, null, OpexStylist.ColumnWidthMode.Display, false);
            InternalCreate(
              containerWorkbook, createdSegment, Enumerable.Empty<OpexValue>(), columnWidthMode, blackAndWhite);
            break;
          default:
            throw new ArgumentOutOfRangeException("type", type, "Unknown OPEX segment type in Create.");
        }
      }
      else
      {
        // We must place the existing sheet.
        if ((createdSegment != null) && (containerWorkbook != null))
        {
          containerWorkbook.AllowCellOverflow = true;
          containerWorkbook.Sheets.Add(createdSegment.OpexSheet);
          SetFormatting(createdSegment.OpexSheet, blackAndWhite, columnWidthMode);
          createdSegment.OpexSheet.SheetName = createdSegment.SheetName;
        }
      }

      return createdSegment;
    }


    /// <summary>
    /// Creates a sheet with values filtered with the specified key.
    /// </summary>
    /// <param name="containerWorkbook">The workbook to place the OPEX sheet into.</param>
    /// <param name="opexInstance">The instance of the section about to be created.</param>
    /// <param name="filter">The filter removing any value from the source whose key doesn't start with this
    /// value.</param>
    /// <param name="columnWidthMode">The width mode for the new sheet.</param>
    /// <param name="blackAndWhite">If set to <c>true</c> the formatting will be black/white.</param>
    private void CreateWithFilter(FpSpread containerWorkbook, OpexBase opexInstance, OpexKey filter,
      OpexStylist.ColumnWidthMode columnWidthMode, bool blackAndWhite)
    {
      // Get the relevant OPEX values.
      var values = FilterValues(OpexChanges.Values, filter);

      // Create the actual sheet.
      InternalCreate(containerWorkbook, opexInstance, values, columnWidthMode, blackAndWhite);
    }


    /// <summary>
    /// This is where the actual sheet is being created.
    /// </summary>
    /// <param name="containerWorkbook">The workbook to place the OPEX sheet into.</param>
    /// <param name="opexInstance">The instance of the section about to be created.</param>
    /// <param name="storedValues">The stored values from a previous creation of this sheet.</param>
    /// <param name="columnWidthMode">The width mode for the new sheet.</param>
    /// <param name="blackAndWhite">If set to <c>true</c> the formatting will be black/white.</param>
    private void InternalCreate(FpSpread containerWorkbook, OpexBase opexInstance, IEnumerable<OpexValue> storedValues,
      OpexStylist.ColumnWidthMode columnWidthMode, bool blackAndWhite)
    {
      // Set global stuff.
      if (containerWorkbook != null)
      {
        containerWorkbook.AllowCellOverflow = true;
        // Cross-sheet references are disabled on the workbook that hosts the OPEX sheets.
        containerWorkbook.EnableCrossSheetReference = false;
      }

      // Maybe the base calculation of an dependant section has already created
      // this one.
      bool createForTheFirstTime = false;
      // The summary creation builds the base segments with a null workbook. When such a segment is
      // later created for a workbook, its sheet already exists and must not be rebuilt; it is only
      // added.
      if (opexInstance.OpexSheet == null)
      {
        // Actually create the sheet.
        opexInstance.CreateOpexSheet();
        createForTheFirstTime = true;
      }

      // Add to workbook.
      if (containerWorkbook != null)
      {
        containerWorkbook.Sheets.Add(opexInstance.OpexSheet);
      }

      // Formatting, resetting and stored values are applied only on first creation. Reapplying
      // them would overwrite the live edits on an existing sheet.
      if (createForTheFirstTime)
      {
        if (containerWorkbook != null)
        {
          // Layout is suspended only when a workbook is present. The matching ResumeLayout below
          // uses the same condition, so the calls stay paired.
          containerWorkbook.SuspendLayout();
          SetFormatting(opexInstance.OpexSheet, blackAndWhite, columnWidthMode);
          OpexStylist.AddCellTypesToStructure(opexInstance.OpexSheet);
          opexInstance.OpexSheet.SheetName = opexInstance.SheetName;
        }

        // Reset all the yearly influx values, they are going to be set from the database
        // explicitly with the call to ApplyStoredValues.
        ResetYearlyData(opexInstance);

        // Apply the stored values from the database.
        ApplyStoredValues(opexInstance, storedValues);

        if (containerWorkbook != null)
        {
          containerWorkbook.ResumeLayout();
        }
      }
    }


    private void ResetYearlyData(OpexBase opexInstance)
    {
      SheetView sheet = opexInstance.OpexSheet;
      // Rows 2 and 16 of column 0 are expected to carry the start and end rows of the yearly block
      // as int tags. A sheet with 16 or fewer rows has no such block and is left untouched.
      if (sheet.RowCount > 16)
      {
        Cell yearlyStartCell = sheet.Cells[2, 0];
        Cell yearlyEndCell = sheet.Cells[ 16, 0 ];

        if (yearlyStartCell.Tag is int)
        {
          int start = (int) yearlyStartCell.Tag;
          if (yearlyEndCell.Tag is int)
          {
            int end = (int) yearlyEndCell.Tag;
            // The end row is exclusive. Column 0 holds labels, so the scan starts at column 1.
            for (int rowIndex = start; rowIndex < end; ++rowIndex)
            {
              for (int columnIndex = 1; columnIndex < sheet.ColumnCount; ++columnIndex)
              {
                Cell cell = sheet.Cells[rowIndex, columnIndex];
                OpexCellData cellData = GetCellData(cell);

                if (cellData != null)
                {
                  OpexNode node = cellData.Node;
                  if (node != null && (node.Value is OpexItemYearlyValue))
                  {
                    // We only need to set this up for yearly values.
                    cell.Tag = new OpexCellData(node);
                  }
                }
              }
            }
          }
        }
      }
    }


    /// <summary>
    /// Gets the segment requested of the section.
    /// </summary>
    /// <param name="segmentType">Type of the segment to get.</param>
    /// <returns><see cref="OpexBase"/> reference to the segment requested.</returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public OpexBase GetSegment(OpexSegmentType segmentType)
    {
      switch (segmentType)
      {
        case OpexSegmentType.Offshore:
          return Offshore;
        case OpexSegmentType.Onshore:
          return Onshore;
        case OpexSegmentType.LngRegasOnshore:
          return LngRegasificationOnshore;
        case OpexSegmentType.LngLiqOnshore:
          return LngLiquefactionOnshore;
        case OpexSegmentType.Summary:
          return CombinedSummary;
        default:
          throw new ArgumentOutOfRangeException(
            "segmentType", segmentType, "Unknown OPEX segment type in GetSegment.");
      }
    }


    /// <summary>
    /// Filters the values so only ones whose key starts with the specified path are returned.
    /// </summary>
    /// <param name="values">The values to filter.</param>
    /// <param name="key">The key to at the start of the path.</param>
    /// <returns>Enumerable of all the values that start with the specified prefix.</returns>
    private static IEnumerable<OpexValue> FilterValues(IEnumerable<OpexValue> values, OpexKey key)
    {
      // This is a prefix match on key paths, so a filter of "Onshore" keeps only values under that
      // root. LNG keys use their own roots and are not matched by it.
      return values.Where(value => new OpexKey(value.Key).StartsWith(key));
    }


    /// <summary>
    /// Applies the stored values to the currently opened OMPEX sheet.
    /// </summary>
    /// <param name="opexSection">The section instance to be applied values to.</param>
    /// <param name="storeValues">The stored values to use.</param>
    private static void ApplyStoredValues(OpexBase opexSection, IEnumerable<OpexValue> storeValues)
    {
      SheetView sheet = opexSection.OpexSheet;

      // Setting up cells, can produce automatic calculation, makes things very slow.
      // We therefore turn that off.
      bool oldSetting = sheet.AutoCalculation;
      sheet.AutoCalculation = false;
      foreach (OpexValue opexValue in storeValues)
      {
        OpexKey key = new OpexKey(opexValue.Properties["Key"].ToString());
        OpexNode root = opexSection.Structure.Root;
        if (root.Contains(key))
        {
          OpexItemValue value = root[key].Value as OpexItemValue;
          if (value != null)
          {
            int col = value.Location.Column;
            if (value is OpexItemYearlyValue)
            {
              if (opexValue.Properties.ItemExists("Year"))
              {
                int year = opexValue.Properties["Year"].ToInt();

                // Stored years are 1-based. Values past the current field life are skipped, so
                // shortening the field life drops them while keeping them in the store.
                if (year > opexSection.FieldLife)
                {
                  // Skip it if this value is for a year that no longer exists.
                  continue;
                }

                // Yearly values sit in consecutive columns starting at the item's base column, so
                // year 1 maps to the base column and year 3 to base + 2. Years above FieldLife
                // were skipped just above, so the column stays inside the field life.
                col += year - 1;
              }
            }

            // The computed column can still pass the sheet width, for example when the sheet has
            // fewer year columns than the stored data. Such values are dropped silently instead of
            // raising an index error.
            if (col < sheet.Columns.Count)
            {
              // If this is a value that doesn't exist in the structure anymore,
              // we just skip it.
              Cell valueCell = sheet.Cells[value.Location.Row, col];
              
              // Before assigning, find out what the value type is, and convert.
              switch (value.Type)
              {
                case QValueType.Double:
                  SetEditedCell(
                    valueCell,
                    opexValue.Properties["Value"].ToDouble(QUnitID.None));
                  break;
                case QValueType.Int:
                  SetEditedCell(
                    valueCell,
                    opexValue.Properties["Value"].ToInt());
                  break;
                case QValueType.String:
                  SetEditedCell(
                    valueCell,
                    opexValue.Properties["Value"].ToString());
                  break;
                case QValueType.Bool:
                  SetEditedCell(
                    valueCell,
                    opexValue.Properties["Value"].ToBoolean());
                  break;
                default:
                  throw new InvalidOperationException(string.Format(
                    "Unsupported OPEX value type {0}", value.Type));
              }

              // Handle the comment.
              IUserComment iComment = opexValue as IUserComment;
              // SetUserComment ignores a null comment. It also only attaches a comment when the
              // cell is locked, which SetEditedCell guarantees whenever the cell still had a
              // formula.
              SetUserComment(valueCell, iComment.UserComment);
            }
          }
        }
      }

      // Restore to previous autocalculation setting.
      sheet.AutoCalculation = oldSetting;
    }


    /// <summary>
    /// Sets up the worksheet: the actual formatting, look and feel.
    /// Uses standard <see cref="OpexStylist"/> calls.
    /// </summary>
    /// <param name="worksheet">The worksheet to do it on.</param>
    /// <param name="blackAndWhite">If <c>true</c>, uses black/white. Otherwise, uses color.</param>
    /// <param name="columnWidthMode">Mode to use for width of the columns</param>
    private static void SetFormatting(SheetView worksheet, bool blackAndWhite,
      OpexStylist.ColumnWidthMode columnWidthMode)
    {
      OpexStylist.SetUpSheet(worksheet, columnWidthMode);
      OpexStylist.SetColumnWidths(worksheet, columnWidthMode);
      OpexStylist.SetSheetViewStyles(blackAndWhite, worksheet);
    }

    #endregion


    #region Static cell helpers

    /// <summary>
    /// Sets the cell value. Takes into account formulas.
    /// </summary>
    /// <param name="cell">The cell in question.</param>
    /// <param name="cellValue">The new value for this cell.</param>
    public static void SetEditedCell(Cell cell, object cellValue)
    {
      // A boolean cell showing "True" or "False" is given an explicit formula first. That way the
      // check below finds a formula and locks the cell, keeping the computed state so it can be
      // restored on unlock.
      if (cell.Text == "True")
      {
        cell.SetFormula("TRUE()");
      }
      else if (cell.Text == "False")
      {
        cell.SetFormula("FALSE()");
      }          
      // The formula must be captured into the cell data before the value is assigned. LockCell
      // clears the formula, and UnlockCell later restores it from the cell data. A cell without a
      // formula is not locked; it only gets the value and the edited style.
      if (!string.IsNullOrEmpty(cell.GetFormula()))
      {
        LockCell(cell);
      }
      cell.Value = cellValue;
      // The trailing "E" on the style name marks an edited cell. The check keeps repeated edits
      // from piling up suffixes such as "EE".
      if (!cell.StyleName.EndsWith("E"))
      {
        cell.StyleName = cell.StyleName +"E";
      }      
    }


    /// <summary>
    /// Gets the cell data.
    /// </summary>
    /// <param name="cell">The cell to get the node from.</param>
    /// <returns><see cref="OpexCellData"/> attached to <paramref name="cell"/> or
    /// <c>null</c>, if there is no cell data attached to it.
    /// </returns>
    private static OpexCellData GetCellData(Cell cell)
    {
      return cell.Tag as OpexCellData;
    }


    /// <summary>
    /// Gets the node associated with the specified cell.
    /// </summary>
    /// <param name="cell">The cell to get the node from.</param>
    /// <returns>The node that is associated with this spreadsheet cell or <c>null</c>.</returns>
    public static OpexNode GetOpexNode(Cell cell)
    {
      OpexCellData data = GetCellData(cell);
      if (data != null)
      {
        return data.Node;
      }
      return null;
    }


    /// <summary>
    /// Unlocks the cell and makes it possible to edit it adding new values.
    /// </summary>
    /// <param name="cell">The <see cref="Cell"/> to unlock.</param>
    public static void UnlockCell(Cell cell)
    {
      OpexCellData data = GetCellData(cell);
      if (data == null)
      {
        throw new InvalidOperationException("No cell data for unlock operation.");
      }

      cell.SetFormula(data.Formula);
      data.Unlock();

      // Remove the comment if any.
      DeleteUserComment(cell);

      // Change the style.
      string cellStyleName = cell.StyleName;
      // A style name that is just "E" is left alone, so stripping can never produce an empty style
      // name. TrimEnd removes every trailing 'E', so a base style that itself ends in 'E' would
      // also lose that letter.
      if (cellStyleName.Length > 1 && cellStyleName.EndsWith("E"))
      {
        cell.StyleName = cellStyleName.TrimEnd(new[] { 'E' });
      }
    }


    /// <summary>
    /// Locks the cell based on its current formula, which remain unchanged.
    /// </summary>
    /// <param name="cell">The cell to lock.</param>
    public static void LockCell(Cell cell)
    {
      LockCell(cell, cell.GetFormula());
    }


    /// <summary>
    /// Locks the cell with the specified new formula.
    /// </summary>
    /// <param name="cell">The <see cref="Cell"/> to lock.</param>
    /// <param name="formula">The new formula to lock the cell with.</param>
    public static void LockCell(Cell cell, string formula)
    {
      OpexCellData data = cell.Tag as OpexCellData;
      if (data == null)
      {
        throw new InvalidOperationException("No cell data for lock operation.");
      }

      // The cell data must take the formula before it is cleared from the cell. Otherwise
      // UnlockCell would have nothing to restore.
      data.Lock(formula);
      cell.SetFormula(null);

      // Change the style.
      string cellStyleName = cell.StyleName;
      // Same suffix convention as SetEditedCell: append "E" once, and skip one-character names.
      if (cellStyleName.Length > 1 && !cellStyleName.EndsWith("E"))
      {
        cell.StyleName = cellStyleName + "E";
      }
    }


    /// <summary>
    /// Determines whether the specified cell is locked or not.
    /// </summary>
    /// <param name="cell">The cell.</param>
    /// <returns>
    ///   <c>true</c> if the specified cell is locked; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsCellLocked(Cell cell)
    {
      OpexCellData data = GetCellData(cell);
      return (data != null) && (data.IsLocked);
    }


    /// <summary>
    /// Determines whether the specified cell has a user comment.
    /// </summary>
    /// <param name="cell">The cell.</param>
    /// <returns>
    ///   <c>true</c> if the specified cell has user comment; otherwise, <c>false</c>.
    /// </returns>
    public static bool HasUserComment(Cell cell)
    {
      OpexCellData data = GetCellData(cell);
      return (data != null) && (data.UserComment != null);
    }


    /// <summary>
    /// Gets the user comment for the specified cell.
    /// </summary>
    /// <param name="cell">The cell to get the comment for.</param>
    /// <returns>User comment for the specified cell or <c>null</c> if it doesn't have one.</returns>
    public static UserComment GetUserComment(Cell cell)
    {
      OpexCellData data = GetCellData(cell);
      return (data == null) ? null : data.UserComment;
    }


    /// <summary>
    /// Sets the user comment for the specified cell.
    /// </summary>
    /// <param name="cell">The cell to set the comment for.</param>
    /// <param name="userComment">A <see cref="UserComment"/> instance to be placed on the cell.</param>
    public static void SetUserComment(Cell cell, UserComment userComment)
    {
      if (userComment == null) { return; }

      OpexCellData data = GetCellData(cell);
      if (data == null)
      {
        throw new InvalidOperationException("No cell data for setting user comment.");
      }

      // Comments are only kept on locked (edited) cells. On an unlocked cell the call does
      // nothing, because unlocking discards comments anyway.
      if (data.IsLocked)
      {
        data.SetUserComment(userComment);
        cell.Note = userComment.ToString();

        string cellStyleName = cell.StyleName;
        // The style moves from edited "…E" to commented "…CE". The CE check keeps this idempotent
        // when the same comment is applied twice.
        if (cellStyleName.Length > 1
          && cellStyleName.EndsWith("E")
          && !cellStyleName.EndsWith("CE"))
        {
          cell.StyleName = cellStyleName.TrimEnd(new[] {'E'}) + "CE";
        }
      }
    }


    /// <summary>
    /// Removes the user comment from the specified cell.
    /// </summary>
    /// <param name="cell">The cell to remote the user comment from.</param>
    public static void DeleteUserComment(Cell cell)
    {
      OpexCellData data = GetCellData(cell);
      if (data != null)
      {
        data.DeleteUserComment();
      }

      cell.Note = string.Empty;

      string cellStyleName = cell.StyleName;
      if (cellStyleName.Length > 1 && cellStyleName.EndsWith("CE"))
      {
        // This swaps the "CE" suffix back to a plain "E", so the cell still shows as edited after
        // the comment is removed.
        cell.StyleName = cellStyleName.Remove(cellStyleName.Length - 2, 2) + "E";
      }
    }

    #endregion
  }
}
