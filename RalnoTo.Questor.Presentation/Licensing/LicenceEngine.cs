// Stand-in for the licence engine, which asks a licence server for each licence. These machines
// have no licence server, so this engine refuses every request: it raises the request events, holds
// no licence and reports no expiry. No start, setting or date makes it grant one.
using System;
using RalnoTo.Questor.Domain.Component.Licensing;

namespace RalnoTo.Questor.Licensing
{
	/// <summary>
	/// The program's link to the licence server: it requests licences, tells which are held and
	/// until when, and is stopped when the program is done with them.
	/// </summary>
	public class LicenceEngine
	{
		#region variables
		private static LicenceEngine _engine;
		#endregion

		#region events
		/// <summary>
		/// A licence request starts. The events belong to the class, so a window subscribes once
		/// and keeps them across an engine that is stopped and started again.
		/// </summary>
		public static event EventHandler<QLicenceEventArgs> LicenceRequestStart;

		/// <summary>
		/// The licence server is being asked for the licence.
		/// </summary>
		public static event EventHandler<QLicenceEventArgs> LicenceRequestInProgress;

		/// <summary>
		/// A licence request is over, granted or not.
		/// </summary>
		public static event EventHandler<QLicenceEventArgs> LicenceRequestEnd;
		#endregion

		private LicenceEngine()
		{
		}

		/// <summary>
		/// The running engine; the first use after a stop starts a new one.
		/// </summary>
		public static LicenceEngine Engine
		{
			get
			{
				if (_engine == null)
				{
					_engine = new LicenceEngine();
				}
				return _engine;
			}
		}

		/// <summary>
		/// Ends the running engine and with it every licence it holds.
		/// </summary>
		public static void StopEngine()
		{
			_engine = null;
		}

		/// <summary>
		/// Asks the licence server for a licence, raising the start, in-progress and end events.
		/// There is no licence server, so the licence is refused.
		/// </summary>
		/// <returns>Whether the licence was granted: always false.</returns>
		public bool RequestLicence(LicenceType licenceType)
		{
			var args = new QLicenceEventArgs(licenceType);
			LicenceRequestStart?.Invoke(this, args);
			LicenceRequestInProgress?.Invoke(this, args);
			LicenceRequestEnd?.Invoke(this, args);
			return false;
		}

		/// <summary>
		/// Whether the engine holds the licence: it holds none.
		/// </summary>
		public bool LicenceAlreadyHeld(LicenceType licenceType)
		{
			return false;
		}

		/// <summary>
		/// When the licence held runs out: empty, as no licence is held.
		/// </summary>
		public string GetExpiryInfo(LicenceType licenceType)
		{
			return string.Empty;
		}
	}
}
