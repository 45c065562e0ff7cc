/*
 * Creates field boundary components of the single type fixed when the factory is built. Both
 * overloads end in one switch: onshore sinks and sources get their own classes, and every other
 * type becomes a plain FieldBoundary that carries the stored type. The overload without an ID
 * supplies a new GUID string.
 */
using System;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates the sources, sinks or landfalls of one type.
	/// </summary>
	internal class FieldBoundaryFactory : ComponentFactory
	{
		private readonly ComponentType _type;

		public FieldBoundaryFactory(ComponentType type)
		{
			_type = type;
		}

		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return Create(DisplayName, Guid.NewGuid().ToString(), Project, componentSpecific);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			switch (_type)
			{
				case ComponentType.SinkOnshore:
					return new SinkOnshore(DisplayName, ID);
				case ComponentType.SourceOnshore:
					return new SourceOnshore(DisplayName, ID);
				default:
					return new FieldBoundary(DisplayName, ID, _type);
			}
		}
	}
}
