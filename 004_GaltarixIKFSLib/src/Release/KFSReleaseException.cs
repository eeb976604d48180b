/*
 * KFSException subtype that adds a flag marking a known KFX API error. The flag is kept through
 * serialization and exposed both through a property and through Data. Constructors without the
 * flag behave like the plain KFSException ones, including frame capture and inner exception
 * wrapping.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Galtarix.IKFSLib.Release
{
    [Serializable]
    public class KFSReleaseException : KFSException
    {
        /// <summary>
        /// Set only by the two constructors taking the flag, and kept when serialized; false otherwise.
        /// </summary>
        protected bool isKnownKfxApiError;

        #region Construction
        public KFSReleaseException()
        {
        }

        public KFSReleaseException(string message)
            : base(message)
        {
        }

        public KFSReleaseException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public KFSReleaseException(string message, Exception inner, bool isKnownKfxApiError)
            : base(message, inner)
        {
            this.isKnownKfxApiError = isKnownKfxApiError;
        }

        public KFSReleaseException(string message, bool isKnownKfxApiError)
            : base(message)
        {
            this.isKnownKfxApiError = isKnownKfxApiError;
        }

        protected KFSReleaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the key written by GetObjectData. A serialized stream without that key makes
            // GetBoolean throw SerializationException.
            isKnownKfxApiError = info.GetBoolean("isKnownKfxApiError");
        }
        #endregion

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("isKnownKfxApiError", isKnownKfxApiError);
        }

        public bool IsKnownKfxApiError
        {
            get { return isKnownKfxApiError; }
        }

        /// <summary>
        /// Each read builds a new dictionary holding only the "IsKnownKfxApiError" entry. Anything
        /// a caller adds to the returned dictionary is not kept, and the base exception's Data
        /// entries are not visible through this property.
        /// </summary>
        public override System.Collections.IDictionary Data
        {
            get
            {
                System.Collections.IDictionary innerData = new Dictionary<string, int>();
                int isKnownError = isKnownKfxApiError ? 0 : 1;
                innerData.Add("IsKnownKfxApiError", isKnownError);
                return innerData;
            }
        }
    }
}
