namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Simple value type encapsulating a Row, Column 
    /// </summary>
    public struct OpexSheetLocation
    {
        /// <summary>
        /// Sheet row
        /// </summary>
        public int Row { get; private set; }

        /// <summary>
        /// Sheet column
        /// </summary>
        public int Column { get; private set; }

        /// <summary>
        /// Constructs an immutable <see cref="OpexSheetLocation"/>.
        /// </summary>
        /// <param name="row">Sheet row</param>
        /// <param name="column">Sheet column</param>
        public OpexSheetLocation(int row, int column)
            : this()
        {
            // Row and column have private setters, so after construction a location cannot be
            // changed by outside code.
            this.Row = row;
            this.Column = column;
        }

        /// <summary>
        /// Converts the <see cref="OpexSheetLocation"/> to a string in R{row}C{column} format
        /// </summary>
        /// <returns>Location string in R{row}C{column} format</returns>
        public override string ToString()
        {
            // Row 5 and column 2 give "R5C2"; the numbers are written exactly as stored, with no
            // offset applied.
            return string.Format("R{0}C{1}", this.Row, this.Column);
        }
    }
}
