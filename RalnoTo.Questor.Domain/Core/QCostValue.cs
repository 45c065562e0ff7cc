using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// One cost of a component's cost tree. A cost with line items costs their sum; the others
	/// hold their own value. A locked cost keeps the value the user gave it: the calculation does
	/// not overwrite it, and a locked cost with line items costs that value, not their sum.
	/// </summary>
	public class QCostValue : IUserComment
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
				if (_lineItems.Count == 0 || IsLocked)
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
			set
			{
				if (!IsLocked)
				{
					_cost = value;
				}
			}
		}

		public bool IsLocked { get; set; }

		/// <summary>
		/// True when this cost or any cost under it is locked.
		/// </summary>
		public bool AnyLocked
		{
			get { return IsLocked || _lineItems.Exists(lineItem => lineItem.AnyLocked); }
		}

		/// <summary>
		/// The user's comment on this cost; null when there is none.
		/// </summary>
		public UserComment UserComment { get; set; }

		/// <summary>
		/// Unlocks this cost and every cost under it, so that the calculation sets them again.
		/// </summary>
		public void UnlockAll()
		{
			IsLocked = false;
			_lineItems.ForEach(lineItem => lineItem.UnlockAll());
		}

		/// <summary>
		/// A copy of this cost and of the costs under it, with their values, locks and comments.
		/// </summary>
		public QCostValue Clone()
		{
			QCostValue copy = new QCostValue(Name);
			copy.CopyOwn(this);
			foreach (QCostValue lineItem in _lineItems)
			{
				copy._lineItems.Add(lineItem.Clone());
			}
			return copy;
		}

		/// <summary>
		/// Gives this cost, and each cost under it, the value, lock and comment of the cost of the
		/// same name in the other tree; a cost the other tree lacks keeps its own.
		/// </summary>
		public void CopyFrom(QCostValue other)
		{
			CopyOwn(other);
			foreach (QCostValue lineItem in _lineItems)
			{
				QCostValue from = other._lineItems.Find(item => item.Name == lineItem.Name);
				if (from != null)
				{
					lineItem.CopyFrom(from);
				}
			}
		}

		private void CopyOwn(QCostValue other)
		{
			_cost = other._cost;
			IsLocked = other.IsLocked;
			UserComment = other.UserComment == null ? null : (UserComment)other.UserComment.Clone();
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
