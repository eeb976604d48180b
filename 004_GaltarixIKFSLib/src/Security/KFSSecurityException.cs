/*
 * KFSException subtype for security that adds no members. Each constructor forwards to the
 * matching base one, so frame capture and wrapping of non-GAC inner exceptions are inherited. The
 * protected constructor is used when deserializing.
 */
using System;
using System.Runtime.Serialization;

namespace Galtarix.IKFSLib.Security
{
    [Serializable]
    public class KFSSecurityException : KFSException
    {
        #region Construction
        public KFSSecurityException()
        {
        }

        public KFSSecurityException(string message)
            : base(message)
        {
        }

        public KFSSecurityException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected KFSSecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
