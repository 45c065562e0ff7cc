using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// One system of a facility, such as its dimensions or its control and communications, whose
	/// values are held in its properties.
	/// </summary>
	public class FacilitySystem : QFieldDevSubComponent, IQTechnicalEngine
	{
		public FacilitySystem(string DisplayName, int subType) : base(DisplayName)
		{
			SubComponentSubType = subType;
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
