using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// One wellpad of a wellpad group, connected by its flowline bundle to the production facility
	/// whose ID it holds in Connection_PF_Guid.
	/// </summary>
	public class Wellpad : QFieldDevSubComponent, IQTechnicalEngine
	{
		public Wellpad(string DisplayName) : base(DisplayName)
		{
			_qPropTE.CreateProperty("Connection_PF_Guid", QValueType.Text);
			_qPropTE.CreateProperty("Power_EmergencyRequirement", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			AssociatedFlowlineBundle = new FlowlineBundle(DisplayName);
		}

		public FlowlineBundle AssociatedFlowlineBundle { get; }

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
		}
	}
}
