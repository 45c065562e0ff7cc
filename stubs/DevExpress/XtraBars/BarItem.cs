// Replacement for DevExpress's BarItem, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// A command shown wherever it is linked; each link shows it as a tool strip item that
	/// follows the item's caption, hint, enabled state and visibility.
	/// </summary>
	public abstract class BarItem
	{
		private string _caption;
		private string _hint;
		private bool _enabled = true;
		private BarItemVisibility _visibility;
		private SuperToolTip _superTip;

		/// <summary>
		/// The tool strip items now showing this item, each tagged with its link.
		/// </summary>
		internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();

		public int Id { get; set; }
		public string Name { get; set; }
		public RibbonItemStyles RibbonStyle { get; set; }
		public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

		public string Caption
		{
			get { return _caption; }
			set { _caption = value; UpdateViews(); }
		}

		/// <summary>
		/// Gets or sets the tooltip text shown when no <see cref="SuperTip"/> is set.
		/// </summary>
		public string Hint
		{
			get { return _hint; }
			set { _hint = value; UpdateViews(); }
		}

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; UpdateViews(); }
		}

		public BarItemVisibility Visibility
		{
			get { return _visibility; }
			set { _visibility = value; UpdateViews(); }
		}

		public SuperToolTip SuperTip
		{
			get { return _superTip; }
			set { _superTip = value; UpdateViews(); }
		}

		/// <summary>
		/// Creates the tool strip item that shows this item for a link: a menu entry inside a
		/// sub menu, else a button with its image above its caption.
		/// </summary>
		internal ToolStripItem CreateView(BarItemLink link, bool inMenu)
		{
			ToolStripItem view = NewView(inMenu);
			view.Tag = link;
			view.ImageScaling = ToolStripItemImageScaling.None;
			if (inMenu)
			{
				view.Image = ImageOptions.Image;
			}
			else
			{
				view.Image = ImageOptions.LargeImage ?? ImageOptions.Image;
				view.TextImageRelation = TextImageRelation.ImageAboveText;
			}
			Views.RemoveAll(v => v.IsDisposed);
			Views.Add(view);
			UpdateView(view);
			return view;
		}

		/// <summary>
		/// Creates the bare tool strip item for this kind of bar item.
		/// </summary>
		protected abstract ToolStripItem NewView(bool inMenu);

		internal void UpdateViews()
		{
			foreach (ToolStripItem view in Views)
				UpdateView(view);
		}

		private void UpdateView(ToolStripItem view)
		{
			BarItemLink link = (BarItemLink)view.Tag;
			view.Text = link.Caption;
			view.Enabled = _enabled;
			view.Visible = link.Visible && _visibility != BarItemVisibility.Never;
			view.ToolTipText = _superTip != null ? _superTip.Text : _hint;
		}
	}
}
