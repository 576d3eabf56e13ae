internal partial class Module1 {
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int uninitialized;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State vtablesInitState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isDefaultDomain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State nativeInitState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int initialized;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State perProcessInitState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State perAppDomainInitState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* lockHandle;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockCount;

    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* _encode_pointer(void* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* _encoded_null();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void aod(string p0, System.Exception p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void aod(string p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void aoe();

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void aof(System.Exception p0, System.Exception p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void aog(System.EventHandler p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.aj* aoi(std.aj* p0, std.aj* p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void aoj(std.aj* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* aok(std.aj* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.aj* aoi(std.aj* p0, sbyte* p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void aol(void* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _invalid_parameter_noinfo();

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int vsprintf_s(sbyte* p0, uint p1, sbyte* p2, sbyte* p3);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* malloc(uint p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void free(void* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* aom(uint p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* aon(std.exception* p0, std.exception* p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* aon(std.exception* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void aoo(std.exception* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QueryPerformanceFrequency(_LARGE_INTEGER* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int _vsnprintf(sbyte* p0, uint p1, sbyte* p2, sbyte* p3);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int _waccess(char* p0, int p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe char* wcsrchr(char* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char p1);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* LoadLibraryW(char* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FreeLibrary(HINSTANCE__* p0);

    [System.Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int _wcsicmp(char* p0, char* p1);

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInitializationAllowed() {
        // uint.MaxValue is the "not set" marker, so an unset dllmain reason never blocks
        // initialization.
        if (__native_dllmain_reason == uint.MaxValue) {
            return true;
        }

        // A vcclrit reason other than the marker takes priority over whatever the dllmain reason
        // holds.
        if (__native_vcclrit_reason != uint.MaxValue) {
            return true;
        }

        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// The cookie argument is ignored. The method always returns 0 after the GC.KeepAlive call.
    /// </summary>
    internal static unsafe int KeepAliveCookie(void* cookie) {
        System.GC.KeepAlive((object)int.MaxValue);
        return 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsProcessInitialization() {
        // && binds tighter than ||, so this is true in either of two cases: aio() holds while ea
        // is false, or aip() holds while ec is false and the native startup state is still
        // __uninitialized. ProcessExitCookie clears ea and ec, so after it runs this check can
        // report true again.
        return aio() && !ea || aip() && !ec && __native_startup_state == __enative_startup_state.__uninitialized;
    }

    /// <summary>
    /// The Reset* methods below each put one static back to its starting value (0, false or
    /// NotStarted). DomainUnload only acts while initialized is non-zero, so clearing it here turns
    /// later unload events into no-ops.
    /// </summary>
    internal static void ResetInitialized() {
        initialized = 0;
    }

    /// <summary>
    /// Clearing uninitialized re-arms the one-shot Interlocked.Exchange guard in DomainUnload.
    /// </summary>
    internal static void ResetUninitialized() {
        uninitialized = 0;
    }

    internal static void ResetDefaultDomainFlag() {
        isDefaultDomain = false;
    }

    internal static void ResetPerProcessInitState() {
        perProcessInitState = b.Progress.State.NotStarted;
    }

    internal static void ResetNativeInitState() {
        nativeInitState = b.Progress.State.NotStarted;
    }

    internal static void ResetPerAppDomainInitState() {
        perAppDomainInitState = b.Progress.State.NotStarted;
    }

    internal static void ResetVtablesInitState() {
        vtablesInitState = b.Progress.State.NotStarted;
    }

    /// <summary>
    /// Stores a failure message in the handle before calling air(). If air() throws, a caller that
    /// reads the message through GetHandleMessage reports this text. The handle must already exist
    /// through CreateLanguageSupport.
    /// </summary>
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* self) {
        SetHandleMessage((e*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        air();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* self) {
        // The message is set before the subscription so a failure during aog is reported with this
        // text. The handler passed is DomainUnload.
        SetHandleMessage((e*)self, "The C++ module failed to load during registration for the unload events.\n");
        aog(new System.EventHandler(DomainUnload));
    }

    internal static void CallAppExitCallback() {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and then clears ea. When eg is set, it also calls _cexit and resets the
    /// native startup state to __uninitialized. Both ea and ec end up false, so
    /// NeedsProcessInitialization can return true again afterwards. The cookie is ignored, and the
    /// return value is always 0.
    /// </summary>
    internal static unsafe int ProcessExitCookie(void* cookie) {
        _exit_callback();
        ea = false;

        // The startup state is reset only after _cexit, and only on the eg path. Without eg, the
        // state and eg keep their values.
        if (eg) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            eg = false;
        }

        ec = false;
        return 0;
    }

    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void DomainUnload(object source, System.EventArgs arguments) {
        // Two gates. initialized must be non-zero, and Interlocked.Exchange lets exactly one
        // caller see the old value 0 and flip uninitialized to 1. Any later or concurrent call
        // sees 1 and returns without touching ed or the callbacks.
        if (initialized != 0 && System.Threading.Interlocked.Exchange(ref uninitialized, 1) == 0) {
            // The decrement is atomic, so among several domains sharing ed, only the one that
            // brings it to 0 is the last user. For example, ed going 2 to 1 skips aji(), and 1 to
            // 0 calls it.
            bool lastUser = System.Threading.Interlocked.Decrement(ref ed) == 0;
            // The app exit callback runs for every domain that passes the guard. aji() runs only
            // for the last user, and only after this callback.
            _app_exit_callback();

            if (lastUser) {
                aji();
            }
        }
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void Cleanup(b.LanguageSupport* self, System.Exception innerException) {
        try {
            // Same last-user rule as DomainUnload: only the decrement that reaches 0 sets
            // lastUser.
            bool lastUser = System.Threading.Interlocked.Decrement(ref ed) == 0;
            CallAppExitCallback();

            if (lastUser) {
                aji();
            }
        } catch (System.Exception exception) {
            // The first catch passes both the original innerException and the cleanup exception.
            // The general catch below handles non-Exception throws with null as the second
            // argument.
            aof(innerException, exception);
        } catch {
            aof(innerException, null);
        }
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void Initialize(b.LanguageSupport* self) {
        // Tracks whether ed was incremented, so a failure before the increment never decrements a
        // count this call did not add.
        bool counted = false;

        // PrepareConstrainedRegions marks the following try as a constrained execution region. The
        // runtime prepares its catch and finally blocks ahead of time, so they can run even under
        // resource pressure.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();

        try {
            // The default message stays in the handle unless ajf or later steps replace it. On
            // failure, GetHandleMessage reads whatever text is current.
            SetHandleMessage((e*)self, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();

            // The work sits in the finally of an empty try. A finally in a constrained region is
            // not interrupted by a thread abort, so the increment and setting counted happen
            // together or not at all.
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref ed);
                counted = true;
            }

            ajf(self);
        } catch (System.Exception exception) {
            // Only a counted call runs Cleanup. Without this check, a failure before the increment
            // would decrement ed below what this domain added.
            if (counted) {
                Cleanup(self, exception);
            }

            // aod gets the stored message and the exception. The general catch below does the same
            // with a null exception for throws that are not System.Exception.
            aod(GetHandleMessage((e*)self), exception);
        } catch {
            if (counted) {
                Cleanup(self, null);
            }

            aod(GetHandleMessage((e*)self), (System.Exception)null);
        }
    }

    /// <summary>
    /// Allocates the GCHandle stored in the first four bytes of self and returns self. This must
    /// run before any SetHandleMessage or GetHandleMessage on the same object.
    /// </summary>
    internal static unsafe b.LanguageSupport* CreateLanguageSupport(b.LanguageSupport* self) {
        AllocateHandle((e*)self);
        return self;
    }

    /// <summary>
    /// Frees the handle from CreateLanguageSupport and zeroes the slot. After this,
    /// GetHandleMessage and SetHandleMessage on the same object read a zero handle, which
    /// GCHandle.FromIntPtr rejects.
    /// </summary>
    internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* self) {
        FreeHandle((e*)self);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe e* AllocateHandle(e* self) {
        // The handle starts with a null target. SetHandleMessage later points it at a string, and
        // GetHandleMessage casts the target back to string.
        System.IntPtr handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)null));
        *(int*)self = handle.ToInt32();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(e* self) {
        // Rebuilds the GCHandle from the integer stored in the first four bytes. Free releases it,
        // and the slot is then zeroed so the stale value is not reused.
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe e* SetHandleMessage(e* self, string message) {
        // Only the handle's Target changes. The stored integer stays the same, so later
        // GetHandleMessage calls see the new message.
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Target = (object)message;
        return self;
    }

    internal static unsafe string GetHandleMessage(e* self) {
        // The cast requires the target to be a string or null. A handle whose target was never set
        // returns null.
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        return (string)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetLockHandle() {
        if (lockHandle != null) {
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(lockHandle));
        }

        return null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockInitialized() {
        // "Initialized" means ajv() returns a non-null object. EnterLock, ExitLock and
        // InitializeLockAndCheck all use this same check.
        return ajv() != null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void InitializeLock() {
        if (!IsLockInitialized()) {
            object lockObject = new object();
            // lockHandle is cleared before aju runs, so GetLockHandle does not return an earlier
            // handle while the new lock object is registered.
            lockHandle = null;
            aju(lockObject);
            lockCount = 0;
        }

        lockCount = lockCount + 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnterLock() {
        bool entered = false;

        if (IsLockInitialized()) {
            System.Threading.Monitor.Enter(ajv());
            entered = true;
        }

        return entered;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ExitLock() {
        bool exited = false;

        if (IsLockInitialized()) {
            System.Threading.Monitor.Exit(ajv());
            exited = true;
        }

        return exited;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitializeLockAndCheck() {
        InitializeLock();
        return IsLockInitialized();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLock() {
        lockCount = lockCount - 1;

        if (lockCount == 0) {
            ajw();
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m() {
        int result = 0;

        if (InitializeLockAndCheck()) {
            // 128 bytes hold 32 entries of 4 bytes each, which is the 32 stored as the capacity
            // below.
            System.IntPtr table = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            // The table address is kept only in its _encode_pointer form. Readers must call
            // _decode_pointer before dereferencing it.
            el = (delegate*<void>*)_encode_pointer(table.ToPointer());
            // Start and end are set to the same encoded pointer, which marks an empty table.
            em = el;
            ek = 32u;
            result = 1;
        }

        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        if (InitializeLockAndCheck()) {
            System.IntPtr table = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            // Stored only in encoded form, so it must go through _decode_pointer before use.
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(table.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() {
        // Uses the module that defines b.ThisModule, so metadata tokens resolved against this
        // handle refer to this module.
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> GetFunctionPointer(delegate*<void*> methodToken) {
        System.ModuleHandle module = GetThisModuleHandle();
        System.RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
        System.IntPtr pointer = method.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }

    internal static unsafe sbyte* LogicErrorWhat(std.logic_error* self) {
        // Passes the address 12 bytes into the logic_error object to aok as a std.aj* and returns
        // the character pointer aok gives back.
        return aok((std.aj*)((nint)self + 12));
    }

    /// <summary>
    /// Cuts a string at its first NUL character. Null and empty strings come back unchanged. For
    /// example, "ab\0cd" becomes "ab", and a string without '\0' is returned as is.
    /// </summary>
    internal static unsafe string TrimAtNull(EcMasterDotNet.CTypeConv* self, string str) {
        if (str != null && str.Length != 0) {
            int end = str.IndexOf('\0');

            if (end != -1) {
                str = str.Substring(0, end);
            }
        }

        return str;
    }

    /// <summary>
    /// Writes the result of amm, called on self viewed as a std.af*, into the four bytes at offset
    /// 4, and zero into the four bytes at offset 8. Returns self for chaining.
    /// </summary>
    internal static unsafe EcMasterDotNet.CTypeConv* InitializeTypeConv(EcMasterDotNet.CTypeConv* self) {
        *(int*)((nint)self + 4) = (int)amm((std.af*)self);
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// The ConvertUInt and ConvertUShort overloads copy a value unchanged. The pointer overload
    /// leaves obj untouched when val is null.
    /// </summary>
    internal static unsafe uint ConvertUInt(EcMasterDotNet.CTypeConv* self, uint val) {
        return val;
    }

    internal static unsafe void ConvertUInt(EcMasterDotNet.CTypeConv* self, uint* val, ref uint obj) {
        if (val != null) {
            obj = *val;
        }
    }

    internal static unsafe void ConvertUInt(EcMasterDotNet.CTypeConv* self, uint val, ref uint obj) {
        obj = val;
    }

    internal static unsafe uint* AllocUInt(EcMasterDotNet.CTypeConv* self, ref uint val) {
        // Gets a 4-byte buffer from akk for this converter and writes val into it. The returned
        // pointer comes from akk, not from the managed heap.
        uint* buffer = (uint*)akk(self, 4);
        *buffer = val;
        return buffer;
    }

    internal static unsafe void ConvertUIntArray(EcMasterDotNet.CTypeConv* self, uint* val, int len, uint[] obj) {
        // An obj holding at least len elements is reused, so any elements past len keep their old
        // values.
        uint[] target = obj != null && obj.Length >= len ? obj : new uint[len];

        // A null val skips the copy entirely.
        if (val != null) {
            for (int i = 0; i < len; i++) {
                target[i] = val[i];
            }
        }
    }

    internal static unsafe ushort ConvertUShort(EcMasterDotNet.CTypeConv* self, ushort val) {
        return val;
    }

    internal static unsafe void ConvertUShort(EcMasterDotNet.CTypeConv* self, ushort val, ref ushort obj) {
        obj = val;
    }

    /// <summary>
    /// Grows obj to exactly len elements when it is null or too short, and reuses a longer one as
    /// is. For example, a 10-element obj with len 5 has only indices 0 through 4 overwritten. A
    /// null val leaves the array contents as they were.
    /// </summary>
    internal static unsafe void ConvertUShortArray(EcMasterDotNet.CTypeConv* self, ushort* val, int len, ref ushort[] obj) {
        if (obj == null || obj.Length < len) {
            obj = new ushort[len];
        }

        if (val != null) {
            for (int i = 0; i < len; i++) {
                obj[i] = val[i];
            }
        }
    }

    /// <summary>
    /// A true bool maps to 1 and false to 0, matching the int-sized booleans read elsewhere in this
    /// class.
    /// </summary>
    internal static unsafe int ConvertBool(EcMasterDotNet.CTypeConv* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool val) {
        return val ? 1 : 0;
    }

    internal static unsafe void ConvertBool(EcMasterDotNet.CTypeConv* self, int val, ref bool obj) {
        // Only exactly 1 counts as true. Any other non-zero int, such as 2, becomes false, and the
        // Convert* readers use the same "== 1" rule.
        obj = val == 1;
    }

    /// <summary>
    /// The copy length is len when it is positive. Otherwise it is the existing obj.Length, so len
    /// 0 with an 8-byte obj copies 8 bytes from val. With len 0 or less and a null obj, nothing is
    /// copied and obj stays null.
    /// </summary>
    internal static unsafe void ConvertBytes(EcMasterDotNet.CTypeConv* self, byte* val, ref byte[] obj, int len) {
        if (len > 0) {
            ConvertByteArray(self, val, len, ref obj);
        } else if (obj != null) {
            ConvertByteArray(self, val, obj.Length, ref obj);
        }
    }

    /// <summary>
    /// Same resize-then-copy rule as ConvertUShortArray. obj is replaced only when null or shorter
    /// than len, and a null val leaves its contents unchanged.
    /// </summary>
    internal static unsafe void ConvertByteArray(EcMasterDotNet.CTypeConv* self, byte* val, int len, ref byte[] obj) {
        if (obj == null || obj.Length < len) {
            obj = new byte[len];
        }

        if (val != null) {
            for (int i = 0; i < len; i++) {
                obj[i] = val[i];
            }
        }
    }

    /// <summary>
    /// Reads a NUL-terminated byte string and decodes it with code page 1252. The scan stops at the
    /// first zero byte, so bytes 'A', 'B', 0 give length 2 and the result "AB". A null pointer or a
    /// string starting with 0 returns "" rather than null.
    /// </summary>
    internal static unsafe string ConvertAnsiString(EcMasterDotNet.CTypeConv* self, sbyte* val) {
        if (val != null) {
            sbyte* end = val;

            // The scan has no upper bound, so the source must contain a zero byte within the
            // native field being read.
            while (*end != 0) {
                end = end + 1;
            }

            int length = (int)(end - val);

            if (length != 0) {
                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
                byte[] bytes = null;
                // bytes starts null, so ConvertByteArray allocates an array of exactly length
                // bytes, and GetString decodes all of it.
                ConvertByteArray(self, (byte*)val, length, ref bytes);
                return encoding.GetString(bytes);
            }
        }

        return "";
    }

    /// <summary>
    /// Encodes val as code page 1252, converts those bytes to ISO-8859-1, decodes them back to a
    /// string, then cuts at the first NUL. Characters that either encoding cannot represent are
    /// handled by that encoding's default fallback.
    /// </summary>
    internal static unsafe string ConvertToLatin1(EcMasterDotNet.CTypeConv* self, string val) {
        System.Text.Encoding ansi = System.Text.Encoding.GetEncoding(1252);
        System.Text.Encoding latin1 = System.Text.Encoding.GetEncoding("ISO-8859-1");
        byte[] ansiBytes = ansi.GetBytes(val);
        byte[] latin1Bytes = System.Text.Encoding.Convert(ansi, latin1, ansiBytes);
        return TrimAtNull(self, latin1.GetString(latin1Bytes));
    }

    /// <summary>
    /// Copies a native CoE object description into the managed object, creating obj when it is
    /// null. Scalars come from fixed byte offsets 0 through 8. The name is read from a 32-bit
    /// pointer stored at offset 12.
    /// </summary>
    internal static unsafe void ConvertCoeObjectDescription(EcMasterDotNet.CTypeConv* self, _EC_T_COE_OBDESC* val, ref EcMasterDotNet.DN_EC_T_COE_OBDESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_COE_OBDESC();
        }

        obj.wObIndex = *(ushort*)val;
        obj.wDataType = *(ushort*)((nint)val + 2);
        obj.byObjCode = *(byte*)((nint)val + 4);
        obj.byObjCategory = *(byte*)((nint)val + 5);
        obj.byMaxNumSubIndex = *(byte*)((nint)val + 6);
        obj.wObNameLen = *(ushort*)((nint)val + 8);
        // The name pointer is read as a 4-byte int at offset 12, and the length reuses the ushort
        // at offset 8. If that length counts a trailing NUL, the TrimAtNull call below removes it:
        // length 6 over "Index\0" gives "Index".
        obj.pchObName = new string((sbyte*)(*(int*)((nint)val + 12)), 0, (int)(*(ushort*)((nint)val + 8)));
        obj.pchObName = TrimAtNull(self, obj.pchObName);
    }

    /// <summary>
    /// Copies the mismatch description field by field from fixed byte offsets 0 through 72. A null
    /// obj is created first, and an existing one is overwritten in place.
    /// </summary>
    internal static unsafe void ConvertSbMismatchDesc(EcMasterDotNet.CTypeConv* self, _EC_T_SB_MISMATCH_DESC* val, ref EcMasterDotNet.DN_EC_T_SB_MISMATCH_DESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_SB_MISMATCH_DESC();
        }

        obj.wPrevFixedAddress = *(ushort*)val;
        obj.wPrevPort = *(ushort*)((nint)val + 2);
        obj.wPrevAIncAddress = *(ushort*)((nint)val + 4);
        obj.wBusAIncAddress = *(ushort*)((nint)val + 6);
        obj.dwBusVendorId = *(uint*)((nint)val + 8);
        obj.dwBusProdCode = *(uint*)((nint)val + 12);
        obj.dwBusRevisionNo = *(uint*)((nint)val + 16);
        obj.dwBusSerialNo = *(uint*)((nint)val + 20);
        obj.wBusFixedAddress = *(ushort*)((nint)val + 24);
        obj.wBusAliasAddress = *(ushort*)((nint)val + 26);
        obj.wCfgFixedAddress = *(ushort*)((nint)val + 28);
        obj.wCfgAIncAddress = *(ushort*)((nint)val + 30);
        obj.dwCfgVendorId = *(uint*)((nint)val + 32);
        obj.dwCfgProdCode = *(uint*)((nint)val + 36);
        obj.dwCfgRevisionNo = *(uint*)((nint)val + 40);
        obj.dwCfgSerialNo = *(uint*)((nint)val + 44);
        // Native booleans are 4-byte ints, and only the value 1 maps to true.
        obj.bIdentValidationError = *(int*)((nint)val + 48) == 1;
        // Five ushorts start at offset 52 and occupy bytes 52 through 61. The next field is read
        // at 64.
        ConvertUShortArray(self, (ushort*)((nint)val + 52), 5, ref obj.oIdentCmdHdr);
        obj.dwCmdData = *(uint*)((nint)val + 64);
        obj.dwCmdVMask = *(uint*)((nint)val + 68);
        obj.dwCmdVData = *(uint*)((nint)val + 72);
    }

    /// <summary>
    /// Reads four ushort counters at offsets 0 to 7, four byte counters at 8 to 11, two single
    /// bytes at 12 and 13, the status code at 14, and four more byte counters at 16 to 19.
    /// </summary>
    internal static unsafe void ConvertSlaveStatistics(EcMasterDotNet.CTypeConv* self, _EC_T_SLVSTATISTICS_DESC* val, ref EcMasterDotNet.DN_EC_T_SLVSTATISTICS_DESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_SLVSTATISTICS_DESC();
        }

        ConvertUShortArray(self, (ushort*)val, 4, ref obj.wRxErrorCounter);
        ConvertByteArray(self, (byte*)((nint)val + 8), 4, ref obj.byFwdRxErrorCounter);
        obj.byEcatProcUnitErrorCounter = *(byte*)((nint)val + 12);
        obj.byPDIErrorCounter = *(byte*)((nint)val + 13);
        obj.wAlStatusCode = *(ushort*)((nint)val + 14);
        ConvertByteArray(self, (byte*)((nint)val + 16), 4, ref obj.byLostLinkCounter);
    }

    /// <summary>
    /// Copies the configured slave description from fixed offsets 0 through 247, creating obj when
    /// it is null. Some fields go through ConvertUInt, which stores the value the same way as a
    /// direct assignment.
    /// </summary>
    internal static unsafe void ConvertCfgSlaveInfo(EcMasterDotNet.CTypeConv* self, _EC_T_CFG_SLAVE_INFO* val, ref EcMasterDotNet.DN_EC_T_CFG_SLAVE_INFO obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_CFG_SLAVE_INFO();
        }

        obj.dwSlaveId = *(uint*)val;
        // The device name occupies offsets 4 to 83, because the next field is read at 84.
        // ConvertAnsiString stops at the first NUL, so the name must be terminated inside those 80
        // bytes.
        obj.abyDeviceName = ConvertAnsiString(self, (sbyte*)((nint)val + 4));
        obj.dwHCGroupIdx = *(uint*)((nint)val + 84);
        obj.bIsPresent = *(int*)((nint)val + 88) == 1;
        obj.bIsHCGroupPresent = *(int*)((nint)val + 92) == 1;
        obj.dwVendorId = *(uint*)((nint)val + 96);
        obj.dwProductCode = *(uint*)((nint)val + 100);
        obj.dwRevisionNumber = *(uint*)((nint)val + 104);
        obj.dwSerialNumber = *(uint*)((nint)val + 108);
        obj.wStationAddress = *(ushort*)((nint)val + 112);
        obj.wAutoIncAddress = *(ushort*)((nint)val + 114);
        obj.dwPdOffsIn = *(uint*)((nint)val + 116);
        obj.dwPdSizeIn = *(uint*)((nint)val + 120);
        obj.dwPdOffsOut = *(uint*)((nint)val + 124);
        obj.dwPdSizeOut = *(uint*)((nint)val + 128);
        obj.dwPdOffsIn2 = *(uint*)((nint)val + 132);
        obj.dwPdSizeIn2 = *(uint*)((nint)val + 136);
        obj.dwPdOffsOut2 = *(uint*)((nint)val + 140);
        obj.dwPdSizeOut2 = *(uint*)((nint)val + 144);
        obj.dwPdOffsIn3 = *(uint*)((nint)val + 148);
        obj.dwPdSizeIn3 = *(uint*)((nint)val + 152);
        ConvertUInt(self, *(uint*)((nint)val + 156), ref obj.dwPdOffsOut3);
        ConvertUInt(self, *(uint*)((nint)val + 160), ref obj.dwPdSizeOut3);
        ConvertUInt(self, *(uint*)((nint)val + 164), ref obj.dwPdOffsIn4);
        ConvertUInt(self, *(uint*)((nint)val + 168), ref obj.dwPdSizeIn4);
        ConvertUInt(self, *(uint*)((nint)val + 172), ref obj.dwPdOffsOut4);
        ConvertUInt(self, *(uint*)((nint)val + 176), ref obj.dwPdSizeOut4);
        ConvertUInt(self, *(uint*)((nint)val + 180), ref obj.dwMbxSupportedProtocols);
        ConvertUInt(self, *(uint*)((nint)val + 184), ref obj.dwMbxOutSize);
        ConvertUInt(self, *(uint*)((nint)val + 188), ref obj.dwMbxInSize);
        ConvertUInt(self, *(uint*)((nint)val + 192), ref obj.dwMbxOutSize2);
        ConvertUInt(self, *(uint*)((nint)val + 196), ref obj.dwMbxInSize2);
        obj.bDcSupport = *(int*)((nint)val + 200) == 1;
        obj.wNumProcessVarsInp = *(ushort*)((nint)val + 204);
        obj.wNumProcessVarsOutp = *(ushort*)((nint)val + 206);
        obj.wPrevStationAddress = *(ushort*)((nint)val + 208);
        obj.wPrevPort = *(ushort*)((nint)val + 210);
        obj.wIdentifyAdo = *(ushort*)((nint)val + 212);
        obj.wIdentifyData = *(ushort*)((nint)val + 214);
        obj.byPortDescriptor = *(byte*)((nint)val + 216);
        // Three reserved bytes fill offsets 217 to 219, putting the following uint array at the
        // 4-byte boundary 220.
        ConvertByteArray(self, (byte*)((nint)val + 217), 3, ref obj.abyReserved);
        // Seven uints from offset 220 cover bytes 220 through 247. This overload writes into
        // obj.adwReserved only when that array already has at least 7 elements.
        ConvertUIntArray(self, (uint*)((nint)val + 220), 7, obj.adwReserved);
    }

    /// <summary>
    /// Copies the bus slave description from fixed offsets. Bytes 4 through 19 are not read here,
    /// and the rest runs from offset 20 to the nine reserved uints ending at byte 107.
    /// </summary>
    internal static unsafe void ConvertBusSlaveInfo(EcMasterDotNet.CTypeConv* self, _EC_T_BUS_SLAVE_INFO* val, ref EcMasterDotNet.DN_EC_T_BUS_SLAVE_INFO obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_BUS_SLAVE_INFO();
        }

        obj.dwSlaveId = *(uint*)val;
        obj.wPortState = *(ushort*)((nint)val + 20);
        obj.wAutoIncAddress = *(ushort*)((nint)val + 22);
        obj.bDcSupport = *(int*)((nint)val + 24) == 1;
        obj.bDc64Support = *(int*)((nint)val + 28) == 1;
        obj.dwVendorId = *(uint*)((nint)val + 32);
        obj.dwProductCode = *(uint*)((nint)val + 36);
        obj.dwRevisionNumber = *(uint*)((nint)val + 40);
        obj.dwSerialNumber = *(uint*)((nint)val + 44);
        obj.byESCType = *(byte*)((nint)val + 48);
        obj.byESCRevision = *(byte*)((nint)val + 49);
        obj.wESCBuild = *(ushort*)((nint)val + 50);
        obj.byPortDescriptor = *(byte*)((nint)val + 52);
        obj.byReserved = *(byte*)((nint)val + 53);
        obj.wFeaturesSupported = *(ushort*)((nint)val + 54);
        obj.wStationAddress = *(ushort*)((nint)val + 56);
        obj.wAliasAddress = *(ushort*)((nint)val + 58);
        obj.wAlStatus = *(ushort*)((nint)val + 60);
        obj.wAlStatusCode = *(ushort*)((nint)val + 62);
        obj.dwSystemTimeDifference = *(uint*)((nint)val + 64);
        obj.wMbxSupportedProtocols = *(ushort*)((nint)val + 68);
        obj.wDlStatus = *(ushort*)((nint)val + 70);
        // Nine uints from offset 72 span bytes 72 through 107. As with the other ConvertUIntArray
        // calls, values land in obj.adwReserved only when it holds at least 9 elements.
        ConvertUIntArray(self, (uint*)((nint)val + 72), 9, obj.adwReserved);
    }

    /// <summary>
    /// Copies object 0x2002's fields from consecutive 4-byte slots after a 2-byte subindex and a
    /// 2-byte reserved word, ending at offset 55.
    /// </summary>
    internal static unsafe void ConvertObj2002(EcMasterDotNet.CTypeConv* self, _EC_T_OBJ2002* val, ref EcMasterDotNet.DN_EC_T_OBJ2002 obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJ2002();
        }

        obj.wSubIndex0 = *(ushort*)val;
        obj.wReserved = *(ushort*)((nint)val + 2);
        obj.dwCRC32ConfigCheckSum = *(uint*)((nint)val + 4);
        obj.dwNumSlavesFound = *(uint*)((nint)val + 8);
        obj.dwNumDCSlavesFound = *(uint*)((nint)val + 12);
        obj.dwNumCfgSlaves = *(uint*)((nint)val + 16);
        obj.dwNumMbxSlaves = *(uint*)((nint)val + 20);
        obj.dwTXFrames = *(uint*)((nint)val + 24);
        obj.dwRXFrames = *(uint*)((nint)val + 28);
        obj.dwLostFrames = *(uint*)((nint)val + 32);
        obj.dwCyclicFrames = *(uint*)((nint)val + 36);
        obj.dwCyclicDatagrams = *(uint*)((nint)val + 40);
        obj.dwAcyclicFrames = *(uint*)((nint)val + 44);
        obj.dwAcyclicDatagrams = *(uint*)((nint)val + 48);
        obj.dwClearCounters = *(uint*)((nint)val + 52);
    }

    /// <summary>
    /// Reads the subindex and then four 6-byte arrays back to back at offsets 2, 8, 14 and 20.
    /// </summary>
    internal static unsafe void ConvertObj2005(EcMasterDotNet.CTypeConv* self, _EC_T_OBJ2005* val, ref EcMasterDotNet.DN_EC_T_OBJ2005 obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJ2005();
        }

        obj.wSubIndex0 = *(ushort*)val;
        ConvertByteArray(self, (byte*)((nint)val + 2), 6, ref obj.abyHardware);
        ConvertByteArray(self, (byte*)((nint)val + 8), 6, ref obj.abyRedHardware);
        ConvertByteArray(self, (byte*)((nint)val + 14), 6, ref obj.abyCfgSource);
        ConvertByteArray(self, (byte*)((nint)val + 20), 6, ref obj.abyCfgDestination);
    }

    /// <summary>
    /// The uints start at offset 2 and step by 4 (2, 6, 10, ...). The native layout therefore has
    /// no padding after the leading ushort, and the code reads unaligned values.
    /// </summary>
    internal static unsafe void ConvertObj2020(EcMasterDotNet.CTypeConv* self, _EC_T_OBJ2020* val, ref EcMasterDotNet.DN_EC_T_OBJ2020 obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJ2020();
        }

        obj.wSubIndex0 = *(ushort*)val;
        obj.dwApplicationVersion = *(uint*)((nint)val + 2);
        obj.dwMasterVersion = *(uint*)((nint)val + 6);
        obj.dwSlaveMultiplier = *(uint*)((nint)val + 10);
        obj.dwEcatCmdTimeout = *(uint*)((nint)val + 14);
        obj.dwEcatCmdMaxRetries = *(uint*)((nint)val + 18);
        obj.dwBusCycleTimeUsec = *(uint*)((nint)val + 22);
        obj.dwEoeTimeout = *(uint*)((nint)val + 26);
        obj.dwFoeBusyTimeout = *(uint*)((nint)val + 30);
        obj.dwMaxQueuedEthFrames = *(uint*)((nint)val + 34);
        obj.dwMaxSlaveCmdPerFrame = *(uint*)((nint)val + 38);
        obj.dwReserved1 = *(uint*)((nint)val + 42);
        obj.dwReserved2 = *(uint*)((nint)val + 46);
        obj.dwStateChangeDebug = *(uint*)((nint)val + 50);
        // The driver ident occupies offsets 54 to 93, 40 bytes before the int read at 94, and must
        // contain a NUL within that span.
        obj.szDriverIdent = ConvertAnsiString(self, (sbyte*)((nint)val + 54));
        obj.bPollingModeActive = *(int*)((nint)val + 94) == 1;
        obj.bAllocSendFrameActive = *(int*)((nint)val + 98) == 1;
    }

    /// <summary>
    /// Same packed layout as object 0x2020: six uints at offsets 2, 6, 10, 14, 18 and 22 after the
    /// 2-byte subindex.
    /// </summary>
    internal static unsafe void ConvertObj2200(EcMasterDotNet.CTypeConv* self, _EC_T_OBJ2200* val, ref EcMasterDotNet.DN_EC_T_OBJ2200 obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJ2200();
        }

        obj.wSubIndex0 = *(ushort*)val;
        obj.dwBytesPerSecondAct = *(uint*)((nint)val + 2);
        obj.dwBytesPerSecondMin = *(uint*)((nint)val + 6);
        obj.dwBytesPerSecondMax = *(uint*)((nint)val + 10);
        obj.dwBytesPerCycleAct = *(uint*)((nint)val + 14);
        obj.dwBytesPerCycleMin = *(uint*)((nint)val + 18);
        obj.dwBytesPerCycleMax = *(uint*)((nint)val + 22);
    }

    /// <summary>
    /// Packed layout with a 2-byte subindex, so every int and uint that follows sits at an offset
    /// of the form 4k+2, up to 140. The two booleans at 185 and 189 are 4-byte ints at odd offsets,
    /// read after the single bytes at 168 to 184.
    /// </summary>
    internal static unsafe void ConvertObj3xxx(EcMasterDotNet.CTypeConv* self, _EC_T_OBJ3XXX* val, ref EcMasterDotNet.DN_EC_T_OBJ3XXX obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJ3XXX();
        }

        obj.wSubIndex0 = *(ushort*)val;
        obj.bEntryValid = *(int*)((nint)val + 2) == 1;
        obj.dwVendorID = *(uint*)((nint)val + 6);
        obj.dwProductCode = *(uint*)((nint)val + 10);
        obj.dwRevisionNo = *(uint*)((nint)val + 14);
        obj.dwSerialNo = *(uint*)((nint)val + 18);
        // The device name spans offsets 22 to 101, 80 bytes before the ushort at 102.
        obj.szDeviceName = ConvertAnsiString(self, (sbyte*)((nint)val + 22));
        obj.wAutoIncAddr = *(ushort*)((nint)val + 102);
        obj.wPhysAddr = *(ushort*)((nint)val + 104);
        obj.wConfigPhysAddr = *(ushort*)((nint)val + 106);
        obj.wAliasAddr = *(ushort*)((nint)val + 108);
        obj.wPortState = *(ushort*)((nint)val + 110);
        obj.bDCSupport = *(int*)((nint)val + 112) == 1;
        obj.bDC64Support = *(int*)((nint)val + 116) == 1;
        obj.bMailboxSupport = *(int*)((nint)val + 120) == 1;
        obj.dwReqState = *(uint*)((nint)val + 124);
        obj.dwCurState = *(uint*)((nint)val + 128);
        obj.bErrFlagSet = *(int*)((nint)val + 132) == 1;
        obj.bEnableLinkMsgs = *(int*)((nint)val + 136) == 1;
        ConvertUInt(self, *(uint*)((nint)val + 140), ref obj.dwErrorCode);
        obj.bSyncPulseActive = *(int*)((nint)val + 144) == 1;
        obj.dwDCSync0Period = *(uint*)((nint)val + 148);
        obj.dwDCSync1Period = *(uint*)((nint)val + 152);
        obj.dwSBErrorCode = *(uint*)((nint)val + 156);
        obj.wRxErrorCounter0 = *(ushort*)((nint)val + 160);
        obj.wRxErrorCounter1 = *(ushort*)((nint)val + 162);
        obj.wRxErrorCounter2 = *(ushort*)((nint)val + 164);
        obj.wRxErrorCounter3 = *(ushort*)((nint)val + 166);
        obj.byFwdRxErrorCounter0 = *(byte*)((nint)val + 168);
        obj.byFwdRxErrorCounter1 = *(byte*)((nint)val + 169);
        obj.byFwdRxErrorCounter2 = *(byte*)((nint)val + 170);
        obj.byFwdRxErrorCounter3 = *(byte*)((nint)val + 171);
        obj.byEcatProcUnitErrorCounter = *(byte*)((nint)val + 172);
        obj.byPDIErrorCounter = *(byte*)((nint)val + 173);
        obj.wMbxSupportedProtocols = *(ushort*)((nint)val + 174);
        obj.byLostLinkCounter0 = *(byte*)((nint)val + 176);
        obj.byLostLinkCounter1 = *(byte*)((nint)val + 177);
        obj.byLostLinkCounter2 = *(byte*)((nint)val + 178);
        obj.byLostLinkCounter3 = *(byte*)((nint)val + 179);
        obj.byFmmusSupported = *(byte*)((nint)val + 180);
        obj.bySyncManagersSupported = *(byte*)((nint)val + 181);
        obj.byRamSizeKb = *(byte*)((nint)val + 182);
        obj.byPortDescriptor = *(byte*)((nint)val + 183);
        obj.byESCType = *(byte*)((nint)val + 184);
        // ConvertBool applies the same "== 1" rule as the direct comparisons above, writing into
        // obj.bSlaveIsOptional through ref.
        ConvertBool(self, *(int*)((nint)val + 185), ref obj.bSlaveIsOptional);
        ConvertBool(self, *(int*)((nint)val + 189), ref obj.bSlaveIsPresent);
        obj.dwHotConnectGroupId = *(uint*)((nint)val + 193);
        obj.dwSystemTimeDifference = *(uint*)((nint)val + 197);
    }

    /// <summary>
    /// Two ANSI strings of 64 bytes each, at 4 to 67 and 68 to 131, sit between the station address
    /// and the identity uints that start at 132.
    /// </summary>
    internal static unsafe void ConvertObj8xxx(EcMasterDotNet.CTypeConv* self, _EC_T_OBJ8XXX* val, ref EcMasterDotNet.DN_EC_T_OBJ8XXX obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJ8XXX();
        }

        obj.wSubIndex0 = *(ushort*)val;
        obj.wFixedStationAddr = *(ushort*)((nint)val + 2);
        obj.szType = ConvertAnsiString(self, (sbyte*)((nint)val + 4));
        obj.szName = ConvertAnsiString(self, (sbyte*)((nint)val + 68));
        obj.dwDeviceType = *(uint*)((nint)val + 132);
        obj.dwVendorID = *(uint*)((nint)val + 136);
        obj.dwProductCode = *(uint*)((nint)val + 140);
        obj.dwRevision = *(uint*)((nint)val + 144);
        obj.dwSerial = *(uint*)((nint)val + 148);
        obj.wMailboxOutSize = *(ushort*)((nint)val + 152);
        obj.wMailboxInSize = *(ushort*)((nint)val + 154);
    }

    /// <summary>
    /// Straight 4-byte-aligned copy after two leading ushorts, ending with the ushort at offset 20.
    /// </summary>
    internal static unsafe void ConvertObj9xxx(EcMasterDotNet.CTypeConv* self, _EC_T_OBJ9XXX* val, ref EcMasterDotNet.DN_EC_T_OBJ9XXX obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJ9XXX();
        }

        obj.wSubIndex0 = *(ushort*)val;
        obj.wFixedStationAddr = *(ushort*)((nint)val + 2);
        obj.dwVendorID = *(uint*)((nint)val + 4);
        obj.dwProductCode = *(uint*)((nint)val + 8);
        obj.dwRevision = *(uint*)((nint)val + 12);
        obj.dwSerial = *(uint*)((nint)val + 16);
        obj.wDLStatus = *(ushort*)((nint)val + 20);
    }

    /// <summary>
    /// 255 ushorts from offset 2 cover bytes 2 through 511. ConvertUShortArray sizes
    /// obj.wStationAddr to at least 255 entries.
    /// </summary>
    internal static unsafe void ConvertObjF02x(EcMasterDotNet.CTypeConv* self, _EC_T_OBJF02X* val, ref EcMasterDotNet.DN_EC_T_OBJF02X obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJF02X();
        }

        obj.wSubIndex0 = *(ushort*)val;
        ConvertUShortArray(self, (ushort*)((nint)val + 2), 255, ref obj.wStationAddr);
    }

    /// <summary>
    /// Same shape as ConvertObjF02x: a subindex followed by 255 station addresses.
    /// </summary>
    internal static unsafe void ConvertObjF04x(EcMasterDotNet.CTypeConv* self, _EC_T_OBJF04X* val, ref EcMasterDotNet.DN_EC_T_OBJF04X obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_OBJF04X();
        }

        obj.wSubIndex0 = *(ushort*)val;
        ConvertUShortArray(self, (ushort*)((nint)val + 2), 255, ref obj.wStationAddr);
    }

    /// <summary>
    /// Six consecutive uints at offsets 0 through 20, copied into obj, which is created when null.
    /// </summary>
    internal static unsafe void ConvertDcConfigure(EcMasterDotNet.CTypeConv* self, _EC_T_DC_CONFIGURE* val, ref EcMasterDotNet.DN_EC_T_DC_CONFIGURE obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_DC_CONFIGURE();
        }

        obj.dwClntId = *(uint*)val;
        obj.dwTimeout = *(uint*)((nint)val + 4);
        obj.dwDevLimit = *(uint*)((nint)val + 8);
        obj.dwSettleTime = *(uint*)((nint)val + 12);
        obj.dwTotalBurstLength = *(uint*)((nint)val + 16);
        obj.dwBurstBulk = *(uint*)((nint)val + 20);
    }

    /// <summary>
    /// The first four values are signed ints. The boolean at 16 uses the "== 1" rule, and two uints
    /// follow at 20 and 24.
    /// </summary>
    internal static unsafe void ConvertDcmBusShiftConfig(EcMasterDotNet.CTypeConv* self, _EC_T_DCM_BUSSHIFT_CONFIG* val, ref EcMasterDotNet.DN_EC_T_DCM_BUSSHIFT_CONFIG obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_DCM_BUSSHIFT_CONFIG();
        }

        obj.nCtlSetVal = *(int*)val;
        obj.nCtlGain = *(int*)((nint)val + 4);
        obj.nCtlDriftErrorGain = *(int*)((nint)val + 8);
        obj.nMaxValidVal = *(int*)((nint)val + 12);
        obj.bLogEnabled = *(int*)((nint)val + 16) == 1;
        obj.dwInSyncLimit = *(uint*)((nint)val + 20);
        obj.dwInSyncSettleTime = *(uint*)((nint)val + 24);
    }

    /// <summary>
    /// Copies the slave info structure from fixed offsets 0 through 331. Strings, booleans and
    /// arrays go through the same helpers and rules as the other Convert* methods.
    /// </summary>
    internal static unsafe void ConvertGetSlaveInfo(EcMasterDotNet.CTypeConv* self, _EC_T_GET_SLAVE_INFO* val, ref EcMasterDotNet.DN_EC_T_GET_SLAVE_INFO obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_GET_SLAVE_INFO();
        }

        obj.dwScanBusStatus = *(uint*)val;
        obj.dwVendorId = *(uint*)((nint)val + 4);
        obj.dwProductCode = *(uint*)((nint)val + 8);
        obj.dwRevisionNumber = *(uint*)((nint)val + 12);
        obj.dwSerialNumber = *(uint*)((nint)val + 16);
        obj.wPortState = *(ushort*)((nint)val + 20);
        obj.wReserved = *(ushort*)((nint)val + 22);
        obj.bDcSupport = *(int*)((nint)val + 24) == 1;
        obj.bDc64Support = *(int*)((nint)val + 28) == 1;
        obj.wAliasAddress = *(ushort*)((nint)val + 32);
        obj.wPhysAddress = *(ushort*)((nint)val + 34);
        obj.dwPdOffsIn = *(uint*)((nint)val + 36);
        obj.dwPdSizeIn = *(uint*)((nint)val + 40);
        obj.dwPdOffsOut = *(uint*)((nint)val + 44);
        obj.dwPdSizeOut = *(uint*)((nint)val + 48);
        obj.dwPdOffsIn2 = *(uint*)((nint)val + 52);
        obj.dwPdSizeIn2 = *(uint*)((nint)val + 56);
        obj.dwPdOffsOut2 = *(uint*)((nint)val + 60);
        obj.dwPdSizeOut2 = *(uint*)((nint)val + 64);
        obj.dwPdOffsIn3 = *(uint*)((nint)val + 68);
        ConvertUInt(self, *(uint*)((nint)val + 72), ref obj.dwPdSizeIn3);
        ConvertUInt(self, *(uint*)((nint)val + 76), ref obj.dwPdOffsOut3);
        ConvertUInt(self, *(uint*)((nint)val + 80), ref obj.dwPdSizeOut3);
        ConvertUInt(self, *(uint*)((nint)val + 84), ref obj.dwPdOffsIn4);
        ConvertUInt(self, *(uint*)((nint)val + 88), ref obj.dwPdSizeIn4);
        ConvertUInt(self, *(uint*)((nint)val + 92), ref obj.dwPdOffsOut4);
        ConvertUInt(self, *(uint*)((nint)val + 96), ref obj.dwPdSizeOut4);
        ConvertUShort(self, *(ushort*)((nint)val + 100), ref obj.wCfgPhyAddress);
        ConvertUShort(self, *(ushort*)((nint)val + 102), ref obj.wReserved2);
        // The device name spans offsets 104 to 183, 80 bytes before the boolean at 184.
        obj.abyDeviceName = ConvertAnsiString(self, (sbyte*)((nint)val + 104));
        obj.bIsMailboxSlave = *(int*)((nint)val + 184) == 1;
        obj.dwMbxOutSize = *(uint*)((nint)val + 188);
        obj.dwMbxInSize = *(uint*)((nint)val + 192);
        obj.dwMbxOutSize2 = *(uint*)((nint)val + 196);
        obj.dwMbxInSize2 = *(uint*)((nint)val + 200);
        obj.dwErrorCode = *(uint*)((nint)val + 204);
        obj.dwSBErrorCode = *(uint*)((nint)val + 208);
        obj.byPortDescriptor = *(byte*)((nint)val + 212);
        obj.byESCType = *(byte*)((nint)val + 213);
        obj.wSupportedMbxProtocols = *(ushort*)((nint)val + 214);
        obj.wAlStatusValue = *(ushort*)((nint)val + 216);
        obj.wAlStatusCode = *(ushort*)((nint)val + 218);
        obj.bIsOptional = *(int*)((nint)val + 220) == 1;
        obj.bIsPresent = *(int*)((nint)val + 224) == 1;
        obj.wNumProcessVarsInp = *(ushort*)((nint)val + 228);
        obj.wNumProcessVarsOutp = *(ushort*)((nint)val + 230);
        obj.dwSlaveId = *(uint*)((nint)val + 232);
        obj.bIsHCGroupPresent = *(int*)((nint)val + 236) == 1;
        // Four uints from offset 240 cover bytes 240 to 255, and 18 more from 260 cover bytes 260
        // to 331. Each is written into the matching obj array only when that array is already long
        // enough.
        ConvertUIntArray(self, (uint*)((nint)val + 240), 4, obj.aPortSlaveIds);
        obj.dwSystemTimeDifference = *(uint*)((nint)val + 256);
        ConvertUIntArray(self, (uint*)((nint)val + 260), 18, obj.adwReserved);
    }

    /// <summary>
    /// The name occupies bytes 0 to 71 and must be NUL-terminated within them. The scalars follow
    /// from offset 72.
    /// </summary>
    internal static unsafe void ConvertProcessVarInfo(EcMasterDotNet.CTypeConv* self, _EC_T_PROCESS_VAR_INFO* val, ref EcMasterDotNet.DN_EC_T_PROCESS_VAR_INFO obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_PROCESS_VAR_INFO();
        }

        obj.szName = ConvertAnsiString(self, (sbyte*)val);
        obj.wDataType = *(ushort*)((nint)val + 72);
        obj.wFixedAddr = *(ushort*)((nint)val + 74);
        obj.nBitSize = *(int*)((nint)val + 76);
        obj.nBitOffs = *(int*)((nint)val + 80);
        obj.bIsInputData = *(int*)((nint)val + 84) == 1;
    }

    /// <summary>
    /// Same layout as ConvertProcessVarInfo but with a 128-byte name. The scalar block therefore
    /// starts at 128, followed by index fields and reserved values up to offset 159.
    /// </summary>
    internal static unsafe void ConvertProcessVarInfoEx(EcMasterDotNet.CTypeConv* self, _EC_T_PROCESS_VAR_INFO_EX* val, ref EcMasterDotNet.DN_EC_T_PROCESS_VAR_INFO_EX obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_PROCESS_VAR_INFO_EX();
        }

        obj.szName = ConvertAnsiString(self, (sbyte*)val);
        obj.wDataType = *(ushort*)((nint)val + 128);
        obj.wFixedAddr = *(ushort*)((nint)val + 130);
        obj.nBitSize = *(int*)((nint)val + 132);
        obj.nBitOffs = *(int*)((nint)val + 136);
        obj.bIsInputData = *(int*)((nint)val + 140) == 1;
        obj.wIndex = *(ushort*)((nint)val + 144);
        obj.wSubIndex = *(ushort*)((nint)val + 146);
        obj.wPdoIndex = *(ushort*)((nint)val + 148);
        obj.wRes = *(ushort*)((nint)val + 150);
        obj.dwRes1 = *(uint*)((nint)val + 152);
        obj.dwRes2 = *(uint*)((nint)val + 156);
    }

    /// <summary>
    /// Five data bytes at offsets 3 to 7 follow the 1-byte error register, so the station address
    /// sits at the even offset 8.
    /// </summary>
    internal static unsafe void ConvertCoeEmergency(EcMasterDotNet.CTypeConv* self, _EC_T_COE_EMERGENCY* val, ref EcMasterDotNet.DN_EC_T_COE_EMERGENCY obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_COE_EMERGENCY();
        }

        obj.wErrorCode = *(ushort*)val;
        obj.byErrorRegister = *(byte*)((nint)val + 2);
        ConvertByteArray(self, (byte*)((nint)val + 3), 5, ref obj.abyData);
        obj.wStationAddress = *(ushort*)((nint)val + 8);
    }

    /// <summary>
    /// Five data bytes at offsets 4 to 8. Byte 9 is skipped, and the station address is read at 10.
    /// </summary>
    internal static unsafe void ConvertSoeNotification(EcMasterDotNet.CTypeConv* self, _EC_T_SOE_NOTIFICATION* val, ref EcMasterDotNet.DN_EC_T_SOE_NOTIFICATION obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_SOE_NOTIFICATION();
        }

        obj.wHeader = *(ushort*)val;
        obj.wIdn = *(ushort*)((nint)val + 2);
        ConvertByteArray(self, (byte*)((nint)val + 4), 5, ref obj.abyData);
        obj.wStationAddress = *(ushort*)((nint)val + 10);
    }

    /// <summary>
    /// Like ConvertSoeNotification without the IDN: five data bytes at 2 to 6, and the station
    /// address at 8.
    /// </summary>
    internal static unsafe void ConvertSoeEmergency(EcMasterDotNet.CTypeConv* self, _EC_T_SOE_EMERGENCY* val, ref EcMasterDotNet.DN_EC_T_SOE_EMERGENCY obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_SOE_EMERGENCY();
        }

        obj.wHeader = *(ushort*)val;
        ConvertByteArray(self, (byte*)((nint)val + 2), 5, ref obj.abyData);
        obj.wStationAddress = *(ushort*)((nint)val + 8);
    }

    /// <summary>
    /// Copies exactly six bytes into obj.aby, growing the array only when it is null or shorter
    /// than 6.
    /// </summary>
    internal static unsafe void ConvertAoeNetId(EcMasterDotNet.CTypeConv* self, _EC_T_AOE_NETID* val, ref EcMasterDotNet.DN_EC_T_AOE_NETID obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_AOE_NETID();
        }

        ConvertByteArray(self, (byte*)val, 6, ref obj.aby);
    }

    /// <summary>
    /// Three consecutive uints at offsets 0, 4 and 8 copied into the response object.
    /// </summary>
    internal static unsafe void ConvertAoeResponse(EcMasterDotNet.CTypeConv* self, _EC_T_AOE_RESPONSE_CODES* val, ref EcMasterDotNet.DN_EC_T_AOE_CMD_RESPONSE obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_AOE_CMD_RESPONSE();
        }

        obj.dwErrorCode = *(uint*)val;
        obj.dwCmdResult = *(uint*)((nint)val + 4);
        obj.dwRsvd = *(uint*)((nint)val + 8);
    }

    internal static unsafe void DestroyList(std.af* self) {
        amn(self);
    }

    /// <summary>
    /// Releases the node through the imported delete. The third argument is ignored.
    /// </summary>
    internal static unsafe void FreeListNode(std.al* self, std.ak._Node* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Records a start timestamp and a copy of the name into self, but only when qt is non-null.
    /// Otherwise self is returned untouched. QueryPerformanceCounter fills the first 8 bytes, and
    /// the name is copied from offset 8 onward.
    /// </summary>
    internal static unsafe EcMasterDotNet.CECWrapperPerf* InitializePerf(EcMasterDotNet.CECWrapperPerf* self, sbyte* pszFktName) {
        if (qt != null) {
            QueryPerformanceCounter((_LARGE_INTEGER*)self);
            sbyte* source = pszFktName;
            sbyte* target = (sbyte*)((nint)self + 8);
            sbyte current;

            // A do-while copies the terminating zero too. "Open" writes five bytes at offsets 8 to
            // 12. Nothing bounds the copy, so the name must fit the space self provides from
            // offset 8.
            do {
                current = *source;
                *target = current;
                source = source + 1;
                target = target + 1;
            } while (current != 0);
        }

        return self;
    }

    /// <summary>
    /// Teardown in a fixed order. If the flag at 7944 is set, it first clears the flag, then calls
    /// anc when any of the 11 instance entries has state 3, then frees up to three library handles.
    /// The critical section at 7956 is deleted whether or not the flag was set.
    /// </summary>
    internal static unsafe void DestroyWrapper(EcMasterDotNet.CECWrapper* self) {
        // The flag is cleared before any release step, so a second call skips the anc and
        // FreeLibrary steps.
        if (*(int*)((nint)self + 7944) != 0) {
            *(int*)((nint)self + 7944) = 0;
            bool hasActiveInstance = false;
            int* instance = (int*)((nint)self + 4);

            // 11 entries spaced 12 bytes apart starting at offset 4 cover offsets 4 to 135. The
            // scan stops at the first entry holding 3.
            for (uint index = 0u; index < 11u; index++) {
                if (*instance == 3) {
                    hasActiveInstance = true;
                    break;
                }

                instance = (int*)((nint)instance + 12);
            }

            if (hasActiveInstance) {
                // anc receives the uint stored at offset 7952, and only when some entry held 3.
                anc(self, *(uint*)((nint)self + 7952));
            }

            uint firstLibrary = *(uint*)((nint)self + 7936);

            // Each stored module handle is freed only when non-zero and then zeroed, so each
            // handle is released at most once per set flag.
            if (firstLibrary != 0u) {
                FreeLibrary((HINSTANCE__*)firstLibrary);
                *(int*)((nint)self + 7936) = 0;
            }

            uint secondLibrary = *(uint*)((nint)self + 7940);

            if (secondLibrary != 0u) {
                FreeLibrary((HINSTANCE__*)secondLibrary);
                *(int*)((nint)self + 7940) = 0;
            }

            uint thirdLibrary = *(uint*)((nint)self + 7332);

            if (thirdLibrary != 0u) {
                FreeLibrary((HINSTANCE__*)thirdLibrary);
                *(int*)((nint)self + 7332) = 0;
            }
        }

        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)((nint)self + 7956));
    }

    /// <summary>
    /// Chooses between two 4-byte function-pointer tables. It uses the one at offset 6732 when the
    /// instance entry at 4 + 12 × dwInstanceID holds 3, and the one at 7336 otherwise. For example,
    /// instance 2 checks offset 28, and function 5 then reads offset 6752 or 7356. Neither index is
    /// range-checked here.
    /// </summary>
    internal static unsafe void* GetFunction(EcMasterDotNet.CECWrapper* self, uint dwInstanceID, uint dwFunctionID) {
        if (*(int*)((nint)self + (int)(dwInstanceID * 12u) + 4) == 3) {
            return (void*)(*(int*)((int)(dwFunctionID * 4u) + (nint)self + 6732));
        }

        return (void*)(*(int*)((int)(dwFunctionID * 4u) + (nint)self + 7336));
    }

    internal static unsafe void ConvertFrameResponseError(EcMasterDotNet.CTypeConv* self, _EC_T_FRAME_RSPERR_DESC* val, ref EcMasterDotNet.DN_EC_T_FRAME_RSPERR_DESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_FRAME_RSPERR_DESC();
        }

        // The int at offset 0 becomes a bool by the "== 1" rule. The int at 4 is cast to the enum,
        // so values with no named member are kept as their raw number.
        obj.bIsCyclicFrame = *(int*)val == 1;
        obj.EErrorType = (EcMasterDotNet.DN_EC_T_FRAME_RSPERR_TYPE)(*(int*)((nint)val + 4));
        obj.byEcCmdHeaderIdxSet = *(byte*)((nint)val + 8);
        obj.byEcCmdHeaderIdxAct = *(byte*)((nint)val + 9);
    }

    internal static unsafe void ConvertDcmSyncNotification(EcMasterDotNet.CTypeConv* self, _EC_T_DCM_SYNC_NTFY_DESC* val, ref EcMasterDotNet.DN_EC_T_DCM_SYNC_NTFY_DESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_DCM_SYNC_NTFY_DESC();
        }

        // IsInSync is copied as the raw uint, with no "== 1" conversion, so any non-zero value is
        // preserved.
        obj.IsInSync = *(uint*)val;
        obj.nCtlErrorNsecCur = *(int*)((nint)val + 4);
        obj.nCtlErrorNsecAvg = *(int*)((nint)val + 8);
        obj.nCtlErrorNsecMax = *(int*)((nint)val + 12);
    }

    internal static unsafe void ConvertSbStatusNotification(EcMasterDotNet.CTypeConv* self, _EC_T_SB_STATUS_NTFY_DESC* val, ref EcMasterDotNet.DN_EC_T_SB_STATUS_NTFY_DESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_SB_STATUS_NTFY_DESC();
        }

        obj.dwResultCode = *(uint*)val;
        obj.dwSlaveCount = *(uint*)((nint)val + 4);
    }

    internal static unsafe void ConvertHcDetectAllGroup(EcMasterDotNet.CTypeConv* self, _EC_T_HC_DETECTALLGROUP_NTFY_DESC* val, ref EcMasterDotNet.DN_EC_T_HC_DETECTALLGROUP_NTFY_DESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_HC_DETECTALLGROUP_NTFY_DESC();
        }

        obj.dwResultCode = *(uint*)val;
        obj.dwGroupCount = *(uint*)((nint)val + 4);
        obj.dwGroupsPresent = *(uint*)((nint)val + 8);
        obj.dwGroupMask = *(uint*)((nint)val + 12);
    }

    internal static unsafe void ConvertRawCmdResponse(EcMasterDotNet.CTypeConv* self, _EC_T_RAWCMDRESPONSE_NTFY_DESC* val, ref EcMasterDotNet.DN_EC_T_RAWCMDRESPONSE_NTFY_DESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_RAWCMDRESPONSE_NTFY_DESC();
        }

        obj.dwInvokeId = *(uint*)val;
        obj.dwResult = *(uint*)((nint)val + 4);
        obj.dwWkc = *(uint*)((nint)val + 8);
        obj.dwCmdIdx = *(uint*)((nint)val + 12);
        obj.dwAddr = *(uint*)((nint)val + 16);
        obj.dwLength = *(uint*)((nint)val + 20);
    }

    internal static unsafe void ConvertTxPdoNotification(EcMasterDotNet.CTypeConv* self, _EC_T_TX_PDO_NTFY_DESC* val, ref EcMasterDotNet.DN_EC_T_TX_PDO_NTFY_DESC obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_TX_PDO_NTFY_DESC();
        }

        // Three uints at offsets 0, 4 and 8, assigned directly to the managed fields.
        obj.wPhysAddr = *(uint*)val;
        obj.dwNumber = *(uint*)((nint)val + 4);
        obj.wLen = *(uint*)((nint)val + 8);
    }

    internal static unsafe void ConvertStateChange(EcMasterDotNet.CTypeConv* self, _EC_T_STATECHANGE* val, ref EcMasterDotNet.DN_EC_T_STATECHANGE obj) {
        if (obj == null) {
            obj = new EcMasterDotNet.DN_EC_T_STATECHANGE();
        }

        // Both ints are cast straight to DN_EC_T_STATE, so an unnamed native value keeps its
        // number in the enum.
        obj.oldState = (EcMasterDotNet.DN_EC_T_STATE)(*(int*)val);
        obj.newState = (EcMasterDotNet.DN_EC_T_STATE)(*(int*)((nint)val + 4));
    }
}
