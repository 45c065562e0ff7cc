namespace RalnoTo.Questor.Domain.Component.SulphurHandling
{
	/// <summary>
	/// The plant that solidifies and exports the sulphur a sulphur remover recovers.
	/// </summary>
	public class SulphurPlant
	{
		public SulphurPlant(double quantity_teday)
		{
			Quantity_teday = quantity_teday;
		}

		/// <summary>
		/// Sulphur handled, tonnes per day.
		/// </summary>
		public double Quantity_teday { get; }
	}
}
