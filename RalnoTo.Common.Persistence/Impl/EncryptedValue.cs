using System;
using RalnoTo.Common.Persistence.Attribute.Xml;

namespace RalnoTo.Common.Persistence.Impl
{
	/// <summary>
	/// A container object for encrypted and hash data.
	/// </summary>
	/// <remarks>
	/// An encrypted object is stored in the following
	/// XML format:
	/// 
	/// <code lang="XML">
	/// <![CDATA[
	/// <encrypted-data>
	///		<iv>base64 encoded initialization vector</iv>
	///		<hash>base64 encoded hash of the vector and the encrypted data</hash>
	///		base64 encoded encrypted data
	/// </encrypted-data>
	/// ]]>
	/// </code>
	/// </remarks>
	[XmlRoot("encrypted-data")]
	internal class EncryptedValue : IPersistable
	{
		/// <summary>
		/// The data is kept as bytes and exposed as base64 text only for XML serialization.
		/// </summary>
		private byte[] data;
		private byte[] hash;
		private byte[] iv;
		/// <summary>
		/// Property for the data as a base64 encoded string.
		/// </summary>
		[XmlText()]
		public string DataAsString
		{
			get
			{
				if(data != null)
				{
					return Convert.ToBase64String(data);
				}
				return null;
			}
			set
			{
				// A null string leaves the existing data unchanged rather than clearing it.
				if(value != null)
				{
					// Invalid base64 text throws FormatException during deserialization.
					data = Convert.FromBase64String(value);
				}
			}
		}
		/// <summary>
		/// Property for the data as a byte array. This
		/// must be a byte[] because this is the exact
		/// representation of encrypted data.
		/// </summary>
		[XmlIgnore()]
		public byte[] DataAsBytes
		{
			get
			{
				return data;
			}
			set
			{
				data = value;
			}
		}
		/// <summary>
		/// Property for the hash value data as a base64 encoded
		/// string.
		/// </summary>
		[XmlElement("hash")]
		public string HashAsString
		{
			get
			{
				if(hash != null)
				{
					return Convert.ToBase64String(hash);
				}
				return null;
			}
			set
			{
				// A missing hash element leaves the hash unchanged.
				if(value != null)
				{
					hash = Convert.FromBase64String(value);
				}
			}
		}
		/// <summary>
		/// Property for the hash data as a byte array.
		/// </summary>
		[XmlIgnore()]
		public byte[] HashAsBytes
		{
			get
			{
				return hash;
			}
			set
			{
				hash = value;
			}
		}
		/// <summary>
		/// Property for the initialization vector that the data was encrypted with, as a base64
		/// encoded string. Data written without one was encrypted with the algorithm's own vector,
		/// and its hash is of the data before encryption.
		/// </summary>
		[XmlElement("iv")]
		public string IVAsString
		{
			get
			{
				if(iv != null)
				{
					return Convert.ToBase64String(iv);
				}
				return null;
			}
			set
			{
				if(value != null)
				{
					iv = Convert.FromBase64String(value);
				}
			}
		}
		/// <summary>
		/// Property for the initialization vector as a byte array.
		/// </summary>
		[XmlIgnore()]
		public byte[] IVAsBytes
		{
			get
			{
				return iv;
			}
			set
			{
				iv = value;
			}
		}
		/// <summary>
		/// Property for the version of this object. This
		/// is always 1.0.
		/// </summary>
		public string Version
		{
			get
			{
				// The setter ignores input, so a stored version never changes the value reported
				// here.
				return "1.0";
			}
			set
			{}
		}
		/// <summary>
		/// Default constructor for building an encryted object. A serializer
		/// would typically use this.
		/// </summary>
		public EncryptedValue()
		{}
		/// <summary>
		/// Constructor for building an encrypted value object in one step.
		/// </summary>
		public EncryptedValue(byte[] data, byte[] hash)
		{
			this.data = data;
			this.hash = hash;
		}
	}
}
