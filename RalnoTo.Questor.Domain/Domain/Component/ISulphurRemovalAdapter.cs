using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What a sulphur remover takes from its gas processing train.
	/// </summary>
	public interface ISulphurRemovalAdapter : ICompAdapter
	{
		/// <summary>
		/// The sulphur remover the adapter serves, handed over when it is made.
		/// </summary>
		SulphurRemover ChildComponent { set; }

		AcidGasRemovalProcess AcidGasRemovalProcess { get; }

		/// <summary>
		/// The feed gas, or null when there is none.
		/// </summary>
		QStream InputStream { get; }

		/// <summary>
		/// The train's own sulphur removal process value, which the sulphur remover shares.
		/// </summary>
		QValue Process { get; }
	}
}
