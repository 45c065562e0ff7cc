// Replacement for DevExpress's RibbonControl, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
	/// <summary>
	/// A ribbon: the quick access toolbar above a tab for each visible page, each tab showing the
	/// page's groups side by side. Double-clicking a tab minimizes or restores the ribbon. The
	/// ribbon is built when initialisation ends (<see cref="ISupportInitialize.EndInit"/>).
	/// </summary>
	public class RibbonControl : Control, ISupportInitialize
	{
		private readonly ToolStrip _toolbar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
		private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
		private bool _initializing;
		private bool _minimized;
		private int _restoredHeight;

		public RibbonControl()
		{
			Toolbar = new RibbonQuickAccessToolbar(QuickToolbarItemLinks);
			QuickToolbarItemLinks.Changed += () => { if (!_initializing) BuildToolbar(); };
			_tabs.DoubleClick += (sender, e) => ToggleMinimized();
			Controls.Add(_tabs);
			Controls.Add(_toolbar);
		}

		public List<RibbonPage> Pages { get; } = new List<RibbonPage>();
		public List<BarItem> Items { get; } = new List<BarItem>();
		public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
		public BarItemLinkCollection QuickToolbarItemLinks { get; } = new BarItemLinkCollection();
		public RibbonQuickAccessToolbar Toolbar { get; }
		public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; } = RibbonQuickAccessToolbarLocation.Above;
		public CommandLayout CommandLayout { get; set; } = CommandLayout.Classic;
		public int MaxItemId { get; set; }
		public RibbonControlStyle RibbonStyle { get; set; }
		public DefaultBoolean ShowApplicationButton { get; set; }

		/// <summary>
		/// Gets or sets whether the ribbon shows only its tabs, without the pages' groups.
		/// </summary>
		public bool Minimized
		{
			get { return _minimized; }
			set
			{
				if (value != _minimized)
					ToggleMinimized();
			}
		}

		void ISupportInitialize.BeginInit()
		{
			_initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			_initializing = false;
			BuildToolbar();
			BuildPages();
		}

		private void ToggleMinimized()
		{
			_minimized = !_minimized;
			if (_minimized)
			{
				_restoredHeight = Height;
				Height = _toolbar.Height + _tabs.ItemSize.Height + 4;
			}
			else
			{
				Height = _restoredHeight;
			}
		}

		private void BuildToolbar()
		{
			foreach (ToolStripItem old in _toolbar.Items.Cast<ToolStripItem>().ToArray())
				old.Dispose();
			_toolbar.Items.Clear();
			foreach (BarItemLink link in QuickToolbarItemLinks)
			{
				ToolStripItem view = link.Item.CreateView(link, false);
				view.Image = link.Item.ImageOptions.Image;
				view.TextImageRelation = TextImageRelation.ImageBeforeText;
				_toolbar.Items.Add(view);
			}
		}

		/// <summary>
		/// Rebuilds the tabs from the visible pages, keeping the selected page.
		/// </summary>
		internal void BuildPages()
		{
			object selected = _tabs.SelectedTab?.Tag;
			TabPage[] old = _tabs.TabPages.Cast<TabPage>().ToArray();
			_tabs.TabPages.Clear();
			foreach (TabPage tab in old)
				tab.Dispose();
			foreach (RibbonPage page in Pages)
			{
				page.Ribbon = this;
				if (!page.Visible)
					continue;
				TabPage tab = new TabPage(page.Text) { Tag = page };
				foreach (RibbonPageGroup group in page.Groups)
				{
					Control view = group.CreateView();
					tab.Controls.Add(view);
					// Docking starts at the back of the z-order, so each group brought to the front docks right of the last.
					view.BringToFront();
				}
				_tabs.TabPages.Add(tab);
				if (page == selected)
					_tabs.SelectedTab = tab;
			}
		}
	}
}
