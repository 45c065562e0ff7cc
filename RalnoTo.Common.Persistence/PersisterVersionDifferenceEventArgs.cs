using System;

namespace RalnoTo.Common.Persistence
{
	/// <summary>
	/// Event arguments describing a difference between the version found
	/// and the version requested.
	/// </summary>
	public class PersisterVersionDifferenceEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are fixed at construction and only exposed through read-only properties.
		/// </summary>
		private string versionFound;
		private string versionRequested;
		/// <summary>
		/// Read-only property for the version found on the read. 
		/// </summary>
		public string VersionFound
		{
			get
			{
				return versionFound;
			}
		}
		/// <summary>
		/// Read-only property for the version that was requested.
		/// </summary>
		public string VersionRequested
		{
			get
			{
				return versionRequested;
			}
		}
		/// <summary>
		/// Constructor to allow the framework to pass the found version
		/// and the requested version to the method like:
		/// </summary>
		/// <example>	
		/// <code>
		/// public void OnVersionDifference(Object sender, PersisterVersionDifferenceEventArgs e)
		/// {
		///		Console.Out.WriteLine("Requested version: " + e.VersionRequested);
		///		Console.Out.WriteLine("Retrieved version: " + e.VersionFound);
		/// }
		/// </code>
		/// </example>
		/// 
		/// <param name="versionFound">Found version.</param>
		/// <param name="versionRequested">Version that was requested from the read.</param>
		public PersisterVersionDifferenceEventArgs(string versionFound,
			string versionRequested)
		{
			this.versionFound = versionFound;
			this.versionRequested = versionRequested;
		}
	}
}
