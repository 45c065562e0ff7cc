namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A gas a component hands on to the next; the default stream carries nothing.
	/// </summary>
	public struct QGasExportStream
	{
		public QGasExportStream(double flow_MMscfd)
		{
			Flow_MMscfd = flow_MMscfd;
		}

		/// <summary>
		/// Million standard cubic feet per day.
		/// </summary>
		public double Flow_MMscfd { get; }
	}
}
