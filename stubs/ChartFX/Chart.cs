// Replacement for ChartFX's Chart, written from its callers in the program's windows (not from the vendor's code or documentation).
// The program only hands a chart on (PipelineOnshoreTerrainSchematicReport's constructor), so it is a plain control
// that a report can draw with Control.DrawToBitmap.
using System.Windows.Forms;

namespace SoftwareFX.ChartFX
{
	/// <summary>
	/// A chart control.
	/// </summary>
	public class Chart : Control
	{
	}
}
