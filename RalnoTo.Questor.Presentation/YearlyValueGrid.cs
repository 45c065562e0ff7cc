using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using RalnoTo.Questor.Domain;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Shows a table of yearly values, a row for each quantity with its total and a column for
    /// each year. A value the user types is locked in the table and shown in bold blue; a value
    /// cleared goes back to the calculated one.
    /// </summary>
    public class YearlyValueGrid : DataGridView
    {
        private const int _cFIRST_YEAR_COLUMN = 2;
        private readonly YearlyValueTable _table;
        private readonly Font _lockedFont;

        public YearlyValueGrid(YearlyValueTable table)
        {
            _table = table;
            _lockedFont = new Font(Font, FontStyle.Bold);
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            Dock = DockStyle.Fill;
            Columns.Add("colItem", "Item");
            Columns.Add("colTotal", "Total");
            Columns[0].ReadOnly = true;
            Columns[0].Width = 220;
            Columns[1].ReadOnly = true;
            for (int year = 1; year <= table.Years; year++)
            {
                Columns.Add("colYear" + year, "Year " + year);
                Columns[Columns.Count - 1].Width = 70;
            }
            foreach (string row in table.Rows)
            {
                Rows.Add(row);
            }
            CellEndEdit += new DataGridViewCellEventHandler(YearlyValueGrid_CellEndEdit);
            ShowValues();
        }

        /// <summary>
        /// Locks the number typed in a year's cell; an empty cell unlocks the year, and text that is
        /// not a number is left as the value was.
        /// </summary>
        private void YearlyValueGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string row = _table.Rows[e.RowIndex];
            int year = e.ColumnIndex - _cFIRST_YEAR_COLUMN + 1;
            string text = Convert.ToString(this[e.ColumnIndex, e.RowIndex].Value, CultureInfo.CurrentCulture);
            double value;
            if (string.IsNullOrWhiteSpace(text))
            {
                _table.Unlock(row, year);
            }
            else if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value))
            {
                _table.SetValue(row, year, value);
            }
            ShowValues();
        }

        private void ShowValues()
        {
            for (int rowIndex = 0; rowIndex < _table.Rows.Count; rowIndex++)
            {
                string row = _table.Rows[rowIndex];
                this[1, rowIndex].Value = _table.Total(row).ToString("#,##0.###", CultureInfo.CurrentCulture);
                for (int year = 1; year <= _table.Years; year++)
                {
                    DataGridViewCell cell = this[_cFIRST_YEAR_COLUMN + year - 1, rowIndex];
                    cell.Value = _table[row, year].ToString("#,##0.###", CultureInfo.CurrentCulture);
                    bool locked = _table.IsLocked(row, year);
                    cell.Style.ForeColor = locked ? Color.Blue : Color.Empty;
                    cell.Style.Font = locked ? _lockedFont : null;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _lockedFont.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
