namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The id of one item of a reference database.
	/// </summary>
	public partial struct DataItem
	{
		/// <summary>
		/// The value of steel scrap per tonne.
		/// </summary>
		public static readonly DataItem CostSteelScrap = (DataItem)6907601;

		private readonly int _id;

		private DataItem(int id)
		{
			_id = id;
		}

		public int ID
		{
			get { return _id; }
		}

		public static explicit operator DataItem(int id)
		{
			return new DataItem(id);
		}
	}
}
