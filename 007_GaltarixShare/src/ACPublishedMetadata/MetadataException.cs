/*
 * Defines the exceptions of the published-metadata reader, all derived from MetadataException. A
 * caller can therefore catch the whole family in one clause or single out one case, as
 * MetadataManager does with the refresh-in-progress and lock-timeout cases to keep serving data it
 * already loaded. Each subtype builds its message from fixed text plus the offending name, path or
 * ID. Each pairs [Serializable] with a protected serialization constructor, which binary
 * serialization needs to rebuild the object in another AppDomain.
 */
using System;
using System.Runtime.Serialization;

namespace Galtarix.Share.ACPublishedMetadata
{
	/// <summary>
	/// Base of every error that the published metadata reports. Serializable, since it crosses the
	/// AppDomain of the server library.
	/// </summary>
	[Serializable]
	public class MetadataException : Exception
	{
		public MetadataException(string message) : base(message) { }

		/// <summary>
		/// Copies the inner exception's message as its own and keeps inner for its stack; inner
		/// must not be null, since its Message is read first.
		/// </summary>
		public MetadataException(Exception inner) : base(inner.Message, inner) { }

		/// <summary>
		/// Deserialization path: restores the message and inner exception; no subclass here adds
		/// fields, so each subclass's version only chains to this one.
		/// </summary>
		protected MetadataException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>The metadata lock could not be taken in time.</summary>
	[Serializable]
	public class TimeOutException : MetadataException
	{
		public TimeOutException() : base("Timed out waiting for the published metadata lock.") { }

		protected TimeOutException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>The signal file exists: the catalog is being rewritten.</summary>
	[Serializable]
	public class BatchCatRefreshingInProgressException : MetadataException
	{
		public BatchCatRefreshingInProgressException() : base("The batch catalog is being refreshed.") { }

		protected BatchCatRefreshingInProgressException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// Here and in the types below, the name, path or ID lives only in the message text; no
	/// property keeps it apart for callers.
	/// </summary>
	[Serializable]
	public class MissingCatalogException : MetadataException
	{
		public MissingCatalogException(string path) : base("The batch catalog is missing: " + path) { }

		protected MissingCatalogException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class InvalidXMLDataException : MetadataException
	{
		public InvalidXMLDataException(string message) : base(message) { }

		protected InvalidXMLDataException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class NotExistBatchClassNameException : MetadataException
	{
		public NotExistBatchClassNameException(string name) : base("No published batch class named " + name) { }

		protected NotExistBatchClassNameException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class NotExistProcessUniqueIDException : MetadataException
	{
		public NotExistProcessUniqueIDException(string uniqueID) : base("No process with unique ID " + uniqueID) { }

		protected NotExistProcessUniqueIDException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class NotExistDocumentClassNameException : MetadataException
	{
		public NotExistDocumentClassNameException(string name) : base("No document class named " + name) { }

		protected NotExistDocumentClassNameException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class NotExistFunctionNameException : MetadataException
	{
		public NotExistFunctionNameException(string name) : base("No function named " + name) { }

		protected NotExistFunctionNameException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class InvalidPathException : MetadataException
	{
		public InvalidPathException(string path) : base("File not found: " + path) { }

		protected InvalidPathException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// String concatenation turns a null userID into an empty string, so the message then ends with
	/// the colon and space.
	/// </summary>
	[Serializable]
	public class InvalidUserException : MetadataException
	{
		public InvalidUserException(string userID) : base("Unknown user or group: " + userID) { }

		protected InvalidUserException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
