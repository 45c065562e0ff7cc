// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System;

namespace FarPoint.Excel
{
	/// <summary>
	/// Saving a workbook as an Excel file failed.
	/// </summary>
	public class ExcelException : Exception
	{
		public ExcelException(ExcelExceptionCode code, string message, Exception innerException)
			: base(message, innerException)
		{
			Code = code;
		}

		public ExcelExceptionCode Code { get; }
	}
}
