using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Serialization;

namespace Galtarix.IKFSLib
{
    /// <summary>
    /// Used because some exceptions cannot be deserialized across AppDomain boundaries because their
    /// type is from a private Assembly. Carries the given Exception's message, data, source, help link
    /// and combined stack trace instead.
    /// </summary>
    [Serializable]
    internal class KFSWrappedException : RemotingException
    {
        private IDictionary _data;
        private string _stackTrace;

        /// <summary>
        /// Traces are joined deepest first: for e with inner A whose inner is B, the text is B,
        /// then A, then e.
        /// </summary>
        public KFSWrappedException(Exception e)
            : base(e.Message)
        {
            _data = e.Data;
            _stackTrace = e.StackTrace;
            Source = e.Source;
            HelpLink = e.HelpLink;
            for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
            {
                // A null inner trace adds nothing, as string concatenation treats null as empty.
                _stackTrace = inner.StackTrace + _stackTrace;
            }
        }

        protected KFSWrappedException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            _data = (IDictionary) info.GetValue("_data", typeof (IDictionary));
            _stackTrace = info.GetString("_stackTrace");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("_data", _data);
            info.AddValue("_stackTrace", _stackTrace);
        }

        /// <summary>
        /// These overrides make Data and StackTrace return the carried values instead of ones from
        /// this wrapper.
        /// </summary>
        public override IDictionary Data
        {
            get { return _data; }
        }

        public override string StackTrace
        {
            get { return _stackTrace; }
        }
    }
}
