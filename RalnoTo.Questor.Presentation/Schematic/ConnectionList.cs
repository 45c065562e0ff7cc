using System.Collections.Generic;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// A list of connections.
	/// </summary>
	public class ConnectionList : List<Connection>
	{
	}
}
