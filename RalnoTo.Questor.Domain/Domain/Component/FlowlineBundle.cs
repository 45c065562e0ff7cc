using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The flowlines from one wellpad to its production facility.
	/// </summary>
	public class FlowlineBundle : QFieldDevSubComponent, IQTechnicalEngine
	{
		public FlowlineBundle(string DisplayName) : base(DisplayName)
		{
			_qPropTE.CreateProperty("Length", QValueType.Double, QUnitCategoryID.Length);
		}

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
