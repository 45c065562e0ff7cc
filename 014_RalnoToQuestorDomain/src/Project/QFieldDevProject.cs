using RalnoTo.Questor.DataAccess;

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
	}
}
