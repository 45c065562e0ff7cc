// Replaces FarPoint Spread; written from the calls that 007 and 009 make to it.
namespace FarPoint.CalcEngine
{
	/// <summary>
	/// The value of a custom name as GetCustomName returns it.
	/// </summary>
	public abstract class Expression
	{
	}
}
