using System;
using System.IO;
using Galtarix.Tests.Server;
using Microsoft.Win32;

namespace Galtarix.Tests.Jni
{
    /// <summary>
    /// Plays the Java server for the bridge's tests: the install key points the bridge at the server
    /// library built beside the tests (over the capture stand-in's sample install, CaptureSample), one
    /// stand-in JVM loads the bridge (JNI_OnLoad), and the helpers build Java arguments and read
    /// what comes back.
    /// </summary>
    internal static unsafe class JavaServer
    {
        internal const string P = JavaVirtualMachine.Package;
        internal static readonly JavaVirtualMachine Vm;
        internal static readonly int Loaded;

        static JavaServer()
        {
            CaptureSample.Use();
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(CaptureSample.LocalPath, "registry"));
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Galtarix Image Products\Ascent Capture\3.0"))
            {
                key.SetValue("ExePath", AppDomain.CurrentDomain.BaseDirectory);
            }
            Vm = new JavaVirtualMachine();
            Loaded = Module1.JNI_OnLoad(Vm.Vm, null);
        }

        internal static JNIEnv_* Env => Vm.Env;

        internal static _jobject* Self => Vm.NewLocalRef(Vm.New("java/lang/Object"));

        internal static _jobject* Java(object value) => Vm.NewLocalRef(value);

        internal static object Get(_jobject* reference) => Vm.Deref(reference);

        internal static JavaObject[] List(_jobject* reference) => ((JavaObject)Vm.Deref(reference)).List().ConvertAll(e => (JavaObject)e).ToArray();

        internal static object[] Items(object javaList) => ((JavaObject)javaList).List().ToArray();

        /// <summary>The Java exception the last native call left pending (cleared), or null.</summary>
        internal static JavaObject Thrown()
        {
            JavaObject exception = Vm.PendingException;
            Vm.PendingException = null;
            return exception;
        }

        internal static _jobject* User(string id, string name, int profileId)
        {
            JavaObject user = Vm.New(P + "security/KFSUser", id, name, null, false, false, false, false);
            user["userID"] = id;
            user["profileID"] = profileId;
            return Java(user);
        }
    }
}
