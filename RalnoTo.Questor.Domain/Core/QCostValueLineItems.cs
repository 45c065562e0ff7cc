using System.Collections.Specialized;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The line items of a cost, each under its name; a name the cost lacks gives null.
	/// </summary>
	public class QCostValueLineItems : ListDictionary
	{
		public QCostValue this[string name]
		{
			get { return (QCostValue)base[name]; }
		}
	}
}
