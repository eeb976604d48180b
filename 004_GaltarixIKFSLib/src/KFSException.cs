/*
 * Base exception for the library, derived from RemotingException. When built, it records stack
 * frames as SerializableMiniStackFrame items and carries them through serialization. An inner
 * exception is passed to the base unchanged only when it is null or a serializable type from the
 * GAC; any other is replaced by a KFSWrappedException copy. Frames come from the inner exception's
 * trace when there is one, otherwise from the current call stack.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Serialization;
using Galtarix.IKFSLib.Diagnostics;

namespace Galtarix.IKFSLib
{
    [Serializable]
    public class KFSException : RemotingException
    {
        /// <summary>
        /// Frames captured at construction. The list is empty, not null, when the trace yields no
        /// frames, and it is restored from the "MiniFrames" key on deserialization.
        /// </summary>
        private IList<SerializableMiniStackFrame> _frames;

        #region Construction

        public KFSException()
        {
            InitTrace();
        }

        public KFSException(string message)
            : base(message)
        {
            InitTrace();
        }

        /// <summary>
        /// The base receives the wrapped copy, so it never holds a non-GAC or non-serializable
        /// inner type. InitTrace still reads the trace of the original inner exception.
        /// </summary>
        public KFSException(string message, Exception inner)
            : base(message, IsGacException(inner) ? inner : new KFSWrappedException(inner))
        {
            InitTrace(inner);
        }

        protected KFSException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // The cast must match the List type and the key written by GetObjectData.
            _frames = (List<SerializableMiniStackFrame>) info.GetValue("MiniFrames", typeof (List<SerializableMiniStackFrame>));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("MiniFrames", _frames);
        }

        #endregion

        public IEnumerable<SerializableMiniStackFrame> Frames
        {
            get { return _frames; }
        }

        private static bool IsGacException(Exception e)
        {
            // Null counts as GAC, so no KFSWrappedException is built from null. A GAC exception that
            // cannot be serialized is wrapped too, since it must cross the AppDomain.
            return e == null
                   || e.GetType().Assembly.GlobalAssemblyCache && e.GetType().IsSerializable;
        }

        private void InitTrace()
        {
            // A skip count of 2 drops this method and the constructor that called it, so the first
            // frame is whoever created the exception. For example, new KFSException("x") in method
            // M starts at M. Through a subclass such as KFSLicenseException, the first frame is
            // the subclass constructor.
            InitTrace(new StackTrace(2, true));
        }

        private void InitTrace(Exception inner)
        {
            // With no inner exception this behaves like the overload above. Otherwise the frames
            // are the inner exception's own trace, from where it was thrown to where it was
            // caught. The true argument asks for file and line information.
            InitTrace(inner == null ? new StackTrace(2, true) : new StackTrace(inner, true));
        }

        private void InitTrace(StackTrace stackTrace)
        {
            _frames = new List<SerializableMiniStackFrame>();
            StackFrame[] frames = stackTrace.GetFrames();
            if (frames == null)
            {
                return;
            }
            foreach (StackFrame frame in frames)
            {
                // Mono gives frames without a method (native or runtime frames); they are skipped.
                if (frame.GetMethod() == null)
                {
                    continue;
                }
                // The type name is an empty string, not null, when the method has no declaring
                // type.
                var type = "";
                Type declaringType = frame.GetMethod().DeclaringType;
                if (declaringType != null)
                {
                    type = declaringType.FullName;
                }
                string method = frame.GetMethod().Name;
                // Only the file name is kept, without its directory. Without debug symbols,
                // GetFileName gives null and the line number is 0.
                string file = Path.GetFileName(frame.GetFileName());
                int line = frame.GetFileLineNumber();
                _frames.Add(new SerializableMiniStackFrame(type, method, file, line));
            }
        }
    }
}
