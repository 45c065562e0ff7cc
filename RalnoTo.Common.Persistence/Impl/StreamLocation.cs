using System.IO;
using System.Text;

namespace RalnoTo.Common.Persistence.Impl
{
	/// <summary>
	/// A <see cref="ILocation"/> implementation for reading and writing from
	/// a stream.
	/// </summary>
	/// <remarks>
	/// This implementation does not try to close the stream. It is up to the
	/// client to close the stream.
	/// </remarks>
	internal class StreamLocation : ILocation
	{
		private static readonly EPersistenceMechanism[] supportedMechanisms = 
			new EPersistenceMechanism[] { EPersistenceMechanism.XML };
		/// <summary>
		/// The stream is held but never closed by this class; ownership stays with the caller.
		/// </summary>
		private Stream stream;
		/// <summary>
		/// Stream getter.
		/// </summary>
		/// <returns>Returns the Stream.</returns>
		public Stream Stream
		{
			get
			{
				return stream;
			}
		}
		/// <summary>
		/// Constructs a location that uses the specified stream.
		/// </summary>
		/// <param name="stream">The Stream to use.</param>
		public StreamLocation(Stream stream)
		{
			this.stream = stream;
		}
		/// <summary>
		/// Determines if the specified <see cref="EPersistenceMechanism"/> can be
		/// done against this location.
		/// </summary>
		/// <param name="mechanism">The <see cref="EPersistenceMechanism"/> to test.</param>
		/// <returns>true if the mechanism is supported, false if not.</returns>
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
		/// Determines if the length of the stream is greater than zero. If
		/// a stream returns it's length as greater than zero, then the 
		/// stream exists.
		/// </summary>
		/// <returns>true if the stream exists, false if not.</returns>
		public bool Exists()
		{
			// Streams that cannot seek have no Length and are taken to exist, and an empty but
			// valid stream reports as not existing.
			if(!stream.CanSeek || stream.Length > 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the string representation of this object.
		/// </summary>
		/// <returns>This object's string representation.</returns>
		public override string ToString()
		{
			// A null stream throws NullReferenceException here.
			return new StringBuilder().Append(GetType().FullName)
				.Append("[Stream=").Append(Stream.ToString()).Append("]").ToString();
		}
	}
}
