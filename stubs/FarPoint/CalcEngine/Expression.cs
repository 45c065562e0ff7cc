// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.CalcEngine
{
	/// <summary>
	/// The value of a custom name as GetCustomName returns it.
	/// </summary>
	public abstract class Expression
	{
	}
}
