/*
 * Creates PowerCableOffshore components. The overload without an ID generates a new GUID string
 * and delegates to the overload with one, and both ignore the project and componentSpecific
 * arguments.
 */
using System;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an offshore power cable.
	/// </summary>
	internal class PowerCableOffshoreFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return Create(DisplayName, Guid.NewGuid().ToString(), Project, componentSpecific);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new PowerCableOffshore(DisplayName, ID);
		}
	}
}
