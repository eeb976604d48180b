/*
 * Creates a separate AppDomain named "KFS" whose base folder is the install path read from the
 * local-machine registry, then builds an interface manager inside that domain and returns the
 * interface it exposes. InitializeAppDomain must run before GetMarshalledInterface, because the
 * latter reads the static appDomain field, which stays null until the domain exists.
 * ResolveAssemblyPath has the shape of an assembly-resolve handler: it reads the same registry
 * value and loads a DLL named after the requested assembly from that path's KFS subfolder.
 */
using Microsoft.Win32;
using System;
using System.Reflection;
using Galtarix.IKFSLib;

namespace Galtarix.KFSNative
{
    // ***************************************************************************
    // *** CLASS: AppDomainMarshaller
    // ***************************************************************************
    internal static class AppDomainMarshaller
    {

        // ***************************************************************************
        // *** METHOD: InitializeAppDomain
        // ***************************************************************************
        public static void InitializeAppDomain()
        {
            AppDomainSetup setup = null;
            AppDomain domain = null;
            string apppath = null;
            RegistryKey key = null;

            // The domain is created once; later calls keep the first one and skip the registry
            // read.
            if (appDomain == null)
            {
                // *** Get AscentCapture Installed Path
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Galtarix Image Products\Ascent Capture\3.0");
                // GetValue returns object, so the value is cast to string.
                apppath = (string)key.GetValue("ExePath");
                key.Close();

                setup = new AppDomainSetup();

                // *** Point the AppBase to our app
                setup.ApplicationBase = apppath;
                // PrivateBinPath is relative to ApplicationBase, so the new domain also probes
                // apppath\KFS for assemblies.
                setup.PrivateBinPath = @"KFS";

                domain = AppDomain.CreateDomain("KFS", null, setup);

                // The field is set only after CreateDomain returns, so if any earlier step throws,
                // the next call tries again.
                appDomain = domain;
            }
        }


        // ***************************************************************************
        // *** METHOD: ResolveAssemblyPath
        // ***************************************************************************
        public static Assembly ResolveAssemblyPath(object sender, ResolveEventArgs args)
        {
        // *** Resolve an Assembly in a special path 
            AssemblyName objAssemName=null;
            string apppath = null;
            Assembly assem = null;
            RegistryKey key = null;

            objAssemName = new AssemblyName(args.Name);

            key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Galtarix Image Products\Ascent Capture\3.0");
            apppath = (string)key.GetValue("ExePath");
            key.Close();

            Console.WriteLine("Try to load: " + System.IO.Path.Combine(apppath, "KFS", objAssemName.Name + ".dll"));
            assem = Assembly.LoadFile(System.IO.Path.Combine(apppath, "KFS", objAssemName.Name + ".dll"));
            Console.WriteLine("Loaded: " + System.IO.Path.Combine(apppath, "KFS", objAssemName.Name + ".dll"));

            return assem;
        }



        // ***************************************************************************
        // *** METHOD: GetMarshalledInterface
        // ***************************************************************************
        public static IKFSInterface GetMarshalledInterface()
        {
            // *** Create the interface manager inside the KFS AppDomain.
            IKFSInterfaceManager kfsMgr=null;

            // The manager type is created inside the KFS domain, not the caller's, so that
            // domain's base path and KFS probing folder apply when its assembly is loaded.
            kfsMgr = (IKFSInterfaceManager)appDomain.CreateInstanceAndUnwrap("Galtarix.VelmeNix", "Galtarix.VelmeNix.KFSInterfaceManager");

            IKFSInterface objKFSInterface = kfsMgr.KFSInterface;

            return objKFSInterface;
        }

        /// <summary>
        /// Shared by InitializeAppDomain, which fills it, and GetMarshalledInterface, which reads
        /// it.
        /// </summary>
        internal static AppDomain appDomain = null;
    }
}
