/*
 * Lazily creates one IKFSInterface for the whole process and caches it. It does this by loading a
 * version-specific assembly through reflection and creating that assembly's KFSInterface class.
 * Instance callers read KFSInterface, which forwards to the static KFSInterfaceInternal, so every
 * manager shares the same object. On first access, CreateKFSInterface picks an assembly from the
 * version number. GetKCAssembly builds the assembly's name and loads it, and the two-argument
 * CreateKFSInterface builds the class name and creates the instance.
 */
using System.Reflection;
using Galtarix.IKFSLib;

namespace Galtarix.VelmeNix
{
    public class KFSInterfaceManager : KFSObject, IKFSInterfaceManager
    {
        private const int Version8 = 8;
        private const int Version8SP4 = 4;
        private const int Version9 = 9;
        /// <summary>
        /// This is shared by all instances and stays null until a read of KFSInterfaceInternal
        /// produces an interface.
        /// </summary>
        protected static IKFSInterface kfsInterface = null;

        public IKFSInterface KFSInterface
        {
            get { return KFSInterfaceInternal; }
        }

        internal static IKFSInterface KFSInterfaceInternal
        {
            get
            {
                // A null result is not remembered, so if creation yields null, the next read tries
                // the load and creation again.
                if (kfsInterface == null)
                {
                    kfsInterface = CreateKFSInterface();
                }

                return kfsInterface;
            }
        }

        private static IKFSInterface CreateKFSInterface()
        {
            int version = Version8;

            Assembly kcAssembly = null;
            // Version 8 selects the KC8 assembly and 9 or above selects KC9. Any other value
            // leaves kcAssembly null, so nothing is loaded and null is returned.
            if (version == Version8)
            {
                kcAssembly = KC8Assembly;
            }
            else if (version >= Version9)
            {
                kcAssembly = KC9Assembly;
            }

            IKFSInterface kfsInterface = null;
            if (kcAssembly != null)
            {
                kfsInterface = CreateKFSInterface(kcAssembly, version);
            }

            return kfsInterface;
        }

        private static Assembly KC8Assembly
        {
            get
            {
                Assembly assembly = GetKCAssembly(Version8);

                return assembly;
            }
        }

        private static Assembly KC9Assembly
        {
            get
            {
                Assembly assembly = GetKCAssembly(Version9);

                return assembly;
            }
        }

        private static Assembly GetKCAssembly(int majorVersion)
        {
            // For example, 9 becomes "KC9", which the string overload then turns into the full
            // assembly name.
            string versionString = string.Format("KC{0}", majorVersion);
            Assembly assembly = GetKCAssembly(versionString);

            return assembly;
        }

        private static Assembly GetKCAssembly(string versionString)
        {
            // For example, major version 8 loads the assembly "Galtarix.VelmeNix.KC8"; Assembly.Load
            // throws if it cannot be found.
            string assemblyName = string.Format("Galtarix.VelmeNix.{0}", versionString);
            Assembly assembly = Assembly.Load(assemblyName);

            return assembly;
        }

        private static IKFSInterface CreateKFSInterface(Assembly assembly, int majorVersion)
        {
            // For example, version 8 creates "Galtarix.VelmeNix.KC8.KFSInterface"; CreateInstance
            // returns null if the type is missing, and the cast throws if the type does not
            // implement IKFSInterface.
            string className = string.Format("Galtarix.VelmeNix.KC{0}.KFSInterface", majorVersion);
            IKFSInterface kfsInterface = (IKFSInterface)assembly.CreateInstance(className);

            return kfsInterface;
        }
        
    }
}
