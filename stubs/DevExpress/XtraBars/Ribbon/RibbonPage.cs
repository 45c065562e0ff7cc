// Replacement for DevExpress's RibbonPage, written from its callers in the program's windows (not from the vendor's code or documentation).
using System.Collections.Generic;

namespace DevExpress.XtraBars.Ribbon
{
	/// <summary>
	/// A page (tab) of a ribbon, holding groups.
	/// </summary>
	public class RibbonPage
	{
		private bool _visible = true;

		public string Name { get; set; }
		public string Text { get; set; }
		public List<RibbonPageGroup> Groups { get; } = new List<RibbonPageGroup>();

		/// <summary>
		/// The ribbon that shows this page, once it has been built.
		/// </summary>
		internal RibbonControl Ribbon { get; set; }

		/// <summary>
		/// Gets or sets whether the page's tab is shown.
		/// </summary>
		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				Ribbon?.BuildPages();
			}
		}
	}
}
