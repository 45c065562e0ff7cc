namespace RalnoTo.Questor.Presentation.CustomControl
{
	/// <summary>
	/// An input sheet that wants to know when the cost sheet it is shown with closes.
	/// </summary>
	public interface ISubCostSheetNotifications
	{
		/// <summary>
		/// The cost sheet closed, its edits kept or cancelled.
		/// </summary>
		void CostSheetClosed();
	}
}
