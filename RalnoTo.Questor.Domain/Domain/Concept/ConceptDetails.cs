using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Concept
{
	/// <summary>
	/// A development concept: the components a new project of the concept starts with, and how
	/// they are linked, each link from a component to the one at its outbound end.
	/// </summary>
	public class ConceptDetails
	{
		/// <summary>
		/// The concepts the program offers, by ConceptID.
		/// </summary>
		private static readonly ConceptDetails[] _concepts =
		{
			new ConceptDetails(0, true, "Platform with an export pipeline to an onshore terminal",
				new[] { ComponentType.Topside, ComponentType.Pipeline, ComponentType.Terminal }, Tuple.Create(0, 1), Tuple.Create(1, 2)),
			new ConceptDetails(1, true, "Platform with offshore loading",
				new[] { ComponentType.Topside, ComponentType.OffshoreLoading }, Tuple.Create(0, 1)),
			new ConceptDetails(2, false, "Wellpads with a production facility and an export pipeline to a terminal",
				new[] { ComponentType.WellpadGroup, ComponentType.ProductionFacility, ComponentType.PipelineOnshore, ComponentType.Terminal },
				Tuple.Create(0, 1), Tuple.Create(1, 2), Tuple.Create(2, 3))
		};

		private ConceptDetails(int conceptID, bool offshore, string description, ComponentType[] components, params Tuple<int, int>[] links)
		{
			ConceptID = conceptID;
			Offshore = offshore;
			Description = description;
			Components = components;
			Links = links;
		}

		/// <summary>
		/// The number the field profile's ConceptID keeps.
		/// </summary>
		public int ConceptID { get; }

		public bool Offshore { get; }

		public string Description { get; }

		/// <summary>
		/// The types of the concept's components, in the order they are made.
		/// </summary>
		public IList<ComponentType> Components { get; }

		/// <summary>
		/// The links, each from one component to another by their places in Components.
		/// </summary>
		public IList<Tuple<int, int>> Links { get; }

		public override string ToString()
		{
			return Description;
		}

		/// <summary>
		/// The concepts for an offshore or for an onshore field.
		/// </summary>
		public static ConceptDetails[] GetConcepts(bool offshore)
		{
			return _concepts.Where(c => c.Offshore == offshore).ToArray();
		}

		/// <summary>
		/// The concept a field starts with unless the user picks another: offshore, an oil field is
		/// loaded offshore and a gas field exports by pipeline; onshore, both produce through a
		/// production facility to a terminal.
		/// </summary>
		/// <param name="mainProduct">True for an oil field, false for a gas field.</param>
		public static ConceptDetails GetDefaultConcept(ProductionProfile profile, bool mainProduct)
		{
			if (!profile.Properties["OffOn"].ToBoolean())
			{
				return _concepts[2];
			}
			return mainProduct ? _concepts[1] : _concepts[0];
		}
	}
}
