using System.IO;
using System.Text;

namespace RalnoTo.Common.Persistence.Impl
{
	/// <summary>
	/// A <see cref="ILocation"/> interface implementation for persisting to
	/// a file.
	/// </summary>
	internal class FileLocation : ILocation
	{

		/// <summary>
		/// Only XML is supported; this array is shared by all instances and never changed.
		/// </summary>
		private static readonly EPersistenceMechanism[] supportedMechanisms = 
			new EPersistenceMechanism [] { EPersistenceMechanism.XML };

		private string filename;
		/// <summary>
		/// Returns the filename of the object.
		/// </summary>
		public string Filename
		{
			get
			{
				return filename;
			}
		}
		/// <summary>
		/// Standard constructor for a file location.  It doesn't do any special
		/// checking to be certain that the file is valid.
		/// </summary>
		/// <param name="filename">A string representing the file
		///     location</param>
		public FileLocation(string filename)
		{
			// The filename is stored as given; a null or invalid path only fails when the file is
			// used.
			this.filename = filename;
		}
		/// <summary>
		/// Determines if the specified <see cref="EPersistenceMechanism"/> can be
		/// done against this location.
		/// </summary>
		/// <param name="mechanism">The <see cref="EPersistenceMechanism"/> to test.</param>
		/// <returns><c>true</c> if it can, <c>false</c> if not.</returns>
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
		/// Returns a <c>true</c> if the file specified exists, false if not.
		/// </summary>
		/// <returns><c>true</c> if it exists, <c>false</c> if the file does not exist.</returns>
		public bool Exists()
		{
			// File.Exists returns false rather than throwing for null, empty or inaccessible
			// paths.
			return File.Exists(this.filename);
		}
		/// <summary>
		/// Returns a <c>String</c> of this object's contents.
		/// </summary>
		/// <returns>A string representation of this object.</returns>
		public override string ToString()
		{
			return new StringBuilder().Append(this.GetType().FullName)
				.Append("[Filename=").Append(Filename).Append("]").ToString();
		}
	}
}
