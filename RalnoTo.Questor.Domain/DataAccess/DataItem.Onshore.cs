namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The items of the onshore pipeline: scrap values (onshore cost database), climate and
	/// construction rates (onshore technical database) and the links of its schedule activities
	/// (global technical database).
	/// </summary>
	public partial struct DataItem
	{
		/// <summary>
		/// Carbon steel is the steel the steel scrap value is for.
		/// </summary>
		public static readonly DataItem ScrapValueCarbonSteel = CostSteelScrap;
		public static readonly DataItem ScrapValueStainlessSteel = (DataItem)6907602;
		public static readonly DataItem ScrapValueTitanium = (DataItem)6907603;

		/// <summary>
		/// The coldest air temperature at the site.
		/// </summary>
		public static readonly DataItem MinAmbientAirTemperature = (DataItem)26102001;

		/// <summary>
		/// Kilometres of pipeline one construction spread lays a day.
		/// </summary>
		public static readonly DataItem PipelineOnshoreLayRate = (DataItem)26103001;

		/// <summary>
		/// Days to build a pipeline station.
		/// </summary>
		public static readonly DataItem PipelineOnshoreStationConstruction = (DataItem)26103002;

		/// <summary>
		/// Table of schedule activities (column 503000), the activity each follows (503010) and
		/// whether it follows its finish (503020, true) or its start (false).
		/// </summary>
		public static readonly DataItem ScheduleActivityLinks = (DataItem)503;
	}
}
