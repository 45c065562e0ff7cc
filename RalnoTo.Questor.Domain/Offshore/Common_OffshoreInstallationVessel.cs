/*
 * Declares two exception types, each deriving directly from ApplicationException; every
 * constructor only forwards its arguments to the base class, so neither type adds state or
 * behavior beyond its distinct type for catch clauses.
 */
using System;


namespace RalnoTo.Questor.Offshore
{
	public class OffshoreInstallationInvalidVesselException :System.ApplicationException
	{
		public OffshoreInstallationInvalidVesselException()
			: base()
		{
		}
		public OffshoreInstallationInvalidVesselException(string message)
			: base(message)
		{
                
		}
		/// <summary>
		/// The caught exception becomes InnerException, which keeps the underlying cause and its
		/// stack trace when it is rethrown as this type.
		/// </summary>
		public OffshoreInstallationInvalidVesselException(string message, Exception innerEx)
			: base(message, innerEx)
		{
			
		}
	}


    /// <summary>
    /// This type is a sibling of the vessel exception above, not derived from it, so a handler
    /// catching one does not catch the other.
    /// </summary>
    public class OffshoreInstallationInvalidLayVesselException : System.ApplicationException
    {
        public OffshoreInstallationInvalidLayVesselException()
			: base()
		{
		}
		public OffshoreInstallationInvalidLayVesselException(string message)
			: base(message)
		{
                
		}
		public OffshoreInstallationInvalidLayVesselException(string message, Exception innerEx)
			: base(message, innerEx)
		{
			
		}
    }
}
