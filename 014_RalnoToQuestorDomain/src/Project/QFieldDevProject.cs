using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// A field development: its components, its field profile and its decommissioning defaults.
	/// </summary>
	public class QFieldDevProject : QProject
	{
		public QFieldDevProject()
		{
			FieldDevProfile = new ProductionProfile();
			DecommissioningDefaultsOnshore = new DecommTypeValues(JetDBReader.CostOnshore);
			DecommissioningDefaultsOffshore = new DecommTypeValues(JetDBReader.Cost);
		}

		public ProductionProfile FieldDevProfile { get; }

		public DecommTypeValues DecommissioningDefaultsOnshore { get; }

		public DecommTypeValues DecommissioningDefaultsOffshore { get; }

		/// <summary>
		/// The values the user entered over the project's OPEX sheets.
		/// </summary>
		public OpexStore Opex { get; set; } = new OpexStore();

		/// <summary>
		/// The project's schedule; null until one is made.
		/// </summary>
		public object Scheduling { get; set; }

		public bool HasOffshoreComponents
		{
			get { return Components.Any(c => c.ComponentLocation == ComponentLocationType.Offshore); }
		}

		/// <summary>
		/// True when the project has onshore components other than LNG plants, which have OPEX
		/// sheets of their own.
		/// </summary>
		public bool HasOnshoreComponents
		{
			get
			{
				return Components.Any(c => c.ComponentLocation == ComponentLocationType.Onshore
					&& c.ComponentType != ComponentType.LngRegasOnshore && c.ComponentType != ComponentType.LngLiquefactionOnshore);
			}
		}

		public bool HasLngRegasificationComponents
		{
			get { return Components.Any(c => c.ComponentType == ComponentType.LngRegasOnshore); }
		}

		public bool HasLngLiquefactionComponents
		{
			get { return Components.Any(c => c.ComponentType == ComponentType.LngLiquefactionOnshore); }
		}

		/// <summary>
		/// The component of that ID; null when the project has none.
		/// </summary>
		public QFieldDevComponent FindComponent(string id)
		{
			return Components.FirstOrDefault(c => c.ID == id);
		}
	}
}
