// Stand-in for the pieces of the Visual C++ runtime that a mixed C++/CLI DLL links in (msvcmrt's
// <CrtImplementationDetails>, the std:: helpers and msclr's marshal_as): only what Module1's
// start-up/shutdown block and msclr/interop call, in their plainest form. This build has no native
// code and no per-process initializers, so nothing calls the block; it stays compiled as it was.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop
{
    internal class Progress
    {
        internal enum State { DoingNothing }
    }

    /// <summary>The loader's state; its first member is the slot holding the load-error message.</summary>
    internal struct LanguageSupport
    {
        internal GcHandleSlot errorMessage;
    }

    internal class ThisModule
    {
    }
}

namespace Standard
{
    internal struct _Container_base_aux
    {
    }

    internal unsafe struct StringWrapper
    {
        internal sbyte* _Ptr;
    }
}

/// <summary>The low 32 bits of a GCHandle, as the start-up code stores it.</summary>
internal struct GcHandleSlot
{
    internal int handle;
}

internal struct _EXCEPTION_POINTERS
{
}

internal enum __enative_startup_state { __uninitialized }

internal partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;

    /// <summary>Per-process initializers ran, native initializers ran, cleanup is due, _cexit is due.</summary>
    internal static bool InitializedPerProcess, InitializedNative, CleanupRequired, CexitRequired;

    /// <summary>Number of app domains that loaded the module.</summary>
    internal static int LoadedDomainCount;

    /// <summary>The module's at-exit list: capacity, begin and end (encoded pointers).</summary>
    internal static uint __exit_list_size;
    internal static unsafe delegate*<void>* __onexitbegin_m, __onexitend_m;

    /// <summary>Whether the module has per-process initializers: none in a managed build.</summary>
    internal static bool HasPerProcess() { return false; }

    /// <summary>Whether the module has native code to start: none in a managed build.</summary>
    internal static bool HasNative() { return false; }

    /// <summary>Initializes the default domain's part of the module.</summary>
    internal static void InitializeDefaultDomain() { InitializedPerProcess = true; InitializedNative = true; }

    /// <summary>Initializes the module in this domain.</summary>
    internal static unsafe void InitializeModule(Interop.LanguageSupport* pT)
    {
        if (ShouldRunStartup()) {
            InitializeDefaultAppDomain(pT);
        }
        ExitPending = 1;
    }

    /// <summary>Uninitializes the default domain's part of the module.</summary>
    internal static void UninitializeDefaultDomain() { InitializedPerProcess = false; InitializedNative = false; }

    internal static unsafe void AllocManagedHandle(object value)
    {
        ManagedHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static unsafe object GetManagedHandleTarget()
    {
        return ManagedHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(ManagedHandle)).Target;
    }

    internal static unsafe void FreeManagedHandle()
    {
        if (ManagedHandle != null) {
            GCHandle.FromIntPtr(new IntPtr(ManagedHandle)).Free();
            ManagedHandle = null;
        }
    }

    internal static unsafe void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    internal static unsafe void _exit_callback()
    {
        RunExitList(ref __onexitbegin_m, ref __onexitend_m);
    }

    /// <summary>Calls the registered functions last to first, then frees the list.</summary>
    private static unsafe void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end)
    {
        if (begin == null) {
            return;
        }
        delegate*<void>* first = (delegate*<void>*)_decode_pointer(begin);
        for (delegate*<void>* entry = (delegate*<void>*)_decode_pointer(end) - 1; entry >= first; entry--) {
            if (*entry != null) {
                (*entry)();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(first));
        begin = end = null;
    }

    /// <summary>The C runtime's free.</summary>
    internal static unsafe void free(void* pointer)
    {
        Marshal.FreeHGlobal(new IntPtr(pointer));
    }
}

namespace msclr.interop
{
    internal partial class marshal_context
    {
        public partial class MarshalHelper
        {
            /// <summary>Copies the string to native UTF-16 owned by the context's clean-up list.</summary>
            public static unsafe char* marshal_as(string* _from, LinkedList<object> _clean_up_list)
            {
                char* _to;
                _clean_up_list.AddLast(new UnicodeStringHandle(&_to, *_from));
                return _to;
            }
        }
    }
}
