using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What a section of an onshore pipeline takes from its pipeline.
	/// </summary>
	internal class PipelineOnshoreSectionAdapter : ICompAdapter
	{
		private readonly PipelineOnshore _pipeline;

		public PipelineOnshoreSectionAdapter(PipelineOnshore pipeline)
		{
			_pipeline = pipeline;
		}

		/// <summary>
		/// The length of a section the user has not set.
		/// </summary>
		public double SectionLengthKm
		{
			get { return Properties["SectionLength"].ToDouble(QUnitID.km); }
		}

		public double DiameterInch
		{
			get { return Properties["Diameter"].ToDouble(QUnitID.inch); }
		}

		public QValue Material
		{
			get { return Properties["Material"]; }
		}

		public bool IsPipelineElevated
		{
			get { return _pipeline.IsPipelineElevated; }
		}

		private QProperties Properties
		{
			get { return ((IQTechnicalEngine)_pipeline).Properties; }
		}
	}
}
