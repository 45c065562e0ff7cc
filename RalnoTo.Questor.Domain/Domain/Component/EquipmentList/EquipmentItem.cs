namespace RalnoTo.Questor.Domain.Component.EquipmentList
{
	/// <summary>
	/// One line of a component's equipment list: what the equipment is, how many there are and
	/// their weight in tonnes (0 where it is not known apart).
	/// </summary>
	public class EquipmentItem
	{
		public EquipmentItem(string name, int count, double weight_te)
		{
			Name = name;
			Count = count;
			Weight_te = weight_te;
		}

		public string Name { get; }

		public int Count { get; }

		public double Weight_te { get; }
	}
}
