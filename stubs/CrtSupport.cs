// Stand-in for the C++ runtime support that the C++/CLI compiler emitted beside Module1
// (_MAIN.CS). It holds only what that file uses, as plainly as the names allow; nothing here
// starts the start-up code. The lock keeps its object behind Module1.lockHandle.
using System;
using System.Runtime.InteropServices;
using CrtSupport;

namespace CrtSupport
{
    internal static class Progress
    {
        internal enum State
        {
            NotStarted,
            Started,
            Completed,
        }
    }

    internal enum __enative_startup_state
    {
        uninitialized,
        initializing,
        initialized,
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct StringRoot
    {
        internal long handle;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct LanguageSupport
    {
        internal StringRoot errorMessage;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct _EXCEPTION_POINTERS
    {
        internal IntPtr ExceptionRecord;
        internal IntPtr ContextRecord;
    }

    internal sealed class ThisModule
    {
    }
}

internal partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static bool managedInitDone;
    internal static bool nativeInitDone;
    internal static bool nativeStarted;
    internal static bool domainActive;
    internal static int domainRefCount;
    internal static unsafe delegate*<void>* onexitBeginM;
    internal static unsafe delegate*<void>* onexitEndM;
    internal static ulong exitListSizeM;

    internal static bool IsManagedInitPending()
    {
        return !managedInitDone;
    }

    internal static bool IsNativeInitPending()
    {
        return !nativeInitDone;
    }

    internal static void InitializeDefaultAppDomain()
    {
        domainActive = true;
    }

    internal static unsafe void DoLoadModule(LanguageSupport* e)
    {
        managedInitDone = true;
    }

    internal static void UninitializeProcess()
    {
        domainActive = false;
    }

    /// <summary>
    /// This stub's body is empty, so no exit callbacks run. In the C++/CLI runtime, this callback
    /// calls the functions registered for application-domain exit.
    /// </summary>
    internal static void _app_exit_callback()
    {
    }

    internal static void _exit_callback()
    {
    }

    internal static object GetLockObject()
    {
        var handle = GetLockHandle();
        return handle == null ? null : ((GCHandle)handle).Target;
    }

    internal static unsafe void StoreLockObject(object value)
    {
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static unsafe void DestroyLock()
    {
        var handle = GetLockHandle();
        if (handle != null)
            ((GCHandle)handle).Free();
        lockHandle = null;
    }
}
