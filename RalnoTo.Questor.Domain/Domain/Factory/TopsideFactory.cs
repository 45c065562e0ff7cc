/*
 * Creates Topside components and wires two adapters onto each before returning it: a
 * TopsideAdapter that reads the topside's own power properties, and a LeaseAdapter built with the
 * project. Both overloads do the same wiring, so every topside from this factory has both adapters
 * set. The project argument matters only to the lease adapter.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an offshore platform's process deck.
	/// </summary>
	internal class TopsideFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			Topside topside = new Topside(DisplayName);
			topside.Adapter = new TopsideAdapter(topside);
			topside.LeaseAdapter = new LeaseAdapter(topside, Project);
			return topside;
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			Topside topside = new Topside(DisplayName, ID);
			topside.Adapter = new TopsideAdapter(topside);
			topside.LeaseAdapter = new LeaseAdapter(topside, Project);
			return topside;
		}

		/// <summary>
		/// The power brought by cable is what the topside's own values say.
		/// </summary>
		private class TopsideAdapter : ITopsideAdapter
		{
			private readonly Topside _topside;

			public TopsideAdapter(Topside topside)
			{
				_topside = topside;
			}

			public double PowerToTopsideFromWithinProject_MW
			{
				// Both power values are read from the topside's properties on every call and
				// converted to MW, so they follow later edits to those properties.
				get { return _topside.Properties["PowerFromWithinProject"].ToDouble(QUnitID.MW); }
			}

			public double PowerToTopsideFromOutsideProject_MW
			{
				get { return _topside.Properties["PowerFromOutsideProject"].ToDouble(QUnitID.MW); }
			}
		}
	}
}
