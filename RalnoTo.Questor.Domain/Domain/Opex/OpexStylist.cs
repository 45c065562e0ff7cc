// File ID: $Id$
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using RalnoTo.Questor.SharedResources;

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Builds the named cell styles of an operating-cost spreadsheet, lays out its rows and
    /// columns, and copies its visible cells into a separate workbook for export. SetUpSheet calls
    /// SetSheetViewStyles, which registers every style and then derives a comment variant of each
    /// style whose name ends in "E"; SetUpSheet then freezes columns and shows the row range
    /// recorded in cell tags. Integer tags carry that layout: cell (0,0) holds the first shown row,
    /// that row's column-1 cell holds the last shown row, and the row after it holds per-column
    /// widths. DisplayRows, SetColumnWidths and ExportToExcelWorkbook read and rewrite these tags.
    /// </summary>
    public static class OpexStylist
    {
        /// <summary>
        /// Loaded once, when the class is first used, and then shared by every locked cell type
        /// built here. The "Lookup" cell types, and the bold "E" styles that use them, show it as
        /// their background.
        /// </summary>
        private static readonly Picture LockImage = OpexStylist.LoadPictureFromResourceIcon("Locked.ico");
        /// <summary>
        /// Takes the place of LockImage on the comment copies made by CreateUserCommentStyle. A
        /// comment cell therefore looks like its source style except for this picture.
        /// </summary>
        private static readonly Picture LockCommentImage = OpexStylist.LoadPictureFromResourceIcon("LockedCommented.ico");
        /// <summary>
        /// Font sizes in points, since the Font constructor used below takes points by default. The
        /// 9-point size is used only by the boxed bold text style, and the 12-point size only by
        /// the large red bold style.
        /// </summary>
        private const int _fontSmall = 8;
        private const int _fontBoldSmall = 9;
        private const int _fontMedium = 10;
        private const int _fontLarge = 12;

        /// <summary>
        /// Reads a 16x16 icon from the shared resources and wraps it as a spreadsheet picture. The
        /// icon is disposed when the using block ends. ToBitmap returns a separate bitmap, so the
        /// Picture still holds a usable image afterwards.
        /// </summary>
        private static Picture LoadPictureFromResourceIcon(string iconResourceId)
        {
            using (Icon icon = ResourceRetriever.GetIcon16x16(iconResourceId))
            {
                return new Picture(icon.ToBitmap());
            }
        }

        /// <summary>
        /// Makes the lock-picture twin of a general cell type. Only the format string is carried
        /// over, so any other setting of the source keeps the new type's default. The background
        /// becomes the shared lock picture.
        /// </summary>
        private static GeneralCellType CreateLockedGeneralCellType(GeneralCellType unlockedGeneralCellType)
        {
            GeneralCellType result = new GeneralCellType();
            result.SetFormatString(unlockedGeneralCellType.FormatString, false);
            result.BackgroundImage = LockImage;
            return result;
        }

        /// <summary>
        /// Makes the lock-picture twin of a number cell type by copying exactly four settings:
        /// decimal places, minimum, maximum and the thousands separator. For example, the 0 to
        /// 99999 integer type gives a twin that accepts the same range and shows the lock picture
        /// behind it. Any setting beyond these four keeps its default.
        /// </summary>
        private static NumberCellType CreateLockedNumberCellType(NumberCellType unlockedNumberCellType)
        {
            NumberCellType result = new NumberCellType()
                {
                    DecimalPlaces = unlockedNumberCellType.DecimalPlaces,
                    MinimumValue = unlockedNumberCellType.MinimumValue,
                    MaximumValue = unlockedNumberCellType.MaximumValue,
                    ShowSeparator = unlockedNumberCellType.ShowSeparator
                };
            // Every twin made here refers to the one shared LockImage object rather than to a
            // picture of its own.
            result.BackgroundImage = LockImage;
            return result;
        }

        /// <summary>
        /// Picks the scaling used by GetAppropriateColumnWidth. It also decides whether SetUpSheet
        /// limits the rows to the stored range (Display) or shows every row.
        /// </summary>
        public enum ColumnWidthMode { Display, Export, Print }

        /// <summary>
        /// Scales a preferred width for the target medium, and the casts truncate rather than
        /// round. For 100, Display gives (int)(110 + 5) = 115, Export gives (int)107.0 = 107 and
        /// Print gives 100. For the floor of 40 used by SetColumnWidths, Display gives 49, Export
        /// gives (int)42.8 = 42 and Print gives 40.
        /// </summary>
        private static int GetAppropriateColumnWidth(int preferredWidth, ColumnWidthMode columnWidthMode)
        {
            int displayWidth = (int)((preferredWidth * 1.1) + 5);
            int exportWidth = (int) (preferredWidth * 1.07);
            int printWidth =  (int)(preferredWidth * 1.00);
           

            // All three candidate widths are computed before the switch, which only picks one of
            // them.
            int ComputedColumnWidth = 0;
            switch (columnWidthMode)
            {
                case ColumnWidthMode.Display:
                    {
                        ComputedColumnWidth = displayWidth;
                        break;
                    }
                case ColumnWidthMode.Export:
                    {
                        ComputedColumnWidth = exportWidth;
                        break;
                    }

                case ColumnWidthMode.Print:
                    {
                        ComputedColumnWidth =  printWidth;
                        break;
                    }
                // Reached only by an enum value outside the three named members, which falls back
                // to the Display width.
                default:
                    {
                        ComputedColumnWidth = displayWidth;
                        break;
                    }
            }
            return ComputedColumnWidth;
        }

        /// <summary>
        /// Adds a comment variant for every style whose name ends in "E". The new styles are
        /// gathered in a separate list and added after the loop, so the collection is not altered
        /// while it is being enumerated. The new names also end in "E", but they are not cloned
        /// again within this call.
        /// </summary>
        private static void CreateUserCommentStyles(NamedStyleCollection namedStyles)
        {
            List<NamedStyle> list = new List<NamedStyle>();
            foreach (NamedStyle style in namedStyles)
            {
                if (style.Name.EndsWith("E"))
                {
                    NamedStyle userCommentStyle = CreateUserCommentStyle(style);
                    list.Add(userCommentStyle);
                }
            }
            namedStyles.AddRange(list);
        }

        /// <summary>
        /// Clones a locked style into its comment variant. All other settings come across through
        /// CopyFrom, and the cell type is then swapped by the overloads below.
        /// </summary>
        private static NamedStyle CreateUserCommentStyle(NamedStyle lockedStyle)
        {
            string lockedStyleName = lockedStyle.Name;
            // Inserts "C" before the final character of the name. For example, "EdNoE" becomes
            // "EdNoCE" and "EYesNoComboE" becomes "EYesNoComboCE".
            string userCommentStyleName = lockedStyleName.Insert(lockedStyleName.Length - 1, "C");
            NamedStyle userCommentStyle = new NamedStyle(userCommentStyleName);
            userCommentStyle.CopyFrom(lockedStyle);
            // The name is assigned again after CopyFrom, so the clone carries the new name
            // whatever CopyFrom brought over.
            userCommentStyle.Name = userCommentStyleName;

            // Translate all of the different cell types. NB. This will need adding-to as new cell types are used.
            // The translation is simple; just change the lock-button icon.
            CreateUserCommentCellType(userCommentStyle, userCommentStyle.CellType as TextCellType);
            // Each call passes the cell type through an as-cast. An overload whose cast gave null
            // returns at once, so only an overload that matches the style's cell type replaces it.
            CreateUserCommentCellType(userCommentStyle, userCommentStyle.CellType as HyperLinkCellType);
            CreateUserCommentCellType(userCommentStyle, userCommentStyle.CellType as NumberCellType);
            CreateUserCommentCellType(userCommentStyle, userCommentStyle.CellType as GeneralCellType);
            CreateUserCommentCellType(userCommentStyle, userCommentStyle.CellType as CheckBoxCellType);
            CreateUserCommentCellType(userCommentStyle, userCommentStyle.CellType as ComboBoxCellType);
            // When the cell type is none of the six handled kinds, the clone keeps whatever cell
            // type came over from the locked style, lock picture included.
            return userCommentStyle;
        }

        /// <summary>
        /// Replaces the style's cell type with a copy of the locked text type whose background is
        /// the comment picture. A null argument, from a cell type of another kind or from none at
        /// all, leaves the style untouched.
        /// </summary>
        private static void CreateUserCommentCellType(NamedStyle style, TextCellType lockedCellType)
        {
            if (lockedCellType != null)
            {
                // The copy is built from the locked type through its copying constructor, and only
                // its picture is then changed.
                TextCellType cellType = new TextCellType(lockedCellType);
                cellType.BackgroundImage = LockCommentImage;
                style.CellType = cellType;
            }
        }

        /// <summary>
        /// Same swap for link cells. The copy is built from the locked link type and then given the
        /// comment picture.
        /// </summary>
        private static void CreateUserCommentCellType(NamedStyle style, HyperLinkCellType lockedCellType)
        {
            if (lockedCellType != null)
            {
                HyperLinkCellType cellType = new HyperLinkCellType(lockedCellType);
                cellType.BackgroundImage = LockCommentImage;
                style.CellType = cellType;
            }
        }

        /// <summary>
        /// The number copy is built from the locked number type, so it starts from that type's
        /// settings before the picture is replaced.
        /// </summary>
        private static void CreateUserCommentCellType(NamedStyle style, NumberCellType lockedCellType)
        {
            if (lockedCellType != null)
            {
                NumberCellType cellType = new NumberCellType(lockedCellType);
                cellType.BackgroundImage = LockCommentImage;
                style.CellType = cellType;
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one builds a fresh general type instead of copying. It
        /// carries over only the format string, and skips that step when the locked type has none.
        /// </summary>
        private static void CreateUserCommentCellType(NamedStyle style, GeneralCellType lockedCellType)
        {
            if (lockedCellType != null)
            {
                GeneralCellType cellType = new GeneralCellType();
                if (lockedCellType.FormatString != null)
                {
                    cellType.SetFormatString(lockedCellType.FormatString, false);
                }
                // Apart from the format string and this picture, the new general type keeps its
                // defaults.
                cellType.BackgroundImage = LockCommentImage;
                style.CellType = cellType;
            }
        }

        private static void CreateUserCommentCellType(NamedStyle style, CheckBoxCellType lockedCellType)
        {
            if (lockedCellType != null)
            {
                // The check box copy starts from the locked type's settings, and then takes the
                // comment picture.
                CheckBoxCellType cellType = new CheckBoxCellType(lockedCellType);
                cellType.BackgroundImage = LockCommentImage;
                style.CellType = cellType;
            }
        }

        private static void CreateUserCommentCellType(NamedStyle style, ComboBoxCellType lockedCellType)
        {
            if (lockedCellType != null)
            {
                // The combo copy starts from the locked combo, and then takes the comment picture
                // in place of the lock.
                ComboBoxCellType cellType = new ComboBoxCellType(lockedCellType);
                cellType.BackgroundImage = LockCommentImage;
                style.CellType = cellType;
            }
        }

        /// <summary>
        /// Registers the whole style set on one sheet. With BlackAndWhite true, every accent colour
        /// becomes black or white: the yellow background and light greys turn white, and blue, grey
        /// and red turn black. Styles are added plain before their "E" twins, and the comment
        /// variants are derived last. Any new "E" style must therefore be added before that final
        /// step to get a comment variant.
        /// </summary>
        public static void SetSheetViewStyles(bool BlackAndWhite, SheetView opexSheet)
        {
            Color background = BlackAndWhite ? Color.White : Color.LightGoldenrodYellow;
            Color blue = BlackAndWhite ? Color.Black : Color.Blue;
            Color darkBlue = BlackAndWhite ? Color.Black : Color.Blue;
            Color lightColor = BlackAndWhite ? Color.White : Color.Gainsboro;
            // These two colours do not depend on BlackAndWhite. Editable text stays black on white
            // in both modes.
            Color editable = Color.Black;
            Color editBack = Color.White;
            // This colour is used only by the LcCurLt style. The comment variants keep the
            // background of the style they were copied from.
            Color userCommentBack = BlackAndWhite ? Color.White : Color.WhiteSmoke;
            Color lineGray = BlackAndWhite ? Color.Black : Color.Gray;
            // Despite its name, lineRed colours text only. It is the foreground of the red styles,
            // and no border uses it.
            Color lineRed = BlackAndWhite ? Color.Black : Color.Red;

            NamedStyle style;

            // Style Backgrounds
            style = new NamedStyle("MainBackground");
            // The sheet-wide background style is locked, like every style here whose cells are not
            // meant for input.
            style.BackColor = background;
            style.ForeColor = Color.Black;
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // No border for the main view

            // Make the default text hyperlinkable.
            TextCellType textCellType = new TextCellType();
            // The plain and "Lookup" cell types come in pairs, and each Lookup member adds only
            // the lock picture as its background. Plain types back the editable styles, and Lookup
            // types back the bold "E" styles.
            TextCellType textCellTypeLookup = new TextCellType() { BackgroundImage = LockImage };
            // The link colour follows the blue variable, so it turns black in black-and-white
            // mode.
            HyperLinkCellType linkCellType = new HyperLinkCellType() { LinkColor = blue };
            // Whole numbers from 0 up to 999999999999, with thousands grouping. numFieldCellType
            // below allows the same magnitude as a negative value too.
            NumberCellType numCellType = new NumberCellType() { DecimalPlaces = 0, MaximumValue = 999999999999d, MinimumValue = 0, ShowSeparator = true };
            // Integers from 0 to 99999, used by the EdNo99999 styles.
            NumberCellType trancheCellType = new NumberCellType() { DecimalPlaces = 0, MaximumValue = 99999, MinimumValue = 0, ShowSeparator = true };
            // The signed range from -999999999999 to 999999999999 backs the currency styles, so
            // negative amounts are accepted there.
            NumberCellType numFieldCellType = new NumberCellType() { DecimalPlaces = 0, MaximumValue = 999999999999d, MinimumValue = -999999999999d, ShowSeparator = true };
            GeneralCellType numCellTypeNoGrp = new GeneralCellType();
            // Shows up to four decimals with thousands grouping, a leading minus for negatives and
            // a bare 0 for zero. For example, 1234.5 displays as 1,234.5 and -0.25 as -0.25.
            // Unlike the number types, this general type sets no minimum or maximum.
            numCellTypeNoGrp.SetFormatString("#,##0.####;-#,##0.####;0", false);
            // One decimal place, zero or above. Despite its name, it backs EdNo1dp and, through
            // its locked twin, EdNo1dpE.
            NumberCellType speedCellType = new NumberCellType() { DecimalPlaces = 1, MaximumValue = 999999999999d, MinimumValue = 0, ShowSeparator = true };
            NumberCellType num2dpCellType = new NumberCellType() { DecimalPlaces = 2, MaximumValue = 999999999999d, MinimumValue = 0, ShowSeparator = true };
            // Four decimals over the same 0 to 999999999999 range as the whole-number type.
            NumberCellType num4dpCellType = new NumberCellType() { DecimalPlaces = 4, MaximumValue = 999999999999d, MinimumValue = 0, ShowSeparator = true };
            // A minimum of 0.01 keeps entries above zero. With two decimals, 0.01 is the smallest
            // value accepted.
            NumberCellType num2dpNonZeroCellType = new NumberCellType() { DecimalPlaces = 2, MaximumValue = 999999999999d, MinimumValue = 0.01, ShowSeparator = true };
            // Whole numbers from 1 to 99, used by the EdInterval styles.
            NumberCellType intervalCellType = new NumberCellType() { DecimalPlaces = 0, MaximumValue = 99, MinimumValue = 1, ShowSeparator = true };
            // TextTrue and TextFalse are cleared so the box is drawn without a caption. ThreeState
            // false allows only checked and unchecked.
            CheckBoxCellType checkBoxCellType = new CheckBoxCellType() { ThreeState = false, TextTrue = null, TextFalse = null };
            // This is the check box twin used by the bold EYesNoCheckE style. It differs from
            // checkBoxCellType only by the lock picture.
            CheckBoxCellType checkBoxCellTypeLookup = new CheckBoxCellType() { ThreeState = false, TextTrue = null, TextFalse = null, BackgroundImage = LockImage };
            // Each list combo is read-only, jumps to an item when a single character is typed, and
            // uses EditorValue.String. Its Lookup twin differs only by the lock picture.
            // ExportToExcelWorkbook later turns a stored item index back into text from the same
            // Items list.
            ComboBoxCellType cellTypeYesNoCheck = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.YesNo, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeYesNoCheckLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.YesNo, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            // The power, transport, land and depreciation combos below follow the same pattern.
            // Only the OpexOptionLists list behind each pair changes.
            ComboBoxCellType cellTypeOpexProductionGenPower = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.LNGElectLoadPower, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionGenPowerLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.LNGElectLoadPower, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            ComboBoxCellType cellTypeOpexProductionWGGenPower = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.WGElectLoadPower, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionWGGenPowerLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.WGElectLoadPower, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            ComboBoxCellType cellTypeOpexProductionPFGenPower = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.PFElectLoadPower, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionPFGenPowerLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.PFElectLoadPower, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            ComboBoxCellType cellTypeOpexProductionPFGenRedPower = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.PFOtherLoadPower, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionPFGenRedPowerLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.PFOtherLoadPower, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            ComboBoxCellType cellTypeOpexProductionLNGPower1 = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.LNGCompLoadPower, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionLNGPower1Lookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.LNGCompLoadPower, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            ComboBoxCellType cellTypeOpexProductionTFPower = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.TFPower, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionTFPowerLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.TFPower, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            ComboBoxCellType cellTypeOpexProductionStationPower = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.StationPower, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionStationPowerLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.StationPower, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            ComboBoxCellType cellTypeOpexProductionCompPower = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.BoosterCompPower, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionCompPowerLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.BoosterCompPower, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            // The transport pair draws its items from the TransportMethod list.
            ComboBoxCellType cellTypeOpexProductionTransport = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.TransportMethod, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionTransportLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.TransportMethod, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            // The land cost pair draws its items from the LandCosts list.
            ComboBoxCellType cellTypeOpexProductionLandCosts = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.LandCosts, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionLandCostsLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.LandCosts, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };
            // The lease depreciation pair draws its items from the DepreciationMethod list.
            ComboBoxCellType cellTypeOpexProductionLeaseDepreciation = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.DepreciationMethod, EditorValue = EditorValue.String, Editable = false };
            ComboBoxCellType cellTypeOpexProductionLeaseDepreciationLookup = new ComboBoxCellType() { AutoSearch = AutoSearch.SingleCharacter, Items = OpexOptionLists.DepreciationMethod, EditorValue = EditorValue.String, Editable = false, BackgroundImage = LockImage };


            // The locked twins are built only after the plain types are fully set, because
            // CreateLockedNumberCellType reads their ranges at this moment. A later change to a
            // plain type is not mirrored in its twin.
            NumberCellType numCellTypeLookup = CreateLockedNumberCellType(numCellType);
            NumberCellType trancheCellTypeLookup = CreateLockedNumberCellType(trancheCellType);
            NumberCellType numFieldCellTypeLookup = CreateLockedNumberCellType(numFieldCellType);

            // The general twin keeps only the four-decimal format string, as
            // CreateLockedGeneralCellType copies nothing else.
            GeneralCellType numCellTypeNoGrpLookup = CreateLockedGeneralCellType(numCellTypeNoGrp);
            // The locked twin of speedCellType is named for its one decimal place.
            NumberCellType num1dpCellTypeLookup = CreateLockedNumberCellType(speedCellType);
            NumberCellType num2dpTypeLookup = CreateLockedNumberCellType(num2dpCellType);
            NumberCellType num4dpCellTypeLookup = CreateLockedNumberCellType(num4dpCellType);
            NumberCellType intervalCellTypeLookup = CreateLockedNumberCellType(intervalCellType);
            // The twin keeps the 0.01 minimum, so the bold ESpeed2dpE cells also reject zero.
            NumberCellType num2dpNonZeroCellTypeTypeLookup = CreateLockedNumberCellType(num2dpNonZeroCellType);

            // Direct Costs Up Dn Button
            style = new NamedStyle("btnDirectCost");
            // Unlike the other section headers, Direct Costs is a push button with a full grey
            // border and the default font.
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = textCellType;
            ButtonCellType btnDirectCellType = new ButtonCellType();
            btnDirectCellType.Text = "Direct Costs";
            style.CellType = btnDirectCellType;
            // The button's caption comes from the button cell type, not from a cell value.
            opexSheet.NamedStyles.Add(style);

            // Every explicit font below uses the system's generic sans-serif family, so the exact
            // face depends on the machine.
            string fontFamilyName = FontFamily.GenericSansSerif.Name;

            // Platforms Up Dn Button
            style = new NamedStyle("btnPlatforms");
            // The section headers that follow share one pattern: blue underlined 8-point text on
            // the light background, a link cell type carrying the caption, and a border with the
            // right side open. Five of them (operating personnel, inspection, logistics, wells and
            // insurance) also leave the left side open.
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnPlatformCellType = new HyperLinkCellType();
            // The caption set here is the text that ExportToExcelWorkbook writes into a link cell
            // that has no value of its own.
            btnPlatformCellType.Text = "Platform costs";
            style.CellType = btnPlatformCellType;
            opexSheet.NamedStyles.Add(style);

            // Field Up Dn Button
            style = new NamedStyle("btnFieldCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnFieldCellType = new HyperLinkCellType();
            btnFieldCellType.Text = "Field / project costs";
            style.CellType = btnFieldCellType;
            opexSheet.NamedStyles.Add(style);

            // Tariffs Up Bottom Button
            style = new NamedStyle("btnTariffCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType tariffFieldCellType = new HyperLinkCellType();
            // Three tariff headers follow with the same look and border. Only their style names
            // and captions differ.
            tariffFieldCellType.Text = "Tariff costs";
            style.CellType = tariffFieldCellType;
            opexSheet.NamedStyles.Add(style);

            // Tariffs Up Bottom Button
            style = new NamedStyle("btnTariffPaidCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType tariffPaidFieldCellType = new HyperLinkCellType();
            tariffPaidFieldCellType.Text = "Tariffs paid";
            style.CellType = tariffPaidFieldCellType;
            opexSheet.NamedStyles.Add(style);

            // Tariffs Up Bottom Button
            style = new NamedStyle("btnTariffReceivedCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType tariffRecFieldCellType = new HyperLinkCellType();
            tariffRecFieldCellType.Text = "Tariffs received";
            style.CellType = tariffRecFieldCellType;
            opexSheet.NamedStyles.Add(style);

            // Operating cost personnel Up Dn Button
            style = new NamedStyle("btnOperatingCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            // The left flag is false here, so this header draws only its top and bottom lines.
            style.Border = new LineBorder(lineGray, 1, false, true, false, true);
            HyperLinkCellType btnOperatingCostHeaderType = new HyperLinkCellType();
            btnOperatingCostHeaderType.Text = "Operating personnel costs";
            style.CellType = btnOperatingCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Wellpad and Production facilities cost Up Dn Button
            style = new NamedStyle("btnOPWGPFCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnWGPFCostHeaderType = new HyperLinkCellType();
            btnWGPFCostHeaderType.Text = "Wellpad and production facilities";
            style.CellType = btnWGPFCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Terminal facilities cost Up Dn Button
            style = new NamedStyle("btnOPTFCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnTFCostHeaderType = new HyperLinkCellType();
            btnTFCostHeaderType.Text = "Terminal facilities";
            style.CellType = btnTFCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Pipeline cost Up Dn Button
            style = new NamedStyle("btnOPPLCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnPLCostHeaderType = new HyperLinkCellType();
            btnPLCostHeaderType.Text = "Pipelines";
            style.CellType = btnPLCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // User defined components cost Up Dn Button
            style = new NamedStyle("btnOPUDCCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnUDCCostHeaderType = new HyperLinkCellType();
            btnUDCCostHeaderType.Text = "User defined components";
            style.CellType = btnUDCCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // LNG Regas cost Up Dn Button
            style = new NamedStyle("btnOPLNGCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnLNGCostHeaderType = new HyperLinkCellType();
            btnLNGCostHeaderType.Text = "LNG Regas facilities";
            style.CellType = btnLNGCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Inspection and Maintenance cost Up Dn Button
            style = new NamedStyle("btnInspectionCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            // Like the operating personnel header, this one draws only its top and bottom edges.
            style.Border = new LineBorder(lineGray, 1, false, true, false, true);
            HyperLinkCellType btnInspectHeaderType = new HyperLinkCellType();
            btnInspectHeaderType.Text = "Inspection & maintenance costs";
            style.CellType = btnInspectHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Pipelines cost Up Dn Button
            style = new NamedStyle("btnPipelinesCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnPipelinesHeaderType = new HyperLinkCellType();
            btnPipelinesHeaderType.Text = "Pipelines costs";
            style.CellType = btnPipelinesHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Power Cable cost Up Dn Button
            style = new NamedStyle("btnPowerCablesCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnPowerCablesHeaderType = new HyperLinkCellType();
            btnPowerCablesHeaderType.Text = "Power cable costs";
            style.CellType = btnPowerCablesHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Subsea cost Up Dn Button
            style = new NamedStyle("btnSubseaCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnSubseaHeaderType = new HyperLinkCellType();
            btnSubseaHeaderType.Text = "Subsea costs";
            style.CellType = btnSubseaHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Wind farm cost Up Dn Button
            style = new NamedStyle("btnWindFarmsCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnWindFarmssHeaderType = new HyperLinkCellType();
            btnWindFarmssHeaderType.Text = "Wind farms costs";
            style.CellType = btnWindFarmssHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Other Infra cost Up Dn Button
            style = new NamedStyle("btnIMUDCCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnOIUDCCostHeaderType = new HyperLinkCellType();
            btnOIUDCCostHeaderType.Text = "User defined components costs";
            style.CellType = btnOIUDCCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Logistics cost Up Dn Button
            style = new NamedStyle("btnLogisticsCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            // A header with its left side open, matching the operating personnel and inspection
            // headers.
            style.Border = new LineBorder(lineGray, 1, false, true, false, true);
            HyperLinkCellType btnLogisticsCostHeaderType = new HyperLinkCellType();
            btnLogisticsCostHeaderType.Text = "Logistics & consumables costs";
            style.CellType = btnLogisticsCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Consumable cost Up Dn Button
            style = new NamedStyle("btnConsumablesCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnConsumablescostHeaderType = new HyperLinkCellType();
            btnConsumablescostHeaderType.Text = "Consumables costs";
            style.CellType = btnConsumablescostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Logistics & Vehicle cost Up Dn Button
            style = new NamedStyle("btnLogisticAndVehiclesCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnLogisticAndVehiclesHeaderType = new HyperLinkCellType();
            btnLogisticAndVehiclesHeaderType.Text = "Logistics & vehicle costs";
            style.CellType = btnLogisticAndVehiclesHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Wells cost Up Dn Button
            style = new NamedStyle("btnWellsCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, false, true, false, true);
            HyperLinkCellType btnWellsCostHeaderType = new HyperLinkCellType();
            btnWellsCostHeaderType.Text = "Well costs";
            style.CellType = btnWellsCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Insurance cost Up Dn Button
            style = new NamedStyle("btnInsuranceCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            // Insurance shares the open-left border of the well cost header above it.
            style.Border = new LineBorder(lineGray, 1, false, true, false, true);
            HyperLinkCellType btnInsuranceCostHeaderType = new HyperLinkCellType();
            btnInsuranceCostHeaderType.Text = "Insurance costs";
            style.CellType = btnInsuranceCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // CO2 tax cost Up Dn Button
            style = new NamedStyle("btnCO2Tax");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnCO2TaxHeaderType = new HyperLinkCellType();
            btnCO2TaxHeaderType.Text = "CO2 emission taxes";
            style.CellType = btnCO2TaxHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Lease cost Up Dn Button
            style = new NamedStyle("btnLeasesCost");
            style.ForeColor = blue;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Underline);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            HyperLinkCellType btnLeasesCostHeaderType = new HyperLinkCellType();
            btnLeasesCostHeaderType.Text = "Lease costs";
            style.CellType = btnLeasesCostHeaderType;
            opexSheet.NamedStyles.Add(style);

            // Editable text
            style = new NamedStyle("EdText");
            // Editable styles share dark-blue text on white inside a black one-pixel box. Styles
            // with Locked false, like this one, are the cells that stay open to input once
            // SetUpSheet protects the sheet.
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            style.CellType = textCellType;
            style.Locked = false;
            // Only this editable style sets right alignment; the other editable styles keep the
            // default.
            style.HorizontalAlignment = CellHorizontalAlignment.Right;
            opexSheet.NamedStyles.Add(style);

            // Editable integer
            style = new NamedStyle("EdNo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // EdNo and LcNo are given the same numCellType instance. They differ only in colours,
            // border and lock state.
            style.CellType = numCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable integer
            style = new NamedStyle("EdNo99999");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // Entries here are limited to 0 through 99999 by trancheCellType.
            style.CellType = trancheCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable general no format string
            style = new NamedStyle("EdNoGen");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // A general type rather than a number type, so entries are not limited by a range and
            // show up to four decimals.
            style.CellType = numCellTypeNoGrp;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable number with 1 d.p.
            style = new NamedStyle("EdNo1dp");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // One decimal place, from zero upward.
            style.CellType = speedCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable number with 2 d.p.
            style = new NamedStyle("EdNo2dp");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // Two decimals, from zero upward.
            style.CellType = num2dpCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable Operations interval number with 4 d.p.
            style = new NamedStyle("EdNo4dp");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // Four decimals over the 0 to 999999999999 range.
            style.CellType = num4dpCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable Operations interval tranche
            style = new NamedStyle("EdInterval");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // Only whole numbers from 1 to 99 are accepted here.
            style.CellType = intervalCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable number with 2 d.p. cannot be zero
            style = new NamedStyle("ESpeed2dp");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // Two decimals starting at 0.01, so zero cannot be entered.
            style.CellType = num2dpNonZeroCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);
            opexSheet.NamedStyles.Add(style);

            // Editable currency
            style = new NamedStyle("EdCur");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // Currency uses the signed range, so negative amounts are accepted.
            style.CellType = numFieldCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable bold text
            style = new NamedStyle("EdTextE");
            // Each "E" style repeats its plain twin in bold with the Lookup cell type. It is later
            // cloned into a "CE" comment style.
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // textCellTypeLookup supplies the lock picture for this bold text style.
            style.CellType = textCellTypeLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable header start column
            style = new NamedStyle("EdH1");
            // EdH1 opens an editable header row with an indent of 15 and a border whose right side
            // is open. Unlike H1 it stays unlocked.
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            style.Locked = false;
            style.TextIndent = 15;
            opexSheet.NamedStyles.Add(style);

            // Editable header start column bold
            style = new NamedStyle("EdH1E");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            // The bold start column uses the locked general type, so a number here shows in the
            // four-decimal format. Its name ends in "E", so it also gets a comment variant.
            style.CellType = numCellTypeNoGrpLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            style.Locked = false;
            style.TextIndent = 15;
            opexSheet.NamedStyles.Add(style);

            // Editable header
            style = new NamedStyle("EdH2");
            // EdH2 and EdH3 mirror H2 and H3 on the white edit background, and both are locked
            // despite the Ed prefix.
            style.ForeColor = editable;
            style.BackColor = editBack;
            style.Border = new LineBorder(lineGray, 1, false, true, false, true);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Editable header
            style = new NamedStyle("EdH3");
            style.ForeColor = editable;
            style.BackColor = editBack;
            style.Border = new LineBorder(lineGray, 1, false, true, true, true);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Editable header
            style = new NamedStyle("EdH4");
            // EdH4 sets no foreground colour and draws only the left side, as H4 does.
            style.BackColor = editBack;
            style.Border = new LineBorder(lineGray, 1, true, false, false, false);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Editable bold integer
            style = new NamedStyle("EdNoE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            // numCellTypeLookup came from CreateLockedNumberCellType, so it keeps numCellType's 0
            // to 999999999999 range.
            style.CellType = numCellTypeLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable bold integer
            style = new NamedStyle("EdNo99999E");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            // The bold twin of EdNo99999 keeps the 0 to 99999 limit through trancheCellTypeLookup.
            style.CellType = trancheCellTypeLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable general no format string bold
            style = new NamedStyle("EdNoGenE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // The same locked general type serves both EdH1E and this style.
            style.CellType = numCellTypeNoGrpLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable number with 1 d.p. bold
            style = new NamedStyle("EdNo1dpE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // The one-decimal twin comes from speedCellType.
            style.CellType = num1dpCellTypeLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable number with 2 d.p. bold
            style = new NamedStyle("EdNo2dpE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            style.CellType = num2dpTypeLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable number with 4 d.p. bold
            style = new NamedStyle("EdNo4dpE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            style.CellType = num4dpCellTypeLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);
            
            // Editable speed number with 2 d.p. bold
            style = new NamedStyle("ESpeed2dpE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // The 0.01 minimum carries over, so zero is still rejected in the bold variant.
            style.CellType = num2dpNonZeroCellTypeTypeLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);


            // Editable interval bold
            style = new NamedStyle("EdIntervalE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // The 1 to 99 range carries over from intervalCellType.
            style.CellType = intervalCellTypeLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Editable currency bold
            style = new NamedStyle("EdCurE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Border = new LineBorder(editable, 1);
            // The bold currency keeps the signed range of numFieldCellType.
            style.CellType = numFieldCellTypeLookup;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // Locked text
            style = new NamedStyle("Lctxt");
            // Locked text is black on the sheet background, inside a grey box.
            style.ForeColor = editable;
            style.BackColor = background;
            style.Border = new LineBorder(lineGray, 1);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Data for numbers grabbed from other cells style, if column has no width
            style = new NamedStyle("LHiddenNo");
            // Foreground equals background, so values placed in these cells stay in the sheet but
            // cannot be seen.
            style.ForeColor = background;
            style.BackColor = background;
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Item text
            style = new NamedStyle("itemT");
            // Item labels sit on the light background with a full grey box.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Border = new LineBorder(lineGray, 1);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Hyper Link header start column
            style = new NamedStyle("H1");
            // H1 opens a boxed header row with its left, top and bottom sides drawn. H2 continues
            // it with top and bottom only, H3 closes it by adding the right side, and H4 draws
            // just a left edge. ExportToExcelWorkbook reuses H1 and H2 for link cells.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);
            
            // Hyper Link header start column
            style = new NamedStyle("H1indent");
            // H1indent is H1 with the text indented by 15.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            style.Locked = true;
            style.TextIndent = 15;
            opexSheet.NamedStyles.Add(style);


            // Hyper Link header
            style = new NamedStyle("H2");
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Border = new LineBorder(lineGray, 1, false, true, false, true);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Hyper Link header
            style = new NamedStyle("H3");
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Border = new LineBorder(lineGray, 1, false, true, true, true);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Hyper Link header
            style = new NamedStyle("H4");
            // H4 sits on the sheet background rather than the light grey, and sets no foreground.
            style.BackColor = background;
            style.Border = new LineBorder(lineGray, 1, true, false, false, false);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Header column unit
            style = new NamedStyle("unit");
            // The unit column is drawn like item text: black on light grey in a full box.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Border = new LineBorder(lineGray, 1);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Locked bold text
            style = new NamedStyle("LcTxtBold");
            // 10-point bold text with no border. SetColumnWidths looks for this style name,
            // together with the text "Consumables" in the first data row, before widening two
            // columns.
            style.ForeColor = editable;
            style.BackColor = background;
            style.Font = new Font(fontFamilyName, _fontMedium, FontStyle.Bold);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Locked bold encased text
            style = new NamedStyle("LcTxtBoldBxd");
            // Boxed bold text is the only style using the 9-point size.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            style.Font = new Font(fontFamilyName, _fontBoldSmall, FontStyle.Bold);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);


            // Locked bold small encased text
            style = new NamedStyle("DirectCostText");
            // 8-point bold text with the same open-right border as the H1 header.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Border = new LineBorder(lineGray, 1, true, true, false, true);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);


            // Locked red bold text
            style = new NamedStyle("LcTxtBoldRed");
            // 12-point bold text in red, which turns black in black-and-white mode.
            style.ForeColor = lineRed;
            style.BackColor = background;
            style.Font = new Font(fontFamilyName, _fontLarge, FontStyle.Bold);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Locked red bold text
            style = new NamedStyle("LcTxtMedBoldRed");
            // A 10-point version of the red bold text.
            style.ForeColor = lineRed;
            style.BackColor = background;
            style.Font = new Font(fontFamilyName, _fontMedium, FontStyle.Bold);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);
            // Locked big integer
            style = new NamedStyle("LcNo");
            // LcNo shows the same whole-number type as EdNo, but locked and on the sheet
            // background.
            style.ForeColor = editable;
            style.BackColor = background;
            style.CellType = numCellType;
            style.Border = new LineBorder(lineGray, 1);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Locked number with 2 d.p.
            style = new NamedStyle("LcNo2dp");
            // Locked two-decimal numbers share num2dpCellType with EdNo2dp.
            style.ForeColor = editable;
            style.BackColor = background;
            style.CellType = num2dpCellType;
            style.Border = new LineBorder(lineGray, 1);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Locked currency
            style = new NamedStyle("LcCur");
            // Locked currency sits on the light background, unlike LcNo, which uses the sheet
            // background.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.CellType = numFieldCellType;
            style.Border = new LineBorder(lineGray, 1);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Locked red currency
            style = new NamedStyle("LcCurRed");
            // Red bold currency, otherwise drawn like LcCur.
            style.ForeColor = lineRed;
            style.BackColor = lightColor;
            style.CellType = numFieldCellType;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.Border = new LineBorder(lineGray, 1);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Locked light currency
            style = new NamedStyle("LcCurLt");
            // The only style on the userCommentBack colour.
            style.ForeColor = editable;
            style.BackColor = userCommentBack;
            style.CellType = numFieldCellType;
            style.Border = new LineBorder(lineGray, 1);
            style.Locked = true;
            opexSheet.NamedStyles.Add(style);

            // Averages row
            style = new NamedStyle("LtGray");
            // Averages rows are black on light grey with a full box.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Locked = true;
            style.Border = new LineBorder(lineGray, 1);
            opexSheet.NamedStyles.Add(style);

            // Year value header
            style = new NamedStyle("Years");
            // Year headers are the one locked style centred horizontally.
            style.ForeColor = editable;
            style.BackColor = lightColor;
            style.Locked = true;
            style.Border = new LineBorder(lineGray, 1);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            opexSheet.NamedStyles.Add(style);

            // OpexYes No Check Box
            style = new NamedStyle("EYesNoCheck");
            // Foreground equals the light background, so any caption is invisible and only the box
            // shows.
            style.ForeColor = lightColor;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = checkBoxCellType;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexYes No Check Box
            style = new NamedStyle("EYesNoCheckE");
            // The bold twin takes the check box type that carries the lock picture.
            style.ForeColor = lightColor;
            style.BackColor = lightColor;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = checkBoxCellTypeLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexYes No Check Box Combo
            style = new NamedStyle("EYesNoCombo");
            // Combo styles are centred dark-blue text on white in a grey box. Each pairs with an
            // "E" twin that uses the Lookup combo, and that twin in turn gets a comment clone.
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeYesNoCheck;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexYes No Check Box Combo
            style = new NamedStyle("EYesNoComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeYesNoCheckLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexELNGProductionGenPowerCombo
            style = new NamedStyle("EPowerGenCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionGenPower;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexELNGProductionGenPowerComboE
            style = new NamedStyle("EPowerGenComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionGenPowerLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexEWGProductionGenPowerCombo
            style = new NamedStyle("EWGPowerGenCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionWGGenPower;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexEWGProductionGenPowerComboE
            style = new NamedStyle("EWGPowerGenComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionWGGenPowerLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexEPFProductionGenPowerCombo
            style = new NamedStyle("EPFPowerGenCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionPFGenPower;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexEPFProductionGenPowerComboE
            style = new NamedStyle("EPFPowerGenComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionPFGenPowerLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexEPFProductionGenPowerComboRed
            style = new NamedStyle("EPFPowerGenComboRed");
            // This pair draws on the PFOtherLoadPower list and keeps the same dark-blue text as
            // the other combos.
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionPFGenRedPower;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // OpexEPFProductionGenPowerComboRedE
            style = new NamedStyle("EPFPowerGenComboRedE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionPFGenRedPowerLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ELNGPowerGenCombo
            style = new NamedStyle("ELNGPowerGenCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionLNGPower1;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ELNGPowerGenComboE
            style = new NamedStyle("ELNGPowerGenComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionLNGPower1Lookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ETFPowerGenCombo
            style = new NamedStyle("ETFPowerGenCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionTFPower;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ETFPowerGenComboE
            style = new NamedStyle("ETFPowerGenComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionTFPowerLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // EStationPowerGenCombo
            style = new NamedStyle("EStationPowerGenCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionStationPower;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // EStationPowerGenComboE
            style = new NamedStyle("EStationPowerGenComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionStationPowerLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // EStationCompressorPowerGenCombo
            style = new NamedStyle("EStationCompressorPowerGenCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionCompPower;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // EStationCompressorPowerGenComboE
            style = new NamedStyle("EStationCompressorPowerGenComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionCompPowerLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ETransportCombo
            style = new NamedStyle("ETransportCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionTransport;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ETransportComboE
            style = new NamedStyle("ETransportComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionTransportLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ELandCombo
            style = new NamedStyle("ELandCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionLandCosts;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ELandComboE
            style = new NamedStyle("ELandComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionLandCostsLookup;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ELeaseDepreciationCombo
            style = new NamedStyle("ELeaseDepreciationCombo");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Regular);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionLeaseDepreciation;
            style.Locked = false;
            opexSheet.NamedStyles.Add(style);

            // ELeaseDepreciationComboE
            style = new NamedStyle("ELeaseDepreciationComboE");
            style.ForeColor = darkBlue;
            style.BackColor = editBack;
            style.Font = new Font(fontFamilyName, _fontSmall, FontStyle.Bold);
            style.HorizontalAlignment = CellHorizontalAlignment.Center;
            style.Border = new LineBorder(lineGray, 1);
            style.CellType = cellTypeOpexProductionLeaseDepreciationLookup;
            style.Locked = false;
            // Every style must be in the collection before the next step, which clones only the
            // styles present at that point.
            opexSheet.NamedStyles.Add(style);

            // Create the user comment style for every existing locked style (those ending in 'E').
            CreateUserCommentStyles(opexSheet.NamedStyles);
        }

        /// <summary>
        /// Prepares a sheet for use in colour mode. It freezes six columns, hides headers and grid
        /// lines, shows the rows suited to the mode and then sets Protect. In Display mode, the tag
        /// on cell (0,0) names the first row and that row's column-1 tag names the last; both are
        /// cast to int. Without a tag at (0,0), rows are left as they are. Other modes show every
        /// row.
        /// </summary>
        public static void SetUpSheet(SheetView worksheet, ColumnWidthMode columnWidthMode)
        {
            // Add all of the defined Stadards styles to the worksheet
            SetSheetViewStyles(false, worksheet);

            // Setup the worksheet layout
            worksheet.FrozenColumnCount = 6;
            worksheet.ColumnHeaderVisible = false;
            worksheet.RowHeaderVisible = false;
            worksheet.VerticalGridLine = new GridLine(FarPoint.Win.Spread.GridLineType.None);
            worksheet.HorizontalGridLine = new GridLine(FarPoint.Win.Spread.GridLineType.None);
            // The final column is hidden. ExportToExcelWorkbook copies only visible columns, so
            // this column is left out of the export.
            worksheet.Columns[worksheet.ColumnCount - 1].Visible = false;

            if (columnWidthMode == ColumnWidthMode.Display)
            {
                // Hide all rows that are not in the alias range
                Cell firstPageCell = worksheet.Cells[0, 0];
                object firstRowTag = firstPageCell.Tag;
                if (firstRowTag != null)
                {
                    // For a stored range of rows 10 to 25, rows outside it are hidden and twelve
                    // rows freeze.
                    int topRow = (int)firstRowTag;
                    int btmRow = (int)worksheet.Cells[topRow, 1].Tag;
                    DisplayRows(worksheet, topRow, btmRow);
                }
            }
            else
            {
                // Showing every row from 0 clears the frozen rows and leaves the tag on cell (0,0)
                // unchanged.
                DisplayRows(worksheet, 0, worksheet.RowCount - 1);
            }

            // Protect worksheet
            worksheet.Protect = true;
        }

        /// <summary>
        /// Shows rows topRow to btmRow inclusive and hides the rest. The show step runs only when
        /// the range spans at least two rows. Rows above are hidden only when topRow is 1 or more,
        /// and rows below only when btmRow comes before the last row. With topRow 0, frozen rows
        /// are cleared and the method returns without writing the tag on cell (0,0). An export that
        /// shows every row therefore keeps the stored start.
        /// </summary>
        public static void DisplayRows(SheetView worksheet, int topRow, int btmRow)
        {
            if (topRow >= 1)
            {
                worksheet.Rows[0, topRow - 1].Visible = false;
            }
            if (topRow >= 0 && btmRow >= topRow + 1)
            {
                worksheet.Rows[topRow, btmRow].Visible = true;
            }
            if (btmRow < worksheet.RowCount - 1)
            {
                worksheet.Rows[btmRow + 1, worksheet.RowCount - 1].Visible = false;
            }
            if (topRow == 0)
            {
                worksheet.FrozenRowCount = 0;
                return;
            }
            // The hidden rows, the first shown row and the row after it stay frozen. For example,
            // topRow 10 and btmRow 25 on a 100-row sheet leave rows 0–9 hidden, rows 10–25 shown
            // and rows 26–99 hidden, with FrozenRowCount 12 and tag 10.
            worksheet.FrozenRowCount = topRow + 2;
            worksheet.Cells[0, 0].Tag = topRow;
        }

        // Set the column widths required for the export to work correctly 
        public static void SetColumnWidths(SheetView opexSheet, ColumnWidthMode columnWidthMode)
        {
            // Nothing is resized unless cell (0,0) carries the range-start tag. That tag is cast
            // to int, so it must be a boxed int.
            if (opexSheet.Cells[0, 0].Tag != null)
            {
                int firstRow = (int)opexSheet.Cells[0, 0].Tag;
                // First column is ently blank spacer
                opexSheet.Columns[0].Width = 30;
                // Column 0 is forced visible at width 30 in every mode.
                opexSheet.Columns[0].Visible = true;

                int width = 0;

                // Changing the column widths to export requires that the cells are visible
                // Save the current state of visibility and set all the cells to visible so that the widths can be set.
                bool currentRowVisible = opexSheet.Rows[0].Visible;
                opexSheet.Rows[0].Visible = true;

                // Work out the preferred width from the (invisible) header rows for all columns except column 0
                // The headers do not change as a result of user actions so are a reliable base for the column width
                // The value returned by GetPrefer­redCellSize takes a long time for the case where there is a full set of multiple selects.
                var preferredWidth = Math.Max(opexSheet.GetPreferredCellSize(0, opexSheet.FrozenColumnCount - 1).Width, 40);
                // The cell measured is row 0 of the last frozen column, and any measurement under
                // 40 counts as 40. For a preferred width of 60 in Display mode, the width becomes
                // (int)(66 + 5) = 71.
                width = GetAppropriateColumnWidth(preferredWidth, columnWidthMode);

                // Reset the visibility of row 0
                opexSheet.Rows[0].Visible = currentRowVisible;

                // Make all the columns above frozen columns (visible columns) the same width [ex. (Rate, Exchg, Escl)]
                opexSheet.Columns[opexSheet.FrozenColumnCount - 1, opexSheet.ColumnCount - 2].Width = width;
                // The range stops at ColumnCount - 2, so the final column keeps the hidden state
                // SetUpSheet gave it.
                opexSheet.Columns[opexSheet.FrozenColumnCount - 1, opexSheet.ColumnCount - 2].Visible = true;

                // Make the last frozen column at least 105 wide
                opexSheet.Columns[opexSheet.FrozenColumnCount - 1].Width = Math.Max(width, 105);

                string textValue;
                string styleName;
                // Columns 1 up to the last frozen column take their widths from the tags of the
                // row after the range start. A tag of 80 shows the column 80 wide, and -80 sets
                // width 80 but hides the column. A null or zero tag leaves the column as it is.
                // Because the last frozen column is included, its tag can override the 105 minimum
                // set above.
                for (int col = 1; col < opexSheet.FrozenColumnCount; col++)
                {
                    // get the widths from of the frozen column headers from the widths of the cells from the hidden data...
                    // only works the second row and downwards has all the cells filled out with data and proper tags which has already been created. 
                    if (opexSheet.Cells[firstRow + 1, col].Tag == null)
                    {
                        width = 0;
                    }
                    else
                    {
                        // The tag must be a boxed int; any other non-null object would fail this
                        // cast.
                        width = (int)opexSheet.Cells[firstRow + 1, col].Tag;
                    }
                    if (width > 0)
                    {
                        opexSheet.Columns[col].Width = width;
                        opexSheet.Columns[col].Visible = true;
                    }
                    else if (width < 0)
                    {
                        // There is no formula stored, so this is an input parameter usually [LNG Calculated Constant vs LNG User Defined Constants] USED FOR SOME OF THE LOOKUPS AS WELL

                        opexSheet.Columns[col].Width = -width;
                        opexSheet.Columns[col].Visible = false;
                    }

                }

                textValue = opexSheet.Cells[firstRow + 1, 0].Text;
                styleName = opexSheet.Cells[firstRow + 1, 0].StyleName;
                // width still holds the last value from the loop: the tag of the last frozen
                // column, or 0 when that tag was absent. This applies only when the first data row
                // reads "Consumables" in the LcTxtBold style.
                if (textValue == "Consumables" && styleName == "LcTxtBold")
                {
                    // With the six frozen columns that SetUpSheet sets, these are columns 3 and 6,
                    // each made at least 115 wide.
                    opexSheet.Columns[opexSheet.FrozenColumnCount - 3].Width = (float)Math.Max(width, 115);
                    opexSheet.Columns[opexSheet.FrozenColumnCount].Width = Math.Max(width, 115);
                }


            }
        }

        /// <summary>
        /// Copies sheets sheetStart to sheetEnd inclusive from the live workbook into a new
        /// FpSpread that is never shown, and returns it. For each sheet, it sets widths and shows
        /// every row. It then copies the visible rows and columns packed together from the data
        /// start, turns combo and check box values into text and maps styles. Finally it sets fixed
        /// widths for the first columns and restores the row range the sheet had before.
        /// </summary>
        public static FpSpread ExportToExcelWorkbook(FpSpread internalWorkbook, int sheetStart, int sheetEnd, ColumnWidthMode columnWidthMode)
        {
            FpSpread hiddenWorkbook = new FpSpread();
            // The live control stays hidden until the finally block shows it again.
            internalWorkbook.Visible = false;

            // Save the current worksheet layout and ensure that the data is properly formatted to transfer into Excel
            int activeSheetInex = internalWorkbook.ActiveSheetIndex;
            try
            {
                // Each sheet is made active in turn, because the calls below work through
                // ActiveSheet. The previous active index is put back in the finally block.
                for (int sheetCount = sheetStart; sheetCount <= sheetEnd; sheetCount++)
                {
                    internalWorkbook.ActiveSheetIndex = sheetCount;
                    SheetView opexSheet = internalWorkbook.ActiveSheet;

                    // Ensure that the columns are the correct widths for time that the export is lauchned
                    SetColumnWidths(opexSheet, columnWidthMode);

                    // These defaults cover the whole sheet, with data from row 0. They are used
                    // when cell (0,0) has no tag.
                    int origLimRow1 = 0;
                    int origLimRow2 = opexSheet.RowCount - 1;
                    int dataStartsAt = 0;
                    if (opexSheet.Cells[0, 0].Tag != null)
                    {
                        // These are the same tags SetUpSheet reads: the range start at (0,0), and
                        // the range end on that row's column-1 cell.
                        origLimRow1 = (int)opexSheet.Cells[0, 0].Tag;
                        if (opexSheet.Cells[origLimRow1, 1].Tag != null)
                        {
                            origLimRow2 = (int)opexSheet.Cells[origLimRow1, 1].Tag;
                        }
                        if (opexSheet.Cells[2, 0].Tag != null)
                        {
                            // Copying starts on the row after the one named by cell (2,0)'s tag.
                            // For a tag of 4, row 5 is the first row copied.
                            dataStartsAt = (int)opexSheet.Cells[2, 0].Tag + 1;
                        }
                    }

                    // Show all the columns in the alias range (so exported worksheet has all the visable data in one sheet)
                    DisplayRows(internalWorkbook.ActiveSheet, 0, internalWorkbook.ActiveSheet.RowCount - 1);

                    // Start the reporting
                    SheetView lockedSheet = new SheetView();
                    // Add returns the index of the new sheet, and the sheet is read back through
                    // that index before any settings are applied.
                    int sheetIndex = hiddenWorkbook.Sheets.Add(lockedSheet);
                    lockedSheet = hiddenWorkbook.Sheets[sheetIndex];
                    // Setup the worksheet layout
                    lockedSheet.ColumnHeaderVisible = false;
                    lockedSheet.RowHeaderVisible = false;
                    lockedSheet.VerticalGridLine = new GridLine(FarPoint.Win.Spread.GridLineType.None);
                    lockedSheet.HorizontalGridLine = new GridLine(FarPoint.Win.Spread.GridLineType.None);

                    // Ensure that all standard print seeting match Oil & Gas Valuation requirements
                    lockedSheet.PrintInfo.ShowColumnHeader = PrintHeader.Always;
                    lockedSheet.PrintInfo.ShowRowHeader = PrintHeader.Always;
                    lockedSheet.PrintInfo.ShowGrid = false;
                    lockedSheet.PrintInfo.Orientation = PrintOrientation.Landscape;
                    // These print settings apply to the copy only; the live sheet's print settings
                    // are not changed.
                    lockedSheet.PrintInfo.UseSmartPrint = true;
                    lockedSheet.SetActiveCell(0, 0);

                    // The destination workbook's styles are cleared and refilled for each sheet,
                    // so after the loop it holds the styles of the last sheet exported. The
                    // dictionary maps each style name to its index in the source collection for
                    // the lookups below.
                    int namedStylesCount = opexSheet.NamedStyles.Count;
                    Dictionary<string, int> namedStyles = new Dictionary<string, int>(namedStylesCount);
                    hiddenWorkbook.NamedStyles.Clear();
                    for (int index = 0; index < namedStylesCount; index++)
                    {
                        hiddenWorkbook.NamedStyles.Add(opexSheet.NamedStyles[index]);
                        namedStyles.Add(opexSheet.NamedStyles[index].Name, index);
                    }

                    // Copy the contents to the new sheet
                    lockedSheet.DefaultStyle = opexSheet.DefaultStyle;
                    lockedSheet.SheetName = opexSheet.SheetName;
                    // The copy is given the full row and column counts even though hidden rows and
                    // columns are skipped. Its trailing rows and columns therefore stay empty.
                    lockedSheet.RowCount = opexSheet.RowCount;
                    lockedSheet.ColumnCount = opexSheet.ColumnCount;
                    int dstRowCount = 0;
                    int dstColCount = 0;
                    // The scan runs from dataStartsAt to RowCount - 2. Only rows that are visible
                    // and taller than zero are copied, and they fill the destination from row 0
                    // without gaps.
                    for (int iRow = dataStartsAt; iRow < opexSheet.RowCount - 1; iRow++)
                    {
                        if (opexSheet.Rows[iRow].Visible && (opexSheet.Rows[iRow].Height > 0))
                        {
                            lockedSheet.Rows[dstRowCount].Height = opexSheet.Rows[iRow].Height;
                            // The destination column counter restarts for each copied row.
                            dstColCount = 0;
                            for (int iCol = 0; iCol < opexSheet.ColumnCount; iCol++)
                            {
                                if (opexSheet.Columns[iCol].Visible)
                                {
                                    Cell srcCell = opexSheet.Cells[iRow, iCol];
                                    Cell dstCell = lockedSheet.Cells[dstRowCount, dstColCount];
                                    if (srcCell.Value != null)
                                    {
                                        ComboBoxCellType cellType = srcCell.CellType as ComboBoxCellType;
                                        if (cellType != null)
                                        {
                                            // Convert the value that's selected in the combo box into the parent string
                                            // test if Value translates into an integer because sometimes it's the actual string on loading the view
                                            int value;
                                            // A stored index such as 2 becomes the list's third
                                            // item. An index at or past the list length leaves the
                                            // destination empty, and a value that is not an
                                            // integer is copied as it is.
                                            if (int.TryParse(srcCell.Value.ToString(), out value))
                                            {
                                                if (value < cellType.Items.Length)
                                                {
                                                    dstCell.Value = cellType.Items[value];
                                                }
                                            }
                                            else
                                            {
                                                // Value is the actual string, just save to parent string;  
                                                dstCell.Value = srcCell.Value;
                                            }
                                        }
                                        else
                                            if (srcCell.CellType is CheckBoxCellType)
                                            {
                                                // Check boxes come across as "Yes" or "No" based on
                                                // their displayed text. Any other text leaves the
                                                // cell empty.
                                                if (srcCell.Text == "True")
                                                {
                                                    dstCell.Value = "Yes";
                                                }
                                                else
                                                    if (srcCell.Text == "False")
                                                    {
                                                        dstCell.Value = "No";
                                                    }
                                            }
                                            else
                                            {
                                                // Values of every other cell type are copied
                                                // unchanged.
                                                dstCell.Value = srcCell.Value;
                                            }
                                    }
                                    // Style handling runs even when the source has no value, so
                                    // empty cells still get their borders and colours.
                                    if (srcCell.StyleName != null)
                                    {
                                        string styleName = srcCell.StyleName;
                                        if (styleName.Length > 0)
                                        {
                                            NamedStyle namedStyle;
                                            try
                                            {
                                                // A name missing from the dictionary throws, and the
                                                // catch below then gives the cell a fresh style
                                                // named "notfound" with default settings.
                                                int styleIndex = namedStyles[styleName];
                                                namedStyle = opexSheet.NamedStyles[styleIndex];
                                            }
                                            catch
                                            {
                                                namedStyle = new NamedStyle("notfound");
                                            }
                                            if (srcCell.CellType is HyperLinkCellType)
                                            {
                                                // A link without a value of its own shows its cell
                                                // type's label, which the plain cell keeps as its text.
                                                if (srcCell.Value == null)
                                                {
                                                    dstCell.Value = ((HyperLinkCellType)srcCell.CellType).Text;
                                                }
                                                // The index tested belongs to the destination cell.
                                                // It can differ from the source column once hidden
                                                // columns have been skipped.
                                                if (dstCell.Column.Index == 1)
                                                {
                                                    dstCell.StyleName = "H1";
                                                }
                                                else
                                                {
                                                    dstCell.StyleName = "H2";
                                                }
                                            }
                                            else
                                                if (srcCell.CellType is ComboBoxCellType)
                                                {
                                                    // We need this mapping because the Worksheet that it's being exported to doesn't know about the combo box information.
                                                    dstCell.ForeColor = namedStyle.ForeColor;
                                                    // Each look setting is copied from the source style
                                                    // one by one, so the cell looks the same without
                                                    // carrying the combo cell type.
                                                    dstCell.BackColor = namedStyle.BackColor;
                                                    dstCell.Font = namedStyle.Font;
                                                    dstCell.HorizontalAlignment = namedStyle.HorizontalAlignment;
                                                    dstCell.Border = namedStyle.Border;
                                                    dstCell.Locked = namedStyle.Locked;
                                                }
                                                else
                                                    if (srcCell.CellType is CheckBoxCellType)
                                                    {
                                                        // We need this mapping because the Worksheet that it's being exported to doesn't know about the check box information.
                                                        dstCell.ForeColor = Color.Black;
                                                        // With the foreground forced to black, the Yes/No
                                                        // text shows. The check box styles set their
                                                        // foreground to the background colour, which would
                                                        // otherwise hide it.
                                                        dstCell.BackColor = namedStyle.BackColor;
                                                        dstCell.Font = namedStyle.Font;
                                                        dstCell.HorizontalAlignment = namedStyle.HorizontalAlignment;
                                                        dstCell.Border = namedStyle.Border;
                                                        dstCell.Locked = namedStyle.Locked;
                                                    }
                                                    else
                                                    {
                                                        // Other cells keep their style name, which resolves
                                                        // against the styles copied into the destination
                                                        // workbook above.
                                                        dstCell.StyleName = srcCell.StyleName;
                                                    }
                                        }
                                    }

                                    // The destination column advances only for visible source
                                    // columns, which is what packs the columns together.
                                    dstColCount++;
                                    // Notes are copied for every visible cell, whether or not it
                                    // has a value.
                                    dstCell.Note = srcCell.Note;
                                }
                            }
                            dstRowCount++;
                        }
                    }
                    // Fix the widths of the columns   
                    int[] colWidth = new int[] { 20, 70, 125, 75 }; // fix the width of the export worksheet so that the column titles are easier to read. 
                    // Fixed widths are chosen by source column index: visible source columns 0 to
                    // 3 get 20, 70, 125 and 75, and later columns keep their source width. If
                    // source column 0 were hidden, source column 1 would still get 70 but land in
                    // destination column 0.
                    dstColCount = 0;
                    for (int iCol = 0; iCol < opexSheet.ColumnCount; iCol++)
                    {
                        if (opexSheet.Columns[iCol].Visible)
                        {
                            if (iCol < colWidth.Length)
                            {
                                lockedSheet.Columns[dstColCount].Width = colWidth[iCol];
                            }
                            else
                            {
                                lockedSheet.Columns[dstColCount].Width = opexSheet.Columns[iCol].Width;
                            }
                            dstColCount++;
                        }
                    }
                    // Reset the visibility that was explicitly set to visible
                    // previously we showed ALL rows in a same alias to bring to it together
                    DisplayRows(internalWorkbook.ActiveSheet, origLimRow1, origLimRow2);
                }
            }
            finally
            {
                // Reset the active sheet for the internal spread control
                internalWorkbook.ActiveSheetIndex = activeSheetInex;
                // The active sheet and visibility come back whether or not the export finished
                // without an exception.
                internalWorkbook.Visible = true;
            }
            // The returned control was created here and has never been placed on a form.
            return hiddenWorkbook;
        }

        /// <summary>
        /// Copies each number cell's decimal places into the model value it represents. Rows run
        /// from the row named by cell (2,0)'s tag up to, but not including, the row named by cell
        /// (16,0)'s tag, over column 1 onward. Unlike the export, the row named by the start tag is
        /// itself included. If either tag is not an int, nothing happens.
        /// </summary>
        public static void AddCellTypesToStructure(SheetView opexSheet)
        {
            if ((opexSheet.Cells[2, 0].Tag is int) && (opexSheet.Cells[16, 0].Tag is int))
            {
                int dataStartsAt = (int)opexSheet.Cells[2, 0].Tag;
                int dataEndsAt = (int)opexSheet.Cells[16, 0].Tag;
                for (int row = dataStartsAt; row < dataEndsAt; row++)
                {
                    for (int col = 1; col < opexSheet.ColumnCount; col++)
                    {
                        Cell cell = opexSheet.Cells[row, col];
                        // Only cells whose tag is an OpexNode are considered; other tags,
                        // including the int layout tags, are skipped.
                        OpexNode node = cell.Tag as OpexNode;
                        if (node != null)
                        {
                            OpexItemValue nodeValue = node.Value as OpexItemValue;
                            if (nodeValue != null)
                            {
                                // Cells whose value is an OpexItemValue but whose cell type is not
                                // a number type leave that value unchanged.
                                NumberCellType cellType = cell.CellType as NumberCellType;
                                if (cellType != null)
                                {
                                    int decimalPlaces = cellType.DecimalPlaces;
                                    // For example, a cell with a two-decimal number type sets
                                    // NumberDecimalPlaces to 2, and a whole-number type sets it to
                                    // 0.
                                    nodeValue.NumberDecimalPlaces = decimalPlaces;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
