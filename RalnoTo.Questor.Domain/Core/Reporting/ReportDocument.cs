using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// A printable report made of sections printed one after the other, each starting on a new
	/// page. Subclasses fill _SectionList; empty slots in it are passed over.
	/// </summary>
	public class ReportDocument : PrintDocument
	{
		#region variables
		protected ReportDocumentSection[] _SectionList = new ReportDocumentSection[0];
		private int _sectionIndex;
		#endregion

		#region properties
		/// <summary>
		/// The sections in the order they print; empty slots are null.
		/// </summary>
		public ReportDocumentSection[] Sections
		{
			get { return (ReportDocumentSection[])_SectionList.Clone(); }
		}

		/// <summary>
		/// True when at least one printer is installed.
		/// </summary>
		public static bool PrinterAvailable
		{
			get { return PrinterSettings.InstalledPrinters.Count > 0; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Lets the user choose a printer and prints the report to it on OK.
		/// </summary>
		public void ShowPrintDialog(IWin32Window owner)
		{
			using (PrintDialog dialog = new PrintDialog())
			{
				dialog.Document = this;
				dialog.UseEXDialog = true;
				if (dialog.ShowDialog(owner) == DialogResult.OK)
				{
					Print();
				}
			}
		}

		/// <summary>
		/// Shows the report page by page on screen. Without a printer the pages are laid out on
		/// the default paper and shown one at a time.
		/// </summary>
		public void ShowPrintPreviewDialog(IWin32Window owner)
		{
			if (PrinterAvailable)
			{
				using (PrintPreviewDialog dialog = new PrintPreviewDialog())
				{
					dialog.Document = this;
					dialog.Text = DocumentName;
					dialog.WindowState = FormWindowState.Maximized;
					dialog.ShowDialog(owner);
				}
				return;
			}

			List<Image> pages = PrintPagesToImages();
			using (Form dialog = new Form())
			using (PictureBox picPage = new PictureBox())
			using (NumericUpDown nudPage = new NumericUpDown())
			{
				picPage.Dock = DockStyle.Fill;
				picPage.SizeMode = PictureBoxSizeMode.Zoom;
				picPage.BackColor = SystemColors.AppWorkspace;
				picPage.Image = pages.Count > 0 ? pages[0] : null;
				nudPage.Dock = DockStyle.Top;
				nudPage.Minimum = 1;
				nudPage.Maximum = Math.Max(pages.Count, 1);
				nudPage.ValueChanged += delegate { picPage.Image = pages[(int)nudPage.Value - 1]; };
				dialog.Controls.Add(picPage);
				dialog.Controls.Add(nudPage);
				dialog.Text = DocumentName + " (" + pages.Count + " pages)";
				dialog.ShowInTaskbar = false;
				dialog.WindowState = FormWindowState.Maximized;
				dialog.ShowDialog(owner);
			}
			foreach (Image page in pages)
			{
				page.Dispose();
			}
		}

		/// <summary>
		/// Prints the report into one image a page, at 100 dots an inch, without a printer: a page
		/// whose printable area is wider than high is printed on landscape paper.
		/// </summary>
		private List<Image> PrintPagesToImages()
		{
			List<Image> pages = new List<Image>();
			PrintEventArgs printArgs = new PrintEventArgs();
			OnBeginPrint(printArgs);
			bool morePages = !printArgs.Cancel;
			while (morePages)
			{
				QueryPageSettingsEventArgs queryArgs = new QueryPageSettingsEventArgs((PageSettings)DefaultPageSettings.Clone());
				OnQueryPageSettings(queryArgs);
				// Without a printer, Mono gives the area inside the margins here, turned as the page is.
				Rectangle marginBounds = queryArgs.PageSettings.Bounds;
				Size paper = marginBounds.Width > marginBounds.Height ? new Size(1169, 827) : new Size(827, 1169);
				Bitmap page = new Bitmap(paper.Width, paper.Height);
				page.SetResolution(100, 100);
				using (Graphics gfx = Graphics.FromImage(page))
				{
					gfx.Clear(Color.White);
					PrintPageEventArgs pageArgs = new PrintPageEventArgs(gfx, marginBounds, new Rectangle(Point.Empty, paper), queryArgs.PageSettings);
					OnPrintPage(pageArgs);
					morePages = pageArgs.HasMorePages && !pageArgs.Cancel;
				}
				pages.Add(page);
			}
			OnEndPrint(printArgs);
			return pages;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			_sectionIndex = -1;
			NextSection();
			e.Cancel = _sectionIndex >= _SectionList.Length;
		}

		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			base.OnQueryPageSettings(e);
			if (_sectionIndex < _SectionList.Length)
			{
				_SectionList[_sectionIndex].QueryPageSettings(e.PageSettings);
			}
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			if (_sectionIndex < _SectionList.Length)
			{
				// Mono's preview turns the margins of a landscape page but not its paper: the
				// section then fills the paper as it comes, not past its edge.
				Rectangle area = e.MarginBounds;
				if (area.Width > area.Height != e.PageBounds.Width > e.PageBounds.Height)
				{
					area = new Rectangle(area.X, area.Y, area.Height, area.Width);
				}
				if (!PrintController.IsPreview && Environment.OSVersion.Platform == PlatformID.Unix)
				{
					// Mono prints text in points whatever the page unit: there the printed page is
					// drawn in points, scaled from the hundredths of an inch the sections lay out in
					// (Mono hands every page the same graphics).
					e.Graphics.PageUnit = GraphicsUnit.Point;
					e.Graphics.ResetTransform();
					e.Graphics.ScaleTransform(0.72f, 0.72f);
				}
				e.Graphics.SetClip(area);
				if (_SectionList[_sectionIndex].PrintPage(e.Graphics))
				{
					NextSection();
				}
			}
			e.HasMorePages = _sectionIndex < _SectionList.Length;
		}

		/// <summary>
		/// Moves on to the next section that is there and begins it.
		/// </summary>
		private void NextSection()
		{
			do
			{
				_sectionIndex++;
			}
			while (_sectionIndex < _SectionList.Length && _SectionList[_sectionIndex] == null);

			if (_sectionIndex < _SectionList.Length)
			{
				_SectionList[_sectionIndex].BeginSection();
			}
		}
		#endregion
	}
}
