// Replacement for DevExpress's BarItemLink, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraBars
{
	/// <summary>
	/// One place where a bar item is shown (a ribbon group, the quick access toolbar or a sub
	/// menu), with its own caption, visibility and separator.
	/// </summary>
	public class BarItemLink
	{
		private string _caption;
		private bool _visible = true;
		private bool _beginGroup;
		private readonly BarItemLinkCollection _owner;

		internal BarItemLink(BarItem item, BarItemLinkCollection owner)
		{
			Item = item;
			_owner = owner;
		}

		internal BarItem Item { get; }

		/// <summary>
		/// Gets or sets the caption shown by this link; the item's caption until set.
		/// </summary>
		public string Caption
		{
			get { return _caption ?? Item.Caption; }
			set { _caption = value; Item.UpdateViews(); }
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; Item.UpdateViews(); }
		}

		/// <summary>
		/// Gets or sets whether a separator goes before this link.
		/// </summary>
		public bool BeginGroup
		{
			get { return _beginGroup; }
			set { _beginGroup = value; _owner.OnChanged(); }
		}
	}
}
