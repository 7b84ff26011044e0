using System;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Diagnostics;
using CrtSupport;


[StructLayout(LayoutKind.Sequential, Pack = 8)]
public unsafe struct td_cv_obj_identifier
{
    public uint Reserved;
    public fixed sbyte Data1[16];
}

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct td_cv_app_id
{
    public td_cv_obj_identifier app_id;
}

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public unsafe struct td_cv_user_id
{
    public fixed uint Data1[56];
}

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct td_cv_version
{
    public sbyte major;
    public sbyte minor;
}

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct td_cv_diag_cmd_grp_status
{
    public uint version_mj;
    public uint version_mi;
    public int success;
    public int grp1_smtl;
    public int grp2_smtl;
    public int grp3_smtl;
    public int grp4_smtl;
    public int grp1_debug;
    public int grp2_debug;
    public int grp3_debug;
    public int grp4_debug;
    public int grp1_manuf;
    public int grp2_manuf;
    public int grp3_manuf;
    public int grp4_manuf;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct td_cv_obj_value_passphrase
{
    public fixed byte byPassphrase[128];
}


internal partial class Module1
{
    [FixedAddressValueType]
    internal static Progress.State vtablesState;

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _getFiberPtrId();

    [FixedAddressValueType]
    internal static bool defaultDomainReady;

    [FixedAddressValueType]
    internal static Progress.State appDomainVarsState;

    [FixedAddressValueType]
    internal static Progress.State nativeVarsState;

    [FixedAddressValueType]
    internal static int moduleUninitializing;

    [FixedAddressValueType]
    internal static int moduleInitialized;

    [FixedAddressValueType]
    internal static Progress.State processVarsState;

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void _amsg_exit(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void __security_init_cookie();

    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    [FixedAddressValueType]
    internal static int lockRefCount;

    [FixedAddressValueType]
    internal static unsafe void* lockHandle;

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void Sleep(uint p0);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void ThrowModuleLoadException(string p0, Exception p1);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void ThrowModuleLoadException(string p0);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void RaiseInternalError();

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void ThrowNestedModuleLoadException(Exception p0, Exception p1);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void RegisterModuleUninitializer(EventHandler p0);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void _cexit();

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _encode_pointer(void* p0);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _decode_pointer(void* p0);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _encoded_null();

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static uint cv_reboot_to_ush();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static uint cv_set_cv_only_radio_mode(uint p0, byte p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint cv_diag_get_antenna_status(uint p0, uint* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static uint cv_set_radio_present(uint p0, byte p1);

    [DllImport("cv")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static uint cv_enable_wbdi(uint p0, byte p1);

    [DllImport("cv")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static uint cv_enable_fingerprint(uint p0, byte p1);

    [DllImport("cv")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static uint cv_enable_radio(uint p0, byte p1);

    [DllImport("cv")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static uint cv_enable_smartcard(uint p0, byte p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint cv_diag_grp_test(uint p0, uint p1, td_cv_diag_cmd_grp_status* p2);

    [DllImport("cv")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint cv_get_status(uint p0, uint p1, void* p2);

    [DllImport("cv")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static uint cv_close(uint p0);

    [DllImport("cv")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint cv_open(uint p0, td_cv_app_id* p1, td_cv_user_id* p2, td_cv_obj_value_passphrase* p3, uint* p4);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, ulong p2);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe ulong strlen(sbyte* p0);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* strcpy(sbyte* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void BIP_SetVersion(td_cv_version p0);

    [DllImport("cv")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint cv_get_ush_ver(uint p0, uint p1, byte* p2);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* memcpy(void* p0, void* p1, ulong p2);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe long _time64(long* p0);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static double _difftime64(long p0, long p1);

    [DllImport("?", EntryPoint = "??", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* memset(void* p0, int p1, ulong p2);

    [DllImport("KernelBase.dll", EntryPoint = "FreeConsole", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static int FreeConsole();

    [DllImport("KernelBase.dll", EntryPoint = "AllocConsole", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static int AllocConsole();

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessAttach()
    {
        return __native_dllmain_reason == 1U;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessDetach()
    {
        return __native_dllmain_reason == 0U;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInVcclrit()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        return __native_dllmain_reason == uint.MaxValue ||
         __native_vcclrit_reason != uint.MaxValue ||
         !(__native_dllmain_reason == 1U || __native_dllmain_reason == 0U);
    }

    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return IsManagedInitPending() && !managedInitDone || IsNativeInitPending() && !nativeInitDone && __native_startup_state == __enative_startup_state.uninitialized;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDomainActive()
    {
        return domainActive;
    }

    internal static void ResetModuleInitialized()
    {
        moduleInitialized = 0;
    }

    internal static void ResetModuleUninitializing()
    {
        moduleUninitializing = 0;
    }

    internal static void ResetDefaultDomainReady()
    {
        defaultDomainReady = false;
    }

    internal static void ResetVtablesState()
    {
        vtablesState = Progress.State.NotStarted;
    }

    internal static void ResetNativeVarsState()
    {
        nativeVarsState = Progress.State.NotStarted;
    }

    internal static void ResetProcessVarsState()
    {
        processVarsState = Progress.State.NotStarted;
    }

    internal static void ResetAppDomainVarsState()
    {
        appDomainVarsState = Progress.State.NotStarted;
    }

    internal static unsafe void InitializeDefaultAppDomainStep(LanguageSupport* e)
    {
        SetStringRoot((StringRoot*)e, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultAppDomain();
    }

    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEventsStep(LanguageSupport* e)
    {
        SetStringRoot((StringRoot*)e, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(OnDomainUnload);
    }

    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    internal static unsafe int UninitializeDefaultDomain(void* cookie)
    {
        _exit_callback();
        managedInitDone = false;
        if (nativeStarted)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.uninitialized;
            nativeStarted = false;
        }
        nativeInitDone = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        if (moduleInitialized != 0 && Interlocked.Exchange(ref moduleUninitializing, 1) == 0)
        {
            var flag = Interlocked.Decrement(ref domainRefCount) == 0;
            _app_exit_callback();
            if (flag)
                UninitializeProcess();
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void CleanupAfterFailure(LanguageSupport* e, Exception innerException)
    {
        try
        {
            var flag = Interlocked.Decrement(ref domainRefCount) == 0;
            RunAppExitCallback();
            if (!flag)
                return;
            UninitializeProcess();
        }
        catch (Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void LoadModule(LanguageSupport* e)
    {
        var flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetStringRoot((StringRoot*)e, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref domainRefCount);
                flag = true;
            }
            DoLoadModule(e);
        }
        catch (Exception ex)
        {
            if (flag)
                CleanupAfterFailure(e, ex);
            ThrowModuleLoadException(GetStringRoot((StringRoot*)e), ex);
        }
        catch
        {
            if (flag)
                CleanupAfterFailure(e, null);
            ThrowModuleLoadException(GetStringRoot((StringRoot*)e), null);
        }
    }

    internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* e)
    {
        AllocStringRoot((StringRoot*)e);
        return e;
    }

    internal static unsafe void DestructLanguageSupport(LanguageSupport* e)
    {
        FreeStringRoot((StringRoot*)e);
    }

    [DebuggerStepThrough]
    internal static unsafe StringRoot* AllocStringRoot(StringRoot* e)
    {
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)e = handle.ToInt64();
        return e;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeStringRoot(StringRoot* e)
    {
        var pointer = new IntPtr(*(long*)e);
        var handle = (GCHandle)pointer;
        handle.Free();
        *(long*)e = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe StringRoot* SetStringRoot(StringRoot* e, string t)
    {
        var pointer = new IntPtr(*(long*)e);
        var handle = (GCHandle)pointer;
        handle.Target = t;
        return e;
    }

    internal static unsafe string GetStringRoot(StringRoot* e)
    {
        var pointer = new IntPtr(*(long*)e);
        return (string)((GCHandle)pointer).Target;
    }

    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockHandle()
    {
        if (lockHandle != null)
            return GCHandle.FromIntPtr(new IntPtr(lockHandle));
        return null;
    }

    [DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value)
    {
        lockHandle = null;
        StoreLockObject(value);
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        return GetLockObject() != null;
    }

    [DebuggerStepThrough]
    internal static unsafe void AddLockRef()
    {
        if (!IsLockCreated())
        {
            var obj = new object();
            lockHandle = null;
            StoreLockObject(obj);
            lockRefCount = 0;
        }
        ++lockRefCount;
    }

    [DebuggerStepThrough]
    internal static void RemoveLockRef()
    {
        --lockRefCount;
        if (lockRefCount != 0)
            return;
        DestroyLock();
    }

    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(GetLockObject());
    }

    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(GetLockObject());
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        var flag = false;
        if (IsLockCreated())
        {
            Monitor.Enter(GetLockObject());
            flag = true;
        }
        return flag;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        var flag = false;
        if (IsLockCreated())
        {
            Monitor.Exit(GetLockObject());
            flag = true;
        }
        return flag;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AddLockRefAndCheck()
    {
        AddLockRef();
        return IsLockCreated();
    }

    [DebuggerStepThrough]
    internal static void ReleaseLockRef()
    {
        --lockRefCount;
        if (lockRefCount != 0)
            return;
        DestroyLock();
    }

    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        var num1 = 0;
        if (AddLockRefAndCheck())
        {
            onexitBeginM = (delegate*<void>*)_encode_pointer(Marshal.AllocHGlobal(256).ToPointer());
            onexitEndM = onexitBeginM;
            exitListSizeM = 32UL;
            num1 = 1;
        }
        return num1;
    }

    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (AddLockRefAndCheck())
        {
            var list = (delegate*<void>*)_encode_pointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitbegin_app_domain = list;
            __onexitend_app_domain = list;
            __exit_list_size_app_domain = 32UL;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        var pointer = (void*)GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
        return (delegate*<void*>)pointer;
    }

    internal static double DiffTime(long _Time1, long _Time2)
    {
        return _difftime64(_Time1, _Time2);
    }

    internal static unsafe long GetTime(long* _Time)
    {
        return _time64(_Time);
    }

    internal static uint GetUshReturnCode()
    {
        return gUshReturnCode;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryOpenSession()
    {
        var status = OpenCvSession(true);
        gUshReturnCode = status;
        return status == 0 || status == 80;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CloseActiveSession()
    {
        var closed = false;
        var handle = GetActiveHandle();
        if (handle != 0)
        {
            CloseSession(handle);
            closed = true;
        }
        return closed;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OpenSessionFailed()
    {
        var status = OpenCvSession(false);
        gUshReturnCode = status;
        if (status != 0)
            return true;
        return false;
    }

    internal static uint CloseSession(uint cvhandle)
    {
        return cvhandle != 0 ? cv_close(cvhandle) : cv_close(gCvHandle);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnableFeatures(uint enableMsk)
    {
        var handle = gCvHandle;
        var flag = true;
        if ((enableMsk & 2) != 0)
        {
            var status = cv_enable_smartcard(handle, 1);
            gUshReturnCode = status;
            if (status != 0)
                flag = false;
        }
        if ((enableMsk & 1) != 0)
        {
            var status = cv_enable_radio(handle, 1);
            gUshReturnCode = status;
            if (status != 0)
                flag = false;
        }
        if ((enableMsk & 4) != 0)
        {
            var status = cv_enable_fingerprint(handle, 1);
            gUshReturnCode = status;
            if (status != 0)
                flag = false;
        }
        if ((enableMsk & 0x400) != 0)
        {
            var status = cv_enable_wbdi(handle, 1);
            gUshReturnCode = status;
            if (status != 0)
                flag = false;
        }
        return flag;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DisableFeatures(uint disableMsk)
    {
        var handle = gCvHandle;
        var flag = true;
        if ((disableMsk & 2) != 0)
        {
            var status = cv_enable_smartcard(handle, 0);
            gUshReturnCode = status;
            if (status != 0)
                flag = false;
        }
        if ((disableMsk & 1) != 0)
        {
            var status = cv_enable_radio(handle, 0);
            gUshReturnCode = status;
            if (status != 0)
                flag = false;
        }
        if ((disableMsk & 4) != 0)
        {
            var status = cv_enable_fingerprint(handle, 0);
            gUshReturnCode = status;
            if (status != 0)
                flag = false;
        }
        if ((disableMsk & 0x400) != 0)
        {
            var status = cv_enable_wbdi(handle, 0);
            gUshReturnCode = status;
            if (status != 0)
                flag = false;
        }
        return flag;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SetRadioPresent(uint present)
    {
        var handle = gCvHandle;
        var flag1 = true;
        var status = cv_set_radio_present(handle, (byte)present);
        gUshReturnCode = status;
        if (status != 0)
            flag1 = false;
        return flag1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SetCvOnlyRadioMode(uint onlyRadioMode)
    {
        var handle = gCvHandle;
        var flag = true;
        if (cv_set_cv_only_radio_mode(handle, (byte)onlyRadioMode) != 0)
            flag = false;
        return flag;
    }

    internal static int RebootToUsh()
    {
        switch (cv_reboot_to_ush())
        {
            case 115:
                return 4;
            case 124:
                return 7;
            case 0:
                return 0;
            default:
                return 3;
        }
    }

    internal static void Usage()
    {
        Console.WriteLine("");
        Console.WriteLine("Usage for ushwbf utility:");
        Console.WriteLine("ushwbf <option>");
        Console.WriteLine("<option>:");
        Console.WriteLine("  -h:   Help");
        Console.WriteLine("  -s:   Silent");
        Console.WriteLine("  -en:  Enable WBF");
        Console.WriteLine("  -dis: Disable WBF\n");
        Console.WriteLine("Example to enable WBF:");
        Console.WriteLine("  ushwbf -en");
        Console.WriteLine("Example to disable WBF:");
        Console.WriteLine("  ushwbf -dis");
    }
}
