namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component that may hold compressors.
	/// </summary>
	public interface ICompressorCount
	{
	}
}
