namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// A connection between a connection point of one node and a connection point of another
	/// (or of the same) node.
	/// </summary>
	public abstract class Connection
	{
		#region Constructors
		internal Connection(int id, ConnectionPoint start, ConnectionPoint end)
		{
			ID = id;
			StartConnectionPoint = start;
			EndConnectionPoint = end;
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Identifies the connection on its schematic.
		/// </summary>
		public int ID { get; }

		public ConnectionPoint StartConnectionPoint { get; internal set; }

		public ConnectionPoint EndConnectionPoint { get; internal set; }

		public Node StartNode
		{
			get { return StartConnectionPoint.ParentNode; }
		}

		public Node EndNode
		{
			get { return EndConnectionPoint.ParentNode; }
		}

		/// <summary>
		/// Whatever the owner of the schematic keeps with the connection.
		/// </summary>
		public object Tag { get; set; }
		#endregion Properties

		#region Methods
		internal bool Touches(Node node)
		{
			return StartNode == node || EndNode == node;
		}

		internal bool IsOfType(ConnectionType type)
		{
			return type == ConnectionType.Link ? this is LinkConnection : this is DockConnection;
		}
		#endregion Methods
	}
}
