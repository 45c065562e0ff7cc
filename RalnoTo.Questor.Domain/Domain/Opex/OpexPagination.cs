/*
 * Moves a row cursor through a layout of systems, sub-systems and items, and tags a row with 1 in
 * column 2 to mark a page break when a page fills. Callers advance the cursor with SystemNext,
 * SubSystemNext or ItemNext. The first two record the row where the latest system or sub-system
 * began, so a break can move back to that header instead of separating it from its items.
 */
using FarPoint.Win.Spread;


namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Pagination
    /// </summary>
    internal class OpexPagination
    {
        private readonly SheetView _sht;
        private readonly int _rowsPerPage;
        private int _currentPageStartIndex;
        private int _lastSystemIndex;
        private int _lastSubSystemIndex;
        private int _currentRow;

        public OpexPagination(SheetView sht, int rowsPerPage, int firstDataRow)
        {
            _sht = sht;
            _rowsPerPage = rowsPerPage;
            _currentRow = firstDataRow;
            _currentPageStartIndex = _currentRow;
        }

        public void SystemNext()
        {
            _currentRow++;
            PageBreak();
            // Records the row that was current before the increment as the system's header, and
            // resets the sub-system marker to that same row.
            _lastSystemIndex = _currentRow - 1;
            _lastSubSystemIndex = _lastSystemIndex;
        }

        public void SubSystemNext()
        {
            _currentRow++;
            PageBreak();
            _lastSubSystemIndex = _currentRow - 1;
        }

        public void ItemNext()
        {
            _currentRow++;
            PageBreak();
        }

        public int CurrentRow { get { return _currentRow; } }

        private void PageBreak()
        {
            // For example, with rowsPerPage 10 starting at row 0, a system at 3 and its sub-system
            // at 4, reaching row 11 moves the page start to 3. If the page already starts at that
            // header, the break falls on the current row instead, so a page never restarts at the
            // same row.
            if (_currentRow > _currentPageStartIndex + _rowsPerPage)
            {
                if ((_lastSubSystemIndex - _lastSystemIndex) == 1)
                {
                    if (_currentPageStartIndex == _lastSystemIndex)
                    {
                        _currentPageStartIndex = _currentRow;
                    }
                    else
                    {
                        _currentPageStartIndex = _lastSystemIndex;
                    }
                }
                else
                {
                    if (_currentPageStartIndex == _lastSubSystemIndex)
                    {
                        _currentPageStartIndex = _currentRow;
                    }
                    else
                    {
                        _currentPageStartIndex = _lastSubSystemIndex;
                    }
                }

                _sht.Cells[_currentPageStartIndex, 2].Tag = 1; //Page Break
            }
        }
    }
}
