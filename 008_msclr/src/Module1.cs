internal partial class Module1 {
    /// <summary>
    /// Set to 1 by the first OnAppDomainUnload call that gets through the atomic exchange, so any
    /// later call skips the unload work. ResetExitGuard puts it back to 0. FixedAddressValueType
    /// keeps each of these statics at one address for the app domain's lifetime, so its address can
    /// be passed to native code and stay valid.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int ExitGuard;

    /// <summary>
    /// Progress state for unloading. ResetUnloadProgress is the only method here that writes it,
    /// and it sets the state to DoingNothing.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Interop.Progress.State UnloadProgress;

    /// <summary>
    /// ClearExitHooked sets this to false. No method here sets it to true.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool ExitHooked;

    /// <summary>
    /// Progress state for shutdown. ResetShutdownProgress puts it back to DoingNothing.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Interop.Progress.State ShutdownProgress;

    /// <summary>
    /// OnAppDomainUnload does its work only while this is nonzero. ResetExitPending sets it to 0,
    /// which turns a later unload event into a no-op.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int ExitPending;

    /// <summary>
    /// Progress state for loading. ResetLoadProgress returns it to DoingNothing.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Interop.Progress.State LoadProgress;

    /// <summary>
    /// Progress state for registration. ResetRegisterProgress returns it to DoingNothing.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Interop.Progress.State RegisterProgress;

    /// <summary>
    /// Capacity of the per-app-domain at-exit list, counted in entries rather than bytes.
    /// _initatexit_app_domain sets it to 32 when it allocates the list.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Start of the per-app-domain at-exit list. It is stored only after passing through
    /// _encode_pointer, so a reader has to call _decode_pointer before dereferencing it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// End of the used part of the at-exit list, in the same encoded form as the start. It equals
    /// the start pointer while the list is empty, as it is right after _initatexit_app_domain.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw value of the GCHandle whose target is the lock object, or null when there is none.
    /// GetManagedHandleValue turns this pointer back into a GCHandle.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* ManagedHandle;

    /// <summary>
    /// Nesting count for the lock object. EnsureLockObject raises it, while ReleaseLockScope and
    /// DecrementLockDepth lower it. The handle is freed when it comes back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int LockDepth;

    /// <summary>
    /// This has no DllImport library name. MethodImplOptions.Unmanaged marks its implementation as
    /// native code, and PreserveSig returns the native result as is.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// C runtime routine that reports the given runtime error number and ends the process. Code
    /// after a call to it does not run.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int errorNumber);

    /// <summary>
    /// Native routine with no DllImport library, like _getFiberPtrId. In the C runtime it sets up
    /// the buffer-overrun security cookie.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Win32 Sleep blocks the calling thread for at least the given number of milliseconds. A value
    /// of 0 gives up the rest of the current time slice.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint milliseconds);

    /// <summary>
    /// TryLoadNativeModule's catch blocks call this with the text read back from the GC handle
    /// slot. The inner exception is the caught one, or null for a throw that is not a
    /// System.Exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string message, System.Exception innerException);

    [System.Runtime.InteropServices.DllImport("msvcm80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string message);

    [System.Runtime.InteropServices.DllImport("msvcm80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void InvokeNativeRoutine();

    /// <summary>
    /// OnLoadFailureCleanup passes the original load failure as the first argument and the
    /// exception raised during cleanup as the second, or null as the second.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException);

    /// <summary>
    /// RegisterUnloadEvents passes an EventHandler bound to OnAppDomainUnload, whose (object,
    /// EventArgs) signature matches the delegate.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void RegisterModuleUninitializer(System.EventHandler handler);

    /// <summary>
    /// C runtime exit processing: it runs registered exit routines and flushes streams without
    /// ending the process. OnProcessExit calls it only while CexitRequired is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    /// <summary>
    /// C runtime pointer encoding combines the pointer with a per-process value. Only
    /// _decode_pointer in the same process gives the original back. The at-exit list heads are
    /// stored through this.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* pointer);

    /// <summary>
    /// Inverse of _encode_pointer. Decoding a value that was never encoded gives a meaningless
    /// pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* pointer);

    /// <summary>
    /// Returns the encoded form of null. An encoded slot meant to be empty therefore has to be
    /// compared with this value, not with zero.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();

    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

    /// <summary>
    /// Native allocation of the given byte count, which a uint limits to below 4 GB. It is meant to
    /// be paired with FreeNativeMemory.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* AllocateNativeMemory(uint size);

    /// <summary>
    /// Win32 conversion from UTF-16 to the given code page. With multiByteCount 0 it writes nothing
    /// and returns the byte count needed. A wideCharCount of -1 reads up to and including the
    /// terminating null.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WideCharToMultiByte(uint codePage, uint flags, char* wideChars, int wideCharCount, sbyte* multiBytes, int multiByteCount, sbyte* defaultChar, int* usedDefaultChar);

    /// <summary>
    /// Counts the 16-bit characters before the terminating null, not counting the null. For
    /// example, "abc" gives 3.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint wcslen(char* text);

    [System.Runtime.InteropServices.DllImport("msvcm80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FreeNativeMemory(void* pointer);

    /// <summary>
    /// C++ operator delete from the C runtime. Passing null does nothing, which FreeStringWrapper
    /// relies on after ReleaseStringWrapperPointer has cleared the pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* pointer);

    /// <summary>
    /// C runtime handler that is reached when a pure virtual function is called through a partly
    /// constructed or destroyed object. By default it ends the process.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();

    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* exceptionObject, int state);

    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

    [System.Runtime.InteropServices.DllImport("msvcr80.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjustments, void* buildObject);

    /// <summary>
    /// uint.MaxValue is the marker for a DllMain reason that has not been set. Any other value,
    /// including 0, counts as set.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllMainReasonSet() {
        return __native_dllmain_reason != uint.MaxValue;
    }

    /// <summary>
    /// The value 1 is the Windows DLL_PROCESS_ATTACH reason code.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessAttach() {
        return __native_dllmain_reason == 1u;
    }

    /// <summary>
    /// The value 0 is the Windows DLL_PROCESS_DETACH reason code. That is why 0 means "set" in
    /// IsDllMainReasonSet and does not mean "unset".
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessDetach() {
        return __native_dllmain_reason == 0u;
    }

    /// <summary>
    /// This uses the same uint.MaxValue marker as the DllMain reason, applied to a second reason
    /// field.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsVcclritReasonSet() {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    /// <summary>
    /// Returns false only when the DllMain reason is exactly 0 or 1 and the other reason is still
    /// unset. For example, reason 1 with the other reason at uint.MaxValue gives false. Reason 2
    /// gives true, and an unset DllMain reason gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNativeShutdownPending() {
        if (__native_dllmain_reason == uint.MaxValue) {
            return true;
        } else {
            if (__native_vcclrit_reason != uint.MaxValue) {
                return true;
            } else {
                return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
            }
        }
    }

    /// <summary>
    /// The cookie is ignored and the result is always 0. The int signature fits the callback shape
    /// that OnProcessExit also uses.
    /// </summary>
    internal static unsafe int NoOpCookieCallback(void* cookie) {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ShouldRunStartup() {
        // Startup runs in one of two cases. The first is HasPerProcess() holding while
        // InitializedPerProcess is clear. The second is HasNative() holding while
        // InitializedNative is clear and native startup is still uninitialized.
        return (HasPerProcess() && !InitializedPerProcess) || (HasNative() && !InitializedNative && (__native_startup_state == __enative_startup_state.__uninitialized));
    }

    /// <summary>
    /// Reads CleanupRequired without changing it.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsCleanupRequired() {
        return CleanupRequired;
    }

    internal static void ResetExitPending() {
        ExitPending = 0;
    }

    internal static void ResetExitGuard() {
        ExitGuard = 0;
    }

    internal static void ClearExitHooked() {
        ExitHooked = false;
    }

    /// <summary>
    /// Each Reset*Progress method overwrites its state with DoingNothing without looking at the
    /// current value, so calling one twice has the same effect as calling it once.
    /// </summary>
    internal static void ResetLoadProgress() {
        LoadProgress = Interop.Progress.State.DoingNothing;
    }

    internal static void ResetShutdownProgress() {
        ShutdownProgress = Interop.Progress.State.DoingNothing;
    }

    internal static void ResetRegisterProgress() {
        RegisterProgress = Interop.Progress.State.DoingNothing;
    }

    internal static void ResetUnloadProgress() {
        UnloadProgress = Interop.Progress.State.DoingNothing;
    }

    /// <summary>
    /// The slot's text is replaced before InitializeDefaultDomain runs. A later GetGcHandleTarget
    /// on the same slot, such as the one in TryLoadNativeModule's catch, then reports this step
    /// until another step overwrites the text.
    /// </summary>
    internal static unsafe void InitializeDefaultAppDomain(Interop.LanguageSupport* pT) {
        SetGcHandleTarget((GcHandleSlot*)pT, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    /// <summary>
    /// The slot's message is set first, so a failure while registering is reported with the
    /// registration text. The uninitializer is OnAppDomainUnload, which acts only when ExitPending
    /// is nonzero.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(Interop.LanguageSupport* pT) {
        SetGcHandleTarget((GcHandleSlot*)pT, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(Module1.OnAppDomainUnload));
    }

    /// <summary>
    /// OnLoadFailureCleanup uses this entry point, while OnAppDomainUnload calls _app_exit_callback
    /// directly. The two paths run the same callback.
    /// </summary>
    internal static void InvokeAppExitCallback() {
        _app_exit_callback();
    }

    /// <summary>
    /// This is the process-exit hook. It runs the exit callback and then clears the startup flags.
    /// The C runtime's _cexit is called, and the startup state reset to uninitialized, only when
    /// CexitRequired was set. The reset is what lets ShouldRunStartup pass again later.
    /// </summary>
    internal static unsafe int OnProcessExit(void* cookie) {
        // The exit callback runs before any flag is cleared, so during the callback
        // InitializedPerProcess and InitializedNative still read as true.
        _exit_callback();
        InitializedPerProcess = false;
        if (CexitRequired) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            CexitRequired = false;
        }
        InitializedNative = false;
        return 0;
    }

    /// <summary>
    /// PrePrepareMethod and the ReliabilityContract mark this method for constrained execution, so
    /// the runtime can prepare it in advance and no late JIT step interrupts the unload work.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod()]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void OnAppDomainUnload(object source, System.EventArgs arguments) {
        // This runs only once, even if the unload event fires more than once. ExitPending has to
        // be set, and the atomic swap of ExitGuard from 0 to 1 lets just one caller through. The
        // app-exit callback always runs. UninitializeDefaultDomain runs only when this decrement
        // brings LoadedDomainCount to exactly zero, meaning the last registered load has now gone.
        if ((ExitPending != 0) && System.Threading.Interlocked.Exchange(ref ExitGuard, 1) == 0) {
            // The decrement's result is captured before the callback runs. Whether the default
            // domain is torn down depends only on this caller's own decrement.
            bool lastLoadGone = System.Threading.Interlocked.Decrement(ref LoadedDomainCount) == 0;
            _app_exit_callback();
            if (lastLoadGone) {
                UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// Undoes the count that TryLoadNativeModule added: it decrements LoadedDomainCount, runs the
    /// app-exit callback, and tears down the default domain when this was the last load. It is
    /// called only when that increment really happened.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void OnLoadFailureCleanup(Interop.LanguageSupport* pT, System.Exception innerException) {
        bool lastLoadGone;
        try {
            lastLoadGone = System.Threading.Interlocked.Decrement(ref LoadedDomainCount) == 0;
            InvokeAppExitCallback();
            if (lastLoadGone) {
                UninitializeDefaultDomain();
            }
        } catch (System.Exception failureException) {
            // A failure during cleanup is raised with both exceptions attached, so the original
            // load error is not lost behind the cleanup error.
            ThrowNestedModuleLoadException(innerException, failureException);
        } catch {
            // The untyped catch takes any throw the typed one does not. No exception object is
            // available there, so null stands in for the cleanup failure.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void TryLoadNativeModule(Interop.LanguageSupport* pT) {
        // The flag records whether LoadedDomainCount was incremented. The failure path then
        // decrements only what was actually added.
        bool counted = false;
        // PrepareConstrainedRegions marks the try that follows as a constrained region. The
        // runtime prepares its catch and finally code before entering, so those handlers do not
        // fail on a first-time JIT.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            // The message is stored in the GC handle before the work starts. If InitializeModule
            // throws, the catch reads this same text back and uses it as the load-exception
            // message.
            SetGcHandleTarget((GcHandleSlot*)pT, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag are set inside a finally block within a constrained
            // region. A thread abort therefore cannot fall between the two and leave
            // LoadedDomainCount counted but the flag false.
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref LoadedDomainCount);
                counted = true;
            }
            // Module initialization starts only after the count is raised. Any exception from it
            // reaches a catch that sees counted as true and decrements again.
            InitializeModule(pT);
        } catch (System.Exception innerException) {
            if (counted) {
                OnLoadFailureCleanup(pT, innerException);
            }
            // Reads back the text stored in the slot, which by this point may have been replaced
            // by a later step such as InitializeDefaultAppDomain or RegisterUnloadEvents, and
            // raises it as the load exception's message.
            ThrowModuleLoadException(GetGcHandleTarget((GcHandleSlot*)pT), innerException);
        } catch {
            if (counted) {
                OnLoadFailureCleanup(pT, null);
            }
            ThrowModuleLoadException(GetGcHandleTarget((GcHandleSlot*)pT), null);
        }
    }

    /// <summary>
    /// Must run before any SetGcHandleTarget or GetGcHandleTarget on the same block, because those
    /// methods read the handle value this call writes into the slot. It returns the same pointer it
    /// was given.
    /// </summary>
    internal static unsafe Interop.LanguageSupport* InitNativeSupport(Interop.LanguageSupport* pT) {
        AllocGcHandle((GcHandleSlot*)pT);
        return pT;
    }

    /// <summary>
    /// Frees the handle in the slot and zeroes the slot. It should be called once for each
    /// InitNativeSupport.
    /// </summary>
    internal static unsafe void FreeNativeHandle(Interop.LanguageSupport* pT) {
        FreeGcHandle((GcHandleSlot*)pT);
    }

    /// <summary>
    /// GCHandle.Alloc(null) creates a normal handle that has no target yet. Its IntPtr value is
    /// stored as an int in the first four bytes of the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcHandleSlot* AllocGcHandle(GcHandleSlot* pT) {
        System.IntPtr iPtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)pT = iPtr.ToInt32();
        return pT;
    }

    /// <summary>
    /// The slot is zeroed after Free so that 0 marks "no handle". Calling this again on a zeroed
    /// slot fails in the cast, because converting IntPtr.Zero to a GCHandle throws
    /// InvalidOperationException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(GcHandleSlot* pT) {
        System.IntPtr iPtr = new System.IntPtr(*(int*)pT);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)iPtr;
        gCHandle.Free();
        *(int*)pT = 0;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the slot and replaces its target. The previous target becomes
    /// unreachable through the handle. It returns the slot so that calls can be chained.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcHandleSlot* SetGcHandleTarget(GcHandleSlot* pT, string value) {
        System.IntPtr iPtr = new System.IntPtr(*(int*)pT);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)iPtr;
        gCHandle.Target = value;
        return pT;
    }

    /// <summary>
    /// The target is cast to string. A null target gives null, and a target of any other type
    /// throws InvalidCastException.
    /// </summary>
    internal static unsafe string GetGcHandleTarget(GcHandleSlot* pT) {
        System.IntPtr iPtr = new System.IntPtr(*(int*)pT);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)iPtr;
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Returns the GCHandle boxed as a ValueType, or null when no handle is stored. The boxed
    /// handle still refers to the same underlying handle and does not copy its target.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetManagedHandleValue() {
        if (ManagedHandle != null) {
            System.IntPtr iPtr = new System.IntPtr(ManagedHandle);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(iPtr);
        } else {
            return null;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void SetManagedHandleValue(object value) {
        // The raw pointer is cleared before AllocManagedHandle stores the new value, so nothing can
        // read a stale handle in between.
        ManagedHandle = null;
        AllocManagedHandle(value);
    }

    /// <summary>
    /// Bases the test on the handle's target and not on the raw ManagedHandle pointer, so a handle
    /// whose target is null counts as absent.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasManagedHandle() {
        return GetManagedHandleTarget() != null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void EnsureLockObject() {
        // The sync object is created only on first use, and LockDepth is reset to 0 at that point.
        // After that, each call adds one level. Every EnsureLockObject must be matched by
        // ReleaseLockScope or DecrementLockDepth, or FreeManagedHandle is never reached.
        if (!HasManagedHandle()) {
            System.Object syncObject = new System.Object();
            // The pointer is cleared so that, until AllocManagedHandle stores the new handle, the
            // state reads as no handle.
            ManagedHandle = null;
            AllocManagedHandle(syncObject);
            LockDepth = 0;
        }
        // For example, the first call creates the object and sets the depth to 0, then to 1. A
        // second call raises it to 2, and it takes two releases to reach 0 and free the handle.
        LockDepth++;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLockScope() {
        // FreeManagedHandle runs only when the depth returns to exactly 0. An extra release would
        // drive the depth negative and skip it.
        LockDepth--;
        if (LockDepth == 0) {
            FreeManagedHandle();
        }
    }

    /// <summary>
    /// Locks on the handle's target object. When no handle exists that target is null, and
    /// Monitor.Enter(null) throws ArgumentNullException. TryEnterLockIfExists avoids this case.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterLock() {
        System.Threading.Monitor.Enter(GetManagedHandleTarget());
    }

    /// <summary>
    /// Monitor.Exit has to run on the thread that entered. Otherwise it throws
    /// SynchronizationLockException, and with a null target it throws ArgumentNullException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitLock() {
        System.Threading.Monitor.Exit(GetManagedHandleTarget());
    }

    /// <summary>
    /// Returns true only when it actually entered the monitor. A caller should call an exit method
    /// only when this returned true, so that it never exits a monitor it does not hold.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnterLockIfExists() {
        bool entered = false;
        if (HasManagedHandle()) {
            System.Threading.Monitor.Enter(GetManagedHandleTarget());
            entered = true;
        }
        return entered;
    }

    /// <summary>
    /// Returns true only when a lock object existed and Monitor.Exit ran on it. When there is no
    /// lock object it does nothing and returns false.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryExitLockIfExists() {
        bool exited = false;
        if (HasManagedHandle()) {
            System.Threading.Monitor.Exit(GetManagedHandleTarget());
            exited = true;
        }
        return exited;
    }

    /// <summary>
    /// Raises LockDepth by one on every call, even when the result is used only as a test. Each
    /// successful call therefore needs a matching DecrementLockDepth before the handle can be
    /// freed.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnsureLockAndCheck() {
        EnsureLockObject();
        return HasManagedHandle();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void DecrementLockDepth() {
        // This follows the same depth rule as ReleaseLockScope: FreeManagedHandle runs only on the
        // transition to zero.
        LockDepth--;
        if (LockDepth == 0) {
            FreeManagedHandle();
        }
    }

    /// <summary>
    /// Returns 1 after allocating the at-exit list and 0 when the lock check fails. In that case no
    /// memory is allocated and the list fields stay unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m() {
        int result = 0;
        if (EnsureLockAndCheck()) {
            // Marshal.AllocHGlobal memory is released with Marshal.FreeHGlobal. The recorded
            // capacity of 32 entries counts each entry as four of the 128 bytes.
            System.IntPtr iPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            // The start pointer is stored encoded, and the end pointer copies that encoded value,
            // so start equals end and the list is empty.
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(iPtr.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Returns 1 whether or not the lock check passed. This differs from _initatexit_m, so a 1 here
    /// does not mean the per-domain list was allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        if (EnsureLockAndCheck()) {
            System.IntPtr iPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(iPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that defines Interop.ThisModule. ResolveMethodPointer
    /// resolves its tokens against this module.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() {
        return typeof(Interop.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The pointer's value is not called. Its low 32 bits are used as a metadata token, which is
    /// resolved in this module to a method handle, and the method's native entry point is returned
    /// as a callable pointer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
        System.IntPtr functionPointer;
        System.RuntimeMethodHandle runtimeMethodHandle;
        System.ModuleHandle moduleHandle = GetThisModuleHandle();
        runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }

    /// <summary>
    /// Only the pointer type changes, and no characters are copied. Java chars and .NET chars are
    /// both 16-bit UTF-16 code units, so the same memory reads the same either way.
    /// </summary>
    internal static unsafe char* ToNativeChars(ushort* javaChars) {
        return (char*)javaChars;
    }

    /// <summary>
    /// The inverse reinterpretation of ToNativeChars, again without copying.
    /// </summary>
    internal static unsafe ushort* ToJavaChars(char* nativeChars) {
        return (ushort*)nativeChars;
    }

    /// <summary>
    /// Returns thisPtr unchanged and ignores _Proxy.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Standard._Container_base_aux* ContainerAuxIdentity(Standard._Container_base_aux* thisPtr, Standard._Container_base_aux* _Proxy) {
        return thisPtr;
    }

    /// <summary>
    /// A null Java string gives null. Otherwise the characters are copied using the length from
    /// GetStringLength, because JNI does not promise that the buffer from GetStringChars ends with
    /// a null character.
    /// </summary>
    internal static unsafe string JStringToString(JNIEnv_* pEnv, _jstring* javaString) {
        string text = null;
        if (javaString != null) {
            int length = GetStringLength(pEnv, javaString);
            ushort* javaChars = GetStringChars(pEnv, javaString, 0);
            char* chars = ToNativeChars(javaChars);
            // The managed string is built from the buffer before ReleaseStringChars. After the
            // release the buffer may be freed or unpinned, so copying it afterwards would read
            // invalid memory.
            text = new string(chars, 0, length);
            ReleaseStringChars(pEnv, javaString, javaChars);
        }
        return text;
    }

    /// <summary>
    /// Maps false to 0 and true to 1, matching the JNI jboolean values JNI_FALSE and JNI_TRUE.
    /// </summary>
    internal static byte BoolToJByte([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool cbool) {
        byte b;
        if (!cbool) {
            b = 0;
        } else {
            b = 1;
        }
        return b;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool JByteToBool(byte jBool) {
        return jBool != 0;
    }

    /// <summary>
    /// Stores the pointer in the wrapper's first pointer-sized field. FreeStringWrapper later
    /// passes it to delete, so it has to come from the matching C++ new or be null.
    /// </summary>
    internal static unsafe Standard.StringWrapper* InitStringWrapper(Standard.StringWrapper* thisPtr, sbyte* _Ptr) {
        *(sbyte**)thisPtr = _Ptr;
        return thisPtr;
    }

    /// <summary>
    /// Deletes the buffer but leaves the stored pointer as it was. The wrapper should not be read
    /// or freed again afterwards.
    /// </summary>
    internal static unsafe void FreeStringWrapper(Standard.StringWrapper* thisPtr) {
        delete(*(void**)thisPtr);
    }

    /// <summary>
    /// Returns the stored pointer without changing who owns it.
    /// </summary>
    internal static unsafe sbyte* GetStringWrapperPointer(Standard.StringWrapper* thisPtr) {
        return *(sbyte**)thisPtr;
    }

    /// <summary>
    /// Hands ownership to the caller and clears the field. A later FreeStringWrapper then deletes
    /// null, which does nothing, so the caller becomes responsible for freeing the returned buffer.
    /// </summary>
    internal static unsafe sbyte* ReleaseStringWrapperPointer(Standard.StringWrapper* thisPtr) {
        sbyte* ptr = *(sbyte**)thisPtr;
        *(sbyte**)thisPtr = null;
        return ptr;
    }

    /// <summary>
    /// A null input gives null without touching JNI. Otherwise it builds a Java user object from
    /// the security object's text and flags, then sets the profile and user ids through setters.
    /// </summary>
    internal static unsafe _jobject* ToJavaSecurityObject(JNIEnv_* pEnv, Galtarix.IKFSLib.Security.IKFSSecurityObject kfsObject) {
        _jobject* result;
        if (null == kfsObject) {
            result = null;
        } else {
            _jstring* objectId = NewString(pEnv, kfsObject.ObjectID);
            _jstring* name = NewString(pEnv, kfsObject.Name);
            _jstring* description = NewString(pEnv, kfsObject.Description);
            byte linked = BoolToJByte(kfsObject.IsLinked);
            byte local = BoolToJByte(kfsObject.IsLocal);
            byte admin = BoolToJByte(kfsObject.IsAdmin);
            byte adminUtil = BoolToJByte(kfsObject.IsAdminUtil);
            // The constructor takes object id, name, description, then the four flags in the order
            // linked, local, admin, admin-util. Any change has to match the constructor signature
            // cached in UserConstructor.
            _jobject* javaObject = NewObject(pEnv, UserClass, UserConstructor, objectId, name, description, linked, local, admin, adminUtil);
            _jstring* userId = NewString(pEnv, kfsObject.UserID);
            // The int profile id goes straight through the variable argument list. The user id
            // string is created only after the object exists and is applied by the following
            // setter.
            CallVoidMethod(pEnv, javaObject, SecurityObjectSetProfileID, kfsObject.ProfileID);
            CallVoidMethod(pEnv, javaObject, SecurityObjectSetUserID, userId);
            result = javaObject;
        }
        return result;
    }

    /// <summary>
    /// Builds the same fields as ToJavaSecurityObject with the same setter calls, but creates the
    /// object through GroupClass and GroupConstructor. There is no null test, so a null argument
    /// throws NullReferenceException at the first property read, and the callers' catch blocks turn
    /// that into a Java exception with code 0.
    /// </summary>
    internal static unsafe _jobject* ToJavaExplicitSecurityObject(JNIEnv_* pEnv, Galtarix.IKFSLib.Security.IKFSSecurityObject kfsObject) {
        _jstring* objectId = NewString(pEnv, kfsObject.ObjectID);
        _jstring* name = NewString(pEnv, kfsObject.Name);
        _jstring* description = NewString(pEnv, kfsObject.Description);
        byte linked = BoolToJByte(kfsObject.IsLinked);
        byte local = BoolToJByte(kfsObject.IsLocal);
        byte admin = BoolToJByte(kfsObject.IsAdmin);
        byte adminUtil = BoolToJByte(kfsObject.IsAdminUtil);
        _jobject* javaObject = NewObject(pEnv, GroupClass, GroupConstructor, objectId, name, description, linked, local, admin, adminUtil);
        _jstring* userId = NewString(pEnv, kfsObject.UserID);
        CallVoidMethod(pEnv, javaObject, SecurityObjectSetProfileID, kfsObject.ProfileID);
        CallVoidMethod(pEnv, javaObject, SecurityObjectSetUserID, userId);
        return javaObject;
    }

    /// <summary>
    /// Builds the Java form type in two stages. First it converts each index field, with its field
    /// type, into a Java list. Then it constructs the form type and sets its validation assembly
    /// path.
    /// </summary>
    internal static unsafe _jobject* ToJavaFormType(JNIEnv_* pEnv, Galtarix.IKFSLib.FormTypes.IKFSFormType kfsFormType) {
        Galtarix.IKFSLib.FormTypes.IKFSIndexField current = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.FormTypes.IKFSIndexField> enumerator = null;
        _jobject* result;
        _jstring* formTypeName = NewString(pEnv, kfsFormType.FormTypeName);
        _jstring* batchClassName = NewString(pEnv, kfsFormType.BatchClassName);
        // The empty list is created before the loop, so a form type with no index fields still
        // gets a non-null, empty list.
        _jobject* indexFields = CreateJavaList(pEnv);
        _jstring* validationAssemblyPath = NewString(pEnv, kfsFormType.ValidationAssemblyPath);
        enumerator = kfsFormType.IndexFields.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                current = enumerator.Current;
                _jstring* name = NewString(pEnv, current.Name);
                _jstring* defaultValue = NewString(pEnv, current.DefaultValue);
                byte required = BoolToJByte(current.Required);
                byte hidden = BoolToJByte(current.Hidden);
                // ToJavaFieldType is called for every field, so each index field carries its own
                // Java field type object.
                _jobject* fieldType = ToJavaFieldType(pEnv, current.FieldType);
                // The flag is true only for a batch field, and false for document and folder
                // fields; the release reads it back as isBatchField.
                byte batchField = BoolToJByte(current.FieldLocation == Galtarix.IKFSLib.FormTypes.KFSIndexFieldLocation.Batch);
                _jobject* indexField = NewObject(pEnv, IndexFieldClass, IndexFieldConstructor, name, defaultValue, required, hidden, fieldType, batchField);
                // The display label is set only when it is non-empty. A null or "" label leaves
                // the Java object with whatever default its constructor gives.
                if (!string.IsNullOrEmpty(current.DisplayLabel)) {
                    _jstring* displayLabel = NewString(pEnv, current.DisplayLabel);
                    CallVoidMethod(pEnv, indexField, IndexFieldSetDisplayLabel, displayLabel);
                }
                // ArrayList.add returns a boolean, so CallBooleanMethod is used, and the result is
                // ignored.
                CallBooleanMethod(pEnv, indexFields, ArrayListAdd, indexField);
                // Once the list holds the object, the local reference is dropped, so the number of
                // local references stays bounded however many fields there are. JNI guarantees
                // only 16 by default.
                DeleteLocalRef(pEnv, indexField);
            }
        } finally {
            System.IDisposable disposable = enumerator;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        // Unlike the order in which the strings were created, the constructor takes the batch
        // class name first and the form type name second. The validation path is applied
        // afterwards with a setter.
        result = NewObject(pEnv, FormTypeClass, FormTypeConstructor, batchClassName, formTypeName, indexFields);
        CallVoidMethod(pEnv, result, FormTypeSetValidationAssemblyPath, validationAssemblyPath);
        return result;
    }

    /// <summary>
    /// Creates only the name object: the batch class name first, then the form type name. No index
    /// fields or field types are converted.
    /// </summary>
    internal static unsafe _jobject* ToJavaFormTypeName(JNIEnv_* pEnv, Galtarix.IKFSLib.FormTypes.IKFSFormType kfsFormType) {
        _jstring* formTypeName = NewString(pEnv, kfsFormType.FormTypeName);
        _jstring* batchClassName = NewString(pEnv, kfsFormType.BatchClassName);
        return NewObject(pEnv, FormTypeNameClass, FormTypeNameConstructor, batchClassName, formTypeName);
    }

    /// <summary>
    /// The data type, the list of value choices and the force-match flag go through the
    /// constructor. Width, scale and lookup type are applied afterwards with three setters.
    /// </summary>
    internal static unsafe _jobject* ToJavaFieldType(JNIEnv_* pEnv, Galtarix.IKFSLib.FormTypes.IKFSFieldType kfsFieldType) {
        _jstring* dataType = NewString(pEnv, kfsFieldType.DataType);
        byte forceMatch = BoolToJByte(kfsFieldType.ForceMatch);
        _jobject* valuesChoices = CreateJavaList(pEnv);
        System.Collections.Generic.IEnumerator<string> enumerator = null;
        string current = null;
        enumerator = kfsFieldType.ValuesChoices.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                current = enumerator.Current;
                // Each choice is added in enumeration order. A null choice becomes a null Java
                // string reference in the list.
                _jstring* choice = NewString(pEnv, current);
                CallBooleanMethod(pEnv, valuesChoices, ArrayListAdd, choice);
            }
        } finally {
            System.IDisposable disposable = enumerator;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        int width = kfsFieldType.Width;
        int scale = kfsFieldType.Scale;
        // The lookup type crosses to Java as the underlying int of its enum value, so the Java
        // side has to number its lookup types the same way.
        int lookupType = (int)kfsFieldType.LookupType;
        _jobject* fieldType = NewObject(pEnv, FieldTypeClass, FieldTypeConstructor, dataType, valuesChoices, forceMatch);
        CallVoidMethod(pEnv, fieldType, FieldTypeSetWidth, width);
        CallVoidMethod(pEnv, fieldType, FieldTypeSetScale, scale);
        CallVoidMethod(pEnv, fieldType, FieldTypeSetLookupType, lookupType);
        return fieldType;
    }

    /// <summary>
    /// Constructs a new empty ArrayList through the cached class and no-argument constructor. Each
    /// call returns a new local reference.
    /// </summary>
    internal static unsafe _jobject* CreateJavaList(JNIEnv_* pEnv) {
        return NewObject(pEnv, ArrayListClass, ArrayListConstructor);
    }

    /// <summary>
    /// FindClass returns a local reference that is valid only during the current native call. It is
    /// replaced with a global reference, which stays valid across calls and threads. Returns false
    /// when the class is not found or the global reference cannot be made.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TryFindJavaClass(JNIEnv_* pEnv, _jclass** javaRef, sbyte* className) {
        *javaRef = FindClass(pEnv, className);
        if (null != *javaRef) {
            *javaRef = NewGlobalRef(pEnv, *javaRef);
        }
        return null != *javaRef;
    }

    /// <summary>
    /// Method ids stay valid for as long as their class stays loaded, so they can be cached.
    /// Returns false when GetMethodID finds no method with that name and descriptor.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TryGetJavaMethodId(JNIEnv_* pEnv, _jclass* javaClass, _jmethodID** javaRef, sbyte* methodName, sbyte* methodDescriptor) {
        *javaRef = GetMethodID(pEnv, javaClass, methodName, methodDescriptor);
        return null != *javaRef;
    }

    /// <summary>
    /// The name follows the JNI Java_&lt;package&gt;_&lt;class&gt;_&lt;method&gt; pattern, which
    /// binds it to a Java native method. Renaming it breaks that binding. It returns a Java list
    /// with one converted form type per managed form type.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypes(JNIEnv_* pEnv, _jobject* javaThis) {
        System.Collections.Generic.IList<Galtarix.IKFSLib.FormTypes.IKFSFormType> list = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.FormTypes.IKFSFormType> enumerator = null;
        _jobject* result;
        _jobject* javaList;
        Galtarix.IKFSLib.FormTypes.IKFSFormType kfsFormType;
        System.IDisposable disposable;
        _jobject* javaFormType;
        try {
            // The Java list is created first. If any later step fails, it is abandoned and null is
            // returned.
            javaList = CreateJavaList(pEnv);
            Galtarix.IKFSLib.IKFSInterface marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            Galtarix.IKFSLib.FormTypes.IKFSFormTypeManager formTypeManager = marshalledInterface.FormTypeManager;
            list = formTypeManager.RetrieveAllFormTypes();
            enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    kfsFormType = enumerator.Current;
                    javaFormType = ToJavaFormType(pEnv, kfsFormType);
                    CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaFormType);
                    // Each form type's local reference is dropped once the list holds it, for the
                    // same bounded-reference reason as the index fields in ToJavaFormType.
                    DeleteLocalRef(pEnv, javaFormType);
                }
            } finally {
                disposable = enumerator;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            result = javaList;
        } catch (System.Exception ex) {
            // ThrowJavaException leaves a Java exception pending. The null returned next is
            // ignored by the Java caller, which sees the exception when the native call returns.
            JNIExceptionHelper.ThrowJavaException(pEnv, FormTypeExceptionClass, FormTypeExceptionConstructor, ex);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Reads the Java user's ids, name, profile id and two flags through the cached getters. It
    /// passes them to RetrieveAccessibleFormTypes and returns the matching form types fully
    /// converted.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypesAccessibleToUser(JNIEnv_* pEnv, _jobject* javaThis, _jobject* javaKfsUser) {
        System.Collections.Generic.IList<Galtarix.IKFSLib.FormTypes.IKFSFormType> list = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.FormTypes.IKFSFormType> enumerator = null;
        _jobject* result;
        _jobject* javaList;
        string name;
        string userId;
        string objectId;
        Galtarix.IKFSLib.FormTypes.IKFSFormType kfsFormType;
        System.IDisposable disposable;
        _jobject* javaFormType;
        try {
            javaList = CreateJavaList(pEnv);
            Galtarix.IKFSLib.IKFSInterface marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            Galtarix.IKFSLib.FormTypes.IKFSFormTypeManager formTypeManager = marshalledInterface.FormTypeManager;
            // These getter results are local references. JStringToString below copies their text,
            // so the Java strings are not needed afterwards.
            _jstring* javaObjectId = (_jstring*)CallObjectMethod(pEnv, javaKfsUser, SecurityObjectGetObjectID);
            _jstring* javaUserId = (_jstring*)CallObjectMethod(pEnv, javaKfsUser, SecurityObjectGetUserID);
            _jstring* javaName = (_jstring*)CallObjectMethod(pEnv, javaKfsUser, SecurityObjectGetName);
            int javaProfileId = CallIntMethod(pEnv, javaKfsUser, SecurityObjectGetProfileID);
            byte javaLinked = CallBooleanMethod(pEnv, javaKfsUser, SecurityObjectIsLinked);
            byte javaLocal = CallBooleanMethod(pEnv, javaKfsUser, SecurityObjectIsLocal);
            // A null Java string, such as a user with no user id, arrives as a null managed string
            // and is not turned into "".
            objectId = JStringToString(pEnv, javaObjectId);
            userId = JStringToString(pEnv, javaUserId);
            name = JStringToString(pEnv, javaName);
            // The integer profile id is sent to RetrieveAccessibleFormTypes as a plain decimal
            // string. For example, 7 becomes "7" and -1 becomes "-1", so the receiving side must
            // accept signed text.
            string profileId = string.Format("{0}", javaProfileId);
            bool isLinked = JByteToBool(javaLinked);
            bool isLocal = JByteToBool(javaLocal);
            // Argument order: object id, user id, name, profile id text, linked, local. This has
            // to match RetrieveAccessibleFormTypes.
            list = formTypeManager.RetrieveAccessibleFormTypes(objectId, userId, name, profileId, isLinked, isLocal);
            enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    kfsFormType = enumerator.Current;
                    javaFormType = ToJavaFormType(pEnv, kfsFormType);
                    CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaFormType);
                    DeleteLocalRef(pEnv, javaFormType);
                }
            } finally {
                disposable = enumerator;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            result = javaList;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, FormTypeExceptionClass, FormTypeExceptionConstructor, ex);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Follows the same lookup as retrieveAllFormTypesAccessibleToUser. The difference is that each
    /// result is converted only to a name object, so no index fields or field types are built.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypeNamesAccessibleToUser(JNIEnv_* pEnv, _jobject* javaThis, _jobject* javaKfsUser) {
        System.Collections.Generic.IList<Galtarix.IKFSLib.FormTypes.IKFSFormType> list = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.FormTypes.IKFSFormType> enumerator = null;
        _jobject* result;
        _jobject* javaList;
        string name;
        string userId;
        string objectId;
        Galtarix.IKFSLib.FormTypes.IKFSFormType kfsFormType;
        System.IDisposable disposable;
        _jobject* javaFormTypeName;
        try {
            javaList = CreateJavaList(pEnv);
            Galtarix.IKFSLib.IKFSInterface marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            Galtarix.IKFSLib.FormTypes.IKFSFormTypeManager formTypeManager = marshalledInterface.FormTypeManager;
            _jstring* javaObjectId = (_jstring*)CallObjectMethod(pEnv, javaKfsUser, SecurityObjectGetObjectID);
            _jstring* javaUserId = (_jstring*)CallObjectMethod(pEnv, javaKfsUser, SecurityObjectGetUserID);
            _jstring* javaName = (_jstring*)CallObjectMethod(pEnv, javaKfsUser, SecurityObjectGetName);
            int javaProfileId = CallIntMethod(pEnv, javaKfsUser, SecurityObjectGetProfileID);
            byte javaLinked = CallBooleanMethod(pEnv, javaKfsUser, SecurityObjectIsLinked);
            byte javaLocal = CallBooleanMethod(pEnv, javaKfsUser, SecurityObjectIsLocal);
            objectId = JStringToString(pEnv, javaObjectId);
            userId = JStringToString(pEnv, javaUserId);
            name = JStringToString(pEnv, javaName);
            string profileId = string.Format("{0}", javaProfileId);
            bool isLinked = JByteToBool(javaLinked);
            bool isLocal = JByteToBool(javaLocal);
            list = formTypeManager.RetrieveAccessibleFormTypes(objectId, userId, name, profileId, isLinked, isLocal);
            enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    kfsFormType = enumerator.Current;
                    // ToJavaFormTypeName reads only the two names, which keeps each list element
                    // small.
                    javaFormTypeName = ToJavaFormTypeName(pEnv, kfsFormType);
                    CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaFormTypeName);
                    DeleteLocalRef(pEnv, javaFormTypeName);
                }
            } finally {
                disposable = enumerator;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            result = javaList;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, FormTypeExceptionClass, FormTypeExceptionConstructor, ex);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Returns the manager's last update time as a Java long. A failure returns 0 with a Java
    /// exception pending, so the caller tells failure from a real 0 only by the exception.
    /// </summary>
    internal static unsafe long Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_getLastUpdateTime(JNIEnv_* pEnv, _jobject* javaThis) {
        Galtarix.IKFSLib.FormTypes.IKFSFormTypeManager formTypeManager = null;
        long result;
        try {
            Galtarix.IKFSLib.IKFSInterface marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            formTypeManager = marshalledInterface.FormTypeManager;
            result = formTypeManager.GetBatchCatXmlLastUpdateTime();
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, FormTypeExceptionClass, FormTypeExceptionConstructor, ex);
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// No value is returned. Success means returning without a pending Java exception, and any
    /// verification failure raises a license exception.
    /// </summary>
    internal static unsafe void Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifySystemLicense(JNIEnv_* pEnv, _jobject* javaThis, _jstring* jclusterID) {
        Galtarix.IKFSLib.Licensing.IKFSLicenseManager licenseManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        string clusterId = null;
        clusterId = null;
        licenseManager = null;
        System.Exception ex = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            // The cluster id is converted before the license manager is requested, because the
            // manager is obtained per cluster id.
            clusterId = JStringToString(pEnv, jclusterID);
            licenseManager = marshalledInterface.LicenseManager(clusterId);
            licenseManager.VerifyKFSSystem();
        } catch (System.Exception ex2) {
            ex = ex2;
            JNIExceptionHelper.ThrowJavaException(pEnv, LicenseExceptionClass, LicenseExceptionConstructor, ex);
        }
    }

    /// <summary>
    /// Same flow as the system check, except that VerifyKFSEnterprise is called on the per-cluster
    /// license manager.
    /// </summary>
    internal static unsafe void Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifyEnterpriseLicense(JNIEnv_* pEnv, _jobject* javaThis, _jstring* jclusterID) {
        Galtarix.IKFSLib.Licensing.IKFSLicenseManager licenseManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        string clusterId = null;
        clusterId = null;
        licenseManager = null;
        System.Exception ex = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            clusterId = JStringToString(pEnv, jclusterID);
            licenseManager = marshalledInterface.LicenseManager(clusterId);
            licenseManager.VerifyKFSEnterprise();
        } catch (System.Exception ex2) {
            ex = ex2;
            JNIExceptionHelper.ThrowJavaException(pEnv, LicenseExceptionClass, LicenseExceptionConstructor, ex);
        }
    }

    /// <summary>
    /// The license type and count ints are passed on unchanged. Verification failures become Java
    /// license exceptions.
    /// </summary>
    internal static unsafe void Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifySharedLicenses(JNIEnv_* pEnv, _jobject* javaThis, _jstring* jstrClusterID, int jLicenseType, int jLicenseCount) {
        Galtarix.IKFSLib.Licensing.IKFSLicenseManager licenseManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        string clusterId = null;
        clusterId = null;
        licenseManager = null;
        System.Exception ex = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            clusterId = JStringToString(pEnv, jstrClusterID);
            licenseManager = marshalledInterface.LicenseManager(clusterId);
            licenseManager.VerifySharedLicenses(jLicenseType, jLicenseCount);
        } catch (System.Exception ex2) {
            ex = ex2;
            JNIExceptionHelper.ThrowJavaException(pEnv, LicenseExceptionClass, LicenseExceptionConstructor, ex);
        }
    }

    /// <summary>
    /// Every exception is swallowed, so the Java caller never learns whether shutdown succeeded or
    /// whether the interface could be obtained.
    /// </summary>
    internal static unsafe void Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_doNativeShutdown(JNIEnv_* pEnv, _jobject* javaThis, _jstring* jstrClusterID) {
        Galtarix.IKFSLib.Licensing.IKFSLicenseManager licenseManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        string clusterId = null;
        clusterId = null;
        licenseManager = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            clusterId = JStringToString(pEnv, jstrClusterID);
            licenseManager = marshalledInterface.LicenseManager(clusterId);
            licenseManager.Shutdown();
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// Like the license shutdown, any failure is swallowed and nothing is reported to Java.
    /// </summary>
    internal static unsafe void Java_com_galtarix_avalin_library_kfsnative_release_KFSReleaseManager_doNativeShutdown(JNIEnv_* pEnv, _jobject* javaThis) {
        Galtarix.IKFSLib.Release.IKFSReleaseManager releaseManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            releaseManager = marshalledInterface.ReleaseManager;
            releaseManager.Shutdown();
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// Releases a batch of the Java form type's pages and index field values into the capture
    /// system and returns the new batch's id. A failure raises a Java release exception and
    /// returns 0.
    /// </summary>
    internal static unsafe int Java_com_galtarix_avalin_library_kfsnative_release_KFSReleaseManager_nativeRelease(JNIEnv_* pEnv, _jobject* javaThis, _jobject* jKfsFormType, _jstring* jReservedMetadata, _jstring* jBatchName) {
        Galtarix.IKFSLib.Release.IKFSReleaseManager releaseManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        Galtarix.IKFSLib.FormTypes.IKFSFormType kfsFormType = null;
        int result;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            releaseManager = marshalledInterface.ReleaseManager;
            // The Java form type is rebuilt as a managed form type through the form type manager
            // before the release, so a conversion failure raises a release exception.
            kfsFormType = javaFormTypeToNative(pEnv, jKfsFormType, marshalledInterface.FormTypeManager);
            // C# evaluates the arguments left to right, so the reserved metadata is converted
            // before the batch name. A null Java string for either one reaches Release as null.
            result = releaseManager.Release(kfsFormType, JStringToString(pEnv, jReservedMetadata), JStringToString(pEnv, jBatchName));
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, ReleaseExceptionClass, ReleaseExceptionConstructor, ex);
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Creates a managed form type from the Java object's batch class name and name. It then adds
    /// each page name and each converted index field in the order of the Java lists.
    /// </summary>
    internal static unsafe Galtarix.IKFSLib.FormTypes.IKFSFormType javaFormTypeToNative(JNIEnv_* pEnv, _jobject* jKfsFormType, Galtarix.IKFSLib.FormTypes.IKFSFormTypeManager formTypeManager) {
        string batchClassName = null;
        string name = null;
        Galtarix.IKFSLib.FormTypes.IKFSFormType result;
        _jstring* javaBatchClassName = (_jstring*)CallObjectMethod(pEnv, jKfsFormType, FormTypeGetBatchClassName);
        _jstring* javaFormTypeName = (_jstring*)CallObjectMethod(pEnv, jKfsFormType, FormTypeGetFormTypeName);
        _jobject* javaPageList = CallObjectMethod(pEnv, jKfsFormType, FormTypeGetPages);
        // ArrayList.toArray turns each Java list into an object array, so elements can be read by
        // index with GetObjectArrayElement.
        _jobjectArray* pages = (_jobjectArray*)CallObjectMethod(pEnv, javaPageList, ArrayListToArray);
        _jobject* javaIndexFieldList = CallObjectMethod(pEnv, jKfsFormType, FormTypeGetIndexFields);
        _jobjectArray* indexFields = (_jobjectArray*)CallObjectMethod(pEnv, javaIndexFieldList, ArrayListToArray);
        batchClassName = JStringToString(pEnv, javaBatchClassName);
        name = JStringToString(pEnv, javaFormTypeName);
        // The second string holds the form type name only until it is reused for each page name
        // below.
        result = formTypeManager.CreateKFSFormType(batchClassName, name);
        // The page count comes from the array length, so an empty Java list adds no pages.
        int pageCount = GetArrayLength(pEnv, (_jarray*)pages);
        for (int i = 0; i < pageCount; i++) {
            _jstring* javaPage = (_jstring*)GetObjectArrayElement(pEnv, pages, i);
            name = JStringToString(pEnv, javaPage);
            result.AddPage(name);
        }
        // The pages array is released once its elements have been read.
        DeleteLocalRef(pEnv, (_jobject*)pages);
        int indexFieldCount = GetArrayLength(pEnv, (_jarray*)indexFields);
        for (int j = 0; j < indexFieldCount; j++) {
            _jobject* jKfsIndexField = GetObjectArrayElement(pEnv, indexFields, j);
            // Each Java index field is rebuilt through the same form type manager, so the created
            // field belongs to the same manager as the form type.
            Galtarix.IKFSLib.FormTypes.IKFSIndexField kfsIndexField = javaIndexFieldToNative(pEnv, jKfsIndexField, formTypeManager);
            result.AddIndexField(kfsIndexField);
        }
        return result;
    }

    /// <summary>
    /// Reads the name, value and batch-field flag from the Java index field through the cached
    /// getters, converting the strings and the jboolean.
    /// </summary>
    internal static unsafe Galtarix.IKFSLib.FormTypes.IKFSIndexField javaIndexFieldToNative(JNIEnv_* pEnv, _jobject* jKfsIndexField, Galtarix.IKFSLib.FormTypes.IKFSFormTypeManager formTypeManager) {
        _jstring* javaName = (_jstring*)CallObjectMethod(pEnv, jKfsIndexField, IndexFieldGetName);
        _jstring* javaValue = (_jstring*)CallObjectMethod(pEnv, jKfsIndexField, IndexFieldGetValue);
        byte javaBatchField = CallBooleanMethod(pEnv, jKfsIndexField, IndexFieldIsBatchField);
        string name = JStringToString(pEnv, javaName);
        string value = JStringToString(pEnv, javaValue);
        bool isBatchField = JByteToBool(javaBatchField);
        // This passes the name, the value and the batch-field flag read from the Java index field.
        return formTypeManager.CreateKFSIndexField(name, value, isBatchField);
    }

    /// <summary>
    /// Converts the three credentials and calls Authenticate. A null security object gives a null
    /// Java result and no exception. A disabled-profiles failure raises a security exception with
    /// code 1, and any other failure raises one with code 0.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_authenticate(JNIEnv_* pEnv, _jobject* javaThis, _jstring* jstrDomain, _jstring* jstrUserID, _jstring* jstrPassword) {
        _jobject* result;
        Galtarix.IKFSLib.Security.IKFSSecurityObject securityObject = null;
        Galtarix.IKFSLib.Security.IKFSSecurityManager securityManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        string userName = null;
        string password = null;
        string domain = null;
        try {
            domain = JStringToString(pEnv, jstrDomain);
            userName = JStringToString(pEnv, jstrUserID);
            password = JStringToString(pEnv, jstrPassword);
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            securityManager = marshalledInterface.SecurityManager;
            securityObject = securityManager.Authenticate(domain, userName, password);
            // ToJavaSecurityObject already returns null for null input, so this test only skips a
            // call that would give the same result.
            result = null != securityObject ? ToJavaSecurityObject(pEnv, securityObject) : null;
        } catch (Galtarix.IKFSLib.KFSUserProfilesDisabledException ex) {
            // This specific handler has to stay ahead of the general one. C# checks catch clauses
            // in order, so the general handler would otherwise take this case and report code 0.
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 1);
            return null;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 0);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Turns a binary SID from a Java byte array into its string form and calls Authorize with the
    /// domain. The result and error codes follow the same rules as authenticate.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_authorize(JNIEnv_* pEnv, _jobject* javaThis, _jstring* jstrDomain, _jbyteArray* jSid) {
        _jobject* result;
        Galtarix.IKFSLib.Security.IKFSSecurityObject securityObject = null;
        Galtarix.IKFSLib.Security.IKFSSecurityManager securityManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        System.Security.Principal.SecurityIdentifier securityIdentifier = null;
        string domain = null;
        try {
            // The SID bytes are copied into a managed array before the Java array is released.
            // SecurityIdentifier needs a byte[] that stays valid after the JNI buffer is handed
            // back. The copy loop runs once per element, so a zero-length array gives an empty
            // byte[]. The SecurityIdentifier constructor then throws on that empty array, and the
            // general handler passes the failure on with code 0.
            sbyte* sidElements = GetByteArrayElements(pEnv, jSid, 0);
            int length = GetArrayLength(pEnv, (_jarray*)jSid);
            byte[] sid = new byte[length];
            for (int i = 0; i < length; i++) {
                sid[i] = (byte)sidElements[i];
            }
            // Mode 2 is the JNI release mode JNI_ABORT. It frees the element buffer without
            // writing it back, which fits because the bytes were only read. This must stay after
            // the copy loop: once it runs, sidElements can no longer be used.
            ReleaseByteArrayElements(pEnv, jSid, sidElements, 2);
            // The binary SID is read starting at offset 0 of the copied array. Malformed bytes
            // throw here, before the marshalled interface is requested.
            securityIdentifier = new System.Security.Principal.SecurityIdentifier(sid, 0);
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            securityManager = marshalledInterface.SecurityManager;
            domain = JStringToString(pEnv, jstrDomain);
            // SecurityIdentifier.Value is the standard string form of a SID, for example
            // "S-1-5-32-544". Authorize receives that text, not the binary form.
            securityObject = securityManager.Authorize(domain, securityIdentifier.Value);
            result = null != securityObject ? ToJavaSecurityObject(pEnv, securityObject) : null;
        } catch (Galtarix.IKFSLib.KFSUserProfilesDisabledException ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 1);
            return null;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 0);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Returns every aggregate user as a Java user object, with the usual code 1 or code 0 security
    /// exceptions on failure.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveAggregateUsers(JNIEnv_* pEnv, _jobject* javaThis) {
        _jobject* result;
        System.Collections.Generic.IList<Galtarix.IKFSLib.Security.IKFSSecurityObject> list = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.Security.IKFSSecurityObject> enumerator = null;
        Galtarix.IKFSLib.Security.IKFSSecurityObject securityObject = null;
        System.IDisposable disposable = null;
        Galtarix.IKFSLib.Security.IKFSSecurityManager securityManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            securityManager = marshalledInterface.SecurityManager;
            // The managed list is fetched before the Java list is created, so a lookup failure
            // creates no Java object at all.
            list = securityManager.RetrieveAggregateUsers();
            _jobject* javaList = CreateJavaList(pEnv);
            enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    securityObject = enumerator.Current;
                    // ToJavaSecurityObject maps a null element to null, which then goes into the
                    // Java list as a null entry.
                    _jobject* javaObject = ToJavaSecurityObject(pEnv, securityObject);
                    CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaObject);
                }
            } finally {
                disposable = enumerator;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            result = javaList;
        } catch (Galtarix.IKFSLib.KFSUserProfilesDisabledException ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 1);
            return null;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 0);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Same flow as retrieveAggregateUsers, except that it fetches explicit groups and builds each
    /// element as a group object through ToJavaExplicitSecurityObject.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveExplicitGroups(JNIEnv_* pEnv, _jobject* javaThis) {
        _jobject* result;
        System.Collections.Generic.IList<Galtarix.IKFSLib.Security.IKFSSecurityObject> list = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.Security.IKFSSecurityObject> enumerator = null;
        Galtarix.IKFSLib.Security.IKFSSecurityObject securityObject = null;
        System.IDisposable disposable = null;
        Galtarix.IKFSLib.Security.IKFSSecurityManager securityManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            securityManager = marshalledInterface.SecurityManager;
            list = securityManager.RetrieveExplicitGroups();
            _jobject* javaList = CreateJavaList(pEnv);
            enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    securityObject = enumerator.Current;
                    _jobject* javaObject = ToJavaExplicitSecurityObject(pEnv, securityObject);
                    CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaObject);
                }
            } finally {
                disposable = enumerator;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            result = javaList;
        } catch (Galtarix.IKFSLib.KFSUserProfilesDisabledException ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 1);
            return null;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 0);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Same flow as retrieveAggregateUsers, except that it fetches explicit users. Elements are
    /// built as user objects, so null elements become null entries.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveExplicitUsers(JNIEnv_* pEnv, _jobject* javaThis) {
        _jobject* result;
        System.Collections.Generic.IList<Galtarix.IKFSLib.Security.IKFSSecurityObject> list = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.Security.IKFSSecurityObject> enumerator = null;
        Galtarix.IKFSLib.Security.IKFSSecurityObject securityObject = null;
        System.IDisposable disposable = null;
        Galtarix.IKFSLib.Security.IKFSSecurityManager securityManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            securityManager = marshalledInterface.SecurityManager;
            list = securityManager.RetrieveExplicitUsers();
            _jobject* javaList = CreateJavaList(pEnv);
            enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    securityObject = enumerator.Current;
                    _jobject* javaObject = ToJavaSecurityObject(pEnv, securityObject);
                    CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaObject);
                }
            } finally {
                disposable = enumerator;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            result = javaList;
        } catch (Galtarix.IKFSLib.KFSUserProfilesDisabledException ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 1);
            return null;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 0);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Reads the Java user's object id, name, profile id and the linked and local flags, asks for
    /// that user's groups, and returns them as Java group objects.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveGroupMembership(JNIEnv_* pEnv, _jobject* javaThis, _jobject* javaKfsUser) {
        _jobject* result;
        System.Collections.Generic.IList<Galtarix.IKFSLib.Security.IKFSSecurityObject> list = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.Security.IKFSSecurityObject> enumerator = null;
        string profileId = null;
        // The Java user object's object id, name and integer profile id are read and passed on
        // here. The int is turned into a decimal string with no padding, for example 42 becomes
        // "42". That is the form RetrieveGroupMembership takes for its profile id.
        string name = null;
        string objectId = null;
        Galtarix.IKFSLib.Security.IKFSSecurityObject securityObject = null;
        System.IDisposable disposable = null;
        Galtarix.IKFSLib.Security.IKFSSecurityManager securityManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            securityManager = marshalledInterface.SecurityManager;
            _jstring* javaObjectId = (_jstring*)CallObjectMethod(pEnv, javaKfsUser, SecurityObjectGetObjectID);
            _jstring* javaName = (_jstring*)CallObjectMethod(pEnv, javaKfsUser, SecurityObjectGetName);
            int javaProfileId = CallIntMethod(pEnv, javaKfsUser, SecurityObjectGetProfileID);
            byte javaLinked = CallBooleanMethod(pEnv, javaKfsUser, SecurityObjectIsLinked);
            byte javaLocal = CallBooleanMethod(pEnv, javaKfsUser, SecurityObjectIsLocal);
            objectId = JStringToString(pEnv, javaObjectId);
            name = JStringToString(pEnv, javaName);
            profileId = string.Format("{0}", javaProfileId);
            bool isLinked = JByteToBool(javaLinked);
            bool isLocal = JByteToBool(javaLocal);
            // Unlike the form type lookups, no user id is read or passed here. The argument order
            // is object id, name, profile id text, linked, local.
            list = securityManager.RetrieveGroupMembership(objectId, name, profileId, isLinked, isLocal);
            _jobject* javaList = CreateJavaList(pEnv);
            enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    securityObject = enumerator.Current;
                    _jobject* javaObject = ToJavaExplicitSecurityObject(pEnv, securityObject);
                    CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaObject);
                }
            } finally {
                disposable = enumerator;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            result = javaList;
        } catch (Galtarix.IKFSLib.KFSUserProfilesDisabledException ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 1);
            return null;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 0);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Returns the administrator as a Java user object. A null administrator gives a null result
    /// without an exception, because ToJavaSecurityObject checks for null.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_getAdminUser(JNIEnv_* pEnv, _jobject* javaThis) {
        _jobject* result;
        Galtarix.IKFSLib.Security.IKFSSecurityObject securityObject = null;
        Galtarix.IKFSLib.Security.IKFSSecurityManager securityManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            securityManager = marshalledInterface.SecurityManager;
            securityObject = securityManager.Administrator;
            result = ToJavaSecurityObject(pEnv, securityObject);
        } catch (Galtarix.IKFSLib.KFSUserProfilesDisabledException ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 1);
            return null;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 0);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Converts the domain and user name and resolves the user. An unresolved user that comes back
    /// as null gives a null Java result, not an exception.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_resolveUser(JNIEnv_* pEnv, _jobject* javaThis, _jstring* jstrDomain, _jstring* jstrUsername) {
        _jobject* result;
        Galtarix.IKFSLib.Security.IKFSSecurityObject securityObject = null;
        Galtarix.IKFSLib.Security.IKFSSecurityManager securityManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        string domainName = null;
        string username = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            securityManager = marshalledInterface.SecurityManager;
            domainName = JStringToString(pEnv, jstrDomain);
            username = JStringToString(pEnv, jstrUsername);
            securityObject = securityManager.ResolveUser(domainName, username);
            result = ToJavaSecurityObject(pEnv, securityObject);
        } catch (Galtarix.IKFSLib.KFSUserProfilesDisabledException ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 1);
            return null;
        } catch (System.Exception ex) {
            JNIExceptionHelper.ThrowJavaException(pEnv, SecurityExceptionClass, SecurityExceptionConstructor, ex, 0);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Builds a validation context from the Java index fields, asks the validation manager which
    /// fields to validate, and returns them as Java info objects.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_getFieldsToValidate(JNIEnv_* pEnv, _jobject* javaThis, _jobject* formValidationContext, _jstring* jValidationAssemblyName, _jstring* jSessionID) {
        System.Collections.Generic.IList<Galtarix.IKFSLib.Validation.IKFSFieldValidationInfo> list = null;
        Galtarix.IKFSLib.Validation.IKFSValidationManager validationManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        Galtarix.IKFSLib.Validation.IKFSFormValidationContext kfsValidationContext = null;
        _jobject* result;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            validationManager = marshalledInterface.ValidationManager;
            // The context has to be created through this validation manager, because
            // initFormValidationContext gets it from
            // validationManager.CreateFormValidationContext.
            kfsValidationContext = initFormValidationContext(pEnv, validationManager, formValidationContext);
            // The assembly name and session id are converted on every call and are not cached.
            // Null Java strings reach the manager as null.
            list = validationManager.GetFieldsToValidate(kfsValidationContext, JStringToString(pEnv, jValidationAssemblyName), JStringToString(pEnv, jSessionID));
            result = initFieldValidationInfo(pEnv, list);
        } catch (System.Exception ex) {
            // A numeric error code is passed to Java only when the validation manager was obtained
            // and the exception carries a non-null Data["ErrorCode"]. Otherwise the code is 0, as
            // the constructor takes one. Convert.ToInt32 accepts an int, a numeric string or any
            // IConvertible. A value it cannot convert will throw from inside this catch block.
            if (validationManager != null && ex.Data["ErrorCode"] != null) {
                int errorCode = System.Convert.ToInt32(ex.Data["ErrorCode"]);
                JNIExceptionHelper.ThrowJavaException(pEnv, ValidationExceptionClass, ValidationExceptionConstructor, ex, errorCode);
            } else {
                JNIExceptionHelper.ThrowJavaException(pEnv, ValidationExceptionClass, ValidationExceptionConstructor, ex, 0);
            }
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Builds a field input that names the current field and lists all index fields. It runs the
    /// single-field validation and returns the results as Java objects.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_validateField(JNIEnv_* pEnv, _jobject* javaThis, _jobject* validationInput, _jstring* jValidationAssemblyName, _jstring* jSessionID) {
        System.Collections.Generic.IList<Galtarix.IKFSLib.Validation.IKFSFieldValidationResult> list = null;
        Galtarix.IKFSLib.Validation.IKFSValidationManager validationManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        Galtarix.IKFSLib.Validation.IKFSFieldValidationInput kfsFieldInput = null;
        _jobject* result;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            validationManager = marshalledInterface.ValidationManager;
            kfsFieldInput = initFieldValidationInput(pEnv, validationManager, validationInput);
            list = validationManager.ValidateField(kfsFieldInput, JStringToString(pEnv, jValidationAssemblyName), JStringToString(pEnv, jSessionID));
            result = initFieldValidationResult(pEnv, list);
        } catch (System.Exception ex) {
            // Same error code rule as getFieldsToValidate. A failure before the validation manager
            // is assigned, such as in GetMarshalledInterface, always reports 0.
            if (validationManager != null && ex.Data["ErrorCode"] != null) {
                int errorCode = System.Convert.ToInt32(ex.Data["ErrorCode"]);
                JNIExceptionHelper.ThrowJavaException(pEnv, ValidationExceptionClass, ValidationExceptionConstructor, ex, errorCode);
            } else {
                JNIExceptionHelper.ThrowJavaException(pEnv, ValidationExceptionClass, ValidationExceptionConstructor, ex, 0);
            }
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Builds a form input from the Java index fields, validates the whole form, and returns one
    /// Java result per managed result.
    /// </summary>
    internal static unsafe _jobject* Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_validateForm(JNIEnv_* pEnv, _jobject* javaThis, _jobject* formValidationInput, _jstring* jValidationAssemblyName, _jstring* jSessionID) {
        System.Collections.Generic.IList<Galtarix.IKFSLib.Validation.IKFSFormValidationResult> list = null;
        Galtarix.IKFSLib.Validation.IKFSValidationManager validationManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        Galtarix.IKFSLib.Validation.IKFSFormValidationInput kfsValidationInput = null;
        _jobject* result;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            validationManager = marshalledInterface.ValidationManager;
            kfsValidationInput = initFormValidationInput(pEnv, validationManager, formValidationInput);
            list = validationManager.ValidateForm(kfsValidationInput, JStringToString(pEnv, jValidationAssemblyName), JStringToString(pEnv, jSessionID));
            result = initFormValidationResult(pEnv, list);
        } catch (System.Exception ex) {
            if ((validationManager != null) && (ex.Data["ErrorCode"] != null)) {
                int errorCode = System.Convert.ToInt32(ex.Data["ErrorCode"]);
                JNIExceptionHelper.ThrowJavaException(pEnv, ValidationExceptionClass, ValidationExceptionConstructor, ex, errorCode);
            } else {
                JNIExceptionHelper.ThrowJavaException(pEnv, ValidationExceptionClass, ValidationExceptionConstructor, ex, 0);
            }
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Passes the session setup to the validation manager's Init, with no return value. Failures
    /// become validation exceptions with the same error code rule.
    /// </summary>
    internal static unsafe void Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_init(JNIEnv_* pEnv, _jobject* javaThis, _jstring* jValidationAssemblyName, int jSourceType, _jstring* jSessionID, _jstring* jUserName, _jstring* jLocale) {
        Galtarix.IKFSLib.Validation.IKFSValidationManager validationManager = null;
        Galtarix.IKFSLib.IKFSInterface marshalledInterface = null;
        try {
            marshalledInterface = Galtarix.KFSNative.AppDomainMarshaller.GetMarshalledInterface();
            validationManager = marshalledInterface.ValidationManager;
            // Argument order: assembly name, source type int, session id, user name, locale. The
            // source type int goes through unchanged.
            validationManager.Init(JStringToString(pEnv, jValidationAssemblyName), jSourceType, JStringToString(pEnv, jSessionID), JStringToString(pEnv, jUserName), JStringToString(pEnv, jLocale));
        } catch (System.Exception ex) {
            if ((validationManager != null) && (ex.Data["ErrorCode"] != null)) {
                int errorCode = System.Convert.ToInt32(ex.Data["ErrorCode"]);
                JNIExceptionHelper.ThrowJavaException(pEnv, ValidationExceptionClass, ValidationExceptionConstructor, ex, errorCode);
            } else {
                JNIExceptionHelper.ThrowJavaException(pEnv, ValidationExceptionClass, ValidationExceptionConstructor, ex, 0);
            }
        }
    }

    internal static unsafe Galtarix.IKFSLib.Validation.IKFSFormValidationContext initFormValidationContext(JNIEnv_* pEnv, Galtarix.IKFSLib.Validation.IKFSValidationManager validationManager, _jobject* formValidationContext) {
        // The index fields come back as a Java object array, and the loop reads them by position.
        // An empty array gives a context with no fields.
        _jobjectArray* indexFields = (_jobjectArray*)CallObjectMethod(pEnv, formValidationContext, FormValidationContextGetIndexFields);
        int count = GetArrayLength(pEnv, (_jarray*)indexFields);
        Galtarix.IKFSLib.Validation.IKFSFormValidationContext kfsFormValidationContext = validationManager.CreateFormValidationContext();
        for (int i = 0; i < count; i++) {
            _jobject* indexField = GetObjectArrayElement(pEnv, indexFields, i);
            _jstring* value = (_jstring*)CallObjectMethod(pEnv, indexField, ValidationIndexFieldGetValue);
            _jstring* name = (_jstring*)CallObjectMethod(pEnv, indexField, ValidationIndexFieldGetName);
            // The value field comes first, then the name field. Each pair is added as (name,
            // value), matching AddNewIndexField.
            kfsFormValidationContext.AddNewIndexField(JStringToString(pEnv, name), JStringToString(pEnv, value));
        }
        return kfsFormValidationContext;
    }

    /// <summary>
    /// Converts each managed field info to a Java object and attaches its suggested values one at a
    /// time. It returns the Java list of these objects.
    /// </summary>
    internal static unsafe _jobject* initFieldValidationInfo(JNIEnv_* pEnv, System.Collections.Generic.IList<Galtarix.IKFSLib.Validation.IKFSFieldValidationInfo> fields) {
        Galtarix.IKFSLib.Validation.IKFSFieldValidationInfo current = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.Validation.IKFSFieldValidationInfo> enumerator = null;
        _jobject* javaList = NewObject(pEnv, ArrayListClass, ArrayListConstructor);
        enumerator = fields.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                current = enumerator.Current;
                _jstring* name = NewString(pEnv, current.Name);
                _jstring* value = NewString(pEnv, current.Value);
                byte readOnly = BoolToJByte(current.IsReadOnly);
                byte selectOnly = BoolToJByte(current.IsSelectOnly);
                byte validated = BoolToJByte(current.IsValidated);
                // The constructor takes the flags in the order read-only, validated, select-only,
                // which differs from the order they are read above.
                _jobject* javaInfo = NewObject(pEnv, FieldValidationInfoClass, FieldValidationInfoConstructor, name, value, readOnly, validated, selectOnly);
                System.Collections.Generic.IList<string> suggestedValues = current.SuggestedValues;
                for (int i = 0; i < suggestedValues.Count; i++) {
                    _jstring* javaValue = NewString(pEnv, suggestedValues[i]);
                    // CallObjectMethod is used for the add call and its returned object is
                    // ignored. The suggested values are added in list index order.
                    CallObjectMethod(pEnv, javaInfo, FieldValidationInfoAddSuggestedValue, javaValue);
                }
                CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaInfo);
            }
        } finally {
            System.IDisposable disposable = enumerator;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return javaList;
    }

    /// <summary>
    /// The current index field name is set before the fields are added, from the input's own
    /// getter. A null Java string leaves it null.
    /// </summary>
    internal static unsafe Galtarix.IKFSLib.Validation.IKFSFieldValidationInput initFieldValidationInput(JNIEnv_* pEnv, Galtarix.IKFSLib.Validation.IKFSValidationManager validationManager, _jobject* fieldValidationInput) {
        _jstring* currentIndexFieldName = (_jstring*)CallObjectMethod(pEnv, fieldValidationInput, FieldValidationInputGetCurrentIndexFieldName);
        _jobjectArray* indexFields = (_jobjectArray*)CallObjectMethod(pEnv, fieldValidationInput, FieldValidationInputGetIndexFields);
        int count = GetArrayLength(pEnv, (_jarray*)indexFields);
        Galtarix.IKFSLib.Validation.IKFSFieldValidationInput kfsFieldValidationInput = validationManager.CreateFieldValidationInput();
        kfsFieldValidationInput.CurrentIndexFieldName = JStringToString(pEnv, currentIndexFieldName);
        for (int i = 0; i < count; i++) {
            _jobject* indexField = GetObjectArrayElement(pEnv, indexFields, i);
            _jstring* value = (_jstring*)CallObjectMethod(pEnv, indexField, ValidationIndexFieldGetValue);
            _jstring* name = (_jstring*)CallObjectMethod(pEnv, indexField, ValidationIndexFieldGetName);
            kfsFieldValidationInput.AddNewIndexField(JStringToString(pEnv, name), JStringToString(pEnv, value));
        }
        return kfsFieldValidationInput;
    }

    /// <summary>
    /// Converts each managed field result to a Java object, appends its possible values, and
    /// returns the list.
    /// </summary>
    internal static unsafe _jobject* initFieldValidationResult(JNIEnv_* pEnv, System.Collections.Generic.IList<Galtarix.IKFSLib.Validation.IKFSFieldValidationResult> results) {
        Galtarix.IKFSLib.Validation.IKFSFieldValidationResult current = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.Validation.IKFSFieldValidationResult> enumerator = null;
        _jobject* javaList = NewObject(pEnv, ArrayListClass, ArrayListConstructor);
        enumerator = results.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                current = enumerator.Current;
                _jstring* errorDescription = NewString(pEnv, current.ErrorDescription);
                _jstring* indexFieldName = NewString(pEnv, current.IndexFieldName);
                _jstring* indexFieldValue = NewString(pEnv, current.IndexFieldValue);
                byte readOnly = BoolToJByte(current.IsReadOnly);
                byte selectOnly = BoolToJByte(current.IsSelectOnly);
                byte valid = BoolToJByte(current.IsValid);
                // Constructor argument order: valid, error description, read-only, field name,
                // field value, select-only, and a constant 0 as the last argument.
                _jobject* javaResult = NewObject(pEnv, FieldValidationResultClass, FieldValidationResultConstructor, valid, errorDescription, readOnly, indexFieldName, indexFieldValue, selectOnly, 0);
                System.Collections.Generic.IList<string> possibleIndexFieldValues = current.PossibleIndexFieldValues;
                for (int i = 0; i < possibleIndexFieldValues.Count; i++) {
                    _jstring* javaValue = NewString(pEnv, possibleIndexFieldValues[i]);
                    // Possible values are added one at a time in list index order through
                    // CallObjectMethod, and its return value is ignored.
                    CallObjectMethod(pEnv, javaResult, FieldValidationResultAddPossibleIndexFieldValue, javaValue);
                }
                CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaResult);
            }
        } finally {
            System.IDisposable disposable = enumerator;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return javaList;
    }

    /// <summary>
    /// Mirrors initFormValidationContext, but fills a form validation input created by the
    /// validation manager instead of a context.
    /// </summary>
    internal static unsafe Galtarix.IKFSLib.Validation.IKFSFormValidationInput initFormValidationInput(JNIEnv_* pEnv, Galtarix.IKFSLib.Validation.IKFSValidationManager validationManager, _jobject* formValidationInput) {
        _jobjectArray* indexFields = (_jobjectArray*)CallObjectMethod(pEnv, formValidationInput, FormValidationInputGetIndexFields);
        int count = GetArrayLength(pEnv, (_jarray*)indexFields);
        Galtarix.IKFSLib.Validation.IKFSFormValidationInput kfsFormValidationInput = validationManager.CreateFormValidationInput();
        for (int i = 0; i < count; i++) {
            _jobject* indexField = GetObjectArrayElement(pEnv, indexFields, i);
            _jstring* value = (_jstring*)CallObjectMethod(pEnv, indexField, ValidationIndexFieldGetValue);
            _jstring* name = (_jstring*)CallObjectMethod(pEnv, indexField, ValidationIndexFieldGetName);
            kfsFormValidationInput.AddNewIndexField(JStringToString(pEnv, name), JStringToString(pEnv, value));
        }
        return kfsFormValidationInput;
    }

    /// <summary>
    /// Converts each form-level result to a Java object with no extra list values, and returns the
    /// Java list.
    /// </summary>
    internal static unsafe _jobject* initFormValidationResult(JNIEnv_* pEnv, System.Collections.Generic.IList<Galtarix.IKFSLib.Validation.IKFSFormValidationResult> results) {
        Galtarix.IKFSLib.Validation.IKFSFormValidationResult current = null;
        System.Collections.Generic.IEnumerator<Galtarix.IKFSLib.Validation.IKFSFormValidationResult> enumerator = null;
        System.IDisposable disposable = null;
        _jobject* javaList = NewObject(pEnv, ArrayListClass, ArrayListConstructor);
        enumerator = results.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                current = enumerator.Current;
                _jstring* errorDescription = NewString(pEnv, current.ErrorDescription);
                _jstring* indexFieldName = NewString(pEnv, current.IndexFieldName);
                byte valid = BoolToJByte(current.IsValid);
                _jstring* indexFieldValue = NewString(pEnv, current.IndexFieldValue);
                // Constructor argument order: valid, error description, field name, field value.
                // This has to match FormValidationResultConstructor.
                _jobject* javaResult = NewObject(pEnv, FormValidationResultClass, FormValidationResultConstructor, valid, errorDescription, indexFieldName, indexFieldValue);
                CallBooleanMethod(pEnv, javaList, ArrayListAdd, javaResult);
            }
        } finally {
            disposable = enumerator;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return javaList;
    }
}
