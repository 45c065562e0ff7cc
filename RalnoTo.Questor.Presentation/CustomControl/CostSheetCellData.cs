using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Presentation.CustomControl
{
    /// <summary>
    /// This helper class attaches extra data to the Tag property of each cell in QValueCostSheet
    /// </summary>
    internal class CostSheetCellData
    {
        /// <summary>
        /// Return a shallow copy of the CostSheetCellData object
        /// </summary>
        /// <param name="original">The object to copy</param>
        public CostSheetCellData(CostSheetCellData original) {

            // The comment is cloned so the copy can be edited without changing the original's; a
            // null original or comment gives a null UserComment.
            this.UserComment = (UserComment)original?.UserComment?.Clone();
        }

        /// <summary>
        /// Return a shallow copy of the CostSheetCellData object with the given UserComment.
        /// </summary>
        /// <param name="original">The object to copy.</param>
        /// <param name="newUserComment">The new UserComment to assign to the target object.</param>
        public CostSheetCellData(CostSheetCellData original, UserComment newUserComment) : this(original) {

            // The chained constructor clones first, then this replaces the clone with the given
            // comment, which is stored without copying.
            this.UserComment = newUserComment;
        }

        /// <summary>
        /// Cell user comment.
        /// </summary>
        public UserComment UserComment { get; private set; }
    }
}
