using System;
using System.Collections.Generic;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Factory;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// The one entry to the domain for the window: it creates components through the factory of
	/// their type.
	/// </summary>
	public class DomainManager
	{
		private static DomainManager _instance;
		private readonly Dictionary<ComponentType, ComponentFactory> _factories;

		private DomainManager()
		{
			_factories = new Dictionary<ComponentType, ComponentFactory>
			{
				{ ComponentType.Infrastructure, new InfrastructureFactory() },
				{ ComponentType.OffshoreLoading, new OffshoreLoadingFactory() },
				{ ComponentType.Pipeline, new PipelineFactory() },
				{ ComponentType.UserDefined, new UserDefinedFactory() },
				{ ComponentType.UserDefinedOnshore, new UserDefinedOnshoreFactory() },
				{ ComponentType.PipelineOnshore, new PipelineOnshoreFactory() },
				{ ComponentType.GasProcessing, new GasProcessingFactory() }
			};
		}

		public static DomainManager Instance()
		{
			if (_instance == null)
			{
				_instance = new DomainManager();
			}
			return _instance;
		}

		/// <summary>
		/// Creates a component of the type, named after the type, for the project. The caller adds
		/// it to the project.
		/// </summary>
		public QFieldDevComponent CreateComponent(ComponentType type, string id, QFieldDevProject project, object componentSpecific)
		{
			ComponentFactory factory;
			if (!_factories.TryGetValue(type, out factory))
			{
				throw new NotSupportedException("No factory creates components of type " + type + ".");
			}
			return factory.Create(type.ToString(), id, project, componentSpecific);
		}
	}
}
