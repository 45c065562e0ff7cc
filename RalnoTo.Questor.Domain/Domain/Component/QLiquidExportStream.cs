namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A liquid a component hands on to the next; the default stream carries nothing.
	/// </summary>
	public struct QLiquidExportStream
	{
		public QLiquidExportStream(double flow_m3pd)
		{
			Flow_m3pd = flow_m3pd;
		}

		/// <summary>
		/// Cubic metres per day.
		/// </summary>
		public double Flow_m3pd { get; }
	}
}
