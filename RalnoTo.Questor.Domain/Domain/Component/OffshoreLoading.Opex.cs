namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of an offshore loading unit: the crew that mans it, held as data.
	/// </summary>
	public partial class OffshoreLoading
	{
		public int NumberOfPersonnel { get; set; }

		public int OpexNumberOfPersonnel()
		{
			return NumberOfPersonnel;
		}
	}
}
