/*
 * KFSException subtype for validation with no members of its own. Its constructors forward to the
 * matching base ones, including the protected one used for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Galtarix.IKFSLib.Validation {
	[Serializable]
	public class KFSValidationException : KFSException {
		public KFSValidationException() { }
		public KFSValidationException(string message) : base(message) { }
		public KFSValidationException(string message, Exception inner) : 
			base(message, inner) { 
		}
		protected KFSValidationException(SerializationInfo info, StreamingContext context) : 
			base(info, context) {
		}
	}
}
