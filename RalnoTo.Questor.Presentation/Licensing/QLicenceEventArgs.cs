// Part of the stand-in for the licensing library, whose engine asks a licence server that these
// machines lack (see LicenceEngine).
using System;
using RalnoTo.Questor.Domain.Component.Licensing;

namespace RalnoTo.Questor.Licensing
{
	/// <summary>
	/// The licence a request of the licence engine is about.
	/// </summary>
	public class QLicenceEventArgs : EventArgs
	{
		public QLicenceEventArgs(LicenceType licenceType)
		{
			LicenceType = licenceType;
		}

		/// <summary>
		/// The licence requested.
		/// </summary>
		public LicenceType LicenceType { get; }
	}
}
