using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Presentation.CustomControl
{
    // Represents the value that is displayed in the root component display grid.
    internal class qceDisplay
    {
        /// <summary>
        /// Fixed at construction; the display object never points to another root value.
        /// </summary>
        public QCostValue RootCostValue { get; }

        public qceDisplay(QCostValue rootCostValue)
        {
            RootCostValue = rootCostValue;
        }
    }

    /// <summary>
    /// A handler sets Cancel to true to ask that the cost sheet apply be stopped.
    /// </summary>
    internal class CostSheetPreApplyEventArgs : System.EventArgs {
        public bool Cancel { get; set; }
    }
}
