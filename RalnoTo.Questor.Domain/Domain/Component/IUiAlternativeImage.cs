namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component the schematic can picture two ways, such as turned a quarter round.
	/// </summary>
	public interface IUiAlternativeImage
	{
		/// <summary>
		/// True when the component is pictured the other way.
		/// </summary>
		bool IsAlternative { get; set; }

		string ImageNameRegular { get; }

		string ImageNameAlternative { get; }
	}
}
