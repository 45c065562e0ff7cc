// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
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
