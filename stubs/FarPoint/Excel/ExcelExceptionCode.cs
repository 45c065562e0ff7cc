// Replaces FarPoint Spread; written from the calls that 007 and 009 make to it.
namespace FarPoint.Excel
{
	public enum ExcelExceptionCode
	{
		/// <summary>
		/// The file is open in another program.
		/// </summary>
		AlreadyOpen,
	}
}
