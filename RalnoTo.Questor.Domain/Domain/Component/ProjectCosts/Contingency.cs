using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Component.ProjectCosts
{
	/// <summary>
	/// The contingency the project adds to each component's capex: a share, in %, of the
	/// component's other capex items, one for offshore components and one for onshore ones. The
	/// defaults come from the cost database's ContingencyDefaults table.
	/// </summary>
	public class Contingency
	{
		public Contingency()
		{
			Properties = new QProperties();
			foreach (ComponentLocationType location in new[] { ComponentLocationType.Offshore, ComponentLocationType.Onshore })
			{
				string percentage = JetDBReader.Cost.GetRows("ContingencyDefaults").First(row => row["Location"] == location.ToString())["Percentage"];
				QValue value = Properties.CreateProperty(location.ToString(), QValueType.Double);
				value.DisplayName = location + " contingency (%)";
				value.Parse(double.Parse(percentage, CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Offshore and Onshore: the contingency of the components there, in %.
		/// </summary>
		public QProperties Properties { get; }

		public double Percentage(ComponentLocationType location)
		{
			return Properties[location.ToString()].ToDouble();
		}

		/// <summary>
		/// Sets the contingency item of a component's capex (ContingTot, or Contingency) to its
		/// share of the other items; one the user locked keeps its value. A component without a cost
		/// tree is left alone.
		/// </summary>
		public void Apply(QFieldDevComponent component)
		{
			IQCostEngine costEngine = component as IQCostEngine;
			if (costEngine == null)
			{
				return;
			}
			QCostValue root = costEngine.RootCostValue;
			QCostValue contingency = root.ReturnQCostValue("ContingTot") ?? root.ReturnQCostValue("Contingency");
			if (contingency != null)
			{
				decimal others = root.CostValue - contingency.CostValue;
				contingency.CostValue = others * (decimal)(Percentage(component.ComponentLocation) / 100d);
			}
		}
	}
}
