// Replacement for DevExpress's the item link collections of bars and ribbons, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// The links of a ribbon group, quick access toolbar or sub menu, in display order.
	/// </summary>
	public class BarItemLinkCollection : IEnumerable<BarItemLink>
	{
		private readonly List<BarItemLink> _links = new List<BarItemLink>();

		/// <summary>
		/// Raised when a link is added.
		/// </summary>
		public event CollectionChangeEventHandler CollectionChanged;

		/// <summary>
		/// Raised on any change that alters what the owner shows.
		/// </summary>
		internal event Action Changed;

		public int Count
		{
			get { return _links.Count; }
		}

		public BarItemLink this[int index]
		{
			get { return _links[index]; }
		}

		/// <summary>
		/// Adds a link to the item and returns it.
		/// </summary>
		public BarItemLink Add(BarItem item)
		{
			BarItemLink link = new BarItemLink(item, this);
			_links.Add(link);
			OnChanged();
			CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, link));
			return link;
		}

		/// <summary>
		/// Adds a link for each designer record.
		/// </summary>
		public void AddRange(LinkPersistInfo[] links)
		{
			foreach (LinkPersistInfo info in links)
				Add(info.Item);
		}

		public void Clear()
		{
			_links.Clear();
			OnChanged();
			CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}

		internal void OnChanged()
		{
			Changed?.Invoke();
		}

		public IEnumerator<BarItemLink> GetEnumerator()
		{
			return _links.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
