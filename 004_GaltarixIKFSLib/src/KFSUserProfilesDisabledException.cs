/*
 * KFSException subtype with no members of its own. Each constructor forwards to the matching
 * KFSException one, so it captures stack frames and wraps non-GAC inner exceptions the same way.
 * The protected constructor restores it on deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Galtarix.IKFSLib
{
    [Serializable]
    public class KFSUserProfilesDisabledException : KFSException
    {
        #region Construction
        public KFSUserProfilesDisabledException ()
        {
        }

        public KFSUserProfilesDisabledException ( string message )
            : base ( message )
        {
        }

        public KFSUserProfilesDisabledException ( string message,  Exception inner )
            : base ( message, inner )
        {
        }

        protected KFSUserProfilesDisabledException ( SerializationInfo info, StreamingContext context )
            : base ( info, context )
        {
        }
        #endregion
    }
}
