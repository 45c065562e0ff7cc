using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The values touched by one recalculation.
	/// </summary>
	public class QValueList : List<QValue>
	{
		public QValueList()
		{
		}

		public QValueList(IEnumerable<QValue> values) : base(values)
		{
		}
	}
}
