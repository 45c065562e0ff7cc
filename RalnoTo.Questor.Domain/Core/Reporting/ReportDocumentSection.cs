using System.Drawing;
using System.Drawing.Printing;

namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// One part of a report document, printed over one or more pages. The document calls
	/// BeginSection once before the section's first page, then QueryPageSettings and PrintPage for
	/// each page until PrintPage reports the section complete.
	/// </summary>
	public abstract class ReportDocumentSection
	{
		protected ReportDocumentSection()
		{
		}

		/// <summary>
		/// Gets the section ready to print from its first page.
		/// </summary>
		public virtual void BeginSection()
		{
		}

		/// <summary>
		/// Lets the section change the settings of the page about to be printed.
		/// </summary>
		public virtual void QueryPageSettings(PageSettings settings)
		{
		}

		/// <summary>
		/// Prints the next page of the section. The printable area is the clip bounds of gfx.
		/// </summary>
		/// <returns>true when the section is complete, false when it has more pages.</returns>
		public abstract bool PrintPage(Graphics gfx);
	}
}
