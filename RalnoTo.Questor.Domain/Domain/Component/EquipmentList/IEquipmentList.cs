using System.Collections.Generic;

namespace RalnoTo.Questor.Domain.Component.EquipmentList
{
	/// <summary>
	/// A component that lists its main equipment for the equipment list report.
	/// </summary>
	public interface IEquipmentList
	{
		IEnumerable<EquipmentItem> EquipmentItems();
	}
}
