using System.Text;
using System.IO;

namespace RalnoTo.Common.Persistence.Impl
{
	/// <summary>
	/// A <see cref="ILocation"/> implementation for writing and
	/// reading from a text buffer.
	/// </summary>
	/// <remarks>
	/// This implementation can only read from a text buffer if the
	/// <see cref="TextReader"/> provided is buffered and has data to ready.
	/// You can use this implementation to do both reads and writes, but only
	/// one at a time. You cannot do a read then a write then a read then
	/// a write. This is because the nature of the way <see cref="TextReader"/>
	/// and <see cref="TextWriter"/> work.
	/// </remarks>
	internal class TextLocation : ILocation
	{
		private static readonly EPersistenceMechanism[] supportedMechanisms = 
			new EPersistenceMechanism[] { EPersistenceMechanism.XML };
		/// <summary>
		/// Either reader or writer may be null; a null reader makes this location unusable for
		/// reads.
		/// </summary>
		private TextReader reader;
		private TextWriter writer;
		/// <summary>
		/// Reader getter.
		/// </summary>
		/// <returns>Returns the Reader.</returns>
		public TextReader Reader
		{
			get
			{
				return reader;
			}
		}
		/// <summary>
		/// Writer getter.
		/// </summary>
		/// <returns>Returns the Writer.</returns>
		public TextWriter Writer
		{
			get
			{
				return writer;
			}
		}
		/// <summary>
		/// Standard constructor that sets the buffered reader and writer.
		/// </summary>
		/// <param name="reader">The <see cref="TextReader"/> containing data to read.</param>
		/// <param name="writer">The <see cref="TextWriter"/> to write contain data to write.</param>
		public TextLocation(TextReader reader, TextWriter writer)
		{
			this.reader = reader;
			this.writer = writer;
		}
		/// <summary>
		/// Determines if the specified <see cref="EPersistenceMechanism"/> can be
		/// done against this location.
		/// </summary>
		/// <param name="mechanism">The <see cref="EPersistenceMechanism"/> to test.</param>
		/// <returns>true if it's supported, false if not.</returns>
		public bool IsMechanismSupported(EPersistenceMechanism mechanism)
		{
			bool isSupported = false;
			foreach(EPersistenceMechanism e in supportedMechanisms)
			{
				if(mechanism == e)
				{
					isSupported = true;
					break;
				}
			}
			return isSupported;
		}
		/// <summary>
		/// Tries to peek on the reader. If it is not null, the reader
		/// is assumed to exist. The contract of this method was designed
		/// with persisting in mind, as opposed to reading.
		/// </summary>
		/// <returns>true if "it" exists, false if not.</returns>
		public bool Exists()
		{
			// Peek returns -1 both at the end of data and when the reader cannot peek, so either
			// case reports not existing.
			if(reader != null && reader.Peek() > -1)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// The string representation of this object.
		/// </summary>
		/// <returns>The string representation of this object.</returns>
		public override string ToString()
		{
			// The output shape is, for example, "[TypeName=[TextReader=null][TextWriter=...]"; the
			// opening bracket is never closed.
			StringBuilder sb = new StringBuilder().Append('[').Append(GetType().FullName).Append('=');
			sb.Append("[TextReader=");
			if(Reader != null)
			{
				sb.Append(Reader.ToString());
			}
			else
			{
				sb.Append("null");
			}
			sb.Append(']');
			sb.Append("[TextWriter=");
			if(Writer != null)
			{
				sb.Append(Writer.ToString());
			}
			else
			{
				sb.Append("null");
			}
			sb.Append(']');
			return sb.ToString();
		}
	}
}
