namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The items of the offshore pipeline installation: vessel day rates and lift quotes (cost
	/// database), lay factors and depth limits (technical databases) and the shore-approach and
	/// support-vessel durations.
	/// </summary>
	public partial struct DataItem
	{
		#region shore approach and support vessels (technical database, days)
		public static readonly DataItem PLLtm_ShoreApproachBarge = (DataItem)27101001;
		public static readonly DataItem PLLtm_ShoreApproach_HydraulicDredging = (DataItem)27101002;
		public static readonly DataItem PLLtm_ShoreApproach_CSVMobilization = (DataItem)27101003;
		public static readonly DataItem PLLtm_ShoreApproach_CSVHTMobilization = (DataItem)27101004;
		public static readonly DataItem PLLtm_ShoreApproach_DSVMobilization = (DataItem)27101005;
		public static readonly DataItem PLLtm_ShoreApproach_DSVHTMobilization = (DataItem)27101006;

		/// <summary>
		/// Days to make one pipeline tie-in.
		/// </summary>
		public static readonly DataItem PLLtm_PipelineTieIn = (DataItem)27102001;

		/// <summary>
		/// Days to install one pipeline end termination (PLET).
		/// </summary>
		public static readonly DataItem PLLtm_PletInstallation = (DataItem)27102002;

		public static readonly DataItem PLLtm_TestingCommissioning = (DataItem)27102003;

		/// <summary>
		/// The speed of a support vessel between the supply base and the line.
		/// </summary>
		public static readonly DataItem PLLtm_SupportVesselTransitSpeed = (DataItem)27102004;

		/// <summary>
		/// The shore-approach duration tables, by landfall; their columns are the
		/// tblShoreApproach...VesselDuration enums.
		/// </summary>
		public static readonly DataItem PLLtm_ShoreApproachBeach = (DataItem)27103000;
		public static readonly DataItem PLLtm_ShoreApproachCliff = (DataItem)27104000;
		public static readonly DataItem PLLtm_ShoreApproachFjord = (DataItem)27105000;
		#endregion

		/// <summary>
		/// Quote tables of the cost database.
		/// </summary>
		public enum DataItemCG
		{
			CostLiftVesselQuotes = 18301000,
			CostLiftBargeQuotes = 18302000
		}

		/// <summary>
		/// Cost database: vessel day rates (USD/day) and the columns of the lift quote tables.
		/// </summary>
		public static class DataItemQC
		{
			public static readonly DataItem COST18_FLEX_2 = (DataItem)18101002;
			public static readonly DataItem COST18_REEL_2 = (DataItem)18102002;
			public static readonly DataItem COST18_S_2 = (DataItem)18103002;
			public static readonly DataItem COST18_S_DP_2 = (DataItem)18104002;
			public static readonly DataItem COST18_J_2 = (DataItem)18105002;
			public static readonly DataItem COST18_SOLITAIRE_2 = (DataItem)18106002;

			public static readonly DataItem COST18_FLEX_LPLTRENCH = (DataItem)18101003;
			public static readonly DataItem COST18_REEL_LPLTRENCH = (DataItem)18102003;
			public static readonly DataItem COST18_S_LPLTRENCH = (DataItem)18103003;
			public static readonly DataItem COST18_S_DP_LPLTRENCH = (DataItem)18104003;
			public static readonly DataItem COST18_J_LPLTRENCH = (DataItem)18105003;
			public static readonly DataItem COST18_SOLITAIRE_LPLTRENCH = (DataItem)18106003;

			public static readonly DataItem COST18_OPSSUPPORT_SEA_TRIAL = (DataItem)18201001;
			public static readonly DataItem COST18_OPSSUPPORT_TOW_OUT = (DataItem)18202001;
			public static readonly DataItem COST18_OPSSUPPORT_MSV = (DataItem)18203001;
			public static readonly DataItem COST18_OPSSUPPORT_LARGE_AHTS = (DataItem)18204001;

			public const int COST_LIFT_SSCV_MASS = 18301001;
			public const int COST_LIFT_SSCV_DAY_RATE = 18301002;
			public const int COST_LIFT_BARGE_MASS = 18302001;
			public const int COST_LIFT_BARGE_DAY_RATE = 18302002;
		}

		/// <summary>
		/// Technical databases: lay-rate factors and the wall-thickness chart.
		/// </summary>
		public static class DataItemCP
		{
			public static readonly DataItem P_MAT_UFJC_FACTOR_X60 = (DataItem)22101001;
			public static readonly DataItem P_MAT_UFJC_FACTOR_X65 = (DataItem)22101002;
			public static readonly DataItem P_MAT_UFJC_FACTOR_X70 = (DataItem)22101003;
			public static readonly DataItem P_MAT_UFJC_FACTOR_Q_SML_450 = (DataItem)22101004;
			public static readonly DataItem P_MAT_UFJC_FACTOR_Q_SML_360 = (DataItem)22101005;
			public static readonly DataItem P_MAT_UFJC_FACTOR_SMLS_415 = (DataItem)22101006;
			public static readonly DataItem P_MAT_UFJC_FACTOR_SMLS_360 = (DataItem)22101007;
			public static readonly DataItem P_LAY_CONVERSION = (DataItem)22102001;
			public static readonly DataItem P_LAY_WALL_CHART = (DataItem)22103000;
			public static readonly DataItem P_LAY_WALL_CHART_WALL_INCH = (DataItem)22103001;
			public static readonly DataItem P_LAY_WALL_CHART_FACTOR = (DataItem)22103002;
		}

		/// <summary>
		/// Technical database: subsea limits.
		/// </summary>
		public static class DataItemCS
		{
			public static readonly DataItem S_MAX_WATER_DEPTH_FOR_DIVER = (DataItem)23101001;
		}

		/// <summary>
		/// Technical database: the deepest water each lay vessel works in.
		/// </summary>
		public static class DataItemEN
		{
			public static readonly DataItem COST_LAY_REEL_HIGH_WATER = (DataItem)24101001;
			public static readonly DataItem COST_LAY_J_HIGH_WATER = (DataItem)24101002;
			public static readonly DataItem COST_LAY_S_HIGH_WATER = (DataItem)24101003;
			public static readonly DataItem COST_LAY_S_DP_HIGH_WATER = (DataItem)24101004;
		}
	}
}
