/*
 * KFSException subtype for the FormTypes namespace. It adds nothing of its own; each constructor
 * passes straight to the matching base one, including the protected constructor used when
 * deserializing.
 */
using System;
using System.Runtime.Serialization;
using Galtarix.IKFSLib;

namespace Galtarix.IKFSLib.FormTypes {

	[Serializable]
	public class KFSSchemaException : KFSException {
    public KFSSchemaException() {
    }

    public KFSSchemaException(string message )
      :base( message ) {
    }

    public KFSSchemaException(string message, Exception inner )
      :base( message, inner ) {
    }

    protected KFSSchemaException( SerializationInfo info, StreamingContext context )
      :base( info, context ) {
    }
	}
}
