/*
 * KFSException subtype for licensing that adds no members. Every constructor forwards to the
 * matching KFSException one, so stack frames and inner exception wrapping behave as in the base.
 * The protected constructor serves deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Galtarix.IKFSLib.Licensing
{
    [Serializable]
    public class KFSLicenseException : KFSException
    {
        #region Construction
        public KFSLicenseException()
        {
        }

        public KFSLicenseException(string message)
            : base(message)
        {
        }

        public KFSLicenseException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected KFSLicenseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
