/*
 * Keeps its components as a QProject does, and exposes only those that are sub-components.
 */
using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// The sub-components of one component.
	/// </summary>
	public class QFieldDevSubProject : QProject
	{
		public IEnumerable<QFieldDevSubComponent> SubComponents
		{
			// Components hands back a copy, so this covers the components present when the getter
			// runs; any other component type is skipped.
			get { return Components.OfType<QFieldDevSubComponent>(); }
		}
	}
}
