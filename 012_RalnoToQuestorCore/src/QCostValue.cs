using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// One cost of a component's cost tree. A cost with line items costs their sum; the others
	/// hold their own value.
	/// </summary>
	public class QCostValue
	{
		private readonly List<QCostValue> _lineItems = new List<QCostValue>();
		private decimal _cost;

		public QCostValue(string name, params string[] lineItemNames)
		{
			Name = name;
			foreach (string lineItemName in lineItemNames)
			{
				_lineItems.Add(new QCostValue(lineItemName));
			}
		}

		public string Name { get; }

		public decimal CostValue
		{
			get
			{
				if (_lineItems.Count == 0)
				{
					return _cost;
				}
				decimal sum = 0;
				foreach (QCostValue lineItem in _lineItems)
				{
					sum += lineItem.CostValue;
				}
				return sum;
			}
			set { _cost = value; }
		}

		/// <summary>
		/// The costs this cost is the sum of, under their names.
		/// </summary>
		public QCostValueLineItems LineItems
		{
			get
			{
				QCostValueLineItems items = new QCostValueLineItems();
				foreach (QCostValue lineItem in _lineItems)
				{
					items.Add(lineItem.Name, lineItem);
				}
				return items;
			}
		}

		/// <summary>
		/// The named cost of this tree, or 0 when the tree has none of that name.
		/// </summary>
		public double ExtractCost(string name)
		{
			QCostValue costValue = ReturnQCostValue(name);
			return costValue == null ? 0.0 : (double)costValue.CostValue;
		}

		/// <summary>
		/// The named cost of this tree, or null when the tree has none of that name.
		/// </summary>
		public QCostValue ReturnQCostValue(string name)
		{
			if (Name == name)
			{
				return this;
			}
			foreach (QCostValue lineItem in _lineItems)
			{
				QCostValue found = lineItem.ReturnQCostValue(name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
