using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Where the field's streams come in from, or go out to, outside the project (a source or a
	/// sink, offshore or onshore), or where an offshore line comes ashore (a landfall). It has no
	/// cost of its own. Its Type tells where it is: 1 on land, 2 offshore, as for an onshore source
	/// fed from the sea.
	/// </summary>
	public class FieldBoundary : QFieldDevComponent, IQTechnicalEngine
	{
		private readonly ComponentType _type;

		/// <param name="type">SourceOffshore, SinkOffshore, SourceOnshore, SinkOnshore or Landfall.</param>
		public FieldBoundary(string DisplayName, string ID, ComponentType type) : base(DisplayName, ID)
		{
			_type = type;
			_qPropTE.CreateProperty("Type", QValueType.Integer).Parse(type == ComponentType.SourceOffshore || type == ComponentType.SinkOffshore ? 2 : 1);
		}

		public override ComponentType ComponentType
		{
			get { return _type; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return _type == ComponentType.SourceOffshore || _type == ComponentType.SinkOffshore ? ComponentLocationType.Offshore : ComponentLocationType.Onshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		public void Calculate()
		{
		}

		/// <summary>
		/// The OPEX sheets do not count a boundary.
		/// </summary>
		public override bool IsOpexGhostable
		{
			get { return false; }
		}
	}
}
