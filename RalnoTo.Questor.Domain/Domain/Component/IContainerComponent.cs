namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component whose sub-components the user adds by type.
	/// </summary>
	public interface IContainerComponent
	{
		/// <summary>
		/// A new sub-component of the component's own sub-component type (as its number), or null
		/// for a type it does not hold. The caller adds it to the sub-project.
		/// </summary>
		QFieldDevSubComponent CreateSubComponent(int subComponentType, string name);

		/// <summary>
		/// Drops cost proxies whose sub-component is gone.
		/// </summary>
		void RemoveInvalidSubComponentProxies();
	}
}
