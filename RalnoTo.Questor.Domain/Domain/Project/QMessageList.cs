using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// The errors and warnings the project's components raised when they last calculated, each
	/// with its component, in the order of the components.
	/// </summary>
	public class QMessageList
	{
		private readonly List<KeyValuePair<QFieldDevComponent, QMessageEventArgs>> _messages;

		public QMessageList(QFieldDevProject project)
		{
			_messages = project.Components
				.SelectMany(c => c.Messages.Select(m => new KeyValuePair<QFieldDevComponent, QMessageEventArgs>(c, m)))
				.ToList();
		}

		public int MessageCount
		{
			get { return _messages.Count; }
		}

		public IList<KeyValuePair<QFieldDevComponent, QMessageEventArgs>> Messages
		{
			get { return _messages.AsReadOnly(); }
		}
	}
}
