using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore component whose costs the user enters. Its switches turn on its OPEX and GHG
	/// sub-components; its adapter gives the region and currency.
	/// </summary>
	public partial class UserDefinedOnshore : QFieldDevComponent, IQTechnicalEngine
	{
		public UserDefinedOnshore(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public UserDefinedOnshore(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("IncludeOpex", QValueType.Boolean).Parse(false);
			_qPropTE.CreateProperty("IncludeGhgEmission", QValueType.Boolean).Parse(false);
			Opex = new UserDefinedOnshoreOpex("OPEX", new UserDefinedOnshoreOpexAdapter(this));
			Ghg = new UserDefinedOnshoreGhg("GHG emissions", new UserDefinedOnshoreGhgEmissionAdapter(this));
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.UserDefinedOnshore; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Onshore; }
		}

		public IUserDefinedOnshoreAdapter Adapter { get; set; }

		public UserDefinedOnshoreOpex Opex { get; private set; }

		public UserDefinedOnshoreGhg Ghg { get; private set; }

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		/// <summary>
		/// Calculates the OPEX and GHG sub-components, which follow this component's switches.
		/// </summary>
		public void Calculate()
		{
			((IQTechnicalEngine)Opex).Calculate();
			((IQTechnicalEngine)Ghg).Calculate();
		}

		/// <summary>
		/// Unlocks the technical values of the component and of its OPEX and GHG sub-components,
		/// so that what is read or calculated next replaces them.
		/// </summary>
		public void UnlockComponentTechnical()
		{
			foreach (QProperties properties in new[] { _qPropTE, ((IQTechnicalEngine)Opex).Properties, ((IQTechnicalEngine)Ghg).Properties })
			{
				foreach (QValue value in properties)
				{
					value.IsLocked = false;
				}
			}
		}
	}
}
