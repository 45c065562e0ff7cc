using System.Collections.Generic;

namespace RalnoTo.Questor.Domain.Component.PipeSize
{
	/// <summary>
	/// The nominal sizes a pipeline may be given, in inches, smallest first.
	/// </summary>
	public class DiameterList : List<double>
	{
		internal DiameterList(IEnumerable<double> nominalInches) : base(nominalInches)
		{
		}
	}
}
