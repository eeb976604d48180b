/*
 * Holds one stack frame reduced to four values (declaring type name, method name, file name and
 * line number) in a form that implements ISerializable, so it can be stored in and carried with
 * KFSException. The values are set once by a constructor and are read-only afterwards. The
 * deserializing constructor and GetObjectData must use the same four keys.
 */
using System;
using System.Runtime.Serialization;

namespace Galtarix.IKFSLib.Diagnostics
{
    // Can't use StackFrame objects because they require
    // FileIOPermission with Unrestricted = true. 
    
    [Serializable]
    public class SerializableMiniStackFrame : ISerializable
    {
        /// <summary>
        /// Deserialization constructor. It reads the keys written by GetObjectData, so renaming a
        /// key in only one of the two places breaks deserialization.
        /// </summary>
        public SerializableMiniStackFrame(SerializationInfo info, StreamingContext context)
        {
            Type = info.GetString("Type");
            Method = info.GetString("Method");
            File = info.GetString("File");
            Line = info.GetInt32("Line");
        }

        #region Public Interface

        public SerializableMiniStackFrame(string type, string method, string file, int line)
        {
            Type = type;
            Method = method;
            File = file;
            Line = line;
        }

        public string Type { get; private set; }
        public string Method { get; private set; }
        public string File { get; private set; }
        public int Line { get; private set; }

        #endregion

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Type", Type);
            info.AddValue("Method", Method);
            info.AddValue("File", File);
            info.AddValue("Line", Line);
        }
        #endregion
    }
}
