using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An offshore component whose costs the user enters. Its switches turn on its OPEX and GHG
	/// sub-components; its adapter gives the currency.
	/// </summary>
	public partial class UserDefined : QFieldDevComponent, IQTechnicalEngine
	{
		public UserDefined(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public UserDefined(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("IncludeOpex", QValueType.Boolean).Parse(false);
			_qPropTE.CreateProperty("IncludeGhgEmission", QValueType.Boolean).Parse(false);
			Opex = new UserDefinedOpex("OPEX", new UserDefinedOpexAdapter(this));
			Ghg = new UserDefinedGhg("GHG emissions", new UserDefinedGhgEmissionAdapter(this));
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.UserDefined; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public IUserDefinedAdapter Adapter { get; set; }

		public UserDefinedOpex Opex { get; private set; }

		public UserDefinedGhg Ghg { get; private set; }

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
